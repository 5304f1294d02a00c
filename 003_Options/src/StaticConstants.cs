/*
 * Holds shared helpers for the conversion pipeline: a cached indentation string sized from the
 * options, a counter that yields unique temporary variable names, and save-and-restore of state
 * across conditional-compilation directives. It also normalises quotes, compares lists, gives
 * ordinal words and runs several character-level string routines. The padding and the counter are
 * static and persist across calls. ResetEmptySpacePadding must therefore run after the indent size
 * changes, and ResetTempVariableIndex before a fresh naming run.
 */
using System;
using System.Collections.Generic;

static class StaticConstants
{
    public const int SerialNumberLength = 15;
    public const string IgnoreMarker = "ignore";
    public const string TempFlagPrefix = "DorbevoTempFlag_";
    public const string GlobalScope = "DorbevoGlobalScope";
    private static string _emptySpacePadding;
    private static int _tempVariableIndex;
    static StaticConstants() { ResetEmptySpacePadding(); }
    /// <summary>
    /// The option is read again on each call; e.g. 4 spaces per indent caches a four-space string,
    /// which EmptySpacePadding returns until the next reset.
    /// </summary>
    public static void ResetEmptySpacePadding()
    {
      _emptySpacePadding = "".PadLeft(Options.Instance.SpacesPerIndent, ' ');
    }
    public static string EmptySpacePadding { get { return _emptySpacePadding; } }
    /// <summary>
    /// Keeps two parallel stacks in step. An opening directive pushes copies of the code state and
    /// directive state when its section is processed, or null placeholders otherwise, so the
    /// matching end pops both exactly once. An else or elif restores the state saved at the
    /// opening, so each branch starts from the same state instead of where the previous branch
    /// ended. A null top leaves the current state as it is. The VB and C-style paths differ only in
    /// how the directives are spelled.
    /// </summary>
    public static void ProcessConditionalDirective(string line, List<string> _lines, int i, Stack<CodeState> codeBlockStates, ref CodeState state, Stack<ProcessDirectiveState> processDirectiveStates)
    {
      if (App.IsVbNetSource)
      {
        if (StringSearch.StartsWith(line, "#If"))
        {
          if (ProcessDirective.ShouldProcess(_lines, i + 1))
          {
            codeBlockStates.Push(state.Copy);
            processDirectiveStates.Push(ProcessDirectiveState.Instance.Copy);
          }
          else
          {
            codeBlockStates.Push(null);
            processDirectiveStates.Push(null);
          }
        }
        else if (StringSearch.StartsWith(line, "#Else"))
        {
          if (codeBlockStates.Count > 0 && codeBlockStates.Peek() != null)
            state = codeBlockStates.Peek().Copy;
          if (processDirectiveStates.Count > 0 && processDirectiveStates.Peek() != null)
            ProcessDirectiveState.Instance = processDirectiveStates.Peek().Copy;
        }
        else if (StringSearch.StartsWith(line, "#End If"))
        {
          if (codeBlockStates.Count > 0)
            codeBlockStates.Pop();
          if (processDirectiveStates.Count > 0)
            processDirectiveStates.Pop();
        }
      }
      else
      {
        if (StringSearch.StartsWith(line, "#if"))
        {
          if (ProcessDirective.ShouldProcess(_lines, i + 1))
          {
            codeBlockStates.Push(state.Copy);
            processDirectiveStates.Push(ProcessDirectiveState.Instance.Copy);
          }
          else
          {
            codeBlockStates.Push(null);
            processDirectiveStates.Push(null);
          }
        }
        else if (StringSearch.StartsWith(line, "#else") || StringSearch.StartsWith(line, "#elif"))
        {
          if (codeBlockStates.Count > 0 && codeBlockStates.Peek() != null)
            state = codeBlockStates.Peek().Copy;
          if (processDirectiveStates.Count > 0 && processDirectiveStates.Peek() != null)
            ProcessDirectiveState.Instance = processDirectiveStates.Peek().Copy;
        }
        else if (StringSearch.StartsWith(line, "#endif"))
        {
          if (codeBlockStates.Count > 0)
            codeBlockStates.Pop();
          if (processDirectiveStates.Count > 0)
            processDirectiveStates.Pop();
        }
      }
    }
    public static string InitializeInstanceFieldsName { get { return "InitializeInstanceFields"; } }
    [System.Diagnostics.DebuggerHidden]
    public static string EncodeAsDigits(string text)
    {
      string result = "";
      char[] array = text.ToCharArray();
      for (int i = 0; i < array.Length; i++)
      {
        if (array[i] == 'o')
          result += 1;
        else if (array[i] == '.')
          result += 5;
        else if (array[i] == 'b')
          result += 2;
        else
          result += 0;
      }

      return result;
    }
    [System.Diagnostics.DebuggerHidden]
    private static string Reverse(string text)
    {
      char[] array = text.ToCharArray();
      Array.Reverse(array);
      string result = "";
      for (int i = 0; i < array.Length; i++)
        result += array[i];
      return result;
    }
    [System.Diagnostics.DebuggerHidden]
    public static string Decode(string text)
    {
      int pad = FormBase.GetPadding().Length;

      return Reverse(TakeAlternateCharacters(text.Substring(pad, text.Length - (pad + pad))));
    }
    [System.Diagnostics.DebuggerHidden]
    public static string TakeAlternateCharacters(string text)
    {
      string result = "";
      bool toggle = false;
      for (int i = 0; i < text.Length; i++)
      {
        toggle = !toggle;
        if (toggle)
          result += text[i];
      }

      return result;
    }
    [System.Diagnostics.DebuggerHidden]
    public static bool IsPrime(int number)
    {
      double value = Math.Sqrt(number);
      for (int i = 2; i <= value; ++i)
      {
        double modulus = number / ((double)i);
        if (Math.Floor(modulus) == modulus)
          return false;
      }

      return true;
    }
    public static string TempVariableBaseName
    {
      get
      {
      string variable;
      if (NameReplacements.TryGetCustomName("tempVar", out variable))
        return variable;
      return "tempVar";
      }
    }
    /// <summary>
    /// Advances the counter, and keeps advancing while the CustomNames check matches the candidate,
    /// so each call returns a new name. The first name has no suffix and later ones append the
    /// counter; e.g. after a reset, calls yield the base name, then base2, base3.
    /// </summary>
    public static string NextTempVariableName
    {
      get
      {
      _tempVariableIndex++;
      string tempVar;
      while (CustomNames.Instance.NameSpaceIsKeyForCSharp(tempVar = TempVariableBaseName + (_tempVariableIndex > 1 ? _tempVariableIndex.ToString() : "")))
        _tempVariableIndex++;

      return tempVar;
      }
    }
    public static void ResetTempVariableIndex()
    {
    _tempVariableIndex = 0;
    }
    /// <summary>
    /// Replaces curly double and single quotes with straight ones, scanning backwards from the end.
    /// Each replacement is one character for one, so positions still to be scanned do not move. Any
    /// exception is swallowed, and declarations keeps the changes made before it.
    /// </summary>
    public static void NormalizeQuotes(ref string declarations)
    {
      try
      {
        int lastCharPos;

        foreach (int field in new int[] { '\u201C', '\u201D' })
        {
          lastCharPos = declarations.Length;
          while ((lastCharPos = Utility.LastIndexOf(declarations, (char)field, lastCharPos - 1)) > -1)
          {
            declarations = Utility.ReplaceAt(declarations, lastCharPos, 1, "" + '"');
          }
        }

        foreach (int field in new int[] { '\u2018', '\u2019' })
        {
          lastCharPos = declarations.Length;
          while ((lastCharPos = Utility.LastIndexOf(declarations, (char)field, lastCharPos - 1)) > -1)
          {
            declarations = Utility.ReplaceAt(declarations, lastCharPos, 1, "" + '\'');
          }
        }

        declarations = Utility.Replace(declarations, ';'.ToString(), ";", true, false, true);
      }
      catch { }
    }
    /// <summary>
    /// Covers only 1 through 15; 0, negatives and larger values give an empty string.
    /// </summary>
    public static string OrdinalWord(int i)
    {
      switch (i)
      {
        case 1: return "First";
        case 2: return "Second";
        case 3: return "Third";
        case 4: return "Fourth";
        case 5: return "Fifth";
        case 6: return "Sixth";
        case 7: return "Seventh";
        case 8: return "Eighth";
        case 9: return "Ninth";
        case 10: return "Tenth";
        case 11: return "Eleventh";
        case 12: return "Twelfth";
        case 13: return "Thirteenth";
        case 14: return "Fourteenth";
        case 15: return "Fifteenth";
        default: return "";
      }
    }
    /// <summary>
    /// Because of the Conditional attribute, calls to these empty methods, including evaluation of
    /// their arguments, are removed from builds without DEBUG.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    [System.Diagnostics.DebuggerHidden]
    public static void CheckFoundCounts()
    {
    }
    [System.Diagnostics.Conditional("DEBUG")]
    [System.Diagnostics.DebuggerHidden]
    public static void SetReset(bool _reset)
    {
    }
    [System.Diagnostics.Conditional("DEBUG")]
    [System.Diagnostics.DebuggerHidden]
    public static void UpdateLineCounts(List<string> _lines)
    {
    }
    [System.Diagnostics.Conditional("DEBUG")]
    [System.Diagnostics.DebuggerHidden]
    public static void UpdateLineCounts(string lines)
    {
    }
    /// <summary>
    /// Two nulls are equal, and null is equal to an empty list. Otherwise the counts must match and
    /// items are compared pairwise in order with Equals. A null item in first throws when it is
    /// reached.
    /// </summary>
    public static bool ListsEqual<T>(List<T> first, List<T> second)
    {
      if (first == null && second == null)
        return true;

      if (first == null && second.Count == 0)
        return true;

      if (second == null && first.Count == 0)
        return true;

      if (first == null || second == null)
        return false;

      if (first.Count == second.Count)
      {
        for (int i = 0; i < first.Count; ++i)
        {
          if (!first[i].Equals(second[i]))
            return false;
        }
        return true;
      }
      return false;
    }
    public static string ClassNamePlaceholder { get { return ("<class name>"); } }
    [System.Diagnostics.DebuggerHidden]
    public static bool IsValidSerialNumber(string text)
    {
      if (text.Length == StaticConstants.SerialNumberLength
        && char.IsDigit(text[0])
        && char.IsDigit(text[1])
        && char.IsDigit(text[2]))
      {
        if (CaseInsensitiveAlphabet.Mapping(text[0].ToString()) > CaseInsensitiveAlphabet.Mapping(text[1].ToString()))
        {
          if (CaseInsensitiveAlphabet.Mapping(text[1].ToString()) > CaseInsensitiveAlphabet.Mapping(text[2].ToString())
            && char.IsDigit(text[3])
            && char.IsDigit(text[4]) && StaticConstants.IsPrime(CaseInsensitiveAlphabet.Mapping(text.Substring(3, 2))) && CharacterHelper.IsConsonant(text[5])
            && CharacterHelper.IsConsonant(text[6])
            && char.IsDigit(text[7])
            && char.IsDigit(text[8])
            && StaticConstants.IsPrime(CaseInsensitiveAlphabet.Mapping(text.Substring(7, 2))))
          {
            if (CaseInsensitiveAlphabet.Mapping(text[9].ToString()) % 2 == 0
              && CharacterHelper.IsConsonant(text[10])
              && CharacterHelper.IsConsonant(text[11])
              && CharacterHelper.IsConsonant(text[12]))
            {
              if (CaseInsensitiveAlphabet.Mapping(text[13].ToString()) < CaseInsensitiveAlphabet.Mapping(text[14].ToString()))
              {
                if (StaticConstants.IsPrime(CaseInsensitiveAlphabet.Mapping(text[0].ToString() + text[14].ToString())))
                  return true;
              }
            }
          }
        }
      }
      return false;
    }
}
