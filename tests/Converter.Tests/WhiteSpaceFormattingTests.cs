/*
 * Checks that each tab of the White Space Formatting page changes the converted code once OK is
 * pressed. ConvertAfterOk saves all options to a temporary .opt file and opens the page. It sets
 * spaces with a tab size of 4 as a baseline, applies the test's own changes, presses OK and
 * converts Code. It then reloads the saved file in finally, so the next test starts from the
 * earlier options. The last test saves an options file and passes it on the command line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The White Space Formatting Options page: what its OK saves changes the next snippet
    /// conversion, tried behind the evaluation check (the program's own code with the evaluation
    /// mode off); and an options file does the same on the command line.
    /// </summary>
    [Collection("Program")]
    public class WhiteSpaceFormattingTests
    {
        /// <summary>
        /// The code has tab indents, if/else blocks, a printf call, two adjacent string literals,
        /// and a return with no spaces around + or after //, so each tab's effect shows in the
        /// output. The printf call comes out as Console.Write("{0} {1}\n", ...), and the two
        /// literals come out as a + concatenation.
        /// </summary>
        private const string Code = "int Sum(int first, int second)\n{\n\tif (first > 0 && second > 0)\n\t{\n\t\tprintf(\"%d %d\\n\", first, second);\n\t}\n\telse\n\t{\n"
            + "\t\tconst char *text = \"first \" \"second\";\n\t}\n\treturn first+second;//total\n}\n";

        /// <summary>
        /// The page opened and set as setPage says, saved with its OK; then the snippet converted.
        /// </summary>
        private static string ConvertAfterOk(Action<Form> setPage)
        {
            string options = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".opt");
            WelvaRex.Save(options);
            try
            {
                using (var page = new WhiteSpaceFormattingForm(-1))
                {
                    page.Show();
                    // setPage runs after this baseline, so a test that picks optTabs or another
                    // tab size overrides it.
                    ProgramRun.Part<RadioButton>(page, "optSpaces").Checked = true;
                    ProgramRun.Part<NumericUpDown>(page, "numTabSize").Value = 4;
                    setPage(page);
                    ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                }
                return ProgramRun.ConvertSnippetBehindTheEvaluationCheck(Code);
            }
            finally
            {
                // Loading the saved file undoes what the OK stored, even when the conversion or an
                // assertion throws.
                WelvaRex.Load(options);
            }
        }

        private static void Check(Form page, string name, bool value) => ProgramRun.Part<CheckBox>(page, name).Checked = value;

        [Fact]
        public void BracesTabPutsOpeningBracesAndElseOnTheStatementLines()
        {
            string converted = ConvertAfterOk(page =>
            {
                ProgramRun.Part<RadioButton>(page, "optOpeningBracesOnSameLine").Checked = true;
                Check(page, "chkPlaceElseAndCatchOnSameLineAsClosingBrace", true);
            });
            Assert.Contains("public int Sum(int first, int second) {\r\n    if (first > 0 && second > 0) {\r\n", converted);
            Assert.Contains("    } else {\r\n        string text", converted);
            // No opening brace may stay on a line of its own before the next block's brace.
            Assert.DoesNotContain("{\r\n    {", converted);
        }

        [Fact]
        public void IndentationTabSetsTheIndentSizeAndTabs()
        {
            // A tab size of 2 indents each level by two spaces; picking optTabs uses one tab
            // character for each level instead.
            Assert.Contains("\r\n  if (first > 0 && second > 0)\r\n  {\r\n    Console.Write(", ConvertAfterOk(page => ProgramRun.Part<NumericUpDown>(page, "numTabSize").Value = 2));
            Assert.Contains("\r\n\tif (first > 0 && second > 0)\r\n\t{\r\n\t\tConsole.Write(", ConvertAfterOk(page => ProgramRun.Part<RadioButton>(page, "optTabs").Checked = true));
        }

        [Fact]
        public void SpacingTabPadsParenthesesAndSpacesOperatorsAndComments()
        {
            string converted = ConvertAfterOk(page =>
            {
                Check(page, "chkPadParenthesisContents", true);
                Check(page, "chkUseSpaceAfterKeywordsInControlFlow", false);
                Check(page, "chkCStyleTargetEnforceSpacesAroundBinaryOperators", false);
                Check(page, "chkCStyleTargetEnforceSpaceAfterCommentToken", true);
            });
            // Parentheses are padded inside, and with no space after keywords the if reads if(.
            // With spacing around operators no longer enforced, the condition's spaces are
            // dropped, and a space is added after the comment's //.
            Assert.Contains("public int Sum( int first, int second )", converted);
            Assert.Contains("if( first>0&&second>0 )", converted);
            Assert.Contains("return first+second; // total", converted);
        }

        [Fact]
        public void LineBreakTabsBreakConditionsParametersArgumentsAndConcatenations()
        {
            string converted = ConvertAfterOk(page =>
            {
                Check(page, "chkBreakControlStatements", true);
                // Limits of 10 characters are below the length of each line involved, so the
                // condition, the parameters, the call's arguments and the concatenation are all
                // broken. The call's closing parenthesis goes on a line of its own.
                ProgramRun.Part<NumericUpDown>(page, "numControlStructuresMinimumLineLength").Value = 10;
                Check(page, "chkBreakMethodDeclarations", true);
                ProgramRun.Part<NumericUpDown>(page, "numMaximumNumberOfParameterCharactersPerLine").Value = 10;
                Check(page, "chkBreakMethodCalls", true);
                Check(page, "chkMethodCallsClosingParenthesisOnNewLine", true);
                Check(page, "chkBreakStringLiteralConcatenation", true);
                ProgramRun.Part<NumericUpDown>(page, "numStringConcatenationMinimumLineLength").Value = 10;
            });
            Assert.Contains("public int Sum(int first,\r\n    int second)\r\n", converted);
            Assert.Contains("    if (first > 0\r\n        && second > 0)\r\n", converted);
            Assert.Contains("        Console.Write(\"{0} {1}\\n\",\r\n            first, second\r\n        );\r\n", converted);
            Assert.Contains("        string text = \"first \"\r\n            + \"second\";\r\n", converted);
        }

        [Fact]
        public void LineEndingsTabWritesLineFeedsOnly()
        {
            string converted = ConvertAfterOk(page => ProgramRun.Part<RadioButton>(page, "optSlashN").Checked = true);
            Assert.Contains("public int Sum(int first, int second)\n{\n", converted);
            // TrimEnd drops any line ending at the very end, so only the line breaks inside the
            // code are checked.
            Assert.DoesNotContain("\r", converted.TrimEnd());
        }

        [Fact]
        public void PointerAndLinqChoicesAreKeptForTheNextOpening()
        {
            string options = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".opt");
            WelvaRex.Save(options);
            try
            {
                using (var page = new WhiteSpaceFormattingForm(-1))
                {
                    page.Show();
                    ProgramRun.Part<RadioButton>(page, "optPointerCharsAfterType").Checked = true;
                    Check(page, "chkStartLINQQueriesOnNewLine", true);
                    ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                }
                // The second page is only built, not shown, so the two checks read what its
                // constructor loads from the options saved by the first page's OK.
                using (var page = new WhiteSpaceFormattingForm(-1))
                {
                    Assert.True(ProgramRun.Part<RadioButton>(page, "optPointerCharsAfterType").Checked);
                    Assert.True(ProgramRun.Part<CheckBox>(page, "chkStartLINQQueriesOnNewLine").Checked);
                }
            }
            finally
            {
                WelvaRex.Load(options);
            }
        }

        [Fact]
        public void OptionsFileOnTheCommandLineFormatsTheConvertedFile()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            string folder = Path.Combine(Path.GetTempPath(), "whitespace-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "sum.cpp"), Code);
            // The current options are saved as before.opt, the braces change is saved as
            // braces.opt, and then before.opt is reloaded, so only the file passed on the command
            // line carries the change.
            WelvaRex.Save(Path.Combine(folder, "before.opt"));
            Options.FormattingOptions.OpeningBracesOnStatementLine = true;
            WelvaRex.Save(Path.Combine(folder, "braces.opt"));
            WelvaRex.Load(Path.Combine(folder, "before.opt"));
            CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(false);
            try
            {
                // The third argument is the options file, which must be applied before sum.cpp is
                // converted to sum.cs.
                ProgramRun.StartMainWindow(Path.Combine(folder, "sum.cpp"), Path.Combine(folder, "sum.cs"), Path.Combine(folder, "braces.opt")).Close();
            }
            finally
            {
                CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(true);
                WelvaRex.Load(Path.Combine(folder, "before.opt"));
            }
            Assert.Contains("public int Sum(int first, int second) {", File.ReadAllText(Path.Combine(folder, "sum.cs")));
        }
    }
}
