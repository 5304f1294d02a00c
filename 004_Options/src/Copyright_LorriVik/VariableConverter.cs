using System;
using System.Collections.Generic;
using System.Text;
using Copyright_LorriVik;

namespace Copyright_LorriVik
{
    #region Class Declaration

    internal sealed class Copyright_LorriVik_g4030 : Copyright_LorriVik_g1264
    {
        private readonly bool skipConversion;
        public readonly bool Copyright_LorriVik_g4032;
        public readonly bool Copyright_LorriVik_g168;
        public readonly bool Copyright_LorriVik_g4033;
        public readonly bool Copyright_LorriVik_g4034;
        public readonly string Copyright_LorriVik_g4035;
        public Copyright_LorriVik_g4069 Copyright_LorriVik_g4036 { get; private set; }
        public Copyright_LorriVik_g4102 Copyright_LorriVik_g4037 { get; private set; }
        public string Copyright_LorriVik_g4038 { get; private set; }
        public string Copyright_LorriVik_g4039 { get; private set; } = "";

        /// <summary>
        /// Most arguments go to the base constructor in a different order (baseFlag5 comes second
        /// there). typeName must not be null, because its Length is read.
        /// </summary>
        public Copyright_LorriVik_g4030(string name, string ownerName, string ownerFullName, string typeName, string typeFullName, string typeForCheck, bool skipMemberConversion, bool baseFlag1, bool baseFlag2, bool isInstanceContext, bool baseFlag3, bool baseFlag4, bool baseFlag5, bool needsThis, bool needsBase, int baseValue1, int baseValue2, List<Copyright_LorriVik_g3964> parameters, bool baseFlag6, string replacement, Copyright_LorriVik_g4102 details, bool publicFlag1, bool publicFlag2, bool omitAppName, bool typeFlag, bool baseFlag7) : base(name, baseFlag5, baseFlag1, baseFlag2, ownerName, ownerFullName, baseFlag3, baseFlag4, isInstanceContext, baseValue1, baseValue2, parameters, baseFlag6, baseFlag7)
        {
            Copyright_LorriVik_g4035 = omitAppName ? "" : App.Copyright_LorriVik_g2.Trim();
            if (isInstanceContext)
            {
                Copyright_LorriVik_g4034 = needsBase;
                Copyright_LorriVik_g4033 = needsThis;
            }
            skipConversion = skipMemberConversion;
            Copyright_LorriVik_g4037 = details;
            Copyright_LorriVik_g4038 = replacement;
            Copyright_LorriVik_g4032 = publicFlag1;
            Copyright_LorriVik_g168 = publicFlag2;
            if (typeName.Length > 0)
            {
                Copyright_LorriVik_g4036 = new Copyright_LorriVik_g4069(typeName, typeFullName, typeForCheck, new Copyright_LorriVik_g1184(typeName, typeFullName), typeFlag);
            }
        }

        /// <summary>
        /// Hides the base property with a cast to this type. A null base value gives null, and a
        /// base value of another type throws InvalidCastException.
        /// </summary>
        public Copyright_LorriVik_g4030 Copyright_LorriVik_g400 => (Copyright_LorriVik_g4030)base.Copyright_LorriVik_g400;

        public void Copyright_LorriVik_g4040() => Copyright_LorriVik_g4038 = "";

        public void Copyright_LorriVik_g4041(string newReplacement) => Copyright_LorriVik_g4038 = newReplacement;

        public override bool Copyright_LorriVik_g1266 => Copyright_LorriVik_g4036 != null;

        public void Copyright_LorriVik_g4042(string containerName, string qualifier, string containerFullName)
        {
            Copyright_LorriVik_g4039 = Copyright_LorriVik_g164;
            Copyright_LorriVik_g164 = containerName;
            Copyright_LorriVik_g165 = Copyright_LorriVik_g2607.Copyright_LorriVik_g2616(containerFullName);
            Copyright_LorriVik_g170.Copyright_LorriVik_g572(qualifier);
            if (Copyright_LorriVik_g4000.Copyright_LorriVik_g3835.Copyright_LorriVik_g2957(containerName)) { Copyright_LorriVik_g170.Copyright_LorriVik_g571(); }
            else if (containerFullName.Length > 0 && Copyright_LorriVik_g4000.Copyright_LorriVik_g3835.Copyright_LorriVik_g2957(Copyright_LorriVik_g2607.Copyright_LorriVik_g2622(containerFullName)))
            {
                Copyright_LorriVik_g170.Copyright_LorriVik_g573();
            }
        }

        public void Copyright_LorriVik_g4043(ref string code, string memberName, Scope scope, string currentType, bool skipKeywordMember, bool allowPartial, StringBuilder output, List<string> lines, int lineIndex, ref int position, bool addInvoke, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (skipConversion) { return; }
            if (skipKeywordMember && memberName == Copyright_LorriVik_g650.Copyright_LorriVik_g704) { return; }
            int i = -1;
            while ((i = Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, memberName, i + 1, false, true)) > -1)
            {
                // The App flag is checked before each hit, so setting it stops the scan between
                // rewrites and leaves the edits made so far in place.
                if (App.Copyright_LorriVik_g58) { return; }
                // A hit is rewritten only when both checks pass. The first check supplies the
                // qualifier, the declaration and end indexes, and the generic arguments that the
                // rewrite uses.
                if (Copyright_LorriVik_g2759.Copyright_LorriVik_g2767(code, memberName, i, Copyright_LorriVik_g170, out var qualifier, out var declarationIndex, out var endIndex, out var genericArguments) && Copyright_LorriVik_g2759.Copyright_LorriVik_g2771(code, memberName, i, scope, Copyright_LorriVik_g565, Copyright_LorriVik_g164, Copyright_LorriVik_g165, Copyright_LorriVik_g1259, qualifier, currentType, Copyright_LorriVik_g170, allowPartial, Copyright_LorriVik_g546.UserCode, Copyright_LorriVik_g173, Copyright_LorriVik_g177, Copyright_LorriVik_g1265, false, false))
                {
                    Copyright_LorriVik_g4045(ref code, memberName, ref qualifier, genericArguments, output, lines, ref position, ref declarationIndex, ref i, ref endIndex, addInvoke, context);
                    if (qualifier.Length == 0 && scope == Scope.ClassLevel && i < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, i, memberName, false, true, true))
                    {
                        Copyright_LorriVik_g4103.Copyright_LorriVik_g3835.Copyright_LorriVik_g4120(ref code, i, currentType, skipKeywordMember, output, lines, lineIndex, ref position, allowPartial, context);
                    }
                }
            }
        }

        private string ConvertArguments(ref string code, string argumentText, StringBuilder output, List<string> lines, ref int position, string qualifier, string genericArguments, out bool foundOut, out bool foundRef, out bool memberError, bool hasParamsArray, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            foundOut = foundRef = false;

            string adjustedText = argumentText;
            // The adjustment works on a copy and is written back only when no member error is
            // reported, so on failure argumentText is left unchanged.
            Copyright_LorriVik_g1688.Copyright_LorriVik_g1719(ref adjustedText, Copyright_LorriVik_g171, Copyright_LorriVik_g173, out List<int> positions, out memberError);
            if (memberError) { return ""; }
            argumentText = adjustedText;

            string[] arguments = Copyright_LorriVik_g3372.Copyright_LorriVik_g3422(argumentText, ',', false);
            string arg = "";
            for (int i = 0; i < arguments.Length; ++i)
            {
                // Every argument is trimmed and joined with ", ". For example, "x,y ,z" comes back
                // as "x, y, z" when no argument is converted.
                if (i > 0) { arg += ", "; }
                arguments[i] = arguments[i].Trim();
                if (hasParamsArray)
                {
                    bool extensionField = false;
                    if (i == Copyright_LorriVik_g172 && i == arguments.Length - 1 && Copyright_LorriVik_g3469.Copyright_LorriVik_g148(arguments[i], out _, out _, out string extensionFieldName, false, false) && extensionFieldName.Length > 0) { extensionField = true; }

                    if (i >= Copyright_LorriVik_g172)
                    {
                        if (!extensionField)
                        {
                            Copyright_LorriVik_g4014 paramsList = new Copyright_LorriVik_g4014(Copyright_LorriVik_g173[Copyright_LorriVik_g172].Copyright_LorriVik_g493, Copyright_LorriVik_g173[Copyright_LorriVik_g172].Copyright_LorriVik_g495, "");
                            paramsList.Copyright_LorriVik_g4021(ref arguments[i], genericArguments, true, false);
                        }
                        arg += arguments[i];
                        continue;
                    }
                }
                string argument1 = arguments[i];
                string argumentType = Copyright_LorriVik_g173[i].Copyright_LorriVik_g493;
                string argumentTypeFullName = Copyright_LorriVik_g173[i].Copyright_LorriVik_g495;
                string argumentTypeForCheck = Copyright_LorriVik_g173[i].Copyright_LorriVik_g494;
                Copyright_LorriVik_g4014 paramList;
                if (Copyright_LorriVik_g2607.Copyright_LorriVik_g2611(genericArguments, Copyright_LorriVik_g173[i].Copyright_LorriVik_g1216, qualifier, ref argumentType, ref argumentTypeFullName, ref argumentTypeForCheck, false)) { paramList = new Copyright_LorriVik_g4014(argumentType, argumentTypeFullName, argumentTypeForCheck); }
                else { paramList = Copyright_LorriVik_g173[i].Copyright_LorriVik_g3965; }
                // Path for ref and out parameters. An argument that already starts with
                // "temp_ref_" or "temp_out_" skips this block and falls through to the ordinary
                // conversion at the end of the loop.
                if (Copyright_LorriVik_g173[i].Copyright_LorriVik_g1221 || Copyright_LorriVik_g173[i].Copyright_LorriVik_g1222)
                {
                    if (!Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], "temp_ref_") && !Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], "temp_out_"))
                    {
                        if (output != null && Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], Copyright_LorriVik_g650.Copyright_LorriVik_g683 + " "))
                        {
                            string[] keywords = Copyright_LorriVik_g3372.Copyright_LorriVik_g3422(arguments[i], ' ', false);
                            if (keywords.Length == 3 && context != null)
                            {
                                string csType = keywords[1].Trim();
                                string outType;
                                string outTypeFullName;
                                string outTypeForCheck;
                                if (csType == "var")
                                {
                                    outType = Copyright_LorriVik_g173[i].Copyright_LorriVik_g493;
                                    outTypeFullName = Copyright_LorriVik_g173[i].Copyright_LorriVik_g495;
                                    outTypeForCheck = Copyright_LorriVik_g173[i].Copyright_LorriVik_g494;
                                }
                                else
                                {
                                    Copyright_LorriVik_g3091.Copyright_LorriVik_g3130(csType, out outType, out outTypeFullName, out outTypeForCheck);
                                }

                                string valueString = keywords[2].Trim();
                                int valueIndex;
                                if (Copyright_LorriVik_g1727.Copyright_LorriVik_g1770(code)) { valueIndex = context.Copyright_LorriVik_g3970.Count - 1; }
                                else { valueIndex = context.Copyright_LorriVik_g3970.Count; }

                                Copyright_LorriVik_g4060 out_ListItem = Copyright_LorriVik_g4103.Copyright_LorriVik_g3835.Copyright_LorriVik_g4115(valueString, outTypeFullName, outTypeForCheck, false, outType, false, valueIndex, false);
                                // The argument is rebuilt as the keyword, a space, and either the
                                // new entry's replacement text or the original name when that text
                                // is empty.
                                string out_Code = out_ListItem.Copyright_LorriVik_g4038.Length > 0 ? out_ListItem.Copyright_LorriVik_g4038 : valueString;
                                arguments[i] = Copyright_LorriVik_g650.Copyright_LorriVik_g683 + " " + out_Code;
                            }
                        }
                        bool withoutRefOut = true;
                        Func<string, int> removeKeyword = (keyword) => { arguments[i] = arguments[i].Substring(keyword.Length + 1); return 0; }; if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], Copyright_LorriVik_g650.Copyright_LorriVik_g690 + " ")) { removeKeyword(Copyright_LorriVik_g650.Copyright_LorriVik_g690); } else if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], Copyright_LorriVik_g650.Copyright_LorriVik_g683 + " ")) { removeKeyword(Copyright_LorriVik_g650.Copyright_LorriVik_g683); } else { withoutRefOut = false; }
                        if (withoutRefOut)
                        {
                            Copyright_LorriVik_g3867.Copyright_LorriVik_g3896(ref arguments[i], argument1, ref code, output, lines, ref position, Copyright_LorriVik_g173[i].Copyright_LorriVik_g1221, Copyright_LorriVik_g173[i].Copyright_LorriVik_g1222, out bool outBreak, ref foundRef, context);
                            if (outBreak)
                            {
                                foundOut = true;
                            }
                        }
                        arg += arguments[i];
                        continue;
                    }
                }
                else if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1287(arguments[i], "in ")) { arguments[i] = arguments[i].Substring("in ".Length); }
                if (paramList != null) { paramList.Copyright_LorriVik_g4021(ref arguments[i], genericArguments, true, false); }
                arg += arguments[i];
            }
            return arg;
        }

        /// <summary>
        /// Rewrites one accepted hit in six ordered steps: add the container qualifier, rewrite the
        /// arguments, rewrite the declaration, handle this/base, add invoke, then replace the name
        /// and add a prefix. It returns false only when the argument list cannot be found or
        /// converted, and true in every other case. Every insertion moves memberIndex and endIndex
        /// so that later steps still point at the member.
        /// </summary>
        public bool Copyright_LorriVik_g4045(ref string code, string memberName, ref string qualifier, string genericArguments, StringBuilder output, List<string> lines, ref int position, ref int declarationIndex, ref int memberIndex, ref int endIndex, bool addInvoke, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (qualifier.Length == 0 && context != null && context.Copyright_LorriVik_g3987 && Copyright_LorriVik_g565 && Copyright_LorriVik_g164.Length > 0)
            {
                qualifier = Copyright_LorriVik_g164;
                string extensionString = Copyright_LorriVik_g164 + ".";
                code = code.Insert(memberIndex, extensionString);
                memberIndex += extensionString.Length;
                endIndex += extensionString.Length;
            }

            if (Copyright_LorriVik_g173 != null)
            {
                // Arguments are rewritten only when a parameter list exists and the member still
                // sits at memberIndex.
                if (memberIndex < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, memberName, false, true, true))
                {
                    int parametersAndArgsStart = Copyright_LorriVik_g3091.Copyright_LorriVik_g3128(code, memberIndex, memberName, out string name);
                    if (parametersAndArgsStart == -1) { return false; }
                    int parametersAndArgsEnd = Copyright_LorriVik_g512.Copyright_LorriVik_g520(code, parametersAndArgsStart);
                    if (parametersAndArgsEnd == -1) { return false; }
                    string originalArguments = Copyright_LorriVik_g512.Copyright_LorriVik_g517(code, parametersAndArgsStart, parametersAndArgsEnd);

                    if (originalArguments.Length > 0)
                    {
                        int originalArgumentsLength = originalArguments.Length;
                        int codeLengthBefore = code.Length;
                        string arguments = ConvertArguments(ref code, originalArguments, output, lines, ref position, qualifier, genericArguments, out bool foundOut, out bool foundRef, out bool memberError, Copyright_LorriVik_g170.Copyright_LorriVik_g174, context);
                        // An empty converted list from a non-empty original counts as failure, as
                        // does a reported member error; in both cases the call is left as it was.
                        if (arguments.Length == 0) { return false; }
                        if (memberError) { return false; }
                        // When an out or ref argument was rewritten, the code string may have had
                        // text inserted before the call. The member and its argument list are then
                        // searched for again from the old index moved by the inserted length, so the
                        // indexes used for the splice below still point at the right characters.
                        if (foundOut || foundRef)
                        {
                            memberIndex = Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, memberName, memberIndex + (code.Length - codeLengthBefore), false, true);
                            if (memberIndex == -1) { return false; }
                            parametersAndArgsStart = Copyright_LorriVik_g3091.Copyright_LorriVik_g3128(code, memberIndex, memberName, out name);
                            endIndex = Copyright_LorriVik_g512.Copyright_LorriVik_g520(code, parametersAndArgsStart) + 1;
                        }

                        // Replaces the original argument text just after the opening character.
                        // endIndex moves by the change in length; for example, "a,b" (3
                        // characters) becoming "a, b" (4 characters) adds 1.
                        code = Copyright_LorriVik_g1281.Copyright_LorriVik_g1283(code, parametersAndArgsStart + 1, originalArgumentsLength, arguments);
                        endIndex += arguments.Length - originalArgumentsLength;
                    }
                }
            }

            if (Copyright_LorriVik_g4036 != null)
            {
                if (Copyright_LorriVik_g169 || (Copyright_LorriVik_g564 && Copyright_LorriVik_g4033))
                {
                    if (memberIndex < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, memberName, false, true, true))
                    {
                        if (Copyright_LorriVik_g169 && genericArguments.Length == 0 && Copyright_LorriVik_g171 > 0) { genericArguments = Copyright_LorriVik_g2607.Copyright_LorriVik_g2610(code, memberIndex, endIndex, Copyright_LorriVik_g173); }
                        string type = Copyright_LorriVik_g4036.Copyright_LorriVik_g493;
                        string typeFullName = Copyright_LorriVik_g4036.Copyright_LorriVik_g1133;
                        string typeForCheck = Copyright_LorriVik_g4036.Copyright_LorriVik_g494;
                        Copyright_LorriVik_g4069 dataTypes;
                        if (Copyright_LorriVik_g2607.Copyright_LorriVik_g2611(genericArguments, Copyright_LorriVik_g4036.Copyright_LorriVik_g1216, qualifier, ref type, ref typeFullName, ref typeForCheck, false)) { dataTypes = new Copyright_LorriVik_g4069(type, typeFullName, typeForCheck, new Copyright_LorriVik_g1184(), false); }
                        else { dataTypes = Copyright_LorriVik_g4036; }

                        int startDecl = declarationIndex;
                        Copyright_LorriVik_g4069.Copyright_LorriVik_g4099(dataTypes, ref code, Copyright_LorriVik_g169, ref declarationIndex, ref endIndex, genericArguments, lines, ref position, context);
                        // memberIndex moves by the same amount the declaration index moved, which
                        // keeps it on the member when text is inserted ahead of it.
                        memberIndex += declarationIndex - startDecl;

                        // When the declaration rewrite leaves something other than the member at
                        // memberIndex, the later steps are skipped and the hit still counts as
                        // handled.
                        if (memberIndex < code.Length && !Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, memberName, false, true, true)) { return true; }
                    }
                }
            }

            if (Copyright_LorriVik_g564 && !skipConversion && Copyright_LorriVik_g4036 != null)
            {
                if (Copyright_LorriVik_g4034) { Copyright_LorriVik_g3867.Copyright_LorriVik_g3898(ref code, memberName, ref declarationIndex, ref memberIndex, ref endIndex, qualifier, Copyright_LorriVik_g4036.Copyright_LorriVik_g4089, Copyright_LorriVik_g4036.Copyright_LorriVik_g4090, lines, ref position, output, context); }
                if (!Copyright_LorriVik_g4036.Copyright_LorriVik_g4085)
                {
                    if (!Copyright_LorriVik_g4036.Copyright_LorriVik_g3462 || Copyright_LorriVik_g1879.Copyright_LorriVik_g1886(code, memberName, memberIndex))
                    {
                        string thisString;
                        if (Copyright_LorriVik_g4033) { thisString = Copyright_LorriVik_g431.Copyright_LorriVik_g450(memberName); }
                        else { thisString = ""; }

                        string baseString;
                        if (Copyright_LorriVik_g4034) { baseString = Copyright_LorriVik_g431.Copyright_LorriVik_g453(memberName); }
                        else { baseString = ""; }

                        Copyright_LorriVik_g2846.Copyright_LorriVik_g2853(ref code, memberName, baseString, thisString, memberIndex);
                        // After that edit, an unqualified member that now begins with the this or
                        // base text gets a literal "this." in front and the qualifier "this". For
                        // example, memberIndex and endIndex both grow by 5.
                        if (!Copyright_LorriVik_g565 && qualifier.Length == 0)
                        {
                            if ((Copyright_LorriVik_g4033 && memberIndex < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, thisString, false, true, true)) || (Copyright_LorriVik_g4034 && memberIndex < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, baseString, false, true, true)))
                            {
                                qualifier = "this";
                                string thisString2 = "this.";
                                code = code.Insert(memberIndex, thisString2);
                                memberIndex += thisString2.Length;
                                endIndex += thisString2.Length;
                            }
                        }
                    }
                }
            }

            if (addInvoke)
            {
                if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1289(memberName, ".Invoke"))
                { int invokeIndex = Copyright_LorriVik_g1281.Copyright_LorriVik_g1292(code, ".Invoke", memberIndex); code = Copyright_LorriVik_g1281.Copyright_LorriVik_g1283(code, invokeIndex, ".Invoke".Length, ".invoke"); }
                else { code = code.Insert(memberIndex + memberName.Length, ".invoke"); }
            }

            if (!Copyright_LorriVik_g563 && !Copyright_LorriVik_g564 && memberIndex < code.Length && Copyright_LorriVik_g3372.Copyright_LorriVik_g3402(code, memberIndex, memberName, false, true, true))
            {
                string thisString = "";
                if (Copyright_LorriVik_g4038.Length > 0)
                {
                    if (qualifier.Length == 0 && !Copyright_LorriVik_g565 && !addInvoke) { thisString = Copyright_LorriVik_g650.Copyright_LorriVik_g698; }
                    code = Copyright_LorriVik_g1281.Copyright_LorriVik_g1283(code, memberIndex, memberName.Length, Copyright_LorriVik_g4038);
                }
                else if (qualifier.Length == 0 && !Copyright_LorriVik_g565 && !addInvoke) { thisString = Copyright_LorriVik_g650.Copyright_LorriVik_g698; }

                if (thisString.Length > 0)
                {
                    // The prefix and a dot go in at memberIndex, and memberIndex moves past them
                    // so that it points at the name again.
                    code = code.Insert(memberIndex, thisString + ".");
                    memberIndex += (thisString + ".").Length;
                }
            }

            return true;
        }

        public bool Copyright_LorriVik_g4046(ref string code, ref int memberIndex, StringBuilder output, string currentType, List<string> lines, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (!Copyright_LorriVik_g563 && !skipConversion && Copyright_LorriVik_g1193.Length > 0)
            {
                if (Copyright_LorriVik_g2759.Copyright_LorriVik_g2767(code, Copyright_LorriVik_g1114, memberIndex, Copyright_LorriVik_g170, out var qualifier, out var declarationIndex, out var endIndex, out var genericArguments) && Copyright_LorriVik_g2759.Copyright_LorriVik_g2771(code, Copyright_LorriVik_g1114, memberIndex, Scope.Global, Copyright_LorriVik_g565, Copyright_LorriVik_g164, Copyright_LorriVik_g165, Copyright_LorriVik_g1259, qualifier, currentType, Copyright_LorriVik_g170, allowPartial, Copyright_LorriVik_g546.UserCode, Copyright_LorriVik_g173, Copyright_LorriVik_g177, Copyright_LorriVik_g1265, false, false))
                {
                    if (Copyright_LorriVik_g4045(ref code, Copyright_LorriVik_g1114, ref qualifier, genericArguments, output, lines, ref position, ref declarationIndex, ref memberIndex, ref endIndex, false, context))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Copyright_LorriVik_g4047(ref string code, StringBuilder output, string currentType, bool skipKeywordMember, List<string> lines, int lineIndex, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, Copyright_LorriVik_g1114, 0, false, true) > -1) { Copyright_LorriVik_g4043(ref code, Copyright_LorriVik_g1114, Scope.ClassLevel, currentType, skipKeywordMember, allowPartial, output, lines, lineIndex, ref position, false, context); }
        }

        public void Copyright_LorriVik_g4048(ref string code, StringBuilder output, string currentType, string globalType, bool skipKeywordMember, List<string> lines, int lineIndex, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (Copyright_LorriVik_g563) { return; }
            if (Copyright_LorriVik_g565)
            {
                if (Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, Copyright_LorriVik_g1114, 0, false, true) > -1) { Copyright_LorriVik_g4043(ref code, Copyright_LorriVik_g1114, Scope.ClassLevel, currentType, skipKeywordMember, allowPartial, output, lines, lineIndex, ref position, false, context); return; }
            }
            else if (Copyright_LorriVik_g1257 || Copyright_LorriVik_g1258)
            {
                if (Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, Copyright_LorriVik_g1114, 0, false, true) > -1) { Copyright_LorriVik_g4043(ref code, Copyright_LorriVik_g1114, Scope.Global, globalType, skipKeywordMember, allowPartial, output, lines, lineIndex, ref position, false, context); }
            }
        }

        public bool Copyright_LorriVik_g4049(ref string code, int memberIndex, StringBuilder output, string currentType, List<string> lines, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (Copyright_LorriVik_g2759.Copyright_LorriVik_g2767(code, Copyright_LorriVik_g650.Copyright_LorriVik_g698, memberIndex, Copyright_LorriVik_g170, out var qualifier, out var declarationIndex, out var endIndex, out var genericArguments) && Copyright_LorriVik_g2759.Copyright_LorriVik_g2771(code, Copyright_LorriVik_g650.Copyright_LorriVik_g698, memberIndex, Scope.ClassLevel, Copyright_LorriVik_g565, Copyright_LorriVik_g164, Copyright_LorriVik_g165, Copyright_LorriVik_g1259, qualifier, currentType, Copyright_LorriVik_g170, allowPartial, Copyright_LorriVik_g546.UserCode, Copyright_LorriVik_g173, Copyright_LorriVik_g177, Copyright_LorriVik_g1265, false, false) && Copyright_LorriVik_g4045(ref code, Copyright_LorriVik_g650.Copyright_LorriVik_g698, ref qualifier, genericArguments, output, lines, ref position, ref declarationIndex, ref memberIndex, ref endIndex, false, context))
            {
                return true;
            }
            return false;
        }

        public bool Copyright_LorriVik_g4050(ref string code, ref int memberIndex, StringBuilder output, string className, string currentType, List<string> lines, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (Copyright_LorriVik_g164 == className && Copyright_LorriVik_g2759.Copyright_LorriVik_g2767(code, Copyright_LorriVik_g650.Copyright_LorriVik_g653, memberIndex, Copyright_LorriVik_g170, out var qualifier, out var declarationIndex, out var endIndex, out var genericArguments) && Copyright_LorriVik_g2759.Copyright_LorriVik_g2771(code, Copyright_LorriVik_g650.Copyright_LorriVik_g653, memberIndex, Scope.ClassLevel, Copyright_LorriVik_g565, Copyright_LorriVik_g164, Copyright_LorriVik_g165, Copyright_LorriVik_g1259, qualifier, currentType, Copyright_LorriVik_g170, allowPartial, Copyright_LorriVik_g546.UserCode, Copyright_LorriVik_g173, Copyright_LorriVik_g177, Copyright_LorriVik_g1265, false, false) && Copyright_LorriVik_g4045(ref code, Copyright_LorriVik_g650.Copyright_LorriVik_g653, ref qualifier, genericArguments, output, lines, ref position, ref declarationIndex, ref memberIndex, ref endIndex, false, context))
            {
                return true;
            }
            return false;
        }

        public bool Copyright_LorriVik_g4051(ref string code, string memberName, int startIndex, StringBuilder output, string currentType, List<string> lines, ref int position, bool allowPartial, Copyright_LorriVik_g3966.Copyright_LorriVik_g3968 context)
        {
            if (Copyright_LorriVik_g563 && Copyright_LorriVik_g1193.Length > 0)
            {
                int nextIndex = Copyright_LorriVik_g3372.Copyright_LorriVik_g3425(code, memberName, startIndex, false, true);
                if (Copyright_LorriVik_g2759.Copyright_LorriVik_g2767(code, memberName, nextIndex, Copyright_LorriVik_g170, out var qualifier, out var declarationIndex, out var endIndex, out var genericArguments) && Copyright_LorriVik_g2759.Copyright_LorriVik_g2771(code, memberName, nextIndex, Scope.ClassLevel, Copyright_LorriVik_g565, Copyright_LorriVik_g164, Copyright_LorriVik_g165, Copyright_LorriVik_g1259, qualifier, currentType, Copyright_LorriVik_g170, allowPartial, Copyright_LorriVik_g546.UserCode, Copyright_LorriVik_g173, Copyright_LorriVik_g177, Copyright_LorriVik_g1265, false, false) && Copyright_LorriVik_g4045(ref code, memberName, ref qualifier, genericArguments, output, lines, ref position, ref declarationIndex, ref nextIndex, ref endIndex, false, context))
                {
                    return true;
                }
            }
            return false;
        }

        public void Copyright_LorriVik_g4052()
        {
            if (Copyright_LorriVik_g173 == null || Copyright_LorriVik_g173.Count == 0) { return; }

            List<Copyright_LorriVik_g3964> parameters = new List<Copyright_LorriVik_g3964>();
            for (int i = 0; i < Copyright_LorriVik_g173.Count; ++i)
            {
                Copyright_LorriVik_g3964 p = Copyright_LorriVik_g173[i].Copyright_LorriVik_g400;
                parameters.Add(p);
                p.Copyright_LorriVik_g1224();
            }
            Copyright_LorriVik_g173 = parameters;
        }

        public void Copyright_LorriVik_g4053()
        {
            if (Copyright_LorriVik_g4036.Copyright_LorriVik_g1216.Copyright_LorriVik_g1115 > -1)
            {
                string type_pytype = Copyright_LorriVik_g4000.Copyright_LorriVik_g3835.Copyright_LorriVik_g1248(Copyright_LorriVik_g4036.Copyright_LorriVik_g1216.Copyright_LorriVik_g1115);
                if (type_pytype.Length > 0)
                {
                    Copyright_LorriVik_g3091.Copyright_LorriVik_g3130(type_pytype, out string declarationType, out string declarationTypeFullName, out string declarationTypeForCheck);
                    Copyright_LorriVik_g4036 = new Copyright_LorriVik_g4069(declarationType, declarationTypeFullName, declarationTypeForCheck, new Copyright_LorriVik_g1184(), false);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Type record that adds a lazily created list of operator entries and a counter to its base
    /// class.
    /// </summary>
    internal sealed class Copyright_LorriVik_g4054 : Copyright_LorriVik_g1272
    {
        /// <summary>
        /// Null until the first operator that converts is added, so readers can receive null even
        /// for an applicable type.
        /// </summary>
        private List<Copyright_LorriVik_g1067> operatorOverloads;
        public int Copyright_LorriVik_g4056 { get; private set; }

        public Copyright_LorriVik_g4054(string name, string fullName, Copyright_LorriVik_g549 kind, List<string> modifiers) : base(name, fullName, kind, modifiers)
        { }

        public void Copyright_LorriVik_g4057()
        { ++Copyright_LorriVik_g4056; }

        /// <summary>
        /// Returns the operator list with isApplicable true only for kinds NotSet and
        /// DotNetStructType. Even then the list is null when no operator has been added. Every
        /// other kind gives null with isApplicable false.
        /// </summary>
        public List<Copyright_LorriVik_g1067> Copyright_LorriVik_g4058(out bool isApplicable)
        {
            if (Copyright_LorriVik_g294 == Copyright_LorriVik_g549.NotSet || Copyright_LorriVik_g294 == Copyright_LorriVik_g549.DotNetStructType)
            {
                isApplicable = true;
                return operatorOverloads;
            }
            isApplicable = false;
            return null;
        }

        /// <summary>
        /// Maps operator text to a kind and ignores OpNotConverted. An explicit cast stores the
        /// cast type taken from the text, and any other kind stores the kind itself. Adding the
        /// same operator twice gives two entries.
        /// </summary>
        public void Copyright_LorriVik_g4059(string operatorText)
        {
            Copyright_LorriVik_g1059 operatorKind = Copyright_LorriVik_g1060.Copyright_LorriVik_g1062(operatorText);
            if (operatorKind != Copyright_LorriVik_g1059.OpNotConverted)
            {
                if (operatorOverloads == null) { operatorOverloads = new List<Copyright_LorriVik_g1067>(); }

                if (operatorKind == Copyright_LorriVik_g1059.OpExplicitCast)
                {
                    string castType = Copyright_LorriVik_g1727.Copyright_LorriVik_g1780(operatorText);
                    operatorOverloads.Add(new Copyright_LorriVik_g1067(castType)); return;
                }
                operatorOverloads.Add(new Copyright_LorriVik_g1067(operatorKind));
            }
        }
    }
}
