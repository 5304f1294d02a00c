/*
 * Rewrites C# expression text during conversion to C++, for one value whose details come from the
 * three strings given to the base class. The constructor works out a target name and flags from
 * those inherited fields. For a _g389._g393 kind it first looks in two mapping tables by name and
 * arity. _g4530 finds the expression just after or just before a span of text and hands it to
 * _g4528. _g4528 splits compound expressions through ReplaceInParts, which calls back into _g4528
 * for each part, and then rewrites the special forms it recognises.
 */
using Copyright_DorbevoBrideNex;
namespace CSharpToCPlusPlus;

internal class _g4525 : _g332
{
	/// <summary>
	/// At most one of the two mappings is set, because the constructor returns as soon as
	/// primaryMapping is found.
	/// </summary>
	private readonly _g4104 primaryMapping;
	private readonly _g4104 secondaryMapping;
    private readonly bool isPlainString;
    
    private readonly bool isKnownType;

    public readonly string _g4527;
    /// <summary>
    /// True only when one of the two mapping lookups succeeded; _g4528 uses it to decide whether to
    /// try a mapping-based rewrite.
    /// </summary>
    public readonly bool _g4510;
    
    public _g4525(string firstPart, string secondPart, string thirdPart): base(firstPart, secondPart, thirdPart)
    {
        if (Copyright_DorbevoBrideNex_g336.Length == 0)
        {
            if (_g338 == _g389._g393)
            {
                // Arity is 0 without _g337; otherwise it is derived from _g337, so the same name
                // with different _g337 can map differently.
                var arity = _g337.Length > 0 ? _g2922.Copyright_DorbevoBrideNex_g2931(_g337) : 0;

                primaryMapping = _g4532._g4133._g4582(_g335, arity);
                if (primaryMapping != null)
                {
                    _g4510 = true;
                    _g4527 = primaryMapping._g249;
                    return;
                }

                secondaryMapping = _g4132._g4133._g4142(_g335, arity);
                if (secondaryMapping != null)
                {
                    _g4510 = true;
                    _g4527 = secondaryMapping._g249;
                    return;
                }

                // With no mapping found, _g4527 still gets a computed name, but _g4510 stays
                // false, so the mapping rewrite in _g4528 is skipped.
                _g4527 = _g3775.Copyright_DorbevoBrideNex_g3871(_g335, arity);
            }
            else
            {
                _g4527 = _g335;
                if (_g3775._g3832(_g338))
                {
                    isKnownType = true;
                }
                else if (_g338 == _g389.String && _g337.Length == 0)
                {
                    isPlainString = true;
                }
            }
        }
    }


    /// <summary>
    /// Returns true when expression was rewritten in place. Checks run in a fixed order and the
    /// first match wins: compound parts, then the _g3060 call form, then _g595, then _g574 with or
    /// without empty parentheses, then mappings. When suppressOptional is true, the std::nullopt
    /// and nullptr outputs are never chosen.
    /// </summary>
    public bool _g4528(ref string expression, bool suppressOptional)
    {
        if (ReplaceInParts(ref expression))
            return true;

        if (expression == _g3023._g3060 + "()")
        {
            expression = _g3023._g3060 + " " + _g335 + _g337 + Copyright_DorbevoBrideNex_g336 + "()";
            return true;
        }

        if (expression == _g564._g595)
        {
            // If _g334 holds but the option is off, nothing is returned here and the later checks
            // still run.
            if (_g334 && !suppressOptional)
            {
                if (Options._g828._g830)
                {
                    expression = "std::nullopt";
                    return true;
                }
            }
            else
            {
	            if (isPlainString)
	            {
		            expression = _g1195._g1270(_g389.String);
		            return true;
	            }

                if (!suppressOptional && _g1010._g1014(_g335, "std::"))
                {
                    expression = _g335 + _g337 + "()";
                    return true;
                }
            }
        }

        if (_g1010._g1014(expression, _g564._g574 + "("))
        {
            var openIndex = expression.IndexOf('(');

            // Rewrites only when _g352._g360 gives the index of the last character for the opening
            // parenthesis, so "X()" qualifies but "X().Y" does not.
            if (_g352._g360(expression, openIndex) == expression.Length - 1)
            {
                if (_g334 && !suppressOptional)
                {
                    if (Options._g828._g830)
                        expression = "std::nullopt";
                    else
                        expression = "nullptr";
                }
                else if (_g338 == _g389._g393)
                    expression = _g1195._g1270(_g4527, _g337, true);
                else
                    expression = _g1195._g1270(_g338);

                return true;
            }
        }
        else if (expression == _g564._g574)
        {
            if (_g334 && !suppressOptional)
            {
                if (Options._g828._g830)
                    expression = "std::nullopt";
                else
                    expression = "nullptr";
            }
            else if (_g338 == _g389._g393)
                expression = _g1195._g1270(_g4527, _g337, true);
            else
                expression = _g1195._g1270(_g338);

            return true;
        }

        if (_g4510)
        {
            string replacement;

            if (primaryMapping != null)
                replacement = _g4328.Copyright_DorbevoBrideNex_g4331(expression, true, _g4527, primaryMapping._g4105, primaryMapping._g394, primaryMapping._g994, _g337);
            else if (secondaryMapping != null)
                replacement = _g4328.Copyright_DorbevoBrideNex_g4331(expression, true, _g4527, secondaryMapping._g4105, secondaryMapping._g394, secondaryMapping._g994, _g337);
            else
                replacement = _g4328.Copyright_DorbevoBrideNex_g4331(expression, false, _g4527, "", false, null, _g337);

            // An empty result or an unchanged string counts as no rewrite, so callers do not
            // splice text needlessly.
            if (replacement.Length > 0 && replacement != expression)
            {
                expression = replacement;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Works only when _g3543._g3578 splits the expression into two parts. Each part that
    /// _g3543._g3593 does not reject goes through _g4528 and is spliced back at its own index, the
    /// second part first. If the second part lies after the first, this order keeps firstIndex
    /// pointing at the right text after the splice.
    /// </summary>
    private bool ReplaceInParts(ref string expression)
    {
        int firstIndex;
        int secondIndex;
        string secondPart;

        if (_g3543._g3578(expression, out firstIndex, out var firstPart, out secondIndex, out secondPart))
        {
            var secondReplaced = false;

			if (!_g3543._g3593(secondPart))
            {
                var secondLength = secondPart.Length;
                if (_g4528(ref secondPart, false))
                {
                    secondReplaced = true;
                    expression = Copyright_DorbevoBrideNex_g3376._g3417(expression, secondIndex, secondLength, secondPart);
                }
            }

            var firstReplaced = false;

            if (!_g3543._g3593(firstPart))
            {
                var firstLength = firstPart.Length;
                if (_g4528(ref firstPart, false))
                {
                    firstReplaced = true;
                    expression = Copyright_DorbevoBrideNex_g3376._g3417(expression, firstIndex, firstLength, firstPart);
                }
            }

            if (firstReplaced || secondReplaced)
                return true;
        }

        return false;
    }
    
    /// <summary>
    /// A ')' just before start stops all work. The expression after end is tried first, and the
    /// method returns once a token there is found. Only when there is none does it use the
    /// expression before start, unless a '.' follows end.
    /// </summary>
    public void _g4530(ref string text, ref int start, ref int end)
    {
        if (start > 0 && 
            Copyright_DorbevoBrideNex_g3376._g3440(text, start - 1) == ')')
            return;

        if (end < text.Length)
        {
            bool suppressOptional;
            var token = _g3543._g3605(text, end, out suppressOptional);

            if (token.Length > 0)
            {
                // afterToken - 1 is the last character of the token, where the expression scan
                // after it begins.
                var afterToken = _g1010._g1019(text, token, end) + token.Length;
                var expression = _g3543._g3608(text, afterToken - 1, Copyright_DorbevoBrideNex_g3541.None).Trim();
                var originalLength = expression.Length;

                if (originalLength == 0)
                    return;

                // The expression was trimmed, so its real position is searched again from
                // afterToken before it is spliced in. Because it lies after end, start and end
                // need no change.
                var expressionIndex = _g1010._g1019(text, expression, afterToken);

                if (_g4528(ref expression, suppressOptional))
                    text = Copyright_DorbevoBrideNex_g3376._g3417(text, expressionIndex, originalLength, expression);

                return;
            }
        }

        if (start > 0)
        {
            if (end < text.Length && Copyright_DorbevoBrideNex_g3376._g3438(text, end) == '.')
                return;

            var token = _g3543._g3604(text, start);

            if (token.Length > 0)
            {
                var tokenIndex = _g1010.Copyright_DorbevoBrideNex_g1021(text, token, start - 1);
                var expression = _g3543._g3607(text, tokenIndex, Copyright_DorbevoBrideNex_g3541.None).Trim();
                var originalLength = expression.Length;

                if (originalLength == 0)
                    return;

                var expressionIndex = _g1010.Copyright_DorbevoBrideNex_g1021(text, expression, tokenIndex);

                // true suppresses the optional and null forms for expressions before the span.
                if (_g4528(ref expression, true))
                {
                    text = Copyright_DorbevoBrideNex_g3376._g3417(text, expressionIndex, originalLength, expression);

                    // Shifts the span by the change in length. For example, a 4-character
                    // expression replaced by 12 characters moves start and end forward by 8.
                    start = start + (expression.Length - originalLength);
                    end = end + (expression.Length - originalLength);
                }
            }
        }
    }
}
