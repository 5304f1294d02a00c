// The options' custom string replacement is WelvaRex.CustomStringReplacementItem, the name that the
// Custom String Replacements page (ConverterSettings) calls it by.
global using StringReplacement = WelvaRex.CustomStringReplacementItem;
global using ConverterSettings = WelvaRex;

/// <summary>
/// A library free function and the member or static method that replaces it.
/// </summary>
public sealed partial class FunctionReplacement
{
    /// <summary>
    /// Fields are public and writable, so a record can be changed after construction and shared
    /// copies see each other's changes.
    /// </summary>
    public string FunctionName;
    public string Namespace;
    public int MinArgs;
    public int MaxArgs;
    public bool ConvertToInstance;
    public bool ConvertToMethod;
    /// <summary>
    /// ReplacementMember and StaticMemberClass are stored as given; the record does not check them
    /// for null or empty.
    /// </summary>
    public string ReplacementMember;
    public string StaticMemberClass;
    public int PositionOfArgBecomingInstance;

    /// <summary>
    /// Only stores its arguments, in parameter order; no range is checked, so MinArgs above MaxArgs
    /// or a negative PositionOfArgBecomingInstance is kept as given.
    /// </summary>
    public FunctionReplacement(string functionName, string functionNamespace, int minArgs, int maxArgs, bool convertToInstance, bool convertToMethod,
        string replacementMember, string staticMemberClass, int positionOfArgBecomingInstance)
    {
        FunctionName = functionName;
        Namespace = functionNamespace;
        MinArgs = minArgs;
        MaxArgs = maxArgs;
        ConvertToInstance = convertToInstance;
        ConvertToMethod = convertToMethod;
        ReplacementMember = replacementMember;
        StaticMemberClass = staticMemberClass;
        PositionOfArgBecomingInstance = positionOfArgBecomingInstance;
    }

    /// <summary>
    /// A property, not a method: each read returns a new shallow copy made by MemberwiseClone, so
    /// the string fields are shared and the int and bool fields are copied; changing a field of the
    /// copy leaves the source unchanged.
    /// </summary>
    public FunctionReplacement Clone => (FunctionReplacement)MemberwiseClone();
}

public static partial class WelvaRex
{
    /// <summary>
    /// A custom find-and-replace applied to the code before or after the conversion.
    /// </summary>
    public sealed partial class CustomStringReplacementItem
    {
        /// <summary>
        /// Find, Replace and the seven flags are stored exactly as the constructor receives them.
        /// </summary>
        public string Find;
        public string Replace;
        public bool Active;
        public bool PostConversion;
        public bool MatchCase;
        public bool MatchWholeWord;
        public bool MatchInComments;
        public bool MatchInStringLiterals;
        public bool UseRegEx;

        /// <summary>
        /// Each flag is stored independently; none is derived from another, so for example
        /// MatchWholeWord and UseRegEx may both be set.
        /// </summary>
        public CustomStringReplacementItem(string find, string replace, bool active, bool postConversion, bool matchCase, bool matchWholeWord,
            bool matchInComments, bool matchInStringLiterals, bool useRegEx)
        {
            Find = find;
            Replace = replace;
            Active = active;
            PostConversion = postConversion;
            MatchCase = matchCase;
            MatchWholeWord = matchWholeWord;
            MatchInComments = matchInComments;
            MatchInStringLiterals = matchInStringLiterals;
            UseRegEx = useRegEx;
        }
    }
}

/// <summary>
/// A member of a replaced type and what it becomes.
/// </summary>
public sealed partial class MemberReplacement
{
    /// <summary>
    /// The Original fields describe the member being replaced; the fields after them describe what
    /// replaces it.
    /// </summary>
    public string OriginalName;
    public bool OriginalInstance;
    public bool OriginalMethod;
    public bool OriginalConstructor;
    public int OriginalArgumentCount;
    public string ReplacementMember;
    public bool IsInstance;
    public bool IsMethod;
    public bool IsConstructor;
    public string StaticClass;
    public int PositionOfArgBecomingInstance;
    public bool IncludeCommentedOriginalStatement;
    /// <summary>
    /// Arguments is kept as one string, not as a list of items.
    /// </summary>
    public string Arguments;

    /// <summary>
    /// Stores the thirteen arguments unchanged, in parameter order, with no checks on counts or
    /// positions.
    /// </summary>
    public MemberReplacement(string originalName, bool originalInstance, bool originalMethod, bool originalConstructor, int originalArgumentCount,
        string replacementMember, bool isInstance, bool isMethod, bool isConstructor, string staticClass, int positionOfArgBecomingInstance,
        bool includeCommentedOriginalStatement, string arguments)
    {
        OriginalName = originalName;
        OriginalInstance = originalInstance;
        OriginalMethod = originalMethod;
        OriginalConstructor = originalConstructor;
        OriginalArgumentCount = originalArgumentCount;
        ReplacementMember = replacementMember;
        IsInstance = isInstance;
        IsMethod = isMethod;
        IsConstructor = isConstructor;
        StaticClass = staticClass;
        PositionOfArgBecomingInstance = positionOfArgBecomingInstance;
        IncludeCommentedOriginalStatement = includeCommentedOriginalStatement;
        Arguments = arguments;
    }

    /// <summary>
    /// Shallow copy as for FunctionReplacement.Clone: each read creates a new object.
    /// </summary>
    public MemberReplacement Clone => (MemberReplacement)MemberwiseClone();

    /// <summary>
    /// Copy is another name for Clone, so each read also returns a new shallow copy.
    /// </summary>
    public MemberReplacement Copy => Clone;
}

/// <summary>
/// The type replacements of the options (original type to replacement type).
/// </summary>
internal static class TypeListConversions
{
    /// <summary>
    /// Enumerates the keys of WelvaRex.TypeMemberReplacements, one per original type that has a
    /// replacement.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<string> TypeListConversionKeys => WelvaRex.TypeMemberReplacements.Keys;

    /// <summary>
    /// Returns the replacement stored for originalType, or an empty string when the table has no
    /// entry, so callers test for an empty result rather than null; for example, a type with no
    /// entry gives "".
    /// </summary>
    public static string GetConvertersForSpecifiedType(string originalType) =>
        WelvaRex.TypeMemberReplacements.TryGetValue(originalType, out string replacement) ? replacement : "";

    /// <summary>
    /// Both types without surrounding white space.
    /// </summary>
    public static void GetNativeTypes(ref string originalType, ref string replacementType)
    {
        // Both arguments are trimmed in place through ref; neither may be null, since Trim is
        // called on each.
        originalType = originalType.Trim();
        replacementType = replacementType.Trim();
    }
}
