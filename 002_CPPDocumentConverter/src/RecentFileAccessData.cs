/*
 * Holds an immutable record of one file access: a name, a path and seven stream flags, each set
 * once by the constructor and read through public fields.
 */
using System.Windows.Forms;

public sealed class RecentFileAccessData
{
	public readonly string FileName;
	public readonly string FilePath;
	public readonly bool IsReadMode;
	public readonly bool IsForAllStreams;
	public readonly bool OutputToConsole;
	public readonly bool IsStringStreamfstream;
	public readonly bool IsStringStreamofstream;
	public readonly bool IsWideStream;
	public readonly bool IsAppendMode;
	/// <summary>
	/// Arguments map one-to-one, in order, onto the fields. With seven adjacent bools, swapped
	/// arguments still compile, so callers must follow this order.
	/// </summary>
	public RecentFileAccessData(string fileName, string filePath, bool isReadMode, bool isForAllStreams, bool outputToConsole,
		bool isStringStreamfstream, bool isStringStreamofstream, bool isWideStream, bool isAppendMode)
	{
		this.FileName = fileName;
		this.FilePath = filePath;
		this.IsReadMode = isReadMode;
		this.IsForAllStreams = isForAllStreams;
		this.OutputToConsole = outputToConsole;
		this.IsStringStreamfstream = isStringStreamfstream;
		this.IsStringStreamofstream = isStringStreamofstream;
		this.IsWideStream = isWideStream;
		this.IsAppendMode = isAppendMode;
	}
}
