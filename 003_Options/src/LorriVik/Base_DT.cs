/*
 * Holds the lookup state that source rewriting queries about declared classes, functions,
 * variables and macro-style preprocessor definitions, on top of the tables inherited from
 * Base_List (_Classes, _Class_Functions, _Class_Variables, _Functions_By_Name,
 * _Variables_By_Name). Definitions recorded by Add_Macro are read back through
 * Match_Preprocessor_Literal and Get_Preprocessor_Literal, which normalize the name the same way.
 * Type-kind and per-class function lookups are memoized in two dictionaries that stay filled until
 * Clear_Match_Lists runs; Clear_Base_Data resets the macro table, the name counters and the base
 * tables but not those memos. Inherit_Base_Members copies base-class members into the class named
 * by Conversion_State, so later member and function queries see them.
 */
using System.Collections.Generic;

namespace LorriVik
{
    internal abstract class Base_DT : Base_List
    {
        /// <summary>
        /// Shared by every call to Next_Var_Name whatever id is passed, so the suffix counts calls,
        /// not uses of one base name; only Clear_Base_Data resets it.
        /// </summary>
        private int _Counter = 0;
        private int _IdCounter = 0;
        /// <summary>
        /// Maps a macro name to every parameterized definition Add_Macro recorded for it; one name
        /// can hold several entries, each with its own parameter count and body.
        /// </summary>
        private readonly Dictionary<string, List<Reference_Parameter>> _Tuples_ClassicType_Key_IdType_Value = new Dictionary<string, List<Reference_Parameter>>();
        /// <summary>
        /// Memo for Get_Class_Functions keyed as name + "-" + className; a null value records that
        /// no class functions existed at all when the lookup ran.
        /// </summary>
        private readonly Dictionary<string, List<Function_Declaration>> _Uppercase_Filtered_Lists = new Dictionary<string, List<Function_Declaration>>();
        /// <summary>
        /// Memo for Get_Type_Kind; an entry stays until Clear_Match_Lists, so a class declared
        /// after the first query for its name keeps the kind that was cached earlier.
        /// </summary>
        private Dictionary<string, Type_Kind> _InnerType_Filtered_Lists = new Dictionary<string, Type_Kind>();

        public bool Object_Has_Equals { get; private set; }

        /// <summary>
        /// The first call since the last reset leaves id unchanged and later calls append the
        /// count, so three calls on "tmp" give "tmp", "tmp2" and "tmp3".
        /// </summary>
        public void Next_Var_Name(ref string id)
        {
            _Counter++;
            if (_Counter > 1)
                id += _Counter.ToString();
        }

        public void Next_Id_Name(ref string id)
        {
            _IdCounter++;
            if (_IdCounter > 1)
                id += _IdCounter.ToString();
        }

        /// <summary>
        /// The two memo dictionaries are not emptied here; Clear_Match_Lists is the call that
        /// resets cached type kinds and class-function lists.
        /// </summary>
        protected void Clear_Base_Data()
        {
            _Tuples_ClassicType_Key_IdType_Value.Clear();
            _Counter = 0;
            _IdCounter = 0;
            Clear_All();
            Object_Has_Equals = false;
        }

        public void Clear_Match_Lists()
        {
            _InnerType_Filtered_Lists.Clear();
            _Uppercase_Filtered_Lists.Clear();
        }

        public void Set_Object_Has_Equals()
        {
            Object_Has_Equals = true;
        }

        // Preprocessor_Literals that do not exist in any way are not included.
        // Does not detect with certainty whether preprocessor literals with
        // integer or logical constants are defined or not.
        // This should only be used to determine whether to keep a preprocessor literal in the original code.
        public bool Detect_Preprocessor_Literal(string token)
        {
            // Names under the DefineConstants. prefix count as defined without any declaration
            // lookup.
            if (String_Utils.Starts_With(token, "DefineConstants."))
                return true;

            bool found_as_unknown_type, found_with_internal_data_type;
            Declaration test = Detect_Declaration_Identifier(token, out found_as_unknown_type, out found_with_internal_data_type);
            // A hit flagged as unknown type or as having internal data type means the token names
            // a real program entity, so it is rejected even when a declaration came back.
            if (found_as_unknown_type || found_with_internal_data_type)
                // token is a variable or function or class or template class or constant.
                return false;
            // Only a string-typed declaration counts; a null result, meaning nothing was found,
            // gives false.
            return test != null && test.Var_Type_Is_String; // token is a preprocessor literal (non-macro) or macro
        }

        /// <summary>
        /// Records a definition only when the first ']' at or after namePosition is directly
        /// followed by '(' with a balanced, non-empty parameter list; the number of comma-separated
        /// parameters and the body from Declaration_Helper.Get_Macro_Body are stored under the
        /// unconverted name. For example a parameter text of "x, y" stores a count of 2.
        /// </summary>
        public void Add_Macro(string src, string unconvertedVariableName, int namePosition)
        {
            int rightBracket = src.IndexOf(']', namePosition);
            // The rightBracket + 1 < src.Length test keeps Char_At inside the string when ']' is
            // the last character.
            if (rightBracket + 1 < src.Length && Text_Helper.Char_At(src, rightBracket + 1) == '(')
            {
                int leftParen = src.IndexOf('(', rightBracket + 1);
                // When Right_Paren finds no matching ')' it returns -1 and the definition is
                // dropped without any record.
                int endOfSourceMacro = Bracket_Helper.Right_Paren(src, leftParen);
                if (endOfSourceMacro > -1)
                {
                    string parameters = Bracket_Helper.Get_Between(src, leftParen, endOfSourceMacro);
                    // An empty list such as "()" records nothing, so parameterless forms never
                    // reach the table.
                    if (parameters.Length > 0)
                    {
                        int paramCount = Text_Helper.Split_Outside_Brackets(parameters, ',', false).Length;
                        if (paramCount > 0)
                        {
                            // Entries accumulate per name: a second definition with the same name
                            // adds another Reference_Parameter instead of replacing the first,
                            // even when the counts are equal.
                            if (!_Tuples_ClassicType_Key_IdType_Value.ContainsKey(unconvertedVariableName))
                                _Tuples_ClassicType_Key_IdType_Value.Add(unconvertedVariableName, new List<Reference_Parameter>());

                            string value = Declaration_Helper.Get_Macro_Body(src, namePosition);
                            _Tuples_ClassicType_Key_IdType_Value[unconvertedVariableName].Add(new Reference_Parameter(paramCount, value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reserved identifiers are rejected before any normalization; the global scope and
        /// template arguments are then stripped so qualified or templated spellings are looked up
        /// under the bare name.
        /// </summary>
        public bool Match_Preprocessor_Literal(string unconvertedName)
        {
            if (Identifier_Helper.Is_Reserved_Identifier(unconvertedName))
                return false;
            Scope_Helper.Remove_Global_Scope(ref unconvertedName);
            return _Tuples_ClassicType_Key_IdType_Value.ContainsKey(Type_Parser.Remove_Template_Arguments(unconvertedName));
        }

        /// <summary>
        /// Unlike Match_Preprocessor_Literal this does not reject reserved identifiers. The list
        /// returned is the stored instance, so changes a caller makes to it change the table; null
        /// means no entry.
        /// </summary>
        public List<Reference_Parameter> Get_Preprocessor_Literal(string unconvertedName)
        {
            Scope_Helper.Remove_Global_Scope(ref unconvertedName);
            string key = Type_Parser.Remove_Template_Arguments(unconvertedName);
            if (_Tuples_ClassicType_Key_IdType_Value.ContainsKey(key))
                return _Tuples_ClassicType_Key_IdType_Value[key];
            return null;
        }

        /// <summary>
        /// A base fails when it is declared but not yet defined, or when Declaration_Helper does
        /// not know it; an empty list returns true.
        /// </summary>
        public bool Base_Classes_Are_Defined(List<Base_Class> baseClasses)
        {
            foreach (Base_Class baseClass in baseClasses)
            {
                Class_Declaration dec = Find_Class(baseClass.Name, baseClass.Template_Argument_Count);
                if (dec != null && !dec.Is_Defined)
                    return false;
                if (!Declaration_Helper.Is_Known_Class(baseClass.Name, baseClass.Template_Argument_Count))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Passes -1, which the full overload reads as "no template argument count" and so looks
        /// the class up by name alone.
        /// </summary>
        public void Declare_Class(string qualifiedName, string name, Type_Kind kind, List<Base_Class> baseClasses)
        {
            Declare_Class(qualifiedName, name, -1, kind, baseClasses);
        }

        public void Declare_Class(string qualifiedName, string name, int templateArgumentCount, Type_Kind kind, List<Base_Class> baseClasses)
        {
            Class_Declaration dec;
            if (templateArgumentCount > -1)
                dec = Find_Class(name, templateArgumentCount);
            else
                dec = Find_Class(name);

            // An existing declaration only gains base classes when it had none; one that already
            // has a list is left unchanged and no new declaration is added.
            if (dec != null)
            {
                if (dec.Base_Classes == null)
                {
                    dec.Set_Base_Classes(baseClasses);
                    return;
                }
            }
            else
            {
                Class_Category category;
                // Only EnumType kind gets the enum category; every other kind is filed as a class.
                if (kind == Type_Kind.EnumType)
                    category = Class_Category.EnumType;
                else
                    category = Class_Category.ClassType;
                Add_Class_Declaration(qualifiedName, new Class_Declaration(qualifiedName, name, category, kind, baseClasses, Conversion_State.Current.Current_Namespace));
            }
        }

        /// <summary>
        /// Walks the base-class graph depth-first. The first base that has the member decides at
        /// once: if the member is private the result is false without trying other bases, otherwise
        /// found_with_internal_data_type takes that base's Has_Internal_Data_Type. A base lacking
        /// the member is searched through its own bases; bases without a declaration are skipped.
        /// </summary>
        public bool Is_Inherited_Member(string memberName, string className, int templateArgumentCount, out bool found_as_unknown_type, out bool found_with_internal_data_type)
        {
            found_as_unknown_type = false;
            found_with_internal_data_type = false;
            Class_Declaration dec = Find_Class(className, templateArgumentCount);
            if (dec != null)
            {
                List<Base_Class> baseClasses = dec.Base_Classes;
                if (baseClasses != null)
                {
                    foreach (Base_Class baseClass in baseClasses)
                    {
                        // Skips a base whose qualified or unqualified name equals the class's own,
                        // which keeps a class listed as its own base from recursing forever.
                        if (baseClass.Qualified_Name != dec.Qualified_Name && baseClass.Unqualified_Name != dec.Unqualified_Name)
                        {
                            Class_Declaration baseDec = Find_Class(baseClass.Name, baseClass.Template_Argument_Count);
                            if (baseDec != null)
                            {
                                bool isPrivate;
                                if (baseDec.Has_Member(memberName, App.Case_Sensitive, out found_as_unknown_type, out isPrivate))
                                {
                                    if (isPrivate)
                                        return false;
                                    found_with_internal_data_type = baseDec.Has_Internal_Data_Type;
                                    return true;
                                }
                            }
                            else
                                continue;

                            if (App.Cancelled)
                                return false;
                            // When this recursive search fails, the flags it set stay in the out
                            // parameters for the caller.
                            if (Is_Inherited_Member(memberName, baseClass.Name, baseClass.Template_Argument_Count, out found_as_unknown_type, out found_with_internal_data_type))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only base entries whose template argument count equals templateArgumentCount are
        /// compared or followed, at every level of the recursion; names are compared with
        /// Names_Match in both argument orders.
        /// </summary>
        public bool Derives_From(Class_Declaration dec, string baseName, int templateArgumentCount)
        {
            if (dec == null)
                return false;

            if (dec.Base_Classes != null)
            {
                foreach (Base_Class baseClass in dec.Base_Classes)
                {
                    if (App.Cancelled)
                        return false;
                    if (baseClass.Template_Argument_Count == templateArgumentCount)
                    {
                        if (Identifier_Helper.Names_Match(baseName, baseClass.Name) || Identifier_Helper.Names_Match(baseClass.Name, baseName))
                            return true;
                        if (App.Cancelled)
                            return false;
                        Class_Declaration baseDec = Find_Class(baseClass.Name, baseClass.Template_Argument_Count);
                        if (baseDec != null && Derives_From(baseDec, baseName, templateArgumentCount))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resolution order is fundamental type, library class or template, java.util type when
        /// targeting Java, declared class, current or outer template parameter, and finally
        /// ClassicUserDefinedType as the default; whatever is chosen is cached under typeName. An
        /// unknown name "Foo" first queried outside any template is cached as
        /// ClassicUserDefinedType and keeps that kind inside a later template where Foo is a
        /// parameter, until Clear_Match_Lists runs.
        /// </summary>
        public Type_Kind Get_Type_Kind(string typeName)
        {
            if (_InnerType_Filtered_Lists.ContainsKey(typeName))
                return _InnerType_Filtered_Lists[typeName];

            if (Identifier_Helper.Get_Fundamental_Type(typeName) != Fundamental_Type.None)
            {
                _InnerType_Filtered_Lists.Add(typeName, Type_Kind.FundamentalType);
                return Type_Kind.FundamentalType;
            }

            if (Library_Types.Is_Library_Class(typeName) || Library_Types.Is_Library_Template(typeName))
            {
                _InnerType_Filtered_Lists.Add(typeName, Type_Kind.ClassicUserDefinedType);
                return Type_Kind.ClassicUserDefinedType;
            }

            if (App.Target_Java && String_Utils.Starts_With(typeName, "java.util."))
            {
                _InnerType_Filtered_Lists.Add(typeName, Type_Kind.ClassicUserDefinedType);
                return Type_Kind.ClassicUserDefinedType;
            }

            Class_Declaration dec = Find_Class_By_Name(typeName);
            if (dec != null)
            {
                _InnerType_Filtered_Lists.Add(typeName, dec.Kind);
                return dec.Kind;
            }

            // Template parameters are checked after declared classes, so a declared class with the
            // same name as a parameter wins.
            if (Conversion_State.Current.Is_Template_Parameter(typeName) || Conversion_State.Current.Is_Outer_Template_Parameter(typeName))
            {
                _InnerType_Filtered_Lists.Add(typeName, Type_Kind.TemplateTypeParameter);
                return Type_Kind.TemplateTypeParameter;
            }

            _InnerType_Filtered_Lists.Add(typeName, Type_Kind.ClassicUserDefinedType);
            return Type_Kind.ClassicUserDefinedType;
        }

        /// <summary>
        /// Looks for a function declared with a single void parameter, as in f(void). The current
        /// class, or "Globals" when there is none, is searched first; then every function of that
        /// name in _Functions_By_Name is checked, whatever class it belongs to. Qualified names
        /// always give false.
        /// </summary>
        public bool Has_Void_Parameter_Function(string name)
        {
            if (Name_Helper.Is_Simple_Name(name))
            {
                string className = Conversion_State.Current.Current_Class;
                if (className.Length == 0)
                    className = "Globals";

                List<Function_Declaration> functions;
                if (_Class_Functions.ContainsKey(className))
                {
                    List<Function_Declaration> classFunctions = _Class_Functions[className];
                    for (int i = 0; i < classFunctions.Count; i++)
                    {
                        if (classFunctions[i].Parameters != null && classFunctions[i].Parameters.Count == 1 && classFunctions[i].Parameters[0].Is_Void && classFunctions[i].Name == name)
                            return true;
                    }
                }

                if (_Functions_By_Name.TryGetValue(name, out functions))
                {
                    foreach (Function_Declaration function in functions)
                    {
                        if (function.Parameters != null && function.Parameters.Count == 1 && function.Parameters[0].Is_Void)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A match flagged as unknown type is rejected even when a declaration came back; variable
        /// stays null unless the result is a function pointer.
        /// </summary>
        public bool Get_Function_Pointer_Variable(string name, out Declaration variable)
        {
            variable = null;
            bool found_as_unknown_type, found_with_internal_data_type;
            Declaration dec = Detect_Declaration_Identifier(name, out found_as_unknown_type, out found_with_internal_data_type);
            if (found_as_unknown_type)
                return false;

            if (dec != null && dec.Type_Info.Is_Function_Pointer)
            {
                variable = dec;
                return true;
            }
            return false;
        }

        public bool Is_Pointer_Variable(string name)
        {
            bool found_as_unknown_type, found_with_internal_data_type;
            Declaration dec = Detect_Declaration_Identifier(name, out found_as_unknown_type, out found_with_internal_data_type);
            if (dec != null)
            {
                // For declarations flagged as unknown type the answer comes from
                // Is_Unknown_Pointer instead of Is_Pointer.
                if (found_as_unknown_type)
                    return dec.Type_Info.Is_Unknown_Pointer;
                return dec.Type_Info.Is_Pointer;
            }
            return false;
        }

        /// <summary>
        /// Gathers the functions called name from className's list, trying the exact key first and
        /// then the first key Names_Match accepts. Results are memoized unless Quick_Mode is on, in
        /// which case the memo is neither read nor written. A non-simple name gives an empty list,
        /// while null means no class functions existed at all. The memo hands the same list
        /// instance to every caller.
        /// </summary>
        private List<Function_Declaration> Get_Class_Functions(string name, string className)
        {
            string key = name + "-" + className;
            List<Function_Declaration> cached;
            if (!App.Quick_Mode && _Uppercase_Filtered_Lists.TryGetValue(key, out cached))
                return cached;

            if (_Class_Functions.Count > 0)
            {
                List<Function_Declaration> matches = new List<Function_Declaration>();
                if (Name_Helper.Is_Simple_Name(name))
                {
                    List<Function_Declaration> classFunctions;
                    if (!_Class_Functions.TryGetValue(className, out classFunctions))
                    {
                        foreach (string classKey in _Class_Functions.Keys)
                        {
                            if (Identifier_Helper.Names_Match(className, classKey))
                            {
                                classFunctions = _Class_Functions[classKey];
                                break;
                            }
                        }
                    }

                    if (classFunctions != null)
                    {
                        for (int i = 0; i < classFunctions.Count; i++)
                        {
                            if (classFunctions[i].Name == name)
                                matches.Add(classFunctions[i]);
                        }
                    }
                }

                if (!App.Quick_Mode)
                    _Uppercase_Filtered_Lists.Add(key, matches);
                return matches;
            }

            if (!App.Quick_Mode)
                _Uppercase_Filtered_Lists.Add(key, null);
            return null;
        }

        public bool Is_Instance_Function(string name, string className)
        {
            List<Function_Declaration> functions = Get_Class_Functions(name, className);
            if (functions != null)
            {
                foreach (Function_Declaration function in functions)
                {
                    if (!function.Is_Static)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The position must fall inside the function's span, inclusive at both ends: with
        /// Start_Pos 10 and End_Pos 40, positions 10 and 40 match and 41 does not.
        /// </summary>
        public bool Is_Instance_Function(string name, int position, string className)
        {
            List<Function_Declaration> functions = Get_Class_Functions(name, className);
            if (functions != null)
            {
                foreach (Function_Declaration function in functions)
                {
                    if (!function.Is_Static && position >= function.Start_Pos && position <= function.End_Pos)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The class's variables are found as Get_Class_Functions finds functions, exact key first
        /// and then the first Names_Match key, but without a memo. Only the first variable with the
        /// name decides: it is an instance field when it is neither static nor string-typed.
        /// </summary>
        public bool Is_Instance_Field(string name, string className)
        {
            if (_Class_Variables.Count > 0 && Name_Helper.Is_Simple_Name(name))
            {
                List<Declaration> classVariables;
                if (!_Class_Variables.TryGetValue(className, out classVariables))
                {
                    foreach (string classKey in _Class_Variables.Keys)
                    {
                        if (Identifier_Helper.Names_Match(className, classKey))
                        {
                            classVariables = _Class_Variables[classKey];
                            break;
                        }
                    }
                }

                if (classVariables != null)
                {
                    List<Declaration> variables = classVariables;
                    for (int i = 0; i < variables.Count; i++)
                    {
                        if (variables[i].Name == name)
                            return !variables[i].Is_Static && !variables[i].Var_Type_Is_String;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Prefixes the target's new keyword to calls of ClassicUserDefinedType class names:
        /// Name(...), Name&lt;...&gt;(...) or, for VB, Name(Of ...)(...). When the call is directly
        /// followed by '.', the call is wrapped in parentheses first, so "Foo(1).Bar()" becomes
        /// "(new Foo(1)).Bar()". Unless anywhere is true, an occurrence that starts the line's text
        /// is left alone.
        /// </summary>
        public void Insert_New_Keywords(ref string line, bool anywhere)
        {
            // Without '(' or '<' the line cannot hold any of the call forms handled below, so the
            // scan is skipped.
            if (line.IndexOf('(') == -1 && line.IndexOf('<') == -1)
                return;

            foreach (string className in _Classes.Keys)
            {
                foreach (Class_Declaration dec in _Classes[className])
                {
                    if (dec.Kind == Type_Kind.ClassicUserDefinedType)
                    {
                        int index = -1;
                        while ((index = Text_Helper.Index_Of_Word(line, className, index + 1, false, true)) > -1)
                        {
                            if (App.Cancelled)
                                return;

                            int start;
                            int qualifierStart;
                            // For a qualified name the insertion point moves back to where the
                            // qualifier starts, after dropping a leading new keyword from the
                            // qualifier so an existing keyword is not taken as part of it.
                            if (Name_Helper.Is_Qualified_At(line, index, out qualifierStart))
                            {
                                string qualifier = Type_Parser.Get_Qualifier(line, qualifierStart, Type_Parse_Options.None);
                                if (String_Utils.Starts_With(qualifier, Target_Keywords.New + " "))
                                    qualifier = qualifier.Substring((Target_Keywords.New + " ").Length);
                                start = String_Utils.Index_Of(line, qualifier, qualifierStart);
                            }
                            else
                                start = index;

                            int nameEnd = index + className.Length;
                            // A name that ends the line has no argument list after it, and the
                            // scan for this class name stops.
                            if (nameEnd == line.Length)
                                break;

                            int argumentsStart;
                            char next = Text_Helper.Char_At(line, nameEnd);
                            if (next == '<')
                            {
                                int leftAngle = line.IndexOf('<', nameEnd);
                                int rightAngle = Bracket_Helper.Right_Angle(line, leftAngle);
                                // Unbalanced angle brackets, or nothing after them, skip only this
                                // occurrence.
                                if (rightAngle == -1 || rightAngle + 1 == line.Length)
                                    continue;
                                argumentsStart = rightAngle + 1;
                                // This looks at the character right after the closing bracket, so
                                // a form such as "Foo<T>(" reaches the call check below.
                                next = Text_Helper.Char_At(line, argumentsStart);
                            }
                            else if (App.Target_VB && next == '(' && Text_Helper.Matches_At(line, nameEnd, "(Of ", true, false, true))
                            {
                                int ofLeftParen = line.IndexOf('(', nameEnd);
                                int ofRightParen = Bracket_Helper.Right_Paren(line, ofLeftParen);
                                if (ofRightParen == -1 || ofRightParen + 1 == line.Length)
                                    return;
                                argumentsStart = ofRightParen + 1;
                                next = Text_Helper.Char_At(line, argumentsStart);
                            }
                            else
                            {
                                // A plain name not directly followed by '(' is not a call and is
                                // skipped.
                                if (next != '(')
                                    continue;
                                argumentsStart = nameEnd;
                            }

                            if (next == '(')
                            {
                                int leftParen = line.IndexOf('(', argumentsStart);
                                int rightParen = Bracket_Helper.Right_Paren(line, leftParen);
                                // An unmatched '(' ends the whole method, leaving any edits
                                // already made in line.
                                if (rightParen == -1)
                                    return;

                                // The ')' goes in first because it lies after start, so start is
                                // still valid for the '(' insert; index and start then shift by
                                // one so the keyword lands inside the parentheses.
                                if (rightParen + 1 < line.Length && Text_Helper.Char_At(line, rightParen + 1) == '.')
                                {
                                    line = line.Insert(rightParen + 1, ")");
                                    line = line.Insert(start, "(");
                                    index++;
                                    start++;
                                }

                                // line.Length - line.TrimStart().Length is the count of leading
                                // whitespace, so with anywhere false start must lie past the first
                                // non-space character; in "    Foo(1);" start is 4, equal to that
                                // count, so nothing is inserted.
                                if (anywhere || start > line.Length - line.TrimStart().Length)
                                {
                                    if (App.Target_VB)
                                    {
                                        string previous = Name_Helper.Get_Previous_Word(line, start - 1);
                                        // No keyword is added when the previous word is already
                                        // New, or is As.
                                        if (previous != Target_Keywords.New && previous != "As")
                                        {
                                            line = line.Insert(start, Target_Keywords.New + " ");
                                            // Shifting index by the inserted keyword keeps it on
                                            // the name's new position, so the next Index_Of_Word
                                            // search begins just after this occurrence.
                                            index += Target_Keywords.New.Length + 1;
                                        }
                                    }
                                    else if (Name_Helper.Get_Previous_Word(line, start - 1) != Target_Keywords.New)
                                    {
                                        line = line.Insert(start, Target_Keywords.New + " ");
                                        index += Target_Keywords.New.Length + 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variables are checked before functions; a function answers from its Type_Info, and in
        /// both cases an unknown-type hit uses Is_Unknown_Array.
        /// </summary>
        public bool Is_Array_Variable(string name)
        {
            bool found_as_unknown_type, found_with_internal_data_type;
            Declaration dec = Detect_Declaration_Identifier(name, out found_as_unknown_type, out found_with_internal_data_type);
            if (dec != null)
            {
                if (found_as_unknown_type)
                    return dec.Type_Info.Is_Unknown_Array;
                return dec.Type_Info.Is_Array;
            }

            Function_Declaration function = Find_Function(name, true, out found_as_unknown_type, out found_with_internal_data_type);
            if (function != null && function.Type_Info != null)
            {
                if (found_as_unknown_type)
                    return function.Type_Info.Is_Unknown_Array;
                return function.Type_Info.Is_Array;
            }
            return false;
        }

        /// <summary>
        /// Copies base-class members into the lists of Conversion_State.Current.Current_Class;
        /// derivedName is used only for the qualified name and the inheritance data set on each
        /// copy. Nothing happens when the base class is not found with the given number of template
        /// arguments, which is 0 when templateArguments is null.
        /// </summary>
        public void Inherit_Base_Members(string baseClass, List<string> templateArguments, List<string> templateParameters, string derivedName, int derivedTemplateCount, string outerClass, string namespaceName, Inheritance_Kind inheritance)
        {
            int argumentCount = templateArguments == null ? 0 : templateArguments.Count;
            if (!Class_Exists(baseClass, argumentCount))
                return;

            string currentClass = Conversion_State.Current.Current_Class;
            // Public inheritance sets neither flag.
            bool isPrivate = inheritance == Inheritance_Kind.PrivateInheritance;
            bool isProtected = inheritance == Inheritance_Kind.ProtectedInheritance;
            List<Declaration> baseVariables;
            List<Function_Declaration> currentFunctions, existingFunctions, baseFunctions;

            if (_Class_Variables.TryGetValue(baseClass, out baseVariables))
            {
                foreach (Declaration variable in baseVariables)
                {
                    Declaration inherited = variable.Copy;
                    // Namespace and outer class are joined with dots and empty parts are left out:
                    // "N", "Outer" and "D" give "N.Outer.D", while two empty parts give just "D".
                    string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerClass.Length > 0 ? outerClass + "." : "") + derivedName;
                    inherited.Set_Inherited(derivedName, qualifiedName, derivedTemplateCount, baseClass, isPrivate, isProtected);
                    // Using-declarations are copied even when hidden and go only into the class
                    // list, not into _Variables_By_Name; other visible variables go into both.
                    if (variable.Is_Using_Declaration)
                    {
                        inherited.Substitute_Template_Arguments(templateArguments, templateParameters);
                        List<Declaration> currentVariables;
                        if (_Class_Variables.TryGetValue(currentClass, out currentVariables))
                        {
                            if (!currentVariables.Contains(inherited))
                                currentVariables.Add(inherited);
                        }
                        else
                        {
                            _Class_Variables.Add(currentClass, new List<Declaration>());
                            _Class_Variables[currentClass].Add(inherited);
                        }
                    }
                    else if (!variable.Is_Hidden)
                    {
                        inherited.Substitute_Template_Arguments(templateArguments, templateParameters);
                        if (!_Class_Variables.ContainsKey(currentClass))
                            _Class_Variables.Add(currentClass, new List<Declaration>());
                        if (!_Class_Variables[currentClass].Contains(inherited))
                            _Class_Variables[currentClass].Add(inherited);

                        List<Declaration> sameName;
                        // Unlike the class list, the by-name list is appended to without a
                        // Contains check.
                        if (_Variables_By_Name.TryGetValue(inherited.Name, out sameName))
                            sameName.Add(inherited);
                        else
                            _Variables_By_Name.Add(inherited.Name, new List<Declaration>() { inherited });
                    }
                }
            }

            // The snapshot is taken before any base function is added, so the duplicate check
            // below compares only against functions the class already had, not against ones
            // inherited earlier in this call.
            if (_Class_Functions.TryGetValue(currentClass, out existingFunctions))
            {
                currentFunctions = new List<Function_Declaration>();
                currentFunctions.AddRange(existingFunctions);
            }
            else
                currentFunctions = null;

            if (_Class_Functions.TryGetValue(baseClass, out baseFunctions))
            {
                foreach (Function_Declaration function in baseFunctions)
                {
                    // Private, hidden and constructor functions of the base are never inherited.
                    if (!function.Is_Private && !function.Is_Hidden && !function.Is_Constructor)
                    {
                        if (currentFunctions != null)
                        {
                            bool alreadyDeclared = false;
                            foreach (Function_Declaration existing in currentFunctions)
                            {
                                // A base function matching an existing one in static-ness, name
                                // and parameters counts as already declared; only the base name is
                                // recorded in that function's Inherited_From.
                                if (existing.Is_Static == function.Is_Static && existing.Name == function.Name && Parameters_Match(existing.Parameters, function.Parameters))
                                {
                                    alreadyDeclared = true;
                                    if (!existing.Inherited_From.Contains(baseClass))
                                        existing.Inherited_From.Add(baseClass);
                                    break;
                                }
                            }
                            if (alreadyDeclared)
                                continue;
                        }

                        Function_Declaration inherited = function.Copy;
                        string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerClass.Length > 0 ? outerClass + "." : "") + derivedName;
                        inherited.Set_Inherited(derivedName, qualifiedName, derivedTemplateCount, baseClass, isPrivate, isProtected);
                        if (function.Is_Using_Declaration)
                        {
                            // Template arguments are substituted only into functions that use
                            // template parameters, whereas inherited variables above are always
                            // substituted.
                            if (inherited.Uses_Template_Parameters)
                                inherited.Substitute_Template_Arguments(templateArguments, templateParameters);
                            if (!_Class_Functions.ContainsKey(currentClass))
                                _Class_Functions.Add(currentClass, new List<Function_Declaration>());
                            if (!_Class_Functions[currentClass].Contains(inherited))
                                _Class_Functions[currentClass].Add(inherited);
                        }
                        else if (!function.Is_Hidden)
                        {
                            if (inherited.Uses_Template_Parameters)
                                inherited.Substitute_Template_Arguments(templateArguments, templateParameters);

                            List<Function_Declaration> classFunctions;
                            if (_Class_Functions.TryGetValue(currentClass, out classFunctions))
                            {
                                if (!classFunctions.Contains(inherited))
                                    classFunctions.Add(inherited);
                            }
                            else
                            {
                                _Class_Functions.Add(currentClass, new List<Function_Declaration>());
                                _Class_Functions[currentClass].Add(inherited);
                            }

                            List<Function_Declaration> sameName;
                            // As for variables, _Functions_By_Name is appended to without a
                            // Contains check.
                            if (_Functions_By_Name.TryGetValue(inherited.Name, out sameName))
                                sameName.Add(inherited);
                            else
                                _Functions_By_Name.Add(inherited.Name, new List<Function_Declaration>() { inherited });
                        }
                    }
                }
            }
        }
    }
}
