/// <summary>
/// Represents one entry of a block stack: the block's kind, whether its header is done and it now
/// waits for a closing brace, an optional base type, and a class name taken from a definition
/// signature. Copy returns a shallow clone, so a saved state does not share the live object.
/// </summary>
class ClassType
{
    public BlockType Type { get; private set; }
    public BlockState State { get; private set; }
    string _className  = "";
    public readonly string DerivedFrom = "";

    public ClassType(BlockType _blockType) { Type = _blockType; State = BlockState.HeaderState; }
    public ClassType(BlockType _blockType, string underlyingType) { Type = _blockType; State = BlockState.HeaderState; DerivedFrom = underlyingType;}
    public ClassType(BlockType _blockType, BlockState _state) { Type = _blockType; State = _state; }
    public ClassType Copy { get { return (ClassType)this.MemberwiseClone(); } }

    public void MarkWaitingForClosingBrace() { State = BlockState.WaitingForClosingBrace; }
    public void ConvertElseIfToElse()
    {
        if (Type == BlockType.ElseIfBlock)
            Type = BlockType.ElseBlock;
    }
    /// <summary>
    /// This does nothing until SetClassName has stored a name. A line containing "::" is rebuilt as
    /// its indentation, the static keyword, the text after the last "::" (trailing colons and
    /// spaces removed, renamed if a replacement exists) and a colon. isStatic is true whenever a
    /// name is stored, even when the line has no "::".
    /// </summary>
    public void ApplyClassName(ref string line, out bool isStatic)
    {
        isStatic = false;
        if (_className.Length > 0)
        {
            int lastIndexOf = StringSearch.LastIndexOf(line, "::");
            if (lastIndexOf > -1)
            {
                string constructor = line.Substring(lastIndexOf + "::".Length).TrimEnd(new char[] { ':', ' ' });
                string replacement; if (NameReplacements.TryGetConvertedName(constructor, out replacement)) constructor = replacement;
                line = Utility.GetIndentation(line) + Keywords.Static + " " + constructor + ":";
            }
            isStatic = true;
        }
    }
    /// <summary>
    /// The class part is kept only when it is a known custom class name; otherwise any earlier name
    /// stays.
    /// </summary>
    public void SetClassName(ref string _defineSymbol)
    {
        int indexOf = _defineSymbol.IndexOf('(');
        string _class, _method, _group;
        if (SignatureParser.TryParse(TextHelper.Left(_defineSymbol, indexOf), out _class, out _method, out _group, false, false))
        {
            if (CustomNames.Instance.IsClassName(_class))
                _className = _class;
        }
    }
}
