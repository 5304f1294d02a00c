/*
 * Represents a field or local variable with a declared type and converts source lines that declare
 * or call it. The Reference property builds a type reference once from the stored type name, type
 * arguments and array suffix, and ResolveReference substitutes type parameters into that reference
 * for a given prefix. Each public Convert method first finds and checks a declaration or call of
 * this node's Name in the line at a scan position. It then rewrites the line through ref
 * parameters and shifts position by however far the rewrite moved the end of the matched text. The
 * two call-conversion methods share ConvertInvocationArguments, which rewrites the argument list
 * one parameter at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

internal sealed class clsFieldOrLocalNode : clsMetadataNode
{
    /// <summary>
    /// cachedReference and referenceCreated together cache Reference so it is built once. The flag
    /// is kept separately because the cache stays null until type information is present.
    /// </summary>
    private clsTypeReference cachedReference;
    private readonly string typeName;
    private readonly string typeArguments;
    private readonly string arraySuffix;
    private readonly bool isValueType;
    private bool referenceCreated;

    public clsFieldOrLocalNode(Scope scope, 
        string name, 
        string typeName, 
        bool isStatic, 
        bool isConstant, 
        string modifiers, 
        string alternateName, 
        int parameterCount, 
        bool isGeneric, 
        bool hasParamArray, 
        string typeArguments, 
        string arraySuffix,
        List<clsVarOrParameter> parameters, 
        int requiredParameterCount, 
        clsTypeQualifier typeQualifier, 
        bool hasMapping, 
        bool isValueType, 
        bool checkOverloads, 
        bool isExtern) : base(scope, 
                          name, 
                          isStatic, 
                          isConstant, 
                          modifiers, 
                          alternateName, 
                          parameterCount, 
                          isGeneric, 
                          hasParamArray, 
                          parameters, 
                          requiredParameterCount, 
                          typeQualifier, 
                          hasMapping, 
                          checkOverloads, 
                          isExtern)
    {
        this.typeName = typeName;
        this.isValueType = isValueType;
        this.typeArguments = typeArguments;
        this.arraySuffix = arraySuffix;
    }

    public override clsTypeReference Reference
    {
        get
        {
            // The reference is built only when type information is present and the type name is
            // non-empty. Until then null is returned, and later reads try again because
            // referenceCreated stays false.
            if (HasTypeInfo && !referenceCreated && typeName.Length > 0)
            {
                cachedReference = new clsTypeReference(typeName, typeArguments, arraySuffix, TypeQualifier, isValueType);
                referenceCreated = true;
            }
            return cachedReference;
        }
    }

    /// <summary>
    /// Returns the cached reference unchanged unless SubstituteTypeParameters rewrites its name,
    /// arguments or suffix for the given type parameter text and prefix. In that case a new
    /// reference is built from the substituted parts with a fresh qualifier and the value-type flag
    /// cleared, so the cached reference is never altered.
    /// </summary>
    private clsTypeReference ResolveReference(string prefix, string typeParameterText)
    {
        clsTypeReference currType = this.Reference;

        // These are copied into locals because the substitution call updates them by reference.
        string @namespace = currType.TypeName;
        string collection = currType.TypeArguments;
        string id = currType.ArraySuffix;

        if (clsNamespaceRecord.SubstituteTypeParameters(typeParameterText,
                        currType.TypeParameters, prefix, ref @namespace, ref collection, ref id, false))
        {
            currType = new clsTypeReference(@namespace, collection, id, new clsTypeQualifier(), false);
        }

        return currType;
    }

    /// <summary>
    /// Converts a declaration of this node that may carry explicit type arguments; the node's
    /// parameter list and overload checking take part in the match. Returns false, with line and
    /// position untouched, when no matching declaration is found at position.
    /// </summary>
    public bool ConvertDeclarationWithTypeArguments(ref string line, bool isField, bool isImplicitlyTyped, string modifiers,
                        List<string> output, ref int insertPosition, ref int position, 
                        clsStackProperties.StackState state)
    {
        string vbPrefix;
        int end;
        int typeParameterStart;
        string typeParameterText;

        if (clsTypeDeclaration.TryFindDeclaration(line, Name, position, IsGeneric,
                        out vbPrefix, out end, out typeParameterStart, out typeParameterText))
        {
            if (clsTypeDeclaration.IsMatchingDeclaration(line, Name, position, Scope.Global, NodeScope,
                    Keyword, Modifiers, null, vbPrefix, modifiers, IsGeneric, isField, isImplicitlyTyped ? VarTypes.Implicit : VarTypes.Explicit, Parameters, CheckOverloads, false, false, false)) 
            {
                // When no explicit type arguments are written but the node has parameters, the
                // arguments are inferred from the line so that generic parameter types can still
                // be substituted.
                if (typeParameterText.Length == 0 && ParameterCount > 0)
                {
                    typeParameterText = clsNamespaceRecord.InferTypeArguments(line, position, typeParameterStart, Parameters);
                }

                clsTypeReference currType = ResolveReference(vbPrefix, typeParameterText);

                // ConvertDeclaration moves end as the line grows or shrinks, and that change is
                // applied to position. For example, end going from 20 to 27 moves position forward
                // by 7.
                int original = end;

                clsTypeReference.ConvertDeclaration(currType, ref line, true, ref end, ref typeParameterStart, typeParameterText, output, ref insertPosition, state);
                
                position = position + (end - original);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the method above, matching here ignores parameters and overloads. Returns true
    /// whenever a match is found, even if the mapped path leaves the line unconverted.
    /// </summary>
    public bool ConvertVariableDeclaration(ref string line, bool isField, bool isImplicitlyTyped, string modifiers, 
        StringBuilder builder, List<string> output, ref int insertPosition, ref int position, 
        clsStackProperties.StackState state)
    {
        string vbPrefix;
        int end;
        int typeParameterStart;
        string typeParameterText;

        if (clsTypeDeclaration.TryFindDeclaration(line, Name, position, IsGeneric,
                        out vbPrefix, out end, out typeParameterStart, out typeParameterText))
        {

            if (clsTypeDeclaration.IsMatchingDeclaration(line, Name, position, Scope.Global, NodeScope,
                    Keyword, Modifiers, null, vbPrefix, modifiers, IsGeneric, isField, isImplicitlyTyped ? VarTypes.Implicit : VarTypes.Explicit, null, false, false, false, false))
            {
                int original = end;

                clsTypeReference currType = ResolveReference(vbPrefix, typeParameterText);

                if (isImplicitlyTyped) // var needs the type before the name
                {
                    clsTypeReference.ConvertDeclaration(currType, ref line, false, ref end, ref typeParameterStart, "", output, ref insertPosition, state);
                    position = position + (end - original);
                }
                else
                {
                    // A mapped declaration is first rewritten by MapDeclaration using the
                    // reference's key and value type names. This call can change line, end and
                    // position.
                    if (HasMapping)
                    {
                        clsMap.MapDeclaration(ref line, Name, ref end, ref position, ref typeParameterStart, vbPrefix,
                                       currType.KeyTypeName, currType.ValueTypeName, output, ref insertPosition, builder, state);
                    }

                    string preText;
                    if (HasMapping)
                    {
                        preText = clsNaming.GetMappedName(Name);
                    }
                    else
                    {
                        preText = "";
                    }

                    // The general conversion runs unless the node is mapped and its mapped name
                    // already occurs after position outside literals. Without mapping, the empty
                    // preText is never searched.
                    if (!(HasMapping && clsIndexOf.ContainsOutsideLiterals(line, position, preText, false, true, true)))
                    {
                        clsTypeReference.ConvertDeclaration(currType, ref line, true, ref end, ref typeParameterStart, "", output, ref insertPosition, state);
                        position = position + (end - original);
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles declarations found by the simple search, which yields no type argument text, so
    /// resolution substitutes with an empty argument list.
    /// </summary>
    public bool ConvertSimpleDeclaration(ref string line, bool isField, 
        bool isImplicitlyTyped, string modifiers, List<string> output, ref int insertPosition, ref int position, clsStackProperties.StackState state)
    {
        string vbPrefix;
        int end;
        int typeParameterStart;

        if (clsTypeDeclaration.TryFindSimpleDeclaration(line, Name,
            position, out vbPrefix, out end, out typeParameterStart))
        {

            if (clsTypeDeclaration.IsMatchingSimpleDeclaration(line, Name, position, Scope.Global, NodeScope, Keyword,
                Modifiers, null, vbPrefix, modifiers, isField, isImplicitlyTyped ? VarTypes.Implicit : VarTypes.Explicit, false))
            {
                clsTypeReference currType = ResolveReference(vbPrefix, "");

                int original = end;

                clsTypeReference.ConvertDeclaration(currType, ref line, false, ref end, ref typeParameterStart, "", output, ref insertPosition, state);

                position = position + (end - original);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Treats the node as a delegate called through keyword and rewrites it using AlternateName
    /// with no prefix. The call is converted only when the comma-separated argument count lies
    /// between RequiredParameterCount and ParameterCount. Example: with 1 of 3 parameters required,
    /// 'a, b' counts 2 and goes ahead. An empty argument list returns false before anything is
    /// counted.
    /// </summary>
    public bool ConvertDelegateInvocation(ref string line, int position, string keyword, StringBuilder builder, 
        List<string> output, ref int insertPosition, clsStackProperties.StackState state, int openParenIndex)
    {
        if (clsValueType.MatchesKeyword(keyword, Keyword))
        {
            string args = clsRegions.GetParenthesizedText(line, openParenIndex);
            if (args.Length > 0)
            {
                int size = clsIndexOf.SplitOutsideLiterals(args, ',', false).Length;
                if (size <= ParameterCount)
                {
                    if (size >= RequiredParameterCount)
                    {
                        if (ConvertInvocationArguments(ref line, "", true, position, builder, output, ref insertPosition, state))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Converts a qualified call of this node. A matching declaration with no prefix in front of
    /// the name is rejected; otherwise the arguments are rewritten using Name.
    /// </summary>
    public bool ConvertMethodInvocation(ref string line, int position, string modifiers, bool isField, 
        StringBuilder builder, List<string> output, ref int insertPosition, bool isImplicitlyTyped, 
        clsStackProperties.StackState state)
    {
        string vbPrefix;
        int end;
        int typeParameterStart;
        string typeParameterText;

        if (!clsTypeDeclaration.TryFindDeclaration(line, Name, position, IsGeneric,
                            out vbPrefix, out end, out typeParameterStart, out typeParameterText))
        {
            return false;
        }

        if (!(clsTypeDeclaration.IsMatchingDeclaration(line, Name, position, Scope.Global, NodeScope,
                Keyword, Modifiers, null, vbPrefix, modifiers, IsGeneric, isField, isImplicitlyTyped ? VarTypes.Implicit : VarTypes.Explicit, Parameters, CheckOverloads, false, false, false)))
        {
            return false;
        }

        if (vbPrefix.Length == 0)
        {
            return false;
        }

        if (ConvertInvocationArguments(ref line, vbPrefix, false, position, builder, output, ref insertPosition, 
            state))
            {
                return true;
            }

        return false;
    }

    /// <summary>
    /// Rewrites the argument list of the call to area (AlternateName or Name) found after position.
    /// Inline out declarations are shortened and registered, each by-value argument is converted to
    /// its parameter type, and ref/out arguments are passed through temporaries. Returns false when
    /// there are no parameters, no argument list, bad or empty arguments, or a better-fitting
    /// overload. Otherwise it returns true and replaces the list text only when some argument
    /// changed.
    /// </summary>
    private bool ConvertInvocationArguments(ref string line, string vbPrefix, bool useAlternateName, int position,
                        StringBuilder builder, List<string> output, ref int insertPosition, clsStackProperties.StackState state)
    {
        string area;
        if (useAlternateName)
        {
            area = AlternateName;
        }
        else
        {
            area = Name;
        }

        if (Parameters == null)
        {
            return false;
        }

        int openAngleIndex;
        string typeParameterText;

        openAngleIndex = clsExpressions.FindArgumentListStart(line, position, area, out typeParameterText);
        if (openAngleIndex == -1)
        {
            return false;
        }

        // The unmodified line is kept so it can be restored, and so earlier occurrences of area
        // can be counted if temporaries are inserted.
        string original = line;
        
        string args = clsRegions.GetParenthesizedText(line, openAngleIndex);

        // This is the length of the argument text as it stands in the line, taken before
        // AdjustArguments may change args. It is the span replaced at the end.
        int startArgs = args.Length;

        List<int> parameterEnds;
        bool bad;
        clsInvokeUtilities.AdjustArguments(ref args, ParameterCount, Parameters, out parameterEnds, out bad);
        
        if (bad)
        {
            return false;
        }

        string[] splitArgs;

        if (args.Trim().Length > 0)
        {
            splitArgs = clsIndexOf.SplitOutsideLiterals(args, ',', false);
            for (int i1 = 0; i1 < splitArgs.Length; i1++)
            {
                splitArgs[i1] = splitArgs[i1].Trim();
            }
        }
        else
        {
            splitArgs = null;
        }

        // Only the alternate-name path checks overloads. If the arguments fit another overload,
        // the line is restored and the call is left alone.
        if (useAlternateName && CheckOverloads && ParameterCount > 0 && splitArgs != null && clsInterfaceAdd.MatchesOtherOverload(splitArgs, ParameterCount, IsGeneric, Parameters))
        {
            line = original;
            return false;
        }

        bool somethingImportant = false;
        // An empty argument list returns false here, after the overload check has run.
        if (splitArgs == null)
        {
            return false;
        }

        bool isRefType = false;
        bool isRefStructure = false;

        if (args.Length > 0)
        {
            for (int i = 0; i < splitArgs.Length; i++)
            {
                string curSplitArg;
                curSplitArg = splitArgs[i].Trim();

                // An inline out declaration such as 'out int x' splits into exactly three words.
                // It becomes 'out x', and x is registered as an out variable of that type at the
                // current block depth. For 'out var x' the type comes from the parameter at the
                // same index. This happens only when a builder is supplied.
                if (builder != null && clsStringHelpers.StartsWithText(curSplitArg, CSKeywords.Out + " "))
                {
                    string[] parts = clsIndexOf.SplitOutsideLiterals(curSplitArg, ' ', false);
                    if (parts.Length == 3)
                    {
                        somethingImportant = true;

                        string info = parts[1].Trim();

                        string queryName;
                        string queryNamespace;
                        string queryCollection;

                        if (info == "var")
                        {
                            info = Parameters[i].TypeName + Parameters[i].TypeArguments + Parameters[i].ArraySuffix;
                            queryName = Parameters[i].TypeName;
                            queryNamespace = Parameters[i].TypeArguments;
                            queryCollection = Parameters[i].ArraySuffix;
                        }
                        else
                        {
                            clsExpressions.SplitTypeName(info, out queryName, out queryNamespace, out queryCollection);
                        }

                        string text = parts[2].Trim();

                        curSplitArg = CSKeywords.Out + " " + text;
                        splitArgs[i] = curSplitArg;

                        clsInstrumentationPreCollector.Instance.RegisterOutVariable(text, queryNamespace, queryCollection, false, queryName, false, state.OpenBlocks.Count, false);
                    }
                }
            }

            for (int i1 = 0; i1 < splitArgs.Length; i1++)
            {
                // For a params method, arguments at or beyond RequiredParameterCount are converted
                // against the params parameter's type, not the type at their own index. These
                // arguments never reach the by-ref handling below.
                if (HasParamArray)
                {
                    bool isParameterLikeArrayOrPointerVariableWithLastAsPossibleObjectCreationStatement = false;

                    string poss;
                    string poss1;
                    string poss2;
                    // A single argument that sits exactly at the params position, is the last one,
                    // and parses as a type expression with a non-empty array suffix counts as an
                    // array already and is left unconverted. Example: with one required parameter,
                    // a second and final argument whose parse yields a '[]' suffix is kept as
                    // written.
                    if (i1 == RequiredParameterCount && i1 == splitArgs.Length - 1 && clsValueType.TryParseTypeExpression(splitArgs[i1], out poss, out poss1, out poss2, false, false) && poss2.Length > 0) 
                    {
                        isParameterLikeArrayOrPointerVariableWithLastAsPossibleObjectCreationStatement = true;
                    }

                    if (i1 >= RequiredParameterCount)
                    {
                        // Null arguments and failed conversions are skipped without marking a
                        // change.
                        if (isParameterLikeArrayOrPointerVariableWithLastAsPossibleObjectCreationStatement || (splitArgs[i1] == null == true) || new clsMethodOrLocalReference(Parameters[RequiredParameterCount].TypeName, Parameters[RequiredParameterCount].TypeArguments, "").ConvertArgument(ref splitArgs[i1], typeParameterText, true, false) == false)
                        {
                            continue;
                        }
                        somethingImportant = true;
                        continue;
                    }
                }

                string nextNamespace;
                string nextCollection;
                string nextId;

                nextNamespace = Parameters[i1].TypeName;
                nextCollection = Parameters[i1].TypeArguments;
                nextId = Parameters[i1].ArraySuffix;

                clsMethodOrLocalReference reference;

                // When a parameter type is written in terms of the call's type parameters, it is
                // substituted and a fresh reference is built. Otherwise the reference already
                // stored on the parameter is reused.
                if (clsNamespaceRecord.SubstituteTypeParameters(typeParameterText, Parameters[i1].TypeParameters, vbPrefix,
                                               ref nextNamespace, ref nextCollection, ref nextId, false))
                {
                    reference = new clsMethodOrLocalReference(nextNamespace, nextCollection, nextId);
                }
                else
                {
                    reference = Parameters[i1].referenceByValueArrayGlobalsAdded;
                }
                
                // Only by-value parameters get their argument converted here; by-ref and out
                // arguments are handled next.
                if (((reference == null == false) && splitArgs[i1] == null == false) & 
                        Parameters[i1].IsByRef == false && Parameters[i1].IsOut == false && reference.ConvertArgument(ref splitArgs[i1], typeParameterText, true, false))
                {
                    somethingImportant = true;
                }

                if (Parameters[i1].IsByRef || Parameters[i1].IsOut)
                {
                    // Arguments already named temp_ref_ or temp_out_ have been routed through a
                    // temporary and are left alone. Arguments with no ref or out keyword are
                    // skipped as well.
                    if ((clsStringHelpers.StartsWithText(splitArgs[i1], "temp_ref_") || clsStringHelpers.StartsWithText(splitArgs[i1], "temp_out_")) == false)
                    {
                        if (clsStringHelpers.StartsWithText(splitArgs[i1], CSKeywords.Ref + " "))
                        {
                            splitArgs[i1] = splitArgs[i1].Substring(CSKeywords.Ref.Length + 1);
                        }
                        else if (clsStringHelpers.StartsWithText(splitArgs[i1], CSKeywords.Out + " "))
                        {
                            splitArgs[i1] = splitArgs[i1].Substring(CSKeywords.Out.Length + 1);
                        }
                        else
                        {
                            continue;
                        }

                        string appendedText = splitArgs[i1];

                        bool madeAppendedTextVar;
                        
                        // CreateTemporaryForByRef replaces the argument text and may insert code
                        // into line, output or builder. isRefType and isRefStructure record that
                        // the line may have shifted as a result.
                        clsMap.CreateTemporaryForByRef(ref appendedText, splitArgs[i1], ref line, builder, output, ref insertPosition, 
                            Parameters[i1].IsByRef, Parameters[i1].IsOut, out madeAppendedTextVar, ref isRefStructure, state);

                        if (madeAppendedTextVar)
                        {
                            isRefType = true;
                        }

                        splitArgs[i1] = appendedText;
                        
                        somethingImportant = true;
                    }
                }
            }
        }

        if (somethingImportant)
        {
            string finalArgText = "";
            // Arguments are joined again with ', ' whatever their original spacing was.
            for (int i1 = 0; i1 < splitArgs.Length; i1++)
            {
                finalArgText += splitArgs[i1];

                if (i1 < splitArgs.Length - 1)
                {
                    finalArgText += ", ";
                }
            }

            // Temporaries can insert text before the call, which makes the stored position and
            // list start stale. The call is found again by occurrence count: if area appeared
            // twice before position in the original line, the third occurrence in the new line is
            // used. If that occurrence cannot be found, the method returns false.
            if (isRefType | isRefStructure)
            {
                int occurrence = 0;
                for (int p = clsIndexOf.IndexOfOutsideLiterals(original, area, 0, false, true); p > -1 && p < position; p = clsIndexOf.IndexOfOutsideLiterals(original, area, p + 1, false, true))
                    occurrence++;
                position = clsIndexOf.IndexOfOutsideLiterals(line, area, 0, false, true);
                for (int n = 0; n < occurrence && position > -1; n++)
                    position = clsIndexOf.IndexOfOutsideLiterals(line, area, position + 1, false, true);
                if (position == -1)
                {
                    return false;
                }
                openAngleIndex = clsExpressions.FindArgumentListStart(line, position, area);
            }

            // Replaces the original argument span just after the opening parenthesis with the
            // rebuilt text.
            line = clsStringHelpers.ReplaceRange(line, openAngleIndex + 1, startArgs, finalArgText);
        }

        // True is returned even when no argument changed.
        return true;
    }
}
