using System.Collections.Generic;

/// <summary>
/// Counts method braces while skipping lines inside preprocessor branches that are false.
/// </summary>
internal class MethodBraceTracker
{
    private int nestingCount;
    public int OpenBraceCount { get; private set; }
    Stack<bool> trueFalseStack = new Stack<bool>();

    public MethodBraceTracker()
    {

    }

    public MethodBraceTracker(int braceCount)
    {
        this.OpenBraceCount = braceCount;
    }

    public bool WasMethodStart(string line, out bool MethodEnded)
    {
        MethodEnded = false;
        if (line.Length == 0)
        {
            return false;
        }

        // Braces count only outside preprocessor blocks or inside a true branch; the stack top is
        // the current branch.
        if (this.trueFalseStack.Count == 0 || this.trueFalseStack.Peek() == true)
        {
            if (ScopeHelper.CloseBrace(line))
            {
                this.OpenBraceCount--;
                if (this.OpenBraceCount <= 0)
                {
                    // MethodEnded is also set when the count goes below zero, for example when the
                    // tracker was started with zero.
                    MethodEnded = true;
                }

                return true;
            }
            else if (line == "{" || (StringHelper.endsWithWord(line, '{') && !StringHelper.startsWithWord(line, CommentHelper.CS_comments_beginwith)))
            {
                this.OpenBraceCount++;
                return true;
            }
        }

        // Preprocessor lines are seen only when they are not counted braces; brace lines return
        // before this point.
        if (!App.ConvertAll)
        {
            HandlePreprocessor(line);
        }

        return false;
    } // *** WasMethodStart ***

    private void HandlePreprocessor(string line)
    {
        if (App.ConvertAll)
        {
            return;
        }
        if (line.Length == 0)
        {
            return;
        }
        if ((App.UseNewSyntax && StringHelper.startsWithWord(line, "#If")) || (!App.UseNewSyntax && StringHelper.startsWithWord(line, "#if")))
        {
            this.nestingCount++;
            this.trueFalseStack.Push(true);
            return;
        }
        else if ((App.UseNewSyntax && StringHelper.startsWithWord(line, "#Else")) || (!App.UseNewSyntax && (StringHelper.startsWithWord(line, "#elif") || StringHelper.startsWithWord(line, "#else"))))
        {
            if (this.trueFalseStack.Count > 0)
            {
                this.trueFalseStack.Pop();
            }

            // #else or #elif replaces the current branch with a false one. Later branches are
            // always treated as inactive, even an #elif whose condition holds.
            this.trueFalseStack.Push(false);
            return;
        }
        else if ((App.UseNewSyntax && StringHelper.startsWithWord(line, "#End If")) || (!App.UseNewSyntax && StringHelper.startsWithWord(line, "#endif")))
        {
            if (this.nestingCount > 0)
            {
                this.nestingCount--;
            }

            if (this.trueFalseStack.Count > 0)
            {
                this.trueFalseStack.Pop();
            }
        }
    } // *** HandlePreprocessor ***
}
