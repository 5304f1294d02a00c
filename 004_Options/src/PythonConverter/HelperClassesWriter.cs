/*
 * Tracks which Python support code a conversion needs and emits it, either appended to the
 * converted text or as separate files. A static table maps each Helpers value to a file name and
 * source text. Converters flag entries through UseHelperClass, and both writers emit only the
 * flagged ones. The MainFunction entry has no text of its own: AddMainFunction builds the Python
 * entry point into a shared field, flags the entry and names its file, and the writers use that
 * field instead. ResetHelperClasses clears every flag between conversions.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PythonConverter;

internal static class HelperClassesWriter
{
       
    /// <summary>
    /// Holds one helper's output file name, the Python source to emit, and whether the current
    /// conversion has asked for it.
    /// </summary>
    private sealed class HelperClassData
    {
        public bool HelperClassUsed { get; private set; }
        private readonly string helperClassName;
        public string FileName { get; private set; }
        public readonly string ClassText;

        public HelperClassData(string name, string fileName, string classText)
        {
            HelperClassUsed = false;
            helperClassName = name;
            FileName = fileName;
            ClassText = classText;
        }

        /// <summary>
        /// In snippet conversions it also registers the helper's class name with
        /// MainThreadSnippetConvert; the MainFunction entry has an empty name, so it is never
        /// registered.
        /// </summary>
        public void UseHelperClass()
        {
            HelperClassUsed = true;
            if (App.IsSnippetConversion && helperClassName.Length > 0)
            {
                MainThreadSnippetConvert.AddNamespace(helperClassName);
            }
        }

        public void Reset()
        {
            HelperClassUsed = false;
        }

        public void ChangeFileName(string newName)
        {
            FileName = newName;
        }
    }
       
    /// <summary>
    /// The static constructor fills this with five fixed keys, and it is never replaced; the
    /// guarded methods below ignore any other Helpers value.
    /// </summary>
    private static readonly Dictionary<Helpers, HelperClassData> dictionary;
       
    /// <summary>
    /// Python source for the generated entry point. It is null until AddMainFunction runs, and it
    /// is the only text emitted for the MainFunction entry.
    /// </summary>
    private static string mainFunction;
    private static string mainClassName;

    static HelperClassesWriter()
    {
        dictionary = new Dictionary<Helpers, HelperClassData>();
             
        SetHelperClassFilenames();
    }

    private static void SetHelperClassFilenames()
    {
        dictionary.Clear();
        dictionary.Add(Helpers.RefObject, new HelperClassData(HelperClasses.RefObjectClassName, "helper_ref_object" + App.PythonExtension, HelperClasses.RefObjectText));
        dictionary.Add(Helpers.OutObject, new HelperClassData(HelperClasses.OutObjectClassName, "helper_out_object" + App.PythonExtension, HelperClasses.OutObjectText));
        dictionary.Add(Helpers.TryParseHelper, new HelperClassData(HelperClasses.TryParseHelperClassName, "helper_try_parse" + App.PythonExtension, HelperClasses.TryParseHelperText));
        dictionary.Add(Helpers.DisposableInterface, new HelperClassData(HelperClasses.DisposableInterfaceClassName, "helper_disposable" + App.PythonExtension, HelperClasses.DisposableInterfaceClassText));
        dictionary.Add(Helpers.MainFunction, new HelperClassData("", "", ""));
    }

    public static void UseHelperClass(Helpers helper)
    {
        if (dictionary.ContainsKey(helper))
        {
            dictionary[helper].UseHelperClass();
        }
    }

    public static bool IsUsed(Helpers helper)
    {
        return dictionary.ContainsKey(helper) && dictionary[helper].HelperClassUsed;
    }

    public static void ResetHelperClasses()
    {
        foreach (Helpers helper in dictionary.Keys)
        {
            dictionary[helper].Reset();
        }
    }

    public static void SetHelperClassFileName(Helpers helper, string name)
    {
        if (dictionary.ContainsKey(helper))
        {
            dictionary[helper].ChangeFileName(name);
        }
    }
       
    /// <summary>
    /// Each flagged helper is appended after a header comment and then unflagged, so a second call
    /// for the same conversion adds nothing.
    /// </summary>
    public static void WriteAdditionalClasses(ref string classStatement)
    {
        foreach (Helpers helper in dictionary.Keys)
        {
            if (dictionary[helper].HelperClassUsed)
            {
                string append;
                if (helper == Helpers.MainFunction)
                {
                    append = "\r\n\r\n# Main function added by " + App.ProductName + ":";
                }
                else
                {
                    append = "\r\n\r\n# Helper class added by " + App.ProductName + ":";
                }

                if (helper == Helpers.MainFunction)
                {
                    append += "\r\n\r\n" + mainFunction;
                }
                else
                {
                    append += "\r\n\r\n" + dictionary[helper].ClassText;
                }

                classStatement += append;

                dictionary[helper].Reset();
            }
        }
    }

    /// <summary>
    /// Trailing separators of the kind the folder ends with (all backslashes, or else all slashes)
    /// are trimmed before the platform separator is added, so out\ and out give the same path.
    /// Unlike WriteAdditionalClasses, this leaves the flags set.
    /// </summary>
    public static void WriteAdditionalClassesToSeparateFiles(string folderName)
    {
        if (StringFunctions.EndsWith(folderName, '\\'))
        {
            folderName = folderName.TrimEnd(new[] { '\\' });
        }
        else if (StringFunctions.EndsWith(folderName, '/'))
        {
            folderName = folderName.TrimEnd(new[] { '/' });
        }

        foreach (Helpers helper in dictionary.Keys)
        {
            if (dictionary[helper].HelperClassUsed)
            {
                string filePath = folderName + Path.DirectorySeparatorChar + dictionary[helper].FileName;
                string classText;
                if (helper == Helpers.MainFunction)
                {
                    classText = mainFunction + "\r\n";
                }
                else
                {
                    classText = dictionary[helper].ClassText + "\r\n";   
                }

                FilesArray.WriteAllText(filePath, classText, new System.Text.UTF8Encoding(FilesArray.UTF8_WITHOUT_BOM));
            }
        }
    }

    public static bool HelperClassesUsed
    {
        get
        {
            foreach (Helpers helper in dictionary.Keys)
            {
                if (dictionary[helper].HelperClassUsed)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Main() is called with no arguments when paramAttribute is 0; any other value passes an empty
    /// list. For example, with ClassNameScope "Program" and paramAttribute 1, the body is def
    /// main(): followed by an indented Program.Main([]), then the __name__ == "__main__" guard that
    /// calls main().
    /// </summary>
    public static void AddMainFunction(int paramAttribute)
    {
        mainFunction = "";

        mainClassName = ConversionEngine.PreConvert.GetClassUponWhichToCallMain();
        // A snippet may have no enclosing class, and "snippet" keeps the file name from becoming
        // helper__main.
        if (App.IsSnippetConversion && mainClassName.Length == 0)
        {
            mainClassName = "snippet";
        }

        UseHelperClass(Helpers.MainFunction);
        // For example, class "Program" gives helper_program_main followed by App.PythonExtension.
        SetHelperClassFileName(Helpers.MainFunction, "helper_" + mainClassName.ToLower() + "_main" + App.PythonExtension);

        string classDotService = ConversionEngine.PreConvert.ClassNameScope;
        if (classDotService.Length > 0)
        {
            classDotService += ".";
        }

        mainFunction += "def main():";
        if (paramAttribute == 0)
        {
            mainFunction += "\r\n" + Indentation.TAB + classDotService + "Main()";
        }
        else
        {
            mainFunction += "\r\n" + Indentation.TAB + classDotService + "Main([])";
        }

        mainFunction += "\r\n";
        mainFunction += "\r\nif __name__ == \"__main__\":";
        mainFunction += "\r\n" + Indentation.TAB + "main()";

        // Snippet output leaves off the final line break; file output ends with one.
        if (!App.IsSnippetConversion)
        {
            mainFunction += "\r\n";
        }
    }
}
