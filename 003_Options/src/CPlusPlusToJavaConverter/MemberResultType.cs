/*
 * Carries the result of converting a class member: argument-count limits, static, virtual and
 * property flags, and a SignatureInfo that the constructor builds once from those same values.
 * Copy clones through the base class and then replaces Arguments with a list of copied
 * ArgumentInfo entries, so the copy can be changed without touching the original. MarkUsed records
 * whether the member was referenced fully or only partially.
 */
using System.Collections.Generic;

namespace CPlusPlusToJavaConverter
{
	internal abstract class MemberResultType : ResultType
	{
		public readonly int MaxArgumentCount;
		public readonly int MinArgumentCount;
		public readonly bool IsStatic;
		public readonly bool IsVirtual;
		public readonly bool IsProperty;
		public readonly SignatureInfo Signature;

		public abstract bool RequiresQualifier {get;}

		public bool IsUsed {get; private set;}
		public bool IsUsedPartially {get; private set;}

		public List<ArgumentInfo> Arguments {get; protected set;}

		protected MemberResultType(string targetPath, bool isGlobal, bool success, bool fatalError, string message, string recommendedOutputFileName, bool isStatic, bool isVirtual, bool isProperty, int maxArgumentCount, int minArgumentCount, List<ArgumentInfo> arguments, bool hasVariableArguments) : base(targetPath, isGlobal, success, fatalError, message, recommendedOutputFileName)
		{
			Signature = new SignatureInfo(isStatic, isVirtual, isProperty, maxArgumentCount > 0, maxArgumentCount, minArgumentCount, hasVariableArguments, isGlobal);
			// When App.TargetLacksProperties is set, IsProperty keeps its default false, but
			// Signature above still receives the original isProperty value.
			if (!App.TargetLacksProperties)
				IsProperty = isProperty;

			MaxArgumentCount = maxArgumentCount;
			MinArgumentCount = minArgumentCount;
			Arguments = arguments;
			IsStatic = isStatic;
			IsVirtual = isVirtual;
		}

		public new MemberResultType Copy
		{
			get
			{
				var copy = (MemberResultType)base.Copy;
				copy.Arguments = CollectionHelper.Copy<ArgumentInfo>(Arguments, argument => argument.Copy);
				return copy;
			}
		}

		/// <summary>
		/// A partial mark leaves IsUsed as it is, and a full mark clears IsUsedPartially, so the
		/// two flags end up true together only if a partial mark follows a full one.
		/// </summary>
		public void MarkUsed(bool partially = false)
		{
			if (partially)
			{
				IsUsedPartially = true;
				return;
			}

			IsUsed = true;
			IsUsedPartially = false;
		}
	}
}
