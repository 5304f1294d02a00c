/*
 * Each test feeds C++ text to LineConverter.ConvertCPlusCode after
 * ConversionCallManager.PrepareForConversion. It checks fragments with Contains, so each assertion
 * pins one rule rather than the whole output.
 */
using System.Collections.Generic;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The rules of the declaration, macro and type passes (CodeConversions, Macros, ExpressionLibrary) as the line pass
    /// (LineConverter) runs them.
    /// </summary>
    [Collection("Program")]
    public class DeclarationAndStatementTests
    {
        [Fact]
        public void ClassHeadersAndMembersBecomeCSharp()
        {
            // The source exercises several rules: base access specifiers are dropped, "= 0"
            // becomes abstract, and "final override" becomes "override sealed". "Base::" becomes
            // "base.", and "and"/"not" become "&&"/"!". The out-of-class body of Widget::Count is
            // expected inside the class.
            string code = "class Widget : public Base, private Helper\r\n{\r\npublic:\r\n    virtual double Area() const = 0;\r\n" +
                "    int Count() const;\r\n    virtual void Run() final override\r\n    {\r\n        Base::Run();\r\n        if (a and not b) {}\r\n    }\r\n};\r\n" +
                "int Widget::Count() const\r\n{\r\n    return count;\r\n}\r\nenum class Color { Red, Green };\r\n";

            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            string result = LineConverter.ConvertCPlusCode(code, false, true, false, true, "", new HashSet<string>(), null, null);

            Assert.Contains("class Widget : Base, Helper", result);
            Assert.Contains("public abstract double Area();", result);
            // The body written after the class is expected at class-member indentation, as a
            // public method.
            Assert.Contains("public int Count()\r\n    {\r\n        return count;\r\n    }", result);
            Assert.Contains("public override sealed void Run()", result);
            Assert.Contains("base.Run();", result);
            // "not b" keeps its space, giving "! b".
            Assert.Contains("if (a && ! b)", result);
            Assert.Contains("enum Color", result);
        }

        [Fact]
        public void StatementsBecomeCSharp()
        {
            string code = "int values[10];\r\nCircle* c = new Circle;\r\ndouble a = c->Area();\r\nif (nullptr == c) return;\r\n" +
                "int n = static_cast<int>(a * 2);\r\nstd::swap(x, y);\r\ndelete c;\r\n";

            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            string result = LineConverter.ConvertCPlusCode(code);

            Assert.Contains("int[] values = new int[10];", result);
            Assert.Contains("Circle c = new Circle();", result);
            Assert.Contains("double a = c.Area();", result);
            // The operands are swapped as well, so "nullptr == c" becomes "c == null".
            Assert.Contains("if (c == null)", result);
            Assert.Contains("int n = (int)(a * 2);", result);
            // std::swap becomes a tuple swap, and "delete c" becomes "c = null".
            Assert.Contains("(x, y) = (y, x);", result);
            Assert.Contains("c = null;", result);
        }
    }
}
