/// <summary>
/// Holds the shared list of function mappings and rewrites calls in a source line according to
/// them. Add, Clear and SetMappings build or replace the list, Items hands out the live list and
/// Copies a list of each mapping's Copy, and the Contains overloads test a name, class and argument
/// count against it. Apply runs each mapping over the line, checking qualifier and argument count
/// before renaming a call, prefixing it, or moving one argument in front as the receiver.
/// </summary>
public static class FunctionMappings {
    /// <summary>
    /// Shared static state; SetMappings stores the caller's list itself, so later changes through
    /// either reference show up in both.
    /// </summary>
    private static System.Collections.Generic.List<FunctionMapping> mappings = new System.Collections.Generic.List<FunctionMapping>();

    public static void Clear() {
        mappings.Clear();
    }

    public static void Add(FunctionMapping mapping) {
        mappings.Add(mapping);
    }

    public static System.Collections.Generic.List<FunctionMapping> Items {
        get {
            return mappings;
        }
    }

    /// <summary>
    /// Builds a new list from each mapping's Copy, so editing the result leaves the stored list as
    /// it is, unlike Items.
    /// </summary>
    public static System.Collections.Generic.List<FunctionMapping> Copies {
        get {
            System.Collections.Generic.List<FunctionMapping> copies = new System.Collections.Generic.List<FunctionMapping>();
            foreach (FunctionMapping mapping in mappings) {
                copies.Add(mapping.Copy);
            }
            return copies;
        }
    }

    /// <summary>
    /// Matches only mappings with no source class whose argument range includes argumentCount; a
    /// mapping for 1 to 2 arguments accepts 1 or 2 but not 0 or 3.
    /// </summary>
    public static bool Contains(string name, int argumentCount) {
        foreach (FunctionMapping mapping in mappings) {
            if (mapping.SourceName == name && mapping.SourceClass == "" && argumentCount >= mapping.MinArguments && argumentCount <= mapping.MaxArguments) {
                return true;
            }
        }
        return false;
    }

    public static bool Contains(string name, string className, int argumentCount) {
        foreach (FunctionMapping mapping in mappings) {
            if (mapping.SourceName == name && mapping.SourceClass == className && argumentCount >= mapping.MinArguments && argumentCount <= mapping.MaxArguments) {
                return true;
            }
        }
        return false;
    }

    public static void SetMappings(System.Collections.Generic.List<FunctionMapping> newMappings) {
        mappings = newMappings;
    }

    /// <summary>
    /// Mappings apply in list order, each to the line already rewritten by earlier ones, and the
    /// search for each resumes one character past the last match.
    /// </summary>
    public static void Apply(ref string line) {
        foreach (FunctionMapping mapping in mappings) {
            int callIndex = -1;
            while ((callIndex = StringHelper.IndexOfOutsideQuotes(line, mapping.SourceName + "(", callIndex + 1, false, true)) > -1) {
                if (App.CancelRequested) {
                    return;
                }
                int qualifierEnd, openIndex, closeIndex;
                string argumentText;
                string[] arguments;
                // A qualified call matches only when the preceding expression equals the mapping's
                // source class, and that qualifier is removed so the rewritten call starts where
                // the qualifier began.
                if (IdentifierHelper.IsPrecededByQualifier(line, callIndex, out qualifierEnd)) {
                    if (mapping.SourceClass.Length == 0) {
                        continue;
                    }
                    string qualifier = ExpressionHelper.GetPrecedingExpression(line, qualifierEnd, ExpressionOptions.None);
                    if (qualifier != mapping.SourceClass) {
                        continue;
                    }
                    int qualifierStart = TextHelper.LastIndexBefore(line, qualifier, callIndex);
                    if (qualifierStart > -1) {
                        line = line.Remove(qualifierStart, callIndex - qualifierStart);
                        callIndex = qualifierStart;
                    }
                } else if (mapping.SourceClass.Length > 0 && ClassRegistry.IsKnownClass(mapping.SourceClass) == false) {
                    continue;
                }
                openIndex = line.IndexOf('(', callIndex);
                closeIndex = ParenthesisHelper.FindClosing(line, openIndex);
                argumentText = ParenthesisHelper.GetContents(line, openIndex, closeIndex);
                arguments = null;
                // An empty argument list counts as zero arguments and leaves arguments null.
                if (argumentText.Length == 0) {
                    if (mapping.MinArguments > 0) {
                        continue;
                    }
                } else {
                    arguments = StringHelper.SplitTopLevel(argumentText, ',', false);
                    if (arguments.Length < mapping.MinArguments || arguments.Length > mapping.MaxArguments) {
                        continue;
                    }
                }
                // The argument at the 1-based TargetArgumentNumber becomes the receiver: with
                // KeepArguments, f(a, b) mapped to g on argument 1 becomes a.g(b); without it the
                // parentheses and all arguments are removed, giving a.g.
                if (mapping.MoveArgumentToTarget) {
                    int targetArgumentIndex = mapping.TargetArgumentNumber - 1;
                    string targetArgument = arguments[targetArgumentIndex].Trim();
                    if (mapping.KeepArguments) {
                        string remainingArguments = "";
                        bool hasPrevious = false;
                        for (int index = 0; index < arguments.Length; index++) {
                            if (index != targetArgumentIndex) {
                                if (hasPrevious) {
                                    remainingArguments += ", ";
                                } else {
                                    hasPrevious = true;
                                }
                                remainingArguments += arguments[index].Trim();
                            }
                        }
                        line = StringHelper.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, remainingArguments);
                    } else {
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                    }
                    line = StringHelper.ReplaceRange(line, callIndex, mapping.SourceName.Length, mapping.TargetName);
                    line = line.Insert(callIndex, targetArgument + ".");
                } else {
                    if (mapping.KeepArguments == false) {
                        // The closing parenthesis is removed before the opening one so openIndex
                        // still points at the right character.
                        line = line.Remove(closeIndex, 1);
                        line = line.Remove(openIndex, 1);
                    }
                    line = StringHelper.ReplaceRange(line, callIndex, mapping.SourceName.Length, mapping.TargetName);
                    // The target name is put after TargetPrefix and a dot; with prefix P and
                    // KeepArguments, f(x) mapped to g becomes P.g(x).
                    line = line.Insert(callIndex, mapping.TargetPrefix + ".");
                }
            }
        }
    }
}
