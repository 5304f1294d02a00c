/*
 * Strips or collects bracketed generic groups from a declaration string. It uses '<' and '>' when
 * App.UseAngleBracketGenerics is set, and '[' and ']' otherwise. Each group runs from its opening
 * bracket to the index that BraceMatcher returns. Both RemoveGenerics overloads rewrite the
 * caller's string through ref, while GetAllGenerics only reads it.
 */
using System;
using System.Collections.Generic;

internal static class GenericsHelper
{
    /// <summary>
    /// Cuts out only the first group and trims leading whitespace from the rest, so "Foo&lt;T&gt;
    /// bar" becomes "Foobar".
    /// </summary>
    public static void RemoveGenerics(ref string input)
    {
        if (App.UseAngleBracketGenerics)
        {
            int start = input.IndexOf('<');
            int end = BraceMatcher.FindClosingAngleBracket(input, start);
            input = input.Substring(0, start) + input.Substring(end + 1).TrimStart();
            return;
        }

        int squareStart = input.IndexOf('[');
        int squareEnd = BraceMatcher.FindClosingSquareBracket(input, squareStart);
        input = input.Substring(0, squareStart) + input.Substring(squareEnd + 1).TrimStart();
    } // *** RemoveGenerics ***

    /// <summary>
    /// Removes the first group and any group that then starts at the same position, recording each
    /// with its brackets. On cancel or an unmatched bracket it returns with input partly rewritten
    /// and the list partly filled.
    /// </summary>
    public static void RemoveGenerics(ref string input, out List<string> GenericsList)
    {
        if (App.UseAngleBracketGenerics)
        {
            GenericsList = new List<string>();
            int start;
            while ((start = input.IndexOf('<', 0)) > -1)
            {
                if (App.WasCancelClicked)
                {
                    return;
                }

                int end = BraceMatcher.FindClosingBrace(input, start);
                if (end == -1)
                {
                    return;
                }

                GenericsList.Add(input.Substring(start, 1 + end - start));
                input = input.Substring(0, start) + input.Substring(end + 1).TrimStart();
                // For "A<T><U>", the first pass leaves "A<U>". The '<' at index 1 keeps the loop
                // going, and the second pass leaves "A".
                if (StringUtilities.characterAt(input, start) != '<')
                {
                    break;
                }
            }
        }
        else
        {
            GenericsList = new List<string>();
            int start;
            while ((start = input.IndexOf('[', 0)) > -1)
            {
                if (App.WasCancelClicked)
                {
                    return;
                }

                int end = BraceMatcher.FindClosingBrace(input, start);
                if (end == -1)
                {
                    return;
                }

                GenericsList.Add(input.Substring(start, 1 + end - start));
                input = input.Substring(0, start) + input.Substring(end + 1).TrimStart();
                if (StringUtilities.characterAt(input, start) != '[')
                {
                    break;
                }
            }
        }
    } // *** RemoveGenerics ***

    /// <summary>
    /// Collects the first group and every group that follows it with no gap, leaving input
    /// unchanged. It returns null rather than a partial list on cancel or when a bracket has no
    /// match.
    /// </summary>
    public static List<string> GetAllGenerics(string input)
    {
        List<string> GenericsList = new List<string>();

        if (App.UseAngleBracketGenerics)
        {
            int start = -1;
            while ((start = input.IndexOf('<', start + 1)) > -1)
            {
                if (App.WasCancelClicked)
                {
                    return null;
                }

                int end = BraceMatcher.FindClosingBrace(input, start);
                if (end == -1)
                {
                    return null;
                }

                GenericsList.Add(input.Substring(start, 1 + end - start));
                // "A<T><U> x" gives ["<T>", "<U>"], while "A<T> <U>" stops after "<T>" because of
                // the space.
                if (end + 1 != input.Length && input[end + 1] == '<')
                {
                    // The next IndexOf then starts at end + 1, exactly on the adjacent bracket.
                    start = end;
                    continue;
                }

                break;
            }
        }
        else
        {
            int start = -1;
            while ((start = input.IndexOf('[', start + 1)) > -1)
            {
                if (App.WasCancelClicked)
                {
                    return null;
                }

                int end = BraceMatcher.FindClosingBrace(input, start);
                if (end == -1)
                {
                    return null;
                }

                GenericsList.Add(input.Substring(start, 1 + end - start));
                if (end + 1 != input.Length && input[end + 1] == '[')
                {
                    start = end;
                    continue;
                }

                break;
            }
        }

        return GenericsList;
    } // *** GetAllGenerics ***
}
