using System;

namespace CPlusPlusToCSharpConverter
{
    // App members that the option and licence dialogs of part 003 call, from App's flags and licence code.
    public static partial class App
    {
        public static bool TargetIsVB => DestinationIsVB;
        public static bool TargetIsPython => DestinationIsPython;
        public static bool TargetIsCSharp => DestinationIsCSharp;
        /// <summary>
        /// Always false, so no choice of target makes this true.
        /// </summary>
        public static bool TargetIsCSharpAlternate => false;
        public static bool TargetIsCpp => DestinationIsCPlus;
        public static bool TargetHasHeaderFiles => DestinationIsCPlus;
        /// <summary>
        /// Only C# and VB targets count as having properties; C++, Python and every other
        /// destination report lacking them.
        /// </summary>
        public static bool TargetLacksProperties => !DestinationIsCSharp && !DestinationIsVB;
        public static bool SourceIsCpp => SourceIsCPlus;
        public static bool IsCpp => DestinationIsCPlus;
        public static bool VBToCSharp => ConvertVBtoCSharp;
        public static bool CSharpToVB => ConvertCSharpToVB;

        public static bool IsPremium => IsLicenced;
        public static string LatestBuildDate => SupportInfo.LatestBuildDateText;
        public static string UserVersionBuildDateText => BuildDateText;
        public static string UserVersionBuildDate => BuildDateText;
        public static DateTime SubscriptionExpiryDate => LicenseAllowedUntilDate;
        public static string DueForRenewalText => RenewalDueText;
        /// <summary>
        /// Renewal is taken from the current licence: any licensed user who registers again is
        /// treated as renewing.
        /// </summary>
        public static bool IsRenewingRegistration => IsLicenced;
        public static string PreviousRegCode => RegistrationCode;

        /// <summary>
        /// Without the licence-data format in this build no code can be checked, so none is valid.
        /// </summary>
        public static bool IsValidRegistration(string regCode, string orderNumber)
        {
            try
            {
                return IsLicenseValid(regCode, orderNumber);
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        public static void SaveRegistration(string regCode, string orderNumber) => SaveLicenseeData(regCode, orderNumber);
    }
}
