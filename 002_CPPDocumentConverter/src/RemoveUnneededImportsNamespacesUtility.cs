/*
 * Strips fully qualified namespace prefixes from converted statements and records which namespaces
 * then need a using or Imports directive. The constructor picks one namespace table from the App
 * output settings. removeUnneededNamespaceTokens is then run on each statement: it removes
 * "Namespace." where the next token is one of that namespace's listed type names, or wherever it
 * occurs when the list is empty, and marks that namespace as needed. UserUsingsStatements and
 * getUserUsingsStatements then turn the marked namespaces into directive text, adding System.Linq
 * when addSystemLinq was called. That flag is static, so it is shared by all instances and cleared
 * by each new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class RemoveUnneededImportsNamespacesUtility
{
    /// <summary>
    /// One entry per namespace; list order sets the order in which prefixes are stripped from a
    /// statement and the order in which directives are emitted.
    /// </summary>
    private readonly List<ImportsNamespace> _importsNamespaces; // ordered by typenames.size() descending

    /// <summary>
    /// Static, so addSystemLinq affects every instance, and constructing any instance clears it for
    /// all instances, including ones created earlier.
    /// </summary>
    private static bool _systemLinqNeeded;

    /// <summary>
    /// Only one of the three settings gets a namespace list; if none applies the list is left
    /// empty.
    /// </summary>
    public RemoveUnneededImportsNamespacesUtility()
    {
        _systemLinqNeeded = false;

        // Settings are tested in priority order: the .NET 6 flag wins over the .NET 5 flag, and
        // the third table needs VBOptionCompare off and VBOptionInfer on.
        if (App.CreateNET6CSharpFile)
        {
            _importsNamespaces = new List<ImportsNamespace>
            {
                new ImportsNamespace("System", new List<string>
                {
                    "Array",
                    "Convert",
                    "DateTime",
                    "Math",
                    "MathF",
                    "StringComparison",
                    "Nullable"
                }),
                new ImportsNamespace("System.Windows.Forms", new List<string> { "MessageBox", "DialogResult" })
            };
        }
        else if (App.CreateNET5CSharpFile)
        {
            // The Microsoft.VisualBasic entry has no type names, so every "Microsoft.VisualBasic."
            // prefix found is removed whatever member follows it.
            _importsNamespaces = new List<ImportsNamespace>
            {
                new ImportsNamespace("System", new List<string>
                {
                    "DateTime",
                    "Environment",
                    "Math",
                    "MathF",
                    "Nullable"
                }),
                new ImportsNamespace("Microsoft.VisualBasic", new List<string>())
            };
        }
        else if (!App.VBOptionCompare && App.VBOptionInfer)
        {
            // ImportsNamespace drops listed names that TypeUtil reports as value types, so the
            // names actually checked can be fewer than those written here.
            _importsNamespaces = new List<ImportsNamespace>
            {
                new ImportsNamespace("System", new List<string>
                {
                    "Action",
                    "Array",
                    "Byte",
                    "CharEnumerator",
                    "Console",
                    "Convert",
                    "Func",
                    "IntPtr",
                    "Math",
                    "MathF",
                    "MidpointRounding",
                    "Nullable",
                    "StringComparison",
                    "Tuple",
                    "UIntPtr"
                }),
                new ImportsNamespace("System.Collections.Generic", new List<string>
                {
                    "List",
                    "SortedDictionary",
                    "Dictionary",
                    "LinkedList",
                    "Stack",
                    "Queue",
                    "SortedSet",
                    "HashSet"
                }),
                new ImportsNamespace("System.Diagnostics", new List<string> { "Debug" }),
                new ImportsNamespace("System.Diagnostics.Contracts", new List<string> { "Contract" }),
                new ImportsNamespace("System.Numerics", new List<string> { "Complex" })
            };
        }
        else
        {
            // With an empty table no prefix is ever removed, and only System.Linq can be emitted.
            _importsNamespaces = new List<ImportsNamespace>();
        }
    }

    public RemoveUnneededImportsNamespacesUtility Copy
    {
        get
        {
            // MemberwiseClone is shallow, so the copy shares the same list and entries; marking a
            // namespace through either instance marks it for both.
            return (RemoveUnneededImportsNamespacesUtility)MemberwiseClone();
        }
    }

    public static void addSystemLinq()
    {
        _systemLinqNeeded = true;
    }

    /// <summary>
    /// Marks the System.Collections.Generic entry for a directive only when VBOptionCompare is set
    /// and that entry is in the table; otherwise it does nothing.
    /// </summary>
    public void addSystemCollectionsGenericWithComments()
    {
        if (App.VBOptionCompare)
        {
            for (int i = 0; i < _importsNamespaces.Count; i++)
            {
                if (_importsNamespaces[i]._namespaceParam == "System.Collections.Generic")
                {
                    _importsNamespaces[i].addSection();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Marks the System.Runtime.InteropServices entry the same way, under the same VBOptionCompare
    /// condition.
    /// </summary>
    public void AddSystemRuntimeInteropservicesWithComments()
    {
        if (App.VBOptionCompare)
        {
            for (int i = 0; i < _importsNamespaces.Count; i++)
            {
                if (_importsNamespaces[i]._namespaceParam == "System.Runtime.InteropServices")
                {
                    _importsNamespaces[i].addSection();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs every namespace entry over the statement in table order, passing it by reference so
    /// each pass sees earlier removals; an entry is marked only when at least one of its prefixes
    /// was removed. With AddUserCodeBeforeConvert set, a statement starting with "Imports " is left
    /// unchanged.
    /// </summary>
    public void removeUnneededNamespaceTokens(ref string stmtToAlter)
    {
        if (App.AddUserCodeBeforeConvert && StringFunctions.StartsWith(stmtToAlter, "Imports "))
        {
            return;
        }

        for (int i = 0; i < _importsNamespaces.Count; i++)
        {
            if (removeUnneededNamespaceTokens(ref stmtToAlter, _importsNamespaces[i]))
            {
                _importsNamespaces[i].addSection();
            }
        }
    }

    /// <summary>
    /// Returns true when at least one prefix was removed from the statement. A statement with no
    /// "." is rejected at once, since no qualified name can occur in it.
    /// </summary>
    private bool removeUnneededNamespaceTokens(ref string stmtToAlter, ImportsNamespace toCheck)
    {
        if (stmtToAlter.IndexOf('.') == -1)
        {
            return false;
        }

        bool tokenRemoved = false;

        // Starts at -1 so the first search begins at index 0; each later search starts one past
        // the previous match.
        int iTokenLoc = -1;
        while ((iTokenLoc = StringHelperClass.IndexOf(stmtToAlter, toCheck._namespaceParam, iTokenLoc + 1, true)) > -1)
        {
            // Cancelling returns false even if prefixes were already removed, so the namespace is
            // not marked.
            if (App.CancelNow)
            {
                return false;
            }

            // A match counts only when a "." follows it directly, so "System" standing alone is
            // ignored.
            if (StringHelperClass.CharAtIgnoreNull(stmtToAlter, iTokenLoc + toCheck._namespaceParam.Length) == '.')
            {
                if (App.CreateNET6CSharpFile)
                {
                    bool remove = false;

                    // Index where the member name starts: for "System.Math.Abs(x)" with the match
                    // at 0, tokenEnd is 7.
                    int tokenEnd = iTokenLoc + (toCheck._namespaceParam + ".").Length;

                    if (toCheck._typenames.Count > 0)
                    {
                        // Only the token right after the prefix is compared, so "System.Math.Abs"
                        // is judged by "Math".
                        string nextToken = TokenHelper.GetNextToken(stmtToAlter, tokenEnd);

                        if (nextToken.Length > 0)
                        {
                            for (int i = 0; i < toCheck._typenames.Count; i++)
                            {
                                // Removal needs an exact listed name that TypeUtil does not class
                                // as a keyword, intrinsic type, conversion or math function, or
                                // reserved name; this .NET 6 path also keeps the prefix after
                                // ".DialogResult =".
                                if (nextToken == toCheck._typenames[i] && !StringHelperClass.IsPrecededBy(stmtToAlter, iTokenLoc - 1, ".DialogResult =", true, true, true) && !TypeUtil.Names.IsKeyword(toCheck._typenames[i]) && !TypeUtil.Names.IsIntrinsicType(toCheck._typenames[i]) && !TypeUtil.Names.IsConversionFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsMathFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsReservedName(toCheck._typenames[i]))
                                {
                                    remove = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty type list means the prefix is removed before any member.
                        remove = true;
                    }

                    if (remove)
                    {
                        // Removes the namespace and its dot together: "System.Math.Abs(x)" becomes
                        // "Math.Abs(x)".
                        stmtToAlter = stmtToAlter.Remove(iTokenLoc, toCheck._namespaceParam.Length + 1);

                        tokenRemoved = true;
                    }
                }
                else if (App.CreateNET5CSharpFile)
                {
                    // Same rule as the .NET 6 path, without the DialogResult exception.
                    bool remove = false;

                    int tokenEnd = iTokenLoc + (toCheck._namespaceParam + ".").Length;

                    if (toCheck._typenames.Count > 0)
                    {
                        string nextToken = TokenHelper.GetNextToken(stmtToAlter, tokenEnd);

                        if (nextToken.Length > 0)
                        {
                            for (int i = 0; i < toCheck._typenames.Count; i++)
                            {
                                if (nextToken == toCheck._typenames[i] && !TypeUtil.Names.IsKeyword(toCheck._typenames[i]) && !TypeUtil.Names.IsIntrinsicType(toCheck._typenames[i]) && !TypeUtil.Names.IsConversionFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsMathFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsReservedName(toCheck._typenames[i]))
                                {
                                    remove = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        remove = true;
                    }

                    if (remove)
                    {
                        stmtToAlter = stmtToAlter.Remove(iTokenLoc, toCheck._namespaceParam.Length + 1);

                        tokenRemoved = true;
                    }
                }
                else
                {
                    // All other settings use the same rule as the .NET 5 path.
                    bool remove = false;

                    int tokenEnd = iTokenLoc + (toCheck._namespaceParam + ".").Length;

                    if (toCheck._typenames.Count > 0)
                    {
                        string nextToken = TokenHelper.GetNextToken(stmtToAlter, tokenEnd);

                        if (nextToken.Length > 0)
                        {
                            for (int i = 0; i < toCheck._typenames.Count; i++)
                            {
                                if (nextToken == toCheck._typenames[i] && !TypeUtil.Names.IsKeyword(toCheck._typenames[i]) && !TypeUtil.Names.IsIntrinsicType(toCheck._typenames[i]) && !TypeUtil.Names.IsConversionFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsMathFunction(toCheck._typenames[i]) && !TypeUtil.Names.IsReservedName(toCheck._typenames[i]))
                                {
                                    remove = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        remove = true;
                    }

                    if (remove)
                    {
                        stmtToAlter = stmtToAlter.Remove(iTokenLoc, toCheck._namespaceParam.Length + 1);

                        tokenRemoved = true;
                    }
                }
            }
        }

        return tokenRemoved;
    }

    public List<string> UserUsingsStatements
    {
        // Emits "using X;" for each marked namespace when CreateCPlusPlusInputFile is set, or
        // "Imports X" when AddUserCodeBeforeConvert is set; if neither is set, a marked namespace
        // adds nothing. System.Linq always comes last, in Imports form unless
        // CreateCPlusPlusInputFile is set.
        get
        {
            List<string> usings = new List<string>();

            for (int i = 0; i < _importsNamespaces.Count; i++)
            {
                if (_importsNamespaces[i].usingStatement)
                {
                    if (App.CreateCPlusPlusInputFile)
                    {
                        usings.Add("using " + _importsNamespaces[i]._namespaceParam + ";");
                    }
                    else if (App.AddUserCodeBeforeConvert)
                    {
                        usings.Add("Imports " + _importsNamespaces[i]._namespaceParam);
                    }
                }
            }

            if (_systemLinqNeeded)
            {
                if (App.CreateCPlusPlusInputFile)
                {
                    usings.Add("using System.Linq;");
                }
                else
                {
                    usings.Add("Imports System.Linq");
                }
            }

            return usings;
        }
    }

    /// <summary>
    /// Makes the same selection as UserUsingsStatements but returns one CRLF-joined string and
    /// skips any directive already found in cPlusPlusCode. An Imports line counts as present only
    /// when CRLF follows it. System.Linq is appended without checking the existing code. The result
    /// is empty when nothing applies.
    /// </summary>
    public string getUserUsingsStatements(StringBuilder cPlusPlusCode)
    {
        string usings = "";
        for (int i = 0; i < _importsNamespaces.Count; i++)
        {
            if (_importsNamespaces[i].usingStatement)
            {
                if (App.CreateCPlusPlusInputFile)
                {
                    string @using = "using " + _importsNamespaces[i]._namespaceParam + ";";

                    if ((StringHelperClass.IndexOfText(cPlusPlusCode.ToString(), @using, 0, false, true)) == -1)
                    {
                        // The separator goes only between entries, so the result has no leading or
                        // trailing line break.
                        if (usings.Length > 0)
                        {
                            usings += "\r\n";
                        }

                        usings += @using;
                    }
                }
                else if (App.AddUserCodeBeforeConvert)
                {
                    string @using = "Imports " + _importsNamespaces[i]._namespaceParam;

                    if ((StringHelperClass.IndexOfText(cPlusPlusCode.ToString(), @using + "\r\n", 0, false, true)) == -1)
                    {
                        if (usings.Length > 0)
                        {
                            usings += "\r\n";
                        }

                        usings += @using;
                    }
                }
            }
        }

        if (_systemLinqNeeded)
        {
            if (usings.Length > 0)
            {
                usings += "\r\n";
            }

            if (App.CreateCPlusPlusInputFile)
            {
                usings += "using System.Linq;";
            }
            else
            {
                usings += "Imports System.Linq";
            }
        }

        return usings;
    }

    /// <summary>
    /// One namespace, the type names whose prefix may be dropped, and whether a directive is
    /// needed.
    /// </summary>
    private sealed class ImportsNamespace
    {
        public readonly string _namespaceParam;
        public readonly List<string> _typenames = new List<string>();
        public readonly bool In_SystemNamespace;
        public readonly bool In_VBNamespace;
        /// <summary>
        /// Starts false; addSection only sets it to true, so a mark is never undone.
        /// </summary>
        public bool usingStatement { get; private set; }

        public ImportsNamespace(string @namespace, List<string> typenames)
        {
            _namespaceParam = @namespace;
            // Works on a copy so the caller's list is unchanged; the loop below reads the original
            // while removing from the copy, which avoids changing the collection being enumerated.
            _typenames = typenames.Select(match => match).ToList();
            In_SystemNamespace = @namespace == "System";
            In_VBNamespace = @namespace == "Microsoft.VisualBasic";

            foreach (string t in typenames)
            {
                // If every name is dropped, the list becomes empty, and an empty list makes the
                // removal step strip the prefix before any member.
                if (TypeUtil.Names.IsValueType(t, 0))
                {
                    _typenames.Remove(t);
                }
            }
        }

        public void addSection()
        {
            usingStatement = true;
        }
    }
}
