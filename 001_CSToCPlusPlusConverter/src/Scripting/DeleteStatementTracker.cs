/*
 * Decides, for each variable, whether converted C++ code should end with a delete for memory
 * allocated with new, or with a note explaining why no delete is written. Analyze is fed the lines
 * that mention the variable. It sets sticky flags when the variable is returned or thrown, passed
 * into a call, or assigned to a field, a parameter, an outer-scope variable or an unknown target.
 * Once any such flag is set, later lines are ignored. A declaration initialised from another known
 * variable records that variable as an alias, so returning this one also marks the alias as
 * returned. AppendDelete later reads the flags in a fixed priority and writes one note, a
 * "delete", a "delete[]", or nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Scripting
{
    internal sealed class DeleteStatementTracker
    {
        /// <summary>
        /// Set when the name is followed by "= new". AppendDelete writes nothing at all unless this
        /// flag is set.
        /// </summary>
        private bool isNewAssignment = false;
        private bool assignedToUnknown = false;
        private bool assignedToField = false;
        private bool assignedToParameter = false;
        private bool assignedToOuterVariable = false;
        private bool passedToMethod = false;
        private bool returnedOrThrown = false;

        public void Analyze(string line, string variableName, int nameStart, int nameEnd, int scopeDepth, bool isDeclaration)
        {
            // isNewAssignment is not part of this guard, so the allocation can still be recorded
            // until some escape flag is set.
            if (!returnedOrThrown && !passedToMethod && !assignedToUnknown && !assignedToField && !assignedToParameter && !assignedToOuterVariable)
            {
                if (CodeText.TextFollows(line, 0, "return ") || CodeText.TextFollows(line, 0, "throw "))
                {
                    // Only a bare "return name" or "throw name" counts, after trimming leading
                    // space and trailing semicolons. "return name->x;" or "return Make(name);"
                    // does not set this flag here.
                    string statement = line.TrimStart().TrimEnd(';');

                    if (statement == "return " + variableName || statement == "throw " + variableName)
                    {
                        returnedOrThrown = true;

                        // Each variable this one was initialised from is also marked as returned,
                        // so that variable's own tracker will not delete memory now owned by the
                        // returned pointer.
                        foreach (VariableInfo variable in aliasedVariables)
                        {
                            variable.DeleteTracker.returnedOrThrown = true;
                        }
                    }
                }
                else
                {
                    // Inside round brackets, a name followed by '.' or '[' is a member or element
                    // access, not the pointer itself, so no flag is set.
                    if (Brackets.IsInside(line, nameStart, BracketType.Round))
                    {
                        if (nameEnd < line.Length)
                        {
                            char currentChar = CodeText.NextNonSpaceChar(line, nameEnd);

                            switch (currentChar)
                            {
                                case '.':
                                case '[':
                                    break;
                                default:
                                    // The opening parenthesis around the name decides the case. If
                                    // it follows '>', the call is a template call such as
                                    // Use<T>(p), which counts as passing unless the template name
                                    // ends in static_cast or dynamic_cast.
                                    int conditionStart = Brackets.FindOpening(line, nameStart, BracketType.Round);

                                    if (conditionStart > -1)
                                    {
                                        if (CodeText.PreviousNonSpaceChar(line, conditionStart - 1) == '>')
                                        {
                                            int templateStart = line.LastIndexOf('>', conditionStart - 1);

                                            int templateNameEnd = Brackets.FindOpeningAngle(line, templateStart);

                                            if (templateNameEnd > 0)
                                            {
                                                string templateName = line.Substring(0, templateNameEnd).TrimEnd();

                                                if (!CodeText.TextPrecedes(templateName, -1, "static_cast", false) && !CodeText.TextPrecedes(templateName, -1, "dynamic_cast", false))
                                                {
                                                    passedToMethod = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The text before the parenthesis is compared with
                                            // control keywords. "if (p)" leaves the flag clear,
                                            // while "Use(p)" or "x = Use(p)" sets passedToMethod
                                            // because "Use" and "x = Use" are not keywords.
                                            string temp = line.Substring(0, conditionStart).Trim();

                                            if (temp != "if" && temp != "else if" && temp != "while" && temp != "} while" && temp != "}while" && temp != "for" && temp != "switch" && temp != "catch")
                                            {
                                                passedToMethod = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No opening parenthesis was located for the name, so the
                                        // use is still treated as passing to a call.
                                        passedToMethod = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // When the name ends the line inside an open round bracket, the call
                            // is taken as continuing and the variable as passed.
                            passedToMethod = true;
                        }
                    }
                    else
                    {
                        if (CodeText.TextFollows(line, nameEnd, "= new", true, true, true))
                        {
                            isNewAssignment = true;
                        }
                        else
                        {
                            if (nameEnd < line.Length && CodeText.NextNonSpaceChar(line, nameEnd) == '=')
                            {
                                if (isDeclaration)
                                {
                                    // For a declaration like "T* p = q;", the text after the first
                                    // '=' past the name, with the trailing ';' removed, is
                                    // checked. If it is a plain name of a known variable, q is
                                    // recorded once as an alias.
                                    int toReturnAssignment = line.IndexOf('=', nameEnd);
                                    string toCheckPointers = line.Substring(toReturnAssignment + 1).TrimStart().TrimEnd(';');

                                    if (toCheckPointers.Length > 0 && QualifiedNames.IsName(toCheckPointers))
                                    {
                                        var variable = VariableScope.Instance.FindVariable(toCheckPointers);

                                        if (variable != null)
                                        {
                                            if (!aliasedVariables.Contains(variable))
                                            {
                                                aliasedVariables.Add(variable);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This handles the name as the right side of an assignment,
                                // "target = name". The '=' nearest before the name splits off the
                                // target. For "a == p" the target text is "a =", and for "a != p"
                                // it is "a !"; both are rejected by the ends-with checks, so
                                // comparisons set nothing. Targets starting with "name." (its own
                                // members) are also skipped.
                                if (nameStart > 0 && CodeText.PreviousNonSpaceChar(line, nameStart - 1) == '=')
                                {
                                    int previousEquals = line.LastIndexOf('=', nameStart - 1);
                                    string toCheckPointers = line.Substring(0, previousEquals).Trim();

                                    if (!StringHelper.EndsWith(toCheckPointers, '=') && !StringHelper.EndsWith(toCheckPointers, '!') && QualifiedNames.IsName(toCheckPointers) && !StringHelper.StartsWith(toCheckPointers, variableName + "."))
                                    {
                                        var variable = VariableScope.Instance.FindVariable(toCheckPointers);

                                        if (variable != null)
                                        {
                                            // A known pointer target is sorted in order: a field,
                                            // then a parameter, then a local declared at a smaller
                                            // scope depth. A local at the same or deeper depth, or
                                            // a non-pointer target, sets no flag.
                                            if (variable.Type.IsPointer)
                                            {
                                                if (variable.IsField)
                                                {
                                                    assignedToField = true;
                                                }
                                                else
                                                {
                                                    if (variable.IsParameter)
                                                    {
                                                        assignedToParameter = true;
                                                    }
                                                    else
                                                    {
                                                        if (variable.ScopeDepth < scopeDepth)
                                                        {
                                                            assignedToOuterVariable = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The target is not a known variable. If the name is
                                            // followed by '.', as in "t = p.member", only a known
                                            // pointer found as the left operand marks the value as
                                            // going to an unknown place. Any other unknown target
                                            // sets assignedToUnknown, including when the name ends
                                            // the line.
                                            if (nameEnd < line.Length)
                                            {
                                                if (CodeText.NextNonSpaceChar(line, nameEnd) == '.')
                                                {
                                                    string leftSide = Expressions.GetLeftOperand(line, nameStart - 1, ExpressionOptions.None);

                                                    if (leftSide.Length > 0)
                                                    {
                                                        var leftVariable = VariableScope.Instance.FindVariable(leftSide);

                                                        if (leftVariable != null && leftVariable.Type.IsPointer)
                                                        {
                                                            assignedToUnknown = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    assignedToUnknown = true;
                                                }
                                            }
                                            else
                                            {
                                                assignedToUnknown = true;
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

        /// <summary>
        /// Variables this one was initialised from in its declaration. Their trackers receive
        /// returnedOrThrown when this variable is returned or thrown.
        /// </summary>
        private readonly List<VariableInfo> aliasedVariables = [];
        /// <summary>
        /// The declaration index last handled by AppendDelete, or -1 for none. ResetDeclaration
        /// restores -1.
        /// </summary>
        private int lastDeclarationIndex = -1;

        public void ResetDeclaration()
        {
            lastDeclarationIndex = -1;
        }

        public void AppendDelete(StringBuilder output, string variableName, bool isArray, ref bool hasNewLine, bool inReturnDeclaration, string returnVariable, bool isRelated, int declarationIndex)
        {
            // The guard skips repeat visits within one declaration. A value is remembered only for
            // return or related declarations; otherwise the field goes back to -1. A
            // declarationIndex of -1 equals the reset state and returns early with no output.
            if (isNewAssignment)
            {
                if (lastDeclarationIndex == declarationIndex)
                {
                    // We already did this instance within this declaration statement,
                    // which can occur from reaching it again as we are navigating to related declarations, such as from it being used in a ternary.
                    return;
                }
                else
                {
                    if (inReturnDeclaration || isRelated)
                    {
                        lastDeclarationIndex = declarationIndex;
                    }
                    else
                    {
                        lastDeclarationIndex = -1;
                    }
                }

                // Only the first matching reason is written, in this order: unknown target, field,
                // parameter, outer variable, passed to a call, then returned or thrown. A delete
                // is emitted only when none applies.
                if (assignedToUnknown)
                {
                    // hasNewLine is passed by ref, so the break before the first note or delete is
                    // added once across a run of calls. It is also skipped when the output already
                    // ends with CRLF or '{'.
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSinceAssignedToUnknown, variableName);
                }
                else if (assignedToField)
                {
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSinceAssignedToField, variableName);
                }
                else if (assignedToParameter)
                {
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSinceAssignedToParameter, variableName);
                }
                else if (assignedToOuterVariable)
                {
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSinceAssignedToOuterScopeVariable, variableName);
                }
                else if (passedToMethod)
                {
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSincePassedToMethod, variableName);
                }
                else if (returnedOrThrown || (inReturnDeclaration && returnVariable == variableName))
                // Consider the case of a new'ed variable being assigned a return value.
                // In that case, the return value, Class::Variable, would be on a later line, and not yet transformed,
                // but we know it's being returned without looking ahead, as we are here, s.t. we can apply DeleteNote.NoDeleteSinceUsedInReturnOrThrowStatement later.
                {
                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    Comments.AppendNote(output, DeleteNote.NoDeleteSinceUsedInReturnOrThrowStatement, variableName);
                }
                else
                {
                    // The base indent comes from the app setting. An extra level is added unless
                    // this is a return declaration or a related declaration.
                    string nl = CodeText.GetIndent(App.IndentSetting);

                    if (!inReturnDeclaration && !isRelated)
                    {
                        nl += Indentation.Extra;
                    }

                    if (!hasNewLine)
                    {
                        hasNewLine = true;

                        if (!StringHelper.EndsWith(output.ToString(), "\r\n") && !StringHelper.EndsWith(output.ToString(), '{'))
                        {
                            output.Append("\r\n");
                        }
                    }

                    // isArray selects the array form. For "buf", the output gains CRLF, the
                    // indent, then "delete[] buf;".
                    if (isArray)
                    {
                        output.Append("\r\n" + nl + "delete[] " + variableName + ";");
                    }
                    else
                    {
                        output.Append("\r\n" + nl + "delete " + variableName + ";");
                    }
                }
            }
        }
    }
}
