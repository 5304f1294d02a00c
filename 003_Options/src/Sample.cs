/// <summary>
/// Twelve sample names followed by EOF, whose value, 12, equals their count.
/// </summary>
public enum Sample
{
	Arrays,
	Collections,
	ConstructorsAndDestructors,
	DeclspecProperties,
	DefaultParameterValues,
	DefinesSample,
	FunctionPointers,
	Indexers,
	Inheritance,
	OperatorOverloading,
	PureVirtualMethods,
	TypeDefSamples,
	EOF
}
