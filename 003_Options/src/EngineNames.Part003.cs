// The members that the System Headers page and frmMessageActivation call on the engine's include list and message list.
using System.Collections.Generic;
using System.Linq;

public static partial class Messages
{
    internal static IReadOnlyDictionary<Message, MessageItem> AllMessages => MessagesList;
}

public static partial class WelvaRex
{
    internal static bool IsSystemHeaderException(string headerName) => SystemHeaders.Contains(headerName);
    // Messages.IsMessageInList reads each message's flag from the user settings.
    internal static void RemoveMessageSetting(string messageKey) => DorbevoUser.RemoveValue(messageKey);
    internal static void SetMessageSetting(string messageKey, bool value) => DorbevoUser.SetValue(messageKey, value);
}
