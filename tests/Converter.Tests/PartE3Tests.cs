using System.Collections.Generic;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The passes of part 002's line pass that stand in the tree under readable names.
    /// </summary>
    [Collection("Program")]
    public class PartE3Tests
    {
        [Fact]
        public void LinePassReadsCinThroughTheConsoleInputHelperClass()
        {
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            _g198._g80();
            string code = "void Read()\n{\n    std::string s, t;\n    std::cin >> s >> std::noskipws >> t;\n    if (cin)\n        s = t;\n}\n";
            string converted = _g3930.FindTypes(code, false, false, false, false, "read.cpp", new HashSet<string>(), null, null);
            Assert.Contains("s = ConsoleInput.ReadToWhiteSpace(true);", converted);
            Assert.Contains("t = ConsoleInput.ReadToWhiteSpace(false);", converted);
            Assert.Contains("if (ConsoleInput.LastReadWasGood)", converted);
            Assert.Contains("internal static class ConsoleInput", CPlusPlusToCSharpConverter.ConversionGlobals.GetConvertedImplementations());
        }

        [Fact]
        public void LinePassDropsTheTypeAfterNewOnlyWhenTheOptionSaysSo()
        {
            bool saved = Options.CSharpOutputOptions.UseTargetTypedNew;
            try
            {
                string code = "void Make()\n{\n    Point p = new Point(1, 2);\n    Shape s = new Circle(3);\n}\n";
                Options.CSharpOutputOptions.UseTargetTypedNew = false;
                CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
                Assert.Contains("Point p = new Point(1, 2);", _g3930.FindTypes(code, false, false, false, false, "make.cpp", new HashSet<string>(), null, null));
                Options.CSharpOutputOptions.UseTargetTypedNew = true;
                string converted = _g3930.FindTypes(code, false, false, false, false, "make.cpp", new HashSet<string>(), null, null);
                Assert.Contains("Point p = new(1, 2);", converted);
                Assert.Contains("Shape s = new Circle(3);", converted);
            }
            finally
            {
                Options.CSharpOutputOptions.UseTargetTypedNew = saved;
            }
        }
    }
}
