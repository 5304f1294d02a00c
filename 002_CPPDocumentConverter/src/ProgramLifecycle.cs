/// <summary>
/// Runs start-up, settings loading, saving, shutdown and conversion callbacks by calling other
/// subsystems in a fixed order. Initialize runs its setup chain and ends with InitializeSettings,
/// which is public and can also be called on its own; because both call
/// ConversionEngine.Options.Initialize, Initialize runs it twice. Shutdown calls Options.Shutdown
/// before Options.Cleanup, and Save calls Save on the window, splitter, replacement and option
/// state. Every conversion hook refreshes the status bar. Only OnAfterSnippetConversion goes
/// further: it resets the engine options, then shows results and updates notifications.
/// OnBeforeConversion ignores its code and position arguments.
/// </summary>
public static class ProgramLifecycle
{
    public static void Initialize()
    {
        App.Initialize();
        CommandLine.Parse();
        ConversionEngine.Options.Initialize();
        Logging.Start();
        History.Initialize();
        RecentFiles.Restore();
        Keywords.Initialize();
        Preferences.Prepare();
        TypeMappings.Build();
        Replacements.Load();
        Formatting.Initialize();

        InitializeSettings();
    }


    public static void InitializeSettings()
    {
        Theme.Initialize();
        ConversionEngine.Options.Initialize();
        Preferences.Load();
        UserSettings.Load();
        Layout.Initialize();
        Layout.Apply();
        Formatting.Apply();
    }

    internal static void Shutdown()
    {
        ConversionEngine.Options.Shutdown();
        ConversionEngine.Options.Cleanup();
    }

    internal static void Save()
    {
        MainWindowState.Save();
        SplitterState.Save();
        ReplacementSettings.Save();
        ConversionEngine.Options.Save();
    }

    internal static void OnBeforeConversion(System.Text.StringBuilder code, int position = -1)
    {
        StatusBar.Refresh();
    }

    internal static void OnAfterConversion()
    {
        StatusBar.Refresh();
    }

    internal static void OnAfterSnippetConversion()
    {
        StatusBar.Refresh();

        ConversionEngine.Options.Reset();

        ConversionResults.Show();
        Notifications.Update();
    }

    internal static void OnAfterFileConversion()
    {
        StatusBar.Refresh();
    }


    internal static void OnAfterProjectConversion()
    {
        StatusBar.Refresh();
    }
    internal static void OnAfterFolderConversion()
    {
        StatusBar.Refresh();
    }
}
