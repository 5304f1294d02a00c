/*
 * Holds one using directive that can be removed: its text as written and without whitespace, plus
 * flags for static, global, alias and namespace placement, and for whether it is already handled,
 * redundant or carries an ignorable hint.
 */
namespace CSToCPlusPlusConverter
{

public sealed class UsingRemoveInfo {
    public     readonly string Text;
    public     readonly string TextWithoutWhitespace;
    public     readonly bool IsStatic;
    public     readonly bool IsGlobal;
    public     readonly bool IsAlias;
    public     readonly bool IsAlreadyHandled;
    public     readonly bool HasIgnorableUsingHint;
    public     readonly bool IsInsideNamespace;
    public     readonly bool IsRedundant;

    /// <summary>
    /// Copies all nine arguments as given; nothing checks that the two texts agree or that the
    /// flags are consistent.
    /// </summary>
    public UsingRemoveInfo(string text, string textWithoutWhitespace, bool isStatic, bool isGlobal, bool isAlias, bool isAlreadyHandled, bool hasIgnorableUsingHint, bool isInsideNamespace, bool isRedundant) {
        Text = text;
        TextWithoutWhitespace = textWithoutWhitespace;
        IsStatic = isStatic;
        IsGlobal = isGlobal;
        IsAlias = isAlias;
        IsAlreadyHandled = isAlreadyHandled;
        HasIgnorableUsingHint = hasIgnorableUsingHint;
        IsInsideNamespace = isInsideNamespace;
        IsRedundant = isRedundant;
    }
}
}
