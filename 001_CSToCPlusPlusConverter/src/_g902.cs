/*
 * Rewrites C# interpolated string literals into Format calls with numbered placeholders and
 * trailing arguments, and turns marked Format calls back into interpolated literals.
 * ConvertToFormatCalls uses FindStringEnd and FindClosingBrace to find the literal's end and each
 * hole, rewriting the line in place. When App._g14 or App._g15 is set it appends
 * InterpolationMarker as a last argument. RestoreInterpolatedStrings later acts only on calls
 * ending in that marker. ConversionItem, NamedBlock and NamedLine are small holders of names, line
 * numbers and items.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class ConversionItem {
    public readonly string Name;
    public readonly string Kind;
    public readonly string SourceText, TargetText;
    /// <summary>
    /// Left unset by the constructor; only SetTarget assigns it.
    /// </summary>
    public _g460 Target { get; private set; }

    public ConversionItem(string name, string kind, string sourceText, string targetText) { Name = name; Kind = kind; SourceText = sourceText; TargetText = targetText; }

    public void SetTarget(_g460 target) { Target = target; }
}

internal sealed class NamedBlock : _g4207 {
    public int LineNumber { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// Items keep the order in which AddItem appended them.
    /// </summary>
    public readonly List<_g860> Items = new List<_g860>();

    public NamedBlock(string name, int lineNumber) { Name = name; LineNumber = lineNumber; }
    public void AddItem(_g860 item) { Items.Add(item); }
}

internal sealed class NamedLine {
    public readonly string Name;
    public readonly int LineNumber;
    public NamedLine(string name, int lineNumber) { Name = name; LineNumber = lineNumber; }
}

internal static class InterpolatedStrings {
    /// <summary>
    /// Text placed as the last Format argument so RestoreInterpolatedStrings can tell converted
    /// calls from Format calls that were already in the source.
    /// </summary>
    public const string InterpolationMarker = "DorbevoStringInterpolationMarker";

    public static void ConvertToFormatCalls(ref string line, List<string> lines, int lineIndex) {
        if (line.IndexOf('$') == -1) return ;
        if (line.IndexOf('"') == -1) return ;
        var dollarIndex = -1;
        // Each pass converts one literal. The search restarts after its '$', which still points
        // inside the rewritten text, so it moves on to the next literal.
        while ((dollarIndex = Copyright_LorriVik_g3466._g3519(line, "$\"", dollarIndex + 1, false, true)) > -1) {
            // Every loop polls App._g58 and returns at once, which can leave the line half
            // converted.
            if (App._g58) return ;
            var quoteIndex = dollarIndex + 1;
            var nextLine = lineIndex;
            // If the literal runs past this line, following lines are appended to it with their
            // indentation trimmed. Each consumed entry in lines is overwritten with "ignore" so it
            // is not emitted twice.
            while (FindStringEnd(line, quoteIndex) == -1) {
                if (App._g58) return ;
                nextLine ++;
                line += lines[nextLine].TrimStart();
                lines[nextLine] = "ignore";
            }
            var argumentIndex = -1;
            var arguments = new List<string>();
            var braceIndex = dollarIndex;
            // The string end is recomputed on every pass because the line's length changes as
            // holes are rewritten. A doubled "{{" is skipped as an escaped brace.
            while ((braceIndex = line.IndexOf('{', braceIndex + 1)) > -1 && braceIndex < FindStringEnd(line, quoteIndex)) {
                if (App._g58) return ;
                if (line[braceIndex + 1] == '{') {
                    braceIndex ++;
                    continue;
                }
                var closeIndex = FindClosingBrace(line, braceIndex);
                if (closeIndex == -1) return ;
                argumentIndex ++;
                var contents = _g410.Copyright_LorriVik_g416(line, braceIndex, closeIndex);
                string expression;
                string placeholder;
                // Splits a hole into its expression and any alignment or format suffix. For
                // example, contents "x,5:F2" gives expression "x" and placeholder "0,5:F2" for the
                // first hole; "x" alone gives "0".
                var formatParts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(contents, ':', false);
                if (formatParts.Length == 1) {
                    var alignmentParts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(contents, ',', false);
                    if (alignmentParts.Length == 1) {
                        expression = contents;
                        placeholder = argumentIndex.ToString();
                    }
                    else {
                        expression = alignmentParts[0].Trim();
                        placeholder = argumentIndex.ToString() + contents.Substring(expression.Length).TrimStart();
                    }
                }
                else {
                    expression = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(formatParts[0], ',', false)[0].Trim();
                    placeholder = argumentIndex.ToString() + contents.Substring(expression.Length).TrimStart();
                }
                // After the hole's text is replaced, the closing brace is found again because the
                // placeholder length differs from the original. Searching resumes after it.
                line = _g1083._g1085(line, braceIndex + 1, closeIndex - braceIndex - 1, placeholder);
                closeIndex = FindClosingBrace(line, braceIndex);
                braceIndex = closeIndex;
                arguments.Add(expression);
            }
            var argumentList = "";
            // Each argument is prefixed with ", " so the list can follow the closing quote
            // directly.
            foreach (var argument in arguments) argumentList += ", " + argument;
            if (App._g14 || App._g15) argumentList += ", DorbevoStringInterpolationMarker";
            // The closing paren is inserted after the end quote before "Format(" goes in at the
            // opening quote. This keeps quoteIndex valid. The '$' at dollarIndex is removed last,
            // so the result reads, for instance, String.Format("a{0,5:F2}b", x).
            var endIndex = FindStringEnd(line, quoteIndex);
            line = line.Insert(endIndex + 1, argumentList + ")");
            if (App._g28) line = line.Insert(quoteIndex, "string.Format(");
            else line = line.Insert(quoteIndex, "String.Format(");
            line = line.Remove(dollarIndex, 1);
        }
    }

    /// <summary>
    /// Returns the index of the quote that ends the literal whose opening quote is at startIndex.
    /// Returns -1 if the literal is not closed on this line. Brace holes are stepped over so quotes
    /// inside them are not taken as the end.
    /// </summary>
    private static int FindStringEnd(string line, int startIndex) {
        var index = startIndex;
        while ((index = line.IndexOfAny(new char[] { '{', '"' }, index + 1)) > -1) {
            if (line[index] == '{') {
                if (index + 1 < line.Length && line[index + 1] == '{') {
                    index ++;
                    continue;
                }
                // Jumps to the hole's closing brace, going past any "}}" pair that follows it.
                do {
                    index = line.IndexOf('}', index + 1);
                } while (index > -1 && index + 1 < line.Length && line[index + 1] == '}');

                if (index == -1) return -1;
            }
            else if (line[index] == '"') {
                // With App._g25 a doubled quote is an escaped quote and is skipped. With App._g28
                // the _g3510 check decides. If neither flag is set, no quote ends the literal and
                // -1 comes back.
                if (App._g25) {
                    if (index < line.Length - 1 && line[index + 1] == '"') index ++;
                    else return index;
                }
                else if (App._g28) {
                    if (!Copyright_LorriVik_g3466._g3510(line, index)) return index;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the first '}' after startIndex that is not consumed by a nested hole. Doubled "{{"
    /// is skipped, and -1 means no closing brace was found.
    /// </summary>
    public static int FindClosingBrace(string line, int startIndex) {
        var index = startIndex;
        while ((index = line.IndexOfAny(new char[] { '{', '}' }, index + 1)) > -1) {
            if (line[index] == '{') {
                if (index + 1 < line.Length && line[index + 1] == '{') {
                    index ++;
                    continue;
                }
                do {
                    index = line.IndexOf('}', index + 1);
                } while (index > -1 && index + 1 < line.Length && line[index + 1] == '}');

                if (index == -1) return -1;
            }
            else if (line[index] == '}') return index;
        }
        return -1;
    }

    /// <summary>
    /// Works only when App._g14 or App._g15 chose a Format spelling; otherwise the line is
    /// untouched.
    /// </summary>
    public static void RestoreInterpolatedStrings(ref string line) {
        string formatCall;
        if (App._g14) formatCall = "string.Format";
        else if (App._g15) formatCall = "String.Format";
        else return ;
        var callIndex = -1;
        while ((callIndex = _g1083._g1094(line, formatCall, callIndex + 1)) > -1) {
            if (App._g58) return ;
            if (Copyright_LorriVik_g3466._g3535(line, callIndex + formatCall.Length) == '(') {
                // Qualified calls, where a '.' precedes the name, are left alone.
                if (callIndex == 0 || line[callIndex - 1] != '.') {
                    var openParen = line.IndexOf('(', callIndex);
                    var closeParen = _g410._g418(line, openParen);
                    if (closeParen == -1) break;
                    var argumentText = _g410.Copyright_LorriVik_g416(line, openParen, closeParen);
                    if (argumentText.Trim().Length > 0) {
                        var arguments = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(argumentText, ',', false);
                        // Only calls whose last argument is the marker were produced by
                        // ConvertToFormatCalls, so only those are restored.
                        if (arguments.Length > 1 && arguments[arguments.Length - 1].Trim() == InterpolationMarker) {
                            var formatString = arguments[0].Trim();

                            // When the _g3501 check fails on the format string under App._g15, the
                            // call is kept and only the marker is dropped. The arguments are
                            // rejoined with "," and their spacing trimmed.
                            if (App._g15 && !Copyright_LorriVik_g3466.Copyright_LorriVik_g3501(formatString)) {
                                var remainingArguments = "";
                                for (var argumentIndex = 0; argumentIndex < arguments.Length - 1; argumentIndex ++) {
                                    if (argumentIndex > 0) remainingArguments += ",";
                                    remainingArguments += arguments[argumentIndex].Trim();
                                }
                                line = _g1083._g1085(line, openParen + 1, closeParen - openParen - 1, remainingArguments);
                                continue;
                            }

                            var braceIndex = -1;
                            // Each numbered hole is filled back with its argument text. For
                            // example, "{0,5:F2}" with arguments x and the marker becomes
                            // "{x,5:F2}", while the suffix from ',' or ':' is kept.
                            while ((braceIndex = formatString.IndexOf('{', braceIndex + 1)) > -1) {
                                if (App._g58) return ;
                                if (formatString[braceIndex + 1] == '{') {
                                    braceIndex ++;
                                    continue;
                                }
                                var closeIndex = formatString.IndexOf('}', braceIndex + 1);
                                if (closeIndex == -1) break;
                                int suffixIndex;
                                string indexText;
                                var contents = _g410.Copyright_LorriVik_g416(formatString, braceIndex, closeIndex);
                                var formatParts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(contents, ':', false);
                                if (formatParts.Length == 1) {
                                    var alignmentParts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(contents, ',', false);
                                    indexText = alignmentParts[0].Trim();
                                    if (alignmentParts.Length > 1) suffixIndex = contents.IndexOf(',');
                                    else suffixIndex = -1;
                                }
                                else {
                                    indexText = formatParts[0].Trim();
                                    suffixIndex = contents.IndexOf(':');
                                }
                                try {
                                    // A hole index that does not parse throws, and the catch stops
                                    // filling holes. Holes already filled stay filled.
                                    var argumentNumber = _g3313._g3340(indexText);
                                    if (arguments.Length > argumentNumber + 1) {
                                        var argument = arguments[argumentNumber + 1].Trim();
                                        string replacement;
                                        if (suffixIndex > -1) replacement = argument + contents.Substring(suffixIndex);
                                        else replacement = argument;
                                        formatString = _g1083._g1085(formatString, braceIndex + 1, closeIndex - braceIndex - 1, replacement);
                                        // Moves past the inserted argument so its text is not
                                        // scanned for braces.
                                        braceIndex += replacement.Length;
                                    }
                                }
                                catch {
                                    break;
                                }
                            }
                            // The whole call, from its name to its closing paren, is replaced by
                            // '$' plus the rebuilt literal.
                            line = _g1083._g1085(line, callIndex, 1 + closeParen - callIndex, "$" + formatString);
                        }
                    }
                }
            }
        }
    }
}
