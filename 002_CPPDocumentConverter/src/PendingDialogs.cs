// INTERIM: the dialogs that frmMain opens; the dialog work joins them to the forms next.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class OptionDialogs
{
    public static string[] Names => new string[0];

    public static Form Create(string name, int tabIndex) => throw new NotImplementedException(name);

    public static bool AffectsSnippets(string name) => false;
}
