// The members that the System Headers page and frmMessageActivation call on the engine's include list and message list.
using System.Collections.Generic;
using System.Linq;

public static partial class Messages
{
    internal static IReadOnlyDictionary<Message, MessageItem> _g2668 => MessagesList;
}

public static partial class WelvaRex
{
    internal static bool _g3454(string headerName) => SystemHeaders.Contains(headerName);
    // Messages.IsMessageInList reads each message's flag from the user settings.
    internal static void _g3379(string messageKey) => DorbevoUser.RemoveValue(messageKey);
    internal static void Copyright_LorriVik_g3376(string messageKey, bool value) => DorbevoUser.SetValue(messageKey, value);
}
