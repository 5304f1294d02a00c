/*
 * Holds one source file's text together with its original encoding, path, file name taken from
 * that path, and destination extension; after construction only the text can change, through
 * SetText.
 */
using System.IO;
using System.Text;
namespace CSharpToPython;

internal class CodeFile
{
    public string Text { get; private set; }
    public readonly Encoding OriginalEncoding;
    public readonly string FilePath;
    public readonly string FileName;
    public readonly string DestinationExtension;

    public CodeFile(string text, Encoding encoding, string filePath, string destinationExtension)
    {
        OriginalEncoding = encoding;
        FilePath = filePath;
        FileName = Path.GetFileName(filePath);
        Text = text;
        DestinationExtension = destinationExtension;
    }

    public void SetText(string text)
    {
        Text = text;
    }
}
