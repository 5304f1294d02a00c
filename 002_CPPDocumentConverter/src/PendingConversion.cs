// INTERIM: the conversion workers that frmMain calls; the conversion work joins them to the engine next.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class ConversionResults
{
    public static void Compare(string source, string target) => throw new NotImplementedException();

    public static void ShowMessages(string path) => throw new NotImplementedException();
}
