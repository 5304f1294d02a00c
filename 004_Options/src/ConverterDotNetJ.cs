/*
 * Converts one piece of source text through a fixed chain of steps: type conversion, marker-tag
 * preprocessing, four RemoveExtraMethodDataSinceCodeHasChanged calls in ConversionType order,
 * namespace-conflict handling, class-name fixes and case correction of references.
 * App.AbortConversion is checked after each stage that can set it, and an abort leaves
 * ConvertedProjectContents as the empty string. ConvertedText keeps the input given to the
 * constructor, and the result is published only through ConvertedProjectContents.
 */
using System;
using System.Text;
using System.Windows.Forms;

public sealed class ConverterDotNetJ
{
    private readonly bool _mirrorSubfolders;
    private readonly string _pathToConvertedSource;

    public string ConvertedText { get; private set; } = "";

    public string ConvertedProjectContents { get; private set; } = "";

    public ConverterDotNetJ(string contents, bool mirrorSubfolders, string pathToConvertedSource)
    {
        ConvertedText = contents;
        _mirrorSubfolders = mirrorSubfolders;
        _pathToConvertedSource = pathToConvertedSource;
    }

    public void ConvertAndSave()
    {
        string convertedText;
        int feed0;
        convertedText = TypeRoutines.Convert(ConvertedText, out feed0, true, _mirrorSubfolders, _pathToConvertedSource, false);
        if (App.AbortConversion) return;
        convertedText = StatementRoutines.PreProcessMarkerTags(convertedText);
        // Empty output after preprocessing skips every later step, so ConvertedProjectContents
        // stays empty.
        if (convertedText.Length > 0)
        {
            // Computed once here and reused by each later step rather than re-tested on the
            // changing text.
            bool isCodeFragment = CodeRoutines.IsCodeFragment(convertedText);
            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(convertedText, ConversionType.TypesIndexersStaticsAndAssemblyBaseClassMembers, isCodeFragment, _pathToConvertedSource, "");
            if (App.AbortConversion) return;
            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(convertedText, ConversionType.BaseClasses, isCodeFragment, _pathToConvertedSource, "");
            if (App.AbortConversion) return;
            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(convertedText, ConversionType.Members, isCodeFragment, _pathToConvertedSource, "");
            if (App.AbortConversion) return;
            CodeRoutines.RemoveExtraMethodDataSinceCodeHasChanged(convertedText, ConversionType.UserBaseClassMembers, isCodeFragment, _pathToConvertedSource, "");
            if (App.AbortConversion) return;
            convertedText = NamespaceRoutines.RemoveOrRenameConflictingNamespaceReferences(convertedText, false, false, isCodeFragment, _pathToConvertedSource);
            if (App.AbortConversion) return;
            string finalText = NamespaceRoutines.FixClassNamesConflictingWithNamespaces(convertedText, _pathToConvertedSource, _mirrorSubfolders);
            if (App.AbortConversion) return;
            // CorrectCaseOfReferences rewrites finalText in place through ref, so the assignment
            // below picks up its changes.
            CaseSensitiveFileMethods.CorrectCaseOfReferences(ref finalText);
            ConvertedProjectContents = finalText;
        }
    }
}
