using System.IO;
using Xunit;

namespace Converter.Tests
{
    [Collection("Program")]
    public class Part001Tests
    {
        [Fact]
        public void ProjectGroupsOfAnImportedOptionsFileAreExportedAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "converter-tests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string imported = Path.Combine(folder, "imported.opt");
            File.WriteAllText(imported, "<options>\r\n  <project_groups>\r\n    <group>\r\n      <group_name>Tools</group_name>\r\n      <project_folder_pairs>\r\n" +
                "        <project_folder_pair>\r\n          <source_project>/src/a.csproj</source_project>\r\n          <target_folder>/out/a</target_folder>\r\n        </project_folder_pair>\r\n" +
                "      </project_folder_pairs>\r\n    </group>\r\n  </project_groups>\r\n</options>");
            Assert.True(WelvaRex.ImportFromFile(imported, out _));
            Assert.True(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
            Assert.False(WelvaRex.IsProjectInGroup("Tools", "/src/b.csproj"));

            string exported = Path.Combine(folder, "exported.opt");
            WelvaRex.ExportToFile(exported);
            File.WriteAllText(imported, "<options>\r\n  <project_groups>\r\n  </project_groups>\r\n</options>");
            Assert.True(WelvaRex.ImportFromFile(imported, out _));
            Assert.False(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
            Assert.True(WelvaRex.ImportFromFile(exported, out _));
            Assert.True(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
        }
    }
}
