/*
 * Converts a batch of source files by holding every file in memory and running seven passes over
 * all of them before anything is written. InitializeDestinationPaths decides each output path and
 * loads the source text into an OutputFile keyed by that path. ConvertAndSave then applies type
 * conversion, four method-data passes, type relocation and two namespace passes, and each pass
 * finishes over every file before the next begins. SetProgressObjects must supply the four
 * IProgress objects first, because the null defaults would throw on Report. An abort returns
 * before the write loop, so no output file is written.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class ConverterForJ
{
    private readonly List<string> _pathsToFiles;
    private readonly string _pathToOriginalSource;
    private readonly string _pathToConvertedSource;
    private readonly List<string> _relativePathsOfFiles;
    private readonly bool _mirrorSubfolders;
    private readonly bool _consolidateSubfolders;

    /// <summary>
    /// Sum of the count that TypeRoutines.Convert returns through its out parameter for each file
    /// in the first pass.
    /// </summary>
    public int ConvertAndSaveTimeSaved { get; private set; }

    public ConverterForJ(List<string> pathsToFiles, string pathToOriginalSource, string pathToConvertedSource, List<string> relativePathsOfFiles, bool mirrorSubfolders, bool consolidateSubfolders)
	{
		_pathsToFiles = pathsToFiles;
        _pathToOriginalSource = pathToOriginalSource;
        _pathToConvertedSource = pathToConvertedSource;
		_relativePathsOfFiles = relativePathsOfFiles;
        _mirrorSubfolders = mirrorSubfolders;
        _consolidateSubfolders = consolidateSubfolders;
	}

    private IProgress<string> _pass = null;
    private IProgress<string> _progressDetail = null;
    private IProgress<int> _progressValue = null;
    private IProgress<int> _passTotals = null;

    public void SetProgressObjects(IProgress<string> pass, IProgress<string> progressDetail, IProgress<int> progressValue, IProgress<int> passTotals)
    {
        _pass = pass;
        _progressDetail = progressDetail;
        _progressValue = progressValue;
        _passTotals = passTotals;
    }

    public int NumberOfFilesToConvert
    {
        get
        {
            return _pathsToFiles.Count;
        }
    }  

    /// <summary>
    /// Fills dictOutputFiles with one entry per input file, keyed by its output path. It also fills
    /// dictPreviouslyCreatedOutputFiles with per-name counts used to number duplicates when
    /// subfolders are consolidated. When not consolidating, _relativePathsOfFiles is indexed in
    /// step with _pathsToFiles, so it needs at least as many entries.
    /// </summary>
    private void InitializeDestinationPaths(Dictionary<string, OutputFile> dictOutputFiles, Dictionary<string, int> dictPreviouslyCreatedOutputFiles)
    {
        int i;
        for (i = 0; i < _pathsToFiles.Count; i++)
        {
            string original = Path.GetFileName(_pathsToFiles[i]);
            // Drops as many trailing characters as the original extension has and appends the
            // converted extension, so the name is assumed to end with that extension; a shorter
            // name makes Substring throw.
            string converted = original.Substring(0, original.Length - App.FileExtensionOfOriginalLanguage.Length) + App.FileExtensionOfConvertedLanguage;

            // Consolidation ignores relative subfolders, so it falls through to the later
            // branches.
            string relativeSubPath = _consolidateSubfolders ? null : _relativePathsOfFiles[i];

            string pathToConvertedFile;

            // A non-empty relative subfolder takes precedence over mirroring, and its folder under
            // the destination is created first if missing.
            if (relativeSubPath != null && relativeSubPath.Length > 0)
            {
                string absolutePathToDestinationFolder = _pathToConvertedSource + Path.DirectorySeparatorChar + relativeSubPath;
                if (!Directory.Exists(absolutePathToDestinationFolder))
                    Directory.CreateDirectory(absolutePathToDestinationFolder);
                pathToConvertedFile = absolutePathToDestinationFolder + Path.DirectorySeparatorChar + converted;
            }
            else if (_mirrorSubfolders)
            {
                pathToConvertedFile = PathRoutines.GetCorrespondingPath(_pathsToFiles[i], _pathToOriginalSource, _pathToConvertedSource, false, true, true);
                pathToConvertedFile = pathToConvertedFile.Substring(0, pathToConvertedFile.Length - App.FileExtensionOfOriginalLanguage.Length) + App.FileExtensionOfConvertedLanguage;
            }
            else if (_consolidateSubfolders)
            {
                // Repeated file names get a running number before the extension: the first "A"
                // keeps its name and records 0, the second becomes "A1" and records 1, and the
                // third becomes "A2". The count is keyed by the original name, extension included.
                if (dictPreviouslyCreatedOutputFiles.ContainsKey(original))
                {
                    int sameNameCount = dictPreviouslyCreatedOutputFiles[original] + 1;
                    converted = converted.Substring(0, converted.Length - App.FileExtensionOfConvertedLanguage.Length) + sameNameCount.ToString() + App.FileExtensionOfConvertedLanguage;
                    dictPreviouslyCreatedOutputFiles[original] = sameNameCount;
                }
                else
                    dictPreviouslyCreatedOutputFiles.Add(original, 0);

                pathToConvertedFile = _pathToConvertedSource + Path.DirectorySeparatorChar + converted;
            }
            else
                pathToConvertedFile = _pathToConvertedSource + Path.DirectorySeparatorChar + converted;

            string outputText;
            Encoding outputEncoding;
            OtherRoutines.ReadFile(_pathsToFiles[i], out outputText, out outputEncoding);

            // Indexer assignment: if two inputs map to the same output path, the later one
            // replaces the earlier entry.
            dictOutputFiles[pathToConvertedFile] = new OutputFile(outputText, outputEncoding, _pathsToFiles[i], pathToConvertedFile);
        }
    }

    public void ConvertAndSave()
    {
        Dictionary<string, OutputFile> dictOutputFiles = new Dictionary<string, OutputFile>();
        Dictionary<string, int> dictPreviouslyCreatedOutputFiles = new Dictionary<string, int>();
        InitializeDestinationPaths(dictOutputFiles, dictPreviouslyCreatedOutputFiles);
       
        // BEGIN TO CONVERT
        _pass.Report("First pass");

        int i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);
            // Reports the 1-based position of this file in the current pass, since i starts at -1
            // and is incremented first.
            _progressValue.Report(i + 1);

            int classCount;
            // Passes replace the OutputFile's text through SetConvertedText instead of assigning
            // into the dictionary, which keeps the foreach over Keys valid.
            dictOutputFiles[key].SetConvertedText(TypeRoutines.Convert(dictOutputFiles[key].ConvertedText, out classCount, false, false, dictOutputFiles[key].OriginalFileName, false));
            ConvertAndSaveTimeSaved += classCount;
            
            dictOutputFiles[key].SetConvertedText(StatementRoutines.PreProcessMarkerTags(dictOutputFiles[key].ConvertedText));

            // Abort is checked after each file, so a pass can stop midway and nothing is written.
            if (App.AbortConversion) return;
        }

        _pass.Report("Second pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;

            _progressDetail.Report(dictOutputFiles[key].FileName);            
            _progressValue.Report(i + 1);

            // Passes two to five each call RemoveExtraMethodDataSinceCodeHasChanged with one
            // ConversionType, in the same order as the single-text converter.
            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(dictOutputFiles[key].ConvertedText, ConversionType.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, dictOutputFiles[key].OriginalFileName, "");

            if (App.AbortConversion) return;
        }

        _pass.Report("Third pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);            
            _progressValue.Report(i + 1);

            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(dictOutputFiles[key].ConvertedText, ConversionType.BaseClasses, false, dictOutputFiles[key].OriginalFileName, "");

            if (App.AbortConversion) return;
        }

        _pass.Report("Fourth pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);            
            _progressValue.Report(i + 1);

            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(dictOutputFiles[key].ConvertedText, ConversionType.Members, false, dictOutputFiles[key].OriginalFileName, "");

            if (App.AbortConversion) return;
        }

        _pass.Report("Fifth pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);            
            _progressValue.Report(i + 1);

            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(dictOutputFiles[key].ConvertedText, ConversionType.UserBaseClassMembers, false, dictOutputFiles[key].OriginalFileName, "");

            if (App.AbortConversion) return;
        }

        // Relocation step: RelocateTypes may rewrite each file and gathers types to move into
        // thoseThatNeedToBeRelocated, keyed by the name later used for the new file. It flags each
        // file through relocationHappened and byRef.
        Dictionary<string, Stringified> thoseThatNeedToBeRelocated = new Dictionary<string, Stringified>();
        bool needPassSix = false;
        List<string> onesToRemove = new List<string>();

        foreach (string key in dictOutputFiles.Keys)
        {
            string contentsOfFile = dictOutputFiles[key].ConvertedText;
            bool relocationHappened, byRef;
            TypeRelocationRoutines.RelocateTypes(ref contentsOfFile, dictOutputFiles[key].PathToConvertedFile, dictOutputFiles[key].Encoding, thoseThatNeedToBeRelocated, out relocationHappened, out byRef);
            
            if (App.AbortConversion) return;

            dictOutputFiles[key].SetConvertedText(contentsOfFile);

            if (relocationHappened)
                needPassSix = true;
            if (byRef)
            {
                // Keys are collected and removed after the loop, because removing from a
                // Dictionary while enumerating its Keys throws InvalidOperationException.
                onesToRemove.Add(key);
            }
        }

        // Flagged files are removed and new ones added only if at least one file reported a
        // relocation; otherwise onesToRemove is ignored.
        if (needPassSix)
        {
            foreach (string key in onesToRemove)
                dictOutputFiles.Remove(key);

            foreach (string key in thoseThatNeedToBeRelocated.Keys)
            {
                string relocatedName, folder;
                Encoding encoding;
                relocatedName = thoseThatNeedToBeRelocated[key].GetRelocatedContentsAndFolder(key, out folder, out encoding);
                
                // A new file is named after its key in the folder handed back. On a clash the
                // suffix " - 2", then " - 3" and so on is tried until the path is free, since
                // workingNumber starts at 1 and is raised before use.
                string pathToConvertedFile = folder + Path.DirectorySeparatorChar + key + App.FileExtensionOfConvertedLanguage;
                int workingNumber = 1;
                while (dictOutputFiles.ContainsKey(pathToConvertedFile))
                {
                    workingNumber += 1;
                    pathToConvertedFile = folder + Path.DirectorySeparatorChar + key + " - " + workingNumber + App.FileExtensionOfConvertedLanguage;
                }
                // Relocated entries use their output path as the original file name too, so later
                // passes receive that path where other files pass their source path.
                dictOutputFiles[pathToConvertedFile] = new OutputFile(relocatedName.ToString(), encoding, pathToConvertedFile, pathToConvertedFile);
            }            
        }

        thoseThatNeedToBeRelocated.Clear();

        // Relocation may have changed the file count, so the progress maximum is reset before the
        // last two passes.
        _passTotals.Report(dictOutputFiles.Count);
        
        // Reset before the namespace passes; CorrectFileAndFolderNamesToCaseMatchSourceFiles runs
        // on the same class after all files are written.
        CaseSensitiveFileMethods.Reset();
        
        _pass.Report("Sixth pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);
            _progressValue.Report(i + 1);
            
            dictOutputFiles[key].SetConvertedText(NamespaceRoutines.RemoveOrRenameConflictingNamespaceReferences(dictOutputFiles[key].ConvertedText, false, false, false, dictOutputFiles[key].OriginalFileName));

            if (App.AbortConversion) return;
        }

        _pass.Report("Seventh pass");

        i = -1;

        foreach (string key in dictOutputFiles.Keys)
        {
            i += 1;
            _progressDetail.Report(dictOutputFiles[key].FileName);
            _progressValue.Report(i + 1);

            // Unlike the single-text converter, this call always passes false instead of the
            // mirror-subfolders setting.
            dictOutputFiles[key].SetConvertedText(NamespaceRoutines.FixClassNamesConflictingWithNamespaces(dictOutputFiles[key].ConvertedText, dictOutputFiles[key].OriginalFileName, false));

            if (App.AbortConversion) return;
        }

        foreach (string key in dictOutputFiles.Keys)
        {
            // Writing happens only after all passes complete, and leading CR and LF characters are
            // trimmed from each file's text first.
            OtherRoutines.WriteFile(dictOutputFiles[key].PathToConvertedFile, dictOutputFiles[key].ConvertedText.TrimStart(new char[] { '\n', '\r' }), dictOutputFiles[key].Encoding);
        }

        // Runs once over the whole destination folder, after every file exists on disk.
        CaseSensitiveFileMethods.CorrectFileAndFolderNamesToCaseMatchSourceFiles(_pathToConvertedSource);
    }
}
