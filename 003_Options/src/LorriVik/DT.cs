/*
 * Provides two in-place text rewrites: renaming macro parameter words with a prefix, and moving
 * static local declarations that follow a given line into prefixed copies placed above it under
 * "private:" labels. Detect_Static_Local_Variables edits initialized_lines directly, commenting
 * out each original and reporting moved names through out_names.
 */
using System.Collections.Generic;

namespace LorriVik
{
    internal static class DT
    {
        /// <summary>
        /// Each parameter is replaced as a whole word by value + "_" + name, in list order; with
        /// value "M" and parameters a and b, "a + b" becomes "M_a + M_b". Nothing changes when the
        /// list or value is empty.
        /// </summary>
        public static void Replace_Preprocessor_Ref_Variadic_Pack(ref string input_src, string value, List<string> paramList)
        {
            if (paramList.Count > 0 && value.Length > 0)
            {
                for (int i = 0; i < paramList.Count; i++)
                {
                    input_src = Text_Helper.Replace_Word(input_src, paramList[i], value + "_" + paramList[i], true, true);
                }
            }
        }

        /// <summary>
        /// Scans forward from the line after index until Get_Template reports an end, commenting
        /// out each static local declaration and collecting a renamed copy; all copies are inserted
        /// above index afterwards. Returns whether any declaration was moved.
        /// </summary>
        public static bool Detect_Static_Local_Variables(List<string> initialized_lines, int index, bool keep_static, List<string> out_names, string className, string access_label)
        {
            string indent = Text_Helper.Get_Indentation(initialized_lines[index]);

            bool First_Time = false;
            List<string> other_lines = new List<string>();
            Get_Template getTemplate = new Get_Template();

            for (int i = index + 1; i < initialized_lines.Count; i++)
            {
                string line = initialized_lines[i];

                // Lines beginning with the comment marker, including ones this method has already
                // commented out, are skipped.
                if (!Text_Helper.Matches_At(line, 0, Comment_Helper.Marker, true, true, true))
                {
                    Comment_Helper.Split_Comment(ref line, out _);

                    bool isEnd;
                    // A line that Check accepts without reaching the end is consumed; at the end
                    // the scan stops.
                    if (getTemplate.Check(line.Trim(), out isEnd))
                    {
                        if (!isEnd)
                            continue;
                        break;
                    }

                    Literal_Helper.Remove_Literals(ref line);

                    if (Type_Parser.Is_Variable_Declaration(line, out _, out _) && Text_Helper.Matches_At(line, 0, Cpp_Keywords.Static + " ", true, false, true))
                    {
                        initialized_lines[i] = Comment_Helper.Comment_Out(initialized_lines[i]);
                        Conversion_Notes.Add_Note(initialized_lines, i, Note_Kind.StaticLocalVariableMoved);
                        i++;
                        First_Time = true;

                        line = Text_Helper.Replace_First(line, Cpp_Keywords.Static + " ", "", false, false, true);
                        string type = Type_Parser.Get_Declared_Type(line, -1, Type_Parse_Options.None).Trim();
                        string baseType = type.TrimEnd('*', ' ');
                        // A multi-declarator line is split: each later declarator becomes its own
                        // static line inserted after i in reverse order, so they keep source order
                        // and are met by this loop as separate declarations. For "static int *p,
                        // *q;" the base type is "int" and the added line keeps q's own '*'.
                        string[] declarators = Text_Helper.Split_Outside_Brackets(line, ',', false);
                        if (declarators.Length > 1)
                        {
                            for (int d = declarators.Length - 1; d > 0; d--)
                            {
                                string extra = Text_Helper.Get_Indentation(line) + Cpp_Keywords.Static + " " + baseType + " " + declarators[d];
                                if (!String_Utils.Ends_With(extra, ';'))
                                    extra += ";";
                                initialized_lines.Insert(i + 1, extra);
                            }
                            line = declarators[0].TrimEnd() + ";";
                        }

                        string name = Declaration_Helper.Get_Variable_Name(line, baseType, out _);
                        if (out_names != null)
                            out_names.Add(name);

                        string moved = indent;
                        moved += line.Trim();
                        if (keep_static)
                            moved = indent + Cpp_Keywords.Static + " " + moved.TrimStart();
                        // The variable gets the class name as prefix, so count in class Widget
                        // becomes Widget_count.
                        moved = Text_Helper.Replace_Word(moved, name, className + "_" + name, true, true);
                        other_lines.Add(moved);
                    }
                }
            }

            if (First_Time)
            {
                int offset = 0;
                for (int n = 0; n < other_lines.Count; n++)
                {
                    if (!App.Quick_Mode)
                    {
                        Conversion_Notes.Add_Note(initialized_lines, index + offset, Note_Kind.StaticLocalVariable);
                        offset++;
                    }
                    // Each moved line gets a "private:" label, and a note unless Quick_Mode is on,
                    // all placed above the original line at index.
                    initialized_lines.Insert(index + offset, "private:");
                    offset++;
                    initialized_lines.Insert(index + offset, other_lines[n]);
                    offset++;
                }
                if (access_label.Length > 0)
                    initialized_lines.Insert(index + offset, access_label + ":");
                // The blank line is inserted at the same position as the access label, so it ends
                // up before the label, which sits directly above the original line at index.
                initialized_lines.Insert(index + offset, "");
            }

            return First_Time;
        }
    }
}
