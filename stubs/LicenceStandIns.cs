// STAND-IN: the decoders of the program's hidden text and the reader of its licence-data format.
// Neither is in the tree; nothing hidden is decoded here. Every member throws NotSupportedException.
using System;

namespace CPlusPlusToCSharpConverter
{
    internal static partial class StringUtility
    {
        public static string Decrypt(string text) => throw new NotSupportedException("Hidden text is not decoded in this build.");

        public static string DecodeFrom64(string text) => throw new NotSupportedException("Hidden text is not decoded in this build.");

        public static bool IsObfuscatedXml(string data) => throw new NotSupportedException("The licence-data format is not in this build.");
    }

    internal static class SignatureUtility
    {
        private static NotSupportedException Missing => new NotSupportedException("The licence-data format is not in this build.");

        public static string SignatureLine => throw Missing;
        public static bool HasNoExpiration => throw Missing;
        public static DateTime LastCheckedDate => throw Missing;
        public static long LicenseDateTicks => throw Missing;

        public static void GetCompanyRangeFromData(string data, out int rangeStart, out int rangeEnd) => throw Missing;

        public static bool DoesIncludeNoExpirationCode(string data, string company) => throw Missing;

        public static long GetBeginningTicksFromData(string data, out bool hasExpiredMarker, out bool isOriginBased) => throw Missing;
    }
}

internal static class ProductKeys
{
    public static string GetLicenseDataPage() => throw new NotSupportedException("Hidden text is not decoded in this build.");
}
