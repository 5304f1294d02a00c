/// <summary>
/// Separates user code from custom and system assembly code; UserCode is the default.
/// </summary>
internal enum CodeToConvertType
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}
