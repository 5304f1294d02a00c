/// <summary>
/// Pulls lambda bodies out of source lines, puts a numbered token in their place, and later puts
/// the converted bodies back behind C++-style lambda headers. ReplaceLambdaBodiesWithTokens handles
/// two cases: a body closed on the same line as "-&gt;", and a body that starts on the following
/// input lines, whose lines it removes from the shared list. Each body is saved in a static
/// dictionary keyed by its token. RestoreLambdaInLambdaObtaZaTokens finds tokens in a line,
/// rewrites the header through ConvertLambdaArrowToCppLambda, converts each body through
/// ConvertLambdaTokensToRestoredCppBodies, and appends header and bodies to lambdaData. The counter
/// and the dictionary persist across calls until ClearForThread resets them.
/// </summary>
internal static class LambdaTokens {
  /// <summary>
  /// A token is this prefix followed by the counter value, e.g. "ObtaZaToken3". Restoring finds
  /// tokens by searching for the prefix and then reading the whole word.
  /// </summary>
  public const string ObtaZaToken = "ObtaZaToken";
  /// <summary>
  /// Incremented before each new token, so the first token after a reset ends in 1. It never goes
  /// down, which keeps keys in obtaZaBodies distinct, since Dictionary.Add throws on a duplicate
  /// key.
  /// </summary>
  private static int obtaZaTokenIndex;

  /// <summary>
  /// Resets the counter and drops every saved body. Tokens still left in text after this can no
  /// longer be restored, because their keys are gone.
  /// </summary>
  public static void ClearForThread() {
    obtaZaTokenIndex = 0;

    obtaZaBodies.Clear();
  }

  /*
   * Replaces each lambda body that follows a "->" with a numbered token and saves the body lines
   * so that they can be restored later.
   */
  public static void ReplaceLambdaBodiesWithTokens(ref string refSb, System.Collections.Generic.List<string> inputLines, int lineIndex, ref int lambdaTokenIndex, LambdaHelper.LambdaData lambdaData) {
    // Each "->" is examined from left to right, and each search starts just past the previous
    // arrow. refSb is edited in place, and for a body that starts on later lines those lines are
    // also removed from inputLines. An arrow followed by anything other than '{' or the end of the
    // line, as in "x -> x + 1", is left unchanged.
    string arrowString = "->";
    int arrowIndex = -1;
    while ((arrowIndex = StringHelper.IndexOf(refSb, arrowString, arrowIndex + 1, false, true)) > -1) {
      int afterArrowIndex = arrowIndex + arrowString.Length;
      // The arrow counts as ending the line when only whitespace follows it, e.g. "list.forEach(x
      // ->" with the body on the next lines.
      bool atEndOfLine = afterArrowIndex == refSb.TrimEnd(System.Array.Empty<char>()).Length;
      bool isBlockLambda = !atEndOfLine && afterArrowIndex < refSb.Length && StringHelper.NextNonSpaceChar(refSb, afterArrowIndex) == '{';
      // Checked on every pass, so a cancelled conversion returns with refSb as edited so far.
      if (App.CancelConversion) {
        return;
      }

      if (isBlockLambda) {
        int openBraceIndex = refSb.IndexOf('{', afterArrowIndex);
        // If the brace is not closed on this same line, nothing is replaced and the search moves
        // on to the next arrow.
        int closeCurlyBraceIndex = BracketHelper.IndexOfMatchingClose(refSb, openBraceIndex);

        if (closeCurlyBraceIndex > -1) {
          obtaZaTokenIndex++;

          string token = ObtaZaToken + obtaZaTokenIndex.ToString();

          // save the lambda body and replace it with a token

          string lambdaBody = refSb.Substring(openBraceIndex + 1, closeCurlyBraceIndex - openBraceIndex - 1).Trim();

          // The range covers both braces: in "run(() -> { go(); });" the text from '{' to '}'
          // becomes the token, giving "run(() -> ObtaZaToken1);", while "go();" is kept as the
          // body.
          refSb = StringHelper.ReplaceRange(refSb, openBraceIndex, 1 + closeCurlyBraceIndex - openBraceIndex, token);

          CommentHelper.RemoveCommentQuotedStrings(ref lambdaBody);
          int lambdaBodyCleanupPatternsIndex;

          lambdaBody = GeneralRules.ApplyCleanupRulesToTokens(lambdaBody, out lambdaBodyCleanupPatternsIndex, true, false, "", true);

          System.Collections.Generic.List<string> lambdaBodyTokens = new System.Collections.Generic.List<string>(StringHelper.SplitLines(lambdaBody));

          System.Collections.Generic.List<string> saveLambdaLines = new System.Collections.Generic.List<string>();

          // The indent is taken from the statement line so the restored block lines up with it:
          // the braces get that indent, and each body line gets one extra SpaceIndent.
          string indent = StringHelper.GetLeadingWhitespace(refSb);

          saveLambdaLines.Add(indent + "{");

          foreach (string body in lambdaBodyTokens) {
            saveLambdaLines.Add(indent + IndentHelper.SpaceIndent + body);
          }

          saveLambdaLines.Add(indent + "}");

          obtaZaBodies.Add(token, saveLambdaLines);
        }
      } else if (atEndOfLine) {
        System.Collections.Generic.List<string> postLambdaLines = new System.Collections.Generic.List<string>();
        string currentLine = "";
        bool insideBrace = false;

        // Lines before the first one starting with '{' are still collected into postLambdaLines.
        // If no matching '}' is ever found, the collected lines are not saved and refSb keeps its
        // text.
        for (int i = lineIndex + 1; i < inputLines.Count; i++) {
          string postArrowLine = inputLines[i].TrimEnd(System.Array.Empty<char>());
          if (!insideBrace && StringHelper.StartsWith(postArrowLine, 0, '{', true)) {
            insideBrace = true;
          }

          if (insideBrace) {
            // Empty lines, comment lines, lines starting with '#', and the line "ignore" are kept
            // as they are and take no part in brace matching.
            if (postArrowLine.Length > 0 && !StringHelper.StartsWith(postArrowLine, 0, App.SingleCommentIndicator, true, true, true) && postArrowLine.TrimStart(System.Array.Empty<char>())[0] != '#' && postArrowLine != "ignore") {
              // lambda bodies could have trailing comments, and these should be removed since a
              // token is being created:

              string lambdaEndingComment;
              // The comment is held in lambdaEndingComment and re-attached to the saved line
              // below, so the token itself carries no comment.
              CodeLineHelper.RemoveTrailingComment(ref postArrowLine, out lambdaEndingComment);
              if (App.CancelConversion) {
                return;
              }
              ConversionContext.Current.RestoreQuotedStrings(ref postArrowLine, lambdaData.replacedQuotedStrings);
              ConversionContext.Current.RestoreQuotedStrings(ref postArrowLine, lambdaData.tempRestoreQuotedStrings);

              ConversionHelper.AddKnownVariableTypes(ref postArrowLine, inputLines, i);

              // the next bit handles the edge case where Lambdas are nested:
              ReplaceLambdaBodiesWithTokens(ref postArrowLine, inputLines, i, ref lambdaTokenIndex, lambdaData);

              // currentLine joins the processed lines with no separator so braces can be matched
              // across lines, and previousLineLength is where this line starts inside it. E.g.
              // after "{" and "  go();" (9 chars), a closing line "});" starts at 9, its '}' is
              // found at 9, and endOfLambdaLineIndex is 9 - 9 = 0.
              int previousLineLength = currentLine.Length;

              currentLine += postArrowLine;

              int openBraceIndex = currentLine.IndexOf('{');

              int rightCurlyBraceIndex = BracketHelper.IndexOfMatchingClose(currentLine, openBraceIndex);

              if (rightCurlyBraceIndex > -1) {
                obtaZaTokenIndex++;

                string token = ObtaZaToken + obtaZaTokenIndex.ToString();

                // transfer everything including and up to the closing bracket

                int endOfLambdaLineIndex = rightCurlyBraceIndex - previousLineLength;

                // Whatever follows the closing brace on that line, such as ");" in "});", is moved
                // after the token on the arrow line.
                if (endOfLambdaLineIndex + 1 < postArrowLine.Length) {
                  refSb = refSb + " " + token + postArrowLine.Substring(endOfLambdaLineIndex + 1);
                } else {
                  refSb = refSb + " " + token;
                }

                // need to add all of the rest of the lines following the lambda, up
                // through the end of the statement

                if (!StatementHelper.IsStatementComplete(refSb) && !TextHelper.EndsWith(refSb, ';')) {
                  // j never changes: RemoveAt(j) shifts the next line into index j, so each pass
                  // reads the following line. The loop stops at a line ending in ';' or when the
                  // list runs out.
                  for (int j = i + 1; j < inputLines.Count; j--, j++) {
                    string subsequentLine = inputLines[j].TrimEnd(System.Array.Empty<char>());

                    string subsequentLineLambdaEndingComment;
                    // Trailing comments of pulled lines are dropped, except the one on the line
                    // ending with ';', which is put back at the end of refSb.
                    CodeLineHelper.RemoveTrailingComment(ref subsequentLine, out subsequentLineLambdaEndingComment);
                    if (App.CancelConversion) {
                      return;
                    }

                    ConversionHelper.AddKnownVariableTypes(ref subsequentLine, inputLines, j);

                    ReplaceLambdaBodiesWithTokens(ref subsequentLine, inputLines, j, ref lambdaTokenIndex, lambdaData);

                    refSb = refSb + subsequentLine.TrimStart(System.Array.Empty<char>());

                    inputLines.RemoveAt(j);

                    if (TextHelper.EndsWith(subsequentLine, ';')) {
                      // comments can follow the end of a semicolon-terminated line...

                      if (subsequentLineLambdaEndingComment.Length > 0) {
                        refSb = refSb + " " + App.TrailingCommentPrefix + subsequentLineLambdaEndingComment;
                      }

                      break;
                    }
                  }
                }

                // remove the lines that made up the lambda code block...

                for (int line = i; line >= lineIndex + 1; line--) {
                  inputLines.RemoveAt(line);
                }

                if (lambdaEndingComment.Length > 0) {
                  // The last saved line stops at the closing brace, and its trailing comment, if
                  // any, is re-attached with the configured prefix.
                  postLambdaLines.Add(postArrowLine.Substring(0, endOfLambdaLineIndex + 1) + " " + App.TrailingCommentPrefix + lambdaEndingComment);
                } else {
                  postLambdaLines.Add(postArrowLine.Substring(0, endOfLambdaLineIndex + 1));
                }

                obtaZaBodies.Add(token, postLambdaLines);

                // Only the first completed body after the arrow line is taken for this arrow.
                break;
              }

              if (lambdaEndingComment.Length > 0) {
                postLambdaLines.Add(postArrowLine + " " + App.TrailingCommentPrefix + lambdaEndingComment);
              } else {
                postLambdaLines.Add(postArrowLine);
              }
            } else {
              postLambdaLines.Add(postArrowLine);
            }
          } else // not inside brace
          {
            postLambdaLines.Add(postArrowLine);
          }
        }
      }
    }
  }

  /*
   * Restores the saved lambda bodies for the tokens in the line and appends the restored lines
   * to the lambda body lines. Returns whether any token was restored.
   */
  public static bool RestoreLambdaInLambdaObtaZaTokens(ref string refSb, LambdaHelper.LambdaData lambdaData, bool addObtaZaCancelCheck, string cancelCheckLine) {
    // Tokens are handled from the last one in the line to the first. Each pass cuts the line at
    // the token, so the text to its right, including headers already rewritten, becomes a suffix
    // on the end of that token's body. Bodies are stacked and then popped in left-to-right order.
    System.Collections.Generic.Stack<System.Collections.Generic.List<string>> bodyStack = null;
    int tokenIndex;
    while ((tokenIndex = TextHelper.LastIndexOf(refSb, ObtaZaToken, refSb.Length - 1)) > -1) {
      if (App.CancelConversion) {
        return false;
      }

      string restoredLine = WordHelper.ReadWord(refSb, tokenIndex);
      // An empty word or a word that is not a saved key ends the call with false. Bodies already
      // stacked in this call are then not appended to lambdaData.
      if (restoredLine.Length == 0) {
        return false;
      }

      if (!obtaZaBodies.ContainsKey(restoredLine)) {
        return false;
      }

      string suffix;

      int tokenEndingIndex = tokenIndex + restoredLine.Length;

      if (tokenEndingIndex < refSb.Length) {
        suffix = refSb.Substring(tokenEndingIndex);
      } else {
        suffix = "";
      }

      // The line now ends just before the token, normally with the lambda's parameters and arrow,
      // which the header conversion below expects to find at the end.
      refSb = refSb.Substring(0, tokenIndex).TrimEnd(System.Array.Empty<char>());

      System.Collections.Generic.List<string> tokenLines = obtaZaBodies[restoredLine];

      ConvertLambdaArrowToCppLambda(ref refSb, lambdaData, tokenLines);

      bool isFirstLineRestored;

      // Only the outermost call in a chain of nested restores sets the flag and later clears it,
      // so bodies converted inside it see themselves as nested.
      if (lambdaData.inNestedLambda) {
        isFirstLineRestored = false;
      } else {
        lambdaData.inNestedLambda = true;
        isFirstLineRestored = true;
      }

      // Converts the body in place; tokenLines is the list held in obtaZaBodies, so the converted
      // lines replace the saved ones.
      ConvertLambdaTokensToRestoredCppBodies(tokenLines, lambdaData, addObtaZaCancelCheck, cancelCheckLine);

      if (suffix.Length > 0) {
        // E.g. the suffix ");" from "run(ObtaZaToken1);" turns the body's closing "}" into "});".
        tokenLines[tokenLines.Count - 1] += suffix;
      }

      if (isFirstLineRestored) {
        lambdaData.inNestedLambda = false;
      }

      if (bodyStack == null) {
        bodyStack = new System.Collections.Generic.Stack<System.Collections.Generic.List<string>>();
      }

      bodyStack.Push(tokenLines);

      // Each saved body is restored at most once, because its key is gone afterwards.
      obtaZaBodies.Remove(restoredLine);
    }

    // For "a(x => ObtaZaToken1, y => ObtaZaToken2)", the header "a([&] (std::any x)" goes out
    // first, then body 1 ending in ", [&] (std::any y)", then body 2 ending in ")". Each line is
    // appended to lambdaBodyLines preceded by "\r\n".
    if (bodyStack != null) {
      if (refSb.Length > 0) {
        lambdaData.lambdaBodyLines.Append("\r\n" + refSb);
      }

      while (bodyStack.Count > 0) {
        System.Collections.Generic.List<string> tokenLines = bodyStack.Pop();

        for (int i = 0; i < tokenLines.Count; i++) {
          lambdaData.lambdaBodyLines.Append("\r\n" + tokenLines[i]);
        }
      }

      return true;
    }

    return false;
  }

  /*
   * Replaces the parameter list and "=>" at the end of the line with a C++ lambda header, and
   * takes the parameter types from the delegate type when the lambda is assigned to an event.
   */
  private static bool ConvertLambdaArrowToCppLambda(ref string refSb, LambdaHelper.LambdaData lambdaData, System.Collections.Generic.List<string> outputLines) {
    // Only the last "=>" is rewritten, and everything from its parameters to the end of the line
    // is replaced, so the arrow must end the line, as it does after the restore step cuts the line
    // at the token. The method returns true when the header was rewritten, whether or not event
    // typing applied.
    if (TextHelper.Contains(refSb, "=>")) {
      bool lambdaCallReplaced = false;
      int arrowIndex = TextHelper.LastIndexOf(refSb, "=>");
      if (StringHelper.PreviousNonSpaceChar(refSb, arrowIndex - 1) == ')') {
        // With the arrow at the end, the last ')' closes the parameter list. If its '(' cannot be
        // matched, nothing changes and false is returned.
        int closingParenIndex = refSb.LastIndexOf(')');
        int startParenIndex = BracketHelper.IndexOfMatchingOpen(refSb, closingParenIndex);
        if (startParenIndex > -1) {
          string enclosedParamsText = BracketHelper.Between(refSb, startParenIndex);
          string dummyGenericArgs = "";
          string updatedEnclosedParamsText;
          int parameterCount;
          updatedEnclosedParamsText = CaptureNameHelper.GetAndRemoveParameterStringCaptureNames(enclosedParamsText, out parameterCount, false, false, "", ref dummyGenericArgs, true, true, lambdaData.lambdas.Count, false, null);
          lambdaData.parametersCaptureNames.Add(updatedEnclosedParamsText);
          // E.g. "run((a, b) =>" becomes "run([&] (" plus the processed list plus ")". The
          // processed list is also recorded in lambdaData.parametersCaptureNames.
          refSb = refSb.Substring(0, startParenIndex) + "[&] (" + updatedEnclosedParamsText + ")";
          lambdaCallReplaced = true;
        }
      } else {
        // A single bare parameter gets an untyped parameter. "list.forEach(item =>" becomes
        // "list.forEach([&] (std::any item)" when UseStdAny is set; otherwise it becomes a void
        // pointer parameter formatted by FormatPointer.
        string param = WordHelper.GetLastWord(refSb, arrowIndex - 1);
        int paramStartIndex = TextHelper.LastIndexOf(refSb, param, arrowIndex);
        if (Options.Current.UseStdAny) {
          refSb = refSb.Substring(0, paramStartIndex) + "[&] (std::any " + param + ")";
        } else {
          refSb = refSb.Substring(0, paramStartIndex) + "[&] (void" + ConversionHelper.FormatPointer("*") + param + ")";
        }
        lambdaCallReplaced = true;
      }

      if (lambdaCallReplaced) {
        int ampersandIndex = TextHelper.LastIndexOf(refSb, "[&]");

        // An '=' just before "[&]" that is not preceded by another '=' or '!' is taken as an
        // assignment, and the word before it as a possible event name.
        if (StringHelper.PreviousNonSpaceChar(refSb, ampersandIndex - 1) == '=') {
          int equalsIndex = refSb.LastIndexOf('=', ampersandIndex - 1);

          char charBeforeEquals = StringHelper.PreviousNonSpaceChar(refSb, equalsIndex - 1);

          if (charBeforeEquals != '=' && charBeforeEquals != '!') {
            // this indicates an assignment; see if the target is a known event

            string eventName = WordHelper.GetLastWord(refSb.Substring(0, equalsIndex).TrimEnd(System.Array.Empty<char>()), -1);

            if (eventName.Length > 0) {
              EventDeclaration eventInfo = ConversionContext.Current.FindEvent(eventName);

              // For a known event with a convertible delegate type, the lambda's std::any or
              // pointer parameter types are replaced with the delegate's own types.
              if (eventInfo != null && eventInfo.DelegateType.IsConvertible) {
                int closeBracketIndex = refSb.IndexOf(']', equalsIndex + 1);

                if (closeBracketIndex + 1 < refSb.Length && StringHelper.NextNonSpaceChar(refSb, closeBracketIndex + 1) == '(') {
                  int openParenIndex = refSb.IndexOf('(', closeBracketIndex + 1);

                  int closeParenIndex = BracketHelper.IndexOfMatchingClose(refSb, openParenIndex);

                  if (closeParenIndex > -1) {
                    string enclosedText = BracketHelper.Between(refSb, openParenIndex, closeParenIndex);

                    if (enclosedText.Length > 0) {
                      System.Collections.Generic.List<string> convertedTypes = new System.Collections.Generic.List<string>();

                      string returnType = eventInfo.DelegateType.CppType;

                      bool convertedMethodReturns;

                      string[] originalParams = StringHelper.Split(enclosedText, ',', false);

                      convertedMethodReturns = eventInfo.DelegateType.ReturnsValue;

                      // strip down the delegate type so that just the parameter list remains

                      string parameterTypes = BracketHelper.Between(returnType, 0, returnType.Length - 1);

                      // The parameter list is the last parenthesized group of the delegate type
                      // text, and each entry loses trailing '*' and spaces, so "Sender*, Args*"
                      // yields "Sender" and "Args".
                      if (TextHelper.EndsWith(parameterTypes, ')')) {
                        int lastIndexOfOpenParen = BracketHelper.IndexOfMatchingOpen(parameterTypes, parameterTypes.Length - 1);

                        if (lastIndexOfOpenParen > -1) {
                          string parameterList = BracketHelper.Between(parameterTypes, lastIndexOfOpenParen, parameterTypes.Length - 1);

                          if (parameterList.Length > 0) {
                            string[] separateParams = StringHelper.Split(parameterList, ',', false);

                            for (int i = 0; i < separateParams.Length; i++) {
                              convertedTypes.Add(separateParams[i].Trim().TrimEnd(new char[] { '*', ' ' }));
                            }
                          }
                        }
                      }

                      if (convertedTypes.Count > 0) {
                        string convertedParameterList = "";

                        // Parameters are matched by position. "std::any s", "void* s", "Object* s"
                        // or "object* s" becomes convertedTypes[i] + " s", and any other parameter
                        // keeps its written type; e.g. "std::any s, std::any e" with Sender and
                        // Args becomes "Sender s, Args e".
                        for (int i = 0; i < originalParams.Length; i++) {
                          if (i > 0) {
                            convertedParameterList += ", ";
                          }

                          string param = originalParams[i].Trim();

                          if (TextHelper.StartsWith(param, "std::any")) {
                            string paramName = param.Substring("std::any".Length).TrimStart(System.Array.Empty<char>());

                            convertedParameterList = convertedParameterList + convertedTypes[i] + " " + paramName;
                          } else {
                            string paramWithSpacesRemoved = TextHelper.RemoveWhitespace(param);

                            if (TextHelper.StartsWith(paramWithSpacesRemoved, "void*") || TextHelper.StartsWith(paramWithSpacesRemoved, "Object*") || TextHelper.StartsWith(paramWithSpacesRemoved, "object*")) {
                              int starIndex = param.IndexOf('*');
                              string paramName = param.Substring(starIndex + 1).Trim();
                              convertedParameterList = convertedParameterList + convertedTypes[i] + " " + paramName;
                            } else {
                              convertedParameterList += param;
                            }
                          }
                        }

                        refSb = StringHelper.ReplaceRange(refSb, openParenIndex + 1, closeParenIndex - openParenIndex - 1, convertedParameterList);
                      }

                      // When the delegate returns a value and the body is a braced block with one
                      // code line before its '}' line, that line gets "return " unless it already
                      // starts with return, e.g. ["{", "  x + 1;", "}"] gives "  return x + 1;".
                      if (convertedMethodReturns && outputLines != null && StringHelper.StartsWith(outputLines[0], 0, '{', true)) {
                        int bodyFirstLineIndex = CodeLineHelper.IndexOfLineWithCode(outputLines, 1);
                        if (bodyFirstLineIndex > -1) {
                          int bodyLastLineIndex = CodeLineHelper.IndexOfLineWithCode(outputLines, bodyFirstLineIndex + 1);
                          if (bodyLastLineIndex > -1 && StringHelper.StartsWith(outputLines[bodyLastLineIndex], 0, '}', true) && !StringHelper.StartsWith(outputLines[bodyFirstLineIndex], 0, "return", true, true, true)) {
                            outputLines[bodyFirstLineIndex] = StringHelper.GetLeadingWhitespace(outputLines[bodyFirstLineIndex]) + "return " + outputLines[bodyFirstLineIndex].TrimStart(System.Array.Empty<char>());
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Joins the saved lines with "\r\n", adding the cancel check to each line when requested, and
  /// converts the text with LambdaHelper.ConvertLambdaBody. The result is written back into the
  /// same list, so both the caller and obtaZaBodies see converted lines. insideLambda is true only
  /// during this call and is reset in finally even if conversion throws.
  /// </summary>
  private static void ConvertLambdaTokensToRestoredCppBodies(System.Collections.Generic.List<string> restoredLines, LambdaHelper.LambdaData lambdaData, bool addObtaZaCancelCheck, string cancelCheckLine) {
    lambdaData.insideLambda = true;

    try {
      string resultText = "";

      for (int i = 0; i < restoredLines.Count; i++) {
        string line = restoredLines[i];

        if (addObtaZaCancelCheck) {
          ConversionHelper.AddCancelCheck(ref line, cancelCheckLine);
        }

        if (i > 0) {
          resultText += "\r\n";
        }

        resultText += line;
      }

      ConversionCache.Reset();

      resultText = LambdaHelper.ConvertLambdaBody(resultText, lambdaData.inNestedLambda, lambdaData, true).TrimEnd(System.Array.Empty<char>());

      restoredLines.Clear();
      restoredLines.AddRange(StringHelper.SplitLines(resultText));
    } finally {
      lambdaData.insideLambda = false;
    }
  }

  /// <summary>
  /// Maps token text to saved body lines and is shared by every call. Entries leave only when
  /// restored or when ClearForThread runs.
  /// </summary>
  private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> obtaZaBodies = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
}
