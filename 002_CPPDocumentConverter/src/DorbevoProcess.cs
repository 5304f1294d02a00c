/*
 * Tracks which source files have been processed, converted or skipped, and which includes each
 * file pulls in, all in static collections that persist until Clear is called. It decides whether
 * an include name is a standard header to skip, locates include files on disk by searching
 * registered include paths or walking up parent folders, and splits paths and file names.
 * PositionRange holds two start/end offset pairs, with -1 meaning unset. TokenHelper scans
 * identifier-like tokens forwards and backwards in source text, and treats '::' and '->' as
 * qualifiers only when App.InvolvesCPlus is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Two offset pairs: a marker found as a line comment fills the First pair and one found as a block
/// comment fills the Second pair. Any bound left at -1 counts as absent.
/// </summary>
internal sealed class PositionRange
{
    /// <summary>
    /// -1 is the sentinel for "not found"; HasFirst and HasSecond test against it.
    /// </summary>
    public int FirstStart { get; private set; } = -1;
    public int FirstEnd { get; private set; } = -1;
    public int SecondStart { get; private set; } = -1;
    public int SecondEnd { get; private set; } = -1;

    public PositionRange()
    {
    }

    /// <summary>
    /// The block-comment search runs first and the line-comment search runs only if it fails, so at
    /// most one pair is filled; if neither matches, all four bounds stay -1.
    /// </summary>
    public PositionRange(string text, string marker)
    {
        if (ClassAndNamespace.Current.FindMarkedBlockComment(text, marker, out var secondStart, out var secondEnd))
        {
            SecondStart = secondStart;
            SecondEnd = secondEnd;
        }
        else if (ClassAndNamespace.Current.FindMarkedLineComment(text, marker, out var firstStart, out var firstEnd))
        {
            FirstStart = firstStart;
            FirstEnd = firstEnd;
        }
    }

    /// <summary>
    /// Only the Second pair is set; FirstStart and FirstEnd keep their -1 defaults.
    /// </summary>
    public PositionRange(int secondStart, int secondEnd)
    {
        SecondStart = secondStart;
        SecondEnd = secondEnd;
    }

    public PositionRange(int firstStart, int firstEnd, int secondStart, int secondEnd)
    {
        FirstStart = firstStart;
        FirstEnd = firstEnd;
        SecondStart = secondStart;
        SecondEnd = secondEnd;
    }

    /// <summary>
    /// All four properties are ints, so the memberwise copy is fully independent of the original.
    /// </summary>
    public PositionRange Clone => (PositionRange)MemberwiseClone();

    /// <summary>
    /// SecondEnd is left as it is, so HasSecond stays true when SecondEnd was set.
    /// </summary>
    public void ClearSecondStart()
    {
        SecondStart = -1;
    }

    /// <summary>
    /// True if either bound is set, so a range whose start was cleared but whose end remains still
    /// counts.
    /// </summary>
    public bool HasFirst => (FirstStart > -1) || (FirstEnd > -1);

    public bool HasSecond => (SecondStart > -1) || (SecondEnd > -1);

    /// <summary>
    /// Changes only one pair, preferring Second. Example: Second (10, 25) becomes (-1, 10), and the
    /// First pair is left alone.
    /// </summary>
    public void MoveStartToEnd()
    {
        if (SecondStart > -1)
        {
            SecondEnd = SecondStart;
            SecondStart = -1;
        }
        else if (FirstStart > -1)
        {
            FirstEnd = FirstStart;
            FirstStart = -1;
        }
    }
}

public static partial class IncludeProcessing
{
    /// <summary>
    /// Public marker phrases: two start/end pairs plus a single header-end marker.
    /// </summary>
    public const string ProcessOnlyStart = "Dorbevo Process Only Start";
    public const string ProcessOnlyEnd = "Dorbevo Process Only End";
    public const string ProcessOnlySuspendStart = "Dorbevo Process Only Suspend Start";
    public const string ProcessOnlySuspendEnd = "Dorbevo Process Only Suspend End";
    public const string HeaderFileEnd = "Dorbevo Header File End";
    /// <summary>
    /// Names are stored upper-cased, and IsProcessedFile upper-cases too, so lookups ignore case.
    /// </summary>
    private static readonly HashSet<string> _processedFiles = new HashSet<string>();
    /// <summary>
    /// Keyed by the file name exactly as given (case-sensitive); the include names in each set are
    /// upper-cased.
    /// </summary>
    private static readonly Dictionary<string, HashSet<string>> _fileIncludes = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Clear does not empty this set, so registered include paths survive a reset.
    /// </summary>
    private static readonly HashSet<string> _includePaths = new HashSet<string>();
    /// <summary>
    /// A list, so duplicates are kept and Contains compares case-sensitively.
    /// </summary>
    private static readonly List<string> _convertedFiles = new List<string>();
    private static readonly HashSet<string> _skippedFiles = new HashSet<string>();

    /// <summary>
    /// Lower-case names without extensions; an entry ending in '*' is a prefix pattern. An exact
    /// match compares the whole string, so "stdio.h" would not match "stdio".
    /// </summary>
    private static readonly List<string> _standardIncludes = new List<string>
    {
        "afx*", "algorithm", "alloc", "allocators", "any", "array", "assert", "atl*", "atomic",
        "barrier", "bios", "bit", "bitset", "cassert", "ccomplex", "cctype", "cerrno", "cfenv",
        "cfloat", "charconv", "chrono", "cinttypes", "ciso646", "climits", "clocale", "cmath", "codecvt",
        "compare", "complex", "concepts", "condition_variable", "conio", "contract", "coroutine", "csetjmp",
        "csignal", "cstdalign", "cstdarg", "cstdbool", "cstddef", "cstdint", "cstdio", "cstdlib", "cstring",
        "ctgmath", "ctime", "ctype", "cuchar", "cwchar", "cwctype", "deque", "dir", "dos", "errno", "exception",
        "execution", "expected", "fenv", "filesystem", "flat_map", "flat_set", "float", "format", "forward_list",
        "fstream", "functional", "future", "generator", "hash_map", "hash_set", "initializer_list", "inttypes",
        "io", "iomanip", "ios", "iosfwd", "iostream", "iso646", "istream", "iterator", "latch", "limits", "list",
        "locale", "make_shared", "malloc", "map", "math", "mdspan", "mem", "memory", "memory_resource", "mutex",
        "new", "numbers", "numeric", "optional", "ostream", "print", "queue", "random", "ranges", "ratio", "regex",
        "resource", "scoped_allocator", "semaphore", "set", "setjmp", "shared_mutex", "shared_ptr", "signal",
        "source_location", "span", "spanstream", "sstream", "stack", "stacktrace", "stdalign", "stdarg", "stdatomic",
        "stdbool", "stddef", "stdexcept", "stdfloat", "stdint", "stdio", "stdlib", "stdnoreturn", "stop_token",
        "streambuf", "string", "string_view", "strstream", "syncstream", "system_error", "tchar", "tgmath",
        "thread", "threads", "time", "tuple", "type_traits", "typeindex", "typeinfo", "uchar", "unordered_map",
        "unordered_set", "utility", "valarray", "variant", "vector", "version", "wchar", "wctype", "windows"
    };

    /// <summary>
    /// Resets the per-run state but leaves _includePaths intact.
    /// </summary>
    public static void Clear()
    {
        _processedFiles.Clear();
        _fileIncludes.Clear();
        _convertedFiles.Clear();
        _skippedFiles.Clear();
    }

    /// <summary>
    /// Check if file is a standard include file to always include like atlbase.h, windows.hpp, etc.
    /// </summary>
    /// <param name="includeFilename">Include file name</param>
    /// <returns>Return true if the include file is a standard include</returns>
    public static bool IsStandardInclude(string includeFilename)
    {
        // Exact membership is checked first; the loop below handles only the wildcard entries.
        if (_standardIncludes.Contains(includeFilename))
        {
            return true;
        }

        // For each entry ending in '*', the text before the star is tested as a prefix, so
        // "atlbase" matches "atl*".
        foreach (var include in _standardIncludes)
        {
            if (StringUtils.TrimmedEndsWith(include, '*'))
            {
                // Drops the final character, which is the '*'.
                string match = include.Substring(0, include.Length - 1);
                if (StringUtils.StartsWithString(includeFilename, match))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A read-only view of the same list, not a copy.
    /// </summary>
    public static IReadOnlyList<string> StandardIncludes => _standardIncludes;

    /// <summary>
    /// The set for a file is created on its first include; upper-casing makes names that differ
    /// only in case collapse into one entry.
    /// </summary>
    public static void AddFileInclude(string fileName, string includeName)
    {
        if (!_fileIncludes.ContainsKey(fileName))
        {
            _fileIncludes.Add(fileName, new HashSet<string>());
        }

        _fileIncludes[fileName].Add(includeName.ToUpper());
    }

    /// <summary>
    /// The file key is case-sensitive, while the include name is compared upper-cased, matching how
    /// AddFileInclude stores it.
    /// </summary>
    public static bool HasFileInclude(string fileName, string includeName) => _fileIncludes.ContainsKey(fileName) && _fileIncludes[fileName].Contains(includeName.ToUpper());

    public static void AddSkippedFile(string fileName)
    {
        _skippedFiles.Add(fileName);
    }

    public static bool IsSkippedFile(string fileName) => _skippedFiles.Contains(fileName);

    public static void AddIncludePath(string path)
    {
        _includePaths.Add(path);
    }

    /// <summary>
    /// Each include path is searched recursively, and the first hit in the first path with any
    /// match wins. HashSet enumeration order is not insertion order, so when several paths contain
    /// the file, which one wins is not defined. Returns "" if nothing is found; Directory.GetFiles
    /// throws if a path does not exist.
    /// </summary>
    public static string FindInIncludePaths(string fileName)
    {
        string result = "";
        string[] files;

        foreach (string path in _includePaths)
        {
            // Trailing backslashes are trimmed first, then trailing slashes. fileName is passed as
            // a search pattern, so wildcards in it also apply.
            files = Directory.GetFiles(path.TrimEnd(new char[]{'\\'}).TrimEnd(new char[]{'/'}), fileName, SearchOption.AllDirectories);

            if (files != null && files.Length != 0)
            {
                result = files[0];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Upper-casing on insert matches the upper-cased lookup in IsProcessedFile.
    /// </summary>
    public static void AddProcessedFile(string fileName)
    {
        if (!_processedFiles.Contains(fileName.ToUpper()))
        {
            _processedFiles.Add(fileName.ToUpper());
        }
    }

    public static bool IsProcessedFile(string fileName) => _processedFiles.Contains(fileName.ToUpper());
    public static void AddConvertedFile(string fileName) => _convertedFiles.Add(fileName);

    public static bool IsConvertedFile(string fileName) => _convertedFiles.Contains(fileName);

    /// <summary>
    /// Each of the six extensions is tested at the end of the name (position -1) with the same
    /// three false flags on StringUtils.MatchesEndingAt.
    /// </summary>
    public static bool IsHeaderFile(string fileName)
    {
        if (StringUtils.MatchesEndingAt(fileName, -1, ".h", false, false, false) || StringUtils.MatchesEndingAt(fileName, -1, ".hpp", false, false, false) || StringUtils.MatchesEndingAt(fileName, -1, ".inc", false, false, false) || StringUtils.MatchesEndingAt(fileName, -1, ".hh", false, false, false) || StringUtils.MatchesEndingAt(fileName, -1, ".hxx", false, false, false) || StringUtils.MatchesEndingAt(fileName, -1, ".h++", false, false, false))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits at the last dot; extension keeps the dot, and name is the trailing qualified token
    /// before it. Example: "src/util.cpp" gives name "util", because the back scan stops at '/',
    /// and extension ".cpp".
    /// </summary>
    public static void SplitFileName(string fileName, out string name, out string extension)
    {
        int dotIndex = fileName.LastIndexOf('.');
        if (dotIndex > -1)
        {
            name = TokenHelper.ParseBackQualifiedToken(fileName.Substring(0, dotIndex));
            extension = fileName.Substring(dotIndex);
        }
        else
        {
            name = TokenHelper.ParseBackQualifiedToken(fileName);
            extension = "";
        }
    }

    /// <summary>
    /// Tries path/fileName first. Only if that file is missing and searchParents is set does it
    /// look for subFolder at or above path and try subFileName inside it. An empty path fails at
    /// once, and fullPath is "" on any failure.
    /// </summary>
    public static bool TryFindIncludeFile(string path, string fileName, bool searchParents, string subFolder, string subFileName, out string fullPath)
    {
        if (path.Length > 0)
        {
            // Trailing separators are stripped so exactly one separator joins the folder and the
            // file name.
            string candidate = path.TrimEnd(new char[]{'/', '\\'}) + System.IO.Path.DirectorySeparatorChar.ToString() + fileName;

            if (File.Exists(candidate))
            {
                fullPath = candidate;
                return true;
            }
            if (searchParents)
            {
                string folder = FindSubFolder(path, subFolder);

                if (folder.Length > 0)
                {
                    candidate = folder + System.IO.Path.DirectorySeparatorChar + subFileName;

                    if (File.Exists(candidate))
                    {
                        fullPath = candidate;
                        return true;
                    }
                }
            }
        }

        fullPath = "";
        return false;
    }

    /// <summary>
    /// Lower-cases the name to match the lower-case pattern lists. A standard include is skipped
    /// unless WelvaRex.SystemHeaders lists it as an exception; anything matching
    /// WelvaRex.AddedSystemHeaders is skipped as well.
    /// </summary>
    public static bool ShouldSkipInclude(string includeName)
    {
        string lowerName = includeName.ToLower();
        
        if (IsStandardInclude(lowerName) && !IsStandardIncludeException(lowerName))
        {
            return true;
        }

        if (IsCustomSkippedInclude(lowerName))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A pattern ending in '*' matches by prefix, and any other pattern needs exact equality. A
    /// star pattern whose prefix does not match moves on without trying the exact comparison.
    /// </summary>
    public static bool IsStandardIncludeException(string includeName)
    {
        foreach (string pattern in WelvaRex.SystemHeaders)
        {
            if (StringUtils.TrimmedEndsWith(pattern, '*'))
            {
                string prefix = pattern.Substring(0, pattern.Length - 1);

                if (!StringUtils.StartsWithString(includeName, prefix))
                {
                    continue;
                }

                return true;
            }

            if (pattern == includeName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same matching rules as IsStandardIncludeException, applied to WelvaRex.AddedSystemHeaders.
    /// </summary>
    private static bool IsCustomSkippedInclude(string includeName)
    {
        foreach (string pattern in WelvaRex.AddedSystemHeaders)
        {
            if (StringUtils.TrimmedEndsWith(pattern, '*'))
            {
                string prefix = pattern.Substring(0, pattern.Length - 1);

                if (!StringUtils.StartsWithString(includeName, prefix))
                {
                    continue;
                }

                return true;
            }

            if (pattern == includeName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Is top folder name of an SDK.
    /// </summary>
    public static bool IsSdkFolder(string topFolder)
    {
        // A case-sensitive substring test, so the names may appear anywhere in the given text.
        if (topFolder.Contains("Microsoft SDKs") || topFolder.Contains("Microsoft Visual Studio") || topFolder.Contains("Microsoft SQL Server"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Both strings are first normalised to the platform separator, and each pair of adjacent
    /// separators is collapsed into one in a single pass. The method returns path itself if it
    /// already ends with subFolder; otherwise it returns the first existing current/subFolder found
    /// while walking upward, or "".
    /// </summary>
    private static string FindSubFolder(string path, string subFolder)
    {
        path = path.Replace('/', System.IO.Path.DirectorySeparatorChar).Replace('\\', System.IO.Path.DirectorySeparatorChar);
        subFolder = subFolder.Replace('/', System.IO.Path.DirectorySeparatorChar).Replace('\\', System.IO.Path.DirectorySeparatorChar);

        path = path.Replace(System.IO.Path.DirectorySeparatorChar.ToString() + System.IO.Path.DirectorySeparatorChar.ToString(), System.IO.Path.DirectorySeparatorChar.ToString());
        subFolder = subFolder.Replace(System.IO.Path.DirectorySeparatorChar.ToString() + System.IO.Path.DirectorySeparatorChar.ToString(), System.IO.Path.DirectorySeparatorChar.ToString());

        // Returns early when path already ends with subFolder.
        if (StringUtils.TrimmedEndsWith(path, subFolder))
        {
            return path;
        }

        // Walks upward one separator at a time. Example on Windows with "C:\src\proj" and
        // "include": it checks C:\src\proj\include, then C:\src\include, then C:\include, then
        // stops because no separator remains.
        string current = path;
        int i = current.Length - 1;
        do
        {
            if (Directory.Exists(current + System.IO.Path.DirectorySeparatorChar + subFolder))
            {
                return current + System.IO.Path.DirectorySeparatorChar + subFolder;
            }

            // Searching from i - 1 finds the separator before the one just cut at; once none
            // remains, i becomes -1 and the loop ends.
            i = current.LastIndexOf(System.IO.Path.DirectorySeparatorChar, i - 1);
            if (i > -1)
            {
                current = current.Substring(0, i);
            }
        }
        while (i > -1);

        return "";
    }

    /// <summary>
    /// Splits at the later of the last backslash and the last slash. Example: "inc/sub/x.h" sets
    /// folder to "inc/sub" and returns "x.h". With no separator, or with the separator as the final
    /// character (as in "dir/"), folder is "" and path is returned unchanged.
    /// </summary>
    public static string SplitPath(string path, out string folder)
    {
        int separatorIndex;
        int backslashIndex = StringUtils.LastIndexBefore(path, "\\");
        int slashIndex = path.LastIndexOf('/');

        if (backslashIndex > slashIndex)
        {
            separatorIndex = backslashIndex;
        }
        else if (slashIndex > backslashIndex)
        {
            separatorIndex = slashIndex;
        }
        else
        {
            separatorIndex = -1;
        }

        // A separator in the last position leaves no file part, so that case falls through to
        // returning the whole path.
        if (separatorIndex > -1 && separatorIndex < path.Length - 1)
        {
            folder = path.Substring(0, separatorIndex);
            return path.Substring(separatorIndex + 1).Trim();
        }

        folder = "";
        return path;
    }
}
/// <summary>
/// Token rules shared by the scanners below: '$' and any character above 127 count as letters, and
/// '@' may start a token but is not a token character elsewhere.
/// </summary>
public static class TokenHelper
{
    [DebuggerStepThrough]
    internal static bool IsTokenStart(char token)
    {
        if (IsLetter(token))
        {
            return true;
        }

        if (token == '_')
        {
            return true;
        }

        if (token == '@')
        {
            return true;
        }

        return false;
    }

    [DebuggerStepThrough]
    internal static bool IsTokenChar(char token) => IsLetter(token) || char.IsDigit(token) || token == '_';

    [DebuggerStepThrough]
    internal static bool IsLetter(char token)
    {
        if (token == '\0')
        {
            return false;
        }

        if (token == '$')
        {
            return true;
        }

        if (token > 127)
        {
            return true;
        }

        return char.IsLetter(token);
    }

    /// <summary>
    /// Characters that disqualify a string in IsValid; '.', '@' and '$' are absent, so qualified
    /// names and '@' names can pass.
    /// </summary>
    private static readonly char[] InvalidChars = new char[]{ ' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>', '+', '*', '-', ';', ':', '"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?', '!', '`'};
    
    [DebuggerStepThrough]
    public static bool IsValid(string testString)
    {
        if (testString.Length == 0)
        {
            return false;
        }

        if (char.IsDigit(testString[0]))
        {
            return false;
        }

        if (App.InvolvesCPlus)
        {
            testString = testString.Replace("::", ".").Replace("->", ".");
        }

        // '@' is allowed only at index 0 or right after a '.'. Example: "obj->@f" becomes "obj.@f"
        // in C++ mode and passes, while "a@b" fails.
        int atIndex = testString.LastIndexOf('@');
        if (atIndex > 0 && testString[atIndex - 1] != '.')
        {
            return false;
        }

        // Trim lets surrounding spaces through; an interior space is still rejected because ' ' is
        // in InvalidChars.
        if (testString.Trim().IndexOfAny(InvalidChars) > -1)
        {
            return false;
        }

        return true;
    }

    [DebuggerStepThrough]
    public static string ParseBackToken(string program, int startingPosition = -1)
    {
        if (startingPosition == -1)
        {
            startingPosition = program.Length - 1;
        }

        int lastPosition = -1;

        for (int i = startingPosition; i > -1; i--)
        {
            if (program[i] != ' ' && program[i] != '\t' && program[i] != '\r' && program[i] != '\n')
            {
                lastPosition = i;
                break;
            }
        }

        if (lastPosition == -1)
        {
            return "";
        }

        for (int i = lastPosition; i > -1; i--)
        {
            if (program[i] == '@')
            {
                // '@' ends the scan and is included as the token's first character, so "a @name"
                // gives "@name".
                return program.Substring(i, 1 + lastPosition - i);
            }

            if (!IsLetter(program[i]) && !char.IsDigit(program, i) && program[i] != '_')
            {
                // lastPosition == i means the first non-space character itself is not a token
                // character.
                if (lastPosition > i)
                {
                    return program.Substring(i + 1, lastPosition - i);
                }
                else
                {
                    return "";
                }
            }
        }

        // The scan reached the start of the text, so everything up to lastPosition is the token.
        if (lastPosition == program.Length - 1)
        {
            return program;
        }
        else
        {
            return program.Substring(0, lastPosition + 1);
        }
    }

    [DebuggerStepThrough]
    public static string ParseBackQualifiedToken(string program, int startingPosition = -1)
    {
        if (startingPosition == -1)
        {
            startingPosition = program.Length - 1;
        }

        int lastPosition = -1;

        for (int i = startingPosition; i > -1; i--)
        {
            if (program[i] != ' ' && program[i] != '\t' && program[i] != '\r' && program[i] != '\n')
            {
                lastPosition = i;
                break;
            }
        }

        if (lastPosition == -1)
        {
            return "";
        }

        for (int i = lastPosition; i > -1; i--)
        {
            if (!IsLetter(program[i]) && !char.IsDigit(program[i]) && program[i] != '_')
            {
                // NOTE: unlike ParseBackToken, we check for those after ::, ->, or . since it must be a back token to all be one token
                if (App.InvolvesCPlus)
                {
                    // Stepping i back once here, plus the loop's own decrement, moves past both
                    // characters of the two-character qualifier.
                    if (i > 0 && program[i - 1] == ':' && program[i] == ':')
                    {
                        i--;
                    }
                    else if (i > 0 && program[i - 1] == '-' && program[i] == '>')
                    {
                        i--;
                    }
                    else if (program[i] == '@')
                    {
                        // An '@' at index 0 or 1, or one that follows a qualifier, stays part of
                        // the token and scanning continues.
                        if (i > 1 && program[i - 1] != '.' && (program[i-2] != ':' || program[i-1] != ':') && (program[i-2] != '-' || program[i-1] != '>'))
                        {
                            return program.Substring(i, 1 + lastPosition - i);
                        }
                    }
                    else if (i > 0 && program[i] == '.')
                    {
                        
                    }
                    else
                    {
                        if (lastPosition > i)
                        {
                            return program.Substring(i + 1, lastPosition - i);
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                else if (program[i] == '@')
                {
                    // Outside C++ mode only '.' counts as a qualifier before '@'.
                    if (i > 1 && program[i - 1] != '.')
                    {
                        return program.Substring(i, 1 + lastPosition - i);
                    }
                }
                else if (i > 0 && program[i] == '.')
                {
                    
                }
                else
                {
                    if (lastPosition > i)
                    {
                        return program.Substring(i + 1, lastPosition - i);
                    }
                    else
                    {
                        return "";
                    }
                }
            }
        }

        // No stopping character was found, so the token runs from the start of the text to
        // lastPosition.
        if (lastPosition == program.Length - 1)
        {
            return program;
        }
        else
        {
            return program.Substring(0, lastPosition + 1);
        }
    }

    [DebuggerStepThrough]
    public static bool IsAfterQualifier(string program, int position)
    {
        if (position > 0)
        {
            if (program[position - 1] == '.')
            {
                return true;
            }
            if (position > 1 && App.InvolvesCPlus)
            {
                if (program[position - 2] == ':' && program[position - 1] == ':')
                {
                    return true;
                }
                if (program[position - 2] == '-' && program[position - 1] == '>')
                {
                    return true;
                }
            }
        }

        return false;
    }

    [DebuggerStepThrough]
    public static bool IsAfterQualifier(string program, int position, out int qualifierPosition)
    {
        if (position > 0)
        {
            if (program[position - 1] == '.')
            {
                qualifierPosition = position - 1;
                return true;
            }
            if (position > 1 && App.InvolvesCPlus)
            {
                if (program[position - 2] == ':' && program[position - 1] == ':')
                {
                    qualifierPosition = position - 2;
                    return true;
                }
                if (program[position - 2] == '-' && program[position - 1] == '>')
                {
                    qualifierPosition = position - 2;
                    return true;
                }
            }
        }

        qualifierPosition = -1;
        return false;
    }

    /// <summary>
    /// Get the token starting at the given position.
    /// </summary>
    /// <param name="program"></param>
    /// <param name="startingPosition"></param>
    /// <returns></returns>
    [DebuggerStepThrough]
    public static string ParseFrontToken(string program, int startingPosition = 0)
    {
        int firstPosition = -1;
        for (int i = startingPosition; i < program.Length; i++)
        {
            if (program[i] != ' ' && program[i] != '\t')
            {
                firstPosition = i;
                break;
            }
        }

        if (firstPosition == -1)
        {
            return "";
        }

        if (!IsTokenStart(program[firstPosition]))
        {
            return "";
        }

        for (int i = firstPosition + 1; i < program.Length; i++)
        {
            if (!IsLetter(program[i]) && !char.IsDigit(program[i]) && program[i] != '_')
            {
                return program.Substring(firstPosition, i - firstPosition);
            }
        }

        // Reaching the end means the token runs to the end of the text; at position 0 that is the
        // whole string.
        if (firstPosition == 0)
        {
            return program;
        }
        else
        {
            return program.Substring(firstPosition);
        }
    }

    [DebuggerStepThrough]
    public static string GetFrontType(string program, int startingPosition = 0)
    {
        int firstPosition = -1;
        for (int i = startingPosition; i < program.Length; i++)
        {
            if (program[i] != ' ' && program[i] != '\t')
            {
                firstPosition = i;
                break;
            }
        }

        if (firstPosition == -1)
        {
            return "";
        }

        if (!IsTokenStart(program[firstPosition]))
        {
            return "";
        }

        bool afterQualifier = false;
        for (int i = firstPosition + 1; i < program.Length; i++)
        {
            if (!IsLetter(program[i]) && !char.IsDigit(program[i]) && program[i] != '_')
            {
                // '@' is accepted only directly after a qualifier, as in "a.@b".
                if (afterQualifier && program[i] == '@')
                {
                    // continue below
                }
                else
                {
                    if (program[i] == '.')
                    {
                        afterQualifier = true;
                        continue;
                    }

                    // A two-character qualifier needs a following character, so a single ':' or
                    // '-' at the very end stops the scan at the line below instead.
                    if (App.InvolvesCPlus && i < program.Length - 1)
                    {
                        if (program[i] == ':' && program[i + 1] == ':')
                        {
                            afterQualifier = true;
                            i++;
                            continue;
                        }
                        if (program[i] == '-' && program[i + 1] == '>')
                        {
                            afterQualifier = true;
                            i++;
                            continue;
                        }

                        return program.Substring(firstPosition, i - firstPosition);
                    }

                    return program.Substring(firstPosition, i - firstPosition);
                }
            }

            // Any token character clears the flag, so a later '@' that does not follow a qualifier
            // ends the token.
            afterQualifier = false;
        }

        if (firstPosition == 0)
        {
            return program;
        }
        else
        {
            return program.Substring(firstPosition);
        }
    }

    [DebuggerStepThrough]
    internal static string StripNonTokenChars(string text)
    {
        string result = "";

        for (int i = 0; i < text.Length; i++)
        {
            if (IsLetter(text[i]) || char.IsDigit(text[i]) || text[i] == '_')
            {
                result += text[i];
            }
        }

        return result;
    }
}
