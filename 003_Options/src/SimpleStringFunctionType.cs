/// <summary>
/// Three scopes, Local, ClassLevel and Global; Local is zero and therefore the default.
/// </summary>
internal enum SimpleStringFunctionType
{
	Local,
	ClassLevel,
	Global
}
