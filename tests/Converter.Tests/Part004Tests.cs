/*
 * Opens Python converter option dialogs without showing them, sets their private controls, runs
 * their OK handler directly, and checks that a fresh instance reloads the same choices. Forms are
 * created by reflection from the assembly that holds CSharpToPython.Samples. Private fields and
 * handlers are looked up by name on each form's own type.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class Part004Tests
{
    /// <summary>
    /// Passing true lets Activator use a non-public constructor; the type name must match exactly,
    /// or GetType returns null.
    /// </summary>
    static Form Open(string name) => (Form)Activator.CreateInstance(typeof(CSharpToPython.Samples).Assembly.GetType(name), true);

    /// <summary>
    /// Looks only at the form's own type, not at its base types.
    /// </summary>
    static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>
    /// Calls the OK handler with a null sender and empty arguments instead of clicking a button.
    /// </summary>
    static void ClickOK(Form form) => form.GetType().GetMethod("cmdOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

    [Fact]
    public void PropertyConversionDialogSavesTheNamingOnOkAndReloadsIt()
    {
        using (Form form = Open("CSharpToPython.PropertyConversionDialog"))
        {
            Field<RadioButton>(form, "optMethodsSnakeCase").Checked = true;
            Field<CheckBox>(form, "chkAddUnderscore").Checked = true;
            ClickOK(form);
        }
        using (Form form = Open("CSharpToPython.PropertyConversionDialog"))
        {
            Assert.True(Field<RadioButton>(form, "optMethodsSnakeCase").Checked);
            Assert.True(Field<CheckBox>(form, "chkAddUnderscore").Checked);
        }
    }

    [Fact]
    public void PythonMiscOptionsDialogSavesOnOkAndReloadsItsChoices()
    {
        using (Form form = Open("CSharpToPython.PythonConverter.frmMiscOptions"))
        {
            // Unchecking first makes the next assignment a real change, so its change handling
            // runs whatever the starting state was.
            Field<CheckBox>(form, "chkIncludeTypeHints").Checked = false;
            Field<CheckBox>(form, "chkIncludeTypeHints").Checked = true;
            // Turning type hints on checks the limit box.
            Assert.True(Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked);
            Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked = false;
            Field<CheckBox>(form, "chkWalrusOperator").Checked = false;
            Field<CheckBox>(form, "chkMatchCase").Checked = true;
            Field<CheckBox>(form, "chkBypassAssemblyResolutionDialogs").Checked = true;
            Field<RadioButton>(form, "optRegionRemove").Checked = true;
            Field<RadioButton>(form, "optSlashN").Checked = true;
            ClickOK(form);
        }
        using (Form form = Open("CSharpToPython.PythonConverter.frmMiscOptions"))
        {
            Assert.True(Field<CheckBox>(form, "chkIncludeTypeHints").Checked);
            Assert.False(Field<CheckBox>(form, "chkLimitOptionalTypeHintsToOuterLevel").Checked);
            Assert.False(Field<CheckBox>(form, "chkWalrusOperator").Checked);
            Assert.True(Field<CheckBox>(form, "chkMatchCase").Checked);
            Assert.True(Field<CheckBox>(form, "chkBypassAssemblyResolutionDialogs").Checked);
            Assert.True(Field<RadioButton>(form, "optRegionRemove").Checked);
            Assert.True(Field<RadioButton>(form, "optSlashN").Checked);
        }
        // Puts the shared line-ending setting back to false, so tests run later in the same
        // process start without it.
        Options.Formatting.UnixLineEndings = false;
    }
}
