/// <summary>
/// Two field kinds, Method, Local and None; PrivateField is the default, not None.
/// </summary>
internal enum VariableType
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}
