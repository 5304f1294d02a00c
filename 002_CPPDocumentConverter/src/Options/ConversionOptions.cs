/*
 * Exposes the naming conventions of the Naming Conventions page as static properties backed by the
 * options store. Each getter reads a stored name under its own key and maps it to a
 * NamingConvention through one shared table, and each setter writes the value back through
 * WelvaRex.SetEnum. Three further properties hold boolean underscore flags for private members,
 * each defaulting to false.
 */
using System.Collections.Generic;

/// <summary>
/// The naming conventions of the Naming Conventions page, kept in the options store under the
/// program's keys (those of NamingHelper.cs).
/// </summary>
internal static partial class ConversionOptions
{
    /// <summary>
    /// Maps each stored name to its NamingConvention; the names match the enum member names, so a
    /// stored "SnakeCase" reads back as NamingConvention.SnakeCase.
    /// </summary>
    private static readonly Dictionary<string, NamingConvention> namingConventions = new Dictionary<string, NamingConvention>()
    {
        {"LowerCamelCase", NamingConvention.LowerCamelCase},
        {"UpperCamelCase", NamingConvention.UpperCamelCase},
        {"SnakeCase", NamingConvention.SnakeCase},
        {"AllCaps", NamingConvention.AllCaps},
        {"None", NamingConvention.None}
    };

    /// <summary>
    /// Reads key through WelvaRex.GetEnum, passing "None" as the default name and the table above
    /// for the lookup.
    /// </summary>
    private static NamingConvention Get(string key) => WelvaRex.GetEnum(key, nameof(NamingConvention.None), namingConventions);

    public static NamingConvention NamespacesNamingConvention { get => Get("namespace_idiomatic_naming"); set => WelvaRex.SetEnum("namespace_idiomatic_naming", value); }
    public static NamingConvention MethodsNamingConvention { get => Get("method_idiomatic_naming"); set => WelvaRex.SetEnum("method_idiomatic_naming", value); }
    public static NamingConvention FieldsNamingConvention { get => Get("field_idiomatic_naming"); set => WelvaRex.SetEnum("field_idiomatic_naming", value); }
    public static NamingConvention LocalsNamingConvention { get => Get("local_idiomatic_naming"); set => WelvaRex.SetEnum("local_idiomatic_naming", value); }
    public static NamingConvention ClassConstantsNamingConvention { get => Get("class_constant_idiomatic_naming"); set => WelvaRex.SetEnum("class_constant_idiomatic_naming", value); }
    /// <summary>
    /// This key does not follow the "_idiomatic_naming" pattern of its neighbours; it must stay as
    /// written to read the values already stored under it.
    /// </summary>
    public static NamingConvention LocalConstantsNamingConvention { get => Get("local_constant_naming_convention"); set => WelvaRex.SetEnum("local_constant_naming_convention", value); }
    public static NamingConvention EnumValuesNamingConvention { get => Get("enum_value_idiomatic_naming"); set => WelvaRex.SetEnum("enum_value_idiomatic_naming", value); }
    public static NamingConvention TypesNamingConvention { get => Get("type_idiomatic_naming"); set => WelvaRex.SetEnum("type_idiomatic_naming", value); }
    /// <summary>
    /// Keys for the underscore flags are written out inline rather than as constants, so getter and
    /// setter must use the same string.
    /// </summary>
    public static bool UnderscoreForPrivateMethods { get => WelvaRex.GetBool("use_leading_underscore_for_private_methods", false); set => WelvaRex.SetBool("use_leading_underscore_for_private_methods", value); }
    public static bool UnderscoreForPrivateFields { get => WelvaRex.GetBool("use_leading_underscore_for_private_fields", false); set => WelvaRex.SetBool("use_leading_underscore_for_private_fields", value); }
    public static bool UnderscoreForPrivateClassConstants { get => WelvaRex.GetBool("use_leading_underscore_for_private_class_constants", false); set => WelvaRex.SetBool("use_leading_underscore_for_private_class_constants", value); }
}
