/*
 * LinePass runs the steps a snippet goes through before the final pass, under the file name
 * rough.cpp. It prepares the conversion, finds included symbols, normalizes the text, runs
 * type-name replacements for every ResolutionStage value, then runs LineConverter.FindTypes. Tests
 * append their own classes, with bare \r line ends, to shipped samples. They check output that
 * uses \r\n.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// Rules of the line pass (LineConverter) that its glue had lost, through the steps that a snippet
    /// runs before the final pass (whose evaluation line limit replaces every line).
    /// </summary>
    [Collection("Program")]
    public class EngineRoughTests
    {
        private static string LinePass(string code)
        {
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            CPlusPlusToCSharpConverter.CacheManager.FindIncludedSymbols();
            code = CPlusPlusToCSharpConverter.Preprocessor.NormalizeText(code, "rough.cpp");
            // Enum.GetValues yields the stages in order of their underlying values.
            foreach (ResolutionStage stage in Enum.GetValues(typeof(ResolutionStage)))
                CPlusPlusToCSharpConverter.NamespaceMapper.ProcessTypeNameReplacements(code, stage, true, false, "rough.cpp");
            return LineConverter.FindTypes(code, false, false, false, false, "rough.cpp", new HashSet<string>(), null, null);
        }

        [Fact]
        public void AClassOfOnlyPureVirtualMethodsBecomesAnInterface()
        {
            Samples.GetSourceAndTarget(Sample.PureVirtualMethods, out string code, out _);
            // Mixed has one method with a body, so it stays a class. Impl implements the
            // interface, so its override keyword must be dropped.
            string converted = LinePass(code + "\rclass Mixed\r{\rpublic:\r\tvirtual void Run() = 0;\r\tvoid Stop() {}\r};\rclass Impl : public PureVirtualMethods\r{\rpublic:\r\tvoid A() override {}\r};");

            Assert.Contains("public interface PureVirtualMethods", converted);
            // Interface members carry no access modifier.
            Assert.Contains("{\r\n    void A();\r\n    void B();\r\n}", converted);
            Assert.Contains("public class Mixed", converted);
            Assert.Contains("public void A()\r\n", converted);
            Assert.DoesNotContain("override", converted);
        }

        [Fact]
        public void ADeclspecPropertyBecomesAPropertyOfItsAccessorsBodies()
        {
            Samples.GetSourceAndTarget(Sample.DeclspecProperties, out string code, out _);
            string converted = LinePass(code + "\rclass Y\r{\rpublic:\r   __declspec(property(get=GetV, put=PutV)) double V;\r   double GetV();\r   void PutV(double v);\r};\rvoid Use(Y& y)\r{\r   y.V = y.V + 1;\r}");

            // Whitespace is collapsed so the property assertions ignore line breaks and
            // indentation.
            string flat = Regex.Replace(converted, @"\s+", " ");
            Assert.Contains("public int Size { get { return size_; } set { size_ = value; } }", flat);
            Assert.Contains("public int the_prop { set { i = value; } get { return i; } }", flat);
            Assert.DoesNotContain("get_Size", converted);
            // Y's accessors have no bodies here, so the property's uses become calls: the read
            // becomes GetV() and the assignment becomes PutV(...).
            Assert.Contains("y.PutV(y.GetV() + 1);", converted);
        }

        [Fact]
        public void ATrailingCommentStaysOnItsStatementsLine()
        {
            string converted = LinePass("void F()\n{\n    int x = 1; // note\n    x++; y++; // a; b\n}\n");

            // "x++; y++;" is split onto two lines, and the comment stays with the last statement;
            // the ';' inside the comment does not split it.
            Assert.Contains("    int x = 1; // note\r\n    x++;\r\n    y++; // a; b", converted);
        }

        [Fact]
        public void AWhileLoopOverAnIteratorBecomesAMoveNextLoop()
        {
            string converted = LinePass("void Show(std::vector<int>& v)\n{\n    std::vector<int>::iterator it = v.begin();\n    while (it != v.end())\n    {\n        int x = *it;\n        ++it;\n    }\n}\n");

            // "*it" becomes it.Current, and the "++it" step disappears into MoveNext.
            Assert.Contains("    while (it.MoveNext())\r\n    {\r\n        int x = it.Current;\r\n    }", converted);
        }
    }
}
