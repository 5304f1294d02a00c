/*
 * Works out, for one declared type, how values of that type are used, and rewrites statement text
 * that refers to such a value. The constructor sorts the type into categories: string, numeric,
 * enum, tuple, container, iterator, function pointer, std::function, array or indexer type. It
 * also builds nested usages for array elements, collection elements, indexer results and iterator
 * elements. ConvertMemberUsage then starts at the variable and steps through each element access
 * in turn. On each step it applies operator replacements, assignment handling, member replacements
 * and category-specific rewrites, moving the ref expression bounds as the text changes. The
 * function-pointer helpers turn assignments into lambdas and calls into ".invoke" calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LorriVik_Utility;

/// <summary>
/// TypeName, GenericArguments, IsArray, ArrayBrackets, ArrayRank, IsCollection, HasIndexedAccess,
/// IsEnum, CplusUsageInfo and GenericArgumentCount are assigned here but declared in
/// TypeAndMemberUsageBase.
/// </summary>
internal class TypeAndMemberUsage : TypeAndMemberUsageBase
{
	/// <summary>
	/// Built at the end of the constructor from the name, generic arguments, brackets and pointer
	/// flag. ConvertMemberUsage calls its ConvertMemberAccess on every full (not operators-only)
	/// pass.
	/// </summary>
	private readonly TypeMemberHelper HelpGetTypeAndMembers;
	private readonly bool IsConst;
	/// <summary>
	/// Set whenever array brackets were supplied. ConvertAssignments uses it to space "]=", split
	/// array assignments and convert reference and assignment operators.
	/// </summary>
	private readonly bool IsArrayDeclaration;
	/// <summary>
	/// True when the brackets contain a comma or "][", as in "[3][4]". Such arrays skip
	/// ConvertArrayReference in ConvertMemberUsage.
	/// </summary>
	private readonly bool IsMultiDimensionalArray;
	/// <summary>
	/// True when the data type category is FunctionPointerType. The two flags below and
	/// FunctionPointerParameters are then filled from the parent usage info, when there is one.
	/// </summary>
	private readonly bool FunctionPointerType;
	private readonly bool FunctionPointerIsMemberPointer;
	private readonly bool FunctionPointerReturnsValue;
	private readonly bool StdFunctionType;
	/// <summary>
	/// Parameter count taken from the signature inside the std::function template arguments. It
	/// stays 0 when no parenthesized signature is found.
	/// </summary>
	private readonly int StdFunctionNumOfParameters;
	/// <summary>
	/// Member replacements looked up for this type, its generic arguments and the parent class
	/// parameter list. DetermineOperatorReplacements reads this list, and ConvertMemberUsage passes
	/// it to MemberReplacements.ReplaceMembers.
	/// </summary>
	private readonly List<CPlusToCSharpReplacement> ApplicableCPlusToCSharpReplacements;
	private readonly bool IsObjectType;
	private readonly bool IsClassType;
	private readonly bool IsTupleType;
	private readonly string TupleTypeArguments;
	private readonly bool IsCharIteratorType;
	/// <summary>
	/// Usage for the value an iterator points to. It is built only for string iterators (as char)
	/// and for iterators with exactly one generic argument.
	/// </summary>
	private readonly TypeAndMemberUsage IteratorElementUsage;
	private readonly bool IsNumericType;
	/// <summary>
	/// True only when TryGetNumericTypeInfo succeeded, so NumericInfo is only read by
	/// ConvertMemberUsage when this is set.
	/// </summary>
	private readonly bool HasNumericTypeInfo;
	private readonly NumericTypeInfo NumericInfo;
	private readonly bool IsStringType;
	private readonly bool IsNullable;
	/// <summary>
	/// Set for nullable types, strings, and non-enum types that TypeNameClassification does not
	/// call mutable. When set, ConvertAssignments ends with ConvertAssignmentOperators.
	/// </summary>
	private readonly bool RequiresAssignmentHandling;
	/// <summary>
	/// Indexer replacements looked up by type name. A non-empty list sets HasIndexedAccess, and its
	/// first entry's data type gives IndexerElementUsage.
	/// </summary>
	private readonly List<DataTypeAndIdentifier> ApplicableIndexerReplacements;
	private readonly DataTypeCategory TypeDescriptorDataType;
	/// <summary>
	/// The category flags from here down are assigned inside helper methods, which C# does not
	/// allow for readonly fields. Several can end up true at once, because DeterminePossibleUsages
	/// also classifies parameter types. ConvertMemberUsage's else-if chain then uses only the first
	/// match.
	/// </summary>
	private bool IsVector;
	private bool IsListOrDeque;
	private bool IsQueue;
	private bool IsStack;
	private bool IsMap;
	private bool IsSet;
	private bool IsRuntimeException;
	private bool IsPairTuple;
	private bool IsIterator;
	private bool IsMapIterator;
	/// <summary>
	/// Nested usages for one step of element access. GetAccessedElementUsage returns one of them,
	/// and ConvertMemberUsage carries on converting with it.
	/// </summary>
	private TypeAndMemberUsage ArrayElementUsage;
	private TypeAndMemberUsage CollectionElementUsage;
	private TypeAndMemberUsage IndexerElementUsage;
	public readonly bool HasArray;
	public readonly bool UsesPointer;
	public readonly bool HelperTypeNotParameter;
	public readonly bool UsesIteratorReplacement;
	/// <summary>
	/// Static, so a single flag is shared by every instance. DetermineElementTypes sets it while
	/// building an indexer element usage, which keeps the nested constructor from building another
	/// one.
	/// </summary>
	private static bool CreatingIndexerElementUsage;
	/// <summary>
	/// Set when the type or its parent overloads unary operator*, and cleared again when the usage
	/// is a pointer. The operators-only pass of ConvertMemberUsage checks it.
	/// </summary>
	public bool HasIndirectionOperator { get; private set; }
	public bool HasDereferenceOperator { get; private set; }
	/// <summary>
	/// Starts empty so the Length checks in AddInvokeCalls work when no parent info supplied
	/// parameters.
	/// </summary>
	private readonly string FunctionPointerParameters = "";
	/// <summary>
	/// Operator-to-method replacements: this type's own first, then any appended from the parent
	/// usage info.
	/// </summary>
	private readonly List<CPlusCSharpOperatorReplacement> CPlusCSharpOperatorReplacements = new List<CPlusCSharpOperatorReplacement>();

	/// <summary>
	/// TypeSupplementArray holds the generic arguments text and ParenthesesParameters the array
	/// brackets. The steps run in order: record the base fields and array shape, find member and
	/// operator replacements, classify built-in versus user types, detect function-pointer and
	/// std::function shapes, and classify containers and iterators. Last it builds the helper and
	/// the nested element usages.
	/// </summary>
	public TypeAndMemberUsage(string TypeName, bool UsePointerFlagged, bool UseConstFlagged, DataTypeCategory DataType, bool Nullable, string TypeSupplementArray, string ParenthesesParameters, CplusTypeOrMemberUsageInfo CplusUsageInfo, bool HelperTypeNotParameter)
	{
		this.TypeName = TypeName;
		this.GenericArguments = TypeSupplementArray;
		this.CplusUsageInfo = CplusUsageInfo;
		if (this.GenericArguments.Length > 0)
		{
			// The count is only computed when there is generic text. Otherwise the base default
			// stays.
			this.GenericArgumentCount = ArrayInitAndAccessReplacements.CountGenericArguments(this.GenericArguments);
		}
		if (ParenthesesParameters.Length > 0)
		{
			this.IsArray = true;
			this.ArrayBrackets = ParenthesesParameters;
			// The rank counts '[' characters, so "[3][4]" gives 2.
			this.ArrayRank = StringUtility.CountOccurrences(this.ArrayBrackets, '[');
		}
		CplusTypeAndMemberUsageInfo ParentCplusUsageInfo;
		bool UseParentClassUsageInfo;
		// GetFlags fills in the parent class usage info and whether it applies to this type.
		// Several later steps depend on this choice.
		this.GetFlags(out ParentCplusUsageInfo, out UseParentClassUsageInfo);
		List<ParameterSyntax> ParentClassTypeParameterList;
		if (UseParentClassUsageInfo)
		{
			HasArray = ParentCplusUsageInfo.HasArray;
			// With no applicable parent info the list stays null, which skips both the
			// parameter-type walk and the parent-based member replacements.
			ParentClassTypeParameterList = ParentCplusUsageInfo.ParameterList;
		}
		else
		{
			ParentClassTypeParameterList = null;
		}
		this.HelperTypeNotParameter = HelperTypeNotParameter;
		// The replacements must be fetched before DetermineOperatorReplacements runs, since that
		// method only reads this list and returns at once when it is null.
		ApplicableCPlusToCSharpReplacements = GetApplicableMemberReplacements(this.TypeName, this.GenericArguments, ParentClassTypeParameterList);
		DetermineOperatorReplacements();
		if (IsArray)
		{
			IsArrayDeclaration = true;
			IsMultiDimensionalArray = ArrayBrackets.IndexOf(',') > -1 || ArrayBrackets.Contains("][");
		}
		TypeDescriptorDataType = DataType;
		IsNullable = Nullable;
		if (IsNullable)
		{
			RequiresAssignmentHandling = true;
		}

		PrimitiveType BuiltInType;
		// A type described by parent class info is treated as non-primitive. This skips string and
		// numeric detection and sends it down the user-type paths further on.
		if (UseParentClassUsageInfo)
		{
			BuiltInType = PrimitiveType.None;
		}
		else
		{
			BuiltInType = PrimitiveTypeMapping.GetPrimitiveType(this.TypeName);
			IsStringType = BuiltInType == PrimitiveType.String;
			if (IsStringType)
			{
				RequiresAssignmentHandling = true;
			}
			else
			{
				IsNumericType = PrimitiveTypeMapping.IsNumericType(BuiltInType);
				if (IsNumericType)
				{
					HasNumericTypeInfo = PrimitiveTypeConversions.TryGetNumericTypeInfo(BuiltInType, out NumericInfo);
				}
			}
		}
		// Each non-primitive name is recorded when the application's unresolved-type logging is
		// switched on.
		if (BuiltInType == PrimitiveType.None && App.LogUnresolvedTypes)
		{
			UnresolvedTypeLog.Record(this.TypeName);
		}

		// Only non-string, non-numeric types reach this classification. The order matters: tuple
		// (which also needs generic text), then "Object", then "java.lang.Class", then any
		// non-nullable remainder.
		if (!IsStringType && !IsNumericType && BuiltInType != PrimitiveType.Double && BuiltInType != PrimitiveType.Float)
		{
			if (this.GenericArguments.Length > 0 && TypeNameClassification.IsTupleType(this.TypeName))
			{
				IsTupleType = true;
			}
			else if (this.TypeName == "Object")
			{
				IsObjectType = true;
			}
			else if (this.TypeName == "java.lang.Class")
			{
				IsClassType = true;
			}
			else if (!IsNullable)
			{
				// IsEnum can only be true when parent info applies and its declaration kind is
				// EnumType.
				IsEnum = UseParentClassUsageInfo && ParentCplusUsageInfo.DeclarationKind == TypeDeclarationKind.EnumType;
				if (!IsEnum)
				{
					// Types that TypeNameClassification does not call mutable get assignment
					// handling.
					RequiresAssignmentHandling = !TypeNameClassification.IsMutableClass(this.TypeName);
					if (ParentCplusUsageInfo != null)
					{
						bool HasConversionOperators;
						bool OverloadsIndirection;
						bool OverloadsDereference;
						// The parent's operator replacements are appended after the ones found
						// from this type's own member replacements. The indirection and
						// dereference flags are raised only when the parent returned a list.
						List<CPlusCSharpOperatorReplacement> ParentOperatorReplacements = ParentCplusUsageInfo.GetOperatorReplacements(out HasConversionOperators, out OverloadsIndirection, out OverloadsDereference);
						if (ParentOperatorReplacements != null)
						{
							CPlusCSharpOperatorReplacements.AddRange(ParentOperatorReplacements);
							if (OverloadsIndirection)
							{
								HasIndirectionOperator = true;
							}
							if (OverloadsDereference)
							{
								HasDereferenceOperator = true;
							}
						}
					}
				}
			}
			if (IsTupleType)
			{
				// Tuple argument text is derived from the inner generic arguments.
				// ConvertMemberUsage passes it to ConvertTupleAccess.
				TupleTypeArguments = PrimitiveTypeConversions.GetTupleTypeArguments(ArrayInitAndAccessReplacements.GetGenericArgumentsInner(this.GenericArguments));
			}
		}

		UsesPointer = UsePointerFlagged;
		IsConst = UseConstFlagged;
		FunctionPointerType = TypeDescriptorDataType == DataTypeCategory.FunctionPointerType;
		if (FunctionPointerType)
		{
			if (ParentCplusUsageInfo != null)
			{
				// Without parent info these stay false and FunctionPointerParameters stays empty.
				ParentCplusUsageInfo.GetFunctionPointerInfo(out FunctionPointerIsMemberPointer, out FunctionPointerReturnsValue, out FunctionPointerParameters);
			}
		}
		else if (TypeName == "std::function" && TypeSupplementArray.Length > 0)
		{
			StdFunctionType = true;
			// This checks whether the last non-space character before the final character is ')'.
			// For "<void(int, double)>" the scan starts at ')' just before '>'. The last ')' and
			// its matching '(' bound "int, double", which SafeSplit on ',' turns into 2
			// parameters.
			if (StringUtility.PrevNonSpaceChar(TypeSupplementArray, TypeSupplementArray.Length - 2) == ')')
			{
				int ParenthesesPairsStart = TypeSupplementArray.LastIndexOf(')');
				int ParenthesesPairsEnd = AnalysisAssistant.FindMatchingOpenParentheses(TypeSupplementArray, ParenthesesPairsStart);
				if (ParenthesesPairsEnd > -1)
				{
					string StdFunctionTypeParametersList = AnalysisAssistant.GetTextBetween(TypeSupplementArray, ParenthesesPairsEnd, ParenthesesPairsStart);
					// An empty list or the empty-parentheses resource text counts as zero
					// parameters.
					if (StdFunctionTypeParametersList.Length == 0 || StdFunctionTypeParametersList == Resources.EmptyParenthesesPair)
					{
						StdFunctionNumOfParameters = 0;
					}
					else
					{
						StdFunctionNumOfParameters = StringUtility.SafeSplit(StdFunctionTypeParametersList, ',', false).Length;
					}
				}
			}
		}

		// Only non-primitive, non-enum types are classified. String iterators are special-cased.
		// Every other name goes through DetermineReplacementInfo, and then, for names not starting
		// with "java." or "std::", through each parent class parameter type.
		if (BuiltInType == PrimitiveType.None && !IsEnum)
		{
			if (TypeName == "String::iterator" || TypeName == "String::const_iterator")
			{
				IsCharIteratorType = true;
			}
			else
			{
				DetermineReplacementInfo(TypeName);
				if (!(TextMatching.StartsWithOrdinal(TypeName, "java.") || TextMatching.StartsWithOrdinal(TypeName, "std::")) && ParentClassTypeParameterList != null)
				{
					foreach (ParameterSyntax PList in ParentClassTypeParameterList)
					{
						DeterminePossibleUsages(PList);
					}
				}
			}
		}

		// Public summary of whether either iterator form applies.
		UsesIteratorReplacement = IsIterator || IsCharIteratorType;
		if (IsCharIteratorType)
		{
			// A string iterator points at a char, so its element usage is a plain fundamental char
			// with no pointer, const or array.
			IteratorElementUsage = new TypeAndMemberUsage("char", false, false, DataTypeCategory.FundamentalType, false, "", "", new CplusTypeOrMemberUsageInfo(), false);
		}
		else if (IsIterator && TypeSupplementArray.Length > 0 && ArrayInitAndAccessReplacements.CountGenericArguments(TypeSupplementArray) == 1)
		{
			string ElementTypeName = ArrayInitAndAccessReplacements.GetTemplatedTypeName(TypeSupplementArray);
			// The element type name comes from the single generic argument, and its data type
			// category from the dictionary.
			IteratorElementUsage = new TypeAndMemberUsage(ElementTypeName, false, false, Converter.csDictionary.GetCSharpDataType(ElementTypeName), false, "", "", new CplusTypeOrMemberUsageInfo(), false);
		}

		ApplicableIndexerReplacements = Converter.csDictionary.GetApplicableRefParameterReplacements(this.TypeName);
		// HasIndexedAccess set here can later be set to true again by DetermineElementTypes for
		// indexable collections.
		HasIndexedAccess = ApplicableIndexerReplacements != null && ApplicableIndexerReplacements.Count > 0;
		// Pointer usages never take the overloaded * and -> path, so both flags are cleared after
		// all the detection above. The operator replacement list itself is kept.
		if (UsesPointer)
		{
			HasIndirectionOperator = false;
			HasDereferenceOperator = false;
		}
		HelpGetTypeAndMembers = new TypeMemberHelper(this.TypeName, this.GenericArguments, this.ArrayBrackets, UsesPointer);
		if (this.ArrayBrackets.Length > 0)
		{
			// The element usage repeats every setting but passes empty brackets, so it describes
			// one element, not the array. Returning here means an array never gets a collection or
			// indexer element usage.
			ArrayElementUsage = new TypeAndMemberUsage(this.TypeName, UsePointerFlagged, UseConstFlagged, DataType, Nullable, this.GenericArguments, "", this.CplusUsageInfo, HelperTypeNotParameter);
			return;
		}
		if (BuiltInType == PrimitiveType.None && !IsEnum)
		{
			// Only non-primitive, non-enum types can be collections or types with an indexer.
			DetermineElementTypes();
		}
	}

	public bool HasSpecialAccessSemantics
	{
		get
		{
			// True for strings, arrays, types with indexed access and nullable types.
			return IsStringType || IsArray || HasIndexedAccess || IsNullable;
		}
	}

	public bool IsClassValueInstance
	{
		get
		{
			// True only for a non-pointer, non-array usage whose category is
			// ClassicUserDefinedType. InsertCopyConstructorCall requires it.
			return !UsesPointer && !IsArray && TypeDescriptorDataType == DataTypeCategory.ClassicUserDefinedType;
		}
	}

	/// <summary>
	/// Rewrites a plain assignment to a non-member function pointer as a lambda. With parameters
	/// "a, b", "fp = handler;" becomes "fp = (a, b) =&gt; handler(a, b);" when handler is a known
	/// method, and "... =&gt; handler.invoke(a, b);" otherwise. The variable must match at
	/// VariableStart and be followed by '='. The assigned text, with trailing ';' and spaces
	/// trimmed, must be a single identifier; anything else is left untouched.
	/// </summary>
	public void ConvertFunctionPointerAssignment(ref string Statement, string VariableName, int VariableStart, int VariableEnd)
	{
		if (FunctionPointerType && !FunctionPointerIsMemberPointer && VariableStart < Statement.Length && StringUtility.MatchesAt(Statement, VariableStart, VariableName, false, true, true) && StringUtility.NextNonSpaceChar(Statement, VariableEnd) == '=')
		{
			int AssignmentPos = Statement.IndexOf('=', VariableEnd);
			string AssignedValue = Statement.Substring(AssignmentPos + 1).Trim().TrimEnd(new char[] { ';', ' ' });
			if (Identifiers.IsValidIdentifier(AssignedValue))
			{
				if (Converter.csDictionary.IsKnownMethod(AssignedValue))
				{
					Statement = Statement.Substring(0, AssignmentPos + 1) + " (" + FunctionPointerParameters + ") => " + AssignedValue + "(" + FunctionPointerParameters + ");";
					return;
				}
				Statement = Statement.Substring(0, AssignmentPos + 1) + " (" + FunctionPointerParameters + ") => " + AssignedValue + ".invoke(" + FunctionPointerParameters + ");";
			}
		}
	}

	public bool AddInvokeCalls(ref string Statement, VariableScopeInfo Variable, Language SourceLanguage, bool IsFromExpressionStatement, string CMethodParent)
	{
		if (FunctionPointerType)
		{
			if (FunctionPointerParameters.Length == 0)
			{
				return InsertInvokeCalls(ref Statement, Variable, SourceLanguage, IsFromExpressionStatement, CMethodParent, 0);
			}
			// Function pointers count their parameters by splitting the stored parameter text on
			// commas. std::function uses the count parsed in the constructor. Any other type
			// returns false.
			return InsertInvokeCalls(ref Statement, Variable, SourceLanguage, IsFromExpressionStatement, CMethodParent, StringUtility.SafeSplit(FunctionPointerParameters, ',', false).Length);
		}
		return StdFunctionType && InsertInvokeCalls(ref Statement, Variable, SourceLanguage, IsFromExpressionStatement, CMethodParent, StdFunctionNumOfParameters);
	}

	/// <summary>
	/// Scans each whole-word occurrence of the variable. For each one it asks
	/// ExpressionBoundsParsing for the full expression. When that expression ends in ')', ".invoke"
	/// goes in front of the matching '(', so "cb(x)" becomes "cb.invoke(x)". The method returns
	/// true after the first insertion, so each call changes at most one call site. Cancellation
	/// returns false.
	/// </summary>
	private bool InsertInvokeCalls(ref string Statement, VariableScopeInfo Variable, Language SourceLanguage, bool IsFromExpressionStatement, string CMethodParent, int NumOfParameters)
	{
		int CurrentPos = -1;
		while ((CurrentPos = StringUtility.IndexOfWord(Statement, Variable.Name, CurrentPos + 1, false, true)) > -1)
		{
			if (App.CancelAuto)
			{
				return false;
			}
			// The first flag is the inverse of FunctionPointerReturnsValue. For std::function that
			// field is always false.
			LanguageConstructDetailsInfo ConversionDetails = new LanguageConstructDetailsInfo(!FunctionPointerReturnsValue, false, false, NumOfParameters > 0, NumOfParameters, NumOfParameters, false, Variable.TypeAndMemberToAdd);
			string ExpressionText;
			string MatchedText;
			int ExpressionStart;
			int ExpressionEnd;
			if (ExpressionBoundsParsing.FindMatchingStatementExpressionBounds(Statement, Variable.Name, CurrentPos, SourceLanguage, Variable.TypeAndMemberToAdd, Variable.ParenthesesPairs, Variable.TypicalBracketPairs, null, out ExpressionText, out MatchedText, CMethodParent, out ExpressionStart, out ExpressionEnd, ConversionDetails, IsFromExpressionStatement, StatementResult.UserCode, null, false, false) && Statement[ExpressionEnd - 1] == ')')
			{
				// The search starts from ExpressionEnd - 1, which was just checked to be ')', so
				// the close position is that character itself.
				int CloseParenthesisPos = Statement.LastIndexOf(')', ExpressionEnd - 1);
				int OpenParenthesisPos = AnalysisAssistant.FindMatchingOpenParentheses(Statement, CloseParenthesisPos);
				if (OpenParenthesisPos > -1)
				{
					Statement = Statement.Insert(OpenParenthesisPos, ".invoke");
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Classifies a parent class parameter type. When it is a user class (not "System.", "std::" or
	/// "java.") with known class info, the method goes on recursively into that class's own
	/// parameters. Classification flags only ever become true, so these calls add to the categories
	/// found for the main type.
	/// </summary>
	private void DeterminePossibleUsages(ParameterSyntax ParameterItem)
	{
		if (ParameterItem != null)
		{
			DetermineReplacementInfo(ParameterItem.Type);
			CplusTypeAndMemberUsageInfo ParameterClassInfo;
			if (!TextMatching.StartsWithOrdinal(ParameterItem.Type, "System.") && !TextMatching.StartsWithOrdinal(ParameterItem.Type, "std::") && !TextMatching.StartsWithOrdinal(ParameterItem.Type, "java.") && Converter.csDictionary.TryGetClassInfo(ParameterItem.Type, ParameterItem.GenericArgumentCount, out ParameterClassInfo) && ParameterClassInfo.ParameterList != null)
			{
				foreach (ParameterSyntax NestedParameter in ParameterClassInfo.ParameterList)
				{
					//skip parameters that refer back to the class itself
					if (ParameterClassInfo.ClassName != NestedParameter.UnqualifiedType || ParameterClassInfo.GenericArgumentCount != NestedParameter.GenericArgumentCount)
					{
						if (App.CancelAuto)
						{
							return;
						}
						DeterminePossibleUsages(NestedParameter);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps one type name to a category flag and stops at the first match. RuntimeException comes
	/// first, then container types. A non-container is tried as an iterator of a container. Map
	/// iterators also set IsMapIterator, which ConvertIteratorMembers receives. The pair helper
	/// class name is the last case.
	/// </summary>
	private void DetermineReplacementInfo(string TheTypeName)
	{
		if (TheTypeName == "RuntimeException")
		{
			IsRuntimeException = true;
			return;
		}
		switch (StlTypeMapping.GetContainerType(TheTypeName))
		{
			case StlContainerType.STLLinkedList:
			case StlContainerType.STLDeque:
				IsListOrDeque = true;
				return;
			case StlContainerType.STLMap:
			case StlContainerType.STLUnorderedMap:
				IsMap = true;
				return;
			case StlContainerType.STLQueue:
				IsQueue = true;
				return;
			case StlContainerType.STLSet:
			case StlContainerType.STLUnorderedSet:
				IsSet = true;
				return;
			case StlContainerType.STLStack:
				IsStack = true;
				return;
			case StlContainerType.STLVector:
				IsVector = true;
				return;
			case StlContainerType.None:
				switch (StlTypeMapping.GetIteratorContainerType(TheTypeName))
				{
					case StlContainerType.STLVector:
					case StlContainerType.STLLinkedList:
					case StlContainerType.STLDeque:
					case StlContainerType.STLStack:
					case StlContainerType.STLQueue:
					case StlContainerType.STLSet:
					case StlContainerType.STLUnorderedSet:
						IsIterator = true;
						return;
					case StlContainerType.STLMap:
					case StlContainerType.STLUnorderedMap:
						IsIterator = true;
						IsMapIterator = true;
						return;
					case StlContainerType.None:
						if (TheTypeName == HelperClassesCPlusToJava.PairTupleClassNamePackageQualified)
						{
							IsPairTuple = true;
						}
						return;
				}
				return;
		}
	}

	/// <summary>
	/// Turns overloaded operator members into OperatorKind entries. Only method replacements whose
	/// name starts with "operator" are considered, and whitespace is removed so "operator +"
	/// matches "operator+". The parameter count picks the unary or binary meaning. Names not
	/// listed, such as operator[] or operator(), and unexpected counts add nothing.
	/// </summary>
	private void DetermineOperatorReplacements()
	{
		if (ApplicableCPlusToCSharpReplacements == null)
		{
			return;
		}
		foreach (CPlusToCSharpReplacement Replacement in ApplicableCPlusToCSharpReplacements)
		{
			if (!Replacement.IsMethod || !StringUtility.MatchesAt(Replacement.OriginalMemberName, 0, "operator", false, false, true))
			{
				continue;
			}
			switch (TextMatching.RemoveWhitespace(Replacement.OriginalMemberName))
			{
				// With one parameter '+' is addition; with none it is unary plus.
				case "operator+":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpAddition, Replacement.ReplacementMemberName));
					}
					else if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpUnaryPlus, Replacement.ReplacementMemberName));
					}
					break;
				case "operator-":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpSubtraction, Replacement.ReplacementMemberName));
					}
					else if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpUnaryNegation, Replacement.ReplacementMemberName));
					}
					break;
				// With no parameters '*' is indirection, which also raises HasIndirectionOperator.
				// With one it is multiplication.
				case "operator*":
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpIndirection, Replacement.ReplacementMemberName));
						HasIndirectionOperator = true;
					}
					else if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpMultiply, Replacement.ReplacementMemberName));
					}
					break;
				case "operator->":
					// Only the parameterless form of -> is recorded, and it raises
					// HasDereferenceOperator.
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpDereference, Replacement.ReplacementMemberName));
						HasDereferenceOperator = true;
					}
					break;
				case "operator/":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpDivision, Replacement.ReplacementMemberName));
					}
					break;
				case "operator&":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpBitwiseAnd, Replacement.ReplacementMemberName));
					}
					break;
				case "operator|":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpBitwiseOr, Replacement.ReplacementMemberName));
					}
					break;
				case "operator^":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpExclusiveOr, Replacement.ReplacementMemberName));
					}
					break;
				case "operator++":
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpIncrement, Replacement.ReplacementMemberName));
					}
					break;
				case "operator--":
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpDecrement, Replacement.ReplacementMemberName));
					}
					break;
				case "operator==":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpEquality, Replacement.ReplacementMemberName));
					}
					break;
				case "operator!=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpInequality, Replacement.ReplacementMemberName));
					}
					break;
				case "operator>":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpGreaterThan, Replacement.ReplacementMemberName));
					}
					break;
				case "operator>=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpGreaterThanOrEqual, Replacement.ReplacementMemberName));
					}
					break;
				case "operator<":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLessThan, Replacement.ReplacementMemberName));
					}
					break;
				case "operator<=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLessThanOrEqual, Replacement.ReplacementMemberName));
					}
					break;
				case "operator<<":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLeftShift, Replacement.ReplacementMemberName));
					}
					break;
				case "operator>>":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpRightShift, Replacement.ReplacementMemberName));
					}
					break;
				case "operator&&":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLogicalAnd, Replacement.ReplacementMemberName));
					}
					break;
				case "operator||":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLogicalOr, Replacement.ReplacementMemberName));
					}
					break;
				case "operator!":
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLogicalNot, Replacement.ReplacementMemberName));
					}
					break;
				case "operator%":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpModulus, Replacement.ReplacementMemberName));
					}
					break;
				case "operator~":
					if (Replacement.ParameterCount == 0)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpOnesComplement, Replacement.ReplacementMemberName));
					}
					break;
				case "operator+=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpAdditionAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator-=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpSubtractionAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator*=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpMultiplyAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator/=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpDivisionAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator^=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpExclusiveOrAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator%=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpModulusAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator&=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpBitwiseAndAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator|=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpBitWiseOrAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator<<=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpLeftShiftAssignment, Replacement.ReplacementMemberName));
					}
					break;
				case "operator>>=":
					if (Replacement.ParameterCount == 1)
					{
						CPlusCSharpOperatorReplacements.Add(new CPlusCSharpOperatorReplacement(OperatorKind.OpRightShiftAssignment, Replacement.ReplacementMemberName));
					}
					break;
			}
		}
	}

	public bool ElementIsEnum
	{
		get
		{
			// False whenever there is no collection element usage.
			return CollectionElementUsage != null && CollectionElementUsage.IsEnum;
		}
	}

	/// <summary>
	/// Tries to move the expression across one element access following ExpressionEnd. On success
	/// it extends Expression and ExpressionEnd and returns the element usage with its access type.
	/// Arrays use brackets covering the full rank. Collections use "[...]" or ".get(...)". Types
	/// with an indexer use a non-empty ".get(...)". Otherwise it returns null.
	/// </summary>
	private TypeAndMemberUsage GetAccessedElementUsage(ref string Statement, ref string Expression, ref int ExpressionEnd, out ElementAccessType AccessType)
	{
		AccessType = ElementAccessType.None;
		if (IsArray)
		{
			if (ExpressionEnd < Statement.Length && StringUtility.NextNonSpaceChar(Statement, ExpressionEnd) == '[')
			{
				int OpenBracketPos = Statement.IndexOf('[', ExpressionEnd);
				char NextChar = StringUtility.NextNonSpaceChar(Statement, OpenBracketPos + 1);
				// Empty or malformed openings such as "[]", "[," or "[[" are not treated as
				// element access.
				if (NextChar != ']' && NextChar != ',' && NextChar != '[')
				{
					int IndexedRank;
					// For "grid[i][j]" with ArrayRank 2, the indexer end is the ']' after j and
					// IndexedRank is 2. Expression becomes "grid[i][j]" and the array element
					// usage is returned. With fewer indices than the rank, ExpressionEnd still
					// moves but null is returned.
					int CloseBracketPos = AnalysisAssistant.FindArrayIndexerEnd(Statement, OpenBracketPos, ArrayRank, out IndexedRank);
					if (CloseBracketPos > -1)
					{
						ExpressionEnd = CloseBracketPos + 1;
						if (IndexedRank == ArrayRank)
						{
							// The array case appends from the '[' itself. The collection cases
							// below append from ExpressionEnd, keeping any spacing before the
							// bracket.
							Expression = Expression + Statement.Substring(OpenBracketPos, 1 + CloseBracketPos - OpenBracketPos);
							if (ArrayElementUsage != null)
							{
								AccessType = ElementAccessType.ArrayObjectType;
								return ArrayElementUsage;
							}
							return null;
						}
					}
				}
			}
		}
		else if (IsCollection)
		{
			if (CollectionElementUsage == null)
			{
				return null;
			}
			if (ExpressionEnd < Statement.Length)
			{
				if (StringUtility.NextNonSpaceChar(Statement, ExpressionEnd) == '[')
				{
					int OpenBracketPos = Statement.IndexOf('[', ExpressionEnd);
					int CloseBracketPos = AnalysisAssistant.FindMatchingCloseBracket(Statement, OpenBracketPos);
					if (CloseBracketPos > -1)
					{
						Expression = Expression + Statement.Substring(ExpressionEnd, 1 + CloseBracketPos - ExpressionEnd);
						ExpressionEnd = CloseBracketPos + 1;
						AccessType = ElementAccessType.CollectionElement;
						return CollectionElementUsage;
					}
				}
				else if (StringUtility.MatchesAt(Statement, ExpressionEnd, ".get(", false, true, true))
				{
					int OpenParenthesisPos = Statement.IndexOf('(', ExpressionEnd);
					int CloseParenthesisPos = AnalysisAssistant.FindMatchingCloseBracket(Statement, OpenParenthesisPos);
					if (CloseParenthesisPos > -1)
					{
						Expression = Expression + Statement.Substring(ExpressionEnd, 1 + CloseParenthesisPos - ExpressionEnd);
						ExpressionEnd = CloseParenthesisPos + 1;
						AccessType = ElementAccessType.CollectionElement;
						return CollectionElementUsage;
					}
				}
			}
		}
		else if (IndexerElementUsage != null && ExpressionEnd < Statement.Length && StringUtility.MatchesAt(Statement, ExpressionEnd, ".get(", false, true, true))
		{
			int OpenParenthesisPos = Statement.IndexOf('(', ExpressionEnd);
			if (StringUtility.NextNonSpaceChar(Statement, OpenParenthesisPos + 1) != ')')
			{
				int CloseParenthesisPos = AnalysisAssistant.FindMatchingCloseBracket(Statement, OpenParenthesisPos);
				if (CloseParenthesisPos > -1)
				{
					Expression = Expression + Statement.Substring(ExpressionEnd, 1 + CloseParenthesisPos - ExpressionEnd);
					ExpressionEnd = CloseParenthesisPos + 1;
					AccessType = ElementAccessType.NonGenericTypeWithIndexer;
					return IndexerElementUsage;
				}
			}
		}
		return null;
	}

	public bool ElementIsArray
	{
		get
		{
			return CollectionElementUsage != null && CollectionElementUsage.IsArray;
		}
	}

	public bool ElementIsPointer
	{
		get
		{
			return CollectionElementUsage != null && CollectionElementUsage.UsesPointer;
		}
	}

	/// <summary>
	/// With generic arguments, only indexable collections get an element usage. It is built from
	/// the inner argument text, split into name, generic arguments and brackets. Empty inner text
	/// turns IsCollection off again. Without generic arguments, the first indexer replacement's
	/// data type gives the indexer element usage.
	/// </summary>
	private void DetermineElementTypes()
	{
		if (GenericArguments.Length > 0)
		{
			IsCollection = CollectionTypeHelper.IsIndexableCollection(TypeName);
			if (IsCollection)
			{
				string ElementTypeDeclaration = ArrayInitAndAccessReplacements.GetGenericArgumentsInner(GenericArguments);
				if (ElementTypeDeclaration.Length == 0)
				{
					IsCollection = false;
					return;
				}
				HasIndexedAccess = true;
				string ElementTypeName;
				string ElementGenericArguments;
				string ElementArrayBrackets;
				CollectionTypeHelper.SplitTypeName(ElementTypeDeclaration, out ElementTypeName, out ElementGenericArguments, out ElementArrayBrackets);
				DataTypeCategory ElementDataType = Converter.csDictionary.GetCSharpDataType(ElementTypeName);
				CollectionElementUsage = new TypeAndMemberUsage(ElementTypeName, false, false, ElementDataType, false, ElementGenericArguments, ElementArrayBrackets, new CplusTypeOrMemberUsageInfo(), false);
				return;
			}
		}
		else if (HasIndexedAccess && !CreatingIndexerElementUsage && ApplicableIndexerReplacements != null)
		{
			string IndexerTypeName;
			string IndexerGenericArguments;
			string IndexerArrayBrackets;
			CollectionTypeHelper.SplitTypeName(ApplicableIndexerReplacements[0].DataType, out IndexerTypeName, out IndexerGenericArguments, out IndexerArrayBrackets);
			string ShortTypeName = CollectionTypeHelper.GetUnqualifiedName(IndexerTypeName);
			//guards against endless recursion when the indexer returns the type itself
			CreatingIndexerElementUsage = TypeName == ShortTypeName || TextMatching.EndsWithOrdinal(TypeName, "." + ShortTypeName);
			// The finally block clears the static flag even when the nested constructor throws.
			// Later, unrelated usages can then build their own indexer element usages.
			try
			{
				DataTypeCategory IndexerDataType = Converter.csDictionary.GetCSharpDataType(IndexerTypeName);
				IndexerElementUsage = new TypeAndMemberUsage(IndexerTypeName, false, false, IndexerDataType, false, IndexerGenericArguments, IndexerArrayBrackets, new CplusTypeOrMemberUsageInfo(), false);
			}
			finally
			{
				CreatingIndexerElementUsage = false;
			}
		}
	}

	/// <summary>
	/// Rewrites every use of the expression between ExpressionStart and ExpressionEnd, keeping both
	/// bounds valid as Statement changes. It picks the usage to apply, converts any inner
	/// expression first, then loops from the value into each element it accesses. OperatorsOnly
	/// limits the work to overloaded * and -&gt; replacements.
	/// </summary>
	public void ConvertMemberUsage(ref string Statement, string CastTypeName, bool IsLeftHandSide, bool IsDeclaration, List<string> ScopeClassNamespaces, ref int VariableDeclarationEndPosition, ref int ExpressionStart, ref int ExpressionEnd, string CMethodParent, bool OperatorsOnly)
	{
		string ResolvedTypeName = TypeName;
		string ResolvedGenericArguments = GenericArguments;
		string ResolvedArrayBrackets = ArrayBrackets;
		TypeAndMemberUsage CurrentUsage;
		bool IsParenthesized;
		// A resolvable cast target gets a fresh usage for the cast type. A helper type that is not
		// a parameter is rebuilt with the generic arguments declared for CastTypeName. Otherwise
		// this usage applies as it is.
		if (ArrayInitAndAccessReplacements.TryResolveCastType(CMethodParent, CplusUsageInfo, CastTypeName, ref ResolvedTypeName, ref ResolvedGenericArguments, ref ResolvedArrayBrackets, false))
		{
			DataTypeCategory ResolvedDataType = Converter.csDictionary.GetCSharpDataType(ResolvedTypeName);
			CurrentUsage = new TypeAndMemberUsage(ResolvedTypeName, false, false, ResolvedDataType, false, ResolvedGenericArguments, ResolvedArrayBrackets, new CplusTypeOrMemberUsageInfo(), false);
		}
		else if (HelperTypeNotParameter)
		{
			string DeclaredGenericArguments = Converter.csDictionary.GetGenericArguments(CastTypeName);
			CurrentUsage = new TypeAndMemberUsage(TypeName, UsesPointer, IsConst, TypeDescriptorDataType, IsNullable, DeclaredGenericArguments, ArrayBrackets, new CplusTypeOrMemberUsageInfo(), false);
		}
		else
		{
			CurrentUsage = this;
		}
		// Parentheses around the expression are taken into the bounds: "(p)" with bounds 1..2
		// becomes 0..3. The finally block narrows them back, including on early returns.
		IsParenthesized = CollectionTypeHelper.IsEnclosedInParentheses(Statement, ExpressionStart, ExpressionEnd);
		if (IsParenthesized)
		{
			ExpressionEnd = ExpressionEnd + 1;
			ExpressionStart = ExpressionStart - 1;
		}
		try
		{
			string Expression = Statement.Substring(ExpressionStart, ExpressionEnd - ExpressionStart);
			bool FirstPass;
			int InnerStart;
			int InnerEnd;
			// An inner expression is converted first by a recursive call with default options. Its
			// inclusive end becomes exclusive through the +1. The original text is then searched
			// for again from ExpressionStart. Conversion of the outer expression only goes on when
			// the text is still at the same start. Otherwise the bounds move to where it was
			// found, if anywhere, and the method returns.
			if (!OperatorsOnly && ExpressionNesting.TryGetInnerExpression(Statement, ExpressionStart, ExpressionEnd, out InnerStart, out InnerEnd))
			{
				if (App.CancelAuto)
				{
					return;
				}
				int InnerEndExclusive = InnerEnd + 1;
				ConvertMemberUsage(ref Statement, "", false, false, ScopeClassNamespaces, ref VariableDeclarationEndPosition, ref InnerStart, ref InnerEndExclusive, CMethodParent, false);
				int NewExpressionStart = StringUtility.IndexOf(Statement, Expression, ExpressionStart, true);
				if (NewExpressionStart != ExpressionStart)
				{
					if (NewExpressionStart > -1)
					{
						ExpressionStart = NewExpressionStart;
						ExpressionEnd = ExpressionStart + Expression.Length;
					}
					return;
				}
			}
			FirstPass = true;
			// The first pass converts the value itself. Each later pass steps into an element
			// while the current usage is an array, collection or indexer type. For "v[i][j]" on a
			// vector of vectors of int, the passes cover "v", "v[i]" and "v[i][j]". A step that
			// finds no element access ends the conversion.
			while (FirstPass || CurrentUsage.IsCollection || CurrentUsage.IndexerElementUsage != null || CurrentUsage.IsArray)
			{
				bool ReplacedOperator;
				if (FirstPass)
				{
					FirstPass = false;
				}
				else
				{
					ElementAccessType AccessType;
					CurrentUsage = CurrentUsage.GetAccessedElementUsage(ref Statement, ref Expression, ref ExpressionEnd, out AccessType);
					if (CurrentUsage == null)
					{
						return;
					}
				}
				if (OperatorsOnly)
				{
					// Pointer usages are skipped here, matching the constructor clearing both
					// operator flags for pointers.
					if (!CurrentUsage.UsesPointer)
					{
						if (CurrentUsage.HasIndirectionOperator)
						{
							ReplaceIndirectionOperator(ref Statement, CurrentUsage.CPlusCSharpOperatorReplacements, CurrentUsage.TypeName, Expression, ref ExpressionStart, ref ExpressionEnd);
						}
						if (CurrentUsage.HasDereferenceOperator)
						{
							ReplaceDereferenceOperator(ref Statement, CurrentUsage.CPlusCSharpOperatorReplacements, CurrentUsage.TypeName, ExpressionEnd);
						}
					}
				}
				else
				{
					ReplacedOperator = false;
					if (CurrentUsage.CPlusCSharpOperatorReplacements.Count > 0)
					{
						// ReplacedOperator tells ConvertAssignments to treat the expression as
						// assigned.
						OperatorOverloadConversion.ReplaceOperators(ref Statement, Expression, CurrentUsage.TypeName, CurrentUsage.CPlusCSharpOperatorReplacements, ScopeClassNamespaces, CurrentUsage.UsesPointer, out ReplacedOperator, ref VariableDeclarationEndPosition, ref ExpressionStart, ref ExpressionEnd);
					}
					// Single-dimension arrays and nullable types get the array reference rewrite.
					// The && binds first, so every nullable usage qualifies.
					if (CurrentUsage.IsArray && !CurrentUsage.IsMultiDimensionalArray || CurrentUsage.IsNullable)
					{
						ExpressionRewriter.ConvertArrayReference(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
					}
					// Assignment handling runs before member access conversion, and both run
					// before the category-specific rewrites below.
					ConvertAssignments(ref Statement, CurrentUsage, Expression, ReplacedOperator, ref ExpressionStart, ref ExpressionEnd);
					CurrentUsage.HelpGetTypeAndMembers.ConvertMemberAccess(ref Statement, ref ExpressionStart, ref ExpressionEnd);
					if (CurrentUsage.IsArray)
					{
						// At the end of the statement there is nothing more to rewrite here, and
						// the next element step finds no access and ends the loop.
						if (ExpressionEnd >= Statement.Length)
						{
							continue;
						}
						// A successful array assignment or array member rewrite finishes the whole
						// conversion. Otherwise the loop goes on into the array element.
						if (CollectionMemberConversion.ConvertArrayAssignment(ref Statement, Expression, ExpressionStart, ExpressionEnd))
						{
							return;
						}
						if (ArrayMemberConversion.ConvertArrayMembers(ref Statement, Expression, CurrentUsage.TypeName, ExpressionStart))
						{
							return;
						}
						continue;
					}
					CPlusToCSharpReplacement AppliedReplacement;
					// A member replacement that was applied ends the conversion, so the category
					// rewrites below run only when none matched.
					if (CurrentUsage.ApplicableCPlusToCSharpReplacements != null && MemberReplacements.ReplaceMembers(ref Statement, CurrentUsage.ApplicableCPlusToCSharpReplacements, Expression, ref ExpressionStart, ref ExpressionEnd, out AppliedReplacement))
					{
						return;
					}
					if (CurrentUsage.IsNumericType)
					{
						ExpressionRewriter.ConvertNumericExpression(ref Statement, CurrentUsage.TypeName, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsEnum)
					{
						// Enum values used as an index are cast first. Member access on the enum
						// is converted only outside declarations.
						CastEnumIndex(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
						if (!IsDeclaration)
						{
							PrimitiveTypeConversions.ConvertEnumMemberAccess(ref Statement, Expression, CurrentUsage.TypeName, ExpressionStart, ExpressionEnd);
						}
					}
					else if (CurrentUsage.IsObjectType)
					{
						CollectionMemberConversion.ConvertObjectMembers(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsClassType)
					{
						CollectionMemberConversion.ConvertClassMembers(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
					}
					if (CurrentUsage.HasIndexedAccess && CurrentUsage.ApplicableIndexerReplacements != null)
					{
						// Each indexer identifier is rewritten into calls to "get" and "set"
						// methods.
						foreach (DataTypeAndIdentifier IndexerReplacement in CurrentUsage.ApplicableIndexerReplacements)
						{
							IndexerConversion.ReplaceIndexerWithMethods(ref Statement, ExpressionEnd, IndexerReplacement.Identifier, "get", "set");
						}
					}
					if (CurrentUsage.HasNumericTypeInfo)
					{
						PrimitiveTypeConversions.ApplyNumericTypeInfo(ref Statement, CurrentUsage.NumericInfo, Expression, ref ExpressionStart, ref ExpressionEnd);
					}
					// Only the first matching category in this chain runs. String and nullable
					// handling wins over containers, iterators, exceptions, pairs, tuples and
					// array holders.
					if (CurrentUsage.IsStringType || CurrentUsage.IsNullable)
					{
						ConvertStringUsage(ref Statement, CurrentUsage.IsStringType, CurrentUsage.IsNullable, CurrentUsage.UsesPointer, IsDeclaration, Expression, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsVector)
					{
						CollectionMemberConversion.ConvertVectorMembers(ref Statement, Expression, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsListOrDeque)
					{
						CollectionMemberConversion.ConvertListMembers(ref Statement, Expression, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsQueue)
					{
						CollectionMemberConversion.ConvertQueueMembers(ref Statement, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsStack)
					{
						CollectionMemberConversion.ConvertStackMembers(ref Statement, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsMap)
					{
						CollectionMemberConversion.ConvertMapMembers(ref Statement, Expression, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd, CurrentUsage.TypeName);
					}
					else if (CurrentUsage.IsSet)
					{
						CollectionMemberConversion.ConvertSetMembers(ref Statement, Expression, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsIterator || CurrentUsage.IsCharIteratorType)
					{
						CollectionMemberConversion.ConvertIteratorMembers(ref Statement, Expression, CurrentUsage.IsCharIteratorType, CurrentUsage.IsMapIterator, ref ExpressionStart, ref ExpressionEnd);
						if (CurrentUsage.IteratorElementUsage != null)
						{
							// The element the iterator points to is then converted by a recursive
							// call, with an empty method parent.
							CurrentUsage.IteratorElementUsage.ConvertMemberUsage(ref Statement, CastTypeName, IsLeftHandSide, IsDeclaration, ScopeClassNamespaces, ref VariableDeclarationEndPosition, ref ExpressionStart, ref ExpressionEnd, "", OperatorsOnly);
						}
					}
					else if (CurrentUsage.IsRuntimeException)
					{
						CollectionMemberConversion.ConvertExceptionMembers(ref Statement, ExpressionEnd);
					}
					else if (CurrentUsage.IsPairTuple)
					{
						TupleConversion.ConvertPairAccess(ref Statement, Expression, CurrentUsage.GenericArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.IsTupleType)
					{
						TupleConversion.ConvertTupleAccess(ref Statement, Expression, CurrentUsage.TupleTypeArguments, ref ExpressionStart, ref ExpressionEnd);
					}
					else if (CurrentUsage.HasArray)
					{
						CollectionMemberConversion.ConvertArrayHolderMembers(ref Statement, ExpressionStart, ExpressionEnd);
					}
				}
			}
		}
		finally
		{
			// Restores the bounds widened for parentheses, so callers see the same span they
			// passed in.
			if (IsParenthesized)
			{
				ExpressionStart = ExpressionStart + 1;
				ExpressionEnd = ExpressionEnd - 1;
			}
		}
	}

	/// <summary>
	/// The order matters. Size calls are converted, then array declarations get "]=" spaced as "]
	/// =" and their assignment split. Then it is decided whether the expression is assigned, a copy
	/// construction may be inserted, and assignment operators are converted.
	/// </summary>
	private static void ConvertAssignments(ref string Statement, TypeAndMemberUsage Usage, string Expression, bool ReplacedOperator, ref int ExpressionStart, ref int ExpressionEnd)
	{
		CollectionTypeHelper.ConvertSizeCalls(ref Statement, Expression);
		if (Usage.IsArrayDeclaration)
		{
			Statement = StringUtility.Replace(Statement, "]=", "] =", true, false, true);
		}
		if (Usage.IsArrayDeclaration)
		{
			AssignmentConversion.SeparateArrayAssignment(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
		}
		bool IsAssigned;
		// An operator replacement counts as an assignment. Pointers, strings and array
		// declarations ask ConvertReferenceAssignment. Other usages count as unassigned.
		if (ReplacedOperator)
		{
			IsAssigned = true;
		}
		else if (Usage.UsesPointer || Usage.IsStringType || Usage.IsArrayDeclaration)
		{
			IsAssigned = AssignmentConversion.ConvertReferenceAssignment(ref Statement, Expression, Usage.IsStringType || Usage.IsArrayDeclaration, ref ExpressionStart, ref ExpressionEnd);
		}
		else
		{
			IsAssigned = false;
		}
		if (Usage.IsArrayDeclaration)
		{
			AssignmentConversion.ConvertAssignmentOperators(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
		}
		// Copy construction applies only to non-string, non-array, non-const, non-nullable usages
		// that are assigned, are not pointers, or are "this" or "super". It is also gated by the
		// UseCopyConstructors option.
		if (!Usage.IsStringType && !Usage.IsArrayDeclaration && !Usage.IsConst && !Usage.IsNullable)
		{
			if (IsAssigned || !Usage.UsesPointer || Expression == "this" || Expression == "super")
			{
				if (Options.Default.UseCopyConstructors)
				{
					// With whitespace removed, the statement must begin with the expression
					// followed by '=', as in "a = b;", and nothing may come before the expression.
					if (Statement.Substring(0, ExpressionStart).Trim().Length == 0 && StringUtility.MatchesAt(TextMatching.RemoveWhitespace(Statement), 0, Expression + "=", false, false, true))
					{
						ExpressionRewriter.InsertCopyConstruction(ref Statement, Expression, Usage.TypeDescriptorDataType, Usage.UsesPointer, Usage.TypeName, Usage.GenericArguments, IsAssigned);
					}
					else if (Statement.Substring(0, ExpressionStart).Trim() == Resources.ReturnKeyword && StringUtility.NextNonSpaceChar(Statement, ExpressionEnd) == ';')
					{
						InsertCopyConstructorCall(ref Statement, Expression, Usage, ref ExpressionStart, ref ExpressionEnd);
					}
				}
			}
		}
		if (Usage.RequiresAssignmentHandling)
		{
			AssignmentConversion.ConvertAssignmentOperators(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
		}
	}

	/// <summary>
	/// For a class value instance, "return p;" is rebuilt as the leading whitespace, the return
	/// keyword, the New keyword, the type name with generic arguments, and "(p);". The bounds are
	/// moved to the p inside the last "(p)". A conversion note is added when known class info has
	/// no copy constructor; an unknown class adds none.
	/// </summary>
	private static void InsertCopyConstructorCall(ref string Statement, string Expression, TypeAndMemberUsage Usage, ref int ExpressionStart, ref int ExpressionEnd)
	{
		if (Options.Default.UseCopyConstructors && Usage.IsClassValueInstance)
		{
			string NewInstanceText = JavaKeywords.New + " " + Usage.TypeName + Usage.GenericArguments;
			Statement = StringUtility.GetLeadingWhitespace(Statement) + Resources.ReturnKeyword + " " + NewInstanceText + "(" + Expression + ");";
			ExpressionStart = TextMatching.LastIndexOfOrdinal(Statement, "(" + Expression + ")") + 1;
			ExpressionEnd = ExpressionStart + Expression.Length;
			CplusTypeAndMemberUsageInfo ClassInfo = Converter.csDictionary.GetClassInfo(Usage.TypeName);
			if (ClassInfo != null && !ClassInfo.HasCopyConstructor)
			{
				ConversionNotes.Add(ConversionNoteType.CopyConstructor);
			}
		}
	}

	/// <summary>
	/// Converts nullable declarations (outside declarations) and string members, then checks for
	/// character assignment. Next come null comparisons, string comparison or concatenation, and
	/// finally nullable access. A character assignment or a successful comparison or concatenation
	/// ends the method early.
	/// </summary>
	private static void ConvertStringUsage(ref string Statement, bool IsString, bool IsNullable, bool UsesPointer, bool IsDeclaration, string Expression, ref int ExpressionStart, ref int ExpressionEnd)
	{
		if (IsNullable && !IsDeclaration)
		{
			ExpressionRewriter.ConvertNullableDeclaration(ref Statement, Expression, ExpressionStart, ExpressionEnd);
		}
		if (IsString)
		{
			CollectionMemberConversion.ConvertStringMembers(ref Statement, Expression, ref ExpressionStart, ref ExpressionEnd);
		}
		// Catches "s[i] = c" on a non-pointer, non-declaration. The check of the character after
		// '=' leaves "s[i] == c" to the comparison code.
		if (!UsesPointer && !IsDeclaration && StringUtility.NextNonSpaceChar(Statement, ExpressionEnd) == '[')
		{
			int OpenBracketPos = Statement.IndexOf('[', ExpressionEnd);
			int CloseBracketPos = AnalysisAssistant.FindMatchingCloseBracket(Statement, OpenBracketPos);
			if (CloseBracketPos > -1 && CloseBracketPos + 1 < Statement.Length && StringUtility.NextNonSpaceChar(Statement, CloseBracketPos + 1) == '=')
			{
				int AssignmentPos = Statement.IndexOf('=', CloseBracketPos + 1);
				if (AssignmentPos + 1 < Statement.Length && StringUtility.NextNonSpaceChar(Statement, AssignmentPos + 1) != '=')
				{
					ExpressionRewriter.ConvertCharAssignment(ref Statement, Expression, OpenBracketPos, CloseBracketPos);
					return;
				}
			}
		}
		if (IsNullable)
		{
			PrimitiveTypeConversions.ConvertNullComparison(ref Statement, ExpressionEnd);
		}
		if (IsString)
		{
			// Strings get null comparison conversion before comparison and concatenation. For a
			// type that is both string and nullable, this conversion runs twice.
			PrimitiveTypeConversions.ConvertNullComparison(ref Statement, ExpressionEnd);
			if (PrimitiveTypeConversions.ConvertStringComparison(ref Statement, Expression, PrimitiveType.String, false, ref ExpressionStart, ref ExpressionEnd))
			{
				return;
			}
			if (PrimitiveTypeConversions.ConvertStringConcatenation(ref Statement, Expression, PrimitiveType.String, ExpressionStart, ExpressionEnd))
			{
				return;
			}
		}
		if (IsNullable)
		{
			ExpressionRewriter.ConvertNullableAccess(ref Statement, ref ExpressionStart, ref ExpressionEnd);
		}
	}

	/// <summary>
	/// Uses the first OpIndirection replacement only. A null list or no match leaves the statement
	/// unchanged.
	/// </summary>
	private static void ReplaceIndirectionOperator(ref string Statement, List<CPlusCSharpOperatorReplacement> OperatorReplacements, string TypeName, string Expression, ref int ExpressionStart, ref int ExpressionEnd)
	{
		if (OperatorReplacements == null)
		{
			return;
		}
		foreach (CPlusCSharpOperatorReplacement OperatorReplacement in OperatorReplacements)
		{
			if (OperatorReplacement.Operator == OperatorKind.OpIndirection)
			{
				ExpressionRewriter.ReplaceIndirectionOperator(ref Statement, Expression, TypeName, OperatorReplacement.ReplacementMethodName, false, ref ExpressionStart, ref ExpressionEnd);
				return;
			}
		}
	}

	/// <summary>
	/// Uses the first OpDereference replacement only, applied at ExpressionEnd.
	/// </summary>
	private static void ReplaceDereferenceOperator(ref string Statement, List<CPlusCSharpOperatorReplacement> OperatorReplacements, string TypeName, int ExpressionEnd)
	{
		if (OperatorReplacements == null)
		{
			return;
		}
		foreach (CPlusCSharpOperatorReplacement OperatorReplacement in OperatorReplacements)
		{
			if (OperatorReplacement.Operator == OperatorKind.OpDereference)
			{
				ExpressionRewriter.ReplaceDereferenceOperator(ref Statement, TypeName, OperatorReplacement.ReplacementMethodName, ExpressionEnd);
				return;
			}
		}
	}

	/// <summary>
	/// An enum used as an index, as in "arr[c]" or as the last index in "grid[i, c]", gets "(int)"
	/// inserted before it. The bounds are then found again, since the insertion moves the
	/// expression 5 characters right.
	/// </summary>
	private static void CastEnumIndex(ref string Statement, string Expression, ref int ExpressionStart, ref int ExpressionEnd)
	{
		bool UsedAsIndex = false;
		if (ExpressionStart > 0)
		{
			if (StringUtility.PrevNonSpaceChar(Statement, ExpressionStart - 1) == '[')
			{
				UsedAsIndex = true;
			}
			else if (StringUtility.PrevNonSpaceChar(Statement, ExpressionStart - 1) == ',' && ExpressionEnd < Statement.Length && StringUtility.NextNonSpaceChar(Statement, ExpressionEnd) == ']')
			{
				UsedAsIndex = true;
			}
		}
		if (UsedAsIndex)
		{
			Statement = Statement.Insert(ExpressionStart, "(int)");
			ExpressionStart = StringUtility.IndexOf(Statement, Expression, ExpressionStart, true);
			ExpressionEnd = ExpressionStart + Expression.Length;
		}
	}
}
