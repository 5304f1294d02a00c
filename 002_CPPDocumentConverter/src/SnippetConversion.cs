using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CPlusPlusToCSharpConverter;

/// <summary>
/// The snippet jobs of the main window: the code of the source pane converted into the target
/// pane, a sample loaded and converted, the converted code saved to a file.
/// </summary>
internal static class SnippetConversion
{
    /// <summary>
    /// Converts the source pane's code; fileName and folder name the file it came from, if any,
    /// for the includes it makes.
    /// </summary>
    public static void Convert(string fileName, string folder, bool userInitiated)
    {
        frmMain form = Common.MainForm;
        if (form.OriginalCode.Trim().Length == 0)
        {
            if (userInitiated)
            {
                MsgBox.Information("Enter some " + App.SourceLanguage + " code to convert.");
                form.FocusSourceCode();
            }
            return;
        }

        string indicatorLine;
        if (Macros.IsCppCli(form.OriginalCode, out indicatorLine))
        {
            MsgBox.Information("C++/CLI code is not handled by this converter.\r\n\r\nC++/CLI is indicated by the line: \r\n\t" + indicatorLine);
            form.ConvertedCode = "";
            return;
        }

        ConversionCallManager.PrepareForConversion();
        App.Copyright_LorriVik_g21 = true;
        Common.IsBusy = true;
        form.SnippetConversionEnabled = false;
        try
        {
            LineState.Reset();
            CacheManager.FindIncludedSymbols();
            ConversionContext.CurrentDirectory = folder;
            ConversionContext.SourceFolder = folder;
            string code = form.OriginalCode;
            StringReplacements.ApplyReplacements(ref code);
            List<string> lines = new List<string>(StringUtils.SplitLines(code));
            Macros.PrepareLines(lines);
            string converted = ConversionProcess.PreprocessorPass(lines, out _, fileName, folder, null);
            if (App.CancelRequested)
            {
                return;
            }

            bool needsISplittableArray = false;
            var namespaceNeededTypes = new NamespaceNeededTypes();
            var namespaceTypeNameList = new IncludedNamespaceTypeNameList();
            var externNamespacesAdded = new HashSet<string>();
            converted = Preprocessor.ProcessPreprocessorDirectives(new List<string>(NewlineHelper.SplitLines(converted)), true, false, fileName, folder,
                ref needsISplittableArray, namespaceNeededTypes, namespaceTypeNameList);
            converted = Preprocessor.NormalizeText(converted, fileName);
            foreach (TypeNameReplacementCategory category in Enum.GetValues(typeof(TypeNameReplacementCategory)))
            {
                NamespaceMapper.ProcessTypeNameReplacements(converted, category, true, needsISplittableArray, fileName);
            }
            converted = TypeConverter.FindTypes(converted, false, false, false, needsISplittableArray, fileName, externNamespacesAdded, namespaceNeededTypes, namespaceTypeNameList);
            if (ConversionGlobals.NecessaryMath.Count > 0)
                converted += "\r\n\r\n" + ConversionGlobals.GetConvertedImplementations();
            ConversionGlobals.SetConvertedImplementationsAdded();
            converted = TypeConverter.AddNamespaceImports(converted, externNamespacesAdded, fileName, false).TrimStart('\n', '\r');
            if (!App.CancelRequested)
            {
                form.SetConvertedCode(converted);
            }
        }
        finally
        {
            App.Copyright_LorriVik_g21 = false;
            Common.IsBusy = false;
            form.SnippetConversionEnabled = true;
        }
    }

    /// <summary>
    /// Puts the sample's code into the source pane, and converts it when convert is set.
    /// </summary>
    public static void LoadSample(bool convert, Sample sample)
    {
        string source;
        string target;
        Samples.GetSourceAndTarget(sample, out source, out target);
        // The samples end their lines with '\r' alone, which only a Windows rich text box shows as a line break.
        Common.MainForm.OriginalCode = source.Replace("\r\n", "\n").Replace('\r', '\n');
        Common.MainForm.ConvertedCode = "";
        if (convert)
        {
            Convert("", "", false);
        }
    }

    /// <summary>
    /// Saves the code; with no file name given the user picks one. A file already there is kept
    /// as .bak, or as the first free .bakN.
    /// </summary>
    public static void Save(string fileName, string code)
    {
        if (code.Trim().Length == 0)
        {
            MsgBox.Information("There are no conversion results to save at this time.");
            return;
        }

        if (fileName.Length == 0)
        {
            string extension = App.CodeFileExtension;
            fileName = Common.ShowSaveFileDialog("Save " + App.TargetLanguage + " Output", App.TargetLanguage + " Code Files (*" + extension + ")|*" + extension + "|All Files (*.*)|*.*",
                extension, RecentPaths.OutputFolder, "", Common.MainForm);
            if (fileName.Length == 0)
            {
                return;
            }
        }

        if (File.Exists(fileName))
        {
            string backup = fileName + ".bak";
            for (int number = 1; File.Exists(backup); number++)
            {
                backup = fileName + ".bak" + number;
            }
            File.Move(fileName, backup);
        }
        RecentPaths.OutputFolder = Path.GetDirectoryName(Path.GetFullPath(fileName));

        string text = code.Trim().Replace("\r\n", "\n");
        Utils.WriteAllText(fileName, Options.Output.LineFeedsOnly ? text : text.Replace("\n", "\r\n"), new UTF8Encoding(FileWriter.WriteUtf8ByteOrderMark));
    }
}
