/// <summary>
/// Builds a raw string segment's StringConversionResult once, from the constructor. ConvertSegment
/// reads ContentLiteral, NormalizedContent and OptionalSwitchElement from the base LiteralSegment,
/// and lets StatementConverter.KeepTokensOnOneLine adjust all three together when
/// MaintainStringTokensOnOneLine is set and the content literal is non-empty. Previous hides the
/// base property and casts it, which throws if the previous segment is another type.
/// </summary>
internal sealed class RawStringSegment : LiteralSegment
{

    public StringConversionResult Result { get; private set; }

    public RawStringSegment(string value, string lineIndent, string trimmableExtraWhitespace, string contentLiteral, SegmentOwner parent, bool isFirstSegmentOnLine) : base(value, isFirstSegmentOnLine, lineIndent, trimmableExtraWhitespace, contentLiteral, parent)
    {
        ConvertSegment();
    }

    public new RawStringSegment Previous
    {
        get
        {
            return (RawStringSegment)(object)base.Previous;
        }
    }

    protected override void ConvertSegment()
    {
        string interpolatedPart = ContentLiteral;
        string stringFormatArgumentPart = NormalizedContent;
        string optionalSwitchElement = OptionalSwitchElement;
        if (Options.General.MaintainStringTokensOnOneLine && interpolatedPart.Length > 0) // if MaintainStringTokensOnOneLine and there is content
            StatementConverter.KeepTokensOnOneLine(ref interpolatedPart, ref stringFormatArgumentPart, ref optionalSwitchElement);

        Result = new StringConversionResult(stringFormatArgumentPart, optionalSwitchElement, interpolatedPart);
    }
} // end class RawStringSegment
