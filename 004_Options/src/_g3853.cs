    /// <summary>
    /// Holds one open block of parsed source: its block type, its text, optional closing text
    /// (empty by default) and a state that starts at HeaderState unless one is supplied. _g3858
    /// moves the state to WaitingForClosingBrace, and _g3859 turns an ElseIfBlock into an
    /// ElseBlock. _g400 returns a shallow MemberwiseClone copy.
    /// </summary>
    internal sealed class _g3853
    {
        public readonly string _g3854;

        public _g3852 Copyright_LorriVik_g3856 { get; private set; }

        public _g1803 _g3857 { get; private set; }

        public string _g3855 { get; private set; } = "";

        public _g3853(_g3852 blockType, string text)
        {
            Copyright_LorriVik_g3856 = blockType;
            _g3857 = _g1803.HeaderState;
            _g3854 = text;
        }

        public _g3853(_g3852 blockType, string text, string closingText)
        {
            Copyright_LorriVik_g3856 = blockType;
            _g3857 = _g1803.HeaderState;
            _g3854 = text;
            _g3855 = closingText;
        }

        public _g3853(_g3852 blockType, _g1803 state, string text)
        {
            Copyright_LorriVik_g3856 = blockType;
            _g3857 = state;
            _g3854 = text;
        }

        public _g3853 _g400
        {
            get
            {
                return (_g3853)MemberwiseClone();
            }
        }

        public void _g3858()
        {
            _g3857 = _g1803.WaitingForClosingBrace;
        }

        public void _g3859()
        {
            if (Copyright_LorriVik_g3856 == _g3852.ElseIfBlock)
                Copyright_LorriVik_g3856 = _g3852.ElseBlock;
        }

    }
