/*
 * Describes one member of a type and rewrites source text around references to it.
 * QualifyReferences puts a qualifier and type name in front of bare uses of the name, and
 * RemoveQualification strips that exact prefix again. TryReplaceQualifier swaps or drops the
 * qualifier before one ".Name" occurrence, but only when what follows fits the member kind and its
 * argument limits. The scans stop early when App.CancelRequested is set.
 */
namespace CPlusPlusToJavaConverter
{
	internal class TypeMemberInfo
	{
		private readonly bool isProperty;
		private readonly bool isStatic;
		private readonly bool hasParameters;
		private readonly int maxArgumentCount;
		private readonly int minArgumentCount;
		private readonly bool isPrivate;
		private readonly bool isField;
		private readonly ContextInfo context;

		public readonly string Name;
		public readonly bool IsInherited;

		public TypeMemberInfo(string name, bool isField, bool isProperty, bool isStatic, int maxArgumentCount, int minArgumentCount, bool isInherited, bool isPrivate, ContextInfo context)
		{
			Name = name;
			this.isField = isField;
			this.isProperty = isProperty;
			this.isStatic = isStatic;
			hasParameters = maxArgumentCount > 0;
			this.maxArgumentCount = maxArgumentCount;
			this.minArgumentCount = minArgumentCount;
			IsInherited = isInherited;
			this.isPrivate = isPrivate;
			this.context = context;
		}

		public TypeMemberInfo Clone => new TypeMemberInfo(Name, isField, isProperty, isStatic, maxArgumentCount, minArgumentCount, IsInherited, isPrivate, context);

		public void QualifyReferences(ref string text, string qualifier, string typeName, bool isStaticContext)
		{
			int index = -1;
			while ((index = StringHelper.IndexOfWord(text, Name, index + 1, true)) > -1)
			{
				if (App.CancelRequested)
					return;

				SignatureInfo signature;
				if (isField)
					signature = null;
				else
					signature = new SignatureInfo(isStatic, false, isProperty, hasParameters, maxArgumentCount, minArgumentCount, false, true);

				// C# sources use the looser IsNotMemberReference check, which also receives
				// isPrivate; all other sources use the strict variant.
				if (App.SourceIsCSharp)
				{
					if (ReferenceChecker.IsNotMemberReference(text, index, Name, "", isField, isPrivate, isStaticContext, context, ReferenceScope.Global, signature, false, null, false, false))
						continue;
				}
				else if (ReferenceChecker.IsNotMemberReferenceStrict(text, index, Name, "", isField, isStaticContext, context, ReferenceScope.Global, signature, true, null, false, false))
					continue;

				// A name that is also a known type or namespace ends the whole scan instead of
				// skipping only this occurrence.
				if (TypeRegistry.Instance.IsKnownType(Name) || TypeRegistry.Instance.IsKnownNamespace(Name))
					break;

				text = StringHelper.ReplaceAt(text, index, Name.Length, qualifier + typeName + "." + Name);
				// With an empty qualifier and type name Shape, the name x becomes Shape.x and
				// index moves forward by 6 onto the x, so the next search starts past it and the
				// same name is not qualified twice.
				index += qualifier.Length + typeName.Length + 1;
			}
		}

		public void RemoveQualification(ref string text, string qualifier, string typeName)
		{
			// Text without any dot cannot contain a qualified reference, so it is returned
			// unchanged.
			if (text.IndexOf('.') == -1)
				return;

			int index = -1;
			while ((index = StringHelper.IndexOfWord(text, qualifier + typeName + "." + Name, index + 1, true)) > -1)
			{
				if (App.CancelRequested)
					return;

				text = StringHelper.ReplaceAt(text, index, qualifier.Length + typeName.Length + 1 + Name.Length, Name);
			}
		}

		/// <summary>
		/// Expects the qualifier text to begin at startIndex. Returns false and leaves text
		/// unchanged when the shape does not fit: a field followed by a parenthesis, a property
		/// called with arguments, or a method whose argument count falls outside its minimum and
		/// maximum.
		/// </summary>
		public bool TryReplaceQualifier(ref string text, string qualifier, int startIndex, int dotIndex, string replacement)
		{
			if (StringHelper.MatchesAt(text, dotIndex, "." + Name, false, false, false))
			{
				int afterName = dotIndex + 1 + Name.Length;
				if (isField)
				{
					if (afterName < text.Length && StringHelper.NextNonSpaceChar(text, afterName) == '(')
						return false;
				}
				else if (isProperty)
				{
					if (afterName < text.Length && StringHelper.NextNonSpaceChar(text, afterName) == '(')
					{
						int openIndex = text.IndexOf('(', afterName);
						if (BracketHelper.GetContents(text, openIndex).Length > 0)
							return false;
					}
				}
				else
				{
					int argumentCount;
					string reference;
					if (afterName < text.Length && StringHelper.NextNonSpaceChar(text, afterName) == '(')
					{
						int openIndex = text.IndexOf('(', afterName);
						string arguments = BracketHelper.GetContents(text, openIndex);
						if (arguments.Length == 0)
						{
							if (minArgumentCount > 0)
								return false;
							argumentCount = 0;
						}
						else
						{
							if (maxArgumentCount == 0)
								return false;
							// The count is the number of pieces SplitOutsideBrackets returns for
							// the argument text, and it must lie within the stored limits.
							argumentCount = StringHelper.SplitOutsideBrackets(arguments, ',', false).Length;
							if (argumentCount < minArgumentCount || argumentCount > maxArgumentCount)
								return false;
						}

						// Without a closing parenthesis the reference cannot be delimited, so no
						// replacement happens.
						int closeIndex = BracketHelper.FindClosing(text, openIndex);
						if (closeIndex > -1)
							reference = text.Substring(startIndex, 1 + closeIndex - startIndex);
						else
							return false;
					}
					else
					{
						if (minArgumentCount > 0)
							return false;
						reference = text.Substring(startIndex, afterName - startIndex);
					}

					// The reference runs from startIndex to the closing parenthesis, or to the end
					// of the name when there is no call, and one the registry already knows as an
					// expression keeps its qualifier.
					if (TypeRegistry.Instance.IsKnownExpression(reference))
						return false;
				}

				// When the qualifier equals JavaKeywords.This or JavaKeywords.Super, it is deleted
				// together with the next character, while any other qualifier is overwritten by
				// replacement and the dot stays.
				if (qualifier == JavaKeywords.This || qualifier == JavaKeywords.Super)
					text = text.Remove(startIndex, qualifier.Length + 1);
				else
					text = StringHelper.ReplaceAt(text, startIndex, qualifier.Length, replacement);

				return true;
			}
			return false;
		}
	}
}
