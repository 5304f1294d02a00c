/*
 * Holds the converter's process-wide static state: fixed build flags that pick the source and
 * target language, trial-limit banner text, conversion-progress flags, and the lists of
 * unrecognized features. It also covers registration-code handling and expiry checks. Registration
 * values live both in static fields and in settings storage through TorbeLio. readEmailAndRegKey
 * or saveEmailAndRegKey fills regKey, email and fileDate. The expiry properties then read those
 * fields along with Reg and trialVersionDate. resetInfState clears per-conversion state between
 * runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

public static class App
{
	public static bool enabledByDefault = true;
	internal static string inputFolder;
	internal static string outputFolder;
	/// <summary>
	/// Selects which trial wording NagMsg appends.
	/// </summary>
	public static bool altTrialTerms;
	internal static bool quietMode;

	public const string currentAppVersion = "22.8.19";

	/// <summary>
	/// Fixed per build. Here only cppToJavaBuild, sourceIsCpp and targetIsJava are true. The
	/// getters below test these flags in a fixed order, and the first true flag decides the result.
	/// </summary>
	public static readonly bool javaToPythonBuild = false;
	public static readonly bool instantCSharpBuild = false;
	public static readonly bool instantVBBuild = false;
	public static readonly bool cppToCsBuild = false;
	public static readonly bool cppToJavaBuild = true;
	public static readonly bool cppToVBBuild = false;
	public static readonly bool cppToPythonBuild = false;
	public static readonly bool javaToCsBuild = false;
	public static readonly bool javaToCppBuild = false;
	public static readonly bool javaToVBBuild = false;
	public static readonly bool csToCppBuild = false;
	public static readonly bool csToJavaBuild = false;
	public static readonly bool csToPythonBuild = false;
	public static readonly bool vbToCppBuild = false;
	public static readonly bool vbToJavaBuild = false;
	public static readonly bool sourceIsVB = false;
	public static readonly bool sourceIsCpp = true;
	public static readonly bool sourceIsJava = false;
	public static readonly bool sourceIsCSharp = false;
	public static readonly bool targetIsVB = false;
	public static readonly bool targetIsCpp = false;
	public static readonly bool targetIsJava = true;
	public static readonly bool targetIsCSharp = false;
	public static readonly bool targetIsPython = false;
	public static readonly bool csToFooBuild = false;
	public static readonly bool cppToFooBuild = false;
	public static readonly bool javaToFooBuild = false;
	public static readonly bool targetIsFoo = false;
	/// <summary>
	/// Static initializers run in declaration order, so these derived flags can only combine flags
	/// declared above them. A flag declared later would still read false here.
	/// </summary>
	public static readonly bool sourceIsDotNet = sourceIsCSharp || sourceIsVB;
	public static readonly bool cppToDotNetBuild = cppToCsBuild || cppToVBBuild;
	public static readonly bool javaToDotNetBuild = javaToCsBuild || javaToVBBuild;
	public static readonly bool dotNetToJavaBuild = csToJavaBuild || vbToJavaBuild;
	public static readonly bool dotNetToCppBuild = csToCppBuild || vbToCppBuild;
	public static readonly bool targetIsDotNet = targetIsCSharp || targetIsVB;
	public static readonly bool vbInvolved = sourceIsVB || targetIsVB;
	public static readonly bool cppInvolved = sourceIsCpp || targetIsCpp;
	public static readonly bool javaInvolved = sourceIsJava || targetIsJava;
	public static readonly bool csInvolved = sourceIsCSharp || targetIsCSharp;
	/// <summary>
	/// Groups only the listed converter builds. Builds with C++ as the source or Python as the
	/// target are not included.
	/// </summary>
	public static readonly bool otherConverterBuild = javaToCsBuild || javaToVBBuild || csToJavaBuild || vbToJavaBuild || javaToCppBuild || csToCppBuild || vbToCppBuild || csToFooBuild || javaToFooBuild;

	/// <summary>
	/// Sentinel for a missing registration code. hasRegCode treats it as no code, and
	/// clearEmailAndRegKey resets regKey to it.
	/// </summary>
	private const string defaultRegCode = "missing";
	/// <summary>
	/// Placeholder stored in installedDate when Reg gives no date, so current_installed_date
	/// queries Reg again on the next read.
	/// </summary>
	private const string notAvailable = "<not available>";

	private static string regKey = "";
	private static string email = "";
	/// <summary>
	/// Ticks recorded when a code was saved. It serves as the subscription start in the expiry
	/// checks, and 0 means unknown.
	/// </summary>
	private static long fileDate;

	/// <summary>
	/// Reference date for this version, used in the subscription-expiry comparisons below.
	/// </summary>
	private static readonly DateTime trialVersionDate = DateTime.FromBinary(5249651551058675462L);

	/// <summary>
	/// Shifted back eight hours before formatting. The resulting culture-dependent long date string
	/// is parsed back by DateTime.TryParse in the version-expiry checks.
	/// </summary>
	internal static readonly string currentVersionDateString = trialVersionDate.AddHours(-8d).ToLongDateString();

	private static string installedDate = "";
	private static readonly string productName = "C++ to Java Converter";

	/// <summary>
	/// Set by insertUnrecognized and cleared only by resetInfState.
	/// </summary>
	private static bool unrecognizedFound;
	/// <summary>
	/// Parallel to log: insertUnrecognized adds to both together, so entries at the same index
	/// belong together.
	/// </summary>
	internal static readonly List<string> unrecognized = new List<string>();
	internal static readonly List<string> log = new List<string>();

	/// <summary>
	/// Assigned once in the static constructor.
	/// </summary>
	private static readonly int trialLimit;
	/// <summary>
	/// displayNagMessage applies the limit only when trialLimit equals this value. It also sets the
	/// banner border width, giving 100 '=' characters.
	/// </summary>
	private const int trialLineLimit = 100;

	public static bool nagShown;

	/// <summary>
	/// Set by inConversionProcess; resetInfState does not clear it.
	/// </summary>
	private static bool converting;
	private static bool conversionStarted;
	/// <summary>
	/// Time of the first validateInfSingleUser call since the last reset; null until then.
	/// </summary>
	private static DateTime? timed = null;

	static App()
	{
		Diag.log("+ App constructor");
		// If the decoded text is not an integer, int.Parse throws, the type initializer fails, and
		// every later use of App throws.
		trialLimit = int.Parse(InCrypt.Decode(InCrypt.Unscramble("goezWzaotioD")));
		Diag.log("- App constructor");
	}

	public static DateTime TrialVersionDate
	{
		get { return trialVersionDate; }
	}

	public static string CompanyName
	{
		get { return "Example Soft"; }
	}

	public static string ProductName { get { return productName; } }

	/// <summary>
	/// Uses the current working directory, not the executable's folder, so the help path depends on
	/// where the process was started.
	/// </summary>
	private static string helpPrefix { get { return Directory.GetCurrentDirectory(); } }
	/// <summary>
	/// Returns the first help file whose build flag is true; in this build that is the C++-to-Java
	/// file. Returns empty when no flag matches.
	/// </summary>
	public static string helpFilename
	{
		get
		{
			if (cppToCsBuild)
				return helpPrefix + "\\cplusplus-to-csharp-help.html";
			if (cppToJavaBuild)
				return helpPrefix + "\\cplusplus-to-java-help.html";
			if (cppToVBBuild)
				return helpPrefix + "\\cplusplus-to-vb-help.html";
			if (cppToPythonBuild)
				return helpPrefix + "\\cplusplus-to-python-help.html";
			if (cppToFooBuild)
				return helpPrefix + "\\cplusplus-to-foo-help.html";
			if (csToCppBuild)
				return helpPrefix + "\\csharp-to-cplusplus-help.html";
			if (csToJavaBuild)
				return helpPrefix + "\\csharp-to-java-help.html";
			if (csToPythonBuild)
				return helpPrefix + "\\csharp-to-python-help.html";
			if (csToFooBuild)
				return helpPrefix + "\\csharp-to-foo-help.html";
			if (instantCSharpBuild)
				return helpPrefix + "\\instant-csharp-help.html";
			if (instantVBBuild)
				return helpPrefix + "\\instant-vb-help.html";
			if (javaToCppBuild)
				return helpPrefix + "\\java-to-cplusplus-help.html";
			if (javaToCsBuild)
				return helpPrefix + "\\java-to-csharp-help.html";
			if (javaToVBBuild)
				return helpPrefix + "\\java-to-vb-help.html";
			if (javaToPythonBuild)
				return helpPrefix + "\\java-to-python-help.html";
			if (javaToFooBuild)
				return helpPrefix + "\\java-to-foo-help.html";
			if (vbToCppBuild)
				return helpPrefix + "\\vb-to-cplusplus-help.html";
			if (vbToJavaBuild)
				return helpPrefix + "\\vb-to-java-help.html";
			return "";
		}
	}

	/// <summary>
	/// Assembled from AppUrl text pieces around ProductName and trialLimit; altTrialTerms picks the
	/// closing phrase.
	/// </summary>
	[DebuggerHidden]
	public static string NagMsg
	{
		get
		{
			string nagMsg = "The " + AppUrl.TrialVersion() + " of " + ProductName + " " + AppUrl.DownloadNow() + " to " + trialLimit.ToString() + " ";
			if (altTrialTerms)
				return nagMsg + AppUrl.ValidForConversionsAlt() + ".";
			return nagMsg + AppUrl.ValidForConversions() + ".";
		}
	}

	/// <summary>
	/// When trialLimit differs from trialLineLimit, returns true and leaves sb untouched.
	/// Otherwise, output over the limit is wrapped in a commented banner and returns true, and
	/// output within it returns false. For example, with a limit of 100, 150 lines get the banner
	/// while exactly 100 lines return false.
	/// </summary>
	[DebuggerHidden]
	internal static bool displayNagMessage(int lineCount, StringBuilder sb)
	{
		if (trialLimit != trialLineLimit)
			return true;

		if (lineCount > trialLimit)
		{
			nagShown = true;
			int lineWidth = trialLineLimit;
			string border = "".PadRight(lineWidth, '=');

			// Each banner line starts with Syntax.CommentMarker, so the banner is a comment in the
			// target language.
			string nagMsgHeader = Syntax.CommentMarker + border + "\r\n" +
				Syntax.CommentMarker + NagMsg + "\r\n\r\n" +
				Syntax.CommentMarker + AppUrl.PurchaseLabel() + ":\r\n" +
				Syntax.CommentMarker + Reg.PurchaseUrl + "\r\n" +
				Syntax.CommentMarker + border + "\r\n\r\n";
			// Inserting at index 0 places the header before the converted text; the footer is
			// appended afterward.
			sb.Insert(0, nagMsgHeader);

			string nagMsgAppend = "\r\n\r\n" + Syntax.CommentMarker + border + "\r\n" +
				Syntax.CommentMarker + AppUrl.TrialNotice() + " of " + ProductName + ".\r\n\r\n" +
				Syntax.CommentMarker + AppUrl.PurchaseLabel() + ":\r\n" +
				Syntax.CommentMarker + Reg.PurchaseUrl + "\r\n" +
				Syntax.CommentMarker + border + "\r\n";
			sb.Append(nagMsgAppend);
			return true;
		}
		return false;
	}

	public static string HelperClassPackageName
	{
		get { return "examplesoft"; }
	}

  /// <summary>
  /// Nothing in this class resets this flag.
  /// </summary>
  public static void inConversionProcess()
  {
    converting = true;
  }

  /// <summary>
  /// True once either a conversion was marked in progress or validateInfSingleUser has run since
  /// the last reset.
  /// </summary>
  public static bool converted
  {
    get
    {
      if (conversionStarted || converting)
        return true;
      return false;
    }
  }

  internal static bool unrecognizedFeaturesFound
  {
    get { return unrecognizedFound; }
  }

	/// <summary>
	/// No duplicate check, so the same key can appear more than once.
	/// </summary>
	internal static void insertUnrecognized(string key, string value)
	{
		unrecognizedFound = true;
		App.unrecognized.Add(key);
		App.log.Add(value);
	}

	/// <summary>
	/// Returns the live list itself, so changes made by callers alter App's state.
	/// </summary>
	public static List<string> unrecognizedFeaturesKeys
	{
		get { return App.unrecognized; }
	}

	public static List<string> unrecognizedFeaturesValues
	{
		get { return App.log; }
	}

	/// <summary>
	/// The first call after a reset records the time. Any later call more than 5 seconds after that
	/// first call reports a timeout, since later calls do not restart the timer. For example, calls
	/// at 0s and 3s give false, and a call at 6s gives true.
	/// </summary>
	public static void validateInfSingleUser(out bool conversionTimedOut)
	{
    conversionTimedOut = false;
		conversionStarted = true;

    if (timed == null)
    {
		  timed = DateTime.Now;
    }
    else if ((DateTime.Now - timed.Value).TotalSeconds > 5)
    {
      conversionTimedOut = true;
    }
		Diag.InRegistrationCheck();
	}

	/// <summary>
	/// Leaves converting and nagShown unchanged.
	/// </summary>
	public static void resetInfState()
	{
		conversionStarted = false;
    timed = null;
		unrecognizedFound = false;
		unrecognized.Clear();
		log.Clear();
	}

	public static string CurrentVersionDateText
	{
		get { return "Current version date: " + currentVersionDateString; }
	}

  /// <summary>
  /// Caches Reg's date and retries Reg while the cache is empty or the placeholder. An empty result
  /// from Reg is stored as the placeholder.
  /// </summary>
  public static string current_installed_date
  {
    get
    {
      if (installedDate.Length == 0 || installedDate == notAvailable)
        installedDate = Reg.current_installed_date;
      if (installedDate.Length == 0)
        installedDate = notAvailable;
      return installedDate;
    }
  }

	public static bool hasRegCode
	{
		get
		{
			// Neither an empty code nor the sentinel counts as a code.
			return App.regKey.Length > 0 && App.regKey != App.defaultRegCode;
		}
	}

	[DebuggerHidden]
	public static string regCode
	{
		get { return App.regKey; }
	}

	[DebuggerHidden]
	public static string emailAddress
	{
		get { return App.email; }
	}

	/// <summary>
	/// The current code is written before clearing because clearEmailAndRegKey overwrites regKey
	/// with the sentinel.
	/// </summary>
	[DebuggerHidden]
	public static void revokeRegistration()
	{
		TorbeLio.writeBoolToSettings(AppUrl.settingsKeyRevoked(), true);
		TorbeLio.writeStringToSettings(AppUrl.settingsKeyRevokedCode(), regKey);
		clearEmailAndRegKey();
	}

	[DebuggerHidden]
	public static bool isRegistrationRevoked
	{
		get
		{
			return TorbeLio.readBoolFromSettings(AppUrl.settingsKeyRevoked(), false);
		}
	}

	/// <summary>
	/// Resets the in-memory values and deletes the three matching settings entries.
	/// </summary>
	[DebuggerHidden]
	private static void clearEmailAndRegKey()
	{
		regKey = defaultRegCode;
		email = "";
		fileDate = 0;
		TorbeLio.deleteRegKeyInSettings(AppUrl.settingsKeyRegKey());
		TorbeLio.deleteRegKeyInSettings(AppUrl.settingsKeyEmail());
		TorbeLio.deleteRegKeyInSettings(AppUrl.settingsKeyAppDate());
	}

	/// <summary>
	/// Returns false when no code is stored, when registration is revoked, when the code fails
	/// validation, or when the subscription has expired. errMsg receives the rejected code only in
	/// the validation-failure case, and that case also clears the stored values.
	/// </summary>
	[DebuggerHidden]
	public static bool readEmailAndRegKey(out string errMsg)
	{
		errMsg = "";
		email = TorbeLio.readStringFromSettings(AppUrl.settingsKeyEmail(), "");
		regKey = TorbeLio.readStringFromSettings(AppUrl.settingsKeyRegKey(), defaultRegCode);

		if (regKey == defaultRegCode)
			return false;
		if (isRegistrationRevoked)
			return false;

		if (!hasValidRegistrationCode(regKey, email))
		{
			errMsg = regKey;
			clearEmailAndRegKey();
			return false;
		}
		fileDate = TorbeLio.readLongFromSettings(AppUrl.settingsKeyAppDate(), 0L);
    // Legacy migration runs when no app date is stored but the older build-date entry exists. If
    // the code's build date can't be read, fileDate becomes now and is saved. Otherwise the legacy
    // value stays in memory only. The legacy entry is deleted either way.
    if (fileDate == 0)
    {
			fileDate = TorbeLio.readLongFromSettings("Build Date on Reg Code Entry", 0L);
      if (fileDate != 0)
      {
        bool success, invalid;
        Reg.readBuildDateFromRegistrationCode(regKey, out success, out invalid);
        if (invalid || !success)
        {
          fileDate = DateTime.Now.Ticks;
          TorbeLio.writeLongToSettings(AppUrl.settingsKeyAppDate(), fileDate);
        }
        TorbeLio.deleteRegKeyInSettings("Build Date on Reg Code Entry");
      }
    }

    if (subscriptionReallyExpired)
			return false;
		return true;
	}

	/// <summary>
	/// Stores the values without validating them. fileDate is set to now, which starts the
	/// subscription year.
	/// </summary>
	[DebuggerHidden]
	public static void saveEmailAndRegKey(string newLcCode, string newEmail)
	{
		regKey = newLcCode;
		email = newEmail;
		fileDate = DateTime.Now.Ticks;
		TorbeLio.writeStringToSettings(AppUrl.settingsKeyRegKey(), regKey);
		TorbeLio.writeStringToSettings(AppUrl.settingsKeyEmail(), email);
		TorbeLio.writeLongToSettings(AppUrl.settingsKeyAppDate(), fileDate);
	}

	/// <summary>
	/// Returns true when the code has no range (either bound zero or below) or when value is not an
	/// integer. Otherwise checks low &lt;= number &lt;= high. With range 10..20, "15" is true, "21"
	/// is false, and "abc" is true.
	/// </summary>
	[DebuggerHidden]
	private static bool isWithinCodeRange(string lcCode, string value)
	{
		int low, high;
		Reg.readRangeFromRegistrationCode(lcCode, out low, out high);
		int number;
		return low <= 0 || high <= 0 || !int.TryParse(value, out number) || number >= low && !(number > high);
	}

	/// <summary>
	/// A code flagged as blocked is remembered as the revoked code, so later checks reject it at
	/// the earlier settings comparison.
	/// </summary>
	[DebuggerHidden]
	private static bool hasValidRegistrationCode(string lcCode, string emailAddr)
	{
		if (lcCode.Length == 0)
			return false;
		if (TorbeLio.readStringFromSettings(AppUrl.settingsKeyRevokedCode(), "") == lcCode)
			return false;
		if (Reg.isBlockedCode(lcCode, emailAddr))
		{
			TorbeLio.writeStringToSettings(AppUrl.settingsKeyRevokedCode(), lcCode);
			return false;
		}
    return InCrypt.isValidCode(lcCode);
	}

	/// <summary>
	/// With a build date in the code, expiry is one year after the earlier of the build date and a
	/// nonzero fileDate. Without a build date but with the invalid flag set, expiry is one year
	/// after fileDate. Otherwise, or with no code, the result is DateTime.MinValue.
	/// </summary>
	[DebuggerHidden]
	public static DateTime expirationDateTime
	{
		get
		{
		  if (hasRegCode)
		  {
        bool success;
			  bool invalid;
			  long ticks = Reg.readBuildDateFromRegistrationCode(regKey, out success, out invalid);
			  if (ticks > 0)
			  {
				  if (fileDate > 0 && fileDate < ticks)
					  return new DateTime(fileDate + ticksInOneYear);
				  return new DateTime(ticks + ticksInOneYear);
			  }
			  if (invalid)
				  return new DateTime(fileDate + ticksInOneYear);
			}
			return DateTime.MinValue;
		}
	}

	/// <summary>
	/// The past or future wording comes from subscriptionReallyExpired, not from comparing the date
	/// with now.
	/// </summary>
	[DebuggerHidden]
	public static string expirationDateString
	{
		get
		{
		  DateTime dateTime = expirationDateTime;
		  if (dateTime == DateTime.MinValue)
			  return "";
		  if (subscriptionReallyExpired)
			  return "Your one-year subscription license expired on " + dateTime.ToLongDateString() + ".";
		  return "Your one-year subscription license expires on " + dateTime.ToLongDateString() + ".";
		}
	}

	/// <summary>
	/// True only when both dates parse and the installed date is later than this version's date;
	/// any parse failure gives false.
	/// </summary>
	[DebuggerHidden]
	public static bool softwareVersionExpired
	{
		get
		{
      string s = current_installed_date;
			if (s.Length > 0 && s != notAvailable)
			{
				string currDate = currentVersionDateString;
				if (currDate.Length > 0 && currDate != notAvailable)
				{
					DateTime date3, date4;
					if (DateTime.TryParse(s, out date3) && DateTime.TryParse(currDate, out date4) && date3 > date4)
						return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Same test as softwareVersionExpired, with a three-day margin: the installed date must be
	/// more than three days after the version date.
	/// </summary>
	[DebuggerHidden]
	public static bool softwareVersionWillExpireSoon
	{
		get
		{
      string s = current_installed_date;
			if (s.Length > 0 && s != notAvailable)
			{
				string currDate = currentVersionDateString;
				if (currDate.Length > 0 && currDate != notAvailable)
				{
					DateTime date3, date4;
					if (DateTime.TryParse(s, out date3) && DateTime.TryParse(currDate, out date4) && date3 > date4.AddDays(3))
						return true;
				}
			}
			return false;
		}
	}

  /// <summary>
  /// Measured from now, so it spans 365 or 366 days. The two separate reads of DateTime.Now can
  /// leave it slightly short of that span, and the same applies to ticksInOneDay.
  /// </summary>
  private static long ticksInOneYear
  {
    get { long ticks = DateTime.Now.AddYears(1).Ticks; return ticks - DateTime.Now.Ticks; }
  }

  private static long ticksInOneDay
  {
    get { long ticks = DateTime.Now.AddDays(1).Ticks; return ticks - DateTime.Now.Ticks; }
  }

	/// <summary>
	/// With a code and a known fileDate, reports expiry when the oldest file date (if known) or
	/// trialVersionDate falls more than one year and one day after fileDate. regCodeExpired is
	/// checked in addition.
	/// </summary>
	[DebuggerHidden]
	public static bool subscriptionReallyExpired
	{
		get
		{
		  if (hasRegCode)
		  {
			  if (fileDate > 0)
			  {
          if (Reg.oldestFileDateTime != DateTime.MinValue)
            if (Reg.oldestFileDateTime.Ticks > fileDate + ticksInOneYear + ticksInOneDay)
              return true;
          if (trialVersionDate.Ticks > fileDate + ticksInOneYear + ticksInOneDay)
            return true;
        }
        if (regCodeExpired(regKey))
          return true;
      }
      return false;
		}
	}

	[DebuggerHidden]
	public static bool validateRegCodeAndEmail(string regKeyStr, string emailStr)
	{
		// The email string is what gets passed to the range check as the value.
		return hasValidRegistrationCode(regKeyStr, emailStr) && isWithinCodeRange(regKeyStr, emailStr) && !isRegistrationRevoked;
	}

	/// <summary>
	/// With a build date, applies the same year-and-a-day test against the oldest file date and
	/// trialVersionDate. Without one, a read that still reported success counts as expired.
	/// </summary>
	[DebuggerHidden]
	private static bool regCodeExpired(string lcCode)
	{
		bool success, invalid;
		long ticks = Reg.readBuildDateFromRegistrationCode(lcCode, out success, out invalid);
		if (ticks > 0)
		{
			if (Reg.oldestFileDateTime != DateTime.MinValue)
				if (Reg.oldestFileDateTime.Ticks > ticks + ticksInOneYear + ticksInOneDay)
					return true;
			if (trialVersionDate.Ticks > ticks + ticksInOneYear + ticksInOneDay)
				return true;
			return false;
		}
		if (success)
			return true;
		return false;
	}

	/// <summary>
	/// First true target flag wins, and FooCode is the fallback; in this build the result is
	/// JavaCode.
	/// </summary>
	public static CodeType TargetCodeType
	{
		get
		{
			if (targetIsCSharp)
				return CodeType.CSharpCode;
			if (targetIsVB)
				return CodeType.VBCode;
			if (targetIsJava)
				return CodeType.JavaCode;
			if (targetIsCpp)
				return CodeType.CPlusCode;
			if (targetIsPython)
				return CodeType.PythonCode;
			return CodeType.FooCode;
		}
	}

	/// <summary>
	/// In this build the result is CPlusCode.
	/// </summary>
	public static CodeType SourceCodeType
	{
		get
		{
			if (sourceIsCSharp)
				return CodeType.CSharpCode;
			if (sourceIsVB)
				return CodeType.VBCode;
			if (sourceIsJava)
				return CodeType.JavaCode;
			if (sourceIsCpp)
				return CodeType.CPlusCode;
			return CodeType.FooCode;
		}
	}

	public static string SourceLanguageName
	{
		get
		{
			if (sourceIsCSharp)
				return "C#";
			if (sourceIsVB)
				return "VB";
			if (sourceIsJava)
				return "Java";
			if (sourceIsCpp)
				return "C++";
			return "";
		}
	}

	public static string TargetLanguageName
	{
		get
		{
			if (targetIsCSharp)
				return "C#";
			if (targetIsVB)
				return "VB";
			if (targetIsJava)
				return "Java";
			if (targetIsCpp)
				return "C++";
			if (targetIsPython)
				return "Python";
			if (targetIsFoo)
				return "Foo";
			return "";
		}
	}

	/// <summary>
	/// Has no C++ branch, so a C++ source, as in this build, yields an empty string.
	/// </summary>
	public static string SourceExtension
	{
		get
		{
			if (sourceIsCSharp)
				return ".cs";
			if (sourceIsVB)
				return ".vb";
			if (sourceIsJava)
				return ".java";
			return "";
		}
	}

	public static string TargetExtension
	{
		get
		{
			if (targetIsCSharp)
				return ".cs";
			if (targetIsVB)
				return ".vb";
			if (targetIsJava)
				return ".java";
			// A C++ target skips the Python and Foo checks and yields an empty string.
			if (!targetIsCpp)
			{
				if (targetIsPython)
					return ".py";
				if (targetIsFoo)
					return ".foo";
			}
			return "";
		}
	}

	/// <summary>
	/// Only C# and VB sources have a project extension; every other source returns empty.
	/// </summary>
	public static string SourceProjectExtension
	{
		get
		{
			if (sourceIsCSharp)
				return ".csproj";
			if (sourceIsVB)
				return ".vbproj";
			return "";
		}
	}

	public static string TargetProjectExtension
	{
		get
		{
			if (targetIsCSharp)
				return ".csproj";
			if (targetIsVB)
				return ".vbproj";
			return "";
		}
	}
}

/// <summary>
/// Immutable pair of ints, each fixed by the constructor.
/// </summary>
public class IntPair
{
  public readonly int first;
  public readonly int second;
  public IntPair(int first, int second)
  {
    this.first = first;
    this.second = second;
  }
}
