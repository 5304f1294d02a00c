/*
 * Helpers for the C++ conversion pass that edit the shared list of source lines in place. The two
 * operator routines search forward from the current line for the matching operator function. They
 * convert a declaration without a body through MethodConverter, or move a definition with a body
 * up to just below the current line under a new declaration. The namespace and contract-attribute
 * routines also rewrite neighbouring lines and the current line passed by ref. Long loops poll
 * App.CancelRequested and return early, keeping any edits made so far.
 */
using System.Collections.Generic;
using System.Text;

namespace Dorbevo.CppConversion
{
    static class OperatorConversion
    {
        public const string IndirectionName = "Indirection";
        public const string DereferenceName = "Dereference";

        /// <summary>
        /// Maps a VarType to the text of a C# Parse call; for example, VarType.UnsignedShort gives
        /// "ushort.Parse". Types without a case here, such as String or Object, yield an empty
        /// string, which callers must test for.
        /// </summary>
        public static string GetParseMethod(VarType type)
        {
            switch (type)
            {
                case VarType.Boolean:
                    return "bool.Parse";
                case VarType.Byte:
                    return "byte.Parse";
                case VarType.Char:
                    return "char.Parse";
                case VarType.Double:
                    return "double.Parse";
                case VarType.Float:
                    return "float.Parse";
                case VarType.Int:
                    return "int.Parse";
                case VarType.Long:
                    return "long.Parse";
                case VarType.SByte:
                    return "sbyte.Parse";
                case VarType.Short:
                    return "short.Parse";
                case VarType.UnsignedInt:
                    return "uint.Parse";
                case VarType.UnsignedLong:
                    return "ulong.Parse";
                case VarType.UnsignedShort:
                    return "ushort.Parse";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Rewrites C++ scope separators in each TypeRepository.KnownTypes entry to dots before
        /// comparing, so "std::string" is compared as "std.string". An exact match returns true.
        /// Only entries that contain a dot are also tried through
        /// CPlusPlusConverter.IsQualifiedMatch. An empty repository gives false.
        /// </summary>
        public static bool IsKnownTypeName(string name)
        {
            foreach (string knownType in TypeRepository.KnownTypes)
            {
                string dottedName = knownType.Replace("::", ".");
                if (dottedName == name)
                    return true;
                if (dottedName.IndexOf('.') > -1 && CPlusPlusConverter.IsQualifiedMatch(name, dottedName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Searches the lines below currentIndex for a function header with the indirection
        /// operator name. A declaration without a body is converted in place and then re-examined.
        /// A definition is moved only when it has exactly one return type, equal to returnType, and
        /// exactly one parameter. Returns true only after such a move.
        /// </summary>
        public static bool ConvertIndirectionOperator(List<string> lines, string operatorName, string returnType, int currentIndex, string typeName, string namespaceName, StringBuilder additionalCode)
        {
            for (int lineIndex = currentIndex + 1; lineIndex < lines.Count; lineIndex++)
            {
                string code = lines[lineIndex];
                string comment;
                LineComments.Separate(ref code, out comment);
                if (CSharpConverter.IndexOfIdentifier(code, FunctionDeclaration.GetIndirectionName(operatorName), 0, false, true) > -1 && FunctionDeclaration.IsFunctionHeader(code))
                {
                    bool hasBody = BlockHelper.HasBody(code, lines, lineIndex);
                    if (FunctionDeclaration.IsDeclaration(code, "", hasBody))
                    {
                        if (!hasBody)
                        {
                            string header = code.TrimEnd();
                            bool wasConverted;
                            // On success the converted header replaces the line, and lineIndex is
                            // stepped back so the next iteration tests that same index again.
                            if (MethodConverter.ConvertFunctionHeader(ref header, lines, lineIndex, typeName, additionalCode, namespaceName, FunctionDeclaration.GetIndirectionName(operatorName), false, false, true, null, out wasConverted, null))
                            {
                                lines[lineIndex] = header;
                                lineIndex--;
                            }
                        }
                        else
                        {
                            string[] returnTypes = FunctionDeclaration.GetReturnTypes(code);
                            string[] parameters = FunctionDeclaration.GetParameterNames(code);
                            if (returnTypes.Length == 1 && parameters.Length == 1 && returnType == returnTypes[0])
                            {
                                string parameterName = parameters[0];
                                string memberIndentation = CSharpConverter.MemberIndentation;
                                string originalIndentation = CSharpConverter.GetLeadingWhiteSpace(code);
                                // Removing the header and then inserting the declaration at
                                // currentIndex + 1, which is never past lineIndex, puts the first
                                // body line back at lineIndex + 1. That is why bodyIndex starts at
                                // lineIndex and is incremented before the first read.
                                lines.RemoveAt(lineIndex);
                                int insertIndex = currentIndex + 1;
                                lines.Insert(insertIndex, Formatting.IndentUnit + memberIndentation + OperatorStrings.IndirectionDeclaration);
                                BraceCounter braceCounter = new BraceCounter();
                                int bodyIndex = lineIndex;
                                string bodyLine, bodyComment;
                                bool blockEnded;
                                do
                                {
                                    if (App.CancelRequested)
                                        return false;
                                    bodyIndex++;
                                    if (bodyIndex > lines.Count - 1)
                                        break;
                                    bodyLine = lines[bodyIndex];
                                    LineComments.Separate(ref bodyLine, out bodyComment);
                                    // Replaces the first occurrence of the definition's own
                                    // leading whitespace with member indentation and then prepends
                                    // IndentUnit, re-basing the body onto the new declaration.
                                    // Uses of the parameter name become
                                    // OperatorStrings.ValueAccess.
                                    bodyLine = CSharpConverter.ReplaceFirst(bodyLine, originalIndentation, memberIndentation);
                                    bodyLine = CSharpConverter.ReplaceIdentifier(bodyLine, parameterName, OperatorStrings.ValueAccess, true, false, true);
                                    lines.RemoveAt(bodyIndex);
                                    insertIndex++;
                                    if (bodyComment.Length > 0)
                                        lines.Insert(insertIndex, Formatting.IndentUnit + bodyLine + " " + LineComments.Prefix + bodyComment);
                                    else
                                        lines.Insert(insertIndex, Formatting.IndentUnit + bodyLine);
                                } while (!braceCounter.Process(bodyLine.Trim(), out blockEnded) || !blockEnded);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works like ConvertIndirectionOperator, with two differences. A definition qualifies when
        /// the word TypeParser.GetLastWord takes from the text before the operator name equals
        /// returnType, and the parameters are not checked. Body lines are re-indented but no
        /// parameter is renamed.
        /// </summary>
        public static bool ConvertDereferenceOperator(List<string> lines, string operatorName, string returnType, int currentIndex, string typeName, string namespaceName, StringBuilder additionalCode)
        {
            for (int lineIndex = currentIndex + 1; lineIndex < lines.Count; lineIndex++)
            {
                string code = lines[lineIndex];
                string comment;
                LineComments.Separate(ref code, out comment);
                if (CSharpConverter.IndexOfIdentifier(code, FunctionDeclaration.GetDereferenceName(operatorName), 0, false, true) > -1 && FunctionDeclaration.IsFunctionHeader(code))
                {
                    bool hasBody = BlockHelper.HasBody(code, lines, lineIndex);
                    if (FunctionDeclaration.IsDeclaration(code, "", hasBody))
                    {
                        if (!hasBody)
                        {
                            string header = code.TrimEnd();
                            bool wasConverted;
                            if (MethodConverter.ConvertFunctionHeader(ref header, lines, lineIndex, typeName, additionalCode, namespaceName, FunctionDeclaration.GetDereferenceName(operatorName), false, false, true, null, out wasConverted, null))
                            {
                                lines[lineIndex] = header;
                                lineIndex--;
                            }
                        }
                        else
                        {
                            int nameIndex = StringHelper.IndexOf(code, FunctionDeclaration.GetDereferenceName(operatorName));
                            string declaredType = TypeParser.GetLastWord(code.Substring(0, nameIndex), -1);
                            if (returnType == declaredType)
                            {
                                string memberIndentation = CSharpConverter.MemberIndentation;
                                string originalIndentation = CSharpConverter.GetLeadingWhiteSpace(code);
                                lines.RemoveAt(lineIndex);
                                int insertIndex = currentIndex + 1;
                                lines.Insert(insertIndex, Formatting.IndentUnit + memberIndentation + OperatorStrings.DereferenceDeclaration);
                                BraceCounter braceCounter = new BraceCounter();
                                int bodyIndex = lineIndex;
                                string bodyLine, bodyComment;
                                bool blockEnded;
                                do
                                {
                                    if (App.CancelRequested)
                                        return false;
                                    bodyIndex++;
                                    if (bodyIndex > lines.Count - 1)
                                        break;
                                    bodyLine = lines[bodyIndex];
                                    LineComments.Separate(ref bodyLine, out bodyComment);
                                    bodyLine = CSharpConverter.ReplaceFirst(bodyLine, originalIndentation, memberIndentation);
                                    lines.RemoveAt(bodyIndex);
                                    insertIndex++;
                                    if (bodyComment.Length > 0)
                                        lines.Insert(insertIndex, Formatting.IndentUnit + bodyLine + " " + LineComments.Prefix + bodyComment);
                                    else
                                        lines.Insert(insertIndex, Formatting.IndentUnit + bodyLine);
                                } while (!braceCounter.Process(bodyLine.Trim(), out blockEnded) || !blockEnded);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When the CombineNestedNamespaces option is on, folds directly nested namespaces into the
        /// current one. This repeats while the next code line is an opening brace and the code line
        /// after it starts with "namespace ". Example: namespaceName "A" with inner namespace "B"
        /// gives lineCode "namespace A::B". Searching then resumes after the inner namespace line,
        /// so a further level C gives "namespace A::B::C".
        /// </summary>
        public static void CombineNestedNamespaces(ref string lineCode, List<string> lines, int currentIndex, ref string namespaceName)
        {
            if (Options.Namespaces.CombineNestedNamespaces)
            {
                int startIndex = currentIndex + 1;
                while (true)
                {
                    if (App.CancelRequested)
                        return;

                    int braceIndex = LineFinder.NextCodeLine(lines, startIndex, true);
                    // The walk stops at the first level that is not brace-then-namespace or whose
                    // block has no closing brace found; that level is left untouched.
                    if (braceIndex <= -1 || !CSharpConverter.StartsWithCode(lines[braceIndex], 0, '{', true))
                        break;

                    int namespaceIndex = LineFinder.NextCodeLine(lines, braceIndex + 1, true);
                    if (namespaceIndex <= -1 || !CSharpConverter.StartsWithCode(lines[namespaceIndex], 0, "namespace ", true, true, true) || braceIndex <= -1)
                        break;

                    int closingIndex = BlockHelper.FindClosingBrace(lines, braceIndex);
                    if (closingIndex <= -1)
                        break;

                    namespaceName = namespaceName + "::" + FunctionDeclaration.GetName(lines[namespaceIndex]);
                    lineCode = CSharpConverter.GetLeadingWhiteSpace(lineCode) + "namespace " + namespaceName;

                    // Unindents the lines inside by one IndentUnit only when the inner namespace
                    // line is indented deeper than the rewritten line and by at least one unit.
                    int innerIndentation = CSharpConverter.GetLeadingWhiteSpace(lines[namespaceIndex]).Length;
                    if (innerIndentation > CSharpConverter.GetLeadingWhiteSpace(lineCode).Length && innerIndentation >= Formatting.IndentUnit.Length)
                    {
                        for (int i = braceIndex + 1; i < closingIndex; i++)
                        {
                            string line = lines[i];
                            line = CSharpConverter.Unindent(line, Formatting.IndentUnit.Length);
                            lines[i] = line;
                        }
                    }

                    startIndex = namespaceIndex + 1;
                    // Overwrites the inner namespace line and the outer opening and closing braces
                    // with "ignore", leaving the inner braces to enclose the combined namespace.
                    // Because the list length does not change, the saved indices stay valid.
                    lines[namespaceIndex] = "ignore";
                    lines[braceIndex] = "ignore";
                    lines[closingIndex] = "ignore";
                }
            }
        }

        /// <summary>
        /// Turns the first [[expects: ...]] and the first [[ensures: ...]] on lineCode into
        /// Contract.Requires and Contract.Ensures statements. These are inserted after the "{" line
        /// that BlockHelper.FindLine finds below currentIndex, and the attribute text is removed.
        /// If no brace line is found, lineCode is left unchanged.
        /// </summary>
        public static void ConvertContractAttributes(ref string lineCode, List<string> lines, int currentIndex)
        {
            int braceIndex;
            if (BlockHelper.FindLine(lines, "{", currentIndex + 1, true, false, out braceIndex, "", false))
            {
                bool blankLineAdded = false;

                int expectsIndex = StringHelper.IndexOf(lineCode, "[[expects");
                if (expectsIndex > -1)
                {
                    int endIndex = AttributeHelper.FindAttributeEnd(lineCode, expectsIndex);
                    if (endIndex > -1)
                    {
                        int colonIndex = lineCode.IndexOf(':', expectsIndex);
                        if (colonIndex > -1 && colonIndex < endIndex)
                        {
                            // The arithmetic treats endIndex as the index of the final ']'.
                            // Example: "[[expects: x > 0]]" at index 0 has the colon at 9 and
                            // endIndex 17. The condition is the trimmed text from index 10 with
                            // length 6, "x > 0", and Remove(0, 18) deletes the whole attribute.
                            string condition = lineCode.Substring(colonIndex + 1, endIndex - colonIndex - "]]".Length).Trim();
                            lineCode = lineCode.Remove(expectsIndex, 1 + endIndex - expectsIndex);
                            string statement = CSharpConverter.GetLeadingWhiteSpace(lineCode) + Formatting.IndentUnit + "System.Diagnostics.Contracts.Contract.Requires(" + condition + ");";
                            lines.Insert(braceIndex + 1, statement);
                            // The single blank line is added only after the first converted
                            // statement.
                            if (!blankLineAdded)
                                lines.Insert(braceIndex + 2, "");
                            blankLineAdded = true;
                            ConversionNotes.Add(CommentType.ContractAttributesConverted);
                        }
                    }
                }

                // Searched on the already shortened lineCode, so its indices reflect the expects
                // removal. Inserting at braceIndex + 1 again places Ensures above any Requires,
                // with the blank line still after both.
                int ensuresIndex = StringHelper.IndexOf(lineCode, "[[ensures");
                if (ensuresIndex > -1)
                {
                    int endIndex = AttributeHelper.FindAttributeEnd(lineCode, ensuresIndex);
                    if (endIndex > -1)
                    {
                        int colonIndex = lineCode.IndexOf(':', ensuresIndex);
                        if (colonIndex > -1 && colonIndex < endIndex)
                        {
                            string condition = lineCode.Substring(colonIndex + 1, endIndex - colonIndex - "]]".Length).Trim();
                            lineCode = lineCode.Remove(ensuresIndex, 1 + endIndex - ensuresIndex);
                            string statement = CSharpConverter.GetLeadingWhiteSpace(lineCode) + Formatting.IndentUnit + "System.Diagnostics.Contracts.Contract.Ensures(" + condition + ");";
                            lines.Insert(braceIndex + 1, statement);
                            if (!blankLineAdded)
                                lines.Insert(braceIndex + 2, "");
                            blankLineAdded = true;
                            ConversionNotes.Add(CommentType.ContractAttributesConverted);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A symbol starting with two double quotes (a user-defined literal) records a note and
        /// returns false. "new" and "new[]" are rejected on their exact text. All other symbols are
        /// compared with whitespace removed, so "delete []" matches "delete[]". Compound
        /// assignments, &amp;&amp;, ||, -&gt;*, delete, the comma and = give false; any other
        /// symbol gives true.
        /// </summary>
        public static bool IsConvertibleOperator(string operatorSymbol)
        {
            if (StringHelper.StartsWith(operatorSymbol, "\"\""))
            {
                ConversionNotes.Add(CommentType.NoEquivalentToCPlusUserDefinedLiterals);
                return false;
            }

            if (operatorSymbol == "new" || operatorSymbol == "new[]")
                return false;

            switch (StringHelper.RemoveWhiteSpace(operatorSymbol))
            {
                case "--":
                case "++":
                    return true;
                case "-=":
                case "+=":
                case "&&":
                case "&=":
                case "||":
                case "|=":
                case "*=":
                case "/=":
                case "^=":
                case "%=":
                case "->*":
                case "<<=":
                case ">>=":
                case "delete":
                case "delete[]":
                case ",":
                case "=":
                    return false;
                case "*":
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Prefixes unqualified member references on lineCode with qualifier and a dot, skipping
        /// entries whose IsStatic is true. The lookup key is ProjectSettings FullClassName when
        /// className is set, otherwise "Globals", preceded by the root namespace and a dot when one
        /// is set. A key missing from the fields still lets the methods run, while a key missing
        /// from the methods returns at once.
        /// </summary>
        public static void QualifyStaticMembers(ref string lineCode, string qualifier, string className, bool inStaticContext, Dictionary<string, List<FieldData>> staticFields, Dictionary<string, List<MethodData>> staticMethods)
        {
            if (staticFields.Count == 0 && staticMethods.Count == 0)
                return;

            string lookupKey, containerName;
            if (className.Length == 0)
            {
                if (ProjectSettings.Instance.RootNamespace.Length > 0)
                    lookupKey = ProjectSettings.Instance.RootNamespace + ".Globals";
                else
                    lookupKey = "Globals";
                containerName = "Globals";
            }
            else
            {
                lookupKey = ProjectSettings.Instance.FullClassName;
                containerName = className;
            }

            if (staticFields.Count > 0)
            {
                List<FieldData> fields;
                if (staticFields.ContainsKey(lookupKey))
                    fields = staticFields[lookupKey];
                else
                    fields = new List<FieldData>();

                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].IsStatic)
                        continue;

                    int position = -1;
                    // Example: qualifier "Globals" turns "count = 1" into "Globals.count = 1", and
                    // position moves from 0 to 8, the start of the name. The next search therefore
                    // begins past the name's first character and cannot qualify the same
                    // occurrence twice.
                    while ((position = CSharpConverter.IndexOfIdentifier(lineCode, fields[i].Name, position + 1, false, true)) > -1)
                    {
                        if (App.CancelRequested)
                            return;

                        string prefix;
                        int start, end;
                        string suffix;
                        // Requires both resolver checks to pass and an empty prefix, so references
                        // that already have a prefix stay unchanged.
                        if (IdentifierResolver.MatchFieldReference(lineCode, fields[i].Name, position, fields[i].TypeName, out prefix, out start, out end, out suffix) && IdentifierResolver.IsFieldReference(lineCode, fields[i].Name, position, Scope.ClassLevel, fields[i].IsStatic, fields[i].IsConstant, fields[i].IsReadOnly, fields[i].Accessibility, prefix, containerName, fields[i].TypeName, inStaticContext, CodeOrigin.UserCode, fields[i].Dimensions, fields[i].IsArray, fields[i].ArrayRank, false, false) && prefix.Length == 0)
                        {
                            lineCode = lineCode.Insert(position, qualifier + ".");
                            position += qualifier.Length + 1;
                        }
                    }
                }
            }

            if (staticMethods.Count > 0)
            {
                List<MethodData> methods;
                if (staticMethods.ContainsKey(lookupKey))
                    methods = staticMethods[lookupKey];
                else
                    return;

                for (int i = 0; i < methods.Count; i++)
                {
                    if (methods[i].IsStatic)
                        continue;

                    int position = -1;
                    while ((position = CSharpConverter.IndexOfIdentifier(lineCode, methods[i].Name, position + 1, false, true)) > -1)
                    {
                        if (App.CancelRequested)
                            return;

                        string prefix;
                        int start, end;
                        if (IdentifierResolver.MatchMethodReference(lineCode, methods[i].Name, position, out prefix, out start, out end) && IdentifierResolver.IsMethodReference(lineCode, methods[i].Name, position, Scope.ClassLevel, methods[i].IsStatic, methods[i].IsConstant, methods[i].IsReadOnly, methods[i].Accessibility, prefix, containerName, inStaticContext, CodeOrigin.UserCode, false) && prefix.Length == 0)
                        {
                            lineCode = lineCode.Insert(position, qualifier + ".");
                            position += qualifier.Length + 1;
                        }
                    }
                }
            }
        }
    }
}
