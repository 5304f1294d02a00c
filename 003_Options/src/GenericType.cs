/// <summary>
/// Three container kinds; ListType is zero and is therefore the default value.
/// </summary>
internal enum GenericType
{
	ListType,
	DictionaryType,
	ArrayType
}
