/*
 * Converts a list of C# source files into C++ header files, and optionally separate source files,
 * by running a fixed sequence of passes over one dictionary of ConversionFile objects keyed by
 * target path. LoadFiles reads every source and gives it a unique header path. Convert then
 * preprocesses each file, splits out extracted types into files of their own, and runs four
 * SymbolCollector stages. After that it converts and post-processes every file, writes the results
 * and saves the RenameTracker data. Each pass finishes over all files before the next starts, so
 * later stages see what earlier stages collected from every file. A cancellation check after each
 * file returns before anything is written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

public sealed class ProjectConverter
{
    /// <summary>
    /// These reporters stay null until SetProgressReporters is called, and Convert calls Report on
    /// them without checks, so they must be set first.
    /// </summary>
    private IProgress<string> _passProgress;
    private IProgress<string> _fileProgress;
    private IProgress<int> _fileIndexProgress;
    private IProgress<int> _fileCountProgress;

    /// <summary>
    /// Parallel to _subfolders: LoadFiles reads both lists with the same index, so _subfolders
    /// needs an entry for every source file.
    /// </summary>
    private readonly List<string> _sourceFiles;
    private readonly string _sourceFolder;
    private readonly List<string> _subfolders;
    private readonly bool _preserveFolderStructure;
    private readonly string _targetFolder;
    private readonly bool _splitHeaderAndSource;

    /// <summary>
    /// Accumulates the counts returned by Preprocessor.Process for every file in the first pass; it
    /// is never reset, so a second Convert call adds to the earlier total.
    /// </summary>
    public int FirstPassCount { get; private set; }
    public ProjectConverter(List<string> sourceFiles, string sourceFolder, string targetFolder, List<string> subfolders, bool splitHeaderAndSource, bool preserveFolderStructure)
    {
        _sourceFiles = sourceFiles; _sourceFolder = sourceFolder; _targetFolder = targetFolder;
        _subfolders = subfolders; _splitHeaderAndSource = splitHeaderAndSource; _preserveFolderStructure = preserveFolderStructure;
    }

    public void SetProgressReporters(IProgress<string> passProgress, IProgress<string> fileProgress, IProgress<int> fileIndexProgress, IProgress<int> fileCountProgress)
    { _passProgress = passProgress; _fileProgress = fileProgress; _fileIndexProgress = fileIndexProgress; _fileCountProgress = fileCountProgress; }
    public int FileCount { get { return _sourceFiles.Count; } }

    /// <summary>
    /// Builds a header path for each source by cutting App.SourceExtension.Length characters off
    /// the file name and appending either the custom header extension or ".h", so each name is
    /// expected to end in that extension.
    /// </summary>
    private void LoadFiles(Dictionary<string, ConversionFile> files)
    {
        for (int i = 0, count = _sourceFiles.Count; i < count; i++)
        {
            string fileName = Path.GetFileName(_sourceFiles[i]);
            string subfolder = _subfolders[i];
            string targetPath, code; System.Text.Encoding encoding;
            // With no subfolder the header either mirrors the source's relative location through
            // PathHelper or is placed flat in the target folder; with a subfolder it goes into
            // that folder under the target.
            if (subfolder == null || subfolder.Length == 0)
            {
                if (_preserveFolderStructure)
                {
                    targetPath = PathHelper.GetTargetPath(_sourceFiles[i], _sourceFolder, _targetFolder, false, true, true);
                    if (Settings.UseCustomHeaderExtension)
                        targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension;
                    else
                        targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + ".h";
                }
                else
                {
                    string headerName; if (Settings.UseCustomHeaderExtension) headerName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension; else headerName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
                    targetPath = _targetFolder + Path.DirectorySeparatorChar + headerName;
                }
            }
            else
            {
                string headerName; if (Settings.UseCustomHeaderExtension) headerName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + Options.Current.HeaderExtension; else headerName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
                string folder = _targetFolder + Path.DirectorySeparatorChar + subfolder;
                // The subfolder is created during loading, before any pass runs, so it exists even
                // if conversion is later cancelled.
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                targetPath = folder + Path.DirectorySeparatorChar + headerName;
            }

            FileHelper.ReadFile(_sourceFiles[i], out code, out encoding);

            // When a target is already taken a number is appended, as for extracted types.
            string extension = Path.GetExtension(targetPath);
            // For example, a second "Foo.h" becomes "Foo - 2.h" and a third "Foo - 3.h", because
            // suffix starts at 1 and is incremented before its first use.
            string basePath = targetPath.Substring(0, targetPath.Length - extension.Length);
            int suffix = 1;
            while (files.ContainsKey(targetPath))
            {
                suffix++;
                targetPath = basePath + " - " + suffix.ToString() + extension;
            }
            // The dictionary key and the ConversionFile's target path are the same string, which
            // later passes rely on when they look up files[key].
            files[targetPath] = new ConversionFile(code, encoding, _sourceFiles[i], targetPath, _targetFolder);
        }
    }

    public void Convert()
    {
        Dictionary<string, ConversionFile> files = new Dictionary<string, ConversionFile>();
        LoadFiles(files);

        _passProgress.Report("First pass");
        // The index starts at -1 and is reported as index + 1, so the progress position is
        // 1-based.
        int index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            int count; files[key].SetCode(Preprocessor.Process(files[key].Code, out count, false, false, files[key].PreserveFormatting, false));

            FirstPassCount += count;

            // Returning here leaves FirstPassCount partly accumulated and writes no output.
            if (App.Cancelled)
                return;
        }

        // One dictionary is shared across all files, so TypeSplitter can add types from any file
        // into it.
        Dictionary<string, ExtractedType> extractedTypes = new Dictionary<string, ExtractedType>();
        bool typesExtracted = false;
        List<string> filesToRemove = new List<string>();
        foreach (string key in files.Keys)
        {
            string code = files[key].Code;
            bool extracted, remove;
            // Split may rewrite code in place and reports whether types were pulled out and
            // whether the file itself should be dropped.
            TypeSplitter.Split(ref code, files[key].TargetPath, files[key].Encoding, extractedTypes, out extracted, out remove);
            if (App.Cancelled)
                return;

            files[key].SetCode(code);

            if (extracted)
                typesExtracted = true;

            if (remove)
                filesToRemove.Add(key);
        }

        // Files flagged for removal are dropped only when at least one type was extracted
        // somewhere.
        if (typesExtracted)
        {
            // Removal happens after the loop because changing a Dictionary while enumerating its
            // keys throws.
            foreach (string key in filesToRemove)
                files.Remove(key);

            foreach (string typeName in extractedTypes.Keys)
            {
                string code; string folder; System.Text.Encoding encoding;
                code = extractedTypes[typeName].CreateFile(typeName, out folder, out encoding);
                string path;
                if (Settings.UseCustomHeaderExtension)
                    path = folder + Path.DirectorySeparatorChar + typeName + Options.Current.HeaderExtension;
                else
                    path = folder + Path.DirectorySeparatorChar + typeName + ".h";

                int suffix = 1;
                // Same numbering scheme as in LoadFiles: clashes get " - 2", " - 3" and so on
                // before the header extension.
                while (files.ContainsKey(path))
                {
                    suffix++;
                    if (Settings.UseCustomHeaderExtension)
                        path = folder + Path.DirectorySeparatorChar + typeName + " - " + suffix.ToString() + Options.Current.HeaderExtension;
                    else
                        path = folder + Path.DirectorySeparatorChar + typeName + " - " + suffix.ToString() + ".h";
                }

                // For an extracted type the generated path serves as both source path and target
                // path.
                files[path] = new ConversionFile(code.ToString(), encoding, path, path, _targetFolder);
            }
        }

        extractedTypes.Clear();

        // The count is re-reported because splitting and removal can make it differ from
        // FileCount.
        _fileCountProgress.Report(files.Count);
        _passProgress.Report("Second pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            // Symbol context is reset per file so that state from the previous file does not carry
            // into collection for this one.
            SymbolContext.Reset(files[key].SourcePath);
            SymbolCollector.Collect(files[key].Code, CollectionStage.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, files[key].SourcePath, files[key].UsingDirectives);

            if (App.Cancelled)
                return;
        }
    
        _passProgress.Report("Third pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            SymbolContext.Reset(files[key].SourcePath);
            SymbolCollector.Collect(files[key].Code, CollectionStage.BaseClasses, false, files[key].SourcePath, files[key].UsingDirectives);

            if (App.Cancelled)
                return;
        }

        _passProgress.Report("Fourth pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            SymbolContext.Reset(files[key].SourcePath);
            SymbolCollector.Collect(files[key].Code, CollectionStage.Members, false, files[key].SourcePath, files[key].UsingDirectives);

            if (App.Cancelled)
                return;
        }

        _passProgress.Report("Fifth pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            SymbolContext.Reset(files[key].SourcePath);
            SymbolCollector.Collect(files[key].Code, CollectionStage.UserBaseClassMembers, false, files[key].SourcePath, files[key].UsingDirectives);

            if (App.Cancelled)
                return;
        }

        // Rename tracking is finalised only after all four collection stages have run over every
        // file, before any conversion uses it.
        RenameTracker.Complete();
        _passProgress.Report("Sixth pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            SymbolContext.Reset(files[key].SourcePath);

            string headerCode, sourceCode;
            // With splitting off, only headerCode is kept; sourceCode is ignored.
            SnippetConverter.Convert(files[key].Code, false, false, false, _splitHeaderAndSource, out headerCode, out sourceCode, files[key].SourcePath, files[key].UsingDirectives);

            if (App.Cancelled)
                return;
            files[key].SetCode(headerCode);
            if (_splitHeaderAndSource)
                files[key].SetSourceCode(sourceCode);
        }

        _passProgress.Report("Seventh pass");
        index = -1;
        foreach (string key in files.Keys)
        {
            index++;
            _fileProgress.Report(files[key].FileName);
            _fileIndexProgress.Report(index + 1);
            files[key].SetCode(SnippetConverter.PostProcess(files[key].Code, false, files[key].PreserveFormatting, false));

            if (App.Cancelled)
                return;

            // Source code is post-processed separately, with the second argument set to true, and
            // only when it is non-empty.
            if (_splitHeaderAndSource && files[key].SourceCode.Length > 0)
            {
                files[key].SetSourceCode(SnippetConverter.PostProcess(files[key].SourceCode, true, files[key].PreserveFormatting, false));

                if (App.Cancelled)
                    return;
            }
        }

        foreach (string key in files.Keys)
        {
            // Leading line breaks are trimmed from header output only; source output is written as
            // is.
            FileHelper.WriteFile(files[key].TargetPath, files[key].Code.TrimStart(new char[] { '\n', '\r' }), files[key].Encoding);

            if (_splitHeaderAndSource && files[key].SourceCode.Length > 0)
                FileHelper.WriteFile(files[key].SourceTargetPath, files[key].SourceCode, files[key].Encoding);
        }

        // Rename data is saved only after every file has been written.
        RenameTracker.Save(_targetFolder);
    }
}
