/*
 * Converts an enum declaration one line at a time. BeginEnum reads the header. ConvertEnumLine
 * rewrites each body line into constants written as Name or Name(value). FinishEnum passes the
 * gathered state to a helper and then clears it. The four fields carry that state between the
 * calls, so for each enum the calls must run in this order: BeginEnum, then ConvertEnumLine for
 * each body line, then FinishEnum. Through lastValue and hasValues, a constant with no initializer
 * takes a value derived from the one before it, even when that one sat on an earlier line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class EnumConverter
{
    /// <summary>
    /// Header state set by BeginEnum and read by ConvertEnumLine and FinishEnum. FinishEnum resets
    /// all four fields to empty or false.
    /// </summary>
    private string enumName = "";
    private string underlyingType = "";
    /// <summary>
    /// Text of the most recent value written. It is empty until the first valued constant, and it
    /// is the source for the next constant that has no value.
    /// </summary>
    private string lastValue = "";
    /// <summary>
    /// Becomes true once any constant in the current enum has been given an explicit or implied
    /// value.
    /// </summary>
    private bool hasValues;

    public void FinishEnum(string line, StringBuilder output)
    {
        _g2430._g2448(output, line, enumName, underlyingType, hasValues, false);
        // The resets come after the helper call so a later enum starts from empty state.
        enumName = "";
        hasValues = false;
        lastValue = "";
        underlyingType = "";
    }

    public void BeginEnum(ref string line, Copyright_LorriVik_g3966._g3967 context, ref string originComment, Stack<string> originFiles)
    {
        // Value tracking is also cleared here, so a header that arrives without a preceding
        // FinishEnum does not inherit earlier values.
        hasValues = false;
        lastValue = "";
        if (Copyright_LorriVik_g3076._g3100(line, 0, "export ", true, true, true))
        {
            line = Copyright_LorriVik_g3076._g3119(line, "export ", "", false, true);
        }

        if (_g4014._g4015.Copyright_LorriVik_g2861 == Copyright_LorriVik_g1529.Copyright_LorriVik_g3148)
        {
            if (!_g2430._g2473(line))
            {
                line = Copyright_LorriVik_g3076._g3094(line) + Copyright_LorriVik_g1096._g1134 + " " + line.Trim();
            }
        }
        else
        {
            Copyright_LorriVik_g486._g499(ref line, context._g3980, _g4014._g4015.Copyright_LorriVik_g4026, false);
        }

        line = Copyright_LorriVik_g3076._g3118(line, Copyright_LorriVik_g1096._g1110 + " " + Copyright_LorriVik_g1096._g1103, Copyright_LorriVik_g1096._g1110, false, false, true);
        line = Copyright_LorriVik_g3076._g3118(line, Copyright_LorriVik_g1096._g1110 + " " + Copyright_LorriVik_g1096.Copyright_LorriVik_g1141, Copyright_LorriVik_g1096._g1110, false, false, true);

        // Finds the first lone ':' and skips any '::' pairs. For "enum Color : byte",
        // underlyingType becomes "byte" and line becomes "enum Color". For "enum ns::Color", the
        // search passes the pair, finds no further ':', and nothing is split.
        if (line.IndexOf(':') > -1)
        {
            int i = line.IndexOf(':');
            while (i > -1 && i + 1 < line.Length && line[i + 1] == ':')
                i = line.IndexOf(':', i + 2);
            if (i > 0 && line[i - 1] != ':') //don't interpret the :: in the namespace
            {
                underlyingType = line.Substring(i + 1).Trim();
                line = line.Substring(0, i).TrimEnd();
            }
        }

        enumName = _g620.Copyright_LorriVik_g646(line);

        // A header with no name gets a placeholder, which is reported and inserted into the line
        // after the keyword token.
        if (enumName.Length == 0)
        {
            enumName = "AnonymousEnum";
            Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g981(ref enumName);
            Copyright_LorriVik_g2656._g2679(_g374.EnumsMustBeNamed);
            line = Copyright_LorriVik_g3076._g3118(line, Copyright_LorriVik_g1096._g1110, Copyright_LorriVik_g1096._g1110 + " " + enumName, false, false, true);
        }

        // Records this enum's block and its name on the context stack.
        context._g3969.Push(new _g3844(_g3843.EnumBlock, enumName));

        // originComment is set only when the option is on and an origin file is on the stack. It
        // names the file at the top of the stack.
        if (Options._g850._g867 && originFiles.Count > 0)
        {
            originComment = "Type originates from: " + originFiles.Peek();
        }

        string enumNameToLower;
        if (_g2369._g2410(enumName, out enumNameToLower))
        {
            line = Copyright_LorriVik_g3076._g3119(line, enumName, enumNameToLower, false, true);
        }
    }


    public void ConvertEnumLine(string line, Copyright_LorriVik_g3966._g3967 context, List<string> lines, int lineIndex, StringBuilder output, string pendingComment, ref string trailingComment, out bool handled)
    {
        handled = false;

        // Blank lines and lines holding only "{" or "};" are left alone, and handled stays false
        // for them.
        if (line.Trim().Length > 0 && line.Trim() != "{" && line.Trim() != "};")
        {
            string indent = Copyright_LorriVik_g3076._g3094(line);
            bool enumHasValues = line.IndexOf('=') > -1;

            // When this line has no '=', later lines are scanned up to the first one containing
            // '}' to find any explicit value. For example, "A," followed by "B = 5" makes
            // enumHasValues true, so A is written as A(0).
            if (!enumHasValues && _g3044._g3047(line, ','))
            {
                for (int j = lineIndex + 1; j < lines.Count; j++)
                {
                    if (lines[j].TrimStart().IndexOf('}') > -1)
                    {
                        break;
                    }
                    else
                    {
                        if (lines[j].IndexOf('=') > -1)
                        {
                            enumHasValues = true;
                            break;
                        }
                    }
                }
            }

            if (pendingComment.Length > 0)
            {
                Copyright_LorriVik_g2656._g2679(_g374._g170);
                Copyright_LorriVik_g2656._g2672(output);
            }

            int lastNonEmptyLine = _g3245._g3300(lines, lineIndex + 1, true);

            bool lastConstant;
            // If the next non-empty line starts with '}', this line holds the final constants, and
            // a ';' is appended after them.
            if (Copyright_LorriVik_g3076._g3100(lines[lastNonEmptyLine], 0, '}', true))
            {
                lastConstant = true;
            }
            else
            {
                lastConstant = false;
            }

            string[] constants = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(line, ',', false);
            for (int j = 0; j < constants.Length; j++)
            {
                string constant = constants[j].Trim();
                if (constant.Length == 0)
                    continue;

                if (_g3044.Copyright_LorriVik_g3046(constant, '['))
                {
                    string attribute;
                    Copyright_LorriVik_g3856._g3868(ref constant, out attribute);
                }

                int indexOfEqual = constant.IndexOf('=');
                if (indexOfEqual > -1)
                {
                    Copyright_LorriVik_g3856._g3865(ref constant);

                    // The value is the text after '='. If conversion changes it, the constant is
                    // rebuilt as "Name = Value", and '=' is located again because the rebuilt text
                    // can move it.
                    string value = constant.Substring(indexOfEqual + 1);
                    string valueToConvert = value;
                    _g388.Copyright_LorriVik_g396(ref valueToConvert, false, context._g3984, enumName);
                    if (valueToConvert != value)
                    {
                        constant = constant.Substring(0, indexOfEqual).TrimEnd() + " = " + valueToConvert.TrimStart();
                    }

                    indexOfEqual = constant.IndexOf('=');
                }

                if (pendingComment.Length > 0)
                {
                    output.Append("\r\n" + indent + _g138.Copyright_LorriVik_g141 + pendingComment);
                }

                string declaration;
                // An explicit value such as "A = 4" becomes "A(4)", and lastValue becomes "4".
                if (indexOfEqual > -1)
                {
                    lastValue = constant.Substring(indexOfEqual + 1).TrimStart();
                    declaration = constant.Substring(0, indexOfEqual).TrimEnd() + "(" + lastValue + ")";
                    hasValues = true;
                }
                else
                {
                    if (enumHasValues && !hasValues) //first value has none
                    {
                        lastValue = "0";
                        declaration = constant + "(0)";
                        hasValues = true;
                    }
                    else if (lastValue.Length > 0)
                    {
                        // A constant with no initializer that follows a valued one gets a value
                        // computed by a helper from lastValue. That result becomes the new
                        // lastValue, so the chain continues to the next constant.
                        string toIntString = Copyright_LorriVik_g2736._g2774(lastValue);
                        declaration = constant + "(" + toIntString + ")";
                        lastValue = toIntString;
                    }
                    else
                    {
                        // If no value has been seen and none is expected, the bare name is
                        // written.
                        declaration = constant;
                    }
                }

                // Only the name part of the declaration is checked and, if needed, replaced by its
                // lowered form.
                string nameOnly = Copyright_LorriVik_g2356._g2365(declaration, 0);
                string nameToLower;
                if (_g2369.Copyright_LorriVik_g2421(nameOnly, out nameToLower))
                {
                    declaration = Copyright_LorriVik_g3076._g3119(declaration, nameOnly, nameToLower, false, true);
                }


                if (_g2369._g2404 != _g2368.None)
                {
                    int x = -1;
                    Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g4151(ref declaration, "", null, ref x, false, false);

                    Copyright_LorriVik_g4136._g4015._g4150(ref declaration, enumName);
                }

                // Every constant except the last piece of the split line is followed by a comma.
                if (j < constants.Length - 1)
                {
                    output.Append("\r\n" + indent + declaration + ",");
                }
                else
                {
                    output.Append("\r\n" + indent + declaration);
                }
            }

            if (lastConstant)
            {
                output.Append(";");
            }

            // The trailing comment goes after the line's last constant. It is then cleared through
            // the ref parameter.
            if (trailingComment.Length > 0)
            {
                output.Append(" " + _g138.Copyright_LorriVik_g141 + trailingComment);
                trailingComment = "";
            }

            handled = true;
        }
    }
}
