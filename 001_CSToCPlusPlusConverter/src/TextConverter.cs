/*
 * Converts one piece of in-memory source text into converted text and, when requested, a header.
 * Convert prepares the code with _g1505._g1523, runs four _g1582._g1587 passes over it in a fixed
 * order, and converts it with _g4504._g4538. It then post-processes the body and the header
 * separately with _g4539.
 */
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

public sealed class TextConverter
{
    private readonly bool _option;
    private readonly string _sourceSetting;
    private readonly string _targetSetting;
    private readonly bool _createHeader;
    /// <summary>
    /// The output properties start as empty strings and stay that way when Convert stops early or
    /// the prepared code is empty.
    /// </summary>
    public string SourceText { get; private set; } = "";
    public string ConvertedText { get; private set; } = "";
    public string HeaderText { get; private set; } = "";

    public TextConverter(string sourceText, bool option, string sourceSetting, string targetSetting, bool createHeader)
    {
        SourceText = sourceText;
        _option = option;
        _sourceSetting = sourceSetting;
        _targetSetting = targetSetting;
        _createHeader = createHeader;
    }

    public void Convert()
    {
        string convertedCode;
        int count;
        var code = _g1505._g1523(SourceText, out count, true, _option, _sourceSetting, false);
        // Every App._g58 check returns before ConvertedText is set, so a stopped run leaves no
        // partial output.
        if (App._g58)
        {
            return;
        }
        if (code.Length > 0)
        {
            var analysisFlag = _g1582.Copyright_LorriVik_g1586(code);
            _g1582._g1587(code, Copyright_LorriVik_g1581.TypesIndexersStaticsAndAssemblyBaseClassMembers, analysisFlag, _sourceSetting, _targetSetting);
            if (App._g58)
            {
                return;
            }
            _g1582._g1587(code, Copyright_LorriVik_g1581.BaseClasses, analysisFlag, _sourceSetting, _targetSetting);
            if (App._g58)
            {
                return;
            }
            _g1582._g1587(code, Copyright_LorriVik_g1581.Members, analysisFlag, _sourceSetting, _targetSetting);
            if (App._g58)
            {
                return;
            }
            _g1582._g1587(code, Copyright_LorriVik_g1581.UserBaseClassMembers, analysisFlag, _sourceSetting, _targetSetting);
            if (App._g58)
            {
                return;
            }
            _g4504._g4538(code, false, false, analysisFlag, _createHeader, out convertedCode, out var headerCode, _sourceSetting, _targetSetting);
            code = convertedCode;
            if (App._g58)
            {
                return;
            }
            // The false flag here and true for the header choose how _g4539 handles each text.
            // Both results drop leading line breaks and trailing whitespace.
            var result = _g4504._g4539(code, false, _sourceSetting, _option).TrimStart('\n', '\r').TrimEnd();
            if (App._g58)
            {
                return;
            }
            _g4457._g4474(ref result);
            ConvertedText = result;
            if (_createHeader)
            {
                HeaderText = _g4504._g4539(headerCode, true, _sourceSetting, _option).TrimStart('\n', '\r').TrimEnd();
            }
        }
    }
}
