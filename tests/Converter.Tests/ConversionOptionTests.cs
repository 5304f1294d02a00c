/*
 * Each test sets an options page through its controls and saves it with OK, then runs a conversion
 * through the main window and checks that the output follows the setting. Page opens an options
 * page. Start sets two flags and opens the main window. ConvertSnippet and ConvertFolder run a
 * snippet or a folder conversion through that window. Each test then puts back the settings it
 * changed, since the shared "Program" collection runs the tests one after another against the same
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// Options pages whose settings change the next conversion: each saved through its page's OK
    /// and seen in the program's conversion.
    /// </summary>
    [Collection("Program")]
    public class ConversionOptionTests
    {
        /// <summary>
        /// The page is shown before it is returned, so its controls exist as they do in normal use;
        /// each caller disposes it through a using block.
        /// </summary>
        private static Form Page(string name)
        {
            Form page = OptionDialogs.Create(name, -1);
            page.Show();
            return page;
        }

        /// <summary>
        /// Both flags are set before StartMainWindow; the caller owns the returned form and
        /// disposes it.
        /// </summary>
        private static frmMain Start()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            return ProgramRun.StartMainWindow();
        }

        private static string ConvertSnippet(string code)
        {
            using (frmMain form = Start())
            {
                form.OriginalCode = code;
                // Converts the form's OriginalCode as a snippet.
                SnippetConversion.Convert("", "", true);
                // ConvertedCode is read after Close but before the using block disposes the form.
                form.Close();
                return form.ConvertedCode;
            }
        }

        /// <summary>
        /// Converts the files (names and code, in Latin-1) as a folder, silently and behind the
        /// evaluation check, which would show its notice at the end; returns the target folder.
        /// </summary>
        private static string ConvertFolder(params string[] namesAndCode)
        {
            // Guid "N" format gives 32 hex digits with no dashes, so each call gets a fresh
            // folder, and its output goes to a sibling folder ending in -out.
            string source = Path.Combine(Path.GetTempPath(), "options-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            // Arguments are read in pairs, a file name at each even index and its code after it,
            // so an odd count fails on the last name.
            for (int i = 0; i < namesAndCode.Length; i += 2)
            {
                // Code page 28591 is Latin-1, so é is written as the single byte 0xE9, which the
                // encoding test depends on.
                File.WriteAllText(Path.Combine(source, namesAndCode[i]), namesAndCode[i + 1], System.Text.Encoding.GetEncoding(28591));
            }
            CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(false);
            try
            {
                using (frmMain form = Start())
                {
                    form.FolderSource = source;
                    form.TargetFolder = source + "-out";
                    ConversionProcess.Convert(true);
                    form.Close();
                }
            }
            finally
            {
                // Evaluation mode is put back in finally, so a failed conversion still leaves it
                // on for later tests.
                CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(true);
            }
            return source + "-out";
        }

        [Fact]
        public void SystemHeadersCheckedOrAddedAreSkippedAndUncheckedAreLookedFor()
        {
            using (Form page = Page("System Headers"))
            {
                var defaults = ProgramRun.Part<CheckedListBox>(page, "DefaultHeaders");
                defaults.SetItemChecked(defaults.Items.IndexOf("stdio"), false);
                var added = ProgramRun.Part<ListView>(page, "lsvAdditionalHeaders");
                added.Items.Add("mine.h");
                // OK refuses "mine.h" and shows this message; the item is renamed to "mine" so the
                // next OK saves.
                Assert.Equal("The item 'mine.h' does not look like a header name.", Part003Tests.MessageOnClick(ProgramRun.Part<Button>(page, "cmdOK")));
                added.Items[0].Text = "mine";
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            // Prompting for header files is off only around the snippet conversion.
            Options.CppConversionOptions.PromptForHeaderFiles = false;
            string converted = ConvertSnippet("#include <windows.h>\n#include <atlbase.h>\n#include \"Mine.h\"\n#include <stdio.h>\nint x;\n");
            Options.CppConversionOptions.PromptForHeaderFiles = true;
            WelvaRex.SetSystemHeaders(new List<string>());
            WelvaRex.SetAddedSystemHeaders(new List<string>());
            // The checked defaults windows.h and atlbase.h and the added "Mine.h" vanish with no
            // warning. The unchecked stdio.h is the one include reported as ignored.
            Assert.StartsWith("// C++ TO C# CONVERTER WARNING: The following #include directive was ignored:\r\n//#include <stdio.h>\r\n", converted);
            // Adding 7, the length of "stdio.h", starts the search after it, so no other ".h" may
            // appear later in the output.
            Assert.DoesNotContain(".h", converted.Substring(converted.IndexOf("stdio.h") + 7));
        }

        [Fact]
        public void HeaderFileOptionsOmitMissingHeadersAndEmbedAllHeaders()
        {
            using (Form page = Page("Header File Options"))
            {
                // A fresh page starts with prompting selected.
                Assert.True(ProgramRun.Part<RadioButton>(page, "optPromptForLocation").Checked);
                ProgramRun.Part<RadioButton>(page, "optOmitFromConversion").Checked = true;
                ProgramRun.Part<RadioButton>(page, "optEmbedAllNonSystemHeaderFiles").Checked = true;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            // main.cpp includes the missing gone.h and the existing shapes.h.
            string target = ConvertFolder("shapes.h", "class Shape\n{\npublic:\n    int sides;\n};\n", "main.cpp", "#include \"gone.h\"\n#include \"shapes.h\"\nint main()\n{\n    return 0;\n}\n");
            Options.CppConversionOptions.PromptForHeaderFiles = true;
            Options.CppConversionOptions.EmbedAllHeaderFiles = false;
            Assert.False(File.Exists(Path.Combine(target, "shapes.cs")));
            // With embedding on, shapes.h gives no shapes.cs file; its class follows the warning
            // for gone.h inside main.cs.
            Assert.StartsWith("// C++ TO C# CONVERTER WARNING: The following #include directive was ignored:\r\n//#include \"gone.h\"\r\npublic class Shape\r\n",
                File.ReadAllText(Path.Combine(target, "main.cs")));
        }

        [Fact]
        public void FileEncodingCodePageReadsTheSourceAndByteOrderMarkIsWrittenOrNot()
        {
            using (Form page = Page("File Encoding Options"))
            {
                ProgramRun.Part<CheckBox>(page, "chkIncludeBOMForUTF8").Checked = false;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            string target = ConvertFolder("cafe.cpp", "// caf\u00e9\n");
            // The source code page reads the Latin-1 byte 0xE9 as invalid, so it becomes U+FFFD,
            // written as EF BF BD. Skip(5) passes "// ca" to land on 'f', which holds only because
            // no byte order mark is written.
            Assert.Equal(new byte[] { (byte)'f', 0xEF, 0xBF, 0xBD }, File.ReadAllBytes(Path.Combine(target, "cafe.cs")).Skip(5).Take(4));
            using (Form page = Page("File Encoding Options"))
            {
                ProgramRun.Part<RadioButton>(page, "optWesternEuropean").Checked = true;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            target = ConvertFolder("cafe.cpp", "// caf\u00e9\n");
            Settings.FileEncodingCodePage = 65001;
            Settings.IncludeByteOrderMark = true;
            // The byte order mark is still off from the first page, so Skip(5) again lands on 'f';
            // Western European both reads and writes é as 0xE9.
            Assert.Equal(new byte[] { (byte)'f', 0xE9 }, File.ReadAllBytes(Path.Combine(target, "cafe.cs")).Skip(5).Take(2));
        }

        [Fact]
        public void DiagnosticOptionsRecordProcessingByFileAndTheLastLinesBeforeCancelling()
        {
            using (Form page = Page("Diagnostic Options"))
            {
                ProgramRun.Part<CheckBox>(page, "chkRecordProcessByFileAndTime").Checked = true;
                ProgramRun.Part<CheckBox>(page, "chkRecordLastLinesParsed").Checked = true;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            ConvertSnippet("int Twice(int x)\n{\n    return x * 2;\n}\n");
            // The fields checked below are read only after this cancel call.
            CPlusPlusToCSharpConverter.App.CancelConversion(out _);
            using (Form page = Page("Diagnostic Options"))
            {
                // One timing line per stage of the snippet, in the order PP, MP, FP.
                Assert.Matches("^snippet - PP - \\d+ ms\r\nsnippet - MP - \\d+ ms\r\nsnippet - FP - \\d+ ms", ProgramRun.Part<TextBox>(page, "txtLastConversionProcess").Text);
                Assert.EndsWith("public int Twice(int x)\r\n{\r\n    return x * 2;\r\n}\r\n\r\n//snippet - FinalPass", ProgramRun.Part<TextBox>(page, "txtLastCancelledConversionLinesParsed").Text);
                // Both records are switched off and saved again, so later tests do not record.
                ProgramRun.Part<CheckBox>(page, "chkRecordProcessByFileAndTime").Checked = false;
                ProgramRun.Part<CheckBox>(page, "chkRecordLastLinesParsed").Checked = false;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
        }
    }
}
