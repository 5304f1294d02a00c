/*
 * Keeps a table of helper classes that converted output may need, each with a class name, an
 * output file name and fixed text. The converter switches entries on as it meets code that needs
 * them. After conversion, AddHelperClassesToConvertedText appends enabled entries to the converted
 * text and then disables them. PutHelperClassesInFiles writes enabled entries to separate files
 * and leaves them enabled. The string, string builder and file system texts depend on the string
 * type option, and the string builder text also depends on the smart pointer option.
 */
using System;
using System.Text;
using System.Collections.Generic;

public static class HelperClassRegistry
{
	/// <summary>
	/// One entry per HelperClassType. Initialize fixes the keys, and afterwards only the state of
	/// each entry changes.
	/// </summary>
	private static readonly Dictionary<HelperClassType, HelperClass> RegisteredHelperClasses;
	static HelperClassRegistry()
	{
		RegisteredHelperClasses = new Dictionary<HelperClassType, HelperClass>();
		Initialize();
	}
	/// <summary>
	/// Builds all ten entries from scratch, so every Enabled and Used flag goes back to false and
	/// names set by ChangeName are lost. Each entry's file name and the comment-out setting are
	/// captured at this point.
	/// </summary>
	public static void Initialize()
	{
		RegisteredHelperClasses.Clear();
		RegisteredHelperClasses.Add(HelperClassType.BankersRounding, new HelperClass(HelperClasses.BankersRoundingHelperClassName, HelperClasses.BankersRoundingHelperClassFileName, HelperClasses.BankersRoundingHelperClassText));
		RegisteredHelperClasses.Add(HelperClassType.VectorHelper, new HelperClass(HelperClasses.VectorHelperClassName, HelperClasses.VectorHelperClassFileName, HelperClasses.VectorHelperClassText));
		RegisteredHelperClasses.Add(HelperClassType.StringHelper, new HelperClass(HelperClasses.StringHelperClassName, HelperClasses.StringHelperClassFileName, ""));
		RegisteredHelperClasses.Add(HelperClassType.StringBuilderHelper, new HelperClass(HelperClasses.StringBuilderHelperClassName, HelperClasses.StringBuilderHelperClassFileName, ""));
		RegisteredHelperClasses.Add(HelperClassType.FileSystem, new HelperClass(HelperClasses.FileSystemHelperClassName, HelperClasses.FileSystemHelperClassFileName, ""));
		// An entry with an empty first argument is never recorded by HelperClass.Enable; the
		// MainFunction entry also has no file name.
		RegisteredHelperClasses.Add(HelperClassType.ExceptionHelper, new HelperClass("", HelperClasses.ExceptionHelperFileName, ""));
		RegisteredHelperClasses.Add(HelperClassType.MainFunction, new HelperClass("", "", ""));
		RegisteredHelperClasses.Add(HelperClassType.CloseableInterface, new HelperClass(HelperClasses.CloseableInterfaceClassName, HelperClasses.CloseableInterfaceFileName, HelperClasses.CloseableInterfaceClassText));
		RegisteredHelperClasses.Add(HelperClassType.NonStaticMainFunctionUtility, new HelperClass(NonStaticMainFunctionUtility.UtilityClassName, NonStaticMainFunctionUtility.UtilityClassFileName, ""));
		RegisteredHelperClasses.Add(HelperClassType.ThreadingUtility, new HelperClass(ThreadingUtility.ClassName, ThreadingUtility.UtilityClassFileName, ""));
	}
	/// <summary>
	/// Changes only the output file name. An unregistered type is ignored here, as in every other
	/// lookup in this class.
	/// </summary>
	internal static void ChangeName(HelperClassType t, string newName)
	{
        if (RegisteredHelperClasses.ContainsKey(t))
            RegisteredHelperClasses[t].ChangeName(newName);
	}
	/// <summary>
	/// Each call sets the flags again and, when tracking is on, records the name again.
	/// </summary>
	internal static void EnableHelperClass(HelperClassType type)
	{
        if (RegisteredHelperClasses.ContainsKey(type))
            RegisteredHelperClasses[type].Enable();
	}
	/// <summary>
	/// Enabled decides whether the class is emitted. Used is a separate flag that
	/// ClearConvertedText resets without touching Enabled.
	/// </summary>
	internal static bool IsHelperClassEnabled(HelperClassType type)
	{
		return RegisteredHelperClasses.ContainsKey(type) && RegisteredHelperClasses[type].Enabled;
	}
    internal static bool IsHelperClassUsed(HelperClassType type)
	{
		return RegisteredHelperClasses.ContainsKey(type) && RegisteredHelperClasses[type].Used;
	}
	/// <summary>
	/// Resets both flags on every entry, so nothing is emitted until entries are enabled again.
	/// </summary>
	internal static void RemoveAllHelperClassUsages()
	{
		foreach (HelperClassType type in RegisteredHelperClasses.Keys)
		{
			RegisteredHelperClasses[type].RemoveUsage();
		}
	}
	internal static void ClearConvertedText()
	{
		foreach (HelperClassType type in RegisteredHelperClasses.Keys)
		{
			RegisteredHelperClasses[type].Clear();
		}
	}
	/// <summary>
	/// Appends each enabled entry to convertedText as a comment header line followed by its text,
	/// in the dictionary's enumeration order. It then disables the entry, so a second call adds
	/// nothing for it.
	/// </summary>
	internal static void AddHelperClassesToConvertedText(ref string convertedText)
	{
		foreach (HelperClassType type in RegisteredHelperClasses.Keys)
		{
			if (RegisteredHelperClasses[type].Enabled)
			{
				string convertedClass;
                // The header wording differs only for the main function entry; every other entry
                // is labelled a helper class.
                if (type == HelperClassType.MainFunction)
                {
                    convertedClass = "\r\n\r\n" + JavaToCPPTranslator.JavaComment + " Main function added by " + App.ProductName + ":";
                }
                else
                {
				    convertedClass = "\r\n\r\n" + JavaToCPPTranslator.JavaComment + " Helper class added by " + App.ProductName + ":";
                }

				if (type == HelperClassType.ExceptionHelper)
                {
                    convertedClass += "\r\n\r\n" + ExceptionHelperFileText.FileText;
                }
                else if (type == HelperClassType.StringHelper)
				{
					// For this entry, and for the string builder and file system entries, a string
					// type outside the five options listed appends no class text, only the header.
					if (Options.ProgramOptions.StringType == StringType.StdWString)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.StringHelperClassTextForWideStringOption;
					}
					else if (Options.ProgramOptions.StringType == StringType.StdString)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.StringHelperClassTextForNarrowStringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU8String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.StringHelperClassTextForU8StringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU16String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.StringHelperClassTextForU16StringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU32String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.StringHelperClassTextForU32StringOption;
					}
				}
				else if (type == HelperClassType.StringBuilderHelper)
				{
					// Without smart pointers, the same smart pointer version is still emitted, but
					// commented out by OutputTextUtility.CommentOutText.
					if (Options.ProgramOptions.UseSmartPointers)
					{
						if (Options.ProgramOptions.StringType == StringType.StdWString)
						{
							convertedClass += "\r\n\r\n" + HelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion;
						}
						else if (Options.ProgramOptions.StringType == StringType.StdString)
						{
							convertedClass += "\r\n\r\n" + HelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion;
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU8String)
						{
							convertedClass += "\r\n\r\n" + HelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion;
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU16String)
						{
							convertedClass += "\r\n\r\n" + HelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion;
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU32String)
						{
							convertedClass += "\r\n\r\n" + HelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion;
						}
					}
					else
					{
						if (Options.ProgramOptions.StringType == StringType.StdWString)
						{
						    convertedClass += "\r\n\r\n" + OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion);
						}
						else if (Options.ProgramOptions.StringType == StringType.StdString)
						{
						    convertedClass += "\r\n\r\n" + OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion);
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU8String)
						{
						    convertedClass += "\r\n\r\n" + OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion);
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU16String)
						{
						    convertedClass += "\r\n\r\n" + OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion);
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU32String)
						{
						    convertedClass += "\r\n\r\n" + OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion);
						}
					}
				}
				else if (type == HelperClassType.FileSystem)
				{
					if (Options.ProgramOptions.StringType == StringType.StdWString)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.FileSystemHelperClassTextForWideStringOption;
					}
					else if (Options.ProgramOptions.StringType == StringType.StdString)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.FileSystemHelperClassTextForNarrowStringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU8String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.FileSystemHelperClassTextForU8StringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU16String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.FileSystemHelperClassTextForU16StringOption;
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU32String)
					{
						convertedClass += "\r\n\r\n" + HelperClasses.FileSystemHelperClassTextForU32StringOption;
					}
				}
				else if (type == HelperClassType.CloseableInterface)
				{
					convertedClass += "\r\n\r\n" + HelperClasses.CloseableInterfaceClassText;
				}
				else if (type == HelperClassType.MainFunction)
				{
					convertedClass += "\r\n\r\n" + OutputTextUtility.MainFunctionCommentText;
				}
                else if (type == HelperClassType.NonStaticMainFunctionUtility)
                {
                    convertedClass += "\r\n\r\n" + NonStaticMainFunctionUtility.UtilityClassText;
                }
				else if (type == HelperClassType.ThreadingUtility)
				{
					convertedClass += "\r\n\r\n" + ThreadingUtility.ClassText;
				}
				else
				{
					// Entries without their own branch, here BankersRounding and VectorHelper, use
					// the text stored at registration.
					convertedClass += "\r\n\r\n" + RegisteredHelperClasses[type].Text;
				}

				// When all helper classes are commented out, the header and body are commented
				// together, along with the entry's AdditionalHeaderFilesToBeSearched.
				if (ConversionSettings.CommentOutAllHelperClasses)
				{
					convertedClass = OutputTextUtility.CommentOutHelperClassText(convertedClass, RegisteredHelperClasses[type].AdditionalHeaderFilesToBeSearched);
				}

				convertedText += convertedClass;

				// RemoveUsage changes the entry's flags, not the dictionary, so the enumeration
				// over Keys continues.
				RegisteredHelperClasses[type].RemoveUsage();
			}
		}
	}
	/// <summary>
	/// Writes each enabled entry to its own file under outputFilePath. The text choices match
	/// AddHelperClassesToConvertedText, but there is no header line, and entries stay enabled
	/// afterwards.
	/// </summary>
	internal static void PutHelperClassesInFiles(string outputFilePath)
	{
        // Strips one kind of trailing separator, including repeats of it, so a folder path ending
        // in a backslash loses it before the platform separator and ConvertedFileName are joined
        // on.
        if (StringUtility.EndsWith(outputFilePath, '\\'))
        {
            outputFilePath = outputFilePath.TrimEnd('\\');
        }
        else if (StringUtility.EndsWith(outputFilePath, '/'))
        {
            outputFilePath = outputFilePath.TrimEnd('/');
        }

		foreach (HelperClassType type in RegisteredHelperClasses.Keys)
		{
			if (RegisteredHelperClasses[type].Enabled)
			{
				string pathName = outputFilePath + System.IO.Path.DirectorySeparatorChar + RegisteredHelperClasses[type].ConvertedFileName;

				string convertedClass;

				convertedClass = "";
				if (type == HelperClassType.ExceptionHelper)
				{
					convertedClass = ExceptionHelperFileText.FileText + "\r\n";
				}
				else if (type == HelperClassType.StringHelper)
				{
					if (Options.ProgramOptions.StringType == StringType.StdWString)
					{
						convertedClass = HelperClasses.StringHelperClassTextForWideStringOption + "\r\n";
					}
					else if (Options.ProgramOptions.StringType == StringType.StdString)
					{
						convertedClass = HelperClasses.StringHelperClassTextForNarrowStringOption + "\r\n";
					}
					else if (Options.ProgramOptions.StringType == StringType.StdU8String)
					{
						convertedClass = HelperClasses.StringHelperClassTextForU8StringOption + "\r\n";
					}
					else if (Options.ProgramOptions.StringType == StringType.StdU16String)
					{
						convertedClass = HelperClasses.StringHelperClassTextForU16StringOption + "\r\n";
					}
					else if (Options.ProgramOptions.StringType == StringType.StdU32String)
					{
						convertedClass = HelperClasses.StringHelperClassTextForU32StringOption + "\r\n";
					}
				}
				else if (type == HelperClassType.StringBuilderHelper)
				{
					if (Options.ProgramOptions.UseSmartPointers)
					{
						if (Options.ProgramOptions.StringType == StringType.StdWString)
						{
							convertedClass = HelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdString)
						{
							convertedClass = HelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU8String)
						{
							convertedClass = HelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU16String)
						{
							convertedClass = HelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU32String)
						{
							convertedClass = HelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion + "\r\n";
						}
					}
					else
					{
						if (Options.ProgramOptions.StringType == StringType.StdWString)
						{
							convertedClass = OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion) + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdString)
						{
							convertedClass = OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion) + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU8String)
						{
							convertedClass = OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion) + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU16String)
						{
							convertedClass = OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion) + "\r\n";
						}
						else if (Options.ProgramOptions.StringType == StringType.StdU32String)
						{
							convertedClass = OutputTextUtility.CommentOutText(HelperClasses.StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion) + "\r\n";
						}
					}
				}
				else if (type == HelperClassType.FileSystem)
				{
					if (Options.ProgramOptions.StringType == StringType.StdWString)
					{
						convertedClass = HelperClasses.FileSystemHelperClassTextForWideStringOption + "\r\n";
					}
					else if (Options.ProgramOptions.StringType == StringType.StdString)
					{
						convertedClass = HelperClasses.FileSystemHelperClassTextForNarrowStringOption + "\r\n";
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU8String)
					{
						convertedClass = HelperClasses.FileSystemHelperClassTextForU8StringOption + "\r\n";
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU16String)
					{
						convertedClass = HelperClasses.FileSystemHelperClassTextForU16StringOption + "\r\n";
					}
                    else if (Options.ProgramOptions.StringType == StringType.StdU32String)
					{
						convertedClass = HelperClasses.FileSystemHelperClassTextForU32StringOption + "\r\n";
					}
				}
				else if (type == HelperClassType.CloseableInterface)
				{
					convertedClass = HelperClasses.CloseableInterfaceClassText + "\r\n";
				}
				else if (type == HelperClassType.MainFunction)
				{
					convertedClass = OutputTextUtility.MainFunctionCommentText + "\r\n";
				}
                else if (type == HelperClassType.NonStaticMainFunctionUtility)
                {
                    convertedClass = NonStaticMainFunctionUtility.UtilityClassText + "\r\n";
                }
				else if (type == HelperClassType.ThreadingUtility)
				{
					convertedClass = ThreadingUtility.ClassText + "\r\n";
				}
				else
				{
					convertedClass = RegisteredHelperClasses[type].Text + "\r\n";
				}

				if (!ConversionSettings.CommentOutAllHelperClasses)
				{
					if (Options.ProgramOptions.CreateHeaderFiles)
					{
						convertedClass = "#pragma once\r\n\r\n" + convertedClass;
					}
					else
					{
						convertedClass = IncludeGuards.AddIncludeGuard(convertedClass, RegisteredHelperClasses[type].ConvertedFileName);
					}
				}

				if (ConversionSettings.CommentOutAllHelperClasses)
				{
					convertedClass = OutputTextUtility.CommentOutHelperClassText(convertedClass, RegisteredHelperClasses[type].AdditionalHeaderFilesToBeSearched);
				}

				// Ensures the written file ends with a CRLF, whichever branch built its text.
				if (!StringUtility.EndsWithText(convertedClass, "\r\n"))
				{
					convertedClass += "\r\n";
				}

				// FileIO.FileEncoding is passed as the UTF8Encoding constructor flag that decides
				// whether a byte order mark is written.
				FileIO.WriteFile(pathName, convertedClass, new UTF8Encoding(FileIO.FileEncoding));
			}
		}
	}
	/// <summary>
	/// Returns true as soon as any entry is Enabled; Used is not checked.
	/// </summary>
	internal static bool IsAnyHelperClassEnabled
	{
		get
		{
			foreach (HelperClassType type in RegisteredHelperClasses.Keys)
			{
				if (RegisteredHelperClasses[type].Enabled)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Holds one helper's names, text and flags; the registry changes it only through these
	/// methods.
	/// </summary>
	private sealed class HelperClass
	{
		/// <summary>
		/// Name passed to UsageTracking when the class is enabled; an empty value means it is never
		/// recorded.
		/// </summary>
		private readonly string CSharpFileName;

		/// <summary>
		/// Set only when helper classes are commented out at construction, via
		/// FileIO.GetFileNameWithNewExtension on the converted file name; otherwise it stays null.
		/// </summary>
		public readonly string AdditionalHeaderFilesToBeSearched;
		/// <summary>
		/// Used only by the registry's fallback branch. Entries whose text is chosen from options
		/// register it empty.
		/// </summary>
		public readonly string Text;

		public bool Used {get; private set;}
		public string ConvertedFileName {get; private set;}
		public bool Enabled {get; private set;}

        public HelperClass(string csharpFileName, string convertedFileName, string classText)
        {
			CSharpFileName = csharpFileName;
			ConvertedFileName = convertedFileName;
			Text = classText;

			// The setting is read once here, so a later change takes effect only after Initialize
			// runs again. In this mode, ".h" in the file name is replaced with the configured
			// header extension.
			if (ConversionSettings.CommentOutAllHelperClasses)
			{
				AdditionalHeaderFilesToBeSearched = FileIO.GetFileNameWithNewExtension(ConvertedFileName);
				ConvertedFileName = ConvertedFileName.Replace(".h", Options.ProgramOptions.HeaderExtension);
			}
		}

        /// <summary>
        /// Marks the class both for output and as used, and records its name when helper usage
        /// recording is switched on.
        /// </summary>
        public void Enable()
        {
            this.Enabled = true;
            this.Used = true;
            if (App.RecordHelperClassUsage && this.CSharpFileName.Length > 0)
                UsageTracking.AddHelperClassName(this.CSharpFileName);
        }

        public void RemoveUsage()
        {
            this.Enabled = false;
            this.Used = false;
        }

        /// <summary>
        /// Clears only Used, so an Enabled class will still be emitted.
        /// </summary>
        public void Clear()
        {
            this.Used = false;
        }

		/// <summary>
		/// Overrides ConvertedFileName, including a name already adjusted by the constructor.
		/// </summary>
		public void ChangeName(string newName)
		{
            this.ConvertedFileName = newName;
		}
	}
}
