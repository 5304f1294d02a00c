/// <summary>
/// Parameter record on top of VariableInformation that keeps a LinesReference in step with its
/// lines fields. The constructor and setLines both rebuild it through updateLinesReference, which
/// leaves it null whenever the shared parser info skips lines or uses dummy lines.
/// resolveLinesReference runs LinesResolver on local copies of the fields, returning a new
/// reference on success and the stored one otherwise, so resolving never changes the parameter's
/// own fields.
/// </summary>
class ParameterInfo : VariableInformation
{
    public LinesReference I_linesReference { get; private set; }


    public ParameterInfo(string linesIP, string linesName, string linesExtraText, string type, string name,
                         bool isRef, bool isOut, MiscSharedParserInformation msharedParserInfo, bool isParams)
        : base(linesIP, name, isRef, isOut, isParams, linesName, linesExtraText, type, msharedParserInfo)
    {
        updateLinesReference();
    }


    public new ParameterInfo I_parent
    {
        get { return (ParameterInfo)base.I_parent; }
    }


    private void updateLinesReference()
    {
        if (I_msharedParserInfo.I_skipLines || I_msharedParserInfo.I_usingDummyLines)
        {
            I_linesReference = null;
            return;
        }

        I_linesReference = new LinesReference(I_linesIP, I_linesName, I_linesExtraText);
    }


    public void setLines(string linesIP, string linesName, string linesExtraText)
    {
        // The shared parser info is reset before the new fields are stored and the reference
        // rebuilt.
        I_msharedParserInfo.resetLines();
        I_linesIP = linesIP;
        I_linesName = linesName;
        I_linesExtraText = linesExtraText;
        updateLinesReference();
    }


    public LinesReference resolveLinesReference(string text, string scopeText)
    {
        string linesIP = I_linesIP;
        string linesName = I_linesName;
        string linesExtraText = I_linesExtraText;

        if (LinesResolver.tryResolve(scopeText, I_msharedParserInfo, text, ref linesIP, ref linesName, ref linesExtraText, false))
            return new LinesReference(linesIP, linesName, linesExtraText);

        return I_linesReference;
    }
}
