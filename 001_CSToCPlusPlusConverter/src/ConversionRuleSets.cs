/*
 * Answers queries and rewrites source lines by asking two static lists of _g4347 rule sets in
 * turn: a primary list and a secondary list, both named _g254. Lookup methods ask the primary list
 * first and fall back to the secondary one, and the first rule set that answers wins. The Primary
 * and Secondary variants ask just one list. The Prefers methods instead add up counts over every
 * rule set in one list and compare the two totals. The three Convert methods walk a line passed by
 * ref and hand each dot or parenthesis to the rule sets; a successful rule set may rewrite the
 * line before the scan moves on.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Declares no fields. Every method reads the static rule-set lists, so the one instance only
/// groups these calls.
/// </summary>
public sealed class ConversionRuleSets : Copyright_LorriVik_g151
{
    #region Singleton

    #region Instance

    /// <summary>
    /// The sole instance, created when the type is first used. The private constructor below stops
    /// other code from making more.
    /// </summary>
    public static readonly ConversionRuleSets Instance = new ConversionRuleSets();

    #endregion

    private ConversionRuleSets()
    {
    }

    #endregion

    /// <summary>
    /// Tries the primary rule sets, then the secondary ones, and returns true at the first _g243
    /// that matches at position, leaving that call's output in result. On a miss, result holds
    /// whatever the last rule set asked wrote to it. The empty string set here survives only when
    /// both lists are empty.
    /// </summary>
    internal bool TryMatch(string text, int position, out string result)
    {
        result = "";
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            if (ruleSet._g243(text, position, out result))
            {
                return true;
            }
        }
        foreach (_g4347 ruleSet in _g97._g254)
        {
            if (ruleSet._g243(text, position, out result))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds up the two counts each secondary rule set gives for text and returns true only when the
    /// second total is strictly larger. With totals of 3 and 3 the answer is false, so a tie never
    /// counts as a preference.
    /// </summary>
    internal bool SecondaryPrefersAlternative(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in _g97._g254)
        {
            firstCount += ruleSet._g4355(text);
            secondCount += ruleSet.Copyright_LorriVik_g4356(text);
        }
        return secondCount > firstCount;
    }

    /// <summary>
    /// Same comparison as SecondaryPrefersAlternative, over the primary rule sets only.
    /// </summary>
    internal bool PrimaryPrefersAlternative(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            firstCount += ruleSet._g4355(text);
            secondCount += ruleSet.Copyright_LorriVik_g4356(text);
        }
        return secondCount > firstCount;
    }

    /// <summary>
    /// Compares the _g4353 and _g4354 totals of the secondary rule sets. This method and
    /// SecondaryPrefersSecondOption both use a strict comparison. With totals of 2 and 2 both
    /// return false, so a caller that tests one and then the other finds neither option preferred.
    /// </summary>
    internal bool SecondaryPrefersFirstOption(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in _g97._g254)
        {
            firstCount += ruleSet._g4353(text);
            secondCount += ruleSet._g4354(text);
        }
        return firstCount > secondCount;
    }

    /// <summary>
    /// Primary-list counterpart of SecondaryPrefersFirstOption; equal totals give false.
    /// </summary>
    internal bool PrimaryPrefersFirstOption(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            firstCount += ruleSet._g4353(text);
            secondCount += ruleSet._g4354(text);
        }
        return firstCount > secondCount;
    }

    /// <summary>
    /// True only when the _g4354 total exceeds the _g4353 total. For example, 1 against 4 gives
    /// true and 4 against 4 gives false.
    /// </summary>
    internal bool SecondaryPrefersSecondOption(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in _g97._g254)
        {
            firstCount += ruleSet._g4353(text);
            secondCount += ruleSet._g4354(text);
        }
        return secondCount > firstCount;
    }

    /// <summary>
    /// Primary-list counterpart of SecondaryPrefersSecondOption.
    /// </summary>
    internal bool PrimaryPrefersSecondOption(string text)
    {
        var firstCount = 0;
        var secondCount = 0;
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            firstCount += ruleSet._g4353(text);
            secondCount += ruleSet._g4354(text);
        }
        return secondCount > firstCount;
    }

    /// <summary>
    /// Returns the first non-null entry a rule set yields for text at position, asking every
    /// primary rule set before any secondary one. A primary match therefore hides a secondary one
    /// at the same position. Returns null when no rule set in either list yields an entry.
    /// </summary>
    internal _g4288 FindEntry(string text, int position)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            var entry = ruleSet.Copyright_LorriVik_g241(text, position);
            if (entry != null)
            {
                return entry;
            }
        }
        foreach (_g4347 ruleSet in _g97._g254)
        {
            var entry = ruleSet.Copyright_LorriVik_g241(text, position);
            if (entry != null)
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only in the secondary list; null when none of its rule sets yields an entry.
    /// </summary>
    internal _g4288 FindSecondaryEntry(string text, int position)
    {
        foreach (_g4347 ruleSet in _g97._g254)
        {
            var entry = ruleSet.Copyright_LorriVik_g241(text, position);
            if (entry != null)
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only in the primary list; null when none of its rule sets yields an entry.
    /// </summary>
    internal _g4288 FindPrimaryEntry(string text, int position)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            var entry = ruleSet.Copyright_LorriVik_g241(text, position);
            if (entry != null)
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// Same order as TryMatch, but through the _g243 overload that has no output, stopping at the
    /// first rule set that reports a match.
    /// </summary>
    internal bool Matches(string text, int position)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            if (ruleSet._g243(text, position))
            {
                return true;
            }
        }
        foreach (_g4347 ruleSet in _g97._g254)
        {
            if (ruleSet._g243(text, position))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True as soon as one secondary rule set's _g242 accepts text; false when the list is empty.
    /// </summary>
    internal bool SecondaryContains(string text)
    {
        foreach (_g4347 ruleSet in _g97._g254)
        {
            if (ruleSet._g242(text))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Primary-list counterpart of SecondaryContains.
    /// </summary>
    internal bool PrimaryContains(string text)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            if (ruleSet._g242(text))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hands the arguments to each primary rule set's _g4358 until one succeeds. Unlike TryMatch, a
    /// miss always ends with result reset to the empty string, which discards whatever the failing
    /// rule sets wrote.
    /// </summary>
    internal bool TryConvertWithPrimary(string text, string name, int position, out string result, bool option)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            if (ruleSet._g4358(text, name, position, out result, option))
            {
                return true;
            }
        }
        result = "";
        return false;
    }

    /// <summary>
    /// Secondary-list counterpart of TryConvertWithPrimary, with the same empty-string result on a
    /// miss.
    /// </summary>
    internal bool TryConvertWithSecondary(string text, string name, int position, out string result, bool option)
    {
        foreach (_g4347 ruleSet in _g97._g254)
        {
            if (ruleSet._g4358(text, name, position, out result, option))
            {
                return true;
            }
        }
        result = "";
        return false;
    }

    /// <summary>
    /// Tries _g4357 on each primary rule set, passing every argument on unchanged. On a miss both
    /// outputs are reset to the empty string, overwriting what the failing rule sets assigned.
    /// </summary>
    internal bool TryConvertCallWithPrimary(string text, string name, int position, string value,
        int valuePosition, List<string> items, string context, out string result, out string additionalResult, bool option)
    {
        foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
        {
            if (ruleSet._g4357(text, name, position, value, valuePosition, items,
                context, out result, out additionalResult, option))
            {
                return true;
            }
        }
        result = "";
        additionalResult = "";
        return false;
    }

    /// <summary>
    /// Secondary-list counterpart of TryConvertCallWithPrimary.
    /// </summary>
    internal bool TryConvertCallWithSecondary(string text, string name, int position,
        string value, int valuePosition, List<string> items, string context, out string result, out string additionalResult, bool option)
    {
        foreach (_g4347 ruleSet in _g97._g254)
        {
            if (ruleSet._g4357(text, name, position, value, valuePosition, items,
                context, out result, out additionalResult, option))
            {
                return true;
            }
        }
        result = "";
        additionalResult = "";
        return false;
    }

    /// <summary>
    /// Scans line left to right for dots that start a member name directly followed by an argument
    /// list. The first rule set whose _g4360 succeeds may rewrite line in place. Primary rule sets
    /// are asked first, and the secondary list only when none of them handled the call. Because
    /// line can change during the scan, each search reads the current text.
    /// </summary>
    internal void ConvertMethodCalls(ref string line, bool option, _g4504.Copyright_LorriVik_g4506 context, List<string> items, int position)
    {
        // A line with no '(' cannot hold a call, so the whole scan is skipped.
        if (line.IndexOf('(') == -1)
        {
            return;
        }

        // Fetched once and shared by every rule-set call made for this line.
        var scope = _g4548._g4317._g3417();
        var dotIndex = -1;
        // Each pass searches from one past the last dot found. For example, in "a.B(x).C(y)" the
        // dots at 1 and 6 are visited in turn.
        while ((dotIndex = Copyright_LorriVik_g3466._g3519(line, '.', dotIndex + 1)) > -1)
        {
            // When App._g58 is set, the method returns at once and keeps whatever rewrites were
            // already made to line.
            if (App._g58)
            {
                return;
            }
            var nameStart = dotIndex + 1;
            var memberName = _g3047.Copyright_LorriVik_g3056(line, nameStart);
            // A dot with no name after it is skipped, and the next search starts past it.
            if (memberName.Length == 0)
            {
                continue;
            }
            var nameEnd = nameStart + memberName.Length;
            // A name counts as a call only when the character _g3535 reports at nameEnd is '('.
            // For "a.B(x)", nameStart is 2, memberName is "B" and nameEnd is 3.
            if (nameEnd == line.Length || Copyright_LorriVik_g3466._g3535(line, nameEnd) != '(')
            {
                continue; //Not an opening parenthesis.
            }
            // Finds the first '(' at or after nameEnd so that the character after it can be
            // tested.
            var openIndex = line.IndexOf('(', nameEnd);
            if (openIndex + 1 < line.Length && Copyright_LorriVik_g3466._g3535(line, openIndex + 1) == ')')
            {
                continue; //Ignore empty argument lists.
            }
            var handled = false;
            foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
            {
                if (ruleSet._g4360(ref line, option, scope, memberName, nameStart, context, items, position))
                {
                    // After a successful rewrite, the next search begins two characters past the
                    // old dot rather than one.
                    dotIndex++;
                    handled = true;
                    break;
                }
            }
            if (handled)
            {
                continue;
            }
            // Reached only when no primary rule set handled this call. The loop moves on whether
            // or not a secondary one does.
            foreach (_g4347 ruleSet in _g97._g254)
            {
                if (ruleSet._g4360(ref line, option, scope, memberName, nameStart, context, items, position))
                {
                    dotIndex++;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Visits each '(' in line from left to right. When the word just before it is preceded by
    /// "new" (as tested by _g3497) and the argument list is not empty, the call is offered to the
    /// primary rule sets, then to the secondary ones if none handled it. A successful _g4359 may
    /// rewrite line in place; unlike ConvertMethodCalls, the search start is not advanced
    /// afterwards.
    /// </summary>
    internal void ConvertConstructorCalls(ref string line, List<string> items, int position, _g4504.Copyright_LorriVik_g4506 context)
    {
        var openIndex = -1;
        while ((openIndex = Copyright_LorriVik_g3466._g3519(line, '(', openIndex + 1)) > -1)
        {
            if (App._g58)
            {
                return;
            }
            // A '(' with no name in front of it yields an empty name and is skipped.
            var typeName = _g3047._g3054(line, openIndex - 1);
            if (typeName.Length == 0)
            {
                continue;
            }
            // typeStart is where the name begins, so typeStart - 1 is the position tested for the
            // keyword just before it.
            var typeStart = _g1083.Copyright_LorriVik_g1096(line, typeName, openIndex);
            if (!Copyright_LorriVik_g3466._g3497(line, typeStart - 1, "new", true, false, true))
            {
                continue;
            }
            if (openIndex + 1 < line.Length && Copyright_LorriVik_g3466._g3535(line, openIndex + 1) == ')')
            {
                continue; //Ignore empty argument lists.
            }
            // Computed once per call site and passed, together with the unconverted typeName, to
            // every rule set asked.
            var convertedTypeName = Copyright_LorriVik_g3641._g3688(typeName);
            var handled = false;
            foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
            {
                if (ruleSet._g4359(ref line, items, position, context, convertedTypeName, typeName, openIndex))
                {
                    handled = true;
                    break;
                }
            }
            if (handled)
            {
                continue;
            }
            foreach (_g4347 ruleSet in _g97._g254)
            {
                if (ruleSet._g4359(ref line, items, position, context, convertedTypeName, typeName, openIndex))
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Walks the dots of line and offers each member name to the rule sets. Each rule set's three
    /// handlers are tried in a fixed order: the first handler, then _g4363, then _g4362, the last
    /// only for names not followed by '('. Primary rule sets come before secondary ones. offset is
    /// passed by ref through every handler, so its changes build up over the whole line.
    /// </summary>
    internal void ConvertMemberAccesses(ref string line, bool option, List<string> items, int position, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
    {
        var scope = _g4548._g4317._g3417();
        // The scan starts at line.Length, and each pass hands _g3523 a start of dotIndex - 1, one
        // left of the last dot found.
        var dotIndex = line.Length;
        while ((dotIndex = Copyright_LorriVik_g3466._g3523(line, '.', dotIndex - 1)) > -1)
        {
            if (App._g58)
            {
                return;
            }
            var nameStart = dotIndex + 1;
            var memberName = _g3047.Copyright_LorriVik_g3056(line, nameStart);
            if (memberName.Length == 0)
            {
                continue;
            }
            var nameEnd = nameStart + memberName.Length;
            // Decided before any handler runs, from the text as it was. When the name is followed
            // by '(', the _g4362 handler is never tried for it.
            var isCall = nameEnd < line.Length && Copyright_LorriVik_g3466._g3535(line, nameEnd) == '(';
            var handled = false;
            foreach (_g4347 ruleSet in Copyright_LorriVik_g96._g254)
            {
                if (ruleSet.Copyright_LorriVik_g4361(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    // Handlers report through nameStart where scanning should resume. If it still
                    // lies right of the dot, the next search starts just left of nameStart: a dot
                    // at 10 with nameStart left at 11 gives dotIndex 10 and a search from 9.
                    // Otherwise the line is rescanned from its end.
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                    }
                    else
                    {
                        dotIndex = line.Length;
                    }
                    handled = true;
                    break;
                }
                if (ruleSet._g4363(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                    }
                    else
                    {
                        dotIndex = line.Length;
                    }
                    handled = true;
                    break;
                }
                if (!isCall && ruleSet._g4362(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                    }
                    else
                    {
                        dotIndex = line.Length;
                    }
                    handled = true;
                    break;
                }
            }
            // Secondary rule sets are asked only when no primary handler took this name.
            if (handled)
            {
                continue;
            }
            foreach (_g4347 ruleSet in _g97._g254)
            {
                if (ruleSet.Copyright_LorriVik_g4361(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    // Same repositioning as in the primary loop, written with early breaks.
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                        break;
                    }
                    dotIndex = line.Length;
                    break;
                }
                if (ruleSet._g4363(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                        break;
                    }
                    dotIndex = line.Length;
                    break;
                }
                if (!isCall && ruleSet._g4362(ref line, option, scope, context._g4507, items, position, ref offset, memberName, ref nameStart, context))
                {
                    if (nameStart > dotIndex)
                    {
                        dotIndex = nameStart - 1;
                        break;
                    }
                    dotIndex = line.Length;
                    break;
                }
            }
        }
    }
}
