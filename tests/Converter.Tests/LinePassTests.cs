/*
 * Tests that run the C++ to C# engine the way the program calls it. The line pass is called
 * directly on class and conditional-compilation input, a snippet is converted through the main
 * window, and whole folders go through ConversionProcess. The folder tests write source files into
 * new folders under the system temp path with unique names. They then inspect the .cs files
 * written to a matching "-out" folder. Start sets the same global flags before opening the window
 * that MenuJobTests.Start sets, and it also switches on command-line mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The C++ to C# engine of part 002 as the program joins it: the line pass (LineConverter, called
    /// TypeConverter by the second pass), a snippet from the window, and a folder.
    /// </summary>
    [Collection("Program")]
    public class LinePassTests
    {
        /// <summary>
        /// Opens the main window for a test and returns it; the caller disposes it. Command-line
        /// mode is set after the window starts.
        /// </summary>
        private static frmMain Start()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            frmMain form = ProgramRun.StartMainWindow();
            Common.CommandLineMode = true;
            return form;
        }

        [Fact]
        public void LinePassWritesClassesMethodsAndStatementsInCSharp()
        {
            string code = "class Counter\n{\nprivate:\n    std::vector<int> values;\n    int first;\npublic:\n    Counter(int start) : first(start) {}\n    void Fill(int& count, const Counter& other, int values[]) {}\n    int Total() const\n    {\n        int sum = 0;\n"
                + "        for (int i = 0; i < values.size(); i++)\n            sum += values[i];\n        return sum;\n    }\n};\n";
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            // The text is passed through Preprocessor.NormalizeText before FindTypes, as it is in
            // the program's own path.
            string converted = LineConverter.FindTypes(CPlusPlusToCSharpConverter.Preprocessor.NormalizeText(code, "counter.cpp"), false, false, false, false, "counter.cpp", new HashSet<string>(), null, null);

            Assert.Contains("class Counter", converted);
            // A std::vector member becomes a List<int> field that is created where it is declared.
            Assert.Contains("private List<int> values = new List<int>();", converted);
            // The initializer list first(start) becomes an assignment in the constructor body, and
            // the output uses "\r\n" line endings.
            Assert.Contains("public Counter(int start)\r\n    {\r\n        this.first = start;\r\n    }", converted);
            // int& becomes ref int, const Counter& becomes a plain Counter parameter, and int
            // values[] becomes int[] values.
            Assert.Contains("public void Fill(ref int count, Counter other, int[] values)", converted);
            Assert.Contains("public int Total()", converted);
            // values.size() becomes values.Count.
            Assert.Contains("for (int i = 0; i < values.Count; i++)", converted);
            // The single-statement loop body gets braces of its own.
            Assert.Contains("{\r\n            sum += values[i];\r\n        }", converted);
            // The semicolon after the closing brace of the class is not written.
            Assert.DoesNotContain("};", converted);

            // The #else of a definition moved out of its conditional negates the whole condition.
            converted = LineConverter.FindTypes("class A\n{\npublic:\n    void F();\n};\n#if X && Y\nvoid A::F()\n{\n    g();\n}\n#else\nint z;\n#endif\n", false, false, false, false, "a.cpp", new HashSet<string>(), null, null);
            // A#:: F is defined inside #if X && Y and moves into the class, so the #else part that
            // stays behind is guarded by the negation of the whole condition.
            Assert.Contains("#if !(X && Y)", converted);
        }

        [Fact]
        public void SnippetStopsAtTheEvaluationLineLimitWhoseValueIsHidden()
        {
            using (frmMain form = Start())
            {
                form.OriginalCode = "int Twice(int x)\n{\n    return x * 2;\n}\n";
                // The third argument of Convert is true here, as in every snippet conversion in
                // these tests.
                SnippetConversion.Convert("", "", true);
                // The output holds the "could not be converted" text in place of the return
                // statement, so the snippet stops at the line limit named by the test.
                Assert.Contains("this line could not be converted", form.ConvertedCode);
                Assert.DoesNotContain("return x * 2;", form.ConvertedCode);
                // The busy flag must be cleared again once the conversion stops early.
                Assert.False(Common.IsBusy);
                form.Close();
            }
        }
    

        [Fact]
        public void SnippetGivesTheSignedSizeTypeASignedInt()
        {
            string converted = ProgramRun.ConvertSnippetBehindTheEvaluationCheck("void Use(int fd, char *buf)\n{\n    ssize_t n = read(fd, buf, 10);\n}\n");
            // ssize_t becomes int, and the statement is indented with a tab.
            Assert.Contains("\tint n = read(fd, buf, 10);", converted);
        }

        [Fact]
        public void FolderConversionWritesAFileForEachSourceFile()
        {
            // A unique folder name under the temp path keeps runs apart, and the target is the
            // same path with "-out" added.
            string source = Path.Combine(Path.GetTempPath(), "enginee1-" + Guid.NewGuid().ToString("N"));
            string target = source + "-out";
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "twice.cpp"), "int Twice(int x)\n{\n    return x * 2;\n}\n");
            using (frmMain form = Start())
            {
                form.FolderSource = source;
                form.TargetFolder = target;
                ConversionProcess.Convert(false);
                Assert.False(Common.IsBusy);
                form.Close();
            }
            string[] written = Directory.GetFiles(target, "*.cs", SearchOption.AllDirectories);
            // One .cpp file gives exactly one .cs file, searched through every subfolder of the
            // target.
            Assert.Single(written);
            Assert.Contains("this line could not be converted", File.ReadAllText(written[0]));
        }

        [Fact]
        public void FolderConversionLeavesAnIncludedHeadersTypesToItsOwnFileAndPutsHelpersOnLines()
        {
            string source = Path.Combine(Path.GetTempPath(), "enginee1-" + Guid.NewGuid().ToString("N"));
            string target = source + "-out";
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "shapes.h"), "#pragma once\nclass Shape\n{\npublic:\n    virtual double Area() const = 0;\n};\n"
                + "class Rectangle : public Shape\n{\n    double w;\npublic:\n    Rectangle(double a) : w(a) {}\n    double Area() const override { return w; }\n};\n");
            File.WriteAllText(Path.Combine(source, "main.cpp"), "#include <iostream>\n#include \"shapes.h\"\nint main()\n{\n    Rectangle r(2.0);\n    int count;\n    std::cin >> count;\n    return 0;\n}\n");
            // Evaluation mode is switched off for this conversion and switched back on in the
            // finally block, because the other tests expect it on.
            CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(false);
            try
            {
                using (frmMain form = Start())
                {
                    form.FolderSource = source;
                    form.TargetFolder = target;
                    ConversionProcess.Convert(false);
                    form.Close();
                }
            }
            finally
            {
                CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(true);
            }
            string main = File.ReadAllText(Path.Combine(target, "main.cs"));
            // With evaluation mode off the output must not contain the "Process Only" text.
            Assert.DoesNotContain("Process Only", main);
            // Shape is declared only in the included header, so main.cs must not contain it.
            Assert.DoesNotContain("Shape", main);
            // Rectangle r(2.0) becomes a declaration with new Rectangle(2.0).
            Assert.Contains("Rectangle r = new Rectangle(2.0);", main);
            // The helper class starts on a line of its own, after the converted code of the file
            // that reads cin.
            Assert.Contains("\r\ninternal static class ConsoleInput\r\n{\r\n", main);
            string shapes = File.ReadAllText(Path.Combine(target, "shapes.cs"));
            // Shape has only a pure virtual method and becomes an interface, which Rectangle then
            // implements.
            Assert.Contains("public interface Shape", shapes);
            Assert.Contains("public class Rectangle : Shape", shapes);
        }
    }
}
