/*
 * Converts one C# source text to C++ body text and, optionally, header text through a fixed
 * pipeline: preprocessing, four Symbol_Collector passes over the whole code, declaration
 * conversion, formatting, and a final tidy of the body. Each symbol pass starts only after the
 * previous one returns, in the order shown. Cancellation is checked between stages. A cancelled
 * run, or empty preprocessed code, returns early and leaves Converted_Code and Header_Code as they
 * were.
 */
using System;

namespace Language
{
    public class File_Conversion
    {
        private readonly bool Keep_Comments;
        private readonly string File_Path;
        private readonly string Project_Path;
        private readonly bool Generate_Header;

        public string Source_Code { get; private set; } = "";
        public string Converted_Code { get; private set; } = "";
        public string Header_Code { get; private set; } = "";

        public File_Conversion(string source_Code, bool keep_Comments, string file_Path, string project_Path, bool generate_Header)
        {
            Source_Code = source_Code;
            Keep_Comments = keep_Comments;
            File_Path = file_Path;
            Project_Path = project_Path;
            Generate_Header = generate_Header;
        }

        public void Convert()
        {
            int line_count;
            string code = Preprocessor.Preprocess(Source_Code, out line_count, true, Keep_Comments, File_Path, false);
            if (App.Cancel_Requested)
            {
                return;
            }
            if (code.Length == 0)
            {
                return;
            }

            // Computed once and passed to every symbol pass and to declaration conversion.
            bool has_partial_types = Symbol_Collector.Has_Partial_Types(code);
            Symbol_Collector.Collect(code, Symbol_Pass.TypesIndexersStaticsAndAssemblyBaseClassMembers, has_partial_types, File_Path, Project_Path);
            if (App.Cancel_Requested)
            {
                return;
            }
            Symbol_Collector.Collect(code, Symbol_Pass.BaseClasses, has_partial_types, File_Path, Project_Path);
            if (App.Cancel_Requested)
            {
                return;
            }
            Symbol_Collector.Collect(code, Symbol_Pass.Members, has_partial_types, File_Path, Project_Path);
            if (App.Cancel_Requested)
            {
                return;
            }
            Symbol_Collector.Collect(code, Symbol_Pass.UserBaseClassMembers, has_partial_types, File_Path, Project_Path);
            if (App.Cancel_Requested)
            {
                return;
            }

            string body_code, header_code;
            // Produces both outputs in one call; header_code is used below only when
            // Generate_Header is set.
            Code_Converter.Convert_Declarations(code, false, false, has_partial_types, Generate_Header, out body_code, out header_code, File_Path, Project_Path);
            code = body_code;
            if (App.Cancel_Requested)
            {
                return;
            }

            // Only leading line breaks are trimmed from the start, so leading spaces or tabs stay,
            // while all trailing whitespace is removed.
            string converted = Code_Converter.Format_Output(code, false, File_Path, Keep_Comments).TrimStart('\n', '\r').TrimEnd();
            if (App.Cancel_Requested)
            {
                return;
            }
            // Tidy runs on the body only; the header is formatted and trimmed but never tidied.
            Output_Cleaner.Tidy(ref converted);
            Converted_Code = converted;

            if (Generate_Header)
            {
                Header_Code = Code_Converter.Format_Output(header_code, true, File_Path, Keep_Comments).TrimStart('\n', '\r').TrimEnd();
            }
        }
    }
}
