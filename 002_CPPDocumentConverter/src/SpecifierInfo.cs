/*
 * Small value holders passed between conversion steps: text tagged with a position, a type
 * specifier with its template list and line, a mutable name pair, a token array with a validity
 * flag, and the details of a rectangular array use. Every type except NamePair sets its values
 * only in the constructor.
 */
using System;

internal class IndexedText
{
    public readonly int Index;
    public readonly string Text;
    public IndexedText(int _Index, string _Text)
    {
        Index = _Index;
        Text = _Text;
    }
}

internal class SpecifierInfo
{
    public readonly string UnqualifiedTypeName;
    public readonly string TemplateParameterList;
    public readonly int SpecifierLine;
    public SpecifierInfo(string _UnqualifiedTypeName, string _TemplateParameterList, int _SpecifierLine)
    {
        UnqualifiedTypeName = _UnqualifiedTypeName;
        TemplateParameterList = _TemplateParameterList;
        SpecifierLine = _SpecifierLine;
    }
}

internal class NamePair
{
    public string First { get; private set; }
    public string Second { get; private set; }

    public void SetFirst(string _First)
    {
        First = _First;
    }

    public void SetSecond(string _Second)
    {
        Second = _Second;
    }

    public NamePair()
    {
    }
}

internal class TokenListInfo
{
    public readonly string[] Tokens;
    public readonly bool IsValid;
    public TokenListInfo(string[] _Tokens, bool _IsValid)
    {
        Tokens = _Tokens;
        IsValid = _IsValid;
    }
}

/// <summary>
/// Records one rectangular array use: element type, rank, position, variable name, the dimensions
/// text and the source line.
/// </summary>
public class RCInfo
{
    public readonly string ElementType;
    public readonly string TemplateParameterList;
    public readonly int Dimensions;
    public readonly int Position;
    public readonly bool IsGenericType;
    public readonly bool UseDynamicArray;
    public readonly string VarName;
    public readonly string DimensionsString;
    public readonly int Line;
    public RCInfo(string _ElementType, string _TemplateParameterList, int _Dimensions, int _Position, bool NeedsInitialization, bool _UseDynamicArray, string _VarName, string _DimensionsString, int _Line)
    {
        ElementType = _ElementType;
        TemplateParameterList = _TemplateParameterList;
        Dimensions = _Dimensions;
        Position = _Position;
        // IsGenericType is filled from the constructor parameter named NeedsInitialization.
        IsGenericType = NeedsInitialization;
        UseDynamicArray = _UseDynamicArray;
        VarName = _VarName;
        DimensionsString = _DimensionsString;
        Line = _Line;
    }

    /// <summary>
    /// Each read returns a new RCInfo built from the same field values.
    /// </summary>
    public RCInfo GetACopy
    {
        get
        {
            return new RCInfo(ElementType, TemplateParameterList, Dimensions, Position, IsGenericType, UseDynamicArray, VarName, DimensionsString, Line);
        }
    }
}
