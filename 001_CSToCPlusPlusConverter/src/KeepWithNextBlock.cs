/*
 * Collects one type declaration, possibly spread over several partial declarations, and writes it
 * out as a single block. The constructor copies the caller's lists and namespace stack, and each
 * Update merges another declaration into them: it keeps the longer header, the first suffix and
 * comment, new using and import lines, new interfaces, and appends the body lines. Complete then
 * writes the usings, the opening namespace lines, the imports, the header, the base list, the
 * bodies and the closing lines. App.ConvertCppToCSharp selects brace syntax and App.ConvertCToVB
 * selects VB keywords. Complete pops NamespaceStack empty, so a second call would write no
 * namespaces.
 */
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

public sealed class KeepWithNextBlock
{
    private readonly List<string> UsingList;
    private readonly List<string> ImportsList;
    private readonly List<string> InheritsInterfaces;
    private readonly Encoding _outputEncoding;
    /// <summary>
    /// Not used here; Complete hands it back unchanged through its out parameter, as it does with
    /// _outputEncoding.
    /// </summary>
    private readonly string _state;
    private readonly ParserFileType _type;
    /// <summary>
    /// Building a Stack from another Stack enumerates the source top first, so the copy is
    /// reversed. Complete therefore pops the source's bottom entry first.
    /// </summary>
    private readonly Stack<string> NamespaceStack;
    private readonly List<string> KeepWithNext;
    private string _joinedDeclaration;
    private string _declarationSuffix;
    /// <summary>
    /// Set only in C++ to C# mode and null otherwise; every read is guarded by the same mode check.
    /// </summary>
    private string TopComment;
    /// <summary>
    /// Once set, no later Update moves another interface to the front, so at most one front
    /// insertion happens per block.
    /// </summary>
    private bool _inheritsAdded;
    private string _inherits = "";

    // Constructor
    public KeepWithNextBlock(ParserFileType parserFileType, string joinedDeclaration, string declarationSuffix, string topComment, List<string> usingList, List<string> importsList, string inherits, string implementsIfc, List<string> keepWithNext, Stack<string> namespaceStack, string state, Encoding outputEncoding)
    {
        // An empty inherits value keeps the earlier one, which starts as "".
        if (inherits.Length > 0)
            _inherits = inherits;
        _type = parserFileType;
        _joinedDeclaration = joinedDeclaration;
        _declarationSuffix = declarationSuffix;
        if (App.ConvertCppToCSharp)
            TopComment = topComment;
        this.UsingList = new List<string>(usingList);
        this.ImportsList = new List<string>(importsList);
        this.KeepWithNext = new List<string>(keepWithNext);
        this.NamespaceStack = new Stack<string>(namespaceStack);
        _state = state;
        _outputEncoding = outputEncoding;
        this.InheritsInterfaces = new List<string>();
        // "IA, IB" becomes "IA" and "IB" in declaration order.
        if (implementsIfc.Length > 0)
        {
            foreach (string impl in StringHelper.SplitWithTrim(implementsIfc, ',', false))
            {
                this.InheritsInterfaces.Add(impl.Trim());
            }
        }
    }
    public void Update(string newTypeNotTrimmed, string declarationSuffix, string comment, List<string> usingList, List<string> importsList, string inherits, string implementsIfc, List<string> keepWithNext)
    {
        if (inherits.Length > 0)
            _inherits = inherits;
        // In VB mode each header is split into a bracket section, from the first '<' to its
        // matching closer, and the text after it; text before the '<' is dropped. The longer
        // bracket section and the longer trimmed remainder are joined, and a tie keeps the
        // existing part. For example, new "<Serializable> Public Class A" and existing "Partial
        // Class A" give "<Serializable>" plus "Partial Class A", because 15 characters beat 14. If
        // no matching closer is found, both parts of that header stay empty.
        if (App.ConvertCToVB)
        {
            string mods = "";
            string bracesWithinModifiers = "";
            if (StringUtil.ContainsChar(newTypeNotTrimmed, '<'))
            {
                int i = newTypeNotTrimmed.IndexOf('<');
                int k = BracketMatcher.FindClosingBracket(newTypeNotTrimmed, i);
                if (k > -1)
                {
                    mods = newTypeNotTrimmed.Substring(k + 1).TrimStart();
                    bracesWithinModifiers = newTypeNotTrimmed.Substring(i, (1 + k) - i);
                }
            }
            else
            {
                mods = newTypeNotTrimmed;
            }
            string modsWithinBraces = "";
            string bracesAtFront = "";
            if (StringUtil.ContainsChar(_joinedDeclaration, '<'))
            {
                int i = _joinedDeclaration.IndexOf('<');
                int k = BracketMatcher.FindClosingBracket(_joinedDeclaration, i);
                if (k > -1)
                {
                    modsWithinBraces = _joinedDeclaration.Substring(k + 1).TrimStart();
                    bracesAtFront = _joinedDeclaration.Substring(i, (1 + k) - i);
                }
            }
            else
            {
                modsWithinBraces = _joinedDeclaration;
            }
            string newJoinedDeclaration;
            if (bracesWithinModifiers.Length > bracesAtFront.Length)
                newJoinedDeclaration = bracesWithinModifiers;
            else
                newJoinedDeclaration = bracesAtFront;
            if (mods.Trim().Length > modsWithinBraces.Trim().Length)
                newJoinedDeclaration = newJoinedDeclaration + mods;
            else
                newJoinedDeclaration = newJoinedDeclaration + modsWithinBraces;
            _joinedDeclaration = newJoinedDeclaration;
        }
        else if (newTypeNotTrimmed.Trim().Length > _joinedDeclaration.Trim().Length)
            _joinedDeclaration = newTypeNotTrimmed;
        // The first non-empty suffix is kept; later ones are ignored.
        if (_declarationSuffix.Length == 0)
            _declarationSuffix = declarationSuffix;
        if (App.ConvertCppToCSharp && TopComment.Length == 0)
            TopComment = comment;
        // Empty lines and lines starting with ParserKeywords.CS_USING are appended every time; any
        // other line is appended only if it is not already present. The imports loop below follows
        // the same rule.
        var loopTo = usingList.Count - 1;
        for (int i = 0; i <= loopTo; i++)
        {
            string us = usingList[i];
            if (us.Length == 0 || StringHelper.StartsWithAt(us, 0, ParserKeywords.CS_USING, true, true, true) || !this.UsingList.Contains(us))
                this.UsingList.Add(us);
        }
        loopTo = importsList.Count - 1;
        for (int i = 0; i <= loopTo; i++)
        {
            string Imps = importsList[i];
            if (Imps.Length == 0 || StringHelper.StartsWithAt(Imps, 0, ParserKeywords.CS_USING, true, true, true) || !this.ImportsList.Contains(Imps))
                this.ImportsList.Add(Imps);
        }
        if (implementsIfc.Length > 0)
        {
            foreach (string newInterface in StringHelper.SplitWithTrim(implementsIfc, ',', false))
            {
                if (!this.InheritsInterfaces.Contains(newInterface.Trim()))
                {
                    // Front insertion is considered only while none has happened yet and at least
                    // one interface is already listed.
                    if (!_inheritsAdded && InheritsInterfaces.Count > 0)
                    {
                        int prevHeaderColumn;
                        // The header column is computed only from a trailing bracketed part ending
                        // in '>'; otherwise it is 0.
                        if (StringHelper.HasCharAt(newInterface, -1, '>', true))
                        {
                            int i = newInterface.LastIndexOf('>');
                            int k = BracketMatcher.FindOpeningBracket(newInterface, i);
                            if (k > -1)
                                prevHeaderColumn = HeaderColumnCalculator.Calculate(newInterface.Substring(k).TrimEnd());
                            else
                                prevHeaderColumn = 0;
                        }
                        else
                            prevHeaderColumn = 0;
                        // The new interface goes to the front, as given, only when the current
                        // first interface matches the column and the new one does not. Otherwise
                        // it is appended trimmed.
                        if (InterfaceMatcher.MatchesColumn(InheritsInterfaces[0], prevHeaderColumn) && !InterfaceMatcher.MatchesColumn(newInterface, prevHeaderColumn))
                        {
                            InheritsInterfaces.Insert(0, newInterface);
                            _inheritsAdded = true;
                        }
                        else
                        {
                            InheritsInterfaces.Add(newInterface.Trim());
                        }
                    }
                    else
                        InheritsInterfaces.Add(newInterface.Trim());
                }
            }
        }
        // Complete prefixes every entry with "\r\n", so this extra entry leaves a blank line
        // between the bodies of merged declarations.
        this.KeepWithNext.Add("\r\n");
        this.KeepWithNext.AddRange(keepWithNext);
    }
    public string Complete(string outputText, out string state, out Encoding outputEncoding)
    {
        // The count is captured before the loop below empties the stack, because the closing loop
        // needs it.
        int namespaceCount = NamespaceStack.Count;
        StringBuilder sb = new StringBuilder();
        var loopTo = UsingList.Count - 1;
        for (int i = 0; i <= loopTo; i++)
        {
            string us = UsingList[i];
            sb.Append("\r\n" + us);
        }
        int handled = 0;
        // The first namespace written gets no tabs, the second one tab, and so on. In VB mode a
        // name equal to a non-empty RootNamespace is skipped and does not raise handled.
        while (NamespaceStack.Count > 0)
        {
            string Namesp = NamespaceStack.Pop();
            if (!App.ConvertCToVB || ConversionSession.Current.RootNamespace.Length <= 0 || Namesp != ConversionSession.Current.RootNamespace)
            {
                handled += 1;
                string tabs;
                if (handled == 1)
                    tabs = "";
                else
                    tabs = StringHelper.Tabs(handled - 1);
                if (App.ConvertCToVB)
                {
                    sb.Append("\r\n" + tabs + "Namespace " + Namesp);
                }
                else
                {
                    sb.Append("\r\n" + tabs + "namespace " + Namesp);
                    sb.Append("\r\n" + tabs + "{");
                }
            }
        }
        if (ImportsList.Count > 0)
        {
            // Separates usings from imports with a blank line unless the last using is already
            // empty.
            if (App.ConvertVBToCSharp || App.ConvertVBToCpp)
            {
                if (UsingList.Count > 0 && UsingList[UsingList.Count - 1].Length > 0)
                    sb.Append("\r\n");
            }
            foreach (string Imps in ImportsList)
            {
                sb.Append("\r\n" + Imps);
            }
        }
        sb.Append("\r\n" + _joinedDeclaration);
        sb.Append(_declarationSuffix);
        string tabsForBraces = StringHelper.TabsFront(_joinedDeclaration);
        if (App.ConvertCppToCSharp)
        {
            // C# output places the interfaces after the suffix as ": IA, IB", then the top
            // comment, then the opening brace on its own line at the header's indentation.
            if (InheritsInterfaces.Count > 0)
            {
                sb.Append(": ");
                var loopTo2 = InheritsInterfaces.Count - 1;
                for (int i = 0; i <= loopTo2; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(InheritsInterfaces[i]);
                }
            }
            sb.Append(TopComment);
            sb.Append("\r\n" + tabsForBraces + "{");
        }
        else if (App.ConvertCToVB)
        {
            // VB output puts Inherits and Implements on their own lines, indented by
            // STATEMENT_INDENT_VB past the header.
            if (_inherits.Length > 0)
                sb.Append("\r\n" + tabsForBraces + VbFormatting.STATEMENT_INDENT_VB + "Inherits " + _inherits);
            if (InheritsInterfaces.Count > 0)
            {
                sb.Append("\r\n" + tabsForBraces + VbFormatting.STATEMENT_INDENT_VB + "Implements ");
                var loopTo3 = InheritsInterfaces.Count - 1;
                for (int i = 0; i <= loopTo3; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(InheritsInterfaces[i]);
                }
            }
        }
        var loopTo4 = KeepWithNext.Count - 1;
        for (int i = 0; i <= loopTo4; i++)
        {
            string KeepWthStr = KeepWithNext[i];
            sb.Append("\r\n" + KeepWthStr);
        }
        if (App.ConvertCppToCSharp)
        {
            sb.Append("\r\n" + tabsForBraces + "}");
        }
        else if (App.ConvertCToVB)
        {
            string typeForEndStatement;
            // ClassType gives "End Class", DotNetStructType gives "End Structure", and every other
            // type gives "End Interface".
            switch (_type)
            {
                case ParserFileType.ClassType:
                    {
                        typeForEndStatement = "Class";
                        break;
                    }

                case ParserFileType.DotNetStructType:
                    {
                        typeForEndStatement = "Structure";
                        break;
                    }

                default:
                    {
                        typeForEndStatement = "Interface";
                        break;
                    }
            }

            sb.Append("\r\n" + tabsForBraces + "End " + typeForEndStatement);
        }
        // Closings mirror the openings. With namespaceCount 2, i=1 closes the inner namespace with
        // one tab and i=2 closes the outer one with none.
        var loopTo5 = namespaceCount;
        for (int i = 1; i <= loopTo5; i++)
        {
            string tabsClose;
            if (i == namespaceCount)
                tabsClose = "";
            else
                tabsClose = StringHelper.Tabs(namespaceCount - i);
            if (App.ConvertCppToCSharp)
            {
                sb.Append("\r\n" + tabsClose + "}");
            }
            else if (App.ConvertCToVB)
            {
                // The last closing is skipped when a root namespace was skipped while opening, so
                // the closings match the namespaces actually written.
                if (i != namespaceCount || handled == namespaceCount)
                    sb.Append("\r\n" + tabsClose + "End Namespace");
            }
        }

        state = _state;
        outputEncoding = _outputEncoding;
        return sb.ToString();
    }
}
