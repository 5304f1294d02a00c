namespace CSharpToCPlusPlus.Options
{
    /// <summary>
    /// The type mappings computed from the options. The one that rests on an option is the
    /// System.Object mapping of DotNetLibraryConversion (AddObjectMapping), which is not in the
    /// build yet: until it is, no mapping is held and Reset has nothing to recompute.
    /// </summary>
    internal static class TypeMappingCache
    {
        public static void Reset() { }
    }
}
