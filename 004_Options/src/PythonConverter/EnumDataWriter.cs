using System;
using System.Collections.Generic;
using System.Text;

namespace PythonConverter;

/// <summary>
/// Converts a C# enum block line by line into a Python Enum class, tracking the last emitted value
/// so constants without an explicit value can be numbered from it.
/// </summary>
sealed internal class EnumDataWriter
{
    string name = "";
    /// <summary>
    /// "-1" is the seed so that the first constant without a value increments to 0, matching C#
    /// numbering.
    /// </summary>
    string enumValue = "-1";

    public EnumDataWriter()
    {
    }

    public void Reset()
    {
        // In case the user sets the value of an earlier constant, and then only provides names for the
        // succeeding constants, we'll want to reset the value to 0 whenever we start a new enum block.
        name = "";
        enumValue = "-1";
    }

    public void StartEnum(ref string line, SnippetConversion.SnippetDataWriter data)
    { enumValue = "-1";
        name = TypeDeclaration.GetTypeName(line);
        DeclarationParser.RemoveModifiers(ref line, ConversionEngine.PreConvert.TypeModifiers);
        // Anything after ':' is the underlying type (for example ": byte"), which Python's Enum
        // base has no place for, so it is cut off.
        int i = line.IndexOf(':');
        if (i > -1)
        { // remove inheritance
            line = line.Substring(0, i);
        }

        DeclarationParser.ReplaceClassNameWithBuiltInKeyword(ref line);
        DeclarationParser.ReplaceBuiltInConstants(ref line);
        line = Util.GetWhiteSpace(line) + "class " + name + "(Enum):";
        // The pushed block records the indentation of the class line so that later lines can tell
        // when the enum body ends.
        data.Blocks.Push(new BlockData(ConversionState.EnumBlock, Util.GetWhiteSpace(line)));
    }

    /// <summary>
    /// Leaves the line alone and sets isEnumConstant to false for blank lines and lone braces, so
    /// the caller can handle those itself.
    /// </summary>
    public void LocalConstant(ref string line, StringBuilder builder, List<string> lines, int i, ref string comment, out bool isEnumConstant)
    {
        isEnumConstant = false;
        if (line.Trim().Length > 0 && line.Trim() != "{" && line.Trim() != "}")
        {
            // It's a constant line.
            // handle enum constant
            string whiteSpace = Util.GetWhiteSpace(line);

            // if value was not set, then set an incrementing value.
            bool containsEquals = line.IndexOf('=') > -1;
            // A trailing comma with no '=' here means the list continues, so the following lines
            // are scanned up to the closing brace for any explicit value.
            if (!containsEquals && StringFunctions.EndsWith(line, ','))
            { // then more constants follow on the next lines.
                int k = i + 1;
                while (k < lines.Count)
                {
                    string s = lines[k];
                    // if we find a closing brace before we find a line with an equals sign ("="), then handle each constant definition and its corresponding value individually.
                    if (s.TrimStart().IndexOf('}') > -1)
                    {
                        break;
                    }
                    if (s.IndexOf('=') > -1)
                    {
                        containsEquals = true;
                        break;
                    }
                    k++;
                }
            }
            FillBlankLines.FillBlankLine(ref line, out bool gotComment);
            DoOperations.PerformPreCodeConvertOperations(ref line);
            // One line may declare several constants, for example "A, B = 3, C", so each
            // comma-separated piece gets its own Python line.
            foreach (string item in Util.Split(line, ',', false))
            {
                string consts = item.Trim();
                if (consts.Length == 0)
                {
                    continue;
                }

                if (StringFunctions.StartsWith(consts, '['))
                {
                    // an attribute [A(B=C)] has exactly the same syntax as a named parameter value B=C. We'll skip it.
                    DeclarationParser.GetStartAttributeBlock(ref consts, out _);
                }
                // get the name of the constant before adding the equals.
                string constName = ReplaceWithPythonKeywords.ReplaceLocalVariableNameWithKeyword(consts, 0);
                if (Options.Python.UppercaseEnumConstants)
                {
                    constName = constName.ToUpper();
                }
                int equalsIndex = consts.IndexOf('=');
                string constant;
                if (equalsIndex > -1)
                {
                    // Everything after '=' is kept verbatim as the value, so an expression such as
                    // "1 << 2" is carried through and also becomes the base for later increments.
                    enumValue = consts.Substring(equalsIndex + 1).TrimStart();
                    constant = constName + " = " + enumValue;
                }
                else if (containsEquals)
                {
                    // if current line has no equals, but one of the other lines has an equals sign - for example combined constant declarations:
                    //  `A = 27, B, C = 55, D = 100` -> the way to handle is to number it from the previous value.
                    enumValue = Increment.IncrementValue(enumValue);
                    constant = constName + " = " + enumValue;
                }
                else if (enumValue.Length > 0)
                {
                    // if values are omitted: want them to automatically increment based on value of previous symbol (common convention is to define successive values)
                    string value = Increment.IncrementValue(enumValue);
                    constant = constName + " = " + value;
                    enumValue = value;
                }
                else
                {
                    constant = constName;
                }

                // Each constant starts with CRLF rather than ending with one, so the first
                // constant follows the class line directly.
                builder.Append("\r\n" + whiteSpace + constant);
            }

            // The trailing comment is attached only after the last constant of the line and is
            // then cleared so it is not written twice.
            if (comment.Length > 0)
            {
                builder.Append(" " + Comment.CommentOperator + comment);
                comment = "";
            }

            isEnumConstant = true;
        }
    }
}
