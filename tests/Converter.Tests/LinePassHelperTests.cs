/*
 * Tests for the line pass, run through LineConverter.FindTypes, covering console reads, iterator
 * loops, target-typed new and member replacements taken from the options, plus one snippet run
 * through the main window. Each test calls ConversionCallManager.PrepareForConversion before
 * converting. Some tests also call LineState.Reset, so state left by earlier conversions does not
 * change the output. Tests that change a static option save the old value first and restore it in
 * a finally block. That way a failed assertion cannot leak the setting into later tests of the
 * shared "Program" collection.
 */
using System.Collections.Generic;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The passes of part 002's line pass that stand in the tree under readable names.
    /// </summary>
    [Collection("Program")]
    public class LinePassHelperTests
    {
        [Fact]
        public void LinePassReadsCinThroughTheConsoleInputHelperClass()
        {
            // Conversion state and line state are reset first because FindTypes works on static
            // state that other tests in the collection also use.
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            LineState.Reset();
            // The source reads s before std::noskipws and t after it, then tests cin directly and
            // reads an int in a loop condition.
            string code = "void Read()\n{\n    std::string s, t;\n    std::cin >> s >> std::noskipws >> t;\n    if (cin)\n        s = t;\n    int n;\n    while (cin >> n)\n        n--;\n}\n";
            string converted = LineConverter.FindTypes(code, false, false, false, false, "read.cpp", new HashSet<string>(), null, null);
            // The read before noskipws passes true to ReadToWhiteSpace and the read after it
            // passes false, so the manipulator changes the argument of each later read.
            Assert.Contains("s = ConsoleInput.ReadToWhiteSpace(true);", converted);
            Assert.Contains("t = ConsoleInput.ReadToWhiteSpace(false);", converted);
            // Using the stream itself as a condition becomes a test of whether the last read
            // succeeded.
            Assert.Contains("if (ConsoleInput.LastReadWasGood)", converted);
            // A number read in a condition has no length, so its text is tested.
            Assert.Contains("while ((n = int.Parse(ConsoleInput.ReadToWhiteSpace(false))).ToString().Length > 0)", converted);
        }

        [Fact]
        public void LinePassDropsTheTypeAfterNewOnlyWhenTheOptionSaysSo()
        {
            // UseTargetTypedNew is a static option, so its value is saved here and put back in the
            // finally block.
            bool saved = Options.CSharpOutputOptions.UseTargetTypedNew;
            try
            {
                string code = "void Make()\n{\n    Point p = new Point(1, 2);\n    Shape s = new Circle(3);\n}\n";
                Options.CSharpOutputOptions.UseTargetTypedNew = false;
                CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
                // With the option off, the type after new stays even when it matches the declared
                // type.
                Assert.Contains("Point p = new Point(1, 2);", LineConverter.FindTypes(code, false, false, false, false, "make.cpp", new HashSet<string>(), null, null));
                Options.CSharpOutputOptions.UseTargetTypedNew = true;
                string converted = LineConverter.FindTypes(code, false, false, false, false, "make.cpp", new HashSet<string>(), null, null);
                // With the option on, the type is dropped only where it equals the declared type:
                // Point p = new Point(1, 2) becomes new(1, 2).
                Assert.Contains("Point p = new(1, 2);", converted);
                // Here Circle differs from the declared Shape, so the type after new is kept.
                Assert.Contains("Shape s = new Circle(3);", converted);
            }
            finally
            {
                Options.CSharpOutputOptions.UseTargetTypedNew = saved;
            }
        }

        [Fact]
        public void LinePassAppliesTheMemberReplacementsOfTheOptions()
        {
            // The replacement table is global, so a clone is kept and put back in the finally
            // block whatever the assertions do.
            Dictionary<string, List<MemberReplacement>> saved = WelvaRex.TypeReplacementsClone;
            // The Area entry's argument list "a2, a1" reverses the arguments, so Geometry::Area(2,
            // 3) must come out as (3, 2). The entry with an empty member name matches a
            // construction of Geometry.
            WelvaRex.SetTypeReplacements(new Dictionary<string, List<MemberReplacement>> { { "Geometry", new List<MemberReplacement> {
                new MemberReplacement("Area", false, true, false, 2, "Multiply", false, true, false, "Calc", 0, false, "a2, a1"),
                new MemberReplacement("Origin", false, false, false, 0, "Zero", false, false, false, "Point", 0, false, ""),
                new MemberReplacement("", false, false, true, 1, "FromSide", false, true, false, "Square", 0, false, "a1") } } });
            try
            {
                CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
                string code = "void Use()\n{\n    double a = Geometry::Area(2, 3);\n    double b = Area(2, 3);\n    Point p = Geometry::Origin;\n    Geometry *g = new Geometry(4);\n}\n";
                string converted = LineConverter.FindTypes(code, false, false, false, false, "use.cpp", new HashSet<string>(), null, null);
                // ManglePostfix is read from the replacer rather than written out, so the expected
                // text follows whatever suffix the replacer adds.
                string mangled = ConversionMemberReplacer.ManglePostfix;
                // Traced: Geometry::Area maps to Calc.Multiply plus the suffix, and the arguments
                // 2, 3 are reordered by "a2, a1" into 3, 2.
                Assert.Contains("double a = Calc.Multiply" + mangled + "(3, 2);", converted);
                // Area without the Geometry:: qualifier is left alone, so a replacement only
                // applies to the qualified member.
                Assert.Contains("double b = Area(2, 3);", converted);
                Assert.Contains("Point p = Point.Zero" + mangled + ";", converted);
                // new Geometry(4) becomes Square.FromSide(4) with no suffix, and its single
                // argument is placed through "a1".
                Assert.Contains("Square.FromSide(4)", converted);
            }
            finally
            {
                WelvaRex.SetTypeReplacements(saved);
            }
        }

        [Fact]
        public void LinePassTurnsIteratorLoopsIntoEnumeratorLoopsAndReadsCinByTheDeclaredType()
        {
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            LineState.Reset();
            // std::vector and std::map iterators are walked with a while loop and a for loop, and
            // an int is read from cin.
            string code = "void Sum(std::vector<int> v, std::map<int, std::string> m)\n{\n    int n;\n    cin >> n;\n    std::vector<int>::iterator it = v.begin();\n    while(it != v.end())\n    {\n        n += *it;\n        it++;\n    }\n"
                + "    for (std::map<int, std::string>::iterator p = m.begin(); p != m.end(); ++p)\n        n += p->first;\n}\n";
            string converted = LineConverter.FindTypes(code, false, false, false, false, "sum.cpp", new HashSet<string>(), null, null);
            // The cin read of n is wrapped in int.Parse because n is declared int.
            Assert.Contains("n = int.Parse(ConsoleInput.ReadToWhiteSpace(true));", converted);
            Assert.Contains("while (it.MoveNext())", converted);
            Assert.Contains("n += it.Current;", converted);
            // The iterator increment is removed because MoveNext in the loop condition already
            // advances the enumerator.
            Assert.DoesNotContain("it++", converted);
            // In the for loop the condition becomes p.MoveNext() and the increment part is left
            // empty.
            Assert.Contains("; p.MoveNext(); )", converted);
            // p->first on a map enumerator becomes p.Current.Key.
            Assert.Contains("n += p.Current.Key;", converted);
        }

        [Fact]
        public void SnippetWritesTheConsoleInputHelperClassAfterTheConvertedCode()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            // The window is started only after the terms and translation flags are set, and
            // command-line mode is switched on afterwards.
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                Common.CommandLineMode = true;
                form.OriginalCode = "void Read() { int n; std::cin >> n; }";
                SnippetConversion.Convert("", "", true);
                // Code that reads std::cin gets the ConsoleInput helper class written after it.
                Assert.Contains("internal static class ConsoleInput", form.ConvertedCode);
                form.OriginalCode = "int Twice(int x) { return x * 2; }";
                SnippetConversion.Convert("", "", true);
                // Converting code without cin in the same window must not keep the helper from the
                // previous conversion.
                Assert.DoesNotContain("class ConsoleInput", form.ConvertedCode);
                form.Close();
            }
        }
    }
}
