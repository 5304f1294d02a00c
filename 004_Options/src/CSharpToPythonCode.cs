/// <summary>
/// Converts a C# source file to Python text through a fixed pipeline: open the file, normalize line
/// breaks, add four kinds of ancillary code, rename variables, generate Python, and clean it up.
/// OnButtonConvertClick runs the pipeline directly when CommandLine.IsRunning is set, and otherwise
/// on a shared background worker while pumping UI messages until it finishes. Inputs go in, and the
/// result comes back, through one ConvertArgs object per call. App.StopProgram is checked between
/// steps, so stopping leaves the result empty.
/// </summary>
internal static class CSharpToPythonCode {
  private static readonly System.ComponentModel.BackgroundWorker BackgroundWorker_Convert;
  /// <summary>
  /// Set from e.Error when the worker completes, and cleared before each asynchronous run so that
  /// an earlier failure is not rethrown.
  /// </summary>
  private static System.Exception workerError;

  static CSharpToPythonCode() {
    BackgroundWorker_Convert = new System.ComponentModel.BackgroundWorker();
    BackgroundWorker_Convert.WorkerReportsProgress = true;
    BackgroundWorker_Convert.WorkerSupportsCancellation = true;
    BackgroundWorker_Convert.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorker_Convert_DoWork);
    BackgroundWorker_Convert.RunWorkerCompleted += (sender, e) => workerError = e.Error;
  }

  private static void BackgroundWorker_Convert_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
    ConvertArgs ConvertArgs = e.Argument as ConvertArgs;

    int lineCount;
    string CsharpCode = CodeFile.OpenFile(ConvertArgs.FilePath, out lineCount, true, ConvertArgs.HtmlFormat, ConvertArgs.Font, false);
    // Returning early leaves ConvertArgs.PythonCode at its initial "", so the caller receives an
    // empty string.
    if (App.StopProgram) {
      return;
    }

    CsharpCode = TextUtility.FixLineBreaks(CsharpCode);
    // An empty file skips every later step, and the result stays "".
    if (CsharpCode.Length > 0) {
      // Computed once and passed to each of the following steps.
      bool isValidSnippet = AncillaryCode.IsValidSnippet(CsharpCode);

      // Prepare code block for types, indexers, statics, and assembly base class members.
      AncillaryCode.AddCSharpAncillaryCode(CsharpCode, AncillaryCodeKind.TypesIndexersStaticsAndAssemblyBaseClassMembers, isValidSnippet, ConvertArgs.Font, "");
      if (App.StopProgram) {
        return;
      }

      // Prepare code block for base classes.
      AncillaryCode.AddCSharpAncillaryCode(CsharpCode, AncillaryCodeKind.BaseClasses, isValidSnippet, ConvertArgs.Font, "");
      if (App.StopProgram) {
        return;
      }

      // Prepare code block for class members.
      AncillaryCode.AddCSharpAncillaryCode(CsharpCode, AncillaryCodeKind.Members, isValidSnippet, ConvertArgs.Font, "");
      if (App.StopProgram) {
        return;
      }

      // Prepare code block for user base class members.
      AncillaryCode.AddCSharpAncillaryCode(CsharpCode, AncillaryCodeKind.UserBaseClassMembers, isValidSnippet, ConvertArgs.Font, "");
      if (App.StopProgram) {
        return;
      }

      CsharpCode = PythonCodeGenerator.RenameVariables_IfPart(CsharpCode, false, false, null, isValidSnippet, ConvertArgs.Font);
      if (App.StopProgram) {
        return;
      }

      string PythonCode = PythonCodeGenerator.GetPythonCode(CsharpCode, ConvertArgs.Font, ConvertArgs.HtmlFormat);
      if (App.StopProgram) {
        return;
      }

      CodeCleanup.Cleanup(ref PythonCode);
      ConvertArgs.SetPythonCode(PythonCode);
    }
  }

  public static string OnButtonConvertClick(string FilePath, bool HtmlFormat, string Font) {
    // Stays set for the whole conversion; the finally block resets it even when the conversion
    // throws.
    App.IsFormClosing = true;

    SourceFile.SetInitialValue(FilePath);

    MainForm.Default.StatusPanel.Reset();

    try {
      ConvertArgs ConvertArgs = new ConvertArgs(FilePath, HtmlFormat, Font);

      if (CommandLine.IsRunning) {
        // The command-line path runs on the calling thread, so any exception propagates directly.
        BackgroundWorker_Convert_DoWork(null, new System.ComponentModel.DoWorkEventArgs(ConvertArgs));
      } else {
        workerError = null;
        BackgroundWorker_Convert.RunWorkerAsync(ConvertArgs);

        // DoEvents keeps the UI responsive and lets the completion callback run, which sets
        // workerError.
        while (BackgroundWorker_Convert.IsBusy) {
          System.Windows.Forms.Application.DoEvents();
        }
        // Rethrowing through ExceptionDispatchInfo keeps the worker's original stack trace.
        if (workerError != null)
          System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
      }

      return ConvertArgs.PythonCode;
    } finally {
      App.IsFormClosing = false;
    }
  }

  /// <summary>
  /// Holds the conversion inputs for the worker and carries the generated Python back to the
  /// caller.
  /// </summary>
  private class ConvertArgs {
    public readonly string FilePath;
    public readonly bool HtmlFormat;
    public readonly string Font;

    public string PythonCode { get; private set; } = "";

    public ConvertArgs(string FilePath, bool HtmlFormat, string Font) {
      this.FilePath = FilePath;
      this.HtmlFormat = HtmlFormat;
      this.Font = Font;
    }

    public void SetPythonCode(string value) {
      PythonCode = value;
    }
  }
}
