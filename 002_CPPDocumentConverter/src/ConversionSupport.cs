/*
 * Drives a C++ conversion from the UI. convert checks the editor text: it rejects empty, ASP.NET
 * and C++/CLI input and answers the bundled sample texts with info text, then builds
 * ConversionOptions and hands them to Convert. Convert normalizes newlines, splits and validates
 * the lines, runs convertLocalSource and passes its output to options.Message, then runs
 * convertTask either inline or on a task while pumping Windows messages. UserInterface.converting
 * is the shared guard: Convert sets it while it works, and convert and convertSampleIfRequired
 * return at once while it is set. save writes the results and keeps earlier files as numbered
 * backups.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

internal static class ConversionSupport
{
	/// <summary>
	/// Holds the options of the latest Convert call; being static, it is shared by every call.
	/// </summary>
	private static ConversionOptions converter;

	static public void Convert(ConversionOptions options)
	{
		// Set before any work so that a conversion requested meanwhile through convert or
		// convertSampleIfRequired returns early.
		UserInterface.converting = true;
		string s = options.source;
		StringHelper.normalizeNewLines(ref s);
		List<string> slLines = new List<string>(StringFunctions.splitLines(s));
		ConversionValidation.fastValidate(slLines);

		int issuesError;
		// Uses the options' symbol-table flag and pass count; the output reaches options.Message
		// only when no stop was requested.
		s = CPPToCSConverter.convertLocalSource(slLines, out issuesError, options.blnPerformSymbolTableValidation, options.numberPasses, null);
		// When a stop is requested, the method returns before the finally block is set up, so
		// UserInterface.converting is cleared here before returning.
		if (App.stopWork)
		{
			UserInterface.converting = false;
			return;
		}

		options.Message(s);

		try
		{
			converter = options;
			if (UserInterface.synchronous)
			{
				converter.convertTask();
			}
			else
			{
				Task thread = new Task(converter.convertTask);
				thread.Start();
				// DoEvents keeps the form responsive while the task runs, and the 10 ms sleep
				// stops the loop from spinning a core.
				while (!thread.IsCompleted)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				// Rethrows any exception from convertTask on this thread; the finally block still
				// clears the flag.
				thread.GetAwaiter().GetResult();
			}
		}
		finally
		{
			UserInterface.converting = false;
		}
	}

	/** Method to save the converted source code. */
	public static void save(string filename, string converted)
	{
		// Whitespace-only output counts as nothing to save.
		if (converted.Trim().Length == 0)
		{
			ExceptionFactory.displayMessageBox("There are no conversion results to save at this time");
			return;
		}

		// An empty name opens a save dialog filtered by the target extension; cancelling it
		// returns an empty name and aborts.
		if (filename.Length == 0)
		{
			string extension = App.targetConversionExt;
			filename = UserInterface.selectFile("Save " + App.targetConversionType + " Results", App.targetConversionType + " Code Files (*" + extension + ")|*" + extension + "|All Files (*.*)|*.*", extension, Settings.lastFilePath, "", UserInterface.main);
			if (filename.Length == 0) return;
		}

		// For example, if out.cs, out.cs.bak and out.cs.bak1 exist, out.cs is moved to
		// out.cs.bak2, the first free number from 1.
		if (File.Exists(filename))
		{
			// rename existing file versions
			if (!File.Exists(filename + ".bak"))
			{
				File.Move(filename, filename + ".bak");
			}
			else
			{
				int i = 1;
				while (File.Exists(filename + ".bak" + i))
				{
					i++;
				}
				File.Move(filename, filename + ".bak" + i);
			}
		}
		Settings.lastFilePath = Path.GetDirectoryName(filename);
		// The output is trimmed and each \n is written as \r\n.
		FileHelper.writeAllText(filename, converted.Trim().Replace('\n'.ToString(), "\r\n"), new System.Text.UTF8Encoding(FileHelper.emitBOM));

		// In synchronous mode a save ends the run: it prints Constants.valueReturned and exits the
		// application.
		if (UserInterface.synchronous)
		{
			System.Console.WriteLine(Constants.valueReturned);
			Application.Exit();
			return;
		}

	}

	/** Method called when selecting a sample file. */
	public static void convertSampleIfRequired(bool blnOpenCopy, Sample sample)
	{
		if (UserInterface.converting)
		{
			return;
		}

		string sampleSource, sampleTarget;
		Samples.GetSourceAndTarget(sample, out sampleSource, out sampleTarget);

		UI.wait();
		App.enableQuickSetup(true);
		try
		{
			// Samples are converted with the flag set and an empty sample name and type; the
			// result is shown only when blnOpenCopy is set.
			ConversionOptions p = new ConversionOptions(sampleSource, true, "", "");
			Convert(p);

			string result = p.result;
			if (blnOpenCopy)
			{
				UserInterface.main.ansiCpp = sampleSource;
				UserInterface.main.showConversion(result);
			}
		}
		finally
		{
			// Quick setup is turned off again even if Convert throws.
			App.enableQuickSetup(false);
		}
	}

	/** Convert the app code.
	 * @param blnShowNoCodeDialog indicates if an empty code message dialog should be shown when no
	 *        code has been entered. */
	public static void convert(string sampleName, string sampleType, bool blnShowNoCodeDialog)
	{
		if (UserInterface.converting) return;

		if (UserInterface.main.ansiCpp.Trim().Length == 0)
		{
			if (blnShowNoCodeDialog)
			{
				ExceptionFactory.displayMessageBox("Enter some " + App.sourceBaseLanguageTypeFriendly + " code to convert.");
				UserInterface.main.selectAll();
			}
			return;
		}

		//Special behaviors based upon option selection
		if (App.BeautifierPluginKind || App.CSharpPluginKind)
		{
			// A cheap check on the whole text comes first; the loop then strips comments from each
			// line, so a directive that appears only in a comment does not block conversion.
			if (Strings.IndexOf(UserInterface.main.ansiCpp, "page language") > -1 || Strings.IndexOf(UserInterface.main.ansiCpp, "script language") > -1)
			{
				Comments.initialize();
				List<string> wrapper = new List<string>(StringFunctions.splitLines(UserInterface.main.ansiCpp));

				for (int i = 0; i < wrapper.Count; i++)
				{
					string line = wrapper[i].Trim();
					if (line.Length != 0 && !Strings.Contains(line, Comments.marker))
					{
						string comments;
						Comments.removeComments(ref line, out comments);
						if (StringFunctions.IndexOf(line, "page language", 0, false) > -1 || StringFunctions.IndexOf(line, "script language", 0, false) > -1)
						{
							if (blnShowNoCodeDialog)
							{
								ExceptionFactory.displayMessageBox("ASP.NET script is not converted by " + App.ProductName + ".");
							}
							return;
						}
					}
				}
			}
		}

		App.enableQuickSetup(true);
		// Controls stay disabled for the conversion and are re-enabled in the finally block.
		if (!UserInterface.synchronous)
		{
			UserInterface.main.controlsEnabled = false;
		}
		try
		{
			UI.wait();

			if (App.blnInfoOnly)
			{
				UserInterface.main.showConversion(SampleCodes.infoText());
				return;
			}

			// Text equal to a bundled Java sample switches source and target to Java and shows
			// info text instead of converting.
			if (UserInterface.main.ansiCpp == SampleCodes.javaCodebase() || UserInterface.main.ansiCpp == SampleCodes.javaSamples())
			{
				App.SetSourceAndTargetToJava();
				UserInterface.main.resetSourceInclusive();
				UserInterface.main.showConversion(SampleCodes.infoText());
				return;
			}
			if (UserInterface.main.ansiCpp == SampleCodes.cPlusPlusCodebase() || UserInterface.main.ansiCpp == SampleCodes.cPlusPlusSamples())
			{
				UserInterface.main.showConversion(SampleCodes.infoText());
				return;
			}

			string cliLine;
			// The message quotes the line that marks the code as C++/CLI, and the output is
			// cleared.
			if (ConversionValidation.CheckCPPCLIIssue(UserInterface.main.ansiCpp, out cliLine))
			{
				ExceptionFactory.displayMessageBox(UserInterface.main, "C++/CLI code is not handled by this converter.\r\n\r\nC++/CLI is indicated by the line: \r\n\t" + cliLine);
				UserInterface.main.converted = "";
				return;
			}

			ConversionOptions p = new ConversionOptions(UserInterface.main.ansiCpp, false, sampleName, sampleType);
			Convert(p);

			string result = p.result;
			// An empty result clears the output pane instead of showing it.
			if (result.Length > 0)
			{
				UserInterface.main.showConversion(result);
			}
			else
			{
				UserInterface.main.converted = "";
			}

			if (App.blnShowConversionNotes)
			{
				ExceptionFactory.displayConversionNotes();
			}
		}
		finally
		{
			App.enableQuickSetup(false);
			if (!UserInterface.synchronous)
			{
				UserInterface.main.controlsEnabled = true;
			}
		}
	}
}
