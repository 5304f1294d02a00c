/*
 * Holds the records that describe method and type conversions. Method_Conversion pairs a C# method
 * name with its C++ text. At construction it looks up a signature, first in Builtin_Methods and
 * then through CPlusPlus_Language.Find_Method, keyed by the lookup name and the argument count of
 * its parameter text. Method_Entry, Base_Type_Info and Type_Members record the fields, methods and
 * base types found for a type. Type_Members ignores repeated field names and repeated method keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Language
{
    class Method_Conversion
    {
        /// <summary>
        /// CPlusPlus_String and the Add_Includes contents are the members that change after
        /// construction, through Add_Include and Copy.
        /// </summary>
        public string CPlusPlus_String { get; private set; }
        public List<string> Add_Includes { get; private set; } = new List<string>();

        public readonly bool Is_Static;
        public readonly Method_Info Builtin_Method;
        public readonly Method_Info Library_Method;

        public readonly string CSharp_Name;
        public readonly string Lookup_Name;
        public readonly string Parameters;
        public readonly bool Is_Extension;
        public readonly bool Is_Property;

        public readonly Method_Signature Signature;

        public Method_Conversion(string cSharp_Name, string cPlusPlus_String, bool is_Static, string lookup_Name, string parameters, bool is_Property,
                                                                    bool is_Extension)
        {
            CSharp_Name = cSharp_Name;
            CPlusPlus_String = cPlusPlus_String;
            Is_Static = is_Static;
            Lookup_Name = lookup_Name;
            Parameters = parameters;
            Is_Property = is_Property;
            Is_Extension = is_Extension;

            // Counted from the parameter text, this number selects which overload the lookups
            // below match.
            int parameter_count = Parameter_Parser.Count_Parameters(parameters);

            // A builtin match takes priority: when one is found, Library_Method is never looked up
            // and stays null, and when neither lookup matches, Signature stays null.
            Builtin_Method = Builtin_Methods.Instance.Find_Method(lookup_Name, parameter_count);
            if (Builtin_Method != null)
            {
                // The signature takes its name and counts from the found method, not from
                // CSharp_Name, and it has parameters exactly when Parameter_Count is above zero.
                Signature = new Method_Signature(Builtin_Method.Name, false, false, Builtin_Method.Parameter_Count > 0, Builtin_Method.Parameter_Count, Builtin_Method.Required_Parameter_Count, false, Is_Static);
            }
            else
            {
                Library_Method = CPlusPlus_Language.Instance.Find_Method(lookup_Name, parameter_count);
                if (Library_Method != null)
                {
                    Signature = new Method_Signature(Library_Method.Name, false, false, Library_Method.Parameter_Count > 0, Library_Method.Parameter_Count, Library_Method.Required_Parameter_Count, false, Is_Static);
                }
            }
        }

        /// <summary>
        /// MemberwiseClone shares every reference field, so Add_Includes is reassigned from
        /// List_Helper.Copy rather than left as the list the original holds.
        /// </summary>
        public Method_Conversion Copy
        {
            get
            {
                Method_Conversion copy = (Method_Conversion)MemberwiseClone();
                copy.Add_Includes = List_Helper.Copy(Add_Includes, null);
                return copy;
            }
        }

        /// <summary>
        /// Replaces the C++ text and appends the include in one call; a repeated include is
        /// appended again.
        /// </summary>
        public void Add_Include(string new_cPlusPlus_String, string include)
        {
            CPlusPlus_String = new_cPlusPlus_String;
            Add_Includes.Add(include);
        }

        public void Add_Include(string include)
        {
            Add_Includes.Add(include);
        }
    }

    class Method_Entry
    {
        public readonly string Method_Name;
        public readonly int Parameter_Count;

        public Method_Entry(string method_Name, int parameter_Count)
        {
            Method_Name = method_Name;
            Parameter_Count = parameter_Count;
        }
    }

    class Base_Type_Info
    {
        public readonly string Type_Name;
        public readonly string Full_Name;
        public readonly int Position;

        public Base_Type_Info(string type_Name, string full_Name, int position)
        {
            Type_Name = type_Name;
            Full_Name = full_Name;
            Position = position;
        }
    }

    class Type_Members : Type_Info_Base
    {
        public int Position { get; private set; }
        public string Name { get; private set; }
        public HashSet<string> Fields { get; private set; } = new HashSet<string>();
        /// <summary>
        /// Keys come from Signature_Helper.Get_Method_Key over name, parameter count, parameter
        /// types and return type, while each entry keeps only name and count.
        /// </summary>
        public Dictionary<string, Method_Entry> Methods { get; private set; } = new Dictionary<string, Method_Entry>();
        public readonly List<Base_Type_Info> Base_Types;

        public Type_Members(string name, List<Base_Type_Info> base_Types, int position)
        {
            Name = name;
            Base_Types = base_Types;
            Position = position;
        }

        public void Add_Field(string field_name)
        {
            if (!Fields.Contains(field_name))
            {
                Fields.Add(field_name);
            }
        }

        /// <summary>
        /// The first method added under a key is kept, and later ones with the same key are
        /// ignored.
        /// </summary>
        public void AddMethod(string method_name, int parameter_count, List<string> parameter_types, string return_type)
        {
            string method_key = Signature_Helper.Get_Method_Key(method_name, parameter_count, parameter_types, return_type);
            if (!Methods.ContainsKey(method_key))
            {
                Methods.Add(method_key, new Method_Entry(method_name, parameter_count));
            }
        }
    }
}
