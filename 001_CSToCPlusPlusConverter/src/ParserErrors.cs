/*
 * Stores assembly-resolution errors and writes them to the console. Instances are created only
 * through AddErrorWithDedupe, which skips any error that matches one already in the list. Each
 * error holds a name or a version string, and the name is used for display and matching whenever
 * it is non-empty.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
namespace CSharpToCPlusPlus;

public sealed class ParserErrors
{
    private readonly string _assemblyName = "";
    private readonly string _assemblyVersion = "";
    private readonly bool _assemblyIsSystem;

    private ParserErrors(string assemblyName, string assemblyVersion, bool isSystem)
    {
        _assemblyName = assemblyName;
        _assemblyVersion = assemblyVersion;
        _assemblyIsSystem = isSystem;
    }

    /// <summary>
    /// Prints the name message when a name is present, otherwise the version message; with both
    /// empty it prints nothing.
    /// </summary>
    public void ShowAssemblyError()
    {
        if (_assemblyName.Length > 0)
        {
            Console.WriteLine("The " + _assemblyName + " assembly could not be resolved.");
            return;
        }

        if (_assemblyVersion.Length > 0)
        {
            Console.WriteLine("The " + _assemblyVersion + " project assembly could not be resolved.");
        }
    }

    public void GetData(out string assemblyName, out string assemblyVersion, out bool assemblyIsSystem)
    {
        assemblyName = _assemblyName;
        assemblyVersion = _assemblyVersion;
        assemblyIsSystem = _assemblyIsSystem;
    }

    /// <summary>
    /// Matching crosses fields: for example, an existing entry with name "Foo" blocks a new one
    /// whose name or version is "Foo". Entries whose name and version are both empty never match,
    /// so they never block an add.
    /// </summary>
    public static void AddErrorWithDedupe(List<ParserErrors> errorsToReport, string assemblyName, string assemblyVersion, bool assemblyIsSystem)
    {
        foreach (ParserErrors info in errorsToReport)
        {
            if (info._assemblyName.Length > 0)
            {
                if (info._assemblyName == assemblyName || info._assemblyName == assemblyVersion)
                {
                    return;
                }
            }
            else if (info._assemblyVersion.Length > 0)
            {
                if (info._assemblyVersion == assemblyVersion || info._assemblyVersion == assemblyName)
                {
                    return;
                }
            }
        }

        errorsToReport.Add(new ParserErrors(assemblyName, assemblyVersion, assemblyIsSystem));
    }
}
