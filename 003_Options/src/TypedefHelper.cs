/*
 * Rewrites C++ declaration lines held as strings. It tests whether a line is a function
 * declaration, extracts a declared name, moves the name that follows a typedef'd block up next to
 * its keyword, and turns a typedef of function or std::function into a function-pointer typedef.
 * ConvertFunctionTypedef depends on GetDeclaredName for the alias name. ConvertTypedefBlock edits
 * both the passed line and the shared list of lines in place.
 */
using System.Collections.Generic;

internal static class TypedefHelper
{
  public static bool IsFunctionDeclaration(string line)
  {
    // A parenthesis is required. Lines that fail the helper checks, or that start with typedef
    // decltype(, are rejected.
    return line.IndexOf('(') > -1 && _g3044._g3047(line, ';') && !_g3044._g3050(line, "];") && !Copyright_LorriVik_g3076._g3100(line, 0, "typedef decltype(", true, true, true);
  }

  public static string GetDeclaredName(string line)
  {
    // Semicolons are removed before inspection, so "int a[4];" is examined as "int a[4]".
    line = line.TrimEnd(';').TrimEnd();
    if (_g3044._g3047(line, ']'))
    {
      var count = Copyright_LorriVik_g181._g199(line, line.Length - 1);

      if (count > -1)
      {
        // text holds everything from count to the end. It is appended to whatever name is taken
        // from the part before count.
        var text = line.Substring(count, line.Length - count);
        var substring = line.Substring(0, count).TrimEnd();

        if (_g3044._g3047(substring, ')'))
        {
          var index = Copyright_LorriVik_g181._g194(substring, substring.Length - 1);
            if (index > -1)
            {
              // When the helper finds a position, the name runs from there to the end of
              // substring, and the bracket suffix is added back.
              return substring.Substring(index) + text;
            }
          return Copyright_LorriVik_g2356._g2362(substring, -1) + text;
        }
        else
        {
          return Copyright_LorriVik_g2356._g2362(substring, -1) + text;
        }
      }
      else
      {
        return Copyright_LorriVik_g2356._g2362(line, -1);
      }
    }
    return Copyright_LorriVik_g2356._g2362(line, -1);
  }

  public static void ConvertTypedefBlock(ref string line, List<string> lines, int lineIndex, string keyword)
  {
    // Lines that fail the typedef test return unchanged, and lines is not touched.
    if (Copyright_LorriVik_g3076._g3100(line, 0, "typedef", true, false, true))
    {
      line = Copyright_LorriVik_g3076._g3118(line, "typedef ", "", false, false, true);
    }
    else
    {
      return;
    }

    var closingIndex = _g1045.Copyright_LorriVik_g1051(lines, lineIndex + 1);

    if (closingIndex > -1)
    {
      var text = lines[closingIndex].Trim();
        _g138._g145(ref text, out var comment);

        // The rewrite happens only when the closing line is a bare brace once its comment is
        // removed, and another line follows it, because that next line is read below.
        if (text.Trim() == "}" && closingIndex + 1 < lines.Count)
      {
        text = Copyright_LorriVik_g3076._g3118(text, "}", "};", false, false, true);

        if (comment.Length > 0)
        {
          text = $"{text} {_g138.Copyright_LorriVik_g141}{comment}";
        }

        // Keeps the helper's result for the original closing line as a prefix and appends the
        // rewritten brace and any comment.
        lines[closingIndex] = Copyright_LorriVik_g3076._g3094(lines[closingIndex]) + text;

        var nextLine = lines[closingIndex + 1].Trim();

        if (!Copyright_LorriVik_g3076._g3100(nextLine, 0, _g138._g139, true, true, true))
        {
                _g138._g145(ref nextLine,out var nextComment);
              nextLine = nextLine.TrimEnd(';');

          if (nextLine.Length > 0)
          {
            // The following line is overwritten with the marker "ignore" once its names have been
            // read.
            lines[closingIndex + 1] = "ignore";
            var names = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(nextLine, ',', false);
            var keywordIndex = Copyright_LorriVik_g3076._g3123(line, keyword, 0, true);

            if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, -1, keyword, true, false, true) || !Copyright_LorriVik_g2356._g2357(Copyright_LorriVik_g3076._g3138(line, keywordIndex + keyword.Length)))
            {
              // Only the first comma-separated name is inserted after keyword; the other names are
              // not used.
              var name = names[0].Trim();
                line = line.Insert(keywordIndex + keyword.Length, " " + name);
            }
          }
        }
      }
    }
  }

  public static bool ConvertFunctionTypedef(ref string line)
  {
    var count = _g3044._g3053(line, "typedef");
    var text = line.Substring(count + "typedef".Length).TrimStart();

    // std::function is shortened to function, so both spellings follow one path.
    text = Copyright_LorriVik_g3076._g3119(text, "std::function", "function", true, true);

    var functionKeyword = "function";

    if (_g3044._g3048(text, functionKeyword))
    {
      var num = functionKeyword.Length;

      if (Copyright_LorriVik_g3076._g3138(text, num) == '<')
      {
        var openIndex = text.IndexOf('<', num);
        var closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(text, openIndex);

        if (closeIndex > -1)
        {
          var signature = Copyright_LorriVik_g181._g187(text, openIndex, closeIndex);
          var parenIndex = signature.IndexOf('(');

          if (parenIndex > -1)
          {
            var name = GetDeclaredName(line);
            // If the signature is void(int) and the name is cb, the insert yields void(*cb)(int).
            signature = signature.Insert(parenIndex, $"(*{name})");
            line = $"{Copyright_LorriVik_g3076._g3094(line)}typedef {signature};";
            return true;
          }
        }
      }
    }

    // line is only reassigned on the true path, so a false result leaves it as it was.
    return false;
  }
}
