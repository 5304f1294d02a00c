/*
 * Keeps the trimmed C# statements the converter could not parse, per source file path and without
 * duplicates, and later inserts them into the output lines of the current file. Every member keys
 * on ConversionContext.Instance.CurrentFilePath, so that path must be set before storing or
 * reading, and the static table persists until clear is called.
 */
using System;
using System.Collections.Generic;

static class UnparsedCSharpStatements
{
    public static void clear()
    {
        unparsedCSharpStatementsTable.Clear();
    }

    public static void getTheInstanceFields(List<string> lines, ref int insertLocation, string currentIndent)
    {
        string parentPath = ConversionContext.Instance.CurrentFilePath;
        if (unparsedCSharpStatementsTable.ContainsKey(parentPath))
        {
            insertLocation = insertLocation + 1;
            lines.Insert(insertLocation, currentIndent + "//instance fields found by C# to Python Converter:");
            foreach (string s in unparsedCSharpStatementsTable[parentPath])
            {
                insertLocation = insertLocation + 1;
                lines.Insert(insertLocation, currentIndent + s);
            }
            insertLocation = insertLocation + 1;
            lines.Insert(insertLocation, "");
        }
    }

    public static bool isExistingUnparsedCSharpStatement(string statement)
    {
        string parentPath = ConversionContext.Instance.CurrentFilePath;
        if(unparsedCSharpStatementsTable.ContainsKey(parentPath) && unparsedCSharpStatementsTable[parentPath].Contains(statement.Trim()))
        {
            return true;
        }
        return false;
    }

    public static void storeUnparsedCSharpStatement(string statement)
    {
        string parentPath = ConversionContext.Instance.CurrentFilePath;
        if (!unparsedCSharpStatementsTable.ContainsKey(parentPath))
        {
            unparsedCSharpStatementsTable.Add(parentPath, new List<string>());
        }
        // Duplicates are detected on the trimmed text, so statements that differ only in outer
        // whitespace are stored once.
        if(!unparsedCSharpStatementsTable[parentPath].Contains(statement.Trim()))
        {
            unparsedCSharpStatementsTable[parentPath].Add(statement.Trim());
        }
    }

    public static bool unparsedCSharpStatementsExistForFile
    {
        get
        {
            return ConversionContext.Instance.CurrentFilePath.Length > 0 &&unparsedCSharpStatementsTable.ContainsKey(ConversionContext.Instance.CurrentFilePath);
        }
    }

    public static bool unparsedCSharpStatementsExistForUnknownFile
    {
        get
        {
            // Statements stored while the current path was empty are kept under the empty key,
            // which only this property reports.
            return unparsedCSharpStatementsTable.ContainsKey("");
        }
    }

    private static readonly Dictionary<string, List<string>> unparsedCSharpStatementsTable = new Dictionary<string, List<string>>();
}
