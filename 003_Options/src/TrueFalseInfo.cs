/// <summary>
/// Holds a first and a second pair of true/false positions, where -1 means unset. The
/// code-and-member constructor fills the second pair when _g4014._g4015._g2857 succeeds and only
/// otherwise tries _g2855 for the first pair, so that constructor sets at most one pair.
/// MoveTrueToFalse and ClearSecondTrue adjust the pairs later.
/// </summary>
internal class TrueFalseInfo
{
    /// <summary>
    /// Every value starts at -1; HasFirst and HasSecond treat any value above -1 as present.
    /// </summary>
    public int FirstTrue { get; private set; } = -1;
    public int FirstFalse { get; private set; } = -1;
    public int SecondTrue { get; private set; } = -1;
    public int SecondFalse { get; private set; } = -1;

    public TrueFalseInfo()
    {
    }

    public TrueFalseInfo(string code, string member)
    {
        int secondTrue;
        int secondFalse;
        if (_g4014._g4015._g2857(code, member, out secondTrue, out secondFalse))
        {
            SecondTrue = secondTrue;
            SecondFalse = secondFalse;
        }
        else
        {
            int firstTrue;
            int firstFalse;
            if (_g4014._g4015._g2855(code, member, out firstTrue, out firstFalse))
            {
                FirstTrue = firstTrue;
                FirstFalse = firstFalse;
            }
        }

    }

    public TrueFalseInfo(int secondTrue, int secondFalse)
    {
        SecondTrue = secondTrue;
        SecondFalse = secondFalse;
    }

    public TrueFalseInfo(int firstTrue, int firstFalse, int secondTrue, int secondFalse)
    {
        FirstTrue = firstTrue;
        FirstFalse = firstFalse;
        SecondTrue = secondTrue;
        SecondFalse = secondFalse;
    }
    public TrueFalseInfo Clone
    {
        get
        {
            // All members are ints, so the copy is fully independent of the original.
            return (TrueFalseInfo)MemberwiseClone();
        }
    }

    public void ClearSecondTrue()
    {
        SecondTrue = -1;
    }

    public bool HasFirst
    {
        get
        {
            return (FirstTrue > -1 || FirstFalse > -1);
        }
    }

    public bool HasSecond
    {
        get
        {
            return (SecondTrue > -1 || SecondFalse > -1);
        }
    }

    /// <summary>
    /// Only one pair is moved, and the second pair takes priority. Example: SecondTrue 5 and
    /// SecondFalse 9 become SecondFalse 5 and SecondTrue -1, overwriting the 9 and leaving the
    /// first pair untouched.
    /// </summary>
    public void MoveTrueToFalse()
    {
        //Move the true info to the false side.
        if (SecondTrue > -1)
        {
            SecondFalse = SecondTrue;
            SecondTrue = -1;
        }
        else if (FirstTrue > -1)
        {
            FirstFalse = FirstTrue;
            FirstTrue = -1;
        }
    }
}
