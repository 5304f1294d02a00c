// Part 001's names for Common's help (HelpLauncher, HelpManager, HelpHelper).
internal static partial class Common
{
    public static void ShowTopic(string topic) => ShowHelp(topic);
    public static void ShowHelpTopic(string topic) => ShowHelp(topic);
}
