/*
 * Describes how one C# type maps to a C++ type, with its namespace, include file, template
 * arguments and kind flags. Every field is fixed at construction except Is_Used, which Mark_Used
 * sets to true and nothing here sets back. Copy is a shallow MemberwiseClone, so a copy starts
 * with the original's Is_Used value.
 */
namespace Language
{
    class Type_Conversion
    {
        public readonly string CSharp_Name;
        public readonly string CPlusPlus_Name;
        public readonly string Namespace_Name;
        public readonly string Include_File;
        public readonly bool Has_Template_Arguments;
        public readonly string Template_Arguments;
        public readonly bool Is_Value_Type;
        public readonly bool Is_Generic;
        public readonly bool Is_Interface;

        public bool Is_Used { get; private set; }

        public Type_Conversion(string cSharp_Name, string cPlusPlus_Name, string namespace_Name, 
            string include_File, string template_Arguments, bool is_Value_Type, bool is_Generic, bool is_Interface)
        {
            CSharp_Name = cSharp_Name;
            CPlusPlus_Name = cPlusPlus_Name;
            Namespace_Name = namespace_Name;
            Include_File = include_File;
            // Null and empty template arguments both count as having none.
            Has_Template_Arguments = template_Arguments != null && template_Arguments.Length > 0;
            Template_Arguments = template_Arguments;
            Is_Value_Type = is_Value_Type;
            Is_Generic = is_Generic;
            Is_Interface = is_Interface;
        }

        public Type_Conversion Copy
        {
            get { return (Type_Conversion)MemberwiseClone(); }
        }

        public void Mark_Used()
        {
            Is_Used = true;
        }
    }
}
