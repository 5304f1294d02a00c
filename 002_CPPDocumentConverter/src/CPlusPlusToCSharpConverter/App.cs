/*
 * Holds the converter's fixed direction flags and the application-wide mutable state, and answers
 * product, language, file-extension and settings-folder questions from those flags. It also tracks
 * license state: ReadLicenseFeature loads stored license data, validates it and checks the
 * subscription period, and only when every check passes does it leave evaluation mode. The static
 * fields are shared by every caller; the flags chosen at build time decide every if/else chain
 * below. CheckFileSize wraps converted output in an evaluation banner when the limit is exceeded.
 * The conversion-update methods keep a start time and a message list that only
 * ClearConversionUpdateProcess resets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        #region Constants

        /// <summary>
        /// Compared against CurrentFullVersion in CheckFileSize, and also used there as the width
        /// of the '=' rule lines in the evaluation banner.
        /// </summary>
        private const int RequiredFullVersion = 100;

        #endregion

        #region Public Fields

        public const string ProgramVersion = "24.1.28";

        // There can only ONE be set to true here:
        public static readonly bool ConvertVBtoCSharp = false;
        public static readonly bool ConvertCSharpToVB = false;
        public static readonly bool ConvertJavaToCSharp = false;
        public static readonly bool ConvertJavaToCPlus = false;
        public static readonly bool ConvertJavaToPython = false;
        public static readonly bool ConvertToCSharp = true;
        public static readonly bool ConvertToJava = false;
        public static readonly bool ConvertToPython = false;
        public static readonly bool ConvertCSharpToCPlus = false;
        public static readonly bool ConvertCSharpToJava = false;
        public static readonly bool ConvertCSharpToPython = false;

        public static readonly bool SourceIsVB = false;
        public static readonly bool SourceIsCPlus = true;
        public static readonly bool SourceIsJava = false;
        public static readonly bool SourceIsCSharp = false;
        public static readonly bool DestinationIsVB = false;
        public static readonly bool DestinationIsCPlus = false;
        public static readonly bool DestinationIsJava = false;
        public static readonly bool DestinationIsCSharp = true;
        public static readonly bool DestinationIsPython = false;
        /// <summary>
        /// These derived flags are computed once from the Source/Destination flags above, so with a
        /// C++ source and a C# destination, InvolvesCPlus and InvolvesCSharp are true and the other
        /// two are false.
        /// </summary>
        public static readonly bool InvolvesVB = SourceIsVB || DestinationIsVB;
        public static readonly bool InvolvesCPlus = SourceIsCPlus || DestinationIsCPlus;
        public static readonly bool InvolvesJava = SourceIsJava || DestinationIsJava;
        public static readonly bool InvolvesCSharp = SourceIsCSharp || DestinationIsCSharp;
        /// <summary>
        /// Only the Java/C# to Java/C#/C++ directions count here; with the current flags all four
        /// terms are false.
        /// </summary>
        public static readonly bool ConvertFromJavaOrCSharp = ConvertJavaToCSharp || ConvertCSharpToJava || ConvertJavaToCPlus || ConvertCSharpToCPlus;

        #endregion

        #region Private Static Fields

        /// <summary>
        /// Sentinel stored in licenseData when no license is present; IsLicenced treats both this
        /// value and an empty string as unlicensed.
        /// </summary>
        private const string MissingLicenseData = "missing";
        private static string licenseData = "";
        private static string licenseCompany = "";
        /// <summary>
        /// Ticks of the moment SaveLicenseeData ran, or the persisted value that ReadLicenseFeature
        /// loads; 0 means unknown, and the expiry checks skip any origin-based rule while it is 0.
        /// </summary>
        private static long subscriptionOriginTicks = 0;

        // note that this should just be a DateTime type, but using a long type ensures that we're using the right integer type:
        private static readonly long currentVersionDateTicks = 638420383138384602; // 2024/01/28

        /// <summary>
        /// Set by SetLicenseRelatedMessage and reset only by ClearConversionUpdateProcess, together
        /// with the two message lists.
        /// </summary>
        private static bool hasLicenseRelatedMessage = false;
        private static readonly List<string> licenseRelatedMessages = new List<string>();
        private static readonly List<string> licenseRelatedMessageStacks = new List<string>();

        /// <summary>
        /// Zero means "not yet computed"; CurrentFullVersion fills it lazily on first read.
        /// </summary>
        private static int fullVersion = 0; // backing variable

        private static bool wantsToStop = false;

        #region Conversion update check

        /// <summary>
        /// While true, WantsToStop reports true, so a running conversion loop exits at its next
        /// stop check.
        /// </summary>
        private static bool isConversionUpdateProcess = false;
        /// <summary>
        /// Time of the first SetIsConversionUpdateProcess call since the last clear; later calls
        /// measure against it.
        /// </summary>
        private static DateTime? firstAttemptDate = null;

        #endregion

        #endregion

        public static string CommandLineProject { get; private set; }

        public static void SetCommandLineProject(string value)
        {
            CommandLineProject = value;
        }

        public static string CommandLineOutput { get; private set; }

        public static void SetCommandLineOutput(string value)
        {
            CommandLineOutput = value;
        }

        public static void SetIsEvaluationMode(bool value)
        {
            IsEvaluationMode = value;
        }

        public static bool IsBackwardCompatible { get; private set; }

        public static void SetIsBackwardCompatible(bool value)
        {
            IsBackwardCompatible = value;
        }

        public static bool IsEvaluationLimitReached { get; private set; }

        public static void ClearEvaluationLimitReached()
        {
            IsEvaluationLimitReached = false;
        }

        public static bool RefreshOnStartup { get; private set; }

        public static void SetRefreshOnStartup(bool value)
        {
            RefreshOnStartup = value;
        }

        /// <summary>
        /// Starts true, and only ReadLicenseFeature (after all its checks pass) or
        /// SetIsEvaluationMode turns it off.
        /// </summary>
        public static bool IsEvaluationMode { get; private set; } = true;

        #region Static Read-Only Properties

        public static DateTime CurrentVersionDate
        {
            get
            {
                return new DateTime(currentVersionDateTicks);
            }
        }

        public static string CompanyName
        {
            get { return "Quarkwell Labs"; }
        }

        public static string ProductName
        {
            get
            {
                // Checked in a fixed order, so the first true Convert flag wins; if none is set
                // the name is an empty string, which also leaves HelpFilePath and the settings
                // folder name without a product part.
                if (ConvertToCSharp)
                {
                    return "C++ to C# Converter";
                }
                else if (ConvertToJava)
                {
                    return "C++ to Java Converter";
                }
                else if (ConvertToPython)
                {
                    return "C++ to Python Converter";
                }
                else if (ConvertCSharpToCPlus)
                {
                    return "C# to C++ Converter";
                }
                else if (ConvertCSharpToJava)
                {
                    return "C# to Java Converter";
                }
                else if (ConvertCSharpToPython)
                {
                    return "C# to Python Converter";
                }
                else if (ConvertVBtoCSharp)
                {
                    return "Instant C#";
                }
                else if (ConvertCSharpToVB)
                {
                    return "Instant VB";
                }
                else if (ConvertJavaToCPlus)
                {
                    return "Java to C++ Converter";
                }
                else if (ConvertJavaToCSharp)
                {
                    return "Java to C# Converter";
                }
                else if (ConvertJavaToPython)
                {
                    return "Java to Python Converter";
                }
                return "";
            }
        }

        private static string CurrentLocation
        {
            get
            {
                return Environment.CurrentDirectory;
            }
        }

        public static string HelpFilePath
        {
            get
            {
                // Uses the same flag order as ProductName and joins the working directory with a
                // backslash-separated file name; it returns an empty string when no Convert flag
                // is set.
                if (ConvertToCSharp)
                {
                    return CurrentLocation + @"\cplusplus-to-csharp-help.html";
                }
                else if (ConvertToJava)
                {
                    return CurrentLocation + @"\cplusplus-to-java-help.html";
                }
                else if (ConvertToPython)
                {
                    return CurrentLocation + @"\cplusplus-to-python-help.html";
                }
                else if (ConvertCSharpToCPlus)
                {
                    return CurrentLocation + @"\csharp-to-cplusplus-help.html";
                }
                else if (ConvertCSharpToJava)
                {
                    return CurrentLocation + @"\csharp-to-java-help.html";
                }
                else if (ConvertCSharpToPython)
                {
                    return CurrentLocation + @"\csharp-to-python-help.html";
                }
                else if (ConvertVBtoCSharp)
                {
                    return CurrentLocation + @"\instant-csharp-help.html";
                }
                else if (ConvertCSharpToVB)
                {
                    return CurrentLocation + @"\instant-vb-help.html";
                }
                else if (ConvertJavaToCPlus)
                {
                    return CurrentLocation + @"\java-to-cplusplus-help.html";
                }
                else if (ConvertJavaToCSharp)
                {
                    return CurrentLocation + @"\java-to-csharp-help.html";
                }
                else if (ConvertJavaToPython)
                {
                    return CurrentLocation + @"\java-to-python-help.html";
                }
                return "";
            }
        }

        private static int CurrentFullVersion
        {
            get
            {
                // Decodes and parses the stored value once and caches it; a malformed value makes
                // int.Parse throw on this first read.
                if (fullVersion == 0)
                {
                    fullVersion = int.Parse(StringUtility.Decrypt(StringUtility.DecodeFrom64("goezWzaotioD")));
                }
                return fullVersion;
            }
        }

        #endregion

        #region Static Properties

        [DebuggerHidden]
        public static string VersionMessageDisclaimer
        {
            get
            {
                // Assembled from translated fragments plus ProductName and CurrentFullVersion; the
                // ending depends on IsBackwardCompatible.
                string result = "The " + Translation.ThisVersion() + " of " + ProductName + " " + Translation.IsBuiltForEvaluationPurposesOnly() + " to " + CurrentFullVersion.ToString() + " ";

                if (IsBackwardCompatible)
                {
                    return result + Translation.LicensesOfTheFullVersionDoNotApply() + ".";
                }
                return result + Translation.EachTimeYouStartThisVersion() + ".";
            }
        }

        [DebuggerHidden]
        internal static bool CheckFileSize(int x, StringBuilder stringBuilder)
        {
            // Returning true here leaves the builder untouched; the size comparison below runs
            // only when the decoded value equals RequiredFullVersion.
            if (CurrentFullVersion != App.RequiredFullVersion)
            {
                return true;
            }

            // Past the guard above CurrentFullVersion is 100, so x of 101 or more triggers the
            // banner while x of 100 or less returns false with no change.
            if (x > CurrentFullVersion)
            {
                IsEvaluationLimitReached = true;
                // Each rule line is 100 '=' characters after the comment leader.
                int addSpace = RequiredFullVersion;

                string commentLeader;
                if (DestinationIsPython)
                {
                    commentLeader = "#";
                }
                else
                {
                    commentLeader = CommentSymbols.DoubleSlash;
                }

                // Every banner line starts with the comment leader so the inserted text stays a
                // comment in the destination language: "#" for Python, the double-slash symbol
                // otherwise.
                string header = commentLeader + " " + "".PadRight(addSpace, '=') + "\r\n" +
                    commentLeader + " " + App.VersionMessageDisclaimer + "\r\n\r\n" +
                    commentLeader + " " + Translation.Sincerely() + ":\r\n" +
                    commentLeader + " " + SignatureUtility.SignatureLine + "\r\n" +
                    commentLeader + " " + "".PadRight(addSpace, '=') + "\r\n\r\n";
                // Inserted at index 0 so the header precedes all converted code; the footer is
                // appended so it ends up after it.
                stringBuilder.Insert(0, header);

                string footer = "\r\n\r\n" + commentLeader + " " + "".PadRight(addSpace, '=') + "\r\n" +
                    commentLeader + " " + Translation.EndOfConversion() + " of " + ProductName + ".\r\n\r\n" +
                    commentLeader + " " + Translation.Sincerely() + ":\r\n" +
                    commentLeader + " " + SignatureUtility.SignatureLine + "\r\n" +
                    commentLeader + " " + "".PadRight(addSpace, '=') + "\r\n";
                stringBuilder.Append(footer);

                return true;
            }
            return false;
        }

        public static string HelperClassPackageName
        {
            get
            {
                return "dorbevo";
            }
        }

        public static void SetWantsToStop()
        {
            wantsToStop = true;
        }

        public static bool WantsToStop
        {
            get
            {
                // True either while a conversion-update process is active or once SetWantsToStop
                // has been called.
                if (isConversionUpdateProcess || wantsToStop)
                {
                    return true;
                }
                return false;
            }
        }

        internal static bool HasLicenseRelatedMessage
        {
            get
            {
                return hasLicenseRelatedMessage;
            }
        }

        internal static void SetLicenseRelatedMessage(string message, string messageStack)
        {
            // Each call appends one message and its stack at matching indexes, so the two lists
            // stay the same length.
            hasLicenseRelatedMessage = true;
            licenseRelatedMessages.Add(message);
            licenseRelatedMessageStacks.Add(messageStack);
        }

        public static IReadOnlyList<string> LicenseRelatedMessages
        {
            get
            {
                return licenseRelatedMessages;
            }
        }

        public static IReadOnlyList<string> LicenseRelatedMessageStacks
        {
            get
            {
                return licenseRelatedMessageStacks;
            }
        }

        public static void SetIsConversionUpdateProcess(out bool isDateProblem)
        {
            isDateProblem = false;

            isConversionUpdateProcess = true;
            // The first call after a clear records the time; a repeated call with no clear in
            // between compares the seconds component of the elapsed time with 5 and reports a date
            // problem when it is larger.
            if (!firstAttemptDate.HasValue)
            {
                firstAttemptDate = DateTime.Now;
            }
            else if ((DateTime.Now - firstAttemptDate.Value).Seconds > 5)
            {
                isDateProblem = true;
            }

            // Runs on every call, whether or not a date problem was reported.
            ConversionCallManager.PrepareForConversion();
        }

        public static void ClearConversionUpdateProcess()
        {
            // Resets everything SetIsConversionUpdateProcess and SetLicenseRelatedMessage
            // accumulated, so the next update process starts a fresh timing window and an empty
            // message list.
            isConversionUpdateProcess = false;
            firstAttemptDate = null;
            hasLicenseRelatedMessage = false;

            licenseRelatedMessages.Clear();
            licenseRelatedMessageStacks.Clear();
        }

        public static string DistroDateVersion
        {
            get
            {
                return "Current version date: " + new DateTime(currentVersionDateTicks).ToLongDateString();
            }
        }

        public static bool IsLicenced
        {
            get
            {
                // Empty data and the "missing" sentinel both count as unlicensed.
                return licenseData.Length > 0 && licenseData != MissingLicenseData;
            }
        }

        [DebuggerHidden]
        public static string LicenseeData
        {
            get
            {
                return licenseData;
            }
        }

        [DebuggerHidden]
        public static string LicenseeCompany
        {
            get
            {
                return licenseCompany;
            }
        }

        [DebuggerHidden]
        public static void RevokeLicense()
        {
            // Deletes the stored blocked flag, then records the current data under the revoked key
            // so IsLicenseDataValid rejects that exact data from then on.
            SettingsStorage.DeleteStorageForKey(Translation.LicenseBlockedKey(), true);
            SettingsStorage.SaveStringForKey(Translation.RevokedLicenseDataKey(), licenseData);

            // Must run after the save above, because ClearLicenseInfo overwrites licenseData with
            // the sentinel.
            ClearLicenseInfo();
        }

        [DebuggerHidden]
        public static bool IsLicenseBlocked
        {
            get
            {
                return SettingsStorage.GetBoolForKey(Translation.LicenseBlockedKey(), false);
            }
        }

        [DebuggerHidden]
        private static void ClearLicenseInfo()
        {
            // Resets the in-memory license to the sentinel and removes the three persisted keys
            // written by SaveLicenseeData.
            licenseData = MissingLicenseData;
            licenseCompany = "";
            subscriptionOriginTicks = 0;

            SettingsStorage.DeleteStringForKey(Translation.LicenseDataKey());
            SettingsStorage.DeleteStringForKey(Translation.LicenseCompanyKey());
            SettingsStorage.DeleteStringForKey(Translation.LicenseOriginKey());
        }

        [DebuggerHidden]
        public static void ReadLicenseFeature(out string additionalMessage)
        {
            additionalMessage = "";
            // The company is read first because the validity check below needs it together with
            // the data.
            licenseCompany = SettingsStorage.GetStringForKey(Translation.LicenseCompanyKey(), "");

            // With no stored data the method returns here and IsEvaluationMode stays as it was.
            licenseData = SettingsStorage.GetStringForKey(Translation.LicenseDataKey(), MissingLicenseData);
            if (licenseData == MissingLicenseData)
            {
                return;
            }

            // A blocked license also leaves evaluation mode unchanged, but unlike invalid data it
            // is not cleared.
            if (IsLicenseBlocked)
            {
                return;
            }

            // For invalid data the rejected value is handed back through additionalMessage before
            // ClearLicenseInfo replaces it with the sentinel.
            if (!IsLicenseDataValid(licenseData, licenseCompany))
            {
                additionalMessage = licenseData;
                ClearLicenseInfo();
                return;
            }

            // The origin must be loaded before IsSubscriptionExpired runs, since several expiry
            // rules depend on it.
            subscriptionOriginTicks = SettingsStorage.GetLongForKey(Translation.LicenseOriginKey(), 0);
            // An expired subscription keeps the loaded data but leaves evaluation mode on.
            if (IsSubscriptionExpired)
            {
                return;
            }

            // Reached only when data is present, not blocked, valid and not expired.
            IsEvaluationMode = false;
        }

        [DebuggerHidden]
        public static void SaveLicenseeData(string data, string company)
        {
            licenseData = data;
            licenseCompany = company;
            // The subscription origin is the save time, which later feeds LicenseAllowedUntilDate
            // and IsSubscriptionExpired; saving does not itself change IsEvaluationMode.
            subscriptionOriginTicks = DateTime.Now.Ticks;

            SettingsStorage.SaveStringForKey(Translation.LicenseDataKey(), licenseData);
            SettingsStorage.SaveStringForKey(Translation.LicenseCompanyKey(), licenseCompany);
            SettingsStorage.SaveLongForKey(Translation.LicenseOriginKey(), subscriptionOriginTicks);
        }

        [DebuggerHidden]
        private static bool IsCompanyInDataRange(string data, string company)
        {
            SignatureUtility.GetCompanyRangeFromData(data, out int rangeStart, out int rangeEnd);
            // For a range 100 to 200, company "150" passes and "250" fails; a non-numeric company
            // or a non-positive range bound skips the check.
            if (rangeStart > 0 && rangeEnd > 0 && int.TryParse(company, out int companyNumber))
            {
                return companyNumber >= rangeStart && companyNumber <= rangeEnd;
            }
            // Falling through means the range could not be applied, and the data is accepted as
            // far as this check goes.
            return true;
        }

        [DebuggerHidden]
        private static bool IsLicenseDataValid(string data, string company)
        {
            // Empty data fails before any storage lookup.
            if (data.Length == 0)
            {
                return false;
            }

            // Data equal to the value stored under the revoked key is rejected, matching what
            // RevokeLicense and the no-expiration branch below record.
            if (SettingsStorage.GetStringForKey(Translation.RevokedLicenseDataKey(), "") == data)
            {
                return false;
            }

            // Data carrying the no-expiration code is recorded as revoked before being rejected,
            // so the revoked-key check also fails it on later calls.
            if (SignatureUtility.DoesIncludeNoExpirationCode(data, company))
            {
                SettingsStorage.SaveStringForKey(Translation.RevokedLicenseDataKey(), data);
                return false;
            }

            // Passing all earlier checks, validity comes down to this format test on the data.
            return StringUtility.IsObfuscatedXml(data);
        }

        [DebuggerHidden]
        public static DateTime LicenseAllowedUntilDate
        {
            get
            {
                // Unlicensed, or licensed data with no start date and no origin basis, falls
                // through to DateTime.MinValue, which LicenseAllowedUntilMessage treats as "no
                // date".
                if (IsLicenced)
                {
                    long dataTicks = SignatureUtility.GetBeginningTicksFromData(licenseData, out _, out bool isOriginBased);
                    if (dataTicks > 0)
                    {
                        if ((licenseCompany == "13383") && StringHelper.Contains(licenseData, "86341KV"))
                        {
                            // special case for a specific license:
                            return new DateTime(2024, 11, 4);
                        }

                        // extraTicks is the length of the calendar month from now, 28 to 31 days
                        // depending on the current date, obtained by subtracting now from now plus
                        // one month.
                        DateTime dateA = DateTime.Now;
                        dateA = dateA.AddMonths(1);
                        long extraTicks = dateA.Ticks;
                        dateA = DateTime.Now;
                        extraTicks -= dateA.Ticks;
                        // An origin earlier than the data start plus one month sets the end date
                        // from the origin: with data starting on day D and saved on D+10 days, the
                        // result is origin plus one year; saved on D+40 days, it falls through to
                        // D plus one year plus one month.
                        if ((subscriptionOriginTicks > 0) && (subscriptionOriginTicks < dataTicks + extraTicks))
                        {
                            return new DateTime(subscriptionOriginTicks + OneYear1GraceTime);
                        }
                        return new DateTime(dataTicks + OneYear1GraceTime + extraTicks);
                    }
                    else if (isOriginBased)
                    {
                        // Origin-based data without a start date counts one year from the stored
                        // origin.
                        return new DateTime(subscriptionOriginTicks + OneYear1GraceTime);
                    }
                }
                return DateTime.MinValue;
            }
        }

        [DebuggerHidden]
        public static string LicenseAllowedUntilMessage
        {
            get
            {
                DateTime allowedDate = LicenseAllowedUntilDate;
                // MinValue from LicenseAllowedUntilDate means there is no date to report, so the
                // message is empty.
                if (allowedDate == DateTime.MinValue)
                {
                    return "";
                }

                if (IsSubscriptionExpired)
                {
                    return "Your one-year subscription license expired on " + allowedDate.ToLongDateString() + ".";
                }
                else
                {
                    return "Your one-year subscription license expires on " + allowedDate.ToLongDateString() + ".";
                }
            }
        }

        [DebuggerHidden]
        public static bool IsLicenseDateAfterVersionDate
        {
            get
            {
                // Both sides are raw ticks, so this is a strict later-than comparison with the
                // build's version date.
                return SignatureUtility.LicenseDateTicks > currentVersionDateTicks;
            }
        }

        [DebuggerHidden]
        public static bool IsLicenseDateAfterVersionDatePlus3Days
        {
            get
            {
                DateTime buildDate = new DateTime(currentVersionDateTicks);
                // Same test as above but with the version date moved three days later.
                DateTime build3DayAdjustmentDate = buildDate.AddDays(3);
                return SignatureUtility.LicenseDateTicks > build3DayAdjustmentDate.Ticks;
            }
        }

        private static long OneYear1GraceTime
        {
            get
            {
                // Returns the tick length of the year starting now, 365 or 366 days depending on
                // the current date, by subtracting now from now plus one year.
                DateTime dateA = DateTime.Now;
                dateA = dateA.AddYears(1);
                long ticksA = dateA.Ticks;

                DateTime dateB = DateTime.Now;
                return ticksA - dateB.Ticks;
            }
        }

        [DebuggerHidden]
        public static bool IsSubscriptionExpired
        {
            get
            {
                if (IsLicenced)
                {
                    // Licenses flagged with no expiration are never expired, whatever their dates.
                    if (SignatureUtility.HasNoExpiration)
                    {
                        return false;
                    }

                    // One month's worth of ticks from now, used as slack on top of the one-year
                    // period as in LicenseAllowedUntilDate.
                    DateTime dateA = DateTime.Now;
                    dateA = dateA.AddMonths(1);
                    long extraTicks = dateA.Ticks;
                    dateA = DateTime.Now;
                    extraTicks -= dateA.Ticks;
                    // Also reports whether the data carries an expired marker and whether it is
                    // origin-based; both are used only when no start ticks are found.
                    long dataTicks = SignatureUtility.GetBeginningTicksFromData(licenseData, out bool hasExpiredMarker, out bool isOriginBased);

                    if (dataTicks > 0)
                    {
                        if ((licenseCompany == "13383") && StringHelper.Contains(licenseData, "86341KV"))
                        {
                            DateTime dateC = DateTime.Now;
                            long ticksC = dateC.Ticks;
                            DateTime conversionEnd = new DateTime(2024, 11, 4);
                            if (ticksC > conversionEnd.Ticks)
                            {
                                return true;
                            }
                            return false;
                        }

                        // One extra day is added to the deadlines in this branch, so expiry begins
                        // a day after the date shown by LicenseAllowedUntilDate.
                        dateA = DateTime.Now;
                        dateA = dateA.AddDays(1);
                        long ticksA = dateA.Ticks;
                        dateA = DateTime.Now;
                        long extraDayTicks = ticksA - dateA.Ticks;

                        // Same origin-versus-start choice as LicenseAllowedUntilDate: an origin
                        // within one month of the data start counts from the origin, otherwise
                        // from the data start plus a month.
                        if ((subscriptionOriginTicks > 0) && (subscriptionOriginTicks < (dataTicks + extraTicks)))
                        {
                            dateA = DateTime.Now;
                            if (dateA.Ticks > subscriptionOriginTicks + OneYear1GraceTime + extraDayTicks)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            dateA = DateTime.Now;
                            // Example: with data starting at D and no usable origin, it is expired
                            // once now passes D plus one year plus one month plus one day.
                            if (dateA.Ticks > dataTicks + OneYear1GraceTime + extraTicks + extraDayTicks)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Without start ticks, an explicit expired marker decides immediately.
                        if (hasExpiredMarker)
                        {
                            return true;
                        }
                        else if (subscriptionOriginTicks > 0)
                        {
                            // The last checked date, when set, is compared against origin plus one
                            // year plus one month.
                            if (SignatureUtility.LastCheckedDate != DateTime.MinValue)
                            {
                                dateA = SignatureUtility.LastCheckedDate;
                                if (dateA.Ticks > (subscriptionOriginTicks + OneYear1GraceTime + extraTicks))
                                {
                                    return true;
                                }
                            }
                            // Also expired when the build's version date is itself past origin
                            // plus one year plus one month.
                            if (currentVersionDateTicks > (subscriptionOriginTicks + OneYear1GraceTime + extraTicks))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        [DebuggerHidden]
        public static bool IsLicenseValid(string data, string company)
        {
            // All three conditions must hold: valid data, company inside the data's range (or no
            // range) and no stored block.
            return IsLicenseDataValid(data, company) && IsCompanyInDataRange(data, company) && !IsLicenseBlocked;
        }

        public static ProgrammingLanguage DestinationProgrammingLanguage
        {
            get
            {
                if (DestinationIsCSharp)
                {
                    return ProgrammingLanguage.CSharpCode;
                }
                else if (DestinationIsVB)
                {
                    return ProgrammingLanguage.VBCode;
                }
                else if (DestinationIsJava)
                {
                    return ProgrammingLanguage.JavaCode;
                }
                else if (DestinationIsCPlus)
                {
                    return ProgrammingLanguage.CPlusCode;
                }
                else if (DestinationIsPython)
                {
                    return ProgrammingLanguage.PythonCode;
                }
                // Fallback when no Destination flag is set.
                return ProgrammingLanguage.FooCode;
            }
        }

        public static ProgrammingLanguage SourceProgrammingLanguage
        {
            get
            {
                if (SourceIsCSharp)
                {
                    return ProgrammingLanguage.CSharpCode;
                }
                else if (SourceIsVB)
                {
                    return ProgrammingLanguage.VBCode;
                }
                else if (SourceIsJava)
                {
                    return ProgrammingLanguage.JavaCode;
                }
                else if (SourceIsCPlus)
                {
                    return ProgrammingLanguage.CPlusCode;
                }
                // Fallback when no Source flag is set; Python is not checked as a source.
                return ProgrammingLanguage.FooCode;
            }
        }

        public static string SourceAbbreviation
        {
            get
            {
                if (SourceIsCSharp)
                {
                    return "C#";
                }
                else if (SourceIsVB)
                {
                    return "VB";
                }
                else if (SourceIsJava)
                {
                    return "Java";
                }
                else if (SourceIsCPlus)
                {
                    return "C++";
                }
                return "";
            }
        }

        public static string DestinationAbbreviation
        {
            get
            {
                if (DestinationIsCSharp)
                {
                    return "C#";
                }
                else if (DestinationIsVB)
                {
                    return "VB";
                }
                else if (DestinationIsJava)
                {
                    return "Java";
                }
                else if (DestinationIsCPlus)
                {
                    return "C++";
                }
                else if (DestinationIsPython)
                {
                    return "Python";
                }
                return "";
            }
        }

        public static string SourceExtension
        {
            get
            {
                if (SourceIsCSharp)
                {
                    return ".cs";
                }
                else if (SourceIsVB)
                {
                    return ".vb";
                }
                else if (SourceIsJava)
                {
                    return ".java";
                }
                // No C++ branch here, so a C++ source, the current configuration, yields an empty
                // extension.
                return "";
            }
        }

        public static string CodeFileExtension
        {
            get
            {
                if (DestinationIsCSharp)
                {
                    return ".cs";
                }
                else if (DestinationIsVB)
                {
                    return ".vb";
                }
                else if (DestinationIsJava)
                {
                    return ".java";
                }
                else if (DestinationIsCPlus)
                {
                    // A C++ destination gets no single code extension.
                    return "";
                }
                else if (DestinationIsPython)
                {
                    return ".py";
                }
                return "";
            }
        }

        public static string SourceProjectFileExtension
        {
            get
            {
                if (SourceIsCSharp)
                {
                    return ".csproj";
                }
                else if (SourceIsVB)
                {
                    return ".vbproj";
                }
                return "";
            }
        }

        public static string DestinationProjectFileExtension
        {
            get
            {
                if (DestinationIsCSharp)
                {
                    return ".csproj";
                }
                else if (DestinationIsVB)
                {
                    return ".vbproj";
                }
                return "";
            }
        }

        private static string globalSettingsFolder = null; // cache value

        public static string GlobalSettingsFolder
        {
            get
            {
                // The cached path is reused once set; a null result is not cached, so a later read
                // tries all three locations again.
                if (globalSettingsFolder != null)
                {
                    return globalSettingsFolder;
                }

                // get the path to the user's AppData folder:

                //  the final folder hierarchy tree we want to build:
                var folder =
                    // first the company specific folder
                    System.IO.Path.DirectorySeparatorChar + App.CompanyName + " Inc" +

                    // then the application specific folder
                    System.IO.Path.DirectorySeparatorChar + App.ProductName;

                // Tries three special folders in turn, roaming application data, then local, then
                // common, moving on when a lookup throws or returns an empty path; each success
                // appends the company and product folders.
                bool isEnvironmentFolderProblem = false;
                try
                {
                    // first, try getting the install location (the call can throw a SecurityException):
                    string environmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                    // ensure the value is not null or empty (since this environment variable is not always set):
                    if (String.IsNullOrEmpty(environmentFolder))
                    {
                        // this will trigger the next path attempts
                        isEnvironmentFolderProblem = true;
                    }
                    else
                    {
                        // append the "hard-coded" path to the data folder:
                        globalSettingsFolder = environmentFolder + folder;
                    }
                }
                catch
                {
                    // we shouldn't have any problems at this low security access level, but if we do, we'll trigger the fallback path:
                    isEnvironmentFolderProblem = true;
                }

                // Reset so it reflects only the local-application-data attempt.
                if (isEnvironmentFolderProblem)
                {
                    isEnvironmentFolderProblem = false;
                    try
                    {
                        // let's try the next location, which can throw a SecurityException:
                        string environmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                        // ensure the value is not null or empty (since this environment variable is not always set):
                        if (String.IsNullOrEmpty(environmentFolder))
                        {
                            // this will trigger the next path attempts
                            isEnvironmentFolderProblem = true;
                        }
                        else
                        {
                            // append the "hard-coded" path to the data folder:
                            globalSettingsFolder = environmentFolder + folder;
                        }
                    }
                    catch
                    {
                        // we shouldn't have any problems at this low security access level, but if we do, we'll trigger the fallback path:
                        isEnvironmentFolderProblem = true;
                    }

                    // If the common folder also fails, globalSettingsFolder stays null.
                    if (isEnvironmentFolderProblem)
                    {
                        // our fallback path, which can throw a SecurityException:
                        try
                        {
                            string environmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                            // ensure the value is not null or empty (since this environment variable is not always set):
                            if (!String.IsNullOrEmpty(environmentFolder))
                            {
                                // append the "hard-coded" path to the data folder:
                                globalSettingsFolder = environmentFolder + folder;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // The directory is created on first successful resolution so callers can write
                // into it straight away.
                if (!String.IsNullOrEmpty(globalSettingsFolder))
                {
                    if (!System.IO.Directory.Exists(globalSettingsFolder))
                    {
                        System.IO.Directory.CreateDirectory(globalSettingsFolder);
                    }
                }

                // May be null when none of the three locations could be resolved.
                return globalSettingsFolder;
            }
        }

        #endregion
    }
}
