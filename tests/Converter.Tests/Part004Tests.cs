using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class Part004Tests
{
    static readonly Type MiscOptionsForm = typeof(CSharpToPython.Samples).Assembly.GetType("CSharpToPython.PythonConverter.frmMiscOptions");

    static T Field<T>(Form form, string name) => (T)MiscOptionsForm.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    static Form Open() => (Form)Activator.CreateInstance(MiscOptionsForm, true);

    [Fact]
    public void PythonMiscOptionsDialogSavesOnOkAndReloadsItsChoices()
    {
        using (Form form = Open())
        {
            Field<CheckBox>(form, "chkIncludeTypeHints").Checked = false;
            Field<CheckBox>(form, "chkIncludeTypeHints").Checked = true;
            // Turning type hints on checks and enables the limit box.
            Assert.True(Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked);
            Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked = false;
            Field<CheckBox>(form, "chkWalrusOperator").Checked = false;
            Field<CheckBox>(form, "chkMatchCase").Checked = true;
            Field<CheckBox>(form, "chkBypassAssemblyResolutionDialogs").Checked = true;
            Field<RadioButton>(form, "optRegionRemove").Checked = true;
            MiscOptionsForm.GetMethod("cmdOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }
        using (Form form = Open())
        {
            Assert.True(Field<CheckBox>(form, "chkIncludeTypeHints").Checked);
            Assert.False(Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked);
            Assert.False(Field<CheckBox>(form, "chkWalrusOperator").Checked);
            Assert.True(Field<CheckBox>(form, "chkMatchCase").Checked);
            Assert.True(Field<CheckBox>(form, "chkBypassAssemblyResolutionDialogs").Checked);
            Assert.True(Field<RadioButton>(form, "optRegionRemove").Checked);
        }
    }
}
