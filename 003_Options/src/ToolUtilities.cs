/*
 * Sets up the static data of the converter's subsystems in a fixed order, then resets the data
 * gathered per conversion.
 */
using CodeModel;

public static partial class ToolUtilities
{
    public static void InitializeStaticData()
    {
        App.InitializeStaticData();
        Themes.LoadThemes();
        ProgramData.InitializeStaticData();
        Operators.InitializeOperators();
        Includes.InitializeStaticData();
        Notations.ResetNotations();
        Mappings.InitializeMappings();
        ControlStructures.InitializeControlStructures();
        BoostLibrariesData.InitializeLibraries();
        Comments.InitializeComments();
        ConversionNotes.Reset();
        TokenTranslator.InitializeStaticData();
        InitializeConversionData();
        UsingStatements.InitializeStaticData();
    }

    /// <summary>
    /// Clears data gathered during a conversion, such as misqualified identifiers, cleanup state
    /// and token translator state. InitializeStaticData also calls it, so
    /// ProgramData.InitializeStaticData runs twice there.
    /// </summary>
    public static void InitializeConversionData()
    {
        History.InitializeStaticData();
        ProgramData.InitializeStaticData();
        BoostLibrariesData.Reset();
        MisqualifiedIdentifiers.Reset();
        Cleanup.InitializeStaticData();
        Cleanup.Clear();
        TokenTranslator.Clear();
    }
}
