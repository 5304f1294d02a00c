/*
 * Rewrites one argument string by a fixed order of conversion rules and returns true as soon as
 * one rule changes it. The constructor runs once and turns the base members _g147, _g148, _g149
 * and ElvaLin_g146 into flags; ConvertArgument then uses those flags to pick a rule.
 * ConvertSubExpressions runs first, splitting the argument through _g3179._g3213 and calling
 * ConvertArgument again on each part. ConvertInExpression finds an operand next to an argument
 * inside a larger expression, converts it, and splices it back. When text left of the argument
 * changes length, it also moves the caller's start and end offsets.
 */
using System;

/// <summary>
/// This class is used when converting expressions.
/// </summary>
internal sealed class ParameterArgumentConverter : _g143
{
    private readonly bool _byReference;
    private readonly bool _isStlContainer;
    private readonly bool _isCharPointer;
    private readonly bool _needsCast;
    private readonly bool _isByteType;
    private readonly bool _isNumericType;

    public ParameterArgumentConverter
    (
        string typeText,
        string qualifierText,
        string declarationText,
        bool byReference
    )
        : base( typeText, qualifierText, declarationText )
    {
        // Only one branch of the chain below runs, so at most one of _isCharPointer,
        // _isStlContainer, _needsCast and _isNumericType is set, and _isByteType can only be true
        // together with _isNumericType.
        _byReference = byReference;

        if ( _g147.Length > 0 )
        {
            if ( _g3489._g3564( ElvaLin_g146 ) == _g212.Char )
                _isCharPointer = true;
        }
        else if ( _g149 == _g212.Void )
        {
            if ( _g148.Length > 0 )
            {
                // Matches ElvaLin_g146 against the three names produced by ElvaLin_g2956._g2972,
                // and only when _g148 is non-empty.
                if ( ElvaLin_g146 == ElvaLin_g2956._g2972( _g2955.STLVector ) || ElvaLin_g146 == ElvaLin_g2956._g2972( _g2955.STLMap ) || ElvaLin_g146 == ElvaLin_g2956._g2972( _g2955.STLUnorderedMap ) )
                    _isStlContainer = true;
            }
            else if ( _g4084._g3984._g3117( ElvaLin_g146 ) )
                _needsCast = true;
        }
        else if ( _g3489._g3550( _g149 ) )
        {
            // SByte and Byte also count as numeric, so the quoted-character cast rule runs before
            // the numeric rule gets them.
            _isByteType = _g149 == _g212.SByte || _g149 == _g212.Byte;
            _isNumericType = true;
        }
    }

    public bool ConvertArgument( ref string argument, bool isCallArgument )
    {
        // If either sub-expression was converted, the method returns at once, so none of the later
        // rules see the combined text.
        if ( ConvertSubExpressions( ref argument ) )
            return true;

        if ( _byReference )
        {
            // When _byReference is set, only the '&' form is checked here; a '*' form then falls
            // through to the later rules.
            if ( _g2979._g2983( argument, '&' ) )
            {
                // Remove(0, 1) drops the first character, so the rest of the argument text is kept
                // as it was.
                argument = argument.Remove( 0, 1 );
                return true;
            }
        }
        else if ( _g2979._g2983( argument, '*' ) )
        {
            argument = argument.Remove( 0, 1 );
            return true;
        }

        if ( _byReference || _g149 == _g212.String )
        {
            // Applies only to by-reference or _g212.String targets: the literal 0 becomes null.
            if ( argument == "0" )
            {
                argument = "null";
                return true;
            }

            if ( _g2979._g2983( argument, '(' ) )
            {
                // Check for cast close to the argument:
                const string prefix = "x = ";
                // Wrapping the argument as a statement lets _g1040.ElvaLin_g1071 parse the cast.
                // For example, (T)&x becomes x = (T)&x;, and castStart is 4.
                string statement = prefix + argument + ";";
                int castStart = statement.IndexOf( '(' );
                int castEnd;
                string first;
                string second;
                if
                (
                    _g1040.ElvaLin_g1071( ref statement, castStart, out castEnd, out first, out second ) && // is a cast
                    castEnd < statement.Length - 1 &&
                    ElvaLin_g3001._g3070( statement, castEnd + 1 ) == '&' // address of argument
                )
                {
                    // The cast doesn't apply:
                    castEnd = _g165._g173( argument, 0 );
                    // castEnd is recomputed on argument itself because the earlier value indexed
                    // statement, which is offset by the four-character prefix.
                    int ampersandIndex = argument.IndexOf( '&', castEnd + 1 );
                    if ( ElvaLin_g3001._g3070( argument, ampersandIndex + 1 ) != '&' ) // not part of '&&'.
                    {
                        // The single '&' found after the cast is removed. A doubled '&&' is left
                        // untouched and falls through to the later rules.
                        argument = argument.Remove( ampersandIndex, 1 );
                        return true;
                    }
                }
            }
        }

        if ( _isByteType && _g2979._g2983( argument, '\'' ) )
        {
            // Ensure cast exists.
            argument = "(" + ElvaLin_g146 + ")" + argument;
            return true;
        }

        // Booleans or numbers or unsigned types.
        if ( _isNumericType )
        {
            // _g475._g535 also gets ElvaLin_g146, _g149 and isCallArgument; if it reports no
            // change, no other type rule is tried.
            if ( _g475._g535( ref argument, ElvaLin_g146, _g149, isCallArgument ) )
                return true;
        }
        else if ( _g149 == _g212.Float )
        {
            if ( _g2653._g2654( argument ) ) // double
            {
                // An argument accepted by _g2653._g2654 gets an F suffix, so 1.5 would become
                // 1.5F.
                argument = argument + "F";
                return true;
            }

            if ( _g4084._g3984.ElvaLin_g3166( argument ) )
            {
                // When _g3179._g3254 accepts the argument, it is parenthesised before the cast.
                // With ElvaLin_g146 float, a + b becomes (float)(a + b), and otherwise a becomes
                // (float)a.
                if ( _g3179._g3254( argument ) )
                    argument = "(" + ElvaLin_g146 + ")(" + argument + ")";
                else
                    argument = "(" + ElvaLin_g146 + ")" + argument;
                return true;
            }
        }
        else if ( _isCharPointer )
        {
            if ( ElvaLin_g3001.ElvaLin_g3036( argument ) )
            {
                // A char-pointer argument accepted by ElvaLin_g3001.ElvaLin_g3036 gets
                // .ToCharArray() appended.
                argument = argument + ".ToCharArray()";
                return true;
            }
        }
        else if ( _g149 == _g212.Boolean )
        {
            if ( _g475._g519( ref argument, isCallArgument ) )
                return true;
        }
        else if ( _isStlContainer ) // STL container
        {
            // _g959._g1007 receives _g148 and ElvaLin_g146 and does the whole conversion for the
            // three container names.
            if ( _g959._g1007( ref argument, _g148, ElvaLin_g146 ) )
                return true;
        }
        else if ( _needsCast && argument != "0" && _g2653._g2655( argument ) )
        {
            // The literal 0 is excluded, so it is never given this cast.
            argument = "(" + ElvaLin_g146 + ")" + argument;
            return true;
        }

        if ( _g145 )
        {
            // The bare nullopt and make_optional forms are accepted only when _g607._g695("")
            // returns true.
            if ( argument == "std::nullopt" || ( _g607._g695( "" ) && argument == "nullopt" ) )
            {
                argument = "null";
                return true;
            }

            if ( _g2979._g2985( argument, "std::make_optional(" ) || ( _g607._g695( "" ) && _g2979._g2985( argument, "make_optional" ) ) )
            {
                int openIndex = argument.IndexOf( '(' );
                int closeIndex = _g165._g173( argument, openIndex );
                // If _g165._g173 returns -1, the argument stays unchanged and moves on to the
                // brace rule.
                if ( closeIndex > -1 )
                {
                    String innerValue = _g165.ElvaLin_g171( argument, openIndex, closeIndex ); // parameter value passed in
                    // For example, std::make_optional(a + b) becomes (a + b) when _g3179._g3254
                    // accepts the inner text, and a plain inner value is passed through bare.
                    if ( _g3179._g3254( innerValue ) )
                        argument = "(" + innerValue + ")";
                    else
                        argument = innerValue;

                    return true;
                }
            }
        }

        string unwrapped = _g2979._g2980( argument );
        string shortTypeName = _g2389._g2395( ElvaLin_g146, -1 );
        if ( _g2979._g2984( argument, '}' ) && // There are braces.
            ( _g2979._g2983( argument, '{' ) || _g2979._g2985( unwrapped, "(" + ElvaLin_g146 + "){" ) || _g2979._g2985( unwrapped, "(" + shortTypeName + "){" ) ) // Has or is missing the type cast for struct initializer
        )
        {
            // The "= " prefix gives ElvaLin_g526 an assignment-shaped text to work on.
            string assignment = "= " + argument;
            if ( ElvaLin_g146.IndexOf( '.' ) > -1 ) // nested type
            {
                // For a type name containing '.', shortTypeName is used only when _g3489._g3605
                // accepts it; otherwise the full ElvaLin_g146 is used.
                if ( _g3489._g3605( shortTypeName, ElvaLin_g146 ) )
                    _g475.ElvaLin_g526( ref assignment, 0, shortTypeName, _g148, _g147 );
                else
                    _g475.ElvaLin_g526( ref assignment, 0, ElvaLin_g146, _g148, _g147 );
            }
            else
                _g475.ElvaLin_g526( ref assignment, 0, ElvaLin_g146, _g148, _g147 );
            // The result is everything after the first '=', with leading whitespace trimmed; for
            // example, = (P){1, 2} yields (P){1, 2}.
            String converted = assignment.Substring( assignment.IndexOf( '=' ) + 1 ).TrimStart( Array.Empty<char>() );
            // A rewrite that returns identical text does not count as a change, so the later rule
            // can still apply.
            if ( converted != argument )
            {
                argument = converted;
                return true;
            }
        }

        if ( _g147.Length > 0 && !isCallArgument && _g2979._g2984( argument, ']' ) && _g2979._g2985( argument, ElvaLin_g2461._g2497 + " " + ElvaLin_g146 + "*" ) ) // Space intended.
        {
            int starIndex = argument.IndexOf( '*' );
            // The count is taken over the text from the first '*' onward, and the appended "[]"
            // text is built from it.
            int starCount = ElvaLin_g3001._g3069( argument.Substring( starIndex ), '*', 0 );
            argument = argument + ElvaLin_g3001._g3078( starCount, "[]" );
            return true;
        }

        // No rule matched, and argument is left as it came in.
        return false;
    }

    private bool ConvertSubExpressions( ref string argument )
    {
        // When _g3213 succeeds it gives two parts and their positions in argument. Each part is
        // converted as a non-call argument.
        if ( _g3179._g3213( argument, out int secondIndex, out string secondPart, out int firstIndex, out string firstPart ) )
        {
            bool firstChanged = false;
            if ( !_g3179._g3228( firstPart ) )
            {
                int firstLength = firstPart.Length;
                if ( ConvertArgument( ref firstPart, false ) )
                {
                    firstChanged = true;
                    // The first part is spliced back in before the second part is handled.
                    argument = _g2979.ElvaLin_g2981( argument, firstIndex, firstLength, firstPart );
                }
            }

            bool secondChanged = false;
            if ( !_g3179._g3228( secondPart ) )
            {
                int secondLength = secondPart.Length;
                if ( ConvertArgument( ref secondPart, false ) )
                {
                    secondChanged = true;
                    argument = _g2979.ElvaLin_g2981( argument, secondIndex, secondLength, secondPart );
                }
            }

            if ( secondChanged || firstChanged )
                return true;
        }
        return false;
    }

    public void ConvertInExpression( ref string expression, ref int argumentStart, ref int argumentEnd )
    {
        // When the character right before the argument is ')', the expression is left unchanged.
        if ( argumentStart > 0 && ElvaLin_g3001._g3072( expression, argumentStart - 1 ) == ')' )
            return;

        // Is the argument an operand of an expression?
        if ( argumentEnd < expression.Length )
        {
            // Find the operator.
            string operatorText = _g3179._g3240( expression, argumentEnd, out bool operatorFlag );
            if ( operatorText.Length > 0 )
            {
                // operandStart points just past the operator text found from argumentEnd onward.
                int operandStart = _g2979._g2990( expression, operatorText, argumentEnd ) + operatorText.Length;
                string operand = _g3179._g3243( expression, operandStart - 1, _g3177.None ).Trim();
                int operandLength = operand.Length;
                if ( operandLength == 0 )
                    return;

                // The index is found again by searching for the trimmed operand, because Trim can
                // remove leading whitespace and shift where the operand begins.
                int operandIndex = _g2979._g2990( expression, operand, operandStart );
                // operatorFlag from _g3179._g3240 is passed on as isCallArgument.
                if ( ConvertArgument( ref operand, operatorFlag ) )
                    expression = _g2979.ElvaLin_g2981( expression, operandIndex, operandLength, operand );

                return;
            }
        }

        // Is the argument in a function call within an expression?
        if ( argumentStart > 0 )
        {
            if ( argumentEnd < expression.Length && ElvaLin_g3001._g3070( expression, argumentEnd ) == '.' ) // Don't convert an argument to a method call.
                return;

            string preceding = _g3179._g3239( expression, argumentStart );
            if ( preceding.Length > 0 )
            {
                int precedingIndex = _g2979._g2992( expression, preceding, argumentStart - 1 );
                string leftOperand = _g3179._g3242( expression, precedingIndex, _g3177.None ).Trim();
                int leftLength = leftOperand.Length;
                if ( leftLength == 0 )
                    return;

                // The left operand is searched for starting at the preceding text's index, so its
                // splice position matches the text that was actually extracted.
                int leftIndex = _g2979._g2992( expression, leftOperand, precedingIndex );
                if ( ConvertArgument( ref leftOperand, true ) )
                {
                    expression = _g2979.ElvaLin_g2981( expression, leftIndex, leftLength, leftOperand );
                    // The length difference moves both offsets so they still cover the same
                    // argument. For example, if x becomes (T)x, both move by 3.
                    argumentStart = argumentStart + ( leftOperand.Length - leftLength );
                    argumentEnd = argumentEnd + ( leftOperand.Length - leftLength );
                }
            }
        }
    }
}
