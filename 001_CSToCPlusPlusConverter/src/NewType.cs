/*
 * Represents a named type found in C# source and rewrites references to it inside a file's text
 * during conversion to C++. The constructor builds an ActualTypeInfo for the underlying type. When
 * that info yields a conversion, the constructor also builds a NewTypeRenamer that runs a second
 * renaming pass. The public search methods pick a reference scope and scan the text word by word
 * for CodeName, sending each hit through ConvertSpecifiedReference. That method lets ActualType
 * rewrite the reference, then writes ReplacementName and prepends a class or instance qualifier.
 * FileText and the scan position are passed by ref throughout, so every edit shifts the caller's
 * position along with the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class NewType : NamedType
{
	/// <summary>
	/// Built only when ActualType reports a conversion in the constructor and null otherwise; every
	/// renamer pass below checks for null first.
	/// </summary>
	private readonly NewTypeRenamer objNewTypeRenamer;
	public readonly bool boolIsFunction;
	public readonly bool boolIsInsideClass;
	/// <summary>
	/// Non-null only when all of the constructor's object-identification conditions hold; when
	/// null, references are converted without being recorded.
	/// </summary>
	public readonly ConversionIncompatibilitiesWithObjectID ObjectIDIncompatibilities;
	public readonly bool boolNameFollowsNamespace;
	public ActualTypeInfo ActualType { get; private set; }
	public EnclosingTypeKind EnclosingTypeKind { get; private set; }
	/// <summary>
	/// Text written in place of CodeName when a reference is converted; an empty value means
	/// CodeName is kept as is.
	/// </summary>
	public string ReplacementName { get; private set; }

	public NewType(string strCode, string strPrefix, string strSuffix, string strPostNamespaceSuffix, int intScopeDepth, bool boolIsWithinClassScope, bool boolIsWithinGlobalScope, bool boolIsWithinFunction, string strCSFilePath, string strOldNamespace, bool boolIsInterface, bool isWithinStructScope, bool isWithinEnumScope, bool isWithinDelegateScope, bool isWithinFunctionScope, bool isFunction, bool isDelegate, string strDeferredNamespace, bool boolIsInsideClass, EnclosingTypeKind strEnclosingTypeKind, string strEnclosingClass, bool boolNameFollowsNamespace, bool isWithinAnyExtensionScope, bool isWithinMacroScope) : base(strCode, isWithinAnyExtensionScope, boolIsWithinClassScope, boolIsWithinGlobalScope, isWithinFunctionScope, isFunction, strPrefix, strSuffix, intScopeDepth)
	{
		this.boolIsFunction = boolIsWithinFunction;
		this.boolNameFollowsNamespace = boolNameFollowsNamespace;
		this.boolIsInsideClass = boolIsInsideClass;
		this.EnclosingTypeKind = strEnclosingTypeKind;
		// ReplacementName starts as the enclosing class passed in, and it must be set before the
		// renamer is built below, because the renamer receives it as an argument.
		this.ReplacementName = strEnclosingClass;
		// ActualType must exist before TryToConvert is called on it; the post-namespace suffix and
		// file path feed both the info and its SourceLocation.
		this.ActualType = new ActualTypeInfo(strDeferredNamespace, strPostNamespaceSuffix, strCSFilePath, strOldNamespace, isWithinDelegateScope, boolIsInterface, isWithinStructScope, isWithinEnumScope, new SourceLocation(strPostNamespaceSuffix, strCSFilePath), isDelegate, isWithinMacroScope);

		bool boolHasConversion;
		NamedTypeConversion objConversion;
		if (this.ActualType.TryToConvert(out objConversion))
		{
			boolHasConversion = true;
			// The renamer is aimed at the converted target name, C++ namespace, header file and
			// target kind, with its scope flags all false and no enclosing type kind.
			objNewTypeRenamer = new NewTypeRenamer(CodeName, strPrefix, strSuffix, isWithinFunctionScope, isFunction, strPostNamespaceSuffix, strCSFilePath, strOldNamespace, objConversion.HeaderFile, false, false, false, false, false, false, objConversion.TargetName, objConversion.CPPNamespace, objConversion.TargetKind, false, isDelegate, strDeferredNamespace, EnclosingTypeKind.None, ReplacementName, false, false, false, false);
		}
		else
		{
			boolHasConversion = false;
		}

		// References are tracked for object identification only for a nested (depth above zero),
		// unqualified, non-built-in class type that doesn't follow a namespace and has no known
		// conversion, and only when the options ask for it and don't skip it; a depth-zero
		// declaration, for example, never records references.
		if (!RequiresQualification && intScopeDepth > 0 && !this.boolNameFollowsNamespace && !boolHasConversion && Options.ConversionOptions.boolObjectIdentificationNeeded && !Options.ConversionOptions.boolSkipObjectIdentification && !this.ActualType.IsBuiltInType && this.ActualType.IsClassType)
		{
			this.ObjectIDIncompatibilities = new ConversionIncompatibilitiesWithObjectID();
		}
		else
		{
			this.ObjectIDIncompatibilities = null;
		}
	}

	public new NewType ParentType
	{
		get
		{
			// The cast through object compiles regardless of how the base property is typed; a
			// parent that is not a NewType throws InvalidCastException at run time.
			return (NewType)(object)base.ParentType;
		}
	}

	public void RemoveReplacementName()
	{
		// With an empty ReplacementName, ConvertSpecifiedReference leaves CodeName in place and
		// falls back to the unqualified-member check for qualification.
		ReplacementName = "";
	}

	public void SetEnclosingTypeKind(EnclosingTypeKind strEnclosingTypeKind)
	{
		this.EnclosingTypeKind = strEnclosingTypeKind;
		// Changing the kind recomputes the replacement from the options' name table, which
		// discards any replacement set earlier, including the enclosing class from the
		// constructor.
		ReplacementName = Options.NameReplacements.GetReplacementName(CodeName, NameCategory.None);
	}

	public override bool TryToConvertSuccessfullyFromSimpleReference(string strReference, bool boolAddTypeNamespace, out string strConversion, out string strVariableDeclarationTarget, out string strIncludeDirective, bool boolPerformingSimpleTargetTypeConversion = false)
	{
		return ActualType.TryToConvertSuccessfullyFromSimpleReference(strReference, boolAddTypeNamespace, out strConversion, out strVariableDeclarationTarget, out strIncludeDirective, boolPerformingSimpleTargetTypeConversion);
	}

	public override bool TryToConvertSuccessfullyFromAnyReference(string strReference, out string strConversion, out string strVariableDeclarationTarget, out string strIncludeDirective, bool boolPerformingSimpleTargetTypeConversion = false)
	{
		return ActualType.TryToConvertSuccessfullyFromAnyReference(strReference, out strConversion, out strVariableDeclarationTarget, out strIncludeDirective, boolPerformingSimpleTargetTypeConversion);
	}

	public bool TryToConvertSpecifiedReferences(ref string FileText, ref int intPosition, string strSpecifiedReference, bool boolAddTypeNamespace, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, SpecifiedReferencesConversion.SearchingSpecifiedReference CommentingConversion)
	{
		// References are tried only when the type has an owner class; otherwise this returns false
		// without looking at the text.
		if (OwnerClassName.Length > 0)
		{
			int intStartPositionInCode;
			int intLength;
			string strSpecifiedReferencetoConvert;
			// Checks only the single reference at intPosition in global scope rather than scanning
			// the whole text; a direct detection wins, and the renamer is then not tried.
			if (ReferenceDetection.DetectReference(FileText, CodeName, intPosition, ReferenceScope.Global, IsStaticMember, IsWithinMethod, AllowsQualifiedReference, AllowsUnqualifiedReference, out strSpecifiedReferencetoConvert, strSpecifiedReference, out intStartPositionInCode, out intLength, boolAddTypeNamespace, CodeOrigin.UserCode, false))
			{
				ConvertSpecifiedReference(ref FileText, strSpecifiedReferencetoConvert, CommentingConversion, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, ref intStartPositionInCode, ref intPosition, ref intLength, boolAddTypeNamespace);
				return true;
			}

			if (objNewTypeRenamer != null && TryToConvertRenamerReferences(ref FileText, CommentingConversion, ReferenceScope.Global, strSpecifiedReference, boolAddTypeNamespace, ref intPosition))
			{
				return true;
			}
		}

		return false;
	}

	public void SearchAndConvertClassLevelReferences(ref string FileText, string strSpecifiedReference, bool boolAddTypeNamespace, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, SpecifiedReferencesConversion.SearchingSpecifiedReference SpecifiedReferenceSearcher)
	{
		// A quick whole-text word search skips the per-occurrence scan when CodeName does not
		// appear at all.
		if (TextSearch.IndexOfWord(FileText, CodeName, 0, false, true) > -1)
		{
			SearchAndConvertReferences(ref FileText, ReferenceScope.ClassLevel, strSpecifiedReference, boolAddTypeNamespace, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, SpecifiedReferenceSearcher);
		}
	}

	public void SearchAndConvertGlobalScopeReferences(ref string FileText, string strClassLevelReference, string strGlobalReference, bool boolAddTypeNamespace, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, SpecifiedReferencesConversion.SearchingSpecifiedReference SpecifiedReferenceSearcher)
	{
		// Static members are resolved through the class-level reference and scope, and global or
		// namespace members through the global ones; any other member is left unchanged.
		if (IsStaticMember)
		{
			if (TextSearch.IndexOfWord(FileText, CodeName, 0, false, true) > -1)
			{
				SearchAndConvertReferences(ref FileText, ReferenceScope.ClassLevel, strClassLevelReference, boolAddTypeNamespace, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, SpecifiedReferenceSearcher);
			}
		}
		else if (IsGlobalMember || IsNamespaceMember)
		{
			if (TextSearch.IndexOfWord(FileText, CodeName, 0, false, true) > -1)
			{
				SearchAndConvertReferences(ref FileText, ReferenceScope.Global, strGlobalReference, boolAddTypeNamespace, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, SpecifiedReferenceSearcher);
			}
		}
	}

	public void SearchAndConvertMethodLevelReferences(ref string FileText, string strSpecifiedReference, bool boolAddTypeNamespace, string FilePath, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, SpecifiedReferencesConversion.SearchingSpecifiedReference SpecifiedReferenceSearcher)
	{
		// The local-word search serves as the early exit, so the method-level scan is skipped when
		// no local occurrence exists.
		if (TextSearch.IndexOfLocalWord(FileText, CodeName, 0, true) == -1)
		{
			return;
		}

		SearchAndConvertReferences(ref FileText, ReferenceScope.Local, strSpecifiedReference, boolAddTypeNamespace, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, SpecifiedReferenceSearcher);
	}

	private bool TryToConvertRenamerReferences(ref string FileText, SpecifiedReferencesConversion.SearchingSpecifiedReference CommentingConversion, ReferenceScope eSpecifiedScope, string strSpecifiedReference, bool boolAddTypeNamespace, ref int intPosition)
	{
		if (objNewTypeRenamer != null)
		{
			int intStartPositionInCode;
			int intLength;
			string strSpecifiedReferencetoConvert;
			string strMatch;
			// The Invoke form is tried first so a call such as Name.Invoke is matched whole rather
			// than as a bare Name; because of the else, the bare name is tried only when the
			// Invoke form is not detected at all.
			if (ReferenceDetection.DetectReferenceWithMatch(FileText, CodeName + ".Invoke", intPosition, eSpecifiedScope, IsStaticMember, IsWithinMethod, AllowsQualifiedReference, AllowsUnqualifiedReference, out strSpecifiedReferencetoConvert, out strMatch, strSpecifiedReference, out intStartPositionInCode, out intLength, objNewTypeRenamer.LegalNameEnd, boolAddTypeNamespace, CodeOrigin.UserCode, null, false, false))
			{
				int intInvokePosition = -1;
				// Passing null and -1 for the commenters list means renamer conversions add no
				// comment lines.
				if (objNewTypeRenamer.ConvertSpecifiedReference(ref FileText, CodeName + ".Invoke", strSpecifiedReferencetoConvert, strMatch, CommentingConversion, null, -1, ref intInvokePosition, ref intStartPositionInCode, ref intPosition, ref intLength))
				{
					return true;
				}
			}
			else if (ReferenceDetection.DetectReferenceWithMatch(FileText, CodeName, intPosition, eSpecifiedScope, IsStaticMember, IsWithinMethod, AllowsQualifiedReference, AllowsUnqualifiedReference, out strSpecifiedReferencetoConvert, out strMatch, strSpecifiedReference, out intStartPositionInCode, out intLength, objNewTypeRenamer.LegalNameEnd, boolAddTypeNamespace, CodeOrigin.UserCode, null, false, false))
			{
				int intNamePosition = -1;
				if (objNewTypeRenamer.ConvertSpecifiedReference(ref FileText, CodeName, strSpecifiedReferencetoConvert, strMatch, CommentingConversion, null, -1, ref intNamePosition, ref intStartPositionInCode, ref intPosition, ref intLength))
				{
					return true;
				}
			}
		}

		return false;
	}

	private void SearchAndConvertReferences(ref string FileText, ReferenceScope eSpecifiedScope, string strSpecifiedReference, bool boolAddTypeNamespace, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, SpecifiedReferencesConversion.SearchingSpecifiedReference SpecifiedReferenceSearcher)
	{
		// Starting at -1 makes the first search begin at index 0; each later search starts one
		// past the last hit, which ConvertSpecifiedReference may have moved.
		int intPosition = -1;
		while ((intPosition = TextSearch.IndexOfWord(FileText, CodeName, intPosition + 1, false, true)) > -1)
		{
			// Cancellation is checked once per occurrence and returns at once, leaving any edits
			// already made in FileText.
			if (App.IsCancelled)
			{
				return;
			}

			string strSpecifiedReferencetoConvert;
			int intStartPositionInCode;
			int intLength;
			if (ReferenceDetection.DetectReference(FileText, CodeName, intPosition, eSpecifiedScope, IsStaticMember, IsWithinMethod, AllowsQualifiedReference, AllowsUnqualifiedReference, out strSpecifiedReferencetoConvert, strSpecifiedReference, out intStartPositionInCode, out intLength, boolAddTypeNamespace, CodeOrigin.UserCode, false))
			{
				ConvertSpecifiedReference(ref FileText, strSpecifiedReferencetoConvert, SpecifiedReferenceSearcher, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, ref intStartPositionInCode, ref intPosition, ref intLength, boolAddTypeNamespace);

				// Applies only when the reference was bare, the scope is class level, the name is
				// neither reserved exclusion, and CodeName still sits at intPosition after
				// conversion; in that case the member access there is converted as well.
				if (strSpecifiedReferencetoConvert.Length == 0 && eSpecifiedScope == ReferenceScope.ClassLevel && CodeName != ReservedNames.FirstExcludedName && CodeName != ReservedNames.SecondExcludedName && intPosition < FileText.Length && TextSearch.IsWordAt(FileText, intPosition, CodeName, false, true, true))
				{
					ConversionSession.Current.ConvertMemberAccess(ref FileText, intPosition, strSpecifiedReference, CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, boolAddTypeNamespace, SpecifiedReferenceSearcher);
				}
			}
		}

		// After the direct scan, the renamer makes its own passes, Invoke form before the bare
		// name so the longer match is consumed first; both calls share intRenamerPosition by ref.
		if (objNewTypeRenamer != null)
		{
			int intRenamerPosition = -1;
			objNewTypeRenamer.SearchAndConvertReferences(ref FileText, CodeName + ".Invoke", eSpecifiedScope, strSpecifiedReference, boolAddTypeNamespace, null, -1, ref intRenamerPosition, SpecifiedReferenceSearcher);
			objNewTypeRenamer.SearchAndConvertReferences(ref FileText, CodeName, eSpecifiedScope, strSpecifiedReference, boolAddTypeNamespace, null, -1, ref intRenamerPosition, SpecifiedReferenceSearcher);
		}
	}

	private void ConvertSpecifiedReference(ref string FileText, string strSpecifiedReference, SpecifiedReferencesConversion.SearchingSpecifiedReference CommentingConversion, List<string> CommentersList, int intNumCommentListsAdded, ref int intInstancesOfAddedLines, ref int intStartPositionInCode, ref int intPosition, ref int intLength, bool boolAddTypeNamespace)
	{
		if (ObjectIDIncompatibilities != null)
		{
			ObjectIDIncompatibilities.RecordReference(FileText, CodeName, intStartPositionInCode, intLength, IsUserDefined, boolAddTypeNamespace);
		}

		// ConvertReference may move the reference start, so intPosition is shifted by the same
		// amount to keep pointing at the name; a start moving from 10 to 14, for example, moves a
		// position of 20 to 24.
		int intOriginalStartPosition = intStartPositionInCode;
		ActualType.ConvertReference(ref FileText, strSpecifiedReference, ref intStartPositionInCode, ref intLength, "", CommentersList, intNumCommentListsAdded, ref intInstancesOfAddedLines, CommentingConversion.ConversionMode);
		intPosition += intStartPositionInCode - intOriginalStartPosition;

		// If the position is past the end or the name is no longer there, the type conversion has
		// already rewritten it, and no replacement or qualifier is applied.
		if (intPosition >= FileText.Length || !TextSearch.IsWordAt(FileText, intPosition, CodeName, false, true, true))
		{
			return;
		}

		bool boolNeedsQualifier = false;
		if (ReplacementName.Length > 0)
		{
			// The need for a qualifier is decided before the replacement is written, from what the
			// session knows of ReplacementName and of the CodeName-to-ReplacementName renaming;
			// only a bare reference on a type that requires qualification is considered.
			if (RequiresQualification && strSpecifiedReference.Length == 0)
			{
				boolNeedsQualifier = ConversionSession.Current.IsQualifiedMemberName(ReplacementName) || ConversionSession.Current.IsRenamedMemberName(CodeName, ReplacementName);
			}

			FileText = TextSearch.ReplaceAt(FileText, intPosition, CodeName.Length, ReplacementName);
		}
		else if (RequiresQualification && strSpecifiedReference.Length == 0)
		{
			boolNeedsQualifier = ConversionSession.Current.IsUnqualifiedMemberName(CodeName);
		}

		string strQualifier = "";
		if (boolNeedsQualifier)
		{
			// Static members are qualified by the owner class with ::, and instance members by the
			// C++ this keyword with ->; a static Count owned by Foo, for example, becomes
			// Foo::Count.
			strQualifier = IsStaticMember ? OwnerClassName : CppSyntax.ThisKeyword;
		}

		if (strQualifier.Length > 0)
		{
			string strPrefixText = strQualifier + (IsStaticMember ? "::" : "->");
			FileText = FileText.Insert(intPosition, strPrefixText);
			// Advancing past the inserted prefix keeps intPosition on the name itself, so the
			// caller's next search from intPosition + 1 does not find the same name again.
			intPosition += strPrefixText.Length;
		}
	}

	public void ApplyTypeSubstitutions(List<string> OriginalTypeNames, List<string> SubstitutedTypeNames)
	{
		// The two lists are read in parallel, so a null list or differing counts makes the call do
		// nothing.
		if (OriginalTypeNames == null || SubstitutedTypeNames == null || OriginalTypeNames.Count != SubstitutedTypeNames.Count)
		{
			return;
		}

		for (int intIndex = 0; intIndex < OriginalTypeNames.Count; intIndex++)
		{
			// Only the first matching original name is applied; the new ActualTypeInfo takes its
			// namespace from the substituted type name and has every flag false and a default
			// SourceLocation.
			if (ActualType.Name == OriginalTypeNames[intIndex])
			{
				string strTypeName;
				string strFilePath;
				string strOldNamespace;
				TypeNameParser.SplitTypeName(SubstitutedTypeNames[intIndex], out strTypeName, out strFilePath, out strOldNamespace);
				string strNamespace = TypeNamespaces.GetNamespace(strTypeName);
				ActualType = new ActualTypeInfo(strTypeName, strNamespace, strFilePath, strOldNamespace, false, false, false, false, new SourceLocation(), false, false);
				return;
			}
		}
	}
}
