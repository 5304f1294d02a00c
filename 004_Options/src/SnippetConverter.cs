/*
 * Abstract base that holds one snippet's conversion state: output and context strings in C# and
 * Python forms, loop flags, and a StringConverter whose flags control identifier lookup.
 * GetQualifiedIdentifier picks a method name or a reference type from the input, seeds
 * AdditionalConverter.GetIdentifierInfo with the current output and context, and returns the
 * adjusted strings when it succeeds.
 */
using System;

internal abstract class SnippetConverter
{
    protected int _tokenNumber = 0;
    protected bool _convertComments;
    protected int _position;

    public StringConverter StringConverter { get; protected set; }
    public bool IsDoLoop { get; protected set; }
    public bool IsForLoop { get; protected set; }
    public bool IsForeLoop { get; protected set; }

    public bool GetQualifiedIdentifier(string csInput, out string pyOutput, out string pyPrecedingContext, out string pyFollowingContext, bool isTypeOfExpression = false)
    {
        if (StringConverter.HandleAllReferenceTypeMethodNames || StringConverter.HandleQualifiedIdentifiers)
        {
            string csReferenceType = "";
            string csMethodName = "";
            // Input containing a dot, such as "a.b", takes the qualified-identifier path when that
            // flag is on; otherwise the reference type is looked up, so at most one of the two
            // strings is non-empty.
            if (StringConverter.HandleQualifiedIdentifiers && csInput.IndexOf('.') > -1)
                csMethodName = IdentifierParser.GetIdentifierWithoutDelimiter(csInput);
            else if (StringConverter.HandleAllReferenceTypeMethodNames)
                csReferenceType = AdditionalConverter.GetReferenceType(csInput);
            string csTempOuput, csTempPrecedingContext, csTempFollowingContext;
            // typeof expressions start from PyOutput and PyPrecedingContext instead of the C#
            // strings, but both branches use CsFollowingContext.
            if (isTypeOfExpression)
            {
                csTempOuput = PyOutput;
                csTempPrecedingContext = PyPrecedingContext;
                csTempFollowingContext = CsFollowingContext;
            }
            else
            {
                csTempOuput = CsOutput;
                csTempPrecedingContext = CsPrecedingContext;
                csTempFollowingContext = CsFollowingContext;
            }
            if (AdditionalConverter.GetIdentifierInfo(csReferenceType, StringConverter, csMethodName, ref csTempOuput, ref csTempPrecedingContext, ref csTempFollowingContext, isTypeOfExpression))
            {
                pyOutput = csTempOuput;
                pyPrecedingContext = csTempPrecedingContext;
                pyFollowingContext = csTempFollowingContext;
                return true;
            }
        }
        // When both flags are off or the lookup fails, all three outputs are empty strings and the
        // method returns false.
        pyOutput = "";
        pyPrecedingContext = "";
        pyFollowingContext = "";
        return false;
    }

    public string CsOutput { get; protected set; } = "";
    public string PyOutput { get; protected set; } = "";
    public string PyPrecedingContext { get; protected set; } = "";
    public string CsPrecedingContext { get; protected set; } = "";
    public string CsFollowingContext { get; protected set; } = "";
}
