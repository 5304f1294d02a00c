/*
 * Answers lookups and rewrites code for the C++ target by asking the modules of Standard_Library
 * and then those of User_Library, in that order, and acting on the first module that answers.
 * Type, method and namespace queries return the first match, so a standard module wins over a user
 * module for the same name. Questions about value, static or instance use are settled by summing
 * use counts over one library's modules and taking a strict majority. The Convert_* scanners walk
 * a code string, pick out member accesses, method calls or constructor calls, and let a module
 * rewrite the string in place through ref. They stop early when App.Cancel_Requested is set.
 */
using System;
using System.Collections.Generic;

namespace Language
{
    public sealed class CPlusPlus_Language : CFamily_Language
    {
        /// <summary>
        /// The constructor is private, so within this class Instance is the only object ever
        /// created.
        /// </summary>
        CPlusPlus_Language() { }

        public static readonly CPlusPlus_Language Instance = new CPlusPlus_Language();

        /// <summary>
        /// Searches standard modules first, then user modules, and returns true at the first module
        /// whose Find_Type accepts the name with this parameter count. result starts as an empty
        /// string, so it stays empty when there are no modules; on a miss it otherwise holds
        /// whatever the last module wrote to its out argument.
        /// </summary>
        internal bool Find_Type(string name, int parameter_count, out string result)
        {
            result = "";
            foreach (Library_Module module in Standard_Library.Modules)
            {
                if (module.Find_Type(name, parameter_count, out result))
                {
                    return true;
                }
            }
            foreach (Library_Module module in User_Library.Modules)
            {
                if (module.Find_Type(name, parameter_count, out result))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums value and reference uses of the name across all user modules and reports a value
        /// type only on a strict majority. For example, 4 value uses against 3 reference uses gives
        /// true, 3 against 3 gives false, and a name with no recorded uses gives false.
        /// </summary>
        internal bool User_Is_Value_Type(string name)
        {
            int reference_uses = 0;
            int value_uses = 0;
            foreach (Library_Module module in User_Library.Modules)
            {
                reference_uses += module.Count_Reference_Uses(name);
                value_uses += module.Count_Value_Uses(name);
            }
            return value_uses > reference_uses;
        }

        /// <summary>
        /// Uses the same strict-majority vote as User_Is_Value_Type, counted over the standard
        /// modules only.
        /// </summary>
        internal bool Standard_Is_Value_Type(string name)
        {
            int reference_uses = 0;
            int value_uses = 0;
            foreach (Library_Module module in Standard_Library.Modules)
            {
                reference_uses += module.Count_Reference_Uses(name);
                value_uses += module.Count_Value_Uses(name);
            }
            return value_uses > reference_uses;
        }

        /// <summary>
        /// Votes static uses against instance uses over the user modules. A tie gives false here
        /// and also in User_Is_Instance, so a name with 2 static and 2 instance uses is neither
        /// static nor instance.
        /// </summary>
        internal bool User_Is_Static(string name)
        {
            int static_uses = 0;
            int instance_uses = 0;
            foreach (Library_Module module in User_Library.Modules)
            {
                static_uses += module.Count_Static_Uses(name);
                instance_uses += module.Count_Instance_Uses(name);
            }
            return static_uses > instance_uses;
        }

        /// <summary>
        /// Standard-module counterpart of User_Is_Static, with the same strict-majority and tie
        /// rule.
        /// </summary>
        internal bool Standard_Is_Static(string name)
        {
            int static_uses = 0;
            int instance_uses = 0;
            foreach (Library_Module module in Standard_Library.Modules)
            {
                static_uses += module.Count_Static_Uses(name);
                instance_uses += module.Count_Instance_Uses(name);
            }
            return static_uses > instance_uses;
        }

        /// <summary>
        /// Mirror of User_Is_Static with the comparison reversed: true only when instance uses
        /// outnumber static uses.
        /// </summary>
        internal bool User_Is_Instance(string name)
        {
            int static_uses = 0;
            int instance_uses = 0;
            foreach (Library_Module module in User_Library.Modules)
            {
                static_uses += module.Count_Static_Uses(name);
                instance_uses += module.Count_Instance_Uses(name);
            }
            return instance_uses > static_uses;
        }

        /// <summary>
        /// Standard-module counterpart of User_Is_Instance.
        /// </summary>
        internal bool Standard_Is_Instance(string name)
        {
            int static_uses = 0;
            int instance_uses = 0;
            foreach (Library_Module module in Standard_Library.Modules)
            {
                static_uses += module.Count_Static_Uses(name);
                instance_uses += module.Count_Instance_Uses(name);
            }
            return instance_uses > static_uses;
        }

        /// <summary>
        /// Visits every ordered pair of distinct declarations, so each pair is examined twice, once
        /// from each side. A pair is a candidate when name and staticness match and the
        /// parameter-count ranges overlap. Example: A(int x) has 1 parameter and 1 required;
        /// B(string s, int y = 0) has 2 parameters and 1 required. Since 2 &gt;= 1 and 1 &lt;= 1, A
        /// and B are compared. At k = 0, int differs from string, so both are marked overloaded,
        /// and because x and s differ, each records the other's name in Other_Names.
        /// </summary>
        internal void Mark_Overloads(List<Method_Declaration> declarations)
        {
            for (int i = 0; i < declarations.Count; i++)
            {
                Method_Declaration method = declarations[i];
                if (method.Parameter_Count <= 0)
                {
                    continue;
                }
                for (int j = 0; j < declarations.Count; j++)
                {
                    if (j == i)
                    {
                        continue;
                    }
                    Method_Declaration other = declarations[j];
                    if (other.Parameter_Count >= method.Required_Parameter_Count && other.Required_Parameter_Count <= method.Parameter_Count
                        && other.Is_Static == method.Is_Static && method.Method_Name == other.Method_Name)
                    {
                        // Matching leading parameters mark nothing. A pair is marked only where a
                        // compared position differs in type name or modifier, and the marking and
                        // name exchange repeat at every such position.
                        for (int k = 0; k < method.Parameter_Count && k < other.Parameters.Count; k++)
                        {
                            if (method.Parameters[k].Type_Name != other.Parameters[k].Type_Name || method.Parameters[k].Modifier != other.Parameters[k].Modifier)
                            {
                                method.Mark_Overloaded();
                                other.Mark_Overloaded();
                                if (method.Parameters[k].Name != other.Parameters[k].Name)
                                {
                                    method.Parameters[k].Other_Names.Add(other.Parameters[k].Name);
                                    other.Parameters[k].Other_Names.Add(method.Parameters[k].Name);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same pairwise rule as the declaration overload, here to calls, matching on
        /// Called_Method_Name and Static_Call. An inner call whose Parameters is null is passed
        /// over, so it is never compared from the inner side.
        /// </summary>
        internal void Mark_Overloads(List<Method_Call> calls)
        {
            for (int i = 0; i < calls.Count; i++)
            {
                Method_Call call = calls[i];
                if (call.Parameter_Count <= 0)
                {
                    continue;
                }
                for (int j = 0; j < calls.Count; j++)
                {
                    if (j == i)
                    {
                        continue;
                    }
                    Method_Call other = calls[j];
                    if (other.Parameters != null && other.Parameter_Count >= call.Required_Parameter_Count && other.Required_Parameter_Count <= call.Parameter_Count
                        && other.Static_Call == call.Static_Call && call.Called_Method_Name == other.Called_Method_Name)
                    {
                        for (int k = 0; k < call.Parameter_Count && k < other.Parameters.Count; k++)
                        {
                            if (call.Parameters[k].Type_Name != other.Parameters[k].Type_Name || call.Parameters[k].Modifier != other.Parameters[k].Modifier)
                            {
                                call.Mark_Overloaded();
                                other.Mark_Overloaded();
                                if (call.Parameters[k].Name != other.Parameters[k].Name)
                                {
                                    call.Parameters[k].Other_Names.Add(other.Parameters[k].Name);
                                    other.Parameters[k].Other_Names.Add(call.Parameters[k].Name);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first Method_Info a module gives for this name and parameter count, standard
        /// modules before user modules, or null when none has it. Method_Conversion uses this as
        /// its fallback after Builtin_Methods.
        /// </summary>
        internal Method_Info Find_Method(string name, int parameter_count)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                Method_Info method = module.Find_Method(name, parameter_count);
                if (method != null)
                {
                    return method;
                }
            }
            foreach (Library_Module module in User_Library.Modules)
            {
                Method_Info method = module.Find_Method(name, parameter_count);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Like Find_Method but limited to user modules, so a standard method with the same name
        /// and count is not returned.
        /// </summary>
        internal Method_Info Find_User_Method(string name, int parameter_count)
        {
            foreach (Library_Module module in User_Library.Modules)
            {
                Method_Info method = module.Find_Method(name, parameter_count);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Like Find_Method but limited to standard modules.
        /// </summary>
        internal Method_Info Find_Standard_Method(string name, int parameter_count)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                Method_Info method = module.Find_Method(name, parameter_count);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Yes/no form of the other Find_Type, with the same standard-then-user order and no result
        /// text.
        /// </summary>
        internal bool Find_Type(string name, int parameter_count)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                if (module.Find_Type(name, parameter_count))
                {
                    return true;
                }
            }
            foreach (Library_Module module in User_Library.Modules)
            {
                if (module.Find_Type(name, parameter_count))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any user module reports the namespace; false when none does, including
        /// when there are no user modules.
        /// </summary>
        internal bool User_Has_Namespace(string name)
        {
            foreach (Library_Module module in User_Library.Modules)
            {
                if (module.Contains_Namespace(name))
                {
                    return true;
                }
            }
            return false;
        }

        internal bool Standard_Has_Namespace(string name)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                if (module.Contains_Namespace(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the standard modules in order to rewrite the field access, and the first that
        /// succeeds supplies result. On a miss, result is reset to an empty string, overriding
        /// whatever the last module wrote.
        /// </summary>
        internal bool Convert_Standard_Field(string type_name, string field_name, int position, out string result, bool is_static)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                if (module.Convert_Field(type_name, field_name, position, out result, is_static))
                {
                    return true;
                }
            }
            result = "";
            return false;
        }

        /// <summary>
        /// User-module counterpart of Convert_Standard_Field, with the same empty-string result on
        /// a miss.
        /// </summary>
        internal bool Convert_User_Field(string type_name, string field_name, int position, out string result, bool is_static)
        {
            foreach (Library_Module module in User_Library.Modules)
            {
                if (module.Convert_Field(type_name, field_name, position, out result, is_static))
                {
                    return true;
                }
            }
            result = "";
            return false;
        }

        /// <summary>
        /// Tries each standard module's Convert_Method with identical arguments, and the same
        /// includes list goes to every module tried. On a miss, both result and suffix are reset to
        /// empty strings.
        /// </summary>
        internal bool Convert_Standard_Method(string type_name, string method_name, int position, string arguments, int argument_count, List<string> includes, string current_class, out string result, out string suffix, bool is_static)
        {
            foreach (Library_Module module in Standard_Library.Modules)
            {
                if (module.Convert_Method(type_name, method_name, position, arguments, argument_count, includes, current_class, out result, out suffix, is_static))
                {
                    return true;
                }
            }
            result = "";
            suffix = "";
            return false;
        }

        /// <summary>
        /// User-module counterpart of Convert_Standard_Method, with the same reset of result and
        /// suffix on a miss.
        /// </summary>
        internal bool Convert_User_Method(string type_name, string method_name, int position, string arguments, int argument_count, List<string> includes, string current_class, out string result, out string suffix, bool is_static)
        {
            foreach (Library_Module module in User_Library.Modules)
            {
                if (module.Convert_Method(type_name, method_name, position, arguments, argument_count, includes, current_class, out result, out suffix, is_static))
                {
                    return true;
                }
            }
            result = "";
            suffix = "";
            return false;
        }

        /// <summary>
        /// Scans the line left to right for dots outside string literals and treats a dot followed
        /// by a word and then an opening parenthesis as a method call. Example: in list.Add(x) the
        /// dot is at 4 and Add runs from 5 to 8. The character at 8 is '(' and the next one is x,
        /// so modules are asked to convert it. In obj.Clear(), the first non-space after '(' is
        /// ')', so that call is left alone.
        /// </summary>
        internal void Convert_Method_Calls(ref string code, bool for_header, Code_Converter.Settings settings, List<string> includes, int line)
        {
            // Without any '(' there is no call to convert, so the whole scan is skipped.
            if (code.IndexOf('(') == -1)
            {
                return;
            }
            string current_class = Conversion_Context.Instance.Get_Current_Class();
            int dot_pos = -1;
            // Each search starts one past the previous dot; dot_pos changes inside the loop only
            // when a module converts the call.
            while ((dot_pos = Code_Scanner.Index_Of_Outside_Strings(code, '.', dot_pos + 1)) > -1)
            {
                if (App.Cancel_Requested)
                {
                    return;
                }
                string method_name = Word_Reader.Read_Word_Forward(code, dot_pos + 1);
                if (method_name.Length == 0)
                {
                    continue;
                }
                int name_start = dot_pos + 1;
                int name_end = name_start + method_name.Length;
                // A name that ends the string, or is not followed (spaces aside) by '(', is a
                // member access rather than a call.
                if (name_end == code.Length || Code_Scanner.Char_At_Skipping_Spaces(code, name_end) != '(')
                {
                    continue;
                }
                // This is the first '(' after the name, which the check above has already made the
                // next non-space character.
                int open_paren = code.IndexOf('(', name_end);
                if (open_paren + 1 < code.Length && Code_Scanner.Char_At_Skipping_Spaces(code, open_paren + 1) == ')')
                {
                    continue;
                }
                bool converted = false;
                foreach (Library_Module module in Standard_Library.Modules)
                {
                    if (module.Convert_Method_Call(ref code, for_header, current_class, method_name, name_start, settings, includes, line))
                    {
                        // After a conversion, the next search starts one character further right
                        // than it otherwise would.
                        dot_pos++;
                        converted = true;
                        break;
                    }
                }
                if (!converted)
                {
                    foreach (Library_Module module in User_Library.Modules)
                    {
                        if (module.Convert_Method_Call(ref code, for_header, current_class, method_name, name_start, settings, includes, line))
                        {
                            dot_pos++;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans each '(' outside strings and takes the word just before it as a type name. It
        /// handles that word only when new precedes it. Calls with empty parentheses, such as new
        /// Foo(), are skipped. Both the full name and the name with generic arguments stripped go
        /// to the modules, standard before user. The next search always starts just after the
        /// current '(', whether or not a module rewrote code.
        /// </summary>
        internal void Convert_Constructor_Calls(ref string code, List<string> includes, int line, Code_Converter.Settings settings)
        {
            int paren_pos = -1;
            while ((paren_pos = Code_Scanner.Index_Of_Outside_Strings(code, '(', paren_pos + 1)) > -1)
            {
                if (App.Cancel_Requested)
                {
                    return;
                }
                string type_name = Word_Reader.Read_Word_Backward(code, paren_pos - 1);
                // A '(' with no word before it, such as an opening grouping parenthesis, is not
                // treated as a constructor call.
                if (type_name.Length == 0)
                {
                    continue;
                }
                int type_start = Text_Helper.Start_Of_Word(code, type_name, paren_pos);
                if (!Code_Scanner.Preceded_By(code, type_start - 1, "new", true, false, true))
                {
                    continue;
                }
                string base_type = Type_Helper.Strip_Generic_Arguments(type_name);
                if (paren_pos + 1 < code.Length && Code_Scanner.Char_At_Skipping_Spaces(code, paren_pos + 1) == ')')
                {
                    continue;
                }
                bool converted = false;
                foreach (Library_Module module in Standard_Library.Modules)
                {
                    if (module.Convert_Constructor_Call(ref code, includes, line, settings, base_type, type_name, paren_pos))
                    {
                        converted = true;
                        break;
                    }
                }
                if (!converted)
                {
                    foreach (Library_Module module in User_Library.Modules)
                    {
                        if (module.Convert_Constructor_Call(ref code, includes, line, settings, base_type, type_name, paren_pos))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks dots outside strings from right to left and offers each member name to a module's
        /// Convert_Static_Member, Convert_Instance_Member and Convert_Property_Member in that
        /// order, stopping at the first success. Standard modules are tried before user modules.
        /// Because edits made at or right of the current dot leave the indices of dots further left
        /// unchanged, scanning backward keeps those positions valid. position_shift and
        /// member_start go by ref so modules can update them.
        /// </summary>
        internal void Convert_Member_Access(ref string code, bool for_header, List<string> includes, int line, ref int position_shift, Code_Converter.Settings settings)
        {
            string current_class = Conversion_Context.Instance.Get_Current_Class();
            // Starting from code.Length makes the first search begin at the last character.
            int dot_pos = code.Length;
            while ((dot_pos = Code_Scanner.Last_Index_Of_Outside_Strings(code, '.', dot_pos - 1)) > -1)
            {
                if (App.Cancel_Requested)
                {
                    return;
                }
                string member_name = Word_Reader.Read_Word_Forward(code, dot_pos + 1);
                if (member_name.Length == 0)
                {
                    continue;
                }
                int member_start = dot_pos + 1;
                bool converted = false;
                foreach (Library_Module module in Standard_Library.Modules)
                {
                    if (module.Convert_Static_Member(ref code, for_header, current_class, settings.Member_Options, includes, line, ref position_shift, member_name, ref member_start)
                        || module.Convert_Instance_Member(ref code, for_header, current_class, member_name, ref member_start, includes, line, ref position_shift, settings)
                        || module.Convert_Property_Member(ref code, for_header, current_class, settings.Member_Options, includes, line, ref position_shift, member_name, ref member_start))
                    {
                        // member_start decides where scanning resumes. If it is still right of the
                        // dot, say dot 4 and member_start 5, dot_pos stays 4 and the next search
                        // starts at 3. If the module moved member_start to the dot or before it,
                        // scanning restarts from the end of the rewritten code.
                        dot_pos = member_start > dot_pos ? member_start - 1 : code.Length;
                        converted = true;
                        break;
                    }
                }
                if (!converted)
                {
                    foreach (Library_Module module in User_Library.Modules)
                    {
                        if (module.Convert_Static_Member(ref code, for_header, current_class, settings.Member_Options, includes, line, ref position_shift, member_name, ref member_start)
                            || module.Convert_Instance_Member(ref code, for_header, current_class, member_name, ref member_start, includes, line, ref position_shift, settings)
                            || module.Convert_Property_Member(ref code, for_header, current_class, settings.Member_Options, includes, line, ref position_shift, member_name, ref member_start))
                        {
                            dot_pos = member_start > dot_pos ? member_start - 1 : code.Length;
                            break;
                        }
                    }
                }
            }
        }
    }
}
