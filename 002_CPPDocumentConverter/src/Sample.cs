/// <summary>
/// The C++ to C# samples of Samples.cs, in the order of the Samples menu, which adds the values
/// 0 to 10.
/// </summary>
public enum Sample
{
	Arrays,
	Collections,
	ConstructorsAndDestructors,
	DeclspecProperties,
	DefaultParameterValues,
	DefinesSample,
	Indexers,
	Inheritance,
	OperatorOverloading,
	PureVirtualMethods,
	TypeDefSamples
}
