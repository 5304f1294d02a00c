/*
 * Each test sets an options page, opened by OptionDialogs.Create with tab -1, through its controls
 * or private fields and presses OK. It then runs a conversion to show that the saved setting
 * changed the output. The settings are shared by the whole program, so each test sets them back in
 * finally, and the "Program" collection keeps the tests from running at the same time. Snippets go
 * through ConvertSnippetBehindTheEvaluationCheck, and folders go through a main window in
 * command-line mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// Type and Member Replacements, Miscellaneous Options, Additions and Omissions: what each page keeps on OK changes
    /// the next conversion.
    /// </summary>
    [Collection("Program")]
    public class ReplacementAndMiscOptionTests
    {
        [Fact]
        public void TypeAndMemberReplacementsOkReplacesInstanceMembersAndKeepsTheOriginalStatementAsAComment()
        {
            Dictionary<string, List<MemberReplacement>> saved = WelvaRex.TypeReplacementsClone;
            try
            {
                using (Form page = OptionDialogs.Create("Type and Member Replacements", -1))
                {
                    page.Show();
                    // The rules are written straight into the page's private memberReplacements
                    // dictionary under type Meter, so that OK saves them together with the page's
                    // other settings.
                    ProgramRun.Part<Dictionary<string, List<MemberReplacement>>>(page, "memberReplacements")["Meter"] = new List<MemberReplacement> {
                        new MemberReplacement("Read", true, true, false, 1, "Measure", true, true, false, "", 0, true, "a1, 0"),
                        new MemberReplacement("Reset", true, true, false, 0, "Clear", false, true, false, "Meters", 0, false, "instance") };
                    ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                }
                string converted = ProgramRun.ConvertSnippetBehindTheEvaluationCheck("void Use()\n{\n    Meter m;\n    Meter *p = new Meter();\n    int a = m.Read(2);\n    p->Reset();\n}\n");
                // The argument text "a1, 0" given for Read turns m.Read(2) into m.Measure(2, 0),
                // with the original statement kept as a comment above it. The Reset rule turns
                // p->Reset() into the static call Meters.Clear(p), with no such comment.
                Assert.Matches(@"//ORIGINAL LINE: int a = m\.Read\(2\);\r\n\s+int a = m\.Measure\(2, 0\);", converted);
                Assert.Contains("Meters.Clear(p);", converted);
                Assert.DoesNotContain("ORIGINAL LINE: p->Reset();", converted);
            }
            finally
            {
                WelvaRex.SetTypeReplacements(saved);
            }
        }

        [Fact]
        public void MiscellaneousOptionsOkCombinesNestedNamespaces()
        {
            string code = "namespace Outer\n{\n    namespace Inner\n    {\n        class Item\n        {\n        };\n    }\n}\n";
            try
            {
                // Both values are tried, so the test shows the check box changing the output both
                // ways and not only matching one default.
                foreach (bool combine in new[] { true, false })
                {
                    using (Form page = OptionDialogs.Create("Miscellaneous Options", -1))
                    {
                        page.Show();
                        ProgramRun.Part<CheckBox>(page, "chkCombineNamespaces").Checked = combine;
                        ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                    }
                    string converted = ProgramRun.ConvertSnippetBehindTheEvaluationCheck(code);
                    // The regex needs the joined name Outer.Inner, with the class directly inside
                    // it, and CRLF line endings.
                    Assert.Equal(combine, Regex.IsMatch(converted, @"namespace Outer\.Inner\r\n{\r\n\s+public class Item\r\n"));
                }
            }
            finally
            {
                Options.CSharpStructureOptions.CombineNestedNamespaces = false;
            }
        }

        [Fact]
        public void MiscellaneousOptionsOkWithAnEmptyRenamingTagThenCancelKeepsTheOptions()
        {
            bool combine = Options.Output.CombineNamespaces;
            // Command-line mode sends the page's messages to the console.
            Common.CommandLineMode = true;
            try
            {
                using (Form page = OptionDialogs.Create("Miscellaneous Options", -1))
                {
                    page.Show();
                    ProgramRun.Part<CheckBox>(page, "chkCombineNamespaces").Checked = !combine;
                    // With an empty renaming tag, OK must not save the flipped check box, and the
                    // Cancel after it must leave the options as they were before the page opened.
                    ProgramRun.Part<TextBox>(page, "txtConflictRenamingTag").Text = "";
                    ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                    ProgramRun.Part<Button>(page, "cmdCancel").PerformClick();
                }
                Assert.Equal(combine, Options.Output.CombineNamespaces);
            }
            finally
            {
                Common.CommandLineMode = false;
                Options.Output.CombineNamespaces = combine;
            }
        }

        [Fact]
        public void AdditionsAndOmissionsOkAddsItsTextToTheTopOfEachConvertedFile()
        {
            string source = Path.Combine(Path.GetTempPath(), "additions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "one.cpp"), "int One()\n{\n    return 1;\n}\n");
            try
            {
                using (Form page = OptionDialogs.Create("Additions and Omissions", -1))
                {
                    page.Show();
                    ProgramRun.Part<TextBox>(page, "txtAddToTopOfFiles").Text = "// Converted for the test";
                    ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
                }
                DorbevoUser.TermsAccepted = true;
                Utils.TranslationRequested = true;
                using (frmMain form = ProgramRun.StartMainWindow())
                {
                    Common.CommandLineMode = true;
                    form.FolderSource = source;
                    // The target is a sibling folder, source plus "-out", since a target equal to
                    // the source is refused.
                    form.TargetFolder = source + "-out";
                    ConversionProcess.Convert(false);
                    form.Close();
                }
                // The added text is followed by CRLF and comes first in the converted file.
                Assert.StartsWith("// Converted for the test\r\n", File.ReadAllText(Path.Combine(source + "-out", "one.cs")));
            }
            finally
            {
                Options.Instance.AddToTopOfFiles = "";
            }
        }
    }
}
