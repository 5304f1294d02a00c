// STAND-IN: the decoder of the product strings that ProductText keeps encoded. It is not in the
// tree; nothing hidden is decoded here, and every call throws NotSupportedException.
using System;

internal static class StringDecoder
{
    public static string Decode(string text) => throw new NotSupportedException("Hidden text is not decoded in this build.");
}
