/*
 * Runs a source-to-target conversion from the main form and saves its result. ConvertingCode and
 * LoadSampleCodeAndConvert each refuse to start while a conversion is running, build an
 * A_Converter and hand it to ConvertWithConvertor. ConvertWithConvertor preprocesses the source
 * text, runs the conversion loop and stores the result on the converter, then calls the
 * converter's Convert either inline or on a BackgroundWorker. MainForm._converstionIsRunning and
 * _backgroundThreadConverter are static state shared by these methods. SaveTargetContent writes a
 * result to disk, first renaming any existing file to a free backup name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CppConversion.Symbol_Mapping;
using CppConversion.Tokenization;

internal static class Conversion
{
	/// <summary>
	/// Created once in the static constructor. RunWorkerAsync throws if the worker is still busy,
	/// so callers check MainForm._converstionIsRunning before starting.
	/// </summary>
	private static readonly BackgroundWorker _synchronousConverter;
	// the method to call for the conversion must be thread-level static since the BackgroundWorker can't accept parameters.  It also needs to go in a wrapper since it can't accept a void parameter
	private static A_Converter _backgroundThreadConverter;

	static Conversion()
	{
		_synchronousConverter = new BackgroundWorker();
		_synchronousConverter.WorkerReportsProgress = true;
		_synchronousConverter.WorkerSupportsCancellation = true;
		_synchronousConverter.DoWork += _synchronousConverter_DoWork;
	}

	/// <summary>
	/// Runs on a thread-pool thread. An exception from Convert is captured by BackgroundWorker for
	/// its RunWorkerCompleted event and does not reach ConvertWithConvertor.
	/// </summary>
	private static void _synchronousConverter_DoWork(object sender, DoWorkEventArgs e)
	{
		_backgroundThreadConverter.Convert();
	}

        public static void ConvertWithConvertor(A_Converter converter)
        {
            // Set before any work so the guards in ConvertingCode and LoadSampleCodeAndConvert
            // reject reentry, including calls that arrive through the Application.DoEvents loop
            // below; the catch and the finally clear it again.
            MainForm._converstionIsRunning = true;
            try
            {
            if (App._useDevLocalTest)
            {
                LocalTest.AfterConversionTestMarkersToUse = LocalTest.TestMarkersToUse;
            }

            string sourceContent = converter.SourceContent;
            // The source goes through string replacement, line splitting and unsafe-code filtering
            // before ArrangeConversionTimes; the warning level it outputs is not used here.
            StringReplacements.ReplaceSpecificStrings(ref sourceContent);

            List<string> sourceLines = new List<string>(StringHelper.GetLines(sourceContent));
            CSharpPreparse.FilterUnsafeCode(sourceLines);

            int warningLevel;
            string result = ConversionLoop.ArrangeConversionTimes(sourceLines, out warningLevel, converter.StopOnQuestions, converter.MethodToTestMappings, null);

            // On a forced close, SetConvertedResult and the Convert call below are both skipped.
            if (App._forceClose)
            {
                return;
            }

            converter.SetConvertedResult(result);
            }
            catch
            {
                MainForm._converstionIsRunning = false;
                throw;
            }

		try
		{
			// Must be assigned before RunWorkerAsync, because the DoWork handler takes no argument
			// and reads this field.
			_backgroundThreadConverter = converter;
			if (MainForm.DevelopmentWithoutBackgroundThread)
			{
				_backgroundThreadConverter.Convert();
				return;
			}

			// this is necessary since some .NET work must occur on the UI thread, and the UI might liekly be blocked the entire time when using a background thread
			_synchronousConverter.RunWorkerAsync();

			// Blocks the caller until the worker finishes while Application.DoEvents keeps
			// processing window messages; Sleep(1) stops the loop from spinning a core.
			while (_synchronousConverter.IsBusy)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(1);
			}
		}
		finally
		{
			MainForm._converstionIsRunning = false;
		}
	}

	#region Save Result

	public static void SaveTargetContent(string filePathAndName, string result)
	{
                // A result of only whitespace counts as empty.
                if (result.Trim().Length == 0)
                {
                    ModalMessageBox.ShowMessage("There are no conversion results to save at this time");
                    return;
                }

                if (filePathAndName.Length == 0)
                {
                    string extension = App.LanguageToFileExtension;
                    filePathAndName = MainForm.GetUserPath(
                            "Save " + App.TargetName + " Results",
                            App.TargetName + " Code Files (*" + extension + ")|*" + extension + "|All Files (*.*)|*.*",
                            extension,
                            MainFormController._lastFolder,
                            "",
                            MainForm._mainForm);

                    // clicked cancel
                    if (filePathAndName.Length == 0)
                    {
                                return;
                    }
                }

		// An existing target is renamed, never overwritten: first to name.bak, or if that exists
		// to the first free name.bak1, name.bak2 and so on; with out.cs.bak and out.cs.bak1
		// present, the file becomes out.cs.bak2.
		if (File.Exists(filePathAndName))
		{
			// save the current target file due to user error
			if (!File.Exists(filePathAndName + ".bak"))
			{
				File.Move(filePathAndName, filePathAndName + ".bak");

			}
			else // still don't overwrite a bak file
			{
				int bakNum = 1;
				while (File.Exists(filePathAndName + ".bak" + bakNum))
				{
					++bakNum;
				}
				File.Move(filePathAndName, filePathAndName + ".bak" + bakNum);
			}
		}
		// The folder is passed back to GetUserPath on the next save without a path.
		MainFormController._lastFolder = Path.GetDirectoryName(filePathAndName);

		// The trimmed text has each \n replaced by Environment.NewLine; FileHelper.OutputEncoding
		// is the UTF8Encoding constructor flag that decides whether a byte order mark is emitted.
		FileHelper.WriteAllText(filePathAndName, result.Trim().Replace('\n'.ToString(),
		Environment.NewLine), new UTF8Encoding(FileHelper.OutputEncoding));

		// in dev testing mode close after the conversion is saved to disk
		if (MainForm.DevelopmentWithoutBackgroundThread)
		{
			System.Console.WriteLine(TestModeStrings.ConversionComplete);
			Application.Exit();
		}
	}

	#endregion

	#region Load Sample and execution

	public static void LoadSampleCodeAndConvert(bool setToQuickMode, Sample s)
	{
		// Returns without doing anything if a conversion is already running.
		if (MainForm._converstionIsRunning)
		{
			return;
		}

		string sourcePathName;
		string targetPathName;
		Samples.GetSourceAndTarget(s, out sourcePathName, out targetPathName);

		SampleManagement.LeavingOldSample();

		// Property-change handling stays suppressed while the form is updated, and the finally
		// restores it even if the conversion throws.
		App._ignorePropertyChanges = true;
		try
		{
			// Built from the sample's source path, whereas ConvertingCode passes the editor text;
			// the result is shown only in quick mode.
			A_Converter testConverter = new A_Converter(sourcePathName, true, "", "");
			ConvertWithConvertor(testConverter);
			string result = testConverter.ConvertedResult;

			if (setToQuickMode)
			{
				MainForm._mainForm.SampleSource = sourcePathName;
				MainForm._mainForm.SetSampleTarget(result);
			}
		}
		finally
		{
			App._ignorePropertyChanges = false;
		}
	}

	public static void ConvertingCode(string filePathName, string code, bool alertUserWhenNoConversionIntended)
	{
		if (MainForm._converstionIsRunning)
		{
			return;
		}

		// With empty source, the prompt and focus change happen only when the caller asks for
		// alerts.
		if (MainForm._mainForm.SampleSource.Trim().Length == 0)
		{
			if (alertUserWhenNoConversionIntended)
			{
				ModalMessageBox.ShowMessage("Enter some " + App.SourceName + " code to convert.");
				MainForm._mainForm.SampleSourceFocus();
			}
			return;
		}

		// 12/9/2014 Medusa cannot handle ASP.NET
		if (App.TargetIsJava8orJava_Python || App.TargetIsCSharpForMedusa)
		{
			// A whole-text search runs first. Only on a match are lines rechecked after skipping
			// blank and test-marker lines and stripping single-line attributes, so a phrase that
			// disappears after filtering does not block conversion.
			if (StringHelperWithStringBuilderSupport.Find(MainForm._mainForm.SampleSource, "page language") > -1 || StringHelperWithStringBuilderSupport.Find(MainForm._mainForm.SampleSource, "script language") > -1)
			{
				LocalTest.AfterConversionTestMarkersToUse = LocalTest.TestMarkersToUse;

				List<string> sourceLines = new List<string>(StringHelper.GetLines(MainForm._mainForm.SampleSource));
				for (int i = 0; i < sourceLines.Count; i++)
				{
					string originalLine = sourceLines[i].Trim();
					if (originalLine.Length == 0)
					{
						continue;
					}
					if (StringHelperWithStringBuilderSupport.Equals(originalLine, LocalTest.TestMarkersToUse))
					{
						continue;
					}
					string dummy;
					LocalTest.FilterOutAttributesOnSingleLine(ref originalLine, out dummy);
					if (StringHelper.Find(originalLine, "page language", 0, false) > -1 || StringHelper.Find(originalLine, "script language", 0, false) > -1)
					{
						if (alertUserWhenNoConversionIntended)
						{
							ModalMessageBox.ShowMessage("ASP.NET script is not converted by " + App.ProductName + ".");
						}

						return;
					}
				}
			}
		}

		App._ignorePropertyChanges = true;
		// Outside dev mode the target box is writable during conversion and is set read-only again
		// in the finally.
		if (!MainForm.DevelopmentWithoutBackgroundThread)
		{
			MainForm._mainForm.SampleTargetReadOnly = false;
		}
		try
		{
			SampleManagement.LeavingOldSample();
			// Test-mode sources bypass conversion and show the redirect text instead.
			if (App._showTestRedirect)
			{
				MainForm._mainForm.SetSampleTarget(TestModeStrings.MainFormRedirect());
				return;
			}
			else if (MainForm._mainForm.SampleSource == TestModeStrings.NonCCode1() || MainForm._mainForm.SampleSource == TestModeStrings.NonCCode2())
			{
				App.SetDevelopmentVariableOptions(); // handles resets for both test condition 1 and 2
				MainForm._mainForm.ClearResultsSource();
				MainForm._mainForm.SetSampleTarget(TestModeStrings.MainFormRedirect());
				return;
			}
			else if (MainForm._mainForm.SampleSource == TestModeStrings.NonCCode3() || MainForm._mainForm.SampleSource == TestModeStrings.NonCCode4())
			{
				MainForm._mainForm.SetSampleTarget(TestModeStrings.MainFormRedirect());
				return;
			}

			string cPlusPLusCLI;
			// C++/CLI source is refused, and the line that revealed it is quoted in the message.
			if (CSharpPreparse.CPlusPlusClrCliIsPresent(MainForm._mainForm.SampleSource, out cPlusPLusCLI))
			{
				ModalMessageBox.ShowMessage(MainForm._mainForm, "C++/CLI code is not handled by this converter.\r\n\r\nC++/CLI is indicated by the line: \r\n\t" + cPlusPLusCLI);
				MainForm._mainForm._sampleTargetText = "";
				return;
			}

			A_Converter converter = new A_Converter(MainForm._mainForm.SampleSource, false, filePathName, code);
			ConvertWithConvertor(converter);

			string result = converter.ConvertedResult;
			// An empty result clears the target text field directly rather than through
			// SetSampleTarget.
			if (result.Length > 0)
			{
				MainForm._mainForm.SetSampleTarget(result);
			}
			else
			{
				MainForm._mainForm._sampleTargetText = "";
			}

			if (App._convertProjectNotLines)
			{
				ModalMessageBox.ShowQueuedMessages();
			}
		}
		finally
		{
			App._ignorePropertyChanges = false;

			if (!MainForm.DevelopmentWithoutBackgroundThread)
			{
				MainForm._mainForm.SampleTargetReadOnly = true;
			}
		}
	}

	#endregion

}
