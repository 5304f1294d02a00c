/*
 * Splits one block of converted source text into separate output files, one for each class,
 * interface or enum declaration found. A single pass over the lines keeps running state: the
 * package name, a header list with the package line and non-java imports, a separate list of
 * "import java." lines, and InitialOther. InitialOther gathers other lines and comments seen since
 * the last written declaration. At each declaration, that state and the declaration's lines are
 * written to a file named after the type. The name gets a numeric suffix if allOutputFilesCreated
 * already holds it. Text left after the last declaration is appended to the last file written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public static class OtherConversionsWriter
{
    /// <summary>
    /// With SlashPackage set, "a.b" becomes "a/b/" using the platform separator, trailing separator
    /// included; otherwise the dotted name is returned unchanged.
    /// </summary>
    public static string OutputPackageDirectory => Options.Output.SlashPackage ? App.HelperClassPackageName.Replace(".", Path.DirectorySeparatorChar.ToString()) + Path.DirectorySeparatorChar : App.HelperClassPackageName; // relative output directory for Java files

    /// <summary>
    /// abort is set only when a declaration's end line is not found. A cancel returns with abort
    /// false, and files already written stay in place.
    /// </summary>
    public static void SeparateAndWriteOtherConversions(string nextLine, string packageDirectory, string outputDirectory, List<string> allOutputFilesCreated, Encoding encoding, out Boolean abort)
    {
        abort = false;

        var InitialOther = new System.Text.StringBuilder();
        string olddocs = "";
        string code = "";
        int index = -1;
        var lines = new List<string>(StringUtilities.StringSplit(nextLine));
        bool classShown = false;
        bool wasImport = false;
        string packageName = "";
        bool firstImportLine = false;
        List<string> importImportLines = new List<string>();
        List<string> javaLines = new List<string>();
        string OutputFileName = "";
        // index starts at -1 and is incremented first, so a declaration branch can set index to
        // its last line and the next pass resumes after it.
        while (index < lines.Count - 1)
        {
            if (App.WasCancelClicked)
            {
                return;
            }

            index++;
            // Stripping the carriage return keeps it out of the keyword tests and the written
            // text.
            var line2 = lines[index].TrimEnd('\r');
            try
            {
                olddocs = "";
                // Lines of one character or less, comment-marker lines and '#' lines skip all
                // parsing and fall through into InitialOther.
                if (line2.Trim().Length > 1 && !StringUtilities.startsWithWord(line2, 0, CommentHelper.CommentMarker, true, true, true) && !StringUtilities.startsWithWord(line2, 0, '#', true))
                {
                    App.LastLine = line2;
                    // The end-of-line comment goes into olddocs so the tests below see only code;
                    // it is put back when the line lands in InitialOther.
                    CommentHelper.Remove_EOLComments(ref line2, out olddocs);
                    if (StringUtilities.startsWithWord(line2, 0, "package ", true, true, true))
                    {
                        // A package line starts a new header: earlier imports are dropped, and
                        // clearing classShown lets imports be accepted again.
                        classShown = false;
                        javaLines.Clear();
                        importImportLines.Clear();
                        firstImportLine = false;
                        javaLines.Add(line2);
                        wasImport = true;
                        packageName = line2.TrimStart().Substring("package ".Length).Trim().TrimEnd(';');
                        // Whitespace-only text gathered before the package or import lines is
                        // discarded so it is not copied into the next file.
                        if (InitialOther.Length > 0 && InitialOther.ToString().Trim().Length == 0)
                        {
                            InitialOther = new System.Text.StringBuilder();
                        }

                        continue;
                    }
                    else if (!classShown && (StringUtilities.startsWithWord(line2, 0, "import ", true, true, true)))
                    {
                        // wasImport is set only by a package line, so one blank line separates the
                        // package line from the first import after it.
                        if (wasImport && !firstImportLine)
                        {
                            javaLines.Add("");
                        }

                        // java imports are kept apart and written after the other header lines.
                        if (StringUtilities.startsWithWord(line2, 0, "import java.", true, true, true))
                        {
                            importImportLines.Add(line2);
                        }
                        else
                        {
                            javaLines.Add(line2);
                        }

                        firstImportLine = true;
                        if (InitialOther.Length > 0 && InitialOther.ToString().Trim().Length == 0)
                        {
                            InitialOther = new System.Text.StringBuilder();
                        }

                        continue;
                    }
                    else if (line2.Contains("class ") || line2.Contains("interface ") || line2.Contains("enum "))
                    {
                        string csClassName;
                        // Checks run class, then interface, then enum, so a line matching more
                        // than one is named by the first match.
                        if (IsClass(line2))
                        {
                            csClassName = GetClassName(line2);
                        }
                        else if (IsInterface(line2))
                        {
                            // interface
                            csClassName = GetInterfaceName(line2);
                        }
                        else if (IsEnum(line2))
                        {
                            // enum
                            csClassName = GetEnumName(line2);
                        }
                        else
                        {
                            csClassName = "";
                        }

                        // An empty name skips the split, and the line is kept in InitialOther.
                        if (csClassName.Length > 0)
                        {

                            // With Options.Conversion.SkipClasses set, a line ending in '{' is
                            // split out even when ScopeHelper.isDeclaration rejects it.
                            if (ScopeHelper.isDeclaration(line2, lines, index) || (Options.Conversion.SkipClasses && StringUtilities.endsWithWord(line2, -1, '{', true)))
                            {

                                int declarationEndLine = ScopeHelper.FindLastSquiggle(lines, index);
                                if (declarationEndLine == -1)
                                {
                                    // Stops the whole split, so no later text from this block is
                                    // written.
                                    abort = true;
                                    return;
                                }

                                // The file is built in this order: the package line and non-java
                                // imports, the java imports, a line break, the pending
                                // InitialOther text, then the declaration lines.
                                var declaration = new StringBuilder();
                                if (javaLines.Count > 0)
                                {
                                    for (int k = 0; k < javaLines.Count; k++)
                                    {
                                        if (declaration.Length == 0)
                                        {
                                            declaration.Append(javaLines[k]);
                                        }
                                        else
                                        {
                                            declaration.Append("\r\n" + javaLines[k]);
                                        }
                                    }
                                }

                                if (importImportLines.Count > 0)
                                {
                                    for (int k = 0; k < importImportLines.Count; k++)
                                    {
                                        if (declaration.Length == 0)
                                        {
                                            declaration.Append(importImportLines[k]);
                                        }
                                        else
                                        {
                                            declaration.Append("\r\n" + importImportLines[k]);
                                        }
                                    }
                                }

                                if (javaLines.Count > 0 || importImportLines.Count > 0)
                                {
                                    declaration.Append("\r\n");
                                }

                                // The header lists are not cleared here, so each later type in the
                                // same package gets the same header. classShown stops further
                                // imports from being added to it.
                                classShown = true;
                                if (InitialOther.Length > 0)
                                {
                                    if (declaration.Length == 0)
                                    {
                                        declaration.Append(InitialOther.ToString());
                                    }
                                    else
                                    {
                                        declaration.Append("\r\n" + InitialOther.ToString());
                                    }

                                    InitialOther = new System.Text.StringBuilder();
                                }

                                // Lines are copied from lines rather than line2, so their
                                // end-of-line comments stay in place.
                                for (int n = index; n <= declarationEndLine; n++)
                                {
                                    var decLine = lines[n].TrimEnd('\r');
                                    if (declaration.Length == 0)
                                    {
                                        declaration.Append(decLine);
                                    }
                                    else
                                    {
                                        declaration.Append("\r\n" + decLine);
                                    }
                                }

                                if (!StringHelper.endsWithWord(declaration.ToString(), "\r\n"))
                                {
                                    declaration.Append("\r\n");
                                }

                                string outputPackageDirectory;
                                // For package "a.b", class Foo and SlashPackage set, the path is
                                // outputDirectory, then "a", "b", then Foo; otherwise the file
                                // goes into packageDirectory.
                                if (packageName.Length > 0 && Options.Output.SlashPackage)
                                {
                                    outputPackageDirectory = "";
                                    var parts = packageName.Split('.');
                                    for (int n = 0; n < parts.Length; n++)
                                    {
                                        outputPackageDirectory += parts[n] + Path.DirectorySeparatorChar;
                                    }

                                    OutputFileName = outputDirectory + Path.DirectorySeparatorChar + outputPackageDirectory + csClassName;
                                }
                                else
                                {
                                    OutputFileName = packageDirectory + Path.DirectorySeparatorChar + csClassName;
                                }

                                var newNameFound = false;
                                int dup = 0;
                                // Tries the plain name, then appends 1, 2 and so on before the
                                // extension, so a second Foo in one run becomes "Foo1" plus
                                // App.OutputFileExtension.
                                while (!newNameFound)
                                {
                                    if (App.WasCancelClicked)
                                    {
                                        return;
                                    }

                                    string newOutputFileName;
                                    if (dup == 0)
                                    {
                                        newOutputFileName = OutputFileName + App.OutputFileExtension;
                                    }
                                    else
                                    {
                                        newOutputFileName = OutputFileName + dup.ToString() + App.OutputFileExtension;
                                    }

                                    if (allOutputFilesCreated.Contains(newOutputFileName))
                                    {
                                        dup++;
                                    }
                                    else
                                    {
                                        newNameFound = true;
                                        OutputFileName = newOutputFileName;
                                    }
                                }

                                // write the file
                                allOutputFilesCreated.Add(OutputFileName);
                                OutputFileWriter.CreateNewOutputFile(OutputFileName, declaration.ToString(), encoding);
                                // Jumping to the end line keeps the type's body out of
                                // InitialOther.
                                index = declarationEndLine;
                                continue;
                            }
                        }
                    }
                }

                // Every line not consumed above builds up InitialOther for the next file written.
                if (InitialOther.Length == 0)
                {
                    InitialOther.Append(line2);
                }
                else
                {
                    InitialOther.Append("\r\n" + line2);
                }

                if (olddocs.Length > 0)
                {
                    InitialOther.Append(" " + CommentHelper.CommentMarker + olddocs);
                    olddocs = "";
                }
            }
            catch
            {
                ErrorLogger.FormatConvertErrorMessage(InitialOther, CommentType.ToDo, "The following line could not be converted:");
                InitialOther.Append("\r\n" + App.LastLine);
            }
        }

        // Leftover text goes to the most recent file; if this call wrote no file, it is not
        // written anywhere.
        if (InitialOther.Length > 0 && OutputFileName.Length > 0)
        {
            OutputFileWriter.AppendToOutputFile(OutputFileName, "\r\n" + InitialOther.ToString() + "\r\n", encoding);
        }
    } // *** SeparateAndWriteOtherConversions ***

    private static bool IsClass(string line2)
    {
        var pos = StringUtilities.index(line2, "class ", 0, true);
        if (pos > -1)
        {
            // pos == 0 is tested first so charAt never reads before the start; a match right after
            // ':' is rejected.
            if (pos == 0 || StringUtilities.charAt(line2, pos - 1) != ':') // "where T : class"
            {
                return true;
            }
        }

        return false;
    } // *** IsClass ***

    private static bool IsInterface(string line2)
    {
        if (StringUtilities.index(line2, "interface ", 0, true) > -1)
        {
            return true;
        }

        return false;
    } // *** IsInterface ***

    private static bool IsEnum(string line2)
    {
        if (StringUtilities.index(line2, "enum ", 0, true) > -1)
        {
            return true;
        }

        return false;
    } // *** IsEnum ***

    private static string GetClassName(string line2)
    {
        if (StringUtilities.index(line2, "class ", 0, true) > -1)
        {
            // pos points just past "class ", so for "public class Foo {" the word is read from
            // "Foo".
            int pos = StringUtilities.index(line2, "class ", 0, true) + "class".Length + 1;
            return WordExtractor.GetWord(line2, pos);
        }
        else
        {
            return "";
        }
    } // *** GetClassName ***

    private static string GetInterfaceName(string line2)
    {
        if (StringUtilities.index(line2, "interface ", 0, true) > -1)
        {
            int pos = StringUtilities.index(line2, "interface ", 0, true) + "interface".Length + 1;
            return WordExtractor.GetWord(line2, pos);
        }
        else
        {
            return "";
        }
    } // *** GetInterfaceName ***

    private static string GetEnumName(string line2)
    {
        // With a colon, as in "enum Color : int", the name is taken from before it. Without one,
        // it is taken from the end of the line after a trailing '{' is removed.
        int pos = StringUtilities.IndexOf(line2, ':', 0);
        if (pos > -1)
        {
            return WordExtractor.GetWordBefore(line2, pos - 1);
        }
        else
        {
            return WordExtractor.GetWordBefore(line2.TrimEnd('{'), -1);
        }
    } // *** GetEnumName ***
} // *** OtherConversionsWriter ***
