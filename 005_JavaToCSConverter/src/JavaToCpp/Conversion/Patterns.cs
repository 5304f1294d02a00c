/*
 * Rewrites the expression a cast applies to into a C++ form chosen by the cast's target type. The
 * constructor classifies the target once into vector, map, string, primitive or stream-callable
 * flags, and sets any flag only when the target has no array suffix. ConvertCast then uses those
 * flags to pick one rewrite and reports whether it changed the text. PrefixedCast finds the
 * operand beside a cast span inside a larger string, passes it through ConvertCast and splices it
 * back. PostfixNested lets ConvertCast recurse into split parts, and CastOptional unwraps
 * std::optional values.
 */
using System;
using JavaToCPP.Main;
using JavaToCPP.Translate;
using static JavaToCPP.Conversion.Patterns.Declarations;
using static JavaToCPP.Conversion.Symbols;

namespace JavaToCPP.Conversion
{
    /// <summary>
    /// Methods for detecting and converting advanced forms of casting.
    /// </summary>
    public partial class Patterns
    {
        /// <summary>
        /// A pattern that converts the expression a cast applies to, according to the cast's target type.
        /// </summary>
        internal sealed class CastPattern : ConversionPattern
        {
            /// <summary>
            /// Flags fixed by the constructor; at most one of vector or map is set, and ConvertCast
            /// tests them in the order vector, map, stream.
            /// </summary>
            private readonly bool IsStreamCast, IsVectorCast;
            private readonly bool IsMapCast, IsStaticCast, IsStringCast;
            /// <summary>
            /// Params is the stream's raw argument list, used as the generated lambda's parameter
            /// list, and FuncTypeParams holds the same arguments passed through ReplaceGenericArg
            /// and re-joined with ", ", used as the call arguments; both stay null unless
            /// IsStreamCast is set, and so does FuncType.
            /// </summary>
            private readonly string Params, FuncTypeParams;
            public readonly string FuncType;

            public CastPattern(string detectedPattern, string containingPattern, string keyword) : base(detectedPattern, containingPattern, keyword)
            {
                // A cast to an array type gets none of the flags, so ConvertCast can only use its
                // null, optional and diamond rewrites for it.
                if (ArraySuffix.Length == 0)
                {
                    if (specifier == TypeKind.None)
                    {
                        if (SpecifierArgs.Length > 0)
                        {
                            if (LibraryType == "std::vector") IsVectorCast = true;
                            else if (LibraryType == "std::map" || LibraryType == "std::unordered_map")
                                 IsMapCast = true;
                        }
                        // Stream handling depends on the adjustLambdaCaptures option; when it is
                        // off, the stream fields stay unset even for a stream-like library type.
                        if (Options.Current.adjustLambdaCaptures && StreamPattern.GetStreamInfo(LibraryType, out _, 
                            out string outputType, out string streamArgs))
                        {
                            IsStreamCast = true;
                            FuncType = outputType;
                            Params = streamArgs;
                            // A blank argument list yields an empty call argument list, so the
                            // lambda later calls the function with ().
                            if (streamArgs.Trim().Length == 0) FuncTypeParams = "";
                            else
                            {
                                string param = "";
                                string[] args = Split(streamArgs, ',', false);
                                for (int i = 0; i < args.Length; ++i)
                                {
                                    if (i > 0) param += ", ";
                                    string typeArg = ReplaceGenericArg(args[i].Trim(), -1);
                                    param += typeArg;
                                }
                                FuncTypeParams = param;
                            }
                        }
                    }
                    else if (specifier == TypeKind.String)
                    {
                        IsStringCast = true;
                    }
                    else if (IsPrimitive(specifier))
                    {
                        IsStaticCast = true;
                    }
                }
            }

            /// <summary>
            /// Tries each rewrite in a fixed order and stops at the first that applies, returning
            /// true only if type was changed; ptrStaticCast blocks the nullopt and
            /// default-construction replacements of a null literal.
            /// </summary>
            public bool ConvertCast(ref string type, bool ptrStaticCast)
            {
                // Nested forms are handled first, so a split expression is converted piecewise
                // rather than as a whole.
                if (PostfixNested(ref type)) return true;

                if (type == LiteralNull)
                {
                    if (IsOptional && !ptrStaticCast) { type = "std::nullopt"; return true; }
                    if (IsStringCast) { type = TypeConversion.GetDefaultPrimValue(TypeKind.String); return true; }
                    // A null cast to a std:: type becomes a default-constructed value, e.g.
                    // LibraryType "std::vector" with SpecifierArgs "<int>" gives
                    // "std::vector<int>()".
                    if (!ptrStaticCast && LibraryType.StartsWith("std::", Comparison))
                    { type = LibraryType + SpecifierArgs + "()"; return true; }
                }

                if (SpecifierArgs.Length == 0)
                {
                    // Drops a redundant optional layer: with LibraryType "int",
                    // "static_cast<std::optional<int>>(x)" becomes "static_cast<int>(x)"; the
                    // first ">>" closes the optional template because the target has no template
                    // arguments.
                    if (type.StartsWith("static_cast<std::optional<" + LibraryType + ">>", Comparison))
                    {
                        int endTemplate = type.IndexOf(">>", Comparison);
                        type = "static_cast<" + LibraryType + ">" + type.Substring(endTemplate + 2);
                        return true;
                    }
                    if (type.StartsWith("std::any_cast<std::optional<" + LibraryType + ">>", Comparison))
                    {
                        int endTemplate = type.IndexOf(">>", Comparison);
                        type = "std::any_cast<" + LibraryType + ">" + type.Substring(endTemplate + 2);
                        return true;
                    }
                }

                // An optional target keeps its optional value, so .value() is appended only for
                // non-optional targets.
                if (!IsOptional && CastOptional(ref type, specifier)) return true;

                if (SpecifierArgs.Length > 0 && type.IndexOf('<') > -1)
                {
                    // Joins "Type <>" into "Type<>" so the single IndexOf below finds the diamond
                    // either way.
                    type = ReplaceText(type, LibraryType + " <>", LibraryType + "<>", true, true);
                    int diamondOp = IndexOf(type, "<>", 0, false, true);
                    // A "<>" that IsTernaryOperator reports at this position is left alone;
                    // otherwise the empty diamond takes the cast's template arguments.
                    if (diamondOp > -1 && !IsTernaryOperator(type, diamondOp, Ternary._State.Round))
                    {
                        type = ReplaceText(type, "<>", SpecifierArgs, true, true);
                        Delambdify(ref type, false);
                        return true;
                    }
                }

                if (IsVectorCast)
                {
                    if (VectorAccess(ref type, LibraryType, SpecifierArgs)) return true;
                }
                else if (IsMapCast)
                {
                    if (MapAccess(ref type, LibraryType, SpecifierArgs)) return true;
                }
                else if (IsStreamCast && !type.StartsWith("(", Comparison) && !type.StartsWith("[", Comparison))
                {
                    // Turns a function name into a lambda over the stream's parameters, e.g. type
                    // "f" becomes "[&] (Params) { return f(FuncTypeParams); }"; with an empty
                    // FuncType the call is emitted without return. Text starting with "(" or "["
                    // is skipped by the condition above.
                    if (FuncType.Length > 0)
                        type = "[&] (" + Params + ") { return " + type + "(" + FuncTypeParams + "); }";
                    else
                        type = "[&] (" + Params + ") { " + type + "(" + FuncTypeParams + "); }";
                    return true;
                }

                return false;
            }

            /// <summary>
            /// TryNPFX splits type into an inner part at i and a postfix after it; each part that
            /// passes InvalidSyntax is converted recursively, and true is returned if either
            /// changed.
            /// </summary>
            private bool PostfixNested(ref string type)
            {
                if (TryNPFX(type, out int postfixIndex, out string postfix, out int i, out string temp))
                {
                    bool condition = false;

                    if (!InvalidSyntax(temp))
                    {
                        int currentTempLength = temp.Length;
                        if (ConvertCast(ref temp, false))
                        {
                            condition = true;
                            type = SubstringReplace(type, i, currentTempLength, temp);
                            // The inner part lies before the postfix, so its change in length
                            // shifts where the postfix now starts.
                            postfixIndex += temp.Length - currentTempLength;
                        }
                    }

                    bool condition2 = false;
                    if (!InvalidSyntax(postfix))
                    {
                        int currentTempLength2 = postfix.Length;
                        if (ConvertCast(ref postfix, false))
                        {
                            condition2 = true;
                            type = SubstringReplace(type, postfixIndex, currentTempLength2, postfix);
                        }
                    }

                    if (condition || condition2)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// value is the whole expression and start..after spans the cast; the operand after the
            /// span is converted if a next word exists, otherwise the operand before it. Nothing is
            /// done when the span directly follows ")".
            /// </summary>
            public void PrefixedCast(ref string value, ref int start, ref int after)
            {
                if (start > 0 && value[start - 1] == ')') return;

                if (after < value.Length && GetNextWordInString(value, after, out bool nextIsOp) is string opString && opString.Length > 0)
                {
                    // The operand is read from just past the operator, and its position is
                    // searched from there so an earlier equal text is not replaced.
                    int operatorIndex = IndexOf(value, opString, after) + opString.Length;
                    string nextWord = GetOperandAfter(value, operatorIndex - 1, Pattern.None).Trim();
                    int length = nextWord.Length;
                    if (length == 0) return;

                    int prevStart = IndexOf(value, nextWord, operatorIndex);
                    // The replacement lies after the span, so start and after stay valid without
                    // adjustment.
                    if (ConvertCast(ref nextWord, nextIsOp))
                    {
                        value = SubstringReplace(value, prevStart, length, nextWord);
                    }
                    return;
                } 
                else if (start > 0)
                {
                    // If LastChar at after reports '.', the preceding operand is not converted.
                    if (after < value.Length && LastChar(value, after) == '.') return;
                    string prevWord = GetPreviousWordInString(value, start);
                    if (prevWord.Length > 0)
                    {
                        int prevWordIndex = LastIndexOf(value, prevWord, start - 1);
                        string curWord = GetOperandBefore(value, prevWordIndex, Pattern.None).Trim();
                        int length = curWord.Length;
                        if (length == 0) return;

                        // The operand is located by searching backwards from the previous word's
                        // index, so the nearest occurrence before the span is the one replaced.
                        int pos = LastIndexOf(value, curWord, prevWordIndex);
                        if (ConvertCast(ref curWord, true))
                        {
                            value = SubstringReplace(value, pos, length, curWord);
                            // The replacement precedes the span, so both indices shift by the
                            // length change, e.g. a 3-character operand rewritten to 11 characters
                            // moves start and after by 8.
                            start += curWord.Length - length;
                            after += curWord.Length - length;
                        }
                    }
                }
            }

            /// <summary>
            /// Converts only a result that, after TrimStart, is exactly std::optional&lt;inner&gt;
            /// with no suffix, and only for a non-None cast kind; it appends .value() when the
            /// inner kind is a primitive accepted by PrimitiveForCast for the cast, or a
            /// non-primitive kind equal to the cast.
            /// </summary>
            public static bool CastOptional(ref string result, TypeKind cast)
            {
                if (cast != TypeKind.None && 
                    TrySplitTemplate(result.TrimStart(), out string templateName, out string innerType, out string suffix, false, false) && 
                    innerType.Length > 0 && suffix.Length == 0 && templateName == "std::optional")
                {
                    string unwrapped = Unwrap(innerType);
                    TypeKind innerKind = FromString(unwrapped);
                    if (IsPrimitive(innerKind))
                    {
                        if (PrimitiveForCast(innerKind, cast))
                        {
                            // Parentheses make .value() apply to the whole expression when it
                            // contains an operator rather than to its last operand.
                            if (ContainsOperator(result))
                                result = "(" + result + ").value()";
                            else
                                result = result + ".value()";
                            return true;
                        }
                    }
                    else if (FromString(unwrapped) == cast)
                    {
                        if (ContainsOperator(result))
                            result = "(" + result + ").value()";
                        else
                            result = result + ".value()";
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
