/*
 * Parses Java declaration text for the converter into a type, template arguments, array brackets,
 * names, modifiers and initial values. ParseVariableTypeAndName reads one parameter-like
 * declaration and has a separate path for varargs written with "...".
 * ParseNextPartOfVariableDefinition reads a definition that may declare several comma-separated
 * names. Both use CSharpToCPlusPlusConvert.GetDataWhollyParsed to split the type from what follows
 * it, and TextParsing and BracketMatching to find words and brackets. Results come back through
 * out parameters, and a false return means no name could be read.
 */
using System;
using System.Collections.Generic;

internal static class CommonUtility
{
    /// <summary>
    /// convertedType is rewritten in place: handled hints and any static keyword are removed. For
    /// "String... args" it yields name "args", typeWithoutArray "String", variableMemberModifier
    /// "[]" and isVarArgs true. Returns false only when the non-varargs text has no name after the
    /// type, and all out values are still assigned in that case.
    /// </summary>
    public static bool ParseVariableTypeAndName(ref string convertedType, out string name, out string typeWithTemplatesRemoved, out string variableMemberModifier, out string templateText, out string convertedTemplateText, out string typeWithoutArray, out bool isVarArgs, out bool hasStaticModifier)
    {
        convertedTemplateText = "";
        isVarArgs = false;
        hasStaticModifier = false;
        templateText = "";

        string noteToBeAddedForVariable;
        bool isPointerPointerType;
        bool isReferenceReferenceType;
        // Runs first so that hint markers are gone before keyword and bracket searches; the hint
        // details it reports are not used here.
        HelperFunctions.CheckForHandledProgrammingHintsInType(ref convertedType, out noteToBeAddedForVariable, out isPointerPointerType,out isReferenceReferenceType);

        if (TextParsing.IndexOfWord(convertedType, JavaKeywords.StaticModifier, 0, true) > -1)
        {
            hasStaticModifier = true;
            convertedType = TextParsing.ReplaceWord(convertedType, JavaKeywords.StaticModifier, "", false, true);
        }

        convertedType = convertedType.Trim();

        // Varargs path: everything after "..." is taken as the name, and the "..." becomes an
        // extra "[]" ahead of any brackets already on the type.
        if (convertedType.Contains("..."))
        {
            int i2 = StringUtility.IndexOf(convertedType, "...");

            string typeBeforeArray = convertedType.Substring(0, i2).Trim();
            name = convertedType.Substring(i2 + "...".Length).Trim();
            isVarArgs = true;
            string typeBeforeArrayWithoutArray;
            if (StringUtility.EndsWith(typeBeforeArray, ']'))
            {
                // For "int[]... a", arrayText is "[]" and the modifier becomes "[][]".
                int i = BracketMatching.GetIndexOfMatchingOpenBracket(typeBeforeArray, typeBeforeArray.Length - 1);
                string arrayText = typeBeforeArray.Substring(i);
                typeBeforeArrayWithoutArray = typeBeforeArray.Substring(0, i).TrimEnd();
                variableMemberModifier = "[]" + arrayText;
            }
            else
            {
                variableMemberModifier = "[]";
                typeBeforeArrayWithoutArray = typeBeforeArray;
            }

            // With template arguments, typeWithoutArray is cut at the first '<', which drops both
            // the arguments and any brackets. If no matching '>' is found, templateText and
            // convertedTemplateText stay empty.
            int i3 = typeBeforeArray.IndexOf('<');
            if (i3 > -1)
            {
                typeWithoutArray = typeBeforeArray.Substring(0,i3).TrimEnd();

                int i4 = BracketMatching.GetIndexOfMatchingCloseAngledBracket(typeBeforeArray, i3);
                if (i4 > -1)
                {
                    templateText = typeBeforeArray.Substring(i3, 1 + i4 - i3);
                    convertedTemplateText = TemplateConversion.ConvertTemplateArguments(templateText);
                }
            }
            else
                typeWithoutArray = typeBeforeArrayWithoutArray;

            typeWithTemplatesRemoved = CSharpToCPlusPlusConvert.GetTypeNameWithoutTemplateText(typeWithoutArray);
            return true;
        }
        else
        {
            string remainingText;
            CSharpToCPlusPlusConvert.GetDataWhollyParsed(convertedType, out typeWithoutArray, out typeWithTemplatesRemoved, out templateText, out convertedTemplateText, out variableMemberModifier, out remainingText);

            remainingText = remainingText.Trim();
            name = IdentifierParsing.GetFirstWord(remainingText, 0);

            if (name.Length == 0)
            {
                return false;
            }

            string afterName = remainingText.Trim().Substring(name.Length);

            // Brackets after the name, as in "int a[]", replace the modifier taken from the type.
            // If no closing bracket matches, the earlier modifier stays.
            if (TextParsing.IsNextNonWhiteSpaceCharacter(afterName, 0, '[', true))
            {
                afterName = afterName.TrimStart();
                int x = BracketMatching.GetIndexOfMatchingCloseBracket(afterName, 0);
                if (x > -1)
                {
                    variableMemberModifier = afterName.Substring(0, x + 1);
                }
            }

            return true;
        }
    }
	
  	/// <summary>
  	/// With initialPart true, leading access words, static, volatile and transient are consumed.
  	/// Otherwise leading final keywords set isConst, and a "var" type sets isVar. names, arrayTexts
  	/// and assignedValues hold one entry per declared name, with empty strings meaning no brackets
  	/// or no value. Returns false on cancellation or on a nameless declarator, leaving the lists
  	/// partly filled.
  	/// </summary>
  	public static bool ParseNextPartOfVariableDefinition(string variableNames, bool initialPart, out string variableAccess, out string typeWithTemplatesRemoved, out string arrayText, out List<string> names, out bool hasAssignedValue, out List<string> assignedValues, out string templateText, out string convertedTemplateText, out bool isConst, out bool isTransient, out List<string> arrayTexts, out bool arrayUsed, out string typeName, out bool isVar)
	{
		variableAccess = "";
		typeWithTemplatesRemoved = "";
		arrayText = "";
		names = new List<string>();
		assignedValues = new List<string>();
		arrayTexts = new List<string>();
		arrayUsed = false;
		hasAssignedValue = false;
		convertedTemplateText = "";
		isTransient = false;
		typeName = "";
		isVar = false;
		templateText = "";
		isConst = false;

		variableNames = variableNames.Trim();

		if (initialPart)
		{
			// Each pass consumes one space-delimited leading word. Accepted keywords collect in
			// variableAccess in source order, and the first other word, normally the type, ends
			// the loop.
			while (TextParsing.IndexOfCharacter(variableNames, ' ', 0) > -1)
			{
				if (App.BackgroundWorkerCancelled)
                {
                    return false;
                }

				int i3 = TextParsing.IndexOfCharacter(variableNames, ' ', 0);
				string firstWord = variableNames.Substring(0, i3);

                bool isAccessWord = false;
                // A word containing '<' belongs to a generic type and is never taken as a keyword.
                if (firstWord.IndexOf('<') == -1)
                {
                    if (firstWord == JavaKeywords.PublicAccessKeyWord || firstWord == JavaKeywords.ProtectedAccessKeyWord || firstWord == JavaKeywords.PrivateAccessKeyWord || firstWord == JavaKeywords.SimpleAccessKeyWord || firstWord == JavaKeywords.StaticModifier || firstWord == "volatile")
                    {
                        isAccessWord = true;
                    }
                }

				if (isAccessWord)
				{
					if (variableAccess.Length == 0)
					{
						variableAccess = firstWord;
					}
					else
					{
						variableAccess += " " + firstWord;
					}
					variableNames = variableNames.Substring(firstWord.Length + 1);
				}
				else if (firstWord == "transient")
				{
					isTransient = true;
					variableNames = variableNames.Substring(firstWord.Length + 1);
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			while (TextParsing.IndexOfCharacter(variableNames, ' ', 0) > -1)
			{
				if (App.BackgroundWorkerCancelled)
                {
                    return false;
                }

				int i3 = TextParsing.IndexOfCharacter(variableNames, ' ', 0);
				string firstWord = variableNames.Substring(0, i3);

				if (firstWord == JavaKeywords.FinalModifier)
				{
					isConst = true;
					variableNames = variableNames.Substring(firstWord.Length + 1);
				}
				else
				{
					break;
				}
			}
		}

		string namesText;
		CSharpToCPlusPlusConvert.GetDataWhollyParsed(variableNames, out typeName, out typeWithTemplatesRemoved, out templateText, out convertedTemplateText, out arrayText, out namesText);

		if (!initialPart && typeName == "var")
		{
			isVar = true;
		}

		string[] nameStrings;
		// A var declaration keeps its whole remainder as one name entry instead of splitting on
		// commas.
		if (isVar)
		{
			nameStrings = new string[] { namesText };
		}
		else
		{
			// If there are multiple names being defined, separate the names.
			nameStrings = TextParsing.SplitOutsideBrackets(namesText, ',', false);
		}

		for (int j = 0; j < nameStrings.Length; j++)
		{
			string name = nameStrings[j].Trim();

			string variableName = IdentifierParsing.GetFirstWord(name, 0);

			if (variableName.Length == 0)
			{
				return false;
			}

			names.Add(variableName);

			string afterName = name.Trim().Substring(variableName.Length);

			if (TextParsing.IsNextNonWhiteSpaceCharacter(afterName, 0, '[', true))
			{
				afterName = afterName.TrimStart();
				int j2 = BracketMatching.GetIndexOfMatchingCloseBracket(afterName, 0);
				if (j2 > -1)
				{
					string extractedArrayText = afterName.Substring(0, j2 + 1);
					afterName = afterName.Substring(j2 + 1);
					arrayTexts.Add(extractedArrayText);
					arrayUsed = true;
					// Each declarator with brackets overwrites arrayText, so it ends as the last
					// one found, or as the type's brackets if there were none.
					arrayText = extractedArrayText;
				}
				else
				{
					arrayTexts.Add("");
				}
			}
			else
			{
				arrayTexts.Add("");
			}

			if (TextParsing.IsNextNonWhiteSpaceCharacter(afterName, 0, '=', true))
			{
				// Fills an empty "<>" or "< >" in the initializer with the converted template
				// arguments of the declared type.
				if (convertedTemplateText.Length > 0)
				{
					afterName = TextParsing.Replace(afterName, "<>", convertedTemplateText, false, false, true);
					afterName = TextParsing.Replace(afterName, "< >", convertedTemplateText, false, false, true);
				}

				int i3 = afterName.IndexOf('=');
				// Applies only when no brackets have been seen so far and the value starts with
				// '['. The matching pair becomes braces, so " = [1, 2]" turns into " = {1, 2}". A
				// '(' right after the closing bracket leaves the text unchanged.
				if (arrayText.Length == 0 && TextParsing.GetNextNonWhiteSpaceCharacter(afterName, i3 + 1) == '[')
				{
					// Replace array initialization symbols.
					int i4 = afterName.IndexOf('[');
					int i5 = BracketMatching.GetIndexOfMatchingArrayInitializerBracket(afterName, i4);
					if (i5 > -1 && (i5 + 1 >= afterName.Length || TextParsing.GetNextNonWhiteSpaceCharacter(afterName, i5 + 1) != '('))
					{
						afterName = StringUtility.ReplaceCharacter(afterName, i4, '{');
						afterName = StringUtility.ReplaceCharacter(afterName, i5, '}');
					}
				}
				// The stored value still starts with the whitespace and '=' that followed the
				// name.
				assignedValues.Add(afterName);
				hasAssignedValue = true;
			}
			else
			{
				assignedValues.Add("");
			}
		}

		return true;
	}
}
