/*
 * Tests for the project groups held in the options through WelvaRex. One test imports a group from
 * an options file, exports it and imports it back. The other edits a group with frmProjectGroup.
 * The group store is static, so the dialog test deletes the group it creates at the end.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The "Program" collection makes xUnit run these tests one after another with the other
    /// collections' tests, since all of them share the program's static state.
    /// </summary>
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
            // The imported file defines one group, Tools, whose only project is /src/a.csproj.
            Assert.True(WelvaRex.ImportFromFile(imported, out _));
            Assert.True(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
            Assert.False(WelvaRex.IsProjectInGroup("Tools", "/src/b.csproj"));

            string exported = Path.Combine(folder, "exported.opt");
            WelvaRex.ExportToFile(exported);
            // Importing a file with no groups leaves Tools without /src/a.csproj, so an import
            // replaces the existing groups.
            File.WriteAllText(imported, "<options>\r\n  <project_groups>\r\n  </project_groups>\r\n</options>");
            Assert.True(WelvaRex.ImportFromFile(imported, out _));
            Assert.False(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
            // Importing the exported file brings the project back, so an export writes the groups
            // out in a form that an import reads again.
            Assert.True(WelvaRex.ImportFromFile(exported, out _));
            Assert.True(WelvaRex.IsProjectInGroup("Tools", "/src/a.csproj"));
        }

        [Fact]
        public void ProjectGroupDialogRemovesUnderTheOldNameBeforeItRenames()
        {
            // The group Tools is created with one project, so the dialog opens with a single row
            // in its list.
            WelvaRex.AddProject("Tools", "/src/a.csproj", "/out/a");
            using (var dialog = new CSharpToCPlusPlus.frmProjectGroup("Tools"))
            {
                dialog.Show();
                ProgramRun.Part<TextBox>(dialog, "txtGroup").Text = "Renamed";
                var projects = ProgramRun.Part<ListView>(dialog, "lsvProjects");
                projects.Items[0].Selected = true;
                ProgramRun.Part<Button>(dialog, "cmdDeleteProject").PerformClick();
                // The project is deleted and the name is changed before OK, so OK has to save both
                // changes together.
                ProgramRun.Part<Button>(dialog, "cmdOK").PerformClick();
                Assert.Equal("Renamed", dialog.GroupName);
            }
            // After OK the group is no longer stored under the old name, and the renamed group
            // exists with no projects.
            Assert.False(WelvaRex.GroupExists("Tools"));
            Assert.True(WelvaRex.GroupExists("Renamed"));
            Assert.False(WelvaRex.HasProjects("Renamed"));
            // The renamed group is deleted so it does not carry over into other tests.
            WelvaRex.DeleteGroup("Renamed");
        }
    }
}
