/*
 * Records one parsed scope, its kind, text, indices and parameters, plus a lazily built
 * ScopeLines. The constructor derives the parameter count, whether the last parameter is params,
 * and a FuncScopeInformation for method and property scopes. Line tracking applies to
 * constructors, fields and properties, and only when linesIP is non-empty; I_scopeLines then
 * builds the ScopeLines once on first read. Apart from that cache, setScopeEnded is the only
 * change made after construction.
 */
using System.Collections.Generic;

class ScopeInformation
{
    private readonly string I_linesIP;
    private readonly string I_linesName;
    private readonly string I_linesExtraText;
    private readonly bool I_linesReplace;
    private bool I_linesCreated;
    private ScopeLines I_lines;
    public readonly ScopeDefinition I_type;
    public readonly string I_text;
    public readonly bool I_isInStaticClassOrStruct;
    public readonly string I_scopeText;
    public readonly bool I_isUsingLambdaReturn;
    public readonly int I_scopeIndex;
    public readonly bool I_isConstructor;
    public readonly bool I_defType;
    public readonly bool I_usesLines;
    public readonly MiscSharedParserInformation I_msharedParserInfo;
    public readonly FuncScopeInformation I_f0;
    public readonly int I_parameterCount;
    public readonly int I_funcOrStructScopeIndex;
    public readonly List<ParameterInfo> I_parameterList;
    public readonly bool I_lastParameterIsParams;
    public readonly bool I_isLambda;
    public readonly bool I_isIndentHeader;

    public bool I_hasScopeEndedAlready { get; private set; }


    public ScopeInformation(ScopeDefinition type, string text, string linesIP, bool defType, bool isInStaticClassOrStruct,
                            string scopeText, int scopeIndex, bool isLambda, bool isIndentHeader, string linesName,
                            string linesExtraText, List<ParameterInfo> parameterList, int funcScopeIndex,
                            MiscSharedParserInformation msharedParserInfo, bool isConstructor, bool linesReplace,
                            bool isUsingLambdaReturn)
    {
        I_text = text;
        I_type = type;
        I_defType = defType;
        I_isInStaticClassOrStruct = isInStaticClassOrStruct;
        I_scopeText = scopeText;
        I_scopeIndex = scopeIndex;
        I_isUsingLambdaReturn = isUsingLambdaReturn;
        I_parameterList = parameterList;

        // With a null list, funcScopeIndex is ignored and the count, scope index and params flag
        // stay 0 and false.
        if (I_parameterList != null)
        {
            I_parameterCount = I_parameterList.Count;
            I_funcOrStructScopeIndex = funcScopeIndex;
            // The count check avoids reading index -1 on an empty list.
            I_lastParameterIsParams = I_parameterCount > 0 && I_parameterList[I_parameterCount - 1].I_isParams;
        }

        I_isLambda = isLambda;
        I_isIndentHeader = isIndentHeader;
        I_msharedParserInfo = msharedParserInfo;

        // Scope kinds other than methods and properties leave I_f0 null.
        if (type == ScopeDefinition.Methods)
            I_f0 = new FuncScopeInformation(isConstructor, false, false, I_parameterCount > 0, I_parameterCount,
                                            I_funcOrStructScopeIndex, I_lastParameterIsParams, isInStaticClassOrStruct);
        else if (type == ScopeDefinition.Properties)
            I_f0 = new FuncScopeInformation(false, false, true, false, 0, 0, false, isInStaticClassOrStruct);

        I_isConstructor = isConstructor;
        I_linesIP = linesIP;
        I_linesReplace = linesReplace;
        I_linesName = linesName;
        I_linesExtraText = linesExtraText;
        I_usesLines = isConstructor || type == ScopeDefinition.Fields || type == ScopeDefinition.Properties;

        // An empty linesIP turns line tracking off even for constructors, so I_scopeLines never
        // builds lines for it.
        if (I_usesLines && I_linesIP.Length == 0)
            I_usesLines = false;
    }


    public void setScopeEnded()
    {
        I_hasScopeEndedAlready = true;
    }


    /// <summary>
    /// Read live from the shared parser info, so it follows the parser's current line rather than
    /// the line at construction.
    /// </summary>
    public int I_lineIndex { get { return I_msharedParserInfo.I_lineIndex; } }


    public ScopeLines I_scopeLines
    {
        get
        {
            // Built at most once; when line tracking is off this returns null.
            if (I_usesLines && !I_linesCreated && I_linesIP.Length > 0)
            {
                I_lines = new ScopeLines(I_linesIP, I_linesName, I_linesExtraText, I_msharedParserInfo, I_linesReplace);
                I_linesCreated = true;
            }
            return I_lines;
        }
    }
}
