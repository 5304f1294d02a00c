/*
 * Rewrites converted source text so that uses of known members are replaced by new names, with a
 * class prefix, a rebuilt argument list, or getter and setter calls. StepTwoFuncDataForScope holds
 * one such rule for a member, and NameManglerStepTwo finds rule lists in
 * CsClassParser.ClassLevelInfo by scope name and applies them to text passed by ref. Every name
 * produced by the postfixed rewrites gets DorbevoNameManglePostfix appended, so
 * RemoveDorbevoNameManglePostfix has to run once all passes are done. The scanning loops check
 * App.StopThread and return at once, which can leave text partly rewritten.
 * App.CPlusPlusConversionOption chooses the separators: "->" and "::" when it is set, "." for both
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// One rewrite rule for a member of a scope. Matches and the update methods compare its name, kind
/// and arity against the code, and the remaining fields say what the call or access turns into.
/// </summary>
public sealed class StepTwoFuncDataForScope
{
    /// <summary>
    /// Built by the constructor for methods and constructors and null for fields. It is passed to
    /// CallSiteParser only on the method branch of UpdateDesignatedCallToOverload, so the null case
    /// is never handed over there.
    /// </summary>
    private readonly CsToCppDataBag UserDefinedFuncDataBag;

    public readonly string FuncName;
    public readonly bool IsInstanceMethodOrField;
    public readonly bool IsMethod;
    public readonly bool IsConstructor;
    /// <summary>
    /// Argument count. Call sites are counted by splitting the bracket text on ',', and an empty
    /// bracket counts as zero, so "(a, b)" matches an Arity of 2 and "()" matches 0.
    /// </summary>
    public readonly int Arity;
    /// <summary>
    /// Replacement name. UpdateFuncNameIfRequired uses it as it stands; the other rewrites add
    /// DorbevoNameManglePostfix to it, and field rewrites also put AccessorPrefix.Get or
    /// AccessorPrefix.Set in front.
    /// </summary>
    public readonly string NewFuncName;
    /// <summary>
    /// When set, UpdateCallSite turns a static call into a call on one of its arguments, and
    /// UpdateInstanceCallSite keeps the instance expression and renames only the member.
    /// </summary>
    public readonly bool IsReplacementInstanceMethod;
    /// <summary>
    /// For methods, the new argument list is built from the HiddenBaseArgument template by
    /// GetArgumentList. For fields, a read becomes a getter call and an assignment becomes a setter
    /// call.
    /// </summary>
    public readonly bool ReplaceArguments;
    /// <summary>
    /// A static call becomes "Keywords.New ClassName(args)". UpdateFuncNameIfRequired skips rules
    /// that have this set.
    /// </summary>
    public readonly bool IsReplacedByConstructor;
    public readonly string ClassName;
    /// <summary>
    /// One-based index of the argument that becomes the receiver in UpdateCallSite. Any value below
    /// 1 leaves the call unchanged.
    /// </summary>
    public readonly int PositionOfArgument;
    /// <summary>
    /// Any rewrite made by this rule calls ConversionHelpers.MarkAsUsed.
    /// </summary>
    public readonly bool RequiresHelperClass;
    /// <summary>
    /// Comma-separated argument template. An entry such as "A2" takes the call's second argument,
    /// InstanceConstant takes the instance variable, and any other entry is copied as written. Its
    /// Length is read in GetArgumentList and in the accessor paths, so those paths expect a string
    /// that is not null; an empty string adds no arguments.
    /// </summary>
    public readonly string HiddenBaseArgument;

    public StepTwoFuncDataForScope(
            string funcName,
            bool isInstanceMethodOrField,
            bool isMethod,
            bool isConstructor,
            int arity,
            string newFuncName,
            bool isReplacementInstanceMethod,
            bool replaceArguments,
            bool isReplacedByConstructor,
            string className,
            int positionOfArgument,
            bool requiresHelperClass,
            string hiddenBaseArgument)
    {
        FuncName = funcName;
        IsInstanceMethodOrField = isInstanceMethodOrField;
        IsMethod = isMethod;
        IsConstructor = isConstructor;
        Arity = arity;
        NewFuncName = newFuncName;
        IsReplacementInstanceMethod = isReplacementInstanceMethod;
        ReplaceArguments = replaceArguments;
        IsReplacedByConstructor = isReplacedByConstructor;
        ClassName = className;
        PositionOfArgument = positionOfArgument;
        RequiresHelperClass = requiresHelperClass;
        HiddenBaseArgument = hiddenBaseArgument;

        // Only methods and constructors get a data bag. Arity is passed once as the flag Arity > 0
        // and twice as a count, and the instance flag is negated.
        if (IsMethod || IsConstructor)
        {
            var tempVar = 
                new CsToCppDataBag(true, IsConstructor, false, Arity > 0, Arity, Arity, false, !IsInstanceMethodOrField, false);
            UserDefinedFuncDataBag = tempVar;
        }
        else
        {
            UserDefinedFuncDataBag = null;
        }
    }

    /// <summary>
    /// Builds the copy through the constructor, so the copy gets its own newly built data bag
    /// rather than sharing this one.
    /// </summary>
    public StepTwoFuncDataForScope Clone
    {
        get
        {
            return new StepTwoFuncDataForScope(FuncName, IsInstanceMethodOrField, IsMethod, IsConstructor,
                              Arity, NewFuncName, IsReplacementInstanceMethod, ReplaceArguments, IsReplacedByConstructor,
                              ClassName, PositionOfArgument, RequiresHelperClass, HiddenBaseArgument);
        }
    }

    /// <summary>
    /// The instance flag is tested first, so IsConstructor is only looked at for non-instance
    /// rules. A constructor rule reports "Constructor" even when IsMethod is also set.
    /// </summary>
    public string FuncType
    {
        get
        {
            if (IsInstanceMethodOrField)
            {
                if (IsMethod)
                    return "Instance Method";
                else
                    return "Instance Field";
            }
            else
            {
                if (IsConstructor)
                    return "Constructor";

                if (IsMethod)
                    return "Static Method";
                else
                    return "Static Field";
            }
        }
    }

    /// <summary>
    /// When the name and argument count both match, the word is rewritten through
    /// Common.ReplaceWholeWord, and funcName is updated so the caller carries on with the new name.
    /// No postfix is added here. For example, FuncName "Add" with Arity 2 and a two-argument call
    /// turns "Add" into NewFuncName. Constructor rules and rules replaced by a constructor never
    /// match.
    /// </summary>
    public bool UpdateFuncNameIfRequired(ref string text, int argumentCount, ref string funcName)
    {
        if (!IsConstructor && !IsReplacedByConstructor && FuncName == funcName && Arity == argumentCount)
        {
            text = Common.ReplaceWholeWord(text, funcName, NewFuncName, false, true);
            funcName = NewFuncName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// For a constructor query the name is not compared: only IsConstructor and Arity must agree.
    /// For any other query, the name, the instance flag, the method flag and the arity must all be
    /// equal.
    /// </summary>
    public bool Matches(string funcName, bool isConstructor, bool isInstanceMethodOrField, bool isMethod, int arity)
    {
        if (isConstructor)
        {
            if (IsConstructor && Arity == arity)
                return true;
        }
        else
        {
            if (FuncName == funcName && IsInstanceMethodOrField == isInstanceMethodOrField && IsMethod == isMethod && Arity == arity)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Finds each "Keywords.New className(" whose argument count equals Arity and replaces the
    /// whole expression with "ClassName.NewFuncName" plus the list built by GetArgumentList. The
    /// search uses the className parameter, but the replacement uses the ClassName field. The '.'
    /// separator is used whatever the conversion option is, and no postfix is added.
    /// </summary>
    public void UpdateConstructorCalls(ref string text, string className)
    {
        int offset = -1;
        // Offset starts at -1 so the first search begins at 0. After a replacement, the next
        // search starts one past the start of the new text.
        while ((offset = Common.Find(text, Keywords.New + " " + className + "(", offset + 1, true)) > -1)
        {
            if (App.StopThread)
                return;

            // The searched pattern ends in '(', so the first '(' at or after offset is the call's
            // own bracket.
            int openParenIndex = text.IndexOf('(', offset);

            int closeParenIndex = CurlyBrackets.GetEndRoundBracketIndex(text, openParenIndex);

            // An unbalanced bracket gives -1. That occurrence is skipped and the loop goes on.
            if (closeParenIndex > -1)
            {
                string argInfo = CurlyBrackets.GetTextInBalancedBracket(text, openParenIndex, closeParenIndex);

                // An empty bracket counts as zero arguments. For example, "(1, 2)" splits into two
                // pieces and matches only an Arity of 2.
                if ((argInfo.Length == 0 && Arity == 0) || (argInfo.Length > 0 &&
                        Common.Split(argInfo, ',', false).Length == Arity))
                {
                    // The instance argument is "", so a template entry equal to InstanceConstant
                    // adds nothing. With an empty HiddenBaseArgument the result is "()", which
                    // drops the original arguments.
                    String argumentList = GetArgumentList(text, openParenIndex, "");

                    String replaceStr =
                        ClassName + "." + this.NewFuncName + argumentList;
                    // Replaces everything from the new keyword through the closing ')', a length
                    // of 1 + closeParenIndex - offset.
                    text = StringHelper.Replace(text, offset, 1 + closeParenIndex - offset, replaceStr);

                    if (RequiresHelperClass)
                    {
                        ConversionHelpers.MarkAsUsed();
                    }
                }
            }
        }
    }

    /// <summary>
    /// For a static rule, visits each whole-word occurrence of FuncName. The occurrence is
    /// rewritten through UpdateCallSite only when the call site parses and its scope matches
    /// className. Methods are parsed as calls using the data bag, and fields as static member
    /// accesses.
    /// </summary>
    internal void UpdateDesignatedCallToOverload(ref string text, string className, List<string> line, int posOfFirstCharInFile, CodeLocation csLocation)
    {
        bool caseSensitive = true;

        // Update call
        if (IsMethod)
        {
            int pos = -1;
            // The search starts one past the previous hit, so each occurrence is looked at once.
            while ((pos = Common.FindWord(text, this.FuncName, pos + 1, false, caseSensitive)) > -1)
            {
                if (App.StopThread)
                    return;

                String argInfo, callPrefix;

                int startOffset, endOffset;

                if (CallSiteParser.ParseInstanceCallSite(text, this.FuncName, pos, UserDefinedFuncDataBag, out argInfo, out startOffset, out endOffset, out callPrefix) &&
                    CallSiteParser.ScopeMatchesCallSiteNotAuto(text, this.FuncName, pos, Scope.Global, true, className, 0, null, argInfo,
                                                            ConversionSession.Current.MethodsInfo, UserDefinedFuncDataBag, false, csLocation, null, false, false, false, false))
                {
                    // The parsed span is what gets rewritten. UpdateCallSite rewrites a method
                    // only if this span ends with ')', so the span has to include the argument
                    // list.
                    string name = text.Substring(startOffset, endOffset - startOffset);
                    int startPos = startOffset;
                    UpdateCallSite(ref text, name, ref startOffset, ref endOffset);
                    // pos is moved by however far UpdateCallSite shifted startOffset before the
                    // search starts again at pos + 1.
                    pos = pos + (startOffset - startPos);
                }
            }
        }
        else
        {
            int pos = -1;
            while ((pos = Common.FindWord(text, this.FuncName, pos + 1, false, caseSensitive)) > -1)
            {
                if (App.StopThread)
                    return;

                string argInfo;
                int startOffset, endOffset;

                // A field has no argument list to parse, so the member access alone gives the
                // span.
                if (CallSiteParser.ParseStaticMemberAccess(text, this.FuncName, pos, out argInfo, out startOffset, out endOffset) &&
                    CallSiteParser.ScopeMatchesCallSiteStaticMethodName(text, this.FuncName, pos, Scope.Global, true, className, 0, null, argInfo,
                            ConversionSession.Current.MethodsInfo, false, csLocation, false))
                {
                    string name = text.Substring(startOffset, endOffset - startOffset);
                    int startPos = startOffset;
                    UpdateCallSite(ref text, name, ref startOffset, ref endOffset);
                    pos = pos + (startOffset - startPos);
                }
            }

        }
    }

    /// <summary>
    /// Rewrites the static call or access in [offset, endOffset). It returns with no change for
    /// instance rules and for method spans that do not end with ')'. Where a plain replacement is
    /// made, endOffset is set to the end of the new text.
    /// </summary>
    public void UpdateCallSite(ref string text, string funcName, ref int offset, ref int endOffset)
    {
        if (IsInstanceMethodOrField)
            return;

        if (IsMethod && !StringHelper.EndsWith(funcName, ')'))
            return;

        if (RequiresHelperClass)
            ConversionHelpers.MarkAsUsed();

        string arrow;
        string colonColon;

        // These separators are used only in the text this method produces; the existing text keeps
        // its own.
        if (App.CPlusPlusConversionOption)
        {

            arrow = "->";
            colonColon = "::";
        }
        else
        {
            arrow = ".";
            colonColon = ".";

        }

        // Only methods are rewritten in this branch. A field rule with IsReplacementInstanceMethod
        // set leaves the text as it is.
        if (this.IsReplacementInstanceMethod)
        {
            if (IsMethod)
            {
                if (this.PositionOfArgument < 1)
                    return;

                // The search starts from the character before endOffset, which is the call's
                // closing ')'.
                int openRndBracket = CurlyBrackets.IndexOfPrecedingOpenRoundBracket(text, endOffset - 1);
                if (openRndBracket == -1) return;

                String argInfo = CurlyBrackets.GetTextInBalancedBracket(text, openRndBracket);

                // An empty argument list has no argument to act as the receiver, so the call is
                // left unchanged.
                if (argInfo.Length > 0)
                {
                    String[] arg = Common.Split(argInfo, ',', false);
                    // For example, PositionOfArgument 2 applied to "(x, y)" takes "y" as the
                    // receiver. A call with fewer arguments than that is left alone.
                    if (arg.Length < this.PositionOfArgument) return;

                    String instanceName = arg[this.PositionOfArgument - 1].Trim();
                    String postFix;
                    if (ReplaceArguments)
                    {
                        String argumentList = GetArgumentList(text, openRndBracket, "");
                        // The chosen argument becomes the receiver, as in
                        // "a2->NewNameDorbevoNameManglePostfix(...)". Without ReplaceArguments,
                        // the original argument list is dropped entirely.
                        postFix = instanceName + arrow + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix + argumentList;
                    }
                    else
                    {
                        postFix = instanceName + arrow + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                    }

                    // The whole span is replaced, including the old class prefix and the original
                    // argument text. endOffset is then set to offset plus the length of the old
                    // span text.
                    text = StringHelper.Replace(text, offset, endOffset - offset, postFix);
                    endOffset = offset + funcName.Length;
                    return;
                }
            }
        }
        else
        {
            // A static call stays static: the result is prefixed with ClassName and one of the
            // forms below is chosen.
            String newFuncName;
            if (IsMethod)
            {
                // For example, "Max(a, b)" with ClassName "M", NewFuncName "mx",
                // HiddenBaseArgument "A2, A1" and the C++ option becomes
                // "M::mxDorbevoNameManglePostfix(b, a)".
                if (ReplaceArguments)
                {
                    int openRndBracket = CurlyBrackets.IndexOfPrecedingOpenRoundBracket(text, endOffset - 1);
                    if (openRndBracket == -1) return;

                    String argumentList = GetArgumentList(text, openRndBracket, "");

                    newFuncName = ClassName + colonColon + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix + argumentList;
                }
                else if (IsReplacedByConstructor)
                {
                    int openRndBracket = CurlyBrackets.IndexOfPrecedingOpenRoundBracket(text, endOffset - 1);
                    if (openRndBracket == -1) return;

                    String argumentList = GetArgumentList(text, openRndBracket, "");

                    newFuncName = Keywords.New + " " + ClassName + argumentList;
                }
                else
                {
                    newFuncName = ClassName + colonColon + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                }
            }
            else if (ReplaceArguments)
            {
                // For a getter, HiddenBaseArgument is used as written between brackets, without
                // the Aₙ or InstanceConstant expansion that GetArgumentList does.
                String hiddenArguments = "(" + HiddenBaseArgument + ")";
                String assignmentOperator, assignedValue;
                // An assigned field becomes a setter call. The method returns here without
                // updating endOffset.
                if (CallSiteParser.IsAssignedTo(text, funcName, offset, out assignmentOperator, out assignedValue))
                {
                    String setterName = ClassName + colonColon + AccessorPrefix.Set + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                    PropertyConverter.ReplaceAssignmentWithSetter(ref text, funcName, offset, assignedValue, assignmentOperator, setterName);
                    if (HiddenBaseArgument.Length > 0)
                    {
                        // ReplaceAssignmentWithSetter has just produced a setter call. Its
                        // argument list is the first '(' after the setter name, and the hidden
                        // argument is put before the assigned value. For example,
                        // "SetXDorbevoNameManglePostfix(v)" becomes
                        // "SetXDorbevoNameManglePostfix(base, v)" when HiddenBaseArgument is
                        // "base".
                        int setterIndex = text.IndexOf(setterName, offset, StringComparison.Ordinal);
                        if (setterIndex > -1)
                        {
                            int openRndBracket = text.IndexOf('(', setterIndex + setterName.Length);
                            if (openRndBracket > -1)
                            {
                                text = text.Insert(openRndBracket + 1, HiddenBaseArgument + ", ");
                            }
                        }
                    }
                    return;
                }
                // A read becomes "ClassName" + separator + AccessorPrefix.Get + NewFuncName +
                // postfix + "(HiddenBaseArgument)". With an empty HiddenBaseArgument the call ends
                // in "()".
                newFuncName = ClassName + colonColon + AccessorPrefix.Get + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix + hiddenArguments;
            }
            else
            {
                // A plain rename of the field under ClassName, with no arguments added.
                newFuncName = ClassName + colonColon + this.NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
            }

            text = StringHelper.Replace(text, offset, endOffset - offset, newFuncName);

            // Callers carry on scanning from the new endOffset, which is past the inserted text.
            endOffset = offset + newFuncName.Length;
        }
    }

    /// <summary>
    /// Public entry point. It calls the private overload with remove and isConstructor both set to
    /// false.
    /// </summary>
    internal bool UpdateInstanceCallSite(ref string text, string instanceName, ref int expressionStart, ref int csPos,
            List<String> methodParenthesisArgumentsTransportData, ref int methodParenthesisArgumentsCountTransportData, StringBuilder functionBodyInCsForTransport, CsFunctionParser.CsWhereAreWe csWhereAreWe)
    {
        return UpdateInstanceCallSite(ref text, instanceName, ref expressionStart, ref csPos, methodParenthesisArgumentsTransportData,
                ref methodParenthesisArgumentsCountTransportData, functionBodyInCsForTransport, false, false, csWhereAreWe);
    }

    /// <summary>
    /// csPos must point at the '.' before the member, and expressionStart at the start of the
    /// instance expression. Every false return happens before the text is changed, so a rule that
    /// does not match leaves text unchanged. A match rewrites the call and returns true.
    /// </summary>
    private bool UpdateInstanceCallSite(ref string text, string instanceName, ref int expressionStart, ref int csPos,
            List<String> methodParenthesisArgumentsTransportData, ref int methodParenthesisArgumentsCountTransportData, StringBuilder functionBodyInCsForTransport, bool remove,
            bool isConstructor, CsFunctionParser.CsWhereAreWe csWhereAreWe)
    {
        if (!IsInstanceMethodOrField) return false;
        // A position at or past the end has no member to match.
        if (csPos >= text.Length)
            return false;

        string arrow, colonColon;
        if (App.CPlusPlusConversionOption)
        {

            arrow = "->";
            colonColon = "::";
        }
        else
        {
            arrow = ".";
            colonColon = ".";
        }

        int funcCallExpressionBracketOffset = -1;
        if (IsMethod)
        {
            // In a generic call such as ".Name<T>(", the '(' is found after the closing '>'.
            // ".Name" contains no '<', so the first '<' from csPos is the generic's own.
            if (Common.Matches(text, csPos, "." + this.FuncName + "<", false, true, true))
            {
                int posLessThan = text.IndexOf('<', csPos);
                int closingBrackettIndexOfT = CurlyBrackets.GetEndAngleBracketIndex(text, posLessThan);
                if (closingBrackettIndexOfT == -1)
                    return false;
                // The type arguments must be followed at once by '('. Otherwise this is not a call
                // of this rule.
                if (closingBrackettIndexOfT + 1 >= text.Length || Common.charAt(text, closingBrackettIndexOfT + 1) != '(')
                    return false;
                funcCallExpressionBracketOffset = closingBrackettIndexOfT + 1;
            }
            else if (!Common.Matches(text, csPos, "." + this.FuncName + "(", false, true, true))
                return false;

            // For a non-generic call the '(' is expected just past ".FuncName"; a generic call
            // has set it past the closing '>' above.
            if (funcCallExpressionBracketOffset == -1)
                funcCallExpressionBracketOffset = csPos + 1 + FuncName.Length;
            // For example, ".Add(1, 2)" gives "1, 2", which splits into two pieces and matches
            // only an Arity of 2. "()" matches only 0.
            String argInfo = CurlyBrackets.GetTextInBalancedBracket(text, funcCallExpressionBracketOffset);

            if (argInfo.Length == 0)
            {
                if (Arity > 0)
                    return false;
            }
            else
            {
                String[] arg = Common.Split(argInfo, ',', false);
                if (arg.Length != Arity)
                    return false;
            }
        }
        else
        {
            // A field rule matches ".FuncName" only when it is followed by neither '(' nor '<', so
            // a method of the same name is not taken for the field.
            if (!Common.Matches(text, csPos, "." + this.FuncName, false, false, true) ||
                    Common.Matches(text, csPos, "." + this.FuncName + "(", false, true, true) ||
                    Common.Matches(text, csPos, "." + this.FuncName + "<", false, true, true))
                return false;
        }

        if (RequiresHelperClass)
            ConversionHelpers.MarkAsUsed();

        // The instance expression is kept and the member name is replaced. The argument list is
        // edited first: it lies after the name, so the name's offset at csPos + 1 is still valid
        // when the name is replaced.
        if (IsReplacementInstanceMethod)
        {
            String postFix = NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
            if (IsMethod)
            {
                // ReplaceArgumentList passes instanceName, so a template entry equal to
                // InstanceConstant becomes the instance. RemoveArgumentList deletes the brackets
                // along with the arguments.
                if (ReplaceArguments)
                    ReplaceArgumentList(ref text, funcCallExpressionBracketOffset, instanceName);
                else
                    RemoveArgumentList(ref text, funcCallExpressionBracketOffset);
            }
            else if (ReplaceArguments)
            {
                // The offset just past ".FuncName", where a getter's bracket will be inserted.
                int funcCallArgsOffsetStart = csPos + ".".Length + FuncName.Length;

                // Arguments are transported only when both buffers are given. This happens before
                // the assignment check, which starts at expressionStart.
                if (methodParenthesisArgumentsTransportData != null && functionBodyInCsForTransport != null)
                {
                    int funcNameOffset = StringHelper.IndexOf(text, FuncName, csPos);
                    StageTwoCsToCppConverter.TransportFunctionArguments(ref text, FuncName, ref expressionStart, ref funcNameOffset, ref csPos, instanceName,
                        methodParenthesisArgumentsTransportData, ref methodParenthesisArgumentsCountTransportData, functionBodyInCsForTransport, false, csWhereAreWe);
                }
                // The assignment is looked for in the form "instance.Field" starting at
                // expressionStart.
                String memberAccess = instanceName + "." + FuncName;
                String assignmentOperator, assignedValue;
                if (CallSiteParser.IsAssignedTo(text, memberAccess, expressionStart, out assignmentOperator, out assignedValue))
                {
                    // A setter on an instance uses the arrow separator, so in C++ mode "p.X = v"
                    // becomes a call through "p->".
                    String setterName = instanceName + arrow + AccessorPrefix.Set + NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                    PropertyConverter.ReplaceAssignmentWithSetter(ref text, memberAccess, expressionStart, assignedValue, assignmentOperator, setterName);
                    if (HiddenBaseArgument.Length > 0)
                    {
                        int setterIndex = text.IndexOf(setterName, expressionStart, StringComparison.Ordinal);
                        if (setterIndex > -1)
                        {
                            int openRndBracket = text.IndexOf('(', setterIndex + setterName.Length);
                            if (openRndBracket > -1)
                            {
                                text = text.Insert(openRndBracket + 1, HiddenBaseArgument + ", ");
                            }
                        }
                    }
                    return true;
                }
                // Inserting "(HiddenBaseArgument)" after the name does not move the name, so the
                // replacement at csPos + 1 below still hits it. For example, "p.X" becomes "p." +
                // AccessorPrefix.Get + NewFuncName + postfix + "()" when the template is empty.
                postFix = AccessorPrefix.Get + postFix;
                if (funcCallArgsOffsetStart == text.Length)
                    text = text + "(" + HiddenBaseArgument + ")";
                else
                    text = text.Insert(funcCallArgsOffsetStart, "(" + HiddenBaseArgument + ")");
            }
            // The '.' in front of the name is kept, whatever the conversion option.
            text = StringHelper.Replace(text, csPos + 1, FuncName.Length, postFix);
        }
        else
        {
            // The instance call becomes a static call through ClassName, so the instance is kept
            // only if the template names it. For example, "list.Add(x)" with HiddenBaseArgument
            // "instance, A1" becomes "ClassName::NewFuncNameDorbevoNameManglePostfix(list, x)".
            if (IsMethod)
            {
                if (ReplaceArguments)
                    ReplaceArgumentList(ref text, funcCallExpressionBracketOffset, instanceName);
                else
                    RemoveArgumentList(ref text, funcCallExpressionBracketOffset);
                String middlePartOfFuncCall = ClassName + colonColon + NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                // The argument list has already been replaced. The text from expressionStart up to
                // the '(' is the instance and member name, and it is swapped for the static
                // prefix.
                text = StringHelper.Replace(text, expressionStart, funcCallExpressionBracketOffset - expressionStart, middlePartOfFuncCall);
            }
            else
            {
                String middlePartOfFuncCall;
                if (ReplaceArguments)
                    middlePartOfFuncCall = ClassName + colonColon + AccessorPrefix.Get + NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                else
                    middlePartOfFuncCall = ClassName + colonColon + NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;

                // The offset just past ".FuncName", where a getter's bracket will be inserted.
                int funcCallArgsOffsetStart = csPos + ".".Length + FuncName.Length;
                if (ReplaceArguments)
                {
                    String memberAccess = instanceName + "." + FuncName;
                    String assignmentOperator, assignedValue;
                    if (CallSiteParser.IsAssignedTo(text, memberAccess, expressionStart, out assignmentOperator, out assignedValue))
                    {
                        String setterName = ClassName + colonColon + AccessorPrefix.Set + NewFuncName + NameManglerStepTwo.DorbevoNameManglePostfix;
                        PropertyConverter.ReplaceAssignmentWithSetter(ref text, memberAccess, expressionStart, assignedValue, assignmentOperator, setterName);
                        if (HiddenBaseArgument.Length > 0)
                        {
                            int setterIndex = text.IndexOf(setterName, expressionStart, StringComparison.Ordinal);
                            if (setterIndex > -1)
                            {
                                int openRndBracket = text.IndexOf('(', setterIndex + setterName.Length);
                                if (openRndBracket > -1)
                                {
                                    text = text.Insert(openRndBracket + 1, HiddenBaseArgument + ", ");
                                }
                            }
                        }
                        return true;
                    }
                    // The bracket goes after the field name before the prefix is replaced, so
                    // funcCallArgsOffsetStart still points at the right place.
                    if (funcCallArgsOffsetStart == text.Length)
                        text = text + "(" + HiddenBaseArgument + ")";
                    else
                        text = text.Insert(funcCallArgsOffsetStart, "(" + HiddenBaseArgument + ")");
                }
                // Replaces "instance.Field" with the static accessor or the new name. Any bracket
                // inserted above stays in place after it.
                text = StringHelper.Replace(text, expressionStart, funcCallArgsOffsetStart - expressionStart, middlePartOfFuncCall);
            }
            // Points csPos just past ClassName in the rewritten text, at the separator. Only this
            // branch moves csPos.
            csPos = expressionStart + ClassName.Length;
        }
        return true;
    }

    /// <summary>
    /// Deletes the whole "(...)", brackets included. An unbalanced bracket leaves the text
    /// unchanged.
    /// </summary>
    private void RemoveArgumentList(ref string text, int openRoundBracketIndex)
    {
        int closingArgumentIndex = CurlyBrackets.GetEndRoundBracketIndex(text, openRoundBracketIndex);
        if (closingArgumentIndex > -1)
            text = text.Remove(openRoundBracketIndex, 1 + closingArgumentIndex - openRoundBracketIndex);
    }

    /// <summary>
    /// Swaps the whole "(...)" for the list built from the template. An unbalanced bracket leaves
    /// the text unchanged.
    /// </summary>
    private void ReplaceArgumentList(ref string text, int openRoundBracketIndex, string instanceName)
    {
        int closingArgumentIndex = CurlyBrackets.GetEndRoundBracketIndex(text, openRoundBracketIndex);
        if (closingArgumentIndex > -1)
        {
            String argumentList = GetArgumentList(text, openRoundBracketIndex, instanceName);
            text = StringHelper.Replace(text, openRoundBracketIndex, 1 + closingArgumentIndex - openRoundBracketIndex, argumentList);
        }
    }

    /// <summary>
    /// Builds a bracketed argument list from the HiddenBaseArgument template and the call's own
    /// arguments. When openRoundBracketIndex is -1, HiddenBaseArgument is returned as written,
    /// without brackets. An empty template gives "()".
    /// </summary>
    private String GetArgumentList(String text, int openRoundBracketIndex, String instanceVariableToUse)
    {
        if (openRoundBracketIndex == -1)
            return HiddenBaseArgument;

        String functionClosingRoundBracketAndBody = "(";
        if (HiddenBaseArgument.Length > 0)
        {
            String argInfo = CurlyBrackets.GetTextInBalancedBracket(text, openRoundBracketIndex);

            String[] arg;
            if (argInfo.Length > 0)
                arg = Common.Split(argInfo, ',', false);
            else
                arg = null;

            // Entries are trimmed one by one and joined with ", ". An entry that picks an argument
            // that does not exist leaves its slot empty: "A1, A3" over "(x, y)" gives "(x, )".
            String[] argAfterUpdate = Common.Split(HiddenBaseArgument, ',', false);
            for (int argIndex = 0; argIndex < argAfterUpdate.Length; argIndex++)
            {
                if (argIndex > 0)
                    functionClosingRoundBracketAndBody += ", ";
                argAfterUpdate[argIndex] = argAfterUpdate[argIndex].Trim();
                // The test uppercases the entry, so "a1" works the same as "A1". The number after
                // the letter is one-based.
                if (StringHelper.StartsWith(argAfterUpdate[argIndex].ToUpper(), 'A') &&
                        IntHelper.IsInt(argAfterUpdate[argIndex].Substring(1)))
                {
                    int argNum = IntHelper.ToInt(argAfterUpdate[argIndex].Substring(1)) - 1;
                    if (arg != null && argNum < arg.Length)
                        functionClosingRoundBracketAndBody += arg[argNum].Trim();
                }
                else if (argAfterUpdate[argIndex] == NameManglerStepTwo.InstanceConstant)
                {
                    functionClosingRoundBracketAndBody += instanceVariableToUse;
                }
                else
                {
                    functionClosingRoundBracketAndBody += argAfterUpdate[argIndex];
                }
            }
        }

        return functionClosingRoundBracketAndBody + ")";
    }
}

/// <summary>
/// Applies StepTwoFuncDataForScope rules across all scopes. CsClassParser.ClassLevelInfo maps each
/// scope key, which may carry a method extension, to its list of rules.
/// </summary>
public static class NameManglerStepTwo
{
    /// <summary>
    /// A template entry equal to this is replaced by the instance variable passed to
    /// GetArgumentList.
    /// </summary>
    public const String InstanceConstant = "instance";
    /// <summary>
    /// Appended to every rewritten name. FindWord and ReplaceWholeWord match whole words, so a name
    /// carrying this suffix no longer matches the old or new plain name in later passes.
    /// RemoveDorbevoNameManglePostfix strips it at the end.
    /// </summary>
    public const String DorbevoNameManglePostfix = "DorbevoNameManglePostfix";

    /// <summary>
    /// Removes every occurrence, so it has to run after all rewrite passes. Any text that already
    /// contained the postfix loses it too.
    /// </summary>
    public static void RemoveDorbevoNameManglePostfix(ref string text)
    {
        text = text.Replace(DorbevoNameManglePostfix, "");
    }
    
    /// <summary>
    /// True when the key exists and any rule under it Matches the query. A missing key gives false.
    /// </summary>
    public static bool CheckIfModified(IReadOnlyDictionary<string, List<StepTwoFuncDataForScope>> dict, string funcNameWithArgs,
                            string funcName, bool isInstanceMethodOrField, bool isMethod, bool isConstructor, int arity)
    {
        if (dict.ContainsKey(funcNameWithArgs))
        {
            foreach (StepTwoFuncDataForScope def in dict[funcNameWithArgs])
                if (def.Matches(funcName, isConstructor, isInstanceMethodOrField, isMethod, arity))
                    return true;
        }
        return false;
    }

    /// <summary>
    /// Looks for the key equal to text by walking the keys, then returns the first static method
    /// rule with the same name and argument count. It returns null if the info is null or nothing
    /// matches.
    /// </summary>
    public static StepTwoFuncDataForScope GetStaticCall(String text, int argCount, String funcName)
    {
        if (CsClassParser.ClassLevelInfo != null)
        {
            foreach (String scopeName in CsClassParser.ClassLevelInfo.Keys)
            {
                if (scopeName == text)
                {
                    foreach (StepTwoFuncDataForScope def in CsClassParser.ClassLevelInfo[scopeName])
                    {
                        if (def.IsMethod && !def.IsInstanceMethodOrField && def.Arity == argCount && def.FuncName == funcName)
                        {
                            return def;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// When a project is being converted, the lookup that falls back to std:: types is used.
    /// Otherwise GetMethod is used, which has no such fallback. Neither passes a destructor.
    /// </summary>
    public static List<StepTwoFuncDataForScope> GetMethods(string scopeToLookFor, string methodExtension)
    {
        if (App.ConvertingProject)
        {
            return GetMethods(scopeToLookFor, methodExtension, null);
        }
        else
        {
            return GetMethod(scopeToLookFor, methodExtension, null);
        }
    }

    /// <summary>
    /// Each key is split into its base name and extension entries. A key matches when NamesMatch
    /// accepts the base name and the extensions agree. They agree when both are null, or when they
    /// are the same length and each key entry is "?", equal to the caller's entry, or of the same
    /// recognized TypeStringTypeEnum. The first matching key in dictionary enumeration order wins.
    /// </summary>
    internal static List<StepTwoFuncDataForScope> GetMethod(string scopeToLookFor, string methodExtension, Destructor destr)
    {
        string[] methodExtensionInfo = Helper.GetMethodExtensionInfos(methodExtension);
        string[] destrExtensionInfo = null;
        if (destr != null)
            destrExtensionInfo = Helper.GetMethodExtensionInfos(destr.ScopeName);

        foreach (String key in CsClassParser.ClassLevelInfo.Keys)
        {
            string keyWithoutExtension;
            string keyExtension;
            string[] extensionInfo;
            Helper.GetMethodExtensionInfo(key, out keyWithoutExtension, out keyExtension, out extensionInfo);

            if (CsToCppConverter.NamesMatch(scopeToLookFor, keyWithoutExtension))
            {
                bool problemFound = false;

                // We now go on to compare the extensions method extensions.
                if (extensionInfo == null && methodExtensionInfo != null)
                    problemFound = true;
                else if (extensionInfo != null && methodExtensionInfo == null)
                    problemFound = true;
                else if (extensionInfo != null && methodExtensionInfo != null)
                {
                    if (extensionInfo.Length == methodExtensionInfo.Length)
                    {
                        for (int argCount = 0; argCount < extensionInfo.Length; argCount++)
                        {
                            String ext = extensionInfo[argCount].Trim();
                            String methodExt = methodExtensionInfo[argCount].Trim();
                            if (ext == "?" || ext == methodExt)
                                continue;

                            // The caller's entry must have a recognized type class, and that class
                            // must equal the key entry's class.
                            TypeStringTypeEnum extType = CsToCppConverter.GetTypeStringType(methodExt);
                            TypeStringTypeEnum methodType = CsToCppConverter.GetTypeStringType(ext);

                            if (extType == TypeStringTypeEnum.unrecognized || extType != methodType)
                            {
                                problemFound = true;
                                break;
                            }
                        }
                    }
                    else
                        problemFound = true;
                }

                if (problemFound == false)
                    return CsClassParser.ClassLevelInfo[key];
            }

            // A destructor also matches a key whose base name equals its ClassName exactly; plain
            // string equality is used here, not NamesMatch. Its extension comes from
            // destr.ScopeName. This is only tried when the scope test above did not return.
            if (destr != null && destr.ClassName == keyWithoutExtension)
            {
                bool problemFound = false;

                if (extensionInfo == null && destrExtensionInfo != null)
                    problemFound = true;
                else if (extensionInfo != null && destrExtensionInfo == null)
                    problemFound = true;
                else if (extensionInfo != null && destrExtensionInfo != null)
                {
                    if (extensionInfo.Length == destrExtensionInfo.Length)
                    {
                        for (int argCount = 0; argCount < extensionInfo.Length; argCount++)
                        {
                            String ext = extensionInfo[argCount].Trim();
                            String methodExt = destrExtensionInfo[argCount].Trim();
                            if (ext == "?" || ext == methodExt)
                                continue;

                            TypeStringTypeEnum extType = CsToCppConverter.GetTypeStringType(methodExt);
                            TypeStringTypeEnum methodType = CsToCppConverter.GetTypeStringType(ext);

                            if (extType == TypeStringTypeEnum.unrecognized || extType != methodType)
                            {
                                problemFound = true;
                                break;
                            }
                        }
                    }
                    else
                        problemFound = true;
                }

                if (problemFound == false)
                    return CsClassParser.ClassLevelInfo[key];
            }
        }
        return null;
    }

    /// <summary>
    /// Works like GetMethod, but also tries each destructor in the list. When no key matches, it
    /// falls back to known standard types.
    /// </summary>
    internal static List<StepTwoFuncDataForScope> GetMethods(string scopeToLookFor, string methodExtension, List<Destructor> destructors)
    {
        String[] methodExtensionInfo = Helper.GetMethodExtensionInfos(methodExtension);

        foreach (String key in CsClassParser.ClassLevelInfo.Keys)
        {
            String keyWithoutExtension, keyExtension;
            string[] extensionInfo;
            Helper.GetMethodExtensionInfo(key, out keyWithoutExtension, out keyExtension, out extensionInfo);

            if (CsToCppConverter.NamesMatch(scopeToLookFor, keyWithoutExtension))
            {
                bool problemFound = false;

                // We now go on to compare the extensions method extensions.
                if (extensionInfo == null && methodExtensionInfo != null)
                    problemFound = true;
                else if (extensionInfo != null && methodExtensionInfo == null)
                    problemFound = true;
                else if (extensionInfo != null && methodExtensionInfo != null)
                {
                    if (extensionInfo.Length == methodExtensionInfo.Length)
                    {
                        for (int argCount = 0; argCount < extensionInfo.Length; argCount++)
                        {
                            String ext = extensionInfo[argCount].Trim();
                            String methodExt = methodExtensionInfo[argCount].Trim();
                            if (ext == "?" || ext == methodExt)
                                continue;

                            TypeStringTypeEnum extType = CsToCppConverter.GetTypeStringType(methodExt);
                            TypeStringTypeEnum methodType = CsToCppConverter.GetTypeStringType(ext);

                            if (extType == TypeStringTypeEnum.unrecognized || extType != methodType)
                            {
                                problemFound = true;
                                break;
                            }
                        }
                    }
                    else
                        problemFound = true;
                }

                if (problemFound == false)
                    return CsClassParser.ClassLevelInfo[key];
            }

            if (destructors != null)
            {
                // Each destructor's extension is worked out again for every key, and the first
                // destructor that matches returns that key's list.
                foreach (Destructor destr in destructors)
                {

                    if (destr != null && destr.ClassName == keyWithoutExtension)
                    {
                        String[] destrExtensionInfo = Helper.GetMethodExtensionInfos(destr.ScopeName);

                        bool problemFound = false;

                        // We now go on to compare the extensions method extensions.
                        if (extensionInfo == null && destrExtensionInfo != null)
                            problemFound = true;
                        else if (extensionInfo != null && destrExtensionInfo == null)
                            problemFound = true;
                        else if (extensionInfo != null && destrExtensionInfo != null)
                        {
                            if (extensionInfo.Length == destrExtensionInfo.Length)
                            {
                                for (int argCount = 0; argCount < extensionInfo.Length; argCount++)
                                {
                                    String ext = extensionInfo[argCount].Trim();
                                    String methodExt = destrExtensionInfo[argCount].Trim();
                                    if (ext == "?" || ext == methodExt)
                                        continue;

                                    TypeStringTypeEnum extType = CsToCppConverter.GetTypeStringType(methodExt);
                                    TypeStringTypeEnum methodType = CsToCppConverter.GetTypeStringType(ext);

                                    if (extType == TypeStringTypeEnum.unrecognized || extType != methodType)
                                    {
                                        problemFound = true;
                                        break;
                                    }
                                }
                            }
                            else
                                problemFound = true;
                        }

                        if (problemFound == false)
                            return CsClassParser.ClassLevelInfo[key];
                    }
                }
            }
        }

        // The fallback is tried only after every key has failed. "std::" names reach the default
        // case, so the fallback goes at most one level deep.
        switch (scopeToLookFor)
        {
            // "string" is retried as "std::string" only when methodExtension is empty, so
            // methodExtension must not be null here.
            case "string":
                if (methodExtension.Length == 0)
                    return GetMethods("std::" + scopeToLookFor, "");
                return null;
            // Container names are retried under "std::" with the same extension.
            case "vector":
            case "map":
            case "set":
            case "unordered_map":
            case "unordered_set":
            case "list":
            case "pair":
            case "stack":
            case "queue":
                return GetMethods("std::" + scopeToLookFor, methodExtension);
            default:
                return null;
        }
    }

    /// <summary>
    /// For each constructor rule, rewrites the "new Key(" calls. For a dotted key such as "A.B", it
    /// also rewrites "new B(" when NamesMatch treats "B" as the same class.
    /// </summary>
    public static void UpdateClassNameForConstructorCalls(ref string text)
    {
        foreach (String className in CsClassParser.ClassLevelInfo.Keys)
        {
            foreach (StepTwoFuncDataForScope stepTwoData in CsClassParser.ClassLevelInfo[className])
            {
                if (stepTwoData.IsConstructor)
                {
                    stepTwoData.UpdateConstructorCalls(ref text, className);
                    int periodOffset = className.LastIndexOf('.');
                    if (periodOffset > -1)
                    {
                        String dotLessClassName = className.Substring(periodOffset + 1);
                        if (CsToCppConverter.NamesMatch(dotLessClassName, className))
                        {
                            stepTwoData.UpdateConstructorCalls(ref text, dotLessClassName);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks a code location for each key and rewrites calls for the static, non-constructor rules
    /// only. Instance rules are applied by UpdateInstanceCallSites.
    /// </summary>
    public static void UpdateDesignatedCallToOverload(ref string text, List<string> line, int posOfFirstCharInFile)
    {
        if (CsClassParser.ClassLevelInfo == null || CsClassParser.ClassLevelInfo.Count == 0)
            return;

        foreach (String className in CsClassParser.ClassLevelInfo.Keys)
        {
            CodeLocation csLocationToUse;
            // In project or all-user-code mode, every key counts as user code. Otherwise keys
            // starting with "System." count as system library and all others as global.
            if (App.AllCodeIsUserCode || App.ConvertingProject)
                csLocationToUse = CodeLocation.UserCode;
            else
            {
                if (StringHelper.StartsWith(className, "System."))
                    csLocationToUse = CodeLocation.SystemLibrary;
                else
                    csLocationToUse = CodeLocation.Global;
            }
            foreach (StepTwoFuncDataForScope stepTwoData in CsClassParser.ClassLevelInfo[className])
            {
                if (!stepTwoData.IsInstanceMethodOrField && !stepTwoData.IsConstructor)
                {
                    stepTwoData.UpdateDesignatedCallToOverload(ref text, className, line, posOfFirstCharInFile, csLocationToUse);
                }
            }
        }
    }

    /// <summary>
    /// Tries the instance rules in list order. The first rule that rewrites the call is returned in
    /// matchedFunc. Rules that fail leave the text unchanged, so trying the next rule is safe. A
    /// null or empty list returns false with matchedFunc set to null.
    /// </summary>
    internal static bool UpdateInstanceCallSites(ref string text, List<StepTwoFuncDataForScope> funcs, string instanceName, ref int expressionStart, ref int csPos,
            List<String> methodParenthesisArgumentsTransportData, ref int methodParenthesisArgumentsCountTransportData, StringBuilder functionBodyInCsForTransport,
            out StepTwoFuncDataForScope matchedFunc, CsFunctionParser.CsWhereAreWe csWhereAreWe)
    {
        matchedFunc = null;
        if (funcs == null || funcs.Count == 0)
            return false;

        foreach (StepTwoFuncDataForScope stepTwoData in funcs)
        {
            if (stepTwoData.IsInstanceMethodOrField && stepTwoData.UpdateInstanceCallSite(ref text, instanceName, ref expressionStart, ref csPos,
                    methodParenthesisArgumentsTransportData, ref methodParenthesisArgumentsCountTransportData, functionBodyInCsForTransport, csWhereAreWe))
            {
                matchedFunc = stepTwoData;
                return true;
            }
        }
        return false;
    }
}
