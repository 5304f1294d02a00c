internal static partial class Keywords
{
    /// <summary>
    /// Each field holds the lower-case spelling of one keyword. Because they are static readonly
    /// rather than const, their values are read at run time and are not copied into calling code at
    /// compile time.
    /// </summary>
    public static readonly string Abstract = "abstract";

    public static readonly string Auto = "auto";

    public static readonly string Base = "base";

    public static readonly string Break = "break";

    public static readonly string Case = "case";

    public static readonly string Catch = "catch";

    public static readonly string Class = "class";

    public static readonly string Const = "const";

    public static readonly string Continue = "continue";

    public static readonly string Default = "default";

    public static readonly string Do = "do";

    public static readonly string Else = "else";

    /// <summary>
    /// This is the only entry holding two words, with a single space between them. A plain string
    /// comparison against it matches only text with that same spacing.
    /// </summary>
    public static readonly string ElseIf = "else if";

    public static readonly string Enum = "enum";

    /// <summary>
    /// This is not a C# keyword. extends, final, implements, package, super and throws are Java
    /// keywords, and auto and nullptr are C++ keywords.
    /// </summary>
    public static readonly string Extends = "extends";

    public static readonly string Extern = "extern";

    public static readonly string False = "false";

    public static readonly string Final = "final";

    public static readonly string Finally = "finally";

    public static readonly string For = "for";

    public static readonly string Foreach = "foreach";

    /// <summary>
    /// In C#, get and set are contextual keywords with meaning only inside accessor lists.
    /// Elsewhere they can be ordinary identifiers, so a textual match alone does not prove accessor
    /// syntax.
    /// </summary>
    public static readonly string Get = "get";

    public static readonly string Goto = "goto";

    public static readonly string If = "if";

    public static readonly string Implements = "implements";

    public static readonly string Interface = "interface";

    public static readonly string Internal = "internal";

    public static readonly string Namespace = "namespace";

    public static readonly string New = "new";

    public static readonly string Null = "null";

    public static readonly string Nullptr = "nullptr";

    public static readonly string Operator = "operator";

    public static readonly string Out = "out";

    public static readonly string Override = "override";

    public static readonly string Package = "package";

    public static readonly string Private = "private";

    public static readonly string Protected = "protected";

    public static readonly string Public = "public";

    public static readonly string Readonly = "readonly";

    public static readonly string Ref = "ref";

    public static readonly string Return = "return";

    public static readonly string Sealed = "sealed";

    public static readonly string Set = "set";

    public static readonly string Static = "static";

    public static readonly string Struct = "struct";

    public static readonly string Super = "super";

    public static readonly string Switch = "switch";

    public static readonly string This = "this";

    public static readonly string Throw = "throw";

    public static readonly string Throws = "throws";

    public static readonly string True = "true";

    public static readonly string Try = "try";

    public static readonly string Using = "using";

    /// <summary>
    /// Also contextual in C#: it names the incoming value only inside a setter and is otherwise a
    /// normal identifier.
    /// </summary>
    public static readonly string Value = "value";

    public static readonly string Var = "var";

    public static readonly string Virtual = "virtual";

    public static readonly string Void = "void";

    public static readonly string While = "while";
}
