/*
 * Declares enumerations that serve as shared labels across the converter. None sets explicit
 * numbers, so each value's underlying integer follows its declaration order, starting at zero.
 */
using System;

enum DeploymentClassLocationType
{
    SampleLocation,
    FileLocation
}

enum VariableScope
{
	Local,
	ClassLevel,
	Global
}

enum MemberCategory
{
	None,
	Fields,
	Methods,
	Properties
}

/// <summary>
/// None is declared first, so a zero-initialized PrimitiveType reads as None.
/// </summary>
enum PrimitiveType
{
	None,
	Int,
	Long,
	Short,
	Byte,
	SByte,
	Double,
	Float,
	Decimal,
	Char,
	String,
	Boolean,
	UnsignedInt,
	UnsignedLong,
	UnsignedShort,
	IntPtr,
	UIntPtr,
	Date,
	Object
}

enum IdentifierKind
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}

enum CodeLanguage
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode,
	PythonCode,
	FooCode
}

enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode
}

enum TypeKind
{
	ClassType,
	InterfaceType,
	EnumType,
	DelegateType,
	RecordType,
	None
}

enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None,
}

enum InstanceFieldAnalysis
{
	ReadOnlyInstanceFields,
	AllInstanceFields,
	None
}
