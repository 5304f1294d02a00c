/*
 * Tracks which helper snippets a conversion needs and emits them, either appended to the converted
 * code or written as separate header files. A static dictionary keyed by helper type holds one
 * Headers record per helper, with its name, file name, default text and found/selected flags.
 * Conversion code calls MarkFound for each helper it uses. AppendHelperClasses or WriteHelperFiles
 * then picks the text for each found entry, choosing string, string-builder and file-system
 * variants from Options.Current. AppendHelperClasses resets each entry it emits, while
 * WriteHelperFiles leaves the flags set, so ResetAll or DeselectAll must clear them between runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
namespace CSharpToCPlusPlus;

/// <summary>
/// Helpers are emitted in the order the dictionary enumerates its entries, not in the order of
/// these members.
/// </summary>
public enum HelperClassType {BankersRounding, VectorHelper, StringHelper, FileSystem, ExceptionHelper, FloatingPointToIntegerHelper, EventSimulation, StringBuilderHelper, MainFunction, DisposableInterface, ExtraHelper };
public static class HelperClassHeaders
{
	/// <summary>
	/// Initialize adds one entry for every member of HelperClassType, so the ContainsKey checks
	/// below only matter if an entry is later missing.
	/// </summary>
	private static readonly Dictionary<HelperClassType, Headers> headers;

	static HelperClassHeaders()
	{
		// The dictionary must exist before Initialize runs, because Initialize starts by clearing
		// it.
		headers = new Dictionary<HelperClassType, Headers>();
		Initialize();
	}

	/// <summary>
	/// Rebuilds every entry from scratch, which discards found/selected flags and any file name set
	/// through SetFileName. Headers reads ConversionMode.IsCToCPlus and
	/// Options.Current.HeaderFileExtension when it is constructed, so this must be called again
	/// after either changes for file and header names to follow.
	/// </summary>
	public static void Initialize()
	{
		headers.Clear();
		headers.Add(HelperClassType.BankersRounding, new Headers(DotNetToCPlusHelperClasses.BankersRoundingHelperClassName, DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName, DotNetToCPlusHelperClasses.BankersRoundingHelperClassText));
		headers.Add(HelperClassType.VectorHelper, new Headers(DotNetToCPlusHelperClasses.VectorHelperClassName, DotNetToCPlusHelperClasses.VectorHelperClassFileName, DotNetToCPlusHelperClasses.VectorHelperClassText));
		headers.Add(HelperClassType.EventSimulation, new Headers(HelperClasses.EventSimulationClassName, HelperClasses.EventSimulationClassFileName, HelperClasses.EventSimulationClassText));
		// StringHelper, StringBuilderHelper and FileSystem store no text here, because their text
		// depends on the current string option and is chosen when the helper is emitted.
		headers.Add(HelperClassType.StringHelper, new Headers(DotNetToCPlusHelperClasses.StringHelperClassName, DotNetToCPlusHelperClasses.StringHelperClassFileName, ""));
		headers.Add(HelperClassType.StringBuilderHelper, new Headers(DotNetToCPlusHelperClasses.StringBuilderHelperClassName, DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName, ""));
		headers.Add(HelperClassType.FileSystem, new Headers(DotNetToCPlusHelperClasses.FileSystemHelperClassName, DotNetToCPlusHelperClasses.FileSystemHelperClassFileName, ""));
		// The empty name means MarkFound does not report this helper to the main form; its text
		// comes from ExceptionHelperClass.HeaderText when it is emitted.
		headers.Add(HelperClassType.ExceptionHelper, new Headers("", DotNetToCPlusHelperClasses.ExceptionHelperFileName, ""));
		headers.Add(HelperClassType.FloatingPointToIntegerHelper, new Headers(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName, DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName, DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassText));
		// All three values are empty: the emitted text is HelperClassText.MainFunctionText, and
		// the empty name keeps MarkFound from reporting it.
		headers.Add(HelperClassType.MainFunction, new Headers("", "", ""));
		headers.Add(HelperClassType.DisposableInterface, new Headers(DotNetToCPlusHelperClasses.DisposableInterfaceClassName, DotNetToCPlusHelperClasses.DisposableInterfaceFileName, DotNetToCPlusHelperClasses.DisposableInterfaceClassText));
		headers.Add(HelperClassType.ExtraHelper, new Headers(ExtraHelperClass.ClassName, ExtraHelperClass.FileName, ""));
	}

	/// <summary>
	/// Replaces the stored file name, including any extension the Headers constructor substituted;
	/// a key with no entry is ignored.
	/// </summary>
	internal static void SetFileName(HelperClassType helperClass, string fileName)
	{
		if (headers.ContainsKey(helperClass))
		{
			headers[helperClass].SetFileName(fileName);
		}
	}

	internal static void MarkFound(HelperClassType helperClass)
	{
		if (headers.ContainsKey(helperClass))
		{
			headers[helperClass].MarkFound();
		}
	}

	/// <summary>
	/// Returns false for a key with no entry, as well as for an entry that is not marked found.
	/// </summary>
	internal static bool IsFound(HelperClassType helperClass)
	{
		return (headers.ContainsKey(helperClass) && headers[helperClass].Found);
	}

	/// <summary>
	/// Selected is set together with Found but can be cleared alone by DeselectAll, so this can be
	/// false while IsFound is true.
	/// </summary>
	internal static bool IsSelected(HelperClassType helperClass)
	{
		return (headers.ContainsKey(helperClass) && headers[helperClass].Selected);
	}

	/// <summary>
	/// Reset changes only the Headers object, not the dictionary, so enumerating Keys while calling
	/// it does not invalidate the loop.
	/// </summary>
	public static void ResetAll()
	{
		foreach (HelperClassType key in headers.Keys)
		{
			headers[key].Reset();
		}
	}

	public static void DeselectAll()
	{
		foreach (HelperClassType key in headers.Keys)
		{
			headers[key].Deselect();
		}
	}

    /// <summary>
    /// For every found helper, appends a labelled block (a blank line, a slash comment, a blank
    /// line, then the helper text) to the end of code, and resets that entry so a second call does
    /// not append it again.
    /// </summary>
    public static void AppendHelperClasses(ref string code)
	{
		foreach (HelperClassType key in headers.Keys)
		{
			if (headers[key].Found)
			{
				string headersPortion;
				if (key == HelperClassType.MainFunction)
				{
					// The main function gets its own label, so it is not described as a helper
					// class in the output.
					headersPortion = "\r\n\r\n" + CommentStyle.HeaderSlashes + " Main function added by " + App.ProductName + ":";
				}
				else
				{
					headersPortion = "\r\n\r\n" + CommentStyle.HeaderSlashes + " Helper class added by " + App.ProductName + ":";
				}

				if (key == HelperClassType.ExceptionHelper)
				{
					// The stored Text for this entry is empty, so the text is taken from
					// ExceptionHelperClass instead.
					headersPortion += "\r\n\r\n" + ExceptionHelperClass.HeaderText;
				}
				else if (key == HelperClassType.StringHelper)
				{
					// If the string option matches none of the five cases, only the label comment
					// is appended for this helper.
					if (Options.Current.StringType == StringOption.StdWString)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForWideStringOption;
					}
					else if (Options.Current.StringType == StringOption.StdString)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForNarrowStringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU8String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU8StringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU16String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU16StringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU32String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringHelperClassTextForU32StringOption;
					}
				}
                else if (key == HelperClassType.StringBuilderHelper)
                {
                    // Only smart-pointer texts are stored; when smart pointers are off, the
                    // raw-pointer form is derived from the same text by
                    // HelperClassText.ToRawPointerVersion.
                    if (Options.Current.UseSmartPointers)
                    {
                        if (Options.Current.StringType == StringOption.StdWString)
                        {
                            headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion;
                        }
                        else if (Options.Current.StringType == StringOption.StdString)
                        {
                            headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion;
                        }
                        else if (Options.Current.StringType == StringOption.StdU8String)
                        {
                            headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion;
                        }
                        else if (Options.Current.StringType == StringOption.StdU16String)
                        {
                            headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion;
                        }
                        else if (Options.Current.StringType == StringOption.StdU32String)
                        {
                            headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion;
                        }
                    }
                    else
                    {
                        if (Options.Current.StringType == StringOption.StdWString)
                        {
                            headersPortion += "\r\n\r\n" + HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion);
                        }
                        else if (Options.Current.StringType == StringOption.StdString)
                        {
                            headersPortion += "\r\n\r\n" + HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion);
                        }
                        else if (Options.Current.StringType == StringOption.StdU8String)
                        {
                            headersPortion += "\r\n\r\n" + HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion);
                        }
                        else if (Options.Current.StringType == StringOption.StdU16String)
                        {
                            headersPortion += "\r\n\r\n" + HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion);
                        }
                        else if (Options.Current.StringType == StringOption.StdU32String)
                        {
                            headersPortion += "\r\n\r\n" + HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion);
                        }
                    }
                }
				else if (key == HelperClassType.FileSystem)
				{
					if (Options.Current.StringType == StringOption.StdWString)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForWideStringOption;
					}
					else if (Options.Current.StringType == StringOption.StdString)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForNarrowStringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU8String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU8StringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU16String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU16StringOption;
					}
					else if (Options.Current.StringType == StringOption.StdU32String)
					{
						headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU32StringOption;
					}
				}
				else if (key == HelperClassType.DisposableInterface)
				{
					headersPortion += "\r\n\r\n" + DotNetToCPlusHelperClasses.DisposableInterfaceClassText;
				}
				else if (key == HelperClassType.MainFunction)
				{
					headersPortion += "\r\n\r\n" + HelperClassText.MainFunctionText;
				}
				else if (key == HelperClassType.ExtraHelper)
				{
					headersPortion += "\r\n\r\n" + ExtraHelperClass.ClassText;
				}
				else
				{
					// The fallback uses the stored Text, which covers BankersRounding,
					// VectorHelper, EventSimulation and FloatingPointToIntegerHelper.
					headersPortion += "\r\n\r\n" + headers[key].Text;
				}

				// HeaderName is assigned only when the entry was built in C-to-C++ mode, so this
				// depends on Initialize having run under the same mode.
				if (ConversionMode.IsCToCPlus)
				{
					headersPortion = HelperClassText.ApplyHeaderName(headersPortion, headers[key].HeaderName);
				}

				code = code + headersPortion;
				// Clears both Found and Selected once the text is in the output, which is what
				// prevents duplicates on later calls.
				headers[key].Reset();
			}
		}
	}

	/// <summary>
	/// Writes one file per found helper into folder. Unlike AppendHelperClasses, it leaves every
	/// flag set, so the caller must reset the entries afterwards.
	/// </summary>
	public static void WriteHelperFiles(string folder)
	{
		// Removes trailing separators so that joining with DirectorySeparatorChar does not double
		// them. TrimEnd strips every trailing copy of the character, e.g. "out\\\\" becomes "out".
		// Only the kind found at the end is trimmed.
		if (TextUtilities.EndsWithChar(folder, '\\'))
		{
			folder = folder.TrimEnd('\\');
		}
		else if (TextUtilities.EndsWithChar(folder, '/'))
		{
			folder = folder.TrimEnd('/');
		}

		foreach (HelperClassType key in headers.Keys)
		{
			if (headers[key].Found)
			{
				// The file name comes from the entry, so a name set through SetFileName or an
				// extension substituted in C-to-C++ mode is used here.
				string filePath = folder + Path.DirectorySeparatorChar + headers[key].FileName;

				string contents = "";
				// Text selection mirrors AppendHelperClasses, without the label comment and with a
				// trailing CRLF added to each text.
				if (key == HelperClassType.ExceptionHelper)
				{
					contents = ExceptionHelperClass.HeaderText + "\r\n";
				}
				else if (key == HelperClassType.StringHelper)
				{
					if (Options.Current.StringType == StringOption.StdWString)
					{
						contents = DotNetToCPlusHelperClasses.StringHelperClassTextForWideStringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdString)
					{
						contents = DotNetToCPlusHelperClasses.StringHelperClassTextForNarrowStringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU8String)
					{
						contents = DotNetToCPlusHelperClasses.StringHelperClassTextForU8StringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU16String)
					{
						contents = DotNetToCPlusHelperClasses.StringHelperClassTextForU16StringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU32String)
					{
						contents = DotNetToCPlusHelperClasses.StringHelperClassTextForU32StringOption + "\r\n";
					}
				}
				else if (key == HelperClassType.StringBuilderHelper)
				{
                    if (Options.Current.UseSmartPointers)
                    {
                        if (Options.Current.StringType == StringOption.StdWString)
                        {
                            contents = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdString)
                        {
                            contents = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU8String)
                        {
                            contents = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU16String)
                        {
                            contents = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU32String)
                        {
                            contents = DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion + "\r\n";
                        }
                    }
                    else
                    {
                        if (Options.Current.StringType == StringOption.StdWString)
                        {
                            contents = HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion) + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdString)
                        {
                            contents = HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion) + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU8String)
                        {
                            contents = HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion) + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU16String)
                        {
                            contents = HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion) + "\r\n";
                        }
                        else if (Options.Current.StringType == StringOption.StdU32String)
                        {
                            contents = HelperClassText.ToRawPointerVersion(DotNetToCPlusHelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion) + "\r\n";
                        }
                    }
				}
				else if (key == HelperClassType.FileSystem)
				{
					if (Options.Current.StringType == StringOption.StdWString)
					{
						contents = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForWideStringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdString)
					{
						contents = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForNarrowStringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU8String)
					{
						contents = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU8StringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU16String)
					{
						contents = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU16StringOption + "\r\n";
					}
					else if (Options.Current.StringType == StringOption.StdU32String)
					{
						contents = DotNetToCPlusHelperClasses.FileSystemHelperClassTextForU32StringOption + "\r\n";
					}
				}
				else if (key == HelperClassType.DisposableInterface)
				{
					contents = DotNetToCPlusHelperClasses.DisposableInterfaceClassText + "\r\n";
				}
				else if (key == HelperClassType.MainFunction)
				{
					contents = HelperClassText.MainFunctionText + "\r\n";
				}
				else if (key == HelperClassType.ExtraHelper)
				{
					contents = ExtraHelperClass.ClassText + "\r\n";
				}
				else
				{
					contents = headers[key].Text + "\r\n";
				}

				if (!ConversionMode.IsCToCPlus)
				{
					if (Options.Current.UsePragmaOnce)
					{
						contents = "#pragma once\r\n\r\n" + contents;
					}
					else
					{
						contents = IncludeGuardHelper.AddIncludeGuard(contents, headers[key].FileName);
					}
				}

				if (ConversionMode.IsCToCPlus)
				{
					// In C-to-C++ mode the header name from the entry is applied instead of a
					// guard.
					contents = HelperClassText.ApplyHeaderName(contents, headers[key].HeaderName);
				}

				// Makes sure the file ends in CRLF even if the guard or header-name step changed
				// its ending, without adding a second one when it is already present.
				if (!TextUtilities.EndsWithString(contents, "\r\n"))
				{
					contents += "\r\n";
				}

				// A BOM is written only when FileHelper.WriteUtf8Bom is true, since that flag is
				// passed to the UTF8Encoding constructor.
				FileHelper.WriteAllText(filePath, contents, new UTF8Encoding(FileHelper.WriteUtf8Bom));
			}
		}
	}

	/// <summary>
	/// Returns true at the first found entry and false when none are found, including when the
	/// dictionary is empty.
	/// </summary>
	public static bool AnyFound
	{
		get
		{
			foreach (HelperClassType key in headers.Keys)
			{
				if (headers[key].Found)
				{
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Holds the state of one helper: the name reported to the main form, the output file name,
	/// optional default text and the found/selected flags.
	/// </summary>
	private sealed class Headers
	{
		/// <summary>
		/// Used only by MarkFound; an empty value suppresses the main-form notification.
		/// </summary>
		private readonly string namespaceName;
		/// <summary>
		/// Assigned only in C-to-C++ mode and left null otherwise.
		/// </summary>
		public readonly string HeaderName;
		public readonly string Text;

		public Headers(string namespaceName, string helperClassFileName, string helperClassText)
		{
			this.namespaceName = namespaceName;
			FileName = helperClassFileName;
			Text = helperClassText;

			if (ConversionMode.IsCToCPlus)
			{
				// The header name is taken from the file name before its extension is replaced
				// below.
				HeaderName = FileHelper.GetHeaderName(FileName);
				// Replace changes every ".h" in the name; for example, with HeaderFileExtension
				// ".hpp", "Helper.h" becomes "Helper.hpp".
				FileName = FileName.Replace(".h", Options.Current.HeaderFileExtension);
			}
		}

		public bool Selected
		{
			get;
			private set;
        }

        public string FileName
        {
            get;
            private set;
        }

        public bool Found
        {
            get;
            private set;
        }

        /// <summary>
        /// Found controls whether the helper is emitted, and Selected is set with it. In
        /// interactive mode each call notifies the main form again, even if the entry was already
        /// found.
        /// </summary>
        public void MarkFound()
		{
			Found = true;
			Selected = true;
			if (App.IsInteractive && namespaceName.Length > 0)
			{
				MainForm.NoteHelperClass(namespaceName);
			}
		}

		public void Reset()
		{
			Found = false;
			Selected = false;
		}

		/// <summary>
		/// Keeps Found, so a deselected helper is still emitted by AppendHelperClasses and
		/// WriteHelperFiles.
		/// </summary>
		public void Deselect()
		{
			Selected = false;
		}

		/// <summary>
		/// Overrides the name without reapplying the header-extension substitution or recomputing
		/// HeaderName.
		/// </summary>
		public void SetFileName(string helperClassFileName)
		{
			FileName = helperClassFileName;
		}
	}
}
