/*
 * Describes one known method signature and rewrites calls to it inside a source line.
 * TryConvertCall asks a matcher helper whether the line holds a call to this method, then hands
 * off to ConvertArguments. That method splits the argument list, rewrites declared-variable
 * arguments, converts arguments to parameter types, handles a params array and flagged parameters,
 * and puts the rebuilt list back into the line. When the flagged-parameter handling opens a block,
 * TryConvertCall updates the shared block stack.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace csharp_to_vb6_converter;

internal class MethodCallMatcher
{
    private readonly int _ownerKind;
    private readonly bool _isStatic;
    private readonly string _alternateMethodName;
    private readonly bool _hasParamsArray;
    public readonly string OwnerTypeName;
    public readonly bool IsExtensionMethod;
    public readonly int ParameterCount;
    public readonly List<_g3415> Parameters;
    public readonly string MethodName;
    /// <summary>
    /// Meaningful only when _hasParamsArray is set: every argument at or after this index is
    /// converted against the single parameter found here.
    /// </summary>
    public readonly int ParamsArrayIndex;
    public readonly _g415 MatchOptions;
    /// <summary>
    /// Starts false, and MarkOverloaded is the only way to set it; nothing clears it. The value is
    /// passed to the call matcher in TryConvertCall.
    /// </summary>
    public bool IsOverloaded {get; private set;}
    public MethodCallMatcher(string methodName, string alternateMethodName, string ownerTypeName, int ownerKind, bool isStatic, bool isExtensionMethod, int parameterCount, int paramsArrayIndex, List<_g3415> parameters, bool hasParamsArray)
    {
        MethodName = methodName;
        _alternateMethodName = alternateMethodName;
        OwnerTypeName = ownerTypeName;
        _ownerKind = ownerKind;
        _isStatic = isStatic;
        IsExtensionMethod = isExtensionMethod;
        ParameterCount = parameterCount;
        ParamsArrayIndex = paramsArrayIndex;
        Parameters = parameters;
        _hasParamsArray = hasParamsArray;
        // Built once from the constructor arguments; ParameterCount > 0 is passed as its own flag
        // alongside the count itself.
        MatchOptions = new _g415(_isStatic, false, false, ParameterCount > 0, ParameterCount, ParamsArrayIndex, hasParamsArray, IsExtensionMethod);
    }
    public void MarkOverloaded()
    {
        IsOverloaded = true;
    }
    /// <summary>
    /// Returns true only when a call is matched with a non-empty name and ConvertArguments
    /// succeeds. line may be rewritten in place, and singleOccurrence selects the Single search
    /// mode instead of First.
    /// </summary>
    public bool TryConvertCall(ref string line, int startIndex, string context, bool strictMatch, StringBuilder output, List<string> lines, ref int lineIndex, Dictionary<string, int> refCounters, Dictionary<string, int> outCounters, bool singleOccurrence, int scopeLevel, _g3420._g3422 state)
    {
        if (_g2218._g2225(line, MethodName, startIndex, _g410.Global, IsExtensionMethod, OwnerTypeName, _ownerKind, null, out string matchedName, out string matchedTarget, context, out int matchStart, out int matchEnd, MatchOptions, strictMatch, singleOccurrence ? _g408.Single : _g408.First, Parameters, IsOverloaded, false))
        {
            // A match that yields an empty name counts as no match.
            if (matchedName.Length == 0)
            {
                return false;
            }
            if (ConvertArguments(ref line, matchedName, false, startIndex, output, lines, ref lineIndex, refCounters, outCounters, singleOccurrence, scopeLevel, out bool openedBlock))
            {
                // The stack must be non-empty here, since Peek is called. The current top first
                // has an else-if type turned into else, then is marked waiting for its brace. A
                // new if entry built from the rewritten line is pushed above it.
                if (openedBlock)
                {
                    state._g3425.Peek().ConvertElseIfToElse();
                    state._g3425.Peek().MarkWaitingForClosingBrace();
                    state._g3425.Push(new BlockInfo(_g3285.IfBlock, _g2782._g2800(line)));
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false early, without touching line, when Parameters is null, no opening parenthesis
    /// is found, the count check reports a mismatch, or the call has no arguments. Otherwise it
    /// returns true, and line is rewritten only if some argument changed.
    /// </summary>
    private bool ConvertArguments(ref string line, string matchedName, bool useAlternateName, int startIndex, StringBuilder output, List<string> lines, ref int lineIndex, Dictionary<string, int> refCounters, Dictionary<string, int> outCounters, bool singleOccurrence, int scopeLevel, out bool openedBlock)
    {
        openedBlock = false;
        string methodName;
        if (useAlternateName)
        {
            methodName = _alternateMethodName;
        }
        else
        {
            methodName = MethodName;
        }
        if (Parameters == null)
        {
            return false;
        }
        // Gives the index of the call's opening parenthesis and the call target text before it; -1
        // means the call was not found from startIndex on.
        int openParenIndex = _g2540._g2579(line, startIndex, methodName, out string callTarget);
        if (openParenIndex == -1)
        {
            return false;
        }
        string originalLine = line;
        // argumentList is the text between the parentheses. Its length later sets how many
        // characters after the parenthesis are replaced.
        string argumentList = _g374._g380(line, openParenIndex);
        // The count check may adjust argumentList by ref and compares it against ParameterCount
        // and Parameters. A mismatch ends conversion.
        _g1177._g1203(ref argumentList, ParameterCount, Parameters, out List<int> matchedIndexes, out bool mismatch);
        if (mismatch)
        {
            return false;
        }
        string[] arguments;
        if (argumentList.Trim().Length > 0)
        {
            // A blank list leaves arguments null, which makes the method return false below. A
            // call with no arguments is therefore never converted.
            arguments = _g2782._g2827(argumentList, ',', false);
            for (int index = 0; index < arguments.Length; index++)
            {
                arguments[index] = arguments[index].Trim();
            }
        }
        else
        {
            arguments = null;
        }
        if (useAlternateName && IsOverloaded && ParameterCount > 0 && arguments != null && _g898._g905(arguments, ParameterCount, MatchOptions, Parameters))
        {
            line = originalLine;
            return false;
        }
        bool changed = false;
        if (arguments == null)
        {
            return false;
        }
        bool insertedLines = false;
        if (argumentList.Length > 0)
        {
            for (int index = 0; index < arguments.Length; index++)
            {
                string argument = arguments[index].Trim();
                // First pass, which runs only when output is non-null. An argument made of the
                // prefix keyword, a type and a name, in exactly three space-separated parts, is
                // cut down to the keyword and the name. The name is then registered at scopeLevel
                // with the split type.
                if (output != null && Copyright_LorriVik_g981._g985(argument, _g507._g540 + " "))
                {
                    string[] parts = _g2782._g2827(argument, ' ', false);
                    if (parts.Length == 3)
                    {
                        changed = true;
                        string typeName = parts[1].Trim();
                        string typePrefix;
                        string baseType;
                        string typeSuffix;
                        if (typeName == "var")
                        {
                            // var carries no type, so prefix, base and suffix come from the
                            // parameter at the same position. Parameters needs an entry for this
                            // index.
                            typeName = Parameters[index]._g357 + Parameters[index]._g359 + Parameters[index]._g358;
                            typePrefix = Parameters[index]._g357;
                            baseType = Parameters[index]._g359;
                            typeSuffix = Parameters[index]._g358;
                        }
                        else
                        {
                            _g2540.Copyright_LorriVik_g2581(typeName, out typePrefix, out baseType, out typeSuffix);
                        }
                        string variableName = parts[2].Trim();
                        argument = _g507._g540 + " " + variableName;
                        arguments[index] = argument;
                        _g3567._g3238._g3582(variableName, baseType, typeSuffix, false, typePrefix, false, scopeLevel, false);
                    }
                }
            }
            // Second pass: each argument is converted to its parameter's type. With a params
            // array, arguments from ParamsArrayIndex on use the params parameter's type and skip
            // the flagged-parameter handling below.
            for (int index = 0; index < arguments.Length; index++)
            {
                _g3468 conversion;
                if (_hasParamsArray)
                {
                    bool skipParamsConversion = false;
                    // The last argument is left as written when it sits exactly at the params
                    // index and the helper splits it with a non-empty right part.
                    if (index == ParamsArrayIndex && index == arguments.Length - 1 && Copyright_LorriVik_g2871.Copyright_LorriVik_g156(arguments[index], out string left, out string separator, out string right, false, false) && right.Length > 0)
                    {
                        skipParamsConversion = true;
                    }
                    if (index >= ParamsArrayIndex)
                    {
                        // A skipped, null or unconvertible params argument stays unchanged, and
                        // both outcomes continue to the next argument.
                        if (skipParamsConversion || arguments[index] == null || !new _g3468(Parameters[ParamsArrayIndex]._g357, Parameters[ParamsArrayIndex]._g359, "")._g3474(ref arguments[index], callTarget, true, false))
                        {
                            continue;
                        }
                        changed = true;
                        continue;
                    }
                }
                conversion = Parameters[index]._g3419(matchedName, callTarget);
                // Ordinary conversion applies only when neither parameter flag is set; flagged
                // parameters go through the path below instead.
                if (conversion != null && arguments[index] != null && !Parameters[index]._g920 && !Parameters[index].Copyright_LorriVik_g921 && conversion._g3474(ref arguments[index], callTarget, true, false))
                {
                    changed = true;
                }
                if (Parameters[index]._g920 || Parameters[index].Copyright_LorriVik_g921)
                {
                    // Skipped for TryGetValue calls and for arguments that already start with
                    // temp_ref_ or temp_out_.
                    if (methodName != "TryGetValue" && !Copyright_LorriVik_g981._g985(arguments[index], "temp_ref_") && !Copyright_LorriVik_g981._g985(arguments[index], "temp_out_"))
                    {
                        // Either keyword prefix and its following space are stripped. An argument
                        // with neither prefix is left as it is and skipped.
                        if (Copyright_LorriVik_g981._g985(arguments[index], _g507._g547 + " "))
                        {
                            arguments[index] = arguments[index].Substring(_g507._g547.Length + 1);
                        }
                        else
                        {
                            if (!Copyright_LorriVik_g981._g985(arguments[index], _g507._g540 + " "))
                            {
                                continue;
                            }
                            arguments[index] = arguments[index].Substring(_g507._g540.Length + 1);
                        }
                        string convertedArgument = arguments[index];
                        string typePrefix = Parameters[index]._g357;
                        string baseType = Parameters[index]._g359;
                        string typeSuffix = Parameters[index]._g358;
                        // The parameter's type parts may be adjusted for this call target and
                        // method before the full type string is passed on.
                        _g2084._g2088(callTarget, Parameters[index]._g915, matchedName, ref typePrefix, ref baseType, ref typeSuffix, false);
                        // The helper can rewrite the argument, change line, insert into lines and
                        // move lineIndex, and set openedBlock or insertedLines. It also receives
                        // both counter maps.
                        _g3300._g3329(ref convertedArgument, arguments[index], typePrefix + baseType + typeSuffix, ref line, output, lines, ref lineIndex, Parameters[index]._g920, Parameters[index].Copyright_LorriVik_g921, refCounters, outCounters, ref openedBlock, ref insertedLines);
                        arguments[index] = convertedArgument;
                        changed = true;
                    }
                }
            }
        }
        if (changed)
        {
            // Arguments are rejoined with ", " whatever the original spacing was, so a and b
            // become "a, b".
            string newArgumentList = "";
            for (int index = 0; index < arguments.Length; index++)
            {
                newArgumentList += arguments[index];
                if (index < arguments.Length - 1)
                {
                    newArgumentList += ", ";
                }
            }
            // After inserts, positions in line no longer match originalLine, so the call is found
            // again by occurrence. For example, with the method name at 3 and 20 in originalLine
            // and startIndex 10, occurrence is 1, and the new search skips the first match in
            // line.
            if (openedBlock || insertedLines)
            {
                int occurrence = 0;
                for (int p = _g2782._g2828(originalLine, methodName, 0, false, true); p > -1 && p < startIndex; p = _g2782._g2828(originalLine, methodName, p + 1, false, true))
                    occurrence++;
                startIndex = _g2782._g2828(line, methodName, 0, false, true);
                for (int n = 0; n < occurrence && startIndex > -1; n++)
                    startIndex = _g2782._g2828(line, methodName, startIndex + 1, false, true);
                // When that occurrence is gone, false is returned even though line and lines may
                // already have been changed.
                if (startIndex == -1)
                {
                    return false;
                }
                openParenIndex = _g2540._g2579(line, startIndex, methodName);
            }
            // Replaces argumentList.Length characters after the opening parenthesis with the
            // rebuilt list.
            line = _g2782._g2823(line, openParenIndex + 1, argumentList.Length, newArgumentList);
        }
        // Also reached when no argument changed, in which case line is left as it was.
        return true;
    }
}
