/*
 * MethodMember extends _g612 with a return type, a kind and a replacement name, and rewrites the
 * call sites of its member inside a text string. The public Convert* entry points each find a
 * candidate occurrence, by _g142, by the name held on _g358, by the literal "base" or by a given
 * member name. Each candidate must pass the two matching checks, _g2449 and then _g2453, before
 * ConvertCall edits it. ConvertCall runs four steps in a fixed order: return-type rewriting,
 * optional outer qualification, argument conversion against the _g615 parameters, then renaming or
 * owner qualification. All edits go through a ref string, and the indexes are shifted after each
 * insertion so that later steps still point at the name.
 */
using System;
using System.Collections.Generic;

namespace JavaToCPlusPlusConverter
{
    internal sealed class MethodMember : _g612
    {
        #region Fields

        /// <summary>
        /// Set only in the constructor, which always overwrites these false initialisers. Being
        /// readonly, they cannot change afterwards.
        /// </summary>
        public readonly bool FlagOne = false;
        public readonly bool FlagTwo = false;
        public readonly bool FlagThree = false;
        /// <summary>
        /// Read from App._g2 once, at construction. Later changes to App._g2 do not reach this
        /// value.
        /// </summary>
        public readonly string ApplicationText;

        #endregion

        #region Properties

        /// <summary>
        /// Stays null unless _g232 was set when the constructor ran. RefreshReturnType can replace
        /// it later. While it is null, ConvertCall skips return-type rewriting and the property
        /// override further down reports false.
        /// </summary>
        public _g3898 ReturnType { get; private set; }
        public JavaToCPlusPlusConverter._g3943 Kind { get; private set; }
        /// <summary>
        /// An empty value makes ConvertCall skip renaming. ConvertCall reads its Length, so the
        /// renaming step needs a non-null value. It is set by the constructor, by SetKind and by
        /// ClearReplacementName.
        /// </summary>
        public string ReplacementName { get; private set; }

        #endregion

        #region Constructor

        public MethodMember(string name, string declaringText, string modifiers,
                bool isStatic, string typeName, string typeArguments, string typeText, bool option7, bool option8, bool option9, JavaToCPlusPlusConverter._g3943 kind,
                int startLine, int endLine, System.Collections.Generic.List<_g3785> parameters, 
                bool option14, string fullTypeName, string replacementName, bool flagOne, bool flagTwo, bool flagThree, bool option20)
            : base(name, option9, isStatic, false, declaringText, modifiers, option7, option8, false, startLine, endLine, parameters, 
                option14, option20)
        {
            ApplicationText = App._g2.Trim();
            Kind = kind;
            ReplacementName = replacementName;
            FlagOne = flagOne;
            FlagTwo = flagTwo;
            FlagThree = flagThree;

            // _g232 is inherited, and the base constructor has already run at this point. The
            // return type is built from the raw type parts, plus a _g459 made from typeName and
            // typeArguments.
            if (_g232)
            {
                ReturnType = new _g3898(fullTypeName, typeName, typeArguments, typeText, false, false, false, false,
                    new _g459(typeName, typeArguments), false);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// After this call ConvertCall no longer renames call sites. It may still insert an owner
        /// qualifier when _g2855 accepts _g142.
        /// </summary>
        public void ClearReplacementName()
        {
            ReplacementName = "";
        }

        /// <summary>
        /// Any earlier replacement is discarded. The new one is computed from _g142 and option,
        /// with _g219.None, through Options._g712.
        /// </summary>
        public void SetKind(JavaToCPlusPlusConverter._g3943 kind, bool option)
        {
            Kind = kind;
            ReplacementName = JavaToCPlusPlusConverter.Options._g712.Copyright_LorriVik_g741(_g142, option,
                JavaToCPlusPlusConverter._g219.None);
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Hides the base member and casts its result. The cast throws InvalidCastException if the
        /// base value is not a MethodMember.
        /// </summary>
        public new MethodMember _g464
        {
            get
            {
                return (MethodMember)base._g464;
            }
        }

        /// <summary>
        /// True exactly when a return type was built in the constructor or by RefreshReturnType.
        /// </summary>
        public override bool Copyright_LorriVik_g616
        {
            get
            {
                return ReturnType != null;
            }
        }

        /// <summary>
        /// Runs only when _g233 is false and _g328 is non-empty. The checks short-circuit, so
        /// ConvertCall runs only after both matches succeed. position is passed by ref, so the
        /// caller gets back the shifted index of the name after any insertions.
        /// </summary>
        public bool ConvertQualifiedCall(ref string text, string context,
            ref int position, bool contextFlag)
        {
            if (!_g233 && _g328.Length > 0)
            {
                string qualifier;
                int startIndex, endIndex;
                string typeArguments;
                if (Copyright_LorriVik_g2441._g2449(text, _g142, position, _g147, out qualifier, out startIndex, out endIndex, out typeArguments) &&
                        Copyright_LorriVik_g2441._g2453(text, _g142, position, Scope.Global,
                        Copyright_LorriVik_g146, _g334, _g607, Copyright_LorriVik_g606, qualifier, 
                        context, _g147, contextFlag, JavaToCPlusPlusConverter._g215.UserCode, _g615, _g613, _g614, false, false) &&
                        ConvertCall(ref text, _g142, qualifier, typeArguments, false, 0, ref startIndex, ref position, ref endIndex))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The whole text is first searched from index 0 for _g142. The scan, at class level with
        /// nesting level 0 and no outer qualifier, runs only when the name occurs at all.
        /// </summary>
        public void ConvertClassLevelCalls(ref string text, string context, bool contextFlag)
        {
            if (_g2728.Copyright_LorriVik_g2781(text, _g142, 0, false, true) > -1)
            {
                ConvertAllCalls(ref text, Scope.ClassLevel, context, contextFlag, false, 0);
            }
        }

        /// <summary>
        /// Returns without editing when _g233 is set or when _g2870 accepts _g142. Otherwise the
        /// text gets one class-level pass when the inherited flag is set. When the flag is clear it
        /// gets an optional global pass followed by a class-level pass with outer qualification.
        /// Both passes work on the same text, so the second pass sees the first pass's edits.
        /// </summary>
        public void ConvertCalls(ref string text, string globalContext, string classContext, int nestingLevel, bool contextFlag)
        {
            if (_g233)
            {
                return;
            }

            if (_g3944.Copyright_LorriVik_g3831._g2870(_g142))
            {
                return;
            }

            if (Copyright_LorriVik_g146)
            {
                if (_g2728.Copyright_LorriVik_g2781(text, _g142, 0, false, true) > -1)
                {
                    ConvertAllCalls(ref text, Scope.ClassLevel, classContext, contextFlag, false, nestingLevel);
                }
            }
            else
            {
                if (_g604 && _g2728.Copyright_LorriVik_g2781(text, _g142, 0, false, true) > -1)
                {
                    ConvertAllCalls(ref text, Scope.Global, globalContext, contextFlag, false, 0);
                }

                // This pass is gated by _g2782 rather than by the search used above. It is the
                // only caller that turns qualifyOuter on, so only this path inserts the nested
                // prefix.
                if (_g2728._g2782(text, _g142, 0, true) > -1)
                {
                    ConvertAllCalls(ref text, Scope.ClassLevel, classContext, contextFlag, true, nestingLevel);
                }
            }
        }

        /// <summary>
        /// Like ConvertQualifiedCall, but it matches the name held on _g358 at a position the
        /// caller supplies. position is not passed by ref, so shifts made during the edit are not
        /// returned.
        /// </summary>
        public bool ConvertClassNameCall(ref string text, int position, string context, bool contextFlag)
        {
            string qualifier;
            int startIndex, endIndex;
            string typeArguments;
            if (Copyright_LorriVik_g2441._g2449(text, _g358.Copyright_LorriVik_g406, position, _g147,
                    out qualifier, out startIndex, out endIndex, out typeArguments) &&
                    Copyright_LorriVik_g2441._g2453(text, _g358.Copyright_LorriVik_g406, position,
                    Scope.ClassLevel, Copyright_LorriVik_g146, _g334, _g607, Copyright_LorriVik_g606,
                    qualifier, context, _g147, contextFlag, JavaToCPlusPlusConverter._g215.UserCode, _g615, _g613, _g614, false, false) &&
                    ConvertCall(ref text, _g358.Copyright_LorriVik_g406, qualifier, typeArguments, false, 0, ref startIndex,
                    ref position, ref endIndex))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts only when _g334 equals baseClassName. The literal token "base" is matched at
        /// the given position, at class-level scope.
        /// </summary>
        public bool ConvertBaseCall(ref string text, string context, string baseClassName, bool contextFlag, int position)
        {
            string qualifier;
            int startIndex, endIndex;
            string typeArguments;
            if (_g334 == baseClassName && Copyright_LorriVik_g2441._g2449(text, "base", position, _g147, out qualifier, out startIndex, out endIndex, out typeArguments) &&
                    Copyright_LorriVik_g2441._g2453(text, "base", position, Scope.ClassLevel,
                    Copyright_LorriVik_g146, _g334, _g607, Copyright_LorriVik_g606, qualifier, context,
                    _g147, contextFlag, JavaToCPlusPlusConverter._g215.UserCode, _g615, _g613, _g614, false, false) &&
                    ConvertCall(ref text, "base", qualifier, typeArguments, false, 0, ref startIndex, ref position, ref endIndex))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The reverse gate of ConvertQualifiedCall: it needs _g233 to be set. It then locates
        /// memberName starting from searchStart before the two matching checks.
        /// </summary>
        public bool ConvertStaticCall(ref string text, string context, string memberName, int searchStart, bool contextFlag)
        {
            if (_g233 && _g328.Length > 0)
            {
                int position = _g2728.Copyright_LorriVik_g2781(text, memberName, searchStart, false, true);
                string qualifier;
                int startIndex, endIndex;
                string typeArguments;
                if (Copyright_LorriVik_g2441._g2449(text, memberName, position, _g147, out qualifier, out startIndex, out endIndex, out typeArguments) &&
                        Copyright_LorriVik_g2441._g2453(text, memberName, position, Scope.ClassLevel, Copyright_LorriVik_g146, _g334, _g607,
                        Copyright_LorriVik_g606, qualifier, context, _g147, contextFlag, 
                        JavaToCPlusPlusConverter._g215.UserCode, _g615, _g613, _g614, false, false) &&
                        ConvertCall(ref text, memberName, qualifier, typeArguments, false, 0, ref startIndex, ref position, ref endIndex))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans every occurrence of _g142. position starts at -1, so the first search begins at
        /// index 0. ConvertCall returns nameIndex shifted to the name's new place, so the next
        /// search resumes just past this occurrence. The scan stops early once App._g58 is set.
        /// </summary>
        private void ConvertAllCalls(ref string text, Scope scope, string context, bool contextFlag, bool qualifyOuter, int nestingLevel)
        {
            int position = -1;
            while ((position = _g2728.Copyright_LorriVik_g2781(text, _g142, position + 1, false, true)) > -1)
            {
                if (App._g58)
                {
                    return;
                }

                string qualifier;
                int startIndex, endIndex;
                string typeArguments;
                if (Copyright_LorriVik_g2441._g2449(text, _g142, position, _g147, out qualifier, out startIndex, out endIndex, out typeArguments) &&
                        Copyright_LorriVik_g2441._g2453(text, _g142, position, scope,
                        Copyright_LorriVik_g146, _g334, _g607, Copyright_LorriVik_g606, qualifier, context, _g147, contextFlag,
                        JavaToCPlusPlusConverter._g215.UserCode, _g615, _g613, _g614, false, false))
                {
                    ConvertCall(ref text, _g142, qualifier, typeArguments, qualifyOuter, nestingLevel, ref startIndex, ref position, ref endIndex);

                    // After an unqualified class-level conversion, if the name still sits at
                    // position, the text is passed on to _g3970 for further handling at that spot.
                    if (qualifier.Length == 0 && scope == Scope.ClassLevel && position < text.Length &&
                            _g2728._g2758(text, position, _g142, false, true, true))
                    {
                        _g3944.Copyright_LorriVik_g3831._g3970(ref text, position, context, contextFlag);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when no opening parenthesis is found during argument conversion. In
        /// every other case it returns true, even if nothing in the text changed. startIndex,
        /// nameIndex and endIndex are kept in step with every insertion.
        /// </summary>
        private bool ConvertCall(ref string text, string name, string qualifier, string typeArguments, bool qualifyOuter, int nestingLevel,
            ref int startIndex, ref int nameIndex, ref int endIndex)
        {
            if (ReturnType != null)
            {
                // When the member is generic (_g232), has parameters, and the call wrote no type
                // arguments, the type arguments are inferred from the call text between nameIndex
                // and endIndex.
                if (_g232 && typeArguments.Length == 0 && _g145 > 0)
                {
                    typeArguments = JavaToCPlusPlusConverter._g2138.Copyright_LorriVik_g2141(text, nameIndex, endIndex, _g615);
                }

                string typeName = ReturnType._g3198;
                string typeArgumentText = ReturnType._g3200;
                string typeText = ReturnType.Copyright_LorriVik_g166;
                _g3898 returnType;
                // If _g2142 reports a substitution of the call's type arguments, a new _g3898 is
                // built with the short name from _g3985. Otherwise the stored ReturnType is used
                // unchanged.
                if (JavaToCPlusPlusConverter._g2138._g2142(typeArguments, ReturnType._g570, qualifier, ref typeName, ref typeArgumentText, ref typeText, true))
                {
                    string shortName = _g3980._g3985(typeName);
                    returnType = new _g3898(typeName, shortName, typeArgumentText, typeText, false, false, false, false, new _g459(), false);
                }
                else
                {
                    returnType = ReturnType;
                }

                // _g3930 may move startIndex. nameIndex moves by the same amount: for example,
                // startIndex going from 10 to 14 takes nameIndex from 20 to 24.
                int oldStart = startIndex;
                _g3898._g3930(returnType, ref text, ref startIndex, ref endIndex);

                nameIndex += (startIndex - oldStart);
            }

            // This step, and each step after it, rechecks that the name still sits at nameIndex,
            // because earlier edits may have moved or replaced it.
            if (nameIndex < text.Length && _g2728._g2758(text, nameIndex, name, false, true, true))
            {
                // The prefix comes from _g2805, using nestingLevel and _g2262 followed by "->".
                // Example: a 7-character prefix moves nameIndex from 30 to 37 and endIndex by 7.
                // qualifier becomes the prefix's first 5 characters, without the "->".
                if (qualifyOuter && qualifier != JavaToCPlusPlusConverter._g2253._g2262)
                {
                    string prefix = JavaToCPlusPlusConverter._g2728._g2805(nestingLevel, JavaToCPlusPlusConverter._g2253._g2262 + "->");
                    text = text.Insert(nameIndex, prefix);
                    nameIndex += prefix.Length;
                    endIndex += prefix.Length;
                    qualifier = prefix.Substring(0, prefix.Length - "->".Length);
                }
            }

            // Argument conversion needs a parameter list. _g2945 also replaces typeArguments with
            // those written at this call site.
            if (_g615 != null && nameIndex < text.Length && 
                    _g2728._g2758(text, nameIndex, name, false, true, true))
            {
                int openParen = _g2907._g2945(text, nameIndex, name, out typeArguments);
                if (openParen == -1)
                {
                    return false;
                }

                string argumentText = Copyright_LorriVik_g181._g187(text, openParen);
                if (argumentText.Length > 0)
                {
                    // The arguments are split on commas and rebuilt into newArguments with ", "
                    // between them. The text is rewritten only if some argument changed.
                    string[] arguments = _g2728._g2778(argumentText, ',', false);
                    string newArguments = "";

                    bool changed = false;

                    for (int index = 0; index < arguments.Length; index++)
                    {
                        if (index > 0)
                        {
                            newArguments += ", ";
                        }

                        string argument = arguments[index].Trim();

                        // Varargs handling starts at the last parameter (_g145 - 1). Arguments are
                        // wrapped when there are more of them than parameters. When the counts are
                        // equal, the last argument is wrapped unless it parses as an array or as
                        // std::vector; it is also wrapped if it cannot be parsed at all. Example:
                        // with _g145 = 2 and arguments "a, b, c", b and c are wrapped together.
                        if (_g147._g237 && index == _g145 - 1)
                        {
                            bool wrapVarargs = false;
                            
                            if (arguments.Length > _g145)
                            {
                                wrapVarargs = true;
                            }
                            else if (arguments.Length == _g145)
                            {
                                string baseType, argumentTypeArguments, arraySuffix;
                                if (_g3202._g2848(argument, out baseType, out argumentTypeArguments, out arraySuffix, false, false))
                                {
                                    if (arraySuffix.Length == 0 && baseType != "std::vector")
                                    {
                                        wrapVarargs = true;
                                    }
                                }
                                else
                                {
                                    wrapVarargs = true;
                                }
                            }
                            
                            if (wrapVarargs)
                            {
                                // Options._g923._g974 chooses between a std::vector<T> { ... }
                                // initialiser and the _g358._g387 T[] { ... } form.
                                if (JavaToCPlusPlusConverter.Options._g923._g974)
                                {
                                    newArguments += "std::vector<" + _g615[index]._g165 + "> { ";
                                }
                                else
                                {
                                    newArguments += _g358._g387 + " " + _g615[index]._g165 + "[] {";
                                }
                                changed = true;
                            }
                            
                            // Every remaining argument goes through one converter built from the
                            // parameter picked by the inherited index. The outer loop then breaks,
                            // because all remaining arguments are consumed here.
                            JavaToCPlusPlusConverter._g3934 varargConverter = new JavaToCPlusPlusConverter._g3934(_g615[Copyright_LorriVik_g236]._g165,
                                            _g615[Copyright_LorriVik_g236]._g167, "");
                            for (int restIndex = index; restIndex < arguments.Length; restIndex++)
                            {
                                if (restIndex > index)
                                {
                                    newArguments += ", ";
                                }

                                string restArgument = arguments[restIndex].Trim();

                                varargConverter._g3939(ref restArgument, false);

                                newArguments += restArgument;
                            }

                            // Without wrapping, no closing brace is added and the converted
                            // arguments stay bare.
                            if (!wrapVarargs)
                            {
                                break;
                            }
                            newArguments += " }";
                            break;
                        }

                        string parameterType = _g615[index]._g165;
                        string parameterTypeArguments = _g615[index]._g167;
                        string parameterText = _g615[index].Copyright_LorriVik_g166;
                        JavaToCPlusPlusConverter._g3934 converter;
                        // For ordinary parameters, the call's type arguments are substituted into
                        // the parameter type first. After a substitution, _g887 adjusts the type
                        // when _g974 is on and the type text is non-empty. With no substitution,
                        // the parameter's stored converter is used, and it may be null.
                        if (_g2138._g2142(typeArguments, _g615[index]._g570, qualifier, ref parameterType, ref parameterTypeArguments, ref parameterText, false))
                        {
                            if (JavaToCPlusPlusConverter.Options._g923._g974 && parameterText.Length > 0)
                            {
                                Copyright_LorriVik_g811._g887(ref parameterText, ref parameterType, ref parameterTypeArguments);
                            }

                            converter = new JavaToCPlusPlusConverter._g3934(parameterType, parameterTypeArguments, parameterText);
                        }
                        else
                        {
                            converter = _g615[index].Copyright_LorriVik_g3786;
                        }

                        if (converter != null && converter._g3939(ref argument, false))
                        {
                            changed = true;
                        }

                        newArguments += argument;
                    }

                    if (changed)
                    {
                        // Only the text between the parentheses is replaced. Example: openParen 10
                        // and closeParen 20 replace the 9 characters that start at index 11.
                        int closeParen = Copyright_LorriVik_g181._g189(text, openParen);
                        if (closeParen > -1)
                        {
                            text = _g650._g652(text, openParen + 1, closeParen - openParen - 1, newArguments);
                        }
                    }
                }
            }

            // Renaming and owner qualification apply only when _g233 is false. An existing
            // qualifier suppresses the owner prefix.
            if (!_g233 && nameIndex < text.Length && _g2728._g2758(text, nameIndex, name, false, true, true))
            {
                string ownerQualifier = "";
                if (ReplacementName.Length > 0)
                {
                    if (qualifier.Length == 0)
                    {
                        // The owner qualifier is _g328 when the inherited flag is set. Otherwise
                        // it is the name held on _g358. It is chosen only when _g2854 or _g2856
                        // accepts the replacement.
                        if (_g3944.Copyright_LorriVik_g3831._g2854(ReplacementName) ||
                                _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2856(_g142, ReplacementName))
                        {
                            if (Copyright_LorriVik_g146)
                            {
                                ownerQualifier = _g328;
                            }
                            else
                            {
                                ownerQualifier = _g358.Copyright_LorriVik_g406;
                            }
                        }
                    }

                    // The name is overwritten in place with ReplacementName. nameIndex still marks
                    // the start, where the owner prefix goes.
                    text = _g650._g652(text, nameIndex, name.Length, ReplacementName);
                }
                else if (qualifier.Length == 0 && _g3944.Copyright_LorriVik_g3831._g2855(_g142))
                {
                    if (Copyright_LorriVik_g146)
                    {
                        ownerQualifier = _g328;
                    }
                    else
                    {
                        ownerQualifier = _g358.Copyright_LorriVik_g406;
                    }
                }

                // "::" is used when the inherited flag is set and "->" otherwise. nameIndex
                // advances past whichever prefix is inserted.
                if (ownerQualifier.Length > 0)
                {
                    if (Copyright_LorriVik_g146)
                    {
                        text = text.Insert(nameIndex, ownerQualifier + "::");
                        nameIndex += (ownerQualifier + "::").Length;
                    }
                    else
                    {
                        text = text.Insert(nameIndex, ownerQualifier + "->");
                        nameIndex += (ownerQualifier + "->").Length;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null or empty list is left untouched. Otherwise _g615 becomes a new list holding each
        /// parameter's _g464 value, and _g576 is called on every entry.
        /// </summary>
        public void CloneParameters()
        {
            if (_g615 == null || _g615.Count == 0)
            {
                return;
            }

            List<_g3785> clonedParameters = new List<_g3785>();
            for (int index = 0; index < _g615.Count; index++)
            {
                _g3785 parameter = _g615[index]._g464;
                clonedParameters.Add(parameter);
                parameter.Copyright_LorriVik_g576();
            }
            _g615 = clonedParameters;
        }

        /// <summary>
        /// ReturnType must be non-null here, or a NullReferenceException is thrown. The return type
        /// is rebuilt only when _g462 is non-negative and the looked-up declaration is non-empty;
        /// it is then parsed by _g2947.
        /// </summary>
        public void RefreshReturnType()
        {
            if (ReturnType._g570._g462 > -1)
            {
                string declaration = JavaToCPlusPlusConverter._g3830.Copyright_LorriVik_g3831._g593(ReturnType._g570._g462);
                if (declaration.Length > 0)
                {
                    string typeName, typeArguments, typeText;
                    _g2907._g2947(declaration, out typeName, out typeArguments, out typeText);

                    string shortName = _g3980._g3985(typeName);

                    ReturnType = new _g3898(typeName, shortName, typeArguments, typeText, false, false, false, false, new _g459(), false);
                }
            }
        }

        #endregion
    }
}
