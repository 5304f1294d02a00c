using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Converts one C# enum declaration and its member lines into a Python Enum subclass; state carries
/// from one member line to the next within one enum.
/// </summary>
internal sealed class EnumDeclConverter {
private string _EnumName = "";
/// <summary>
/// "-1" is the seed for the implicit-value chain, so an enum with no explicit values still gets
/// numbered members.
/// </summary>
private string _LastValue = "-1";
public EnumDeclConverter() {
}
private static string NextValue(string cValue) {
  if (long.TryParse(cValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out long lValue)) {
    return (lValue + 1).ToString(CultureInfo.InvariantCulture);
  }
  return "(" + cValue + ") + 1";
}
public void Initialize() {
  _EnumName = "";
  _LastValue = "-1";
}
public void Initialize(ref string InputLine, BlockTracker.Context Context) {
  _EnumName = DeclarationParser.GetDeclaredName(InputLine);
  _LastValue = "-1";
  ClassExtractor.RemoveInheritance(ref InputLine, TalriVioContainer.CurrentFile);
  // Anything after a ':' is the C# underlying type, which has no place in the Python class header.
  int iPos = InputLine.IndexOf(':');
  if (iPos > -1) {
    InputLine = InputLine.Substring(0, iPos);
  }
  ClassExtractor.RemoveModifiers(ref InputLine);
  ClassExtractor.RemoveTypeParameters(ref InputLine);
  InputLine = GeneralFunctions.GetLeadingWhitespace(InputLine) + "class " + _EnumName + "(Enum):";
  // The block is pushed with the indentation of the rewritten header, so later member lines are
  // measured against the Python indent.
  Context.BlockStack.Push(new BlockInfo(BlockType.EnumBlock, GeneralFunctions.GetLeadingWhitespace(InputLine)));
  if (AllClassNames.ConvertClassName(_EnumName, out string TName)) {
    InputLine = GeneralFunctions.Replace(InputLine, _EnumName, TName, false, true);
  }
}
public void ProcessMemberLine(ref string InputLine, StringBuilder TrDestVersion, List<string> InputLines, int i, ref string PostponedConvert, out bool OutputLineReady) {
  OutputLineReady = false;
  if (InputLine.Trim().Length > 0 && InputLine.Trim() != "{" && InputLine.Trim() != "}") {
    string cIndent = GeneralFunctions.GetLeadingWhitespace(InputLine);
    //get whether any values were specified:
    bool boValuesSpecified = InputLine.IndexOf('=') > -1;
    if ((boValuesSpecified == false) && StringFunctions.ContainedIn(InputLine, ',')) {
      //So this is our way of trying to see ahead whether any values were specified:
      //If one was not specified on the current line, we'll look ahead, until we see a '}', to see whether a value was specified later...
      for (int j = i + 1; j < InputLines.Count; j++) {
        // The look-ahead stops at the closing brace, so an '=' in code after the enum never
        // counts.
        if (InputLines[j].TrimStart().IndexOf('}') > -1) {
          break;
        }
        if (InputLines[j].IndexOf('=') > -1) {
          boValuesSpecified = true;
          break;
        }
      }
    }
    Conversions.RemoveDataMemberAttribute(ref InputLine, out bool _);
    CommentedOutCodeBlocks.RemoveInlineBlocks(ref InputLine);
    // Several members can share one line; each becomes its own Python line at the indentation of
    // the source line.
    foreach (string cElement in GeneralFunctions.Split(InputLine, ',', false)) {
      string cItem = cElement.Trim();
      if (cItem.Length == 0) {
        continue;
      }
      //get rid of attribute, if found:
      if (StringFunctions.ContainedInCode(cItem, '[')) {
        ClassExtractor.HandleAttribute(ref cItem, out string _);
      }
      string cName = Parser.GetNth(cItem, 0);
      if (AllClassNames.ConvertMemberName(cName, out string TName)) {
        cName = TName;
      }
      string cLine;
      int iEqualsPos = cItem.IndexOf('=');
      if (iEqualsPos > -1) {
        // The text after '=' is kept verbatim as the new base for following members without a
        // value.
        _LastValue = cItem.Substring(iEqualsPos + 1).TrimStart();
        cLine = cName + " = " + _LastValue;
      }
      else if (boValuesSpecified) {
        // Once any member has an explicit value, a member without one is written as the previous
        // value plus one.
        _LastValue = NextValue(_LastValue);
        cLine = cName + " = " + _LastValue;
      }
      else if (_LastValue.Length > 0) {
        // The previous value is handed to ParseLiteral, incremented, and the result becomes the
        // next base, so each implicit member feeds the next.
        string cParsedLiteral = NextValue(ExpressionParser.ParseLiteral(_LastValue));
        cLine = cName + " = " + cParsedLiteral;
        _LastValue = cParsedLiteral;
      }
      else {
        cLine = cName;
      }

      if (AllClassNames.CaseConversion != CaseConversionMode.None) {
        int iDummy = -1;
        PythonLineConverter.Current.ConvertExpression(ref cLine, false, "", null, null, ref iDummy, false, null);
        PythonLineConverter.Current.ApplyNamingConvention(ref cLine, _EnumName);
      }
      // Output is appended rather than returned; OutputLineReady tells the caller the line is
      // already written.
      TrDestVersion.Append("\r\n" + cIndent + cLine);
    }

    // A pending trailing comment is attached once, after all members from this source line.
    if (PostponedConvert.Length > 0) {
      TrDestVersion.Append(" " + LanguageConstants.CommentMarker + PostponedConvert);
      PostponedConvert = "";
    }

    OutputLineReady = true;
  }
}
}
