// The element types of DateTimeHelperClass's format tables; nothing reads their entries yet.
internal sealed class FormatReplacement { }
internal sealed class FormatTemplate { }
internal sealed class FormatSpecifierRule { }
