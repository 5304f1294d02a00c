/*
 * Holds one converted file's output text with its encoding, paths and derived names; later steps
 * rewrite the text through the two setters. When _g335._g343 is false and _g1083.ElvaLin_g1091
 * accepts the source path with ".h", a sibling .cpp path is derived; otherwise CppFilePath stays
 * null.
 */
using System.Text;
using System.IO;
namespace CSharpToCPlusPlus;

internal sealed class ConvertedFile
{
	public readonly Encoding FileEncoding;
	public readonly string FilePath;
	public readonly string FileName;
	public readonly string SourceFileName;
	public readonly string OutputFileName;
	public readonly string SourceFilePath;
	public readonly string CppFilePath;
	public string OutputText {get; private set;}

	public string RefactoredOutputText {get; private set;}
	public ConvertedFile(string outputText, Encoding encoding, string filePath, string sourceFilePath, string outputSetting)
	{
		FileEncoding = encoding;
		FilePath = filePath;
		FileName = Path.GetFileName(filePath);
		OutputText = outputText;
		SourceFileName = Path.GetFileName(sourceFilePath);
		OutputFileName = _g1290._g1348(sourceFilePath, outputSetting);
		SourceFilePath = sourceFilePath;

		if (!_g335._g343 && _g1083.ElvaLin_g1091(sourceFilePath, ".h"))
		{
			// Drops the last ".h".Length (two) characters, so "a/b.h" gives "a/b" and then
			// "a/b.cpp".
			string basePath = sourceFilePath.Substring(0, sourceFilePath.Length - ".h".Length);
			CppFilePath = basePath + ".cpp";
		}
	}

	public void SetOutputText(string text)
	{
		OutputText = text;
	}

	public void SetRefactoredOutputText(string text)
	{
		RefactoredOutputText = text;
	}
}
