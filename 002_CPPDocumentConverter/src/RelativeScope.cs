/// <summary>
/// Each value describes where the second scope lies relative to the first.
/// </summary>
internal enum RelativeScope
{
    /// <summary>Scopes are the same</summary>
    SameScope,

    /// <summary>This scope is outside of and is not within the other scope</summary>
    SecondIsOutsideOfFirst,

    /// <summary>This scope is nested within the other scope</summary>
    SecondIsNestedWithinFirst
}
