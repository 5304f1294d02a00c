/*
 * Represents one parsed function or property definition and rewrites the call sites of that
 * function inside a line of converted source text. Each public entry point finds a call to this
 * name, or to the `this`/`super` keyword, through FunctionCallParsing.ParseFunctionCall and then
 * passes it to ConvertCall. ConvertCall rewrites the arguments, appends default arguments, drops
 * one pair of doubled parentheses, applies the transliteration mapping and finally renames and
 * qualifies the call. The start, name and end positions of the call are passed by ref and are kept
 * correct after every edit of the text. The callers' varNameToNumMap, varDefs, lines and
 * convContext.BlockStack are shared across calls and are updated when temporary reference holders
 * are inserted.
 */
using System.Collections.Generic;
using System.Globalization;

internal class FunctionDefinition : DefinitionBase
{
	/// <summary>
	/// Generated temporary reference variables start with this prefix. An argument that already
	/// starts with it is not wrapped a second time.
	/// </summary>
	private const string TempReferencePrefix = "tempRef_";

	public readonly bool StaticLocals;
	public readonly bool ExportOnly;
	public readonly bool IsConstructorKeyword;
	public readonly string MemberName;

	/// <summary>
	/// Null unless the constructor or RenameReturnType set it. The FunctionSignatureMatch overloads
	/// and RenameReturnType use it without a null check, so call them only when
	/// HasTransliterationMapping is true.
	/// </summary>
	public FunctionTransliterationMapping _TransliterationMapping { get; private set; }

	public TypeConversionInfo ReturnType { get; private set; }

	public string BodyConversion { get; private set; }

	/// <summary>
	/// The base constructor receives memberOf == name in its own argument position. Every other
	/// argument is either stored here or passed through.
	/// </summary>
	public FunctionDefinition(string memberOf, string name, string accessSpecifier, bool isDestructor, bool isOperatorOverride, bool static__, int control, int parameterStart, List<ArgumentInfo> paramInfo, bool _override, string className, string assemblyName, string originalDefinitionLocation, bool constructor, bool hasInitializer, bool virtual_, bool isReference, TypeRef functionRetType, Context functionContext, bool isInterfaceDecl, TypeConversionInfo returnType, string bodyConversion, bool staticLocals, bool exportOnly, bool isConstructorKeyword) : base(memberOf, static__, isDestructor, isOperatorOverride, name, accessSpecifier, constructor, memberOf == name, hasInitializer, control, parameterStart, paramInfo, false)
	{
		MemberName = App.PostMangleTransform.Trim();
		ReturnType = returnType;
		BodyConversion = bodyConversion;
		StaticLocals = staticLocals;
		ExportOnly = exportOnly;
		IsConstructorKeyword = isConstructorKeyword;

		// Rewrites the type of each parameter definition that has a CSharpVarType. A null
		// Definitions list is skipped.
		if (Definitions != null)
		{
			for (int i = 0; i < Definitions.Count; i++)
			{
				if (Definitions[i].CSharpVarType != null)
				{
					string dummy = ExpressionConversionCPlusToCSharp.TransformTypeNameAndRemoveMemorySpecifier(Definitions[i].CSharpVarType);
					// An empty result leaves the parameter's type unchanged.
					if (dummy.Length > 0)
						Definitions[i].TransformVarType(dummy);
				}
			}
		}

		// && binds tighter than ||, so a constructor always gets a mapping, while a property gets
		// one only when className is not empty.
		if (constructor || IsProperty && className.Length > 0)
			_TransliterationMapping = new FunctionTransliterationMapping(className, virtual_, isReference, functionRetType, _override, assemblyName, originalDefinitionLocation, functionContext, isInterfaceDecl);
	}

	/// <summary>
	/// Hides the base clone with a typed one; the cast throws if the base clone is not a
	/// FunctionDefinition.
	/// </summary>
	public new FunctionDefinition _Clone => (FunctionDefinition)base._Clone;

	public void ClearBodyConversion()
	{
		BodyConversion = "";
	}

	/// <summary>
	/// Besides storing the type, this overwrites BodyConversion with the converted Name, so it
	/// undoes an earlier ClearBodyConversion.
	/// </summary>
	public void SetReturnType(TypeConversionInfo returnTypeConverted)
	{
		ReturnType = returnTypeConverted;
		BodyConversion = Options.NameConversion.ConvertName(Name, ConversionLanguageOption.None);
	}

	public override bool HasTransliterationMapping
	{
		get
		{
			return _TransliterationMapping != null;
		}
	}

	public override bool FunctionSignatureMatch(string functionName, bool matchScopeName, out string transformedFunctionName, out string className, out string interfaceName)
	{
		return _TransliterationMapping.FunctionSignatureMatch(functionName, matchScopeName, out transformedFunctionName, out className, out interfaceName);
	}

	public override bool FunctionSignatureMatch(string functionName, out string originalClassName, out string transformedClassName, out string transformedFunctionName)
	{
		return _TransliterationMapping.FunctionSignatureMatch(functionName, out originalClassName, out transformedClassName, out transformedFunctionName, false);
	}

	/// <summary>
	/// Builds a unique temp name and counts uses per base name in the shared map. With
	/// forOfSemantics, "obj.count" gives base "count", so the first call returns "tempRef_count"
	/// and the second returns "tempRef_count2". A name without a dot, or ending in a dot such as
	/// "a.", is used whole. Without forOfSemantics the base is always "Object".
	/// </summary>
	static private string GetNextTempRefName(string varName, bool forOfSemantics, Dictionary<string, int> varNameToNumMap)
	{
		string baseName;

		if (forOfSemantics)
		{
			int lastDotPos = varName.LastIndexOf('.');
			if (lastDotPos > -1 && lastDotPos < varName.Length - 1)
				baseName = varName.Substring(lastDotPos + 1);
			else
				baseName = varName;
		}
		else
		{
			baseName = "Object";
		}

		if (varNameToNumMap.ContainsKey(baseName))
			varNameToNumMap[baseName]++;
		else
			varNameToNumMap.Add(baseName, 1);

		// The first use gets no number, so suffixes start at 2. InvariantCulture keeps the digits
		// culture-independent.
		return TempReferencePrefix + baseName + (varNameToNumMap[baseName] != 1 ? varNameToNumMap[baseName].ToString(CultureInfo.InvariantCulture) : "");
	}

	/// <summary>
	/// True only when conversion is on and a mapping exists that uses ref semantics or matches a
	/// mapped selector. Mapping-only passes handle only functions for which this is true.
	/// </summary>
	private bool Exclude_AddFuncCallsWithObjectCreation_Because_Method_Has_JavaObjectWrapperClass_SpecialUnboxingCode
	{
		get
		{
			return !NoConversion && _TransliterationMapping != null && (_TransliterationMapping.UserSelectedRefSemantics || _TransliterationMapping.MatchesMappedSelector);
		}
	}

	/// <summary>
	/// Converts just the single call found at index and returns true if it was rewritten.
	/// Mapping-only passes return false at once for functions excluded by the property above.
	/// </summary>
	public bool ConvertFunctionCall(ref string txt, ref int index, string contextName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		if (!NoConversion && QualifiedClassName.Length > 0)
		{
			if (mappingOnly && !Exclude_AddFuncCallsWithObjectCreation_Because_Method_Has_JavaObjectWrapperClass_SpecialUnboxingCode)
				return false;

			string qualifier, argTypes;
			int start, end;

			if (FunctionCallParsing.ParseFunctionCall(txt, Name, index, ParseScope.Global, IsStatic, ClassName, Namespace, FileName, out qualifier, out argTypes, contextName, out start, out end, TemplateParameters, strictMatch, CodeOrigin.UserCode, Definitions, HasVariableArguments, IsTemplate))
			{
				// AdjustStaticQualifier can change the text and shift start, end and index, so it
				// runs before ConvertCall reads those positions.
				if (IsStatic)
					QualifierHelper.AdjustStaticQualifier(ref txt, ref qualifier, Name, ClassName, ref start, ref end, ref index);
				if (ConvertCall(ref txt, Name, qualifier, mappingOnly, false, argTypes, skipIndexMap, lines, ref lineIndex, varDefs, varNameToNumMap, ref start, ref index, ref end, convContext))
					return true;
			}
		}
		return false;
	}

	public void ConvertCallsWithinClass(ref string txt, string contextName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		// The scan from position 0 only checks that the name occurs at all. ConvertAllCalls then
		// visits every occurrence with adjustQualifier set to true.
		if (!NoConversion && ParsingFunctions.IndexOfFunction(txt, Name, 0, false, true) > -1)
			ConvertAllCalls(ref txt, Name, ParseScope.ClassLevel, contextName, lines, ref lineIndex, varDefs, varNameToNumMap, strictMatch, skipIndexMap, mappingOnly, true, convContext);
	}

	public void ConvertInheritedCalls(ref string txt, string classContextName, string globalContextName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		if (NoConversion)
			return;

		// Static functions are looked up at class level in the class context. Virtual and override
		// functions are looked up in global scope and context. Any other function is left alone
		// here.
		if (IsStatic)
		{
			if (ParsingFunctions.IndexOfFunction(txt, Name, 0, false, true) > -1)
				ConvertAllCalls(ref txt, Name, ParseScope.ClassLevel, classContextName, lines, ref lineIndex, varDefs, varNameToNumMap, strictMatch, skipIndexMap, mappingOnly, false, convContext);
		}
		else if (IsVirtual || IsOverride)
		{
			if (ParsingFunctions.IndexOfFunction(txt, Name, 0, false, true) > -1)
				ConvertAllCalls(ref txt, Name, ParseScope.Global, globalContextName, lines, ref lineIndex, varDefs, varNameToNumMap, strictMatch, skipIndexMap, mappingOnly, false, convContext);
		}
	}

	public bool ConvertThisCall(ref string txt, int index, string contextName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		string qualifier, argTypes;
		int start, end;

		// The call is looked up under the `this` keyword at class level. Because index is passed
		// by value, the caller's position is not moved.
		if (FunctionCallParsing.ParseFunctionCall(txt, JavaKeywords.This, index, ParseScope.ClassLevel, IsStatic, ClassName, Namespace, FileName, out qualifier, out argTypes, contextName, out start, out end, TemplateParameters, strictMatch, CodeOrigin.UserCode, Definitions, HasVariableArguments, IsTemplate)
			&& ConvertCall(ref txt, JavaKeywords.This, qualifier, mappingOnly, false, argTypes, skipIndexMap, lines, ref lineIndex, varDefs, varNameToNumMap, ref start, ref index, ref end, convContext))
			return true;
		return false;
	}

	public bool ConvertSuperCall(ref string txt, int index, string contextName, string baseClassName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		string qualifier, argTypes;
		int start, end;

		// A `super` call is converted only by the definition whose class is the given base class.
		if (ClassName == baseClassName
			&& FunctionCallParsing.ParseFunctionCall(txt, JavaKeywords.Super, index, ParseScope.ClassLevel, IsStatic, ClassName, Namespace, FileName, out qualifier, out argTypes, contextName, out start, out end, TemplateParameters, strictMatch, CodeOrigin.UserCode, Definitions, HasVariableArguments, IsTemplate)
			&& ConvertCall(ref txt, JavaKeywords.Super, qualifier, mappingOnly, false, argTypes, skipIndexMap, lines, ref lineIndex, varDefs, varNameToNumMap, ref start, ref index, ref end, convContext))
			return true;
		return false;
	}

	public bool ConvertCallAt(ref string txt, string funcName, int startIndex, string contextName, Dictionary<string, int> varNameToNumMap, System.Text.StringBuilder varDefs, List<string> lines, ref int lineIndex, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, TypeConversionHelper.ConversionContext convContext)
	{
		if (NoConversion && QualifiedClassName.Length > 0)
		{
			// The call is looked up from startIndex onward, and only the first occurrence found is
			// converted.
			int index = ParsingFunctions.IndexOfFunction(txt, funcName, startIndex, false, true);
			string qualifier, argTypes;
			int start, end;

			if (FunctionCallParsing.ParseFunctionCall(txt, funcName, index, ParseScope.ClassLevel, IsStatic, ClassName, Namespace, FileName, out qualifier, out argTypes, contextName, out start, out end, TemplateParameters, strictMatch, CodeOrigin.UserCode, Definitions, HasVariableArguments, IsTemplate)
				&& ConvertCall(ref txt, funcName, qualifier, mappingOnly, false, argTypes, skipIndexMap, lines, ref lineIndex, varDefs, varNameToNumMap, ref start, ref index, ref end, convContext))
				return true;
		}
		return false;
	}

	private void ConvertAllCalls(ref string txt, string funcName, ParseScope scope, string contextName, List<string> lines, ref int lineIndex, System.Text.StringBuilder varDefs, Dictionary<string, int> varNameToNumMap, bool strictMatch, Dictionary<string, List<int>> skipIndexMap, bool mappingOnly, bool adjustQualifier, TypeConversionHelper.ConversionContext convContext)
	{
		if (mappingOnly && !Exclude_AddFuncCallsWithObjectCreation_Because_Method_Has_JavaObjectWrapperClass_SpecialUnboxingCode)
			return;

		// Starting at -1 makes the first search begin at position 0. ConvertCall moves index past
		// any qualifier it inserts, so each later search resumes after the current call.
		int index = -1;
		while ((index = ParsingFunctions.IndexOfFunction(txt, funcName, index + 1, false, true)) > -1)
		{
			// Cancellation is checked once per occurrence, so the text may be left with only part
			// of its calls converted.
			if (App.CancelRequested)
				return;

			string qualifier, argTypes;
			int start, end;

			if (FunctionCallParsing.ParseFunctionCall(txt, funcName, index, scope, IsStatic, ClassName, Namespace, FileName, out qualifier, out argTypes, contextName, out start, out end, TemplateParameters, strictMatch, CodeOrigin.UserCode, Definitions, HasVariableArguments, IsTemplate))
				ConvertCall(ref txt, funcName, qualifier, mappingOnly, adjustQualifier, argTypes, skipIndexMap, lines, ref lineIndex, varDefs, varNameToNumMap, ref start, ref index, ref end, convContext);
		}
	}

	/// <summary>
	/// Returns false, stopping this call's conversion, when a property name is followed by '(',
	/// when the parentheses are missing, or when the call cannot be found again after an insertion.
	/// Otherwise it returns true. Every text edit updates start, namePos and end so that later
	/// steps address the same call.
	/// </summary>
	private bool ConvertCall(ref string txt, string funcName, string qualifier, bool mappingOnly, bool adjustQualifier, string argTypes, Dictionary<string, List<int>> skipIndexMap, List<string> lines, ref int lineIndex, System.Text.StringBuilder varDefs, Dictionary<string, int> varNameToNumMap, ref int start, ref int namePos, ref int end, TypeConversionHelper.ConversionContext convContext)
	{
		if (adjustQualifier && !IsProperty && !NoConversion)
			ExpressionConversionCPlusToCSharp.AdjustCallQualifier(ref txt, funcName, IsStatic, ClassName, ref qualifier, ref start, ref namePos, ref end);

		// A mapping-only pass adjusts the call through the mapping and nothing else. It returns
		// true even when there is no mapping.
		if (mappingOnly)
		{
			if (_TransliterationMapping != null)
			{
				// For an overloaded function whose argument types were not parsed, the types are
				// inferred from the call text so that the mapping can choose the right overload.
				if (IsOverloaded && argTypes.Length == 0 && ParameterCount > 0)
					argTypes = ArgumentTypeInference.InferArgumentTypes(txt, namePos, end, Definitions);

				int oldStart = start;
				_TransliterationMapping.AdjustFunctionCall(ref txt, qualifier, IsStatic, true, lines, ref lineIndex, ref start, ref end, argTypes, true);
				// The mapping can move the start of the call, so namePos is shifted by the same
				// amount.
				namePos += start - oldStart;
			}
			return true;
		}

		if (IsProperty)
		{
			// A property name followed by '(' is a call of a method with that name, so it is left
			// for another definition.
			if (ParsingFunctions.NextNonWhitespaceChar(txt, namePos + Name.Length) == '(')
				return false;

			PropertyConversion.ReplaceWithAccessor(ref txt, Name, NameHelper.GetterName(Name), NameHelper.SetterName(Name), namePos);
		}

		if (!IsProperty)
		{
			int openParen = ControlStructure.GetOpenParenPosition(txt, namePos, funcName, out argTypes);
			if (openParen == -1)
				return false;

			int closeParen = ParenthesisHelper.FindClosingParenthesis(txt, openParen);
			if (closeParen == -1)
				return false;

			string argsText = ParenthesisHelper.GetTextBetween(txt, openParen, closeParen);
			if (argsText.Length > 0 && Definitions != null)
			{
				// Each argument is rebuilt separately and the pieces are joined with ", ".
				string[] arguments = ParsingFunctions.SplitIgnoringParentheses(argsText, ',', false);
				string newArgs = "";

				for (int argIndex = 0; argIndex < arguments.Length; argIndex++)
				{
					if (argIndex > 0)
						newArgs += ", ";

					string argument = arguments[argIndex].Trim();
					string converted = argument;

					// Definitions is indexed by argument position. The extra arguments of a
					// variadic call have no definition, so they are passed unchanged.
					if (argIndex >= Definitions.Count)
					{
						newArgs += converted;
						continue;
					}

					// The replacement is applied to converted. The list and reference branches
					// below build their result from the original argument text, so their result
					// wins over it.
					ArgumentReplacement replacement = Definitions[argIndex].GetReplacement(qualifier, argTypes);
					if (replacement != null)
						replacement.Apply(ref converted, false);

					if (Definitions[argIndex].IsList && StringHelper.StartsWithChar(argument, '{'))
					{
						// For example, "{1, 2}" with element type Integer becomes JavaKeywords.New
						// followed by " java.util.ArrayList<Integer>(java.util.Arrays.asList(new
						// Integer[] {1, 2}))".
						converted = JavaKeywords.New + " java.util.ArrayList<" + Definitions[argIndex].ElementType + ">(java.util.Arrays.asList(new " + Definitions[argIndex].ElementType + "[] " + argument + "))";
					}
					else if (Definitions[argIndex].IsReference)
					{
						if (!StringHelper.StartsWithText(argument, TempReferencePrefix))
						{
							// Strips leading spaces and address-of marks, so "&x" becomes "x".
							argument = argument.TrimStart(' ', '&');
							if (StringHelper.EndsWithText(argument, "." + HelperClassesCPlusToJava.RefArgValueFieldName))
							{
								// An argument that already ends in the holder's value field is
								// passed as the holder itself, without that suffix.
								converted = argument.Substring(0, argument.Length - (".".Length + HelperClassesCPlusToJava.RefArgValueFieldName.Length));
							}
							else if (IdentifierHelper.IsLValue(argument))
							{
								ControlStructureType blockType = ControlStructure.GetBlockType(txt);
								// Temporary holders are created only outside any block or inside
								// if, else-if, for and while blocks. In any other block the
								// argument keeps its replacement.
								if (blockType == ControlStructureType.None || blockType == ControlStructureType.IfBlock || blockType == ControlStructureType.ElseIfBlock || blockType == ControlStructureType.ForBlock || blockType == ControlStructureType.WhileBlock)
								{
									string tempRefVarName = GetNextTempRefName(argument, true, varNameToNumMap);
									// The result has the form "<holder class><T> tempRef_x = new
									// <holder class><T>(x);", and its type is then converted like
									// any other declaration.
									string tempRef = HelperClassesCPlusToJava.RefObjectClassNamePackageQualified + "<" + Definitions[argIndex].CSharpVarType + "> " + tempRefVarName + " = new " + HelperClassesCPlusToJava.RefObjectClassNamePackageQualified + "<" + Definitions[argIndex].CSharpVarType + ">(" + argument + ");";
									tempRef = TypeConversionHelper.ConvertVarDefTypeAfterConversionFinished(tempRef, true, convContext, false);

									// Calls to the same function before this one stay before it
									// when braces or declarations are inserted, so their count
									// finds this call again afterwards.
									int callsBefore = 0;
									for (int before = ParsingFunctions.IndexOfFunction(txt, funcName, 0, false, true); before > -1 && before < namePos; before = ParsingFunctions.IndexOfFunction(txt, funcName, before + 1, false, true))
										callsBefore++;

									bool bracesAdded = false;
									ControlStructure._AdjustForTempRefDeclareAndInit(ref txt, blockType, varDefs, tempRef, lines, lineIndex, ref bracesAdded, "", "");
									// When braces were inserted into the text, the block stack is
									// changed the same way: the current block is ended and
									// restarted, and an IfBlock is pushed.
									if (bracesAdded)
									{
										convContext.BlockStack.Peek().EndBlock();
										convContext.BlockStack.Peek().StartBlock();
										convContext.BlockStack.Push(new CodeBlock(CodeBlockType.IfBlock));
									}

									converted = tempRefVarName;

									string copyBack;
									// A literal or an expression cannot be assigned to, so no
									// copy-back statement is generated for it.
									if (ControlStructure.IsLiteral(argument) || ControlStructure.IsExpression(argument))
										copyBack = "";
									else
										copyBack = argument + " = " + tempRefVarName + "." + HelperClassesCPlusToJava.RefArgValueFieldName + ";";

									bool copyBackBracesAdded = false;
									if (copyBack.Length > 0)
										ControlStructure._AdjustForTempRefInit(ref txt, blockType, lines, lineIndex, copyBack, ref copyBackBracesAdded, true);

									if (bracesAdded || copyBackBracesAdded)
									{
										// Inserting braces or declarations earlier in the text
										// moves the call, so its name, qualifier start,
										// parentheses and end are found again; namePos is the
										// match after the calls counted before it.
										namePos = ParsingFunctions.IndexOfFunction(txt, funcName, 0, false, true);
										for (int skipped = 0; skipped < callsBefore && namePos > -1; skipped++)
											namePos = ParsingFunctions.IndexOfFunction(txt, funcName, namePos + 1, false, true);
										if (namePos == -1)
											return false;

										// The start is taken as the qualifier plus one separator
										// character before the name. With qualifier "obj" in
										// "obj.f(", start equals namePos − 4.
										if (qualifier.Length > 0)
											start = namePos - qualifier.Length - 1;
										else
											start = namePos;

										openParen = ControlStructure.GetOpenParenPosition(txt, namePos, funcName, out argTypes);
										closeParen = ParenthesisHelper.FindClosingParenthesis(txt, openParen);
										// end again points just past the closing parenthesis of
										// the relocated call.
										end = closeParen + 1;
									}
								}
							}
						}
					}
					else
					{
						AddCopyConstructorCall(argIndex, argument, ref converted, skipIndexMap);
					}

					newArgs += converted;
				}

				txt = ParsingFunctions.ReplaceSubstring(txt, openParen + 1, closeParen - openParen - 1, newArgs);
				int oldCloseParen = closeParen;
				// The new argument text can have a different length, so the closing parenthesis is
				// found again and end is shifted by the change.
				closeParen = ParenthesisHelper.FindClosingParenthesis(txt, openParen);
				end += closeParen - oldCloseParen;
			}

			// When defaults are not turned into overloads, each missing trailing argument is
			// filled in with its parameter's DefaultValue. For example, with three parameters,
			// f(a) becomes f(a, d1, d2) and f() becomes f(d0, d1, d2), because the first inserted
			// value gets no leading comma.
			if (!Options.DefaultArguments.ConvertToOverloads)
			{
				closeParen = ParenthesisHelper.FindClosingParenthesis(txt, openParen);
				string currentArgs = ParenthesisHelper.GetTextBetween(txt, openParen, closeParen);
				int argCount = currentArgs.Length == 0 ? 0 : ParsingFunctions.SplitIgnoringParentheses(currentArgs, ',', false).Length;

				if (argCount < ParameterCount)
				{
					string defaultArgs = "";
					for (int paramIndex = argCount; paramIndex < ParameterCount; paramIndex++)
					{
						if (paramIndex > 0)
							defaultArgs += ", ";
						defaultArgs += Definitions[paramIndex].DefaultValue;
					}
					txt = txt.Insert(closeParen, defaultArgs);
					end += defaultArgs.Length;
				}
			}
		}

		// When the call sits inside doubled parentheses, one pair is removed, so "((f(a)))"
		// becomes "(f(a))". The '(' removed lies before the call, so all three positions move back
		// by one.
		if (start > 0 && end < txt.Length && ParsingFunctions.MatchesEndingAtPosition(txt, start - 1, "((", true, true, true) && ParsingFunctions.MatchesAtPosition(txt, end, "))", true, true, true))
		{
			int closingPos = txt.IndexOf(')', end);
			txt = txt.Remove(closingPos, 1);
			int openingPos = txt.LastIndexOf('(', start - 1);
			txt = txt.Remove(openingPos, 1);
			start--;
			namePos--;
			end--;
		}

		// The mapping is applied only if funcName is still at namePos. This pass uses a final flag
		// of false, while the mapping-only pass uses true.
		if (_TransliterationMapping != null && namePos < txt.Length && ParsingFunctions.MatchesAtPosition(txt, namePos, funcName, false, true, true))
		{
			if (IsOverloaded && argTypes.Length == 0 && ParameterCount > 0)
				argTypes = ArgumentTypeInference.InferArgumentTypes(txt, namePos, end, Definitions);

			int oldStart = start;
			_TransliterationMapping.AdjustFunctionCall(ref txt, qualifier, IsStatic, true, lines, ref lineIndex, ref start, ref end, argTypes, false);
			namePos += start - oldStart;
		}

		if (!NoConversion && namePos < txt.Length && ParsingFunctions.MatchesAtPosition(txt, namePos, funcName, false, true, true))
		{
			string scopeQualifier = "";
			// A non-empty BodyConversion replaces the name. An unqualified call gets a qualifier
			// when the new name is a class member: the qualified class name for a static function,
			// or `this` otherwise.
			if (BodyConversion.Length > 0)
			{
				if (qualifier.Length == 0)
				{
					if (DefinitionRegistry.Current.IsClassMember(BodyConversion) || DefinitionRegistry.Current.IsClassMemberRenamed(Name, BodyConversion))
						scopeQualifier = IsStatic ? QualifiedClassName : JavaKeywords.This;
				}
				txt = ParsingFunctions.ReplaceSubstring(txt, namePos, funcName.Length, BodyConversion);
			}
			else if (qualifier.Length == 0 && DefinitionRegistry.Current.IsClassMethod(Name))
			{
				scopeQualifier = IsStatic ? QualifiedClassName : JavaKeywords.This;
			}

			if (scopeQualifier.Length > 0)
			{
				txt = txt.Insert(namePos, scopeQualifier + ".");
				// namePos moves past the inserted qualifier so that it keeps pointing at the name.
				namePos += (scopeQualifier + ".").Length;
			}
		}

		return true;
	}

	/// <summary>
	/// Wraps a by-value, non-pointer argument that names a registered variable in a
	/// copy-constructor call of the form "New Type&lt;args&gt;(argument)". An argument the registry
	/// does not resolve stays unchanged. Functions named after the variable's own type and the
	/// assignment method are excluded. skipIndexMap lists, per function name, the argument indexes
	/// to leave alone.
	/// </summary>
	private void AddCopyConstructorCall(int argIndex, string argument, ref string converted, Dictionary<string, List<int>> skipIndexMap)
	{
		VariableDefinition variable;
		if (Options.CopyConstructors.AddCopyConstructorCalls && !NoConversion && !Definitions[argIndex].IsPointer && DefinitionRegistry.Current.TryGetVariable(argument, out variable) && variable._TransliterationMapping.Name != Name && Name != NameHelper.AssignmentMethodName && !StringHelper.EndsWithText(Name, "DorbevoNameManglePostfix"))
		{
			if (skipIndexMap == null || !skipIndexMap.ContainsKey(Name) || !skipIndexMap[Name].Contains(argIndex))
			{
				converted = KeywordStrings.New + " " + variable._TransliterationMapping.Name + variable._TransliterationMapping.TypeArguments + "(" + argument + ")";
				ClassDefinition classDefinition = DefinitionRegistry.Current.GetClass(variable._TransliterationMapping.Name);
				// When the class is known but has no copy constructor, a conversion note records
				// it.
				if (classDefinition != null && !classDefinition.HasCopyConstructor)
					ConversionNotes.Add(ConversionNoteType.CopyConstructor);
			}
		}
	}

	/// <summary>
	/// The two lists are paired by index, and only the first old name equal to the mapping's Name
	/// is used. That entry's qualified new name is split up and used to build a fresh, non-virtual,
	/// non-reference mapping. Null lists or lists of different lengths change nothing.
	/// </summary>
	public void RenameReturnType(List<string> oldNames, List<string> newNames)
	{
		if (oldNames != null && newNames != null && oldNames.Count == newNames.Count)
		{
			for (int i = 0; i < oldNames.Count; i++)
			{
				if (_TransliterationMapping.Name == oldNames[i])
				{
					string typeName, assemblyName, location;
					ControlStructure.SplitQualifiedTypeName(newNames[i], out typeName, out assemblyName, out location);
					_TransliterationMapping = new FunctionTransliterationMapping(typeName, false, false, DefinitionRegistry.Current.GetTypeRef(typeName), false, assemblyName, location, new Context(), false);
					return;
				}
			}
		}
	}
}
