/*
 * Helpers for writing converted output: one writes a finished code line with its same-line
 * comments, and the other inspects the innermost preserved preprocessor block to report which kind
 * of construct encloses it. FinalizeCodeLine clears the caller's pending-comment buffer after
 * writing, so each comment is attached to only one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorriVik_C___to_C__Converter.Models;
using static LorriVik_C___to_C__Converter.Member_Objects.Blocks_Parentheses_References.PreservedPrecompilerStatements;

namespace LorriVik_C___to_C__Converter.Conversions.Common;

internal static class CodeFormattingMethods
{
  public static void FinalizeCodeLine(string codeLine, System.Text.StringBuilder convertedCode, ref string allCommentsFromTheSameLine, bool addSemicolon)
  {
    // When addSemicolon is false, every trailing semicolon is trimmed, so "x = 1;;" becomes "x =
    // 1". Each line is prefixed with CRLF, so the output begins with a line break.
    if (addSemicolon)
      convertedCode.Append("\r\n" + codeLine);
    else
      convertedCode.Append("\r\n" + codeLine.TrimEnd(';'));

    if (allCommentsFromTheSameLine.Length > 0)
    {
      convertedCode.Append(" " + COMMENTS_MARKER + allCommentsFromTheSameLine);
      // Reset through the ref parameter so the same comments are not appended to the next line.
      allCommentsFromTheSameLine = "";
    }
  }

  // end FinalizeCodeLine

  public static void CheckForPreservableCodeContext(PreprocessedBlock precompiledBlock,
                                                  List<string> keywordsOnCurrentLine, int keywordCounter, bool updatingFollowingFormatting,
                                                  out bool classFound, out bool interfaceFound, out bool methodFound, out bool enumFound, out bool namespaceFound)
  {
    // All flags start false, so every early return reports no construct.
    classFound = false;
    interfaceFound = false;
    methodFound = false;
    enumFound = false;
    namespaceFound = false;

    if (precompiledBlock.OuterPrecompilerBlocks.Count == 0)
      return;

    // Pop removes the statement from the caller's stack even when the method then returns with no
    // flag set.
    PreprocessorStatement ifStatement = precompiledBlock.OuterPrecompilerBlocks.Pop();

    // While following formatting is being updated, only a block still waiting for its closing
    // brace counts.
    if (updatingFollowingFormatting && (ifStatement.AssociatedBlock != BlockState.WaitingForClosingBrace))
      return;

    switch (ifStatement.Field)
    {
      // Lock, extern, except, accessor, unknown and if blocks report no construct.
      case StatementType.ConvertedLockBlock:
      case StatementType.ExternBlock:
      case StatementType.ExceptBlock:
      case StatementType.GetBlock:
      case StatementType.SetBlock:
      case StatementType.UnknownBlock:
      case StatementType.IfBlock:
      case StatementType.ElseIfBlock:
        return;
      case StatementType.MethodBlock:
        methodFound = true;
        return;
      case StatementType.EnumBlock:
        enumFound = true;
        return;
      case StatementType.InterfaceBlock:
        interfaceFound = true;
        return;
      case StatementType.ClassBlock:
        classFound = true;
        return;
      case StatementType.NamespaceBlock:
        namespaceFound = true;
        break;
      default:
        break;
    }
  }

  // end CheckForPreservableCodeContext
}
