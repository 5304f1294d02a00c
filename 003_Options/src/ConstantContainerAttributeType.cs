/// <summary>
/// None or one of fields, methods or properties; None is also the default.
/// </summary>
internal enum ConstantContainerAttributeType
{
	None,
	Fields,
	Methods,
	Properties
}
