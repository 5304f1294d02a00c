/*
 * Adds array, generic and source-position details to the shared conversion result for expressions,
 * and its Copy reuses the base Copy and only narrows the returned type.
 */
namespace CPlusPlusToJavaConverter
{
	internal abstract class ExpressionResultType : ResultType
	{
		public readonly bool IsArray;
		public readonly int Position;
		public readonly bool IsGeneric;

		protected ExpressionResultType(string targetPath, bool isGeneric, bool isArray, bool isGlobal, bool success, bool fatalError, string message, string recommendedOutputFileName, int position) : base(targetPath, isGlobal, success, fatalError, message, recommendedOutputFileName)
		{
			IsArray = isArray;
			Position = position;
			IsGeneric = isGeneric;
		}

		public new ExpressionResultType Copy => (ExpressionResultType)base.Copy;
	}
}
