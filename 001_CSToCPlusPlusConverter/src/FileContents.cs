/*
 * Holds the input name, the output names and paths, and the encoding for one converted file. The
 * constructor takes the bare names from both paths, builds OutputFileBelow from basePath through
 * FileName_beneath_path.ReplaceBase, and may derive a companion .cpp path. OutputFileName and
 * OutputFileNameBelow can still be changed afterwards through the two Update methods.
 */
using System.IO;
using System.Text;
namespace CSharpToCPlusPlus;

internal sealed class FileContents
{
    public readonly Encoding OutputEncoding;
    public readonly string InputFileName;
    public readonly string InputFileNameNoPath;
    public readonly string OutputFileNameNoPath;
    public readonly string OutputFileBelow;
    public readonly string OutputFilePath;
    public readonly string OutputFileNameCpp;
    public string OutputFileName { get; private set; }
    public string OutputFileNameBelow { get; private set; }
    public FileContents(string containingDirectory, Encoding outputEncoding, string inputFileName, string csNameAndPath, string basePath)
    {
        OutputEncoding = outputEncoding;
        InputFileName = inputFileName;
        InputFileNameNoPath = Path.GetFileName(inputFileName);
        // OutputFileName starts out holding the containing directory, not a file name, until
        // UpdateOutputFilename replaces it.
        OutputFileName = containingDirectory;
        OutputFileNameNoPath = Path.GetFileName(csNameAndPath);
        OutputFileBelow = FileName_beneath_path.ReplaceBase(csNameAndPath, basePath);
        OutputFilePath = csNameAndPath;
        // With pair creation off, "out/a.h" loses ".h" and gains ".cpp", giving "out/a.cpp"; any
        // other ending, or pair creation on, leaves OutputFileNameCpp null.
        if (!ConverterOptions.CREATE_CPP_FILE_PAIRS)
        {
            if (StringUtil.EndsWith(csNameAndPath, ".h"))
                OutputFileNameCpp = csNameAndPath.Substring(0, csNameAndPath.Length - ".h".Length) + ".cpp";
        }
    }
    public void UpdateOutputFilename(string outputFileName)
    {
        OutputFileName = outputFileName;
    }
    public void UpdateOutputFilenameBelow(string outputFileNameBelow)
    {
        OutputFileNameBelow = outputFileNameBelow;
    }
}
