/*
 * Holds what is known about one switch statement: its parenthesized expression, its indentation,
 * whether it switches on a string or on a registered type, and whether any case label directly
 * follows a goto. The constructor works all of this out from the switch line and the surrounding
 * raw lines. The three goto flags start false and can only be turned on later through the Set
 * methods. Clone gives a copy whose two string lists are separate from the original's.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SwitchStatementInfo
{
    public readonly bool IsStringSwitch;
    public readonly string SwitchExpression;
    public readonly string Indentation;
    public readonly bool NoGotoBeforeCaseLabels;
    public bool HasGoto { get; private set; }
    public bool HasCodeBeforeGoto { get; private set; }
    public bool HasLabelAfterGoto { get; private set; }

    /// <summary>
    /// Stays empty when the expression is a string, an unregistered type, or fails the modifier
    /// parse.
    /// </summary>
    public readonly string BlockType = "";

    public List<string> ModifierLines { get; private set; } = new List<string>();
    public List<string> SequenceWhiteSpace { get; private set; } = new List<string>();

    public SwitchStatementInfo(string switchLine, List<string> rawInputCodeLines, int switchLineIndex)
    {
        int openParenthesisIndex = switchLine.IndexOf('(');

        SwitchExpression = ExpressionParser.GetParenthesizedText(switchLine, openParenthesisIndex);
        Indentation = StringUtilities.GetIndentation(switchLine);

        HasGoto = false;
        NoGotoBeforeCaseLabels = DetectNoGotoBeforeCaseLabels(rawInputCodeLines, switchLineIndex);

        string typeName, modifiers, parameterString;
        // Only a bare type name with no modifiers or parameter text is checked as a block type.
        if (SimpleCSharpParser.GetModifiers(SwitchExpression, out typeName, out modifiers, out parameterString, false, false)
            && parameterString.Length == 0
            && modifiers.Length == 0)
        {
            if (SimpleCSharpParser.GetSifterBlockType(typeName) == SifterObjectType.String)
            {
                // Returns early, so a string switch never gets a BlockType.
                IsStringSwitch = true;
                return;
            }
            else if (TypeRegistry.KnownTypes.Contains(typeName))
            {
                BlockType = typeName;
            }
        }
    }

    public SwitchStatementInfo Clone
    {
        get
        {
            // MemberwiseClone copies the list references too, so both lists are replaced below and
            // edits to the clone's lists don't reach the original.
            SwitchStatementInfo switchInfo = (SwitchStatementInfo)this.MemberwiseClone();

            // Copies
            switchInfo.ModifierLines = ListHelper.Clone<string>(ModifierLines, null);
            switchInfo.SequenceWhiteSpace = ListHelper.Clone<string>(SequenceWhiteSpace, null);

            return switchInfo;
        }
    }

    /// <summary>
    /// Each flag goes one way only; nothing here resets it to false.
    /// </summary>
    public void SetHasGoto()
    {
        HasGoto = true;
    }

    public void SetHasCodeBeforeGoto()
    {
        HasCodeBeforeGoto = true;
    }

    public void SetHasLabelAfterGoto()
    {
        HasLabelAfterGoto = true;
    }

    private static bool DetectNoGotoBeforeCaseLabels(List<string> rawInputCodeLines, int switchLineIndex)
    {
        // The body is taken to end at the brace that matches the line after the switch. A result
        // of zero or less skips the scan and the method returns true.
        int switchBodyEndIndex = BraceMatcher.GetMatchingCurlyBracketLineIndex(rawInputCodeLines, switchLineIndex + 1);
        if (switchBodyEndIndex > 0)
        {
            for (int i = switchLineIndex + 1; i < switchBodyEndIndex; i++)
            {
                string codeLine = rawInputCodeLines[i].Trim();
                // Blank lines, comments and '#' lines (unless hash lines count as code) are
                // neither labels nor statements.
                if (codeLine.Length == 0
                    || CodeLine.StartsWith(codeLine, CommentHelper.CommentMarker)
                    || (!App.HashLinesAreCode && CodeLine.StartsWith(codeLine, "#")))
                    continue;

                if (StringUtilities.StartsWithAt(codeLine, 0, Keywords.Switch, false, false, true))
                {
                    // Skip the nested switch block.
                    int nestedBodyEndIndex = BraceMatcher.GetMatchingCurlyBracketLineIndex(rawInputCodeLines, i + 1);
                    if (nestedBodyEndIndex > -1)
                    {
                        // The loop's increment then moves past the nested closing brace, so the
                        // nested switch's labels don't count toward this switch.
                        i = nestedBodyEndIndex;
                    }
                }
                else if (StringUtilities.StartsWithAt(codeLine, 0, Keywords.Case, false, false, true)
                    || CodeLine.RemoveWhitespace(codeLine) == Keywords.Default + ":")
                {
                    if (App.UsesCurlyBraces)
                    {
                        // For example, with "goto X;", "}", "case 2:", the previous code line is
                        // "}", so it steps back once more and finds the goto.
                        int previousLineIndex = LineNavigator.GetPreviousCodeLineIndex(rawInputCodeLines, i - 1);
                        if (previousLineIndex > -1 && !StringUtilities.StartsWithAt(rawInputCodeLines[previousLineIndex], 0, '{', true))
                        {
                            if (StringUtilities.StartsWithAt(rawInputCodeLines[previousLineIndex], 0, '}', true))
                            {
                                previousLineIndex = LineNavigator.GetPreviousCodeLineIndex(rawInputCodeLines, previousLineIndex - 1);
                            }
                            // A label right after another label is a fall-through group, not a
                            // goto.
                            if (!StringUtilities.StartsWithAt(rawInputCodeLines[previousLineIndex], 0, Keywords.Case, true, false, true)
                                && !StringUtilities.StartsWithAt(rawInputCodeLines[previousLineIndex], 0, Keywords.Default, true, false, true))
                            {
                                string previousLine = rawInputCodeLines[previousLineIndex];
                                string commentPortion;
                                // The trailing comment is cut off before the goto check so it
                                // can't affect the match.
                                CommentHelper.SplitComment(ref previousLine, out commentPortion);
                                if (StringUtilities.StartsWithAt(previousLine, 0, "goto ", true, false, true))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else if (LabelHelper.IsPrecededByGoto(codeLine, rawInputCodeLines, i))
                    {
                        return false;
                    }
                }
            }
        }
        // Also reached when no label in the body follows a goto.
        return true;
    }
}
