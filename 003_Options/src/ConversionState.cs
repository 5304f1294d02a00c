/// <summary>
/// Holds static state for one conversion run: a set of upper-cased names, member names monitored
/// per file, search directories, recorded items and marked items, plus helpers that classify header
/// names and locate files on disk. Clear empties the names, monitored members, recorded and marked
/// items, but search directories stay registered across Clear calls. Name and member lookups ignore
/// case because both adding and checking upper-case the text, while recorded and marked items
/// compare exactly. Files are found either by a recursive search of the registered directories
/// (FindFile) or by joining a given directory, then its ancestors, with a relative path
/// (TryFindFile through FindBasePath). None of the collections are locked, so callers on different
/// threads share them directly.
/// </summary>
public static class ConversionState
{
    /// <summary>
    /// Public marker strings, exposed as constants; nothing in this class reads them.
    /// </summary>
    public const string ProcessOnlyStart = "Dorbevo Process Only Start";
    public const string ProcessOnlyEnd = "Dorbevo Process Only End";
    public const string ProcessOnlySuspendStart = "Dorbevo Process Only Suspend Start";
    public const string ProcessOnlySuspendEnd = "Dorbevo Process Only Suspend End";

    public const string HeaderFileEnd = "Dorbevo Header File End";

    /// <summary>
    /// Stores names already upper-cased, so "Foo" and "FOO" count as one entry and HasName matches
    /// either.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet < string > UpperCaseNames = new System.Collections.Generic.HashSet < string >();

    /// <summary>
    /// Keyed by the file name exactly as given (case-sensitive), while the member names inside each
    /// set are upper-cased.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary < string, System.Collections.Generic.HashSet<string>> MonitoredMembers = new System.Collections.Generic.Dictionary < string, System.Collections.Generic.HashSet<string>>();

    /// <summary>
    /// Clear does not empty this set. HashSet enumeration order is not defined, so when several
    /// directories hold a match FindFile may pick any of them.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet < string > SearchDirectories = new System.Collections.Generic.HashSet < string >();
    /// <summary>
    /// A List rather than a set, so duplicates are kept and IsRecordedItem scans linearly.
    /// </summary>
    private static readonly System.Collections.Generic.List < string > RecordedItems = new System.Collections.Generic.List < string >();
    private static readonly System.Collections.Generic.HashSet < string > MarkedItems = new System.Collections.Generic.HashSet < string >();

    /// <summary>
    /// SearchDirectories is deliberately left out, so registered directories outlive a reset.
    /// </summary>
    public static void Clear()
    {
        UpperCaseNames.Clear();
        MonitoredMembers.Clear();

        RecordedItems.Clear();
        MarkedItems.Clear();
    }

    /// <summary>
    /// Lower-case header names without extensions; entries ending in '*' act as prefixes in
    /// IsStandardHeader, the rest must match exactly.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> StandardHeaders = new System.Collections.Generic.List<string> { "afx*", "algorithm", "alloc", "allocators", "any", "array", "assert", "atl*", "atomic", "barrier", "bios", "bit", "bitset", "cassert", "ccomplex", "cctype", "cerrno", "cfenv", "cfloat", "charconv", "chrono", "cinttypes", "ciso646", "climits", "clocale", "cmath", "codecvt", "compare", "complex", "concepts", "condition_variable", "conio", "contract", "coroutine", "csetjmp", "csignal", "cstdalign", "cstdarg", "cstdbool", "cstddef", "cstdint", "cstdio", "cstdlib", "cstring", "ctgmath", "ctime", "ctype", "cuchar", "cwchar", "cwctype", "deque", "dir", "dos", "errno", "exception", "execution", "fenv", "filesystem", "float", "format", "forward_list", "fstream", "functional", "future", "hash_map", "hash_set", "initializer_list", "inttypes", "io", "iomanip", "ios", "iosfwd", "iostream", "iso646", "istream", "iterator", "latch", "limits", "list", "locale", "make_shared", "malloc", "map", "math", "mem", "memory", "memory_resource", "mutex", "new", "numbers", "numeric", "optional", "ostream", "queue", "random", "ranges", "ratio", "regex", "resource", "scoped_allocator", "semaphore", "set", "setjmp", "shared_mutex", "shared_ptr", "signal", "source_location", "span", "sstream", "stack", "stdalign", "stdarg", "stdbool", "stddef", "stdexcept", "stdint", "stdio", "stdlib", "stop_token", "streambuf", "string", "string_view", "strstream", "syncstream", "system_error", "tchar", "tgmath", "thread", "time", "tuple", "type_traits", "typeindex", "typeinfo", "uchar", "unordered_map", "unordered_set", "utility", "valarray", "variant", "vector", "version", "wchar", "wctype", "windows" };

    public static bool IsStandardHeader(string fileName)
    {
        //Return true if the given file name is a standard C++ header file.
        if (StandardHeaders.Contains(fileName)) {
            return true;
        }
        //We could not find a match, but we may find a wildcard match.
        foreach (string header in StandardHeaders) {
            // Only entries for which _g3047 holds with '*' are treated as wildcards.
            if (_g3044._g3047(header, '*')) {
                // Drops the trailing character, e.g. "atl*" becomes "atl", which _g3048 then
                // checks against the file name.
                string prefix = header.Substring(0, header.Length - 1);
                if (_g3044._g3048(fileName, prefix)) {
                    return true;
                }
            }

        }
        return false;
    }

    public static System.Collections.Generic.IReadOnlyList < string > StandardHeaderList
    {
        get
        {
            return StandardHeaders;
        }
    }

    /// <summary>
    /// Example: after AddMonitoredMember("a.h", "Foo"), IsMonitoredMember("a.h", "FOO") is true but
    /// IsMonitoredMember("A.h", "Foo") is false.
    /// </summary>
    public static void AddMonitoredMember(string fileName, string memberName)
    {
        //Add the file and member information to those we need to continue monitoring.
        if (!MonitoredMembers.ContainsKey(fileName)) {
            MonitoredMembers.Add(fileName, new System.Collections.Generic.HashSet < string >());
        }
        MonitoredMembers[fileName].Add(memberName.ToUpper());
    }

    public static bool IsMonitoredMember(string fileName, string memberName)
    {
        //Return true if the given file name and member information is one we need to continue monitoring.
        if (MonitoredMembers.ContainsKey(fileName)) {
            if (MonitoredMembers[fileName].Contains(memberName.ToUpper())) {
                return true;
            }
        }

        return false;
    }

    public static void AddMarkedItem(string item)
    {
        MarkedItems.Add(item);
    }

    public static bool IsMarkedItem(string item)
    {
        return MarkedItems.Contains(item);
    }

    public static void AddSearchDirectory(string directory)
    {
        SearchDirectories.Add(directory);
    }

    /// <summary>
    /// Returns the first hit from the first directory that yields any, or "" when none do. Trailing
    /// backslashes and then forward slashes are trimmed before the recursive search. A registered
    /// directory that does not exist makes Directory.GetFiles throw.
    /// </summary>
    public static string FindFile(string fileName)
    {
        string result = "";
        foreach (string directory in SearchDirectories) {
            string[] files = System.IO.Directory.GetFiles(directory.TrimEnd(new char[] { '\\' }).TrimEnd(new char[] { '/' }), fileName, System.IO.SearchOption.AllDirectories);
            if (files != null && files.Length > 0) {
                result = files[0];
                break;
            }
        }
        return result;
    }

    public static void AddName(string name)
    {
        if (!UpperCaseNames.Contains(name.ToUpper())) {
            UpperCaseNames.Add(name.ToUpper());
        }
    }

    public static bool HasName(string name)
    {
        return UpperCaseNames.Contains(name.ToUpper());
    }

    /// <summary>
    /// Duplicates are appended, not skipped.
    /// </summary>
    public static void AddRecordedItem(string item)
    {
        RecordedItems.Add(item);
    }

    public static bool IsRecordedItem(string item)
    {
        return RecordedItems.Contains(item);
    }

    /// <summary>
    /// Tests the name against six header suffixes (.h, .hpp, .inc, .hh, .hxx, .h++) through the
    /// same helper call with identical extra arguments; the first that holds returns true.
    /// </summary>
    public static bool IsHeaderExtension(string fileName)
    {
        //Return true if the given extension is for a header file.
        if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".h", false, false, false) || Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".hpp", false, false, false) || Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".inc", false, false, false) || Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".hh", false, false, false) || Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".hxx", false, false, false) || Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(fileName, -1, ".h++", false, false, false))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits at the last dot and reduces the part before it to its rightmost qualified identifier.
    /// Example: "src/foo.bar.h" gives root "foo.bar" (the '/' stops the backward scan) and
    /// extension ".h". With no dot, the whole name goes through the same reduction and extension is
    /// "".
    /// </summary>
    public static void SplitFileName(string fileName, out string root, out string extension)
    {
        //Split the endpoint into its root and extension.
        int dotIndex = fileName.LastIndexOf('.');
        if (dotIndex > -1)
        {
            root = IdentifierUtility.GetRightQualifiedIdentifier(fileName.Substring(0, dotIndex));
            extension = fileName.Substring(dotIndex);
        }
        else
        {
            root = IdentifierUtility.GetRightQualifiedIdentifier(fileName);
            extension = "";
        }
    }

    /// <summary>
    /// An empty directory returns false at once, with fullPath set to "". Otherwise fileName is
    /// joined to the trimmed directory first. Only if that fails and searchBasePaths is set does
    /// the ancestor search run, joining relativeFileName, not fileName, to the path FindBasePath
    /// returns.
    /// </summary>
    public static bool TryFindFile(string directory, string fileName, bool searchBasePaths, string relativePath, string relativeFileName, out string fullPath)
    {
        //Return true if the file name exists as it is, or being connected with a project directory.
        if (directory.Length > 0)
        {
            string trimmed = directory.TrimEnd(new char[] { '/', '\\' });
            string candidate = trimmed + System.IO.Path.DirectorySeparatorChar + fileName;
            if (System.IO.File.Exists(candidate))
            {
                fullPath = candidate;
                return true;
            }
            else if (searchBasePaths)
            {
                string basePath = FindBasePath(directory, relativePath);
                if (basePath.Length > 0)
                {
                    candidate = basePath + System.IO.Path.DirectorySeparatorChar + relativeFileName;
                    if (System.IO.File.Exists(candidate))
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
    /// The name is lower-cased to match the lower-case StandardHeaders entries. A standard header
    /// counts as excluded unless _g3454 holds, and _g3458 excludes any name on its own.
    /// </summary>
    public static bool IsExcludedHeader(string headerName)
    {
        //Return true if the header is one that we typically want to ignore because it is not part of the app.

        string lowerName = headerName.ToLower();

        if (IsStandardHeader(lowerName) && !TorbeLio._g3454(lowerName))
        {
            return true;
        }

        if (TorbeLio._g3458(lowerName))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plain case-sensitive substring tests, so these folder names anywhere in the path qualify.
    /// </summary>
    public static bool IsSystemDirectory(string directory)
    {
        //Return true if the directory is one that we typically want to ignore because it is not part of the app.
        if (directory.Contains("Microsoft SDKs") || directory.Contains("Microsoft Visual Studio") || directory.Contains("Microsoft SQL Server"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Both paths switch to the platform separator and one pass collapses doubled separators;
    /// "a///b" becomes "a//b". Returns basePath unchanged when _g3050 holds. Otherwise it returns
    /// an ancestor joined with relativePath, or "".
    /// </summary>
    private static string FindBasePath(string basePath, string relativePath)
    {
        //This tries to find a base path that contains the desired path.

        basePath = basePath.Replace('/', System.IO.Path.DirectorySeparatorChar).Replace('\\', System.IO.Path.DirectorySeparatorChar);
        relativePath = relativePath.Replace('/', System.IO.Path.DirectorySeparatorChar).Replace('\\', System.IO.Path.DirectorySeparatorChar);


        basePath = basePath.Replace(System.IO.Path.DirectorySeparatorChar + "" + System.IO.Path.DirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar.ToString());
        relativePath = relativePath.Replace(System.IO.Path.DirectorySeparatorChar + "" + System.IO.Path.DirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar.ToString());

        //If the given path already exists as it is, return it.
        if (_g3044._g3050(basePath, relativePath))
        {
            return basePath;
        }

        //If the path does not exist as it is, then we check the base directories.
        string candidate = basePath;
        int separatorIndex = candidate.Length - 1;

        //Loop through each ending directory separator, and see if the path being searched for is in each base path.
        do
        {
            // Example: basePath "C:\p\src\sub" and relativePath "inc" test "C:\p\src\sub\inc",
            // "C:\p\src\inc", "C:\p\inc" and "C:\inc", then stop once no separator remains.
            if (System.IO.Directory.Exists(candidate + System.IO.Path.DirectorySeparatorChar + relativePath))
            {
                //We found a base path that contains the desired path.
                return candidate + System.IO.Path.DirectorySeparatorChar + relativePath;
            }
            else
            {
                // Each step searches from one before the previous cut, which is the last character
                // of the shortened candidate, so the next separator to the left is found.
                separatorIndex = candidate.LastIndexOf(System.IO.Path.DirectorySeparatorChar, separatorIndex - 1);
                if (separatorIndex > -1)
                {
                    candidate = candidate.Substring(0, separatorIndex);
                }
            }

        }
        while (separatorIndex > -1);
        return "";
    }

    /// <summary>
    /// Splits at whichever separator sits further right, comparing _g3055's result for a backslash
    /// with the last '/'. Example: "inc/foo.h" gives root "inc" and returns "foo.h". With no
    /// separator, or one at the very end, root is "" and the whole path comes back untrimmed.
    /// </summary>
    public static string SplitPath(string path, out string root)
    {
        //Split the path into its root and endpoint.

        int splitIndex;
        int backslashIndex = _g3044._g3055(path, "\\");
        int slashIndex = path.LastIndexOf('/');
        if (backslashIndex > slashIndex)
        {
            splitIndex = backslashIndex;
        }
        else if (slashIndex > backslashIndex)
        {
            splitIndex = slashIndex;
        }
        else
        {
            splitIndex = -1;
        }

        if (splitIndex > -1 && splitIndex < path.Length - 1)
        {
            root = path.Substring(0, splitIndex);
            return path.Substring(splitIndex + 1).Trim();
        }
        else
        {
            root = "";
            return path;
        }
    }
}
