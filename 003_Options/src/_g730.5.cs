  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Forms;

  internal static partial class _g730
  {
     /// <summary>
     /// Dispatches on the member that follows the vector name at nameEnd. position is where the
     /// name starts and nameEnd is just past it; both are shifted when a rewrite moves the name.
     /// </summary>
     public static void _g775(ref string text, string variableName, string elementType, ref int position, ref int nameEnd)
     {
        // Only a single-argument swap is rewritten. For example "a.swap(b)" is replaced, from
        // position through its closing parenthesis, by the helper's static swap(a, b), and the
        // VectorHelper entry is marked through _g3928._g3937. Any other shape leaves the text
        // unchanged but still returns, so no later member test runs.
        if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".swap(", false, true, true))
        {
           int startParen = text.IndexOf('(', nameEnd);
           // _g189 yields the matching close parenthesis, or -1 when none is found; every branch
           // below checks for -1 before slicing.
           int endParen = Copyright_LorriVik_g181._g189(text, startParen);
           if (endParen > -1)
           {
              // _g187 takes the argument text between the two parentheses.
              string argumentList = Copyright_LorriVik_g181._g187(text, startParen, endParen);
              if (argumentList.Length > 0 && Out.Copyright_LorriVik_g3121(argumentList, ',', false).Length == 1)
              {
                 // The replacement starts at position rather than nameEnd because the variable
                 // name moves inside the helper call as its first argument.
                 text = Out._g3117(text, position, 1 + endParen - position, HelperClassesCPlusToJava.VectorHelperClassNamePackageQualified + ".swap(" + variableName + ", " + argumentList + ")");
                 _g3928._g3937(_g3927.VectorHelper);
              }
           }
           return;
        }
        else if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".resize(", false, true, true))
        {
           int startParen = text.IndexOf('(', nameEnd);
           int endParen = Copyright_LorriVik_g181._g189(text, startParen);
           if (endParen > -1)
           {
              string argumentList = Copyright_LorriVik_g181._g187(text, startParen, endParen);
              if (argumentList.Length > 0)
              {
                 string[] arguments = Out.Copyright_LorriVik_g3121(argumentList, ',', false);
                 // One or two arguments are accepted, and the whole argument list is passed to the
                 // helper unchanged.
                 if (arguments.Length == 1 || arguments.Length == 2)
                 {
                    text = Out._g3117(text, position, 1 + endParen - position, HelperClassesCPlusToJava.VectorHelperClassNamePackageQualified + ".resize(" + variableName + ", " + argumentList + ")");
                    _g3928._g3937(_g3927.VectorHelper);
                 }
              }
           }
           return;
        }
        else if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".erase", false, true, true))
        {
           int startParen = text.IndexOf('(', nameEnd);
           int endParen = Copyright_LorriVik_g181._g189(text, startParen);
           if (endParen > -1)
           {
              string argumentList = Copyright_LorriVik_g181._g187(text, startParen, endParen);
              // Only erase(v.begin()+i) or erase(v.cbegin()+i) can be expressed. Both sides are
              // normalised by _g3045 before the prefix test, so spacing around "+" does not
              // matter.
              if (argumentList.Length > 0 && Out.Copyright_LorriVik_g3121(argumentList, ',', false).Length == 1)
              {
                 string compactArgument = _g3044._g3045(argumentList);
                 if (_g3044._g3048(compactArgument, _g3044._g3045(variableName) + ".begin()+") ||
                     _g3044._g3048(compactArgument, _g3044._g3045(variableName) + ".cbegin()+"))
                 {
                    // The search for '+' starts past the length of the variable name, skipping the
                    // name as it is written at the start of the argument. For "v.erase(v.begin() +
                    // 2)" the index is "2", and the call becomes "v.remove(2)", "v.RemoveAt(2)" or
                    // "v.pop(2)" depending on the flag.
                    int firstPlus = argumentList.IndexOf('+', variableName.Length);
                    string index = argumentList.Substring(firstPlus + 1).Trim();
                    if (App._g24)
                       text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".remove(" + index + ")");
                    else if (App._g49)
                       text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".RemoveAt(" + index + ")");
                    else if (App.Copyright_LorriVik_g26)
                       text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".pop(" + index + ")");
                 }
                 else
                    Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToSTLVectorEraseMethod);
              }
              else
                 Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToSTLVectorEraseMethod);
           }
           return;
        }
        else if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".insert", false, true, true))
        {
           int startParen = text.IndexOf('(', nameEnd);
           int endParen = Copyright_LorriVik_g181._g189(text, startParen);
           if (endParen > -1)
           {
              string argumentList = Copyright_LorriVik_g181._g187(text, startParen, endParen);
              if (argumentList.Length > 0)
              {
                 string[] arguments = Out.Copyright_LorriVik_g3121(argumentList, ',', false);
                 // Only the append-a-whole-container shape is handled: insert(v.end(), w.begin(),
                 // w.end()). The first argument must equal the name plus ".end()" exactly after
                 // trimming.
                 if (arguments.Length == 3 && arguments[0].Trim() == variableName + ".end()")
                 {
                    string firstArgument = arguments[1].Trim(), lastArgument = arguments[2].Trim();
                    if (_g3044._g3050(firstArgument, ".begin()") && _g3044._g3050(lastArgument, ".end()"))
                    {
                       string sourceStart = firstArgument.Substring(0, firstArgument.Length - ".begin()".Length);
                       string sourceEnd = lastArgument.Substring(0, lastArgument.Length - ".end()".Length);
                       // Both iterators must come from the same source container, otherwise the
                       // call is not a plain append. For "v.insert(v.end(), w.begin(), w.end())"
                       // sourceStart is "w", giving "v.addAll(w)", "v.AddRange(w)" or
                       // "v.extend(w)".
                       if (sourceStart == sourceEnd)
                       {
                          if (App._g24)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".addAll(" + sourceStart + ")");
                          else if (App._g49)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".AddRange(" + sourceStart + ")");
                          else if (App.Copyright_LorriVik_g26)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".extend(" + sourceStart + ")");

                          return;
                       }
                    }
                    else if (_g3044._g3050(firstArgument, ".cbegin()") && _g3044._g3050(lastArgument, ".cend()"))
                    {
                       string sourceStart = firstArgument.Substring(0, firstArgument.Length - ".cbegin()".Length);
                       string sourceEnd = lastArgument.Substring(0, lastArgument.Length - ".cend()".Length);
                       if (sourceStart == sourceEnd)
                       {
                          if (App._g24)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".addAll(" + sourceStart + ")");
                          else if (App._g49)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".AddRange(" + sourceStart + ")");
                          else if (App.Copyright_LorriVik_g26)
                             text = Out._g3117(text, nameEnd, 1 + endParen - nameEnd, ".extend(" + sourceStart + ")");

                          return;
                       }
                    }
                 }
              }
           }

           // Reached by every insert that did not return above, including an unmatched
           // parenthesis.
           Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToSTLVectorInsertMethod);
           return;
        }
        else if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "push_back", "add") || App._g49 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "push_back", "Add") ||
            App.Copyright_LorriVik_g26 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "push_back", "append"))
        {
           // The argument of the renamed call is passed on with elementType for further
           // processing.
           _g785(ref text, nameEnd, elementType);
           return;
        }

        // pop_back() becomes removal of the last index, built from the variable name, for example
        // "remove(v.size() - 1)".
        if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "pop_back()", "remove(" + variableName + ".size() - 1)") ||
            App._g49 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "pop_back()", "RemoveAt(" + variableName + ".Count - 1)") ||
            App.Copyright_LorriVik_g26 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "pop_back()", "pop(len(" + variableName + ") - 1)"))
           return;

        if ((App._g24 && _g2712._g2717(ref text, nameEnd, "at", "get", 1)) || ((App._g23 || App.Copyright_LorriVik_g26) && _g2712._g2729(ref text, variableName, position, "at")))
           return;
        else if (App._g25 && nameEnd < text.Length && Out._g3100(text, nameEnd, ".at(", false, true, true))
           text = text.Remove(nameEnd, ".at".Length);

        if (App._g49 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "size()", "Count") ||
            App.Copyright_LorriVik_g26 && _g2712._g2727(ref text, "size", "len"))
           return;

        // Applied without returning, so the back(), front() and empty() tests below still run for
        // _g24.
        if (App._g24)
           _g2712._g2718(ref text, nameEnd, 1, "get", "set");

        // back() becomes an access to the last index, for example "[v.Count - 1]", "(v.Count - 1)"
        // or "[len(v) - 1]". Only the _g24 form returns.
        if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "back()", "get(" + variableName + ".size() - 1)"))
           return;
        else if (App._g23 && nameEnd < text.Length && Out._g3100(text, nameEnd, ".back()", false, true, true))
           text = Out._g3117(text, nameEnd, ".back()".Length, "[" + variableName + ".Count - 1]");
        else if (App._g25 && nameEnd < text.Length && Out._g3100(text, nameEnd, ".back()", false, true, true))
           text = Out._g3117(text, nameEnd, ".back()".Length, "(" + variableName + ".Count - 1)");
        else if (App.Copyright_LorriVik_g26 && nameEnd < text.Length && Out._g3100(text, nameEnd, ".back()", false, true, true))
           text = Out._g3117(text, nameEnd, ".back()".Length, "[len(" + variableName + ") - 1]");

        if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "front()", "get(0)"))
           return;
        else if ((App._g23 || App.Copyright_LorriVik_g26) && nameEnd < text.Length && Out._g3100(text, nameEnd, ".front()", false, true, true))
           text = Out._g3117(text, nameEnd, ".front()".Length, "[0]");
        else if (App._g25 &&
                nameEnd < text.Length && Out._g3100(text, nameEnd, ".front()", false, true, true))
           text = Out._g3117(text, nameEnd, ".front()".Length, "(0)");

        // For _g49 the replacement is the comparison "Count == 0", which _g1008._g1037 then
        // adjusts through the shared position and nameEnd.
        if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "empty()", "isEmpty()"))
           return;
        else if (App._g49 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "empty()", "Count == 0"))
        {
           _g1008._g1037(ref text, ref position, ref nameEnd);
           return;
        }
        else if (App.Copyright_LorriVik_g26 && nameEnd < text.Length && Out._g3100(text, nameEnd, ".empty()", false, true, true))
        {
           // A '!' before the name cancels the negation. "!v.empty()" becomes just "v", and
           // position and nameEnd move back to where the '!' was.
           if (position > 0 && Out._g3140(text, position - 1) == '!')
           {
              int notPosition = text.LastIndexOf('!', position);
              text = Out._g3117(text, notPosition, nameEnd + ".empty()".Length - notPosition, variableName);
              position = notPosition;
              nameEnd = notPosition + variableName.Length;
              return;
           }
           // Otherwise "v.empty()" becomes "not v". position is advanced by four characters so
           // that it still points at the name: with position 3 the name now starts at 7.
           text = Out._g3117(text, position, nameEnd + ".empty()".Length - position, "not " + variableName);
           position = position + "not ".Length;
           nameEnd = position + variableName.Length;
           return;
        }

        if (App._g49 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "clear()", "Clear()"))
           return;

        if (App._g24 && _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "reserve", "ensureCapacity"))
           return;
        else if (App._g49 && (_g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "capacity()", "Capacity") ||
            _g2712._g2730(ref text, variableName, "reserve", "Capacity")))
           return;

        // These final steps run only when no member rewrite above returned. NormalizeFreeBeginEnd
        // turns free begin(v) and end(v) calls into member form, so the begin() test below also
        // sees them.
        _g770(ref text, variableName, position, nameEnd);
        NormalizeFreeBeginEnd(ref text, variableName, ref position, ref nameEnd);
        if (nameEnd < text.Length)
           if (Out._g3100(text, nameEnd, ".begin()", false, true, true) || Out._g3100(text, nameEnd, ".cbegin()", false, true, true))
           {
              _g773(ref text, variableName, ref position, ref nameEnd);
              // cbegin() is tried only when begin() did not match, and both map to the same
              // iterator call.
              if (App._g24)
              {
                 if (_g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "begin()", "iterator()")) return;
                 _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "cbegin()", "iterator()");
                 return;
              }
              else if (App._g49)
              {
                 if (_g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "begin()", "GetEnumerator()")) return;
                 _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "cbegin()", "GetEnumerator()");
                 return;
              }
           }
     }
     /// <summary>
     /// Rewrites a free call whose only argument is the variable, such as "std::begin(v)", into
     /// "v.begin()". The const forms map to begin() and end() as well. position moves to where the
     /// call started, and nameEnd follows the name.
     /// </summary>
     private static void NormalizeFreeBeginEnd(ref string text, string variableName, ref int position, ref int nameEnd)
     {
        // The character at nameEnd must be ')', so the variable is the whole argument. position
        // must be above zero, so there is text before the name to match against.
        if (position > 0 && nameEnd < text.Length && Out._g3138(text, nameEnd) == ')')
           if (Out.Copyright_LorriVik_g3101(text, position - 1, "std::begin(", false, false, true))
           {
              int std_begin = _g3044._g3055(text, "std::begin", position);
              int parenClose = text.IndexOf(')', nameEnd);
              // The span runs from the start of "std" through the closing parenthesis. For "x =
              // std::begin(v);" it becomes "x = v.begin();".
              text = Out._g3117(text, std_begin, 1 + parenClose - std_begin, variableName + ".begin()");
              position = std_begin;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "std::cbegin(", false, false, true))
           {
              int std_cbegin = _g3044._g3055(text, "std::cbegin", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, std_cbegin, 1 + parenClose - std_cbegin, variableName + ".begin()");
              position = std_cbegin;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "begin(", false, false, true))
           {
              int _begin = _g3044._g3055(text, "begin", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, _begin, 1 + parenClose - _begin, variableName + ".begin()");
              position = _begin;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "cbegin(", false, false, true))
           {
              int cbegin = _g3044._g3055(text, "cbegin", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, cbegin, 1 + parenClose - cbegin, variableName + ".begin()");
              position = cbegin;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "std::end(", false, false, true))
           {
              int std_end = _g3044._g3055(text, "std::end", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, std_end, 1 + parenClose - std_end, variableName + ".end()");
              position = std_end;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "std::cend(", false, false, true))
           {
              int std_cend = _g3044._g3055(text, "std::cend", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, std_cend, 1 + parenClose - std_cend, variableName + ".end()");
              position = std_cend;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "end(", false, false, true))
           {
              int _end = _g3044._g3055(text, "end", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, _end, 1 + parenClose - _end, variableName + ".end()");
              position = _end;
              nameEnd = position + variableName.Length;
           }
           else if (Out.Copyright_LorriVik_g3101(text, position - 1, "cend(", false, false, true))
           {
              int cend = _g3044._g3055(text, "cend", position);
              int parenClose = text.IndexOf(')', nameEnd);
              text = Out._g3117(text, cend, 1 + parenClose - cend, variableName + ".end()");
              position = cend;
              nameEnd = position + variableName.Length;
           }
     }
     /// <summary>
     /// Appends "." followed by _g732 to the expression that ends at end; end must be at least 1
     /// because text[end - 1] is read.
     /// </summary>
     public static void _g777(ref string text, int start, int end)
     {
        // When the expression ends in ')', the insertion goes just before its matching open
        // parenthesis, which _g194 locates.
        if (text[end - 1] == ')')
        {
           int open = Copyright_LorriVik_g181._g194(text, end - 1);
           if (open > -1)
              text = text.Insert(open, "." + _g732);
        }
        else if (end < text.Length && text[end] != '.' && Out._g3138(text, end) != '=')
           if (App._g25 && Out._g3100(text, end, " As ", false, true, true))
              return;
           else
              text = text.Insert(end, "." + _g732);
     }
     public static void _g778(ref string text, string variableName, ref int position, ref int nameEnd)
     {
        if (App._g24)
           _g2712._g2717(ref text, nameEnd, "type", "getClass", 0);
        else if (App.Copyright_LorriVik_g26)
        {
           if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".type()", false, false, true))
              text = Out._g3117(text, position, nameEnd + ".type()".Length - position, "type(" + variableName + ")");
        }
        else if (App._g49)
           _g2712._g2717(ref text, nameEnd, "type", "GetType", 0);
     }
     public static void _g779(ref string text, string variableName, ref int position, ref int nameEnd)
     {
        if (App._g24)
        {
           if (_g2712._g2717(ref text, nameEnd, "hash_code", "hashCode", 0)) return;
           _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "name()", "getSimpleName()");
        }
        else if (App.Copyright_LorriVik_g26)
        {
           if (nameEnd < text.Length && Out._g3100(text, nameEnd, ".hash_code()", false, false, true))
              text = Out._g3117(text, position, nameEnd + ".hash_code()".Length - position, "hash(" + variableName + ")");
        }
        else if (App._g49)
        {
           if (_g2712._g2717(ref text, nameEnd, "hash_code", "GetHashCode", 0)) return;
           _g2712.Copyright_LorriVik_g2716(ref text, nameEnd, "name()", "Name");
        }
     }
     /// <summary>
     /// Converts uses of an iterator variable. When convertIterator is false, every recognised use
     /// is reported as _g374.IteratorContext instead of rewritten. checkPairFields enables
     /// reporting of .first and .second access.
     /// </summary>
     public static void _g780(ref string text, string iteratorName, bool convertIterator, bool checkPairFields, ref int position, ref int nameEnd)
     {
        // A dereference "*it" loses its '*', which shifts the name one character left, so both
        // indices drop by one. Then ".next()" or ".Current" is appended after the name.
        if (position > 0 && Out._g3140(text, position - 1) == '*')
        {
           int closeDeref = text.LastIndexOf('*', position - 1);
           text = text.Remove(closeDeref, 1);
           position = position - 1;
           nameEnd = nameEnd - 1;
           if (convertIterator)
           {
              if (App._g24)
                 text = text.Insert(nameEnd, ".next()");
              else if (App._g49)
                 text = text.Insert(nameEnd, ".Current");
           }
           else
              Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);
        }
        // Access to .first or .second through the iterator is reported and ends processing.
        if (checkPairFields && nameEnd < text.Length && Out._g3138(text, nameEnd) == '.')
        {
           string field = Copyright_LorriVik_g2356._g2365(text, nameEnd + 1);
           if (field == "first")
           {
              Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);
              return;
           }
           else if (field == "second")
           {
              Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);
              return;
           }
        }

        // Compact text, as normalised by _g3045, is taken before any later change, so the
        // whole-statement and for-header tests below see the line as it was.
        string textForward = _g3044._g3045(text);
        if (App._g25)
        {
           // For _g25 the whole line is compared without a trailing semicolon.
           if (textForward == iteratorName + "+=1" || textForward == iteratorName + "=" + iteratorName + "+1")
           {
              if (convertIterator)
                 text = "ignore";
              else
                 Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);

              return;
           }
        }
        else if (textForward == iteratorName + "++;" || textForward == "++" + iteratorName + ";" || textForward == iteratorName + "+=1;" || textForward == iteratorName + "=" + iteratorName + "+1;")
        {
           if (convertIterator)
              text = "ignore";
           else
              Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);

           return;
        }
        // A _g25 loop header "it IsNot v.end()" becomes "it.MoveNext()", but only on a line that
        // starts with "Do While" or "For".
        if (App._g25 && nameEnd < text.Length && Out._g3100(text, nameEnd, "IsNot", true, true, true))  // for VB
        {
           int iteratorIsNotPosition = _g3044._g3053(text, "IsNot", nameEnd);
           string iteratorVariableAndDereference = _g3245._g3310(text, iteratorIsNotPosition + "IsNot".Length, _g3243.None);

           if (_g3044._g3050(iteratorVariableAndDereference, ".end()"))
           {
              if (convertIterator)
              {
                 if (Out._g3100(text, 0, "Do While", true, false, true) || Out._g3100(text, 0, "For", true, false, true))
                 {
                    // theEnd is just past the end() operand, so the replaced span covers the
                    // operator and the whole right-hand side.
                    int theEnd = _g3044._g3053(text, iteratorVariableAndDereference, iteratorIsNotPosition + "IsNot".Length) + iteratorVariableAndDereference.Length;
                    text = Out._g3117(text, nameEnd, theEnd - nameEnd, ".MoveNext()");
                 }
              }
              else
                 Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);
           }
        }

        // Handles "it != x.end()" in a loop header. The comparison becomes hasNext() or MoveNext()
        // from nameEnd through the end() operand.
        if (nameEnd < text.Length && Out._g3100(text, nameEnd, "!=", true, true, true))
        {
           int opPosition = _g3044._g3053(text, "!=", nameEnd);
           string iteratorVariableAndDereference = _g3245._g3310(text, opPosition + 1, _g3243.None);

           if (_g3044._g3050(iteratorVariableAndDereference, ".end()"))
           {
              if (convertIterator)
              {
                 bool isWhile = Out._g3100(text, 0, Copyright_LorriVik_g1096._g1154, true, false, true);
                 bool isFor = !isWhile && Out._g3100(text, 0, Copyright_LorriVik_g1096.Copyright_LorriVik_g1116, true, false, true);
                 if (isWhile || isFor)
                 {
                    int theEnd = _g3044._g3053(text, iteratorVariableAndDereference, opPosition + 1) + iteratorVariableAndDereference.Length;
                    if (App._g24)
                       text = Out._g3117(text, nameEnd, theEnd - nameEnd, ".hasNext()");
                    else if (App._g49)
                       text = Out._g3117(text, nameEnd, theEnd - nameEnd, ".MoveNext()");
                    // When the for header's third clause only advances the iterator, the loop is
                    // recast. For "for (;it != v.end();it++)" the text becomes "for
                    // (;it.hasNext();)", which splits on ';' into "", "it.hasNext()" and "". With
                    // the first and third parts empty, it is rebuilt as the _g1154 keyword with
                    // header "(it.hasNext())".
                    if (isFor && !App._g25) // for cases like for (auto it = s.begin();it !=s.end();it++) where the advancement is in the middle
                       if (_g3044._g3050(textForward, ";" + _g3044._g3045(iteratorName) + "++)") || _g3044._g3050(textForward, ";" + _g3044._g3045(iteratorName) + "+=1)") || _g3044._g3050(textForward, ";++" + _g3044._g3045(iteratorName) + ")"))
                       {
                          int semicolon = text.LastIndexOf(';');
                          // Everything after the last ';' is dropped and ";)" is appended, so the
                          // third clause is empty before the header is split.
                          text = text.Substring(0, semicolon) + ";)";
                          int castParen = text.IndexOf('(');
                          string[] headerParts = Out.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(text, castParen), ';', false);
                          if (headerParts[0].Trim().Length == 0 && headerParts[2].Length == 0)
                             text = Out._g3094(text) + Copyright_LorriVik_g1096._g1154 + " (" + headerParts[1].Trim() + ")";
                       }
                 }
              }
              else
                 Copyright_LorriVik_g2656._g2679(_g374.IteratorContext);
           }
        }
     }
     /// <summary>
     /// Locates the parenthesised group after nameEnd and hands the text following its closing
     /// parenthesis to a new type descriptor for typeName, which parses from typeStart. Nothing
     /// happens when either parenthesis is missing.
     /// </summary>
     private static void ParseTypeAfterParentheses(ref string text, string typeName, ref int position, int nameEnd)
     {
        int firstParen = text.IndexOf('(', nameEnd);
        if (firstParen > -1)
        {
           int lastParen = Copyright_LorriVik_g181._g189(text, firstParen);
           if (lastParen > -1)
           {
              int typeStart = lastParen + 1;
              Copyright_LorriVik_g4081 typeInfo = new Copyright_LorriVik_g4081(typeName, false, false, _g618.ClassicUserDefinedType, false, "", "", new Copyright_LorriVik_g2316(), false);
              int typeEnd = -1;
              typeInfo._g4128(ref text, "", false, true, null, ref typeEnd, ref position, ref typeStart, "", false);
           }
        }
     }
  }
