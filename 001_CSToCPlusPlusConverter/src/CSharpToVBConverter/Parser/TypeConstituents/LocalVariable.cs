/*
 * Abstract local-variable constituent that adds read-only, reference and index values to
 * VariableConstituent; all three are fixed once in the constructor.
 */
namespace CSharpToVBConverter.Parser.TypeConstituents
{
	/// <summary>
	/// A constituent that is a local variable.
	/// </summary>
	internal abstract class LocalVariable : VariableConstituent
	{
		public readonly bool IsReadOnly;

		/// <summary>
		/// Hides the base Original with a typed view, and the cast throws if the base value is not
		/// a LocalVariable.
		/// </summary>
		public new LocalVariable Original
		{
			get
			{
				return (LocalVariable)base.Original;
			}
		}

		public readonly int FixedVariableIndex;
		public readonly bool IsReference;

		protected LocalVariable(string name, bool isReference, bool isReadOnly, bool isUnsigned, bool isLongDataType, bool comesBeforeInit, string initializerComment, string terminatingComment, int fixedVariableIndex) : base(name, isUnsigned, isLongDataType, comesBeforeInit, initializerComment, terminatingComment)
		{
			IsReadOnly = isReadOnly;
			FixedVariableIndex = fixedVariableIndex;
			IsReference = isReference;
		}
	}
}
