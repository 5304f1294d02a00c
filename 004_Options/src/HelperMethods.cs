/*
 * Keeps a registry of the Python helper classes and the generated main function, each with a usage
 * flag, an output file name and its text. Conversion code flags a helper with MarkUsage when it
 * needs one. PostprocessFile appends the text of each flagged helper to a converted file and
 * clears its flag. WriteToInidividualFiles writes each flagged helper to its own file and leaves
 * the flag set. The main-function entry has no text of its own: PrepareMainMethod builds it into a
 * shared field, flags the entry and renames its file, so it must run before either output method.
 */
using System.Collections.Generic;
using System.IO;
internal static class HelperMethods {
  private static readonly Dictionary<HelperClass, HelperImpl> Helpers = new Dictionary<HelperClass, HelperImpl>();
  private static string MainFuncFamilyName;
  private static string MainFunction;
  static HelperMethods() {
    Initialize();
  }
  /// <summary>
  /// The main-function entry starts with an empty name, file name and text; PrepareMainMethod
  /// supplies its file name and text later.
  /// </summary>
  private static void Initialize() {
    Helpers.Clear();
    Helpers.Add(HelperClass.RefObject, new HelperImpl(HelperClasses.RefObjectClassName, "ridgeline_ref_object" + App.OutputFileExt, HelperClasses.RefObjectText));
    Helpers.Add(HelperClass.OutObject, new HelperImpl(HelperClasses.OutObjectClassName, "ridgeline_out_object" + App.OutputFileExt, HelperClasses.OutObjectText));
    Helpers.Add(HelperClass.TryParseHelper, new HelperImpl(HelperClasses.TryParseHelperClassName, "ridgeline_try_parse" + App.OutputFileExt, HelperClasses.TryParseHelperText));
    Helpers.Add(HelperClass.DisposableInterface, new HelperImpl(HelperClasses.DisposableInterfaceClassName, "ridgeline_disposable" + App.OutputFileExt, HelperClasses.DisposableInterfaceClassText));
    Helpers.Add(HelperClass.MainFunction, new HelperImpl("", "", ""));         
  }
  /// <summary>
  /// A key that is not in the registry is ignored, not added.
  /// </summary>
  public static void MarkUsage(HelperClass Class) {
    if (Helpers.ContainsKey(Class) == true) {
      Helpers[Class].Use();
    }
  }
  public static bool IsUsed(HelperClass Class) {
    return Helpers.ContainsKey(Class) && Helpers[Class].IsUsed;
  }
  public static void ClearUsageMarks() {
    foreach (HelperClass cClass in Helpers.Keys) {
      Helpers[cClass].ClearUsage();
    }
  }       
  public static void ChangeFileName(HelperClass Class, string NewName) {
    if (Helpers.ContainsKey(Class) == true) {
      Helpers[Class].ChangeFileName(NewName);
    }
  }       
  /// <summary>
  /// Each used helper is appended after two blank lines under a heading that names the product. Its
  /// flag is then cleared, so the next file gets it only if it is marked again.
  /// </summary>
  public static void PostprocessFile(ref string OutPut) {
    foreach (HelperClass cClass in Helpers.Keys) {
      if (Helpers[cClass].IsUsed == true) {
        string cDescript;
        if (cClass == HelperClass.MainFunction) {
          cDescript = "\r\n\r\n# Main function added by " + App.ProductName + @":";
        }
        else {
          cDescript = "\r\n\r\n# Helper class added by " + App.ProductName + @":";
        }
  
        if (cClass == HelperClass.MainFunction) {
          cDescript = cDescript + "\r\n\r\n" + HelperMethods.MainFunction;
        }
        else {
          cDescript = cDescript + "\r\n\r\n" + Helpers[cClass].ClassText;
        }
  
        OutPut = OutPut + cDescript;
  
        Helpers[cClass].ClearUsage();
      }
    }
  } 
  public static void WriteToInidividualFiles(string OutPath) {
    // Only the separator style found in the path is trimmed: C:\out\ becomes C:\out, and then
    // Path.DirectorySeparatorChar and the helper's file name are added.
    if (StringFunctions.ContainedIn(OutPath, '\\')) {
      OutPath = OutPath.TrimEnd('\\');
    } else if (StringFunctions.ContainedIn(OutPath, '/')) {
      OutPath = OutPath.TrimEnd('/');
    }
  
    foreach (HelperClass cClass in Helpers.Keys) {
      if (Helpers[cClass].IsUsed == true) {
        string NewFilePath = OutPath + Path.DirectorySeparatorChar + Helpers[cClass].FileName;
        string cEmitText;
        if (cClass == HelperClass.MainFunction) {
          cEmitText = MainFunction + "\r\n";
        }
        else {
          cEmitText = Helpers[cClass].ClassText + "\r\n";
        }
        _04_FileFunctions.WriteOutputFile(NewFilePath, cEmitText, new System.Text.UTF8Encoding(_04_FileFunctions.WriteBOM));
      }
    }
  }
  /// <summary>
  /// Also true when only the main-function entry is flagged.
  /// </summary>
  public static bool HelperClassesUsed {
    get {
      foreach (HelperClass cClass in Helpers.Keys) {
        if (Helpers[cClass].IsUsed) {
          return true;
        }
      }
      return false;
    }
  }
  /// <summary>
  /// A PrepFunction of 0 emits a call to Main() and any other value emits Main([]). With a main
  /// class named Program, the text is def main() calling Program.Main(), followed by an if __name__
  /// == "__main__": guard that calls main().
  /// </summary>
  public static void PrepareMainMethod(int PrepFunction) {
    MainFunction = "";
    MainFuncFamilyName = TalriVioContainer.FindMainFunc();
    // In snippet mode with no main function found, snippet becomes the family name, so the file
    // name ends in snippet_main plus the output extension.
    if (App.Snippet && MainFuncFamilyName.Length == 0) {
      MainFuncFamilyName = "snippet";
    }
    MarkUsage(HelperClass.MainFunction);
    ChangeFileName(HelperClass.MainFunction, "ridgeline_" + MainFuncFamilyName.ToLower() + "_main" + App.OutputFileExt);
    string ClassPrefix = TalriVioContainer.MainClassName;
    if (ClassPrefix.Length > 0) {
      ClassPrefix = ClassPrefix + ".";
    }
    MainFunction = MainFunction + "def main():";
    if (PrepFunction == 0) {  
      MainFunction = MainFunction + "\r\n" + MiscConstants.ARBITRARY_INDENTATION + ClassPrefix + "Main()";
    }
    else {
      MainFunction = MainFunction + "\r\n" + MiscConstants.ARBITRARY_INDENTATION + ClassPrefix + "Main([])";
    }
    MainFunction = MainFunction + "\r\n";
    MainFunction = MainFunction + "\r\nif __name__ == \"__main__\":";
    MainFunction = MainFunction + "\r\n" + MiscConstants.ARBITRARY_INDENTATION + "main()";

    // Outside snippet mode the text ends with a line break.
    if (!App.Snippet) {
      MainFunction = MainFunction + "\r\n";
    }
  }
  private sealed class HelperImpl {
    private readonly string HelperClassName;
    public readonly string ClassText;
    public string FileName { get; private set; }
    public bool IsUsed { get; private set; }
    public HelperImpl(string ClassName, string fileName, string classText) {
      HelperClassName = ClassName;
      FileName = fileName;
      ClassText = classText;
    }
    public void Use() {
      IsUsed = true;
      // In snippet mode each named helper is also registered with the snippet container. The
      // main-function entry is skipped because its class name is empty.
      if (App.Snippet && HelperClassName.Length > 0) {
        SnippetContainer.AddClassDecl(HelperClassName);
      }
    }
    public void ClearUsage() {
      IsUsed = false;
    }
    public void ChangeFileName(string newName) {
      FileName = newName;
    }
  }
}
