/*
 * Converts identifiers to configurable naming styles and stores those style settings as boolean
 * and enum-string values read and written through TorbeLio under the key constants below. Most
 * style getters first consume a one-shot "applies to" boolean: they delete it, derive a style from
 * the App output flags, and persist that style, so every later read returns the stored value. The
 * Convert methods strip a leading '@', pass the name through ResolveCSharpIdentifier, and report a
 * result only when it differs from the input. ResolveGetMethod and ResolveSetMethod build accessor
 * names from MethodsConvertedFromPropertiesIdiomaticNaming. AddPreviousProjectTypeName fills a
 * static list that ResolveInlinePreviousProjectTypeNames uses to lowercase names in a line, and
 * ResolveInlinePreexistingTypes rewrites the project's types inside a code block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// All members are static, so the settings and the PreviousProjectTypeNames list are shared by
/// every caller for as long as the process runs.
/// </summary>
public static class CSharpCodeResolver
{
    /// <summary>
    /// Setting keys for the two leading-underscore flags; both read as false when the key is
    /// absent.
    /// </summary>
    private const string CSharpfolder = "use_leading_underscore_for_private_fields";
    private const string CSharpPublicfolder = "use_leading_underscore_for_non_private_fields";

    /// <summary>
    /// PreviousProjectTypeNames is static and only grows through AddPreviousProjectTypeName, so
    /// this is the only way to drop names gathered from an earlier run.
    /// </summary>
    public static void ClearPreviousProjectTypeNames()
    {
        PreviousProjectTypeNames.Clear();
    }

    /// <summary>
    /// Read by ConvertPrivateField, which prepends '_' to the converted name when this is true and
    /// the name does not already start with '_' or '@'.
    /// </summary>
    public static bool UseLeadingUnderscoreForPrivateFields
    {
        get { return TorbeLio.GetBool(CSharpfolder, false); }
        set { TorbeLio.SetBool(CSharpfolder, value); }
    }

    /// <summary>
    /// Read by ConvertField, which applies the same '_' rule to non-private fields.
    /// </summary>
    public static bool UseLeadingUnderscoreForNonPrivateFields
    {
        get { return TorbeLio.GetBool(CSharpPublicfolder, false); }
        set { TorbeLio.SetBool(CSharpPublicfolder, value); }
    }

    /// <summary>
    /// Registers a type name for later lowercasing. For non-Java sources a dotted name is split at
    /// its first dot and both halves are registered recursively before the whole name; "Foo.Bar"
    /// registers "Foo", then "Bar", then "Foo.Bar", giving the list ["Foo.Bar", "Foo", "Bar"]. Java
    /// sources register only the full name.
    /// </summary>
    public static void AddPreviousProjectTypeName(string Name)
    {
        if (!App.IsJavaSource)
        {
            // Only the first dot is split here; the right half is split again in the recursive
            // call, so "A.B.C" also registers "B.C", "B" and "C".
            int index = Name.IndexOf('.');
            if (index > -1)
            {
                AddPreviousProjectTypeName(Name.Substring(0, index));
                AddPreviousProjectTypeName(Name.Substring(index + 1));
            }
        }

        // A name is skipped when it is already listed, when type-name conversion is off, or when
        // it is already all lowercase, since lowercasing it would change nothing.
        if (!PreviousProjectTypeNames.Contains(Name) &&
            Options.Naming.ConvertTypeNames &&
            Name != Name.ToLower())
        {
            bool inserted = false;

            // A dotted name is placed just before the first listed entry that is one of its
            // leading prefixes, so longer qualified names are scanned before their own prefix in
            // ResolveInlinePreviousProjectTypeNames; a name starting with a dot (index 0) skips
            // this search and is appended.
            if (Name.IndexOf('.') > 0) // used for C# namespace resolution
            {
                for (int i = 0; i < PreviousProjectTypeNames.Count; i++)
                {
                    if (StringUtil.Starts(Name, PreviousProjectTypeNames[i] + "."))
                    {
                        inserted = true;
                        PreviousProjectTypeNames.Insert(i, Name);
                        break;
                    }
                }
            }

            // Undotted names, and dotted names with no listed prefix, go to the end of the list.
            if (!inserted)
            {
                PreviousProjectTypeNames.Add(Name);
            }
        }
    }

    /// <summary>
    /// Lowercases registered type names inside one line, in list order. An occurrence is changed
    /// only on a package or import line ending in ';', or when the character right after it is '.',
    /// so "Foo.Bar x;" with "Foo" registered becomes "foo.Bar x;" while a bare "Foo x;" stays
    /// unchanged.
    /// </summary>
    public static void ResolveInlinePreviousProjectTypeNames(ref string Line)
    {
        if (Options.Naming.ConvertTypeNames)
        {
            foreach (string TypeName in PreviousProjectTypeNames)
            {
                // Java output uses '.' as the package separator, so any "::" on a package line is
                // rewritten before searching; repeating this for each type name changes nothing
                // after the first pass.
                if (App.IsJavaOutput && StringUtil.Starts(Line, "package "))
                {
                    Line	= Line.Replace("::", ".");
                }

                int idx = -1;
                // Each search starts one past the previous hit, so a skipped or converted
                // occurrence is never matched twice; the replacement keeps the matched length, so
                // later indices still line up.
                while ((idx = StringFunctions.LoopIndexOf(Line, TypeName, idx + 1, false, true)) > -1)
                {
                    // Cancelling returns at once, leaving Line with only the conversions made so
                    // far.
                    if (App.IsCancellingFlag)
                    {
                        return;
                    }

                    int left;

                    // A qualified occurrence is changed only when it is preceded by
                    // "DorbevoGlobalScope"; any other qualifier leaves it alone.
                    if (ParseUtil.IsQualifiedName(Line, idx, out left))
                    {
                        if ("DorbevoGlobalScope" != ParseUtil.GetPrecedingIdentifier(Line, left - 1))
                        {
                            continue;
                        }
                    }

                    bool convert = false;

                    // The package/import test looks at the whole line, so on such a line every
                    // occurrence of the name is converted, not only those followed by a dot.
                    if (StringUtil.ContainsChar(Line, ';') &&
                        (StringFunctions.IsAtSubstring(Line, 0, "package ", true, true, true) || StringFunctions.IsAtSubstring(Line, 0, "import ", true, true, true)))
                    {
                        convert = true;
                    }
                    else if (StringFunctions.GetChar(Line, idx + TypeName.Length) == '.')
                    {
                        convert = true;
                    }

                    if (convert)
                    {
                        // Only the matched span is replaced, with the lowercase form of the
                        // registered name.
                        Line = StringFunctions.CharsReplace(Line, idx, TypeName.Length, TypeName.ToLower());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ordered list of registered type names; insertion order from AddPreviousProjectTypeName
    /// decides which names are matched first.
    /// </summary>
    private static readonly List<string> PreviousProjectTypeNames = new List<string>();

    /// <summary>
    /// Maps stored setting strings to enum values for TorbeLio.GetEnum; every enum getter passes
    /// "None" as the default string.
    /// </summary>
    private static readonly Dictionary<string, IdiomaticNaming> IdiomaticNamingLookup = new Dictionary<string, IdiomaticNaming>
    {
        { "LowerCamelCase", IdiomaticNaming.LowerCamelCase },
        { "UpperCamelCase", IdiomaticNaming.UpperCamelCase },
        { "SnakeCase", IdiomaticNaming.SnakeCase },
        { "AllCaps", IdiomaticNaming.AllCaps },
        { "None", IdiomaticNaming.None }
    };

    private const string constIdiomaticNamingAppliesToNamespaces = "idiomatic_naming_applies_to_namespaces";
    private const string constNamespaceIdiomaticNaming = "namespace_idiomatic_naming";

    /// <summary>
    /// Namespace style. If the one-shot flag is set, snake-case output yields SnakeCase and any
    /// other output yields UpperCamelCase; that result is stored and returned. Otherwise the stored
    /// style is returned, or None when nothing is stored.
    /// </summary>
    public static IdiomaticNaming NamespaceIdiomaticNaming
    {
        get
        {
            bool IdiomaticNamingAppliesToNamespaces = TorbeLio.GetBool(constIdiomaticNamingAppliesToNamespaces, false);
            // The flag is deleted right after it is read, so only the first read after it is set
            // derives and stores a style; later reads go to the stored value.
            TorbeLio.Delete(constIdiomaticNamingAppliesToNamespaces);
            if (IdiomaticNamingAppliesToNamespaces)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constNamespaceIdiomaticNaming, value);
                return value;
            }
            
            // Reached when the flag was absent or false, including every read after the first one
            // that consumed it.
            return TorbeLio.GetEnum<IdiomaticNaming>(constNamespaceIdiomaticNaming, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constNamespaceIdiomaticNaming, value);
        }
    }

    private const string constIdiomaticNamingApliesToMethods = "idiomatic_naming_applies_to_methods";
    private const string constMethodIdiomaticNaming = "method_idiomatic_naming";

    /// <summary>
    /// Method style, with the same one-shot flag handling: snake-case output gives SnakeCase,
    /// lower-camel-case output gives LowerCamelCase, and any other output gives UpperCamelCase.
    /// </summary>
    public static IdiomaticNaming MethodIdiomaticNaming
    {
        get
        {
            bool IdiomaticNamingAppliesToMethods = TorbeLio.GetBool(constIdiomaticNamingApliesToMethods, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToMethods);

            if (IdiomaticNamingAppliesToMethods)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.LowerCamelCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constMethodIdiomaticNaming, value);
                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constMethodIdiomaticNaming, "None", IdiomaticNamingLookup);
        }
        set { TorbeLio.SetStringFromEnum<IdiomaticNaming>(constMethodIdiomaticNaming, value); }
    }

    private const string constMethodsConvertedFromPropertiesIdiomaticNaming = "methods_converted_from_properties_idiomatic_naming";

    /// <summary>
    /// Style for accessor methods built from properties. The default when nothing is stored is
    /// SnakeCase for JavaScript output and LowerCamelCase otherwise.
    /// </summary>
    public static IdiomaticNaming MethodsConvertedFromPropertiesIdiomaticNaming
    {
        get
        {
            if (App.IsJavaScriptOutput)
            {
                return TorbeLio.GetEnum<IdiomaticNaming>(constMethodsConvertedFromPropertiesIdiomaticNaming, "SnakeCase", IdiomaticNamingLookup);
            }
            else
            {
                return TorbeLio.GetEnum<IdiomaticNaming>(constMethodsConvertedFromPropertiesIdiomaticNaming, "LowerCamelCase", IdiomaticNamingLookup);
            }
        }
        // Writes are ignored for JavaScript output, so that output keeps whatever is stored or the
        // SnakeCase default.
        set
        {
            if (App.IsJavaScriptOutput == false)
            {
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constMethodsConvertedFromPropertiesIdiomaticNaming, value);
            }
        }
    }

    /// <summary>
    /// Bare getter prefix for the current accessor style: LowerCamelCase gives "get" or "get_",
    /// UpperCamelCase gives "Get" or "Get_" depending on
    /// UseUnderscoreForMethodConvertedFromProperty, SnakeCase always gives "get_", and any other
    /// style gives "get".
    /// </summary>
    public static string GetPrefix
    {
        get
        {
            switch (CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming)
            {
                case IdiomaticNaming.LowerCamelCase:
                    if (UseUnderscoreForMethodConvertedFromProperty)
                    {
                        return "get_";
                    }
                    else
                    {
                        return "get";
                    }
                case IdiomaticNaming.UpperCamelCase:
                    if (UseUnderscoreForMethodConvertedFromProperty)
                    {
                        return "Get_";
                    }
                    else
                    {
                        return "Get";
                    }
                case IdiomaticNaming.SnakeCase:
                    return "get_";
                default:
                    return "get";
            }
        }
    }

    /// <summary>
    /// Setter counterpart of GetPrefix, following the same table with "set"/"Set".
    /// </summary>
    public static string SetPrefix
    {
        get
        {
            switch (CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming)
            {
                case IdiomaticNaming.LowerCamelCase:
                    if (UseUnderscoreForMethodConvertedFromProperty)
                    {
                        return "set_";
                    }
                    else
                    {
                        return "set";
                    }
                case IdiomaticNaming.UpperCamelCase:
                    if (UseUnderscoreForMethodConvertedFromProperty)
                    {
                        return "Set_";
                    }
                    else
                    {
                        return "Set";
                    }
                case IdiomaticNaming.SnakeCase:
                    return "set_";
                default:
                    return "set";
            }
        }
    }

    /// <summary>
    /// Builds a getter name from a property name. ConvertPropertyName as shown always returns
    /// false, so the name used is the input without leading '@'. Boolean-looking names (see
    /// IsBooleanGetMethod) keep or gain an "is" prefix; others keep or gain a "get" prefix. A name
    /// that already starts with the expected prefix is returned unchanged.
    /// </summary>
    public static string ResolveGetMethod(string name)
    {
        string resolved;
        if (ConvertPropertyName(name, out resolved))
        {
            name = resolved.TrimStart('@');
        }
        else
        {
            name = name.TrimStart('@');
        }
        switch (CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming)
        {
            // With the underscore option on, "isReady" becomes "is_Ready"; with it off, "isReady"
            // is returned as is. A plain name gets its first letter raised: "count" becomes
            // "getCount" or "get_Count".
            case IdiomaticNaming.LowerCamelCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + StringFunctions.ToUpperFirst(name);
                    }
                }
            // UpperCamelCase appends the name unchanged: "Count" becomes "GetCount", and with the
            // underscore option "IsReady" becomes "Is_Ready".
            case IdiomaticNaming.UpperCamelCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "Is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "Is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "Get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "Get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name;
                    }
                }
            // In snake case a name only counts as boolean when it already starts with "is_", so
            // boolean names are returned unchanged; "count" becomes "get_count".
            case IdiomaticNaming.SnakeCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "is_"))
                    {
                        return name;
                    }
                    else
                    {
                        return "is_" + name.Substring(3);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "get_"))
                    {
                        return name;
                    }
                    else
                    {
                        return "get_" + name;
                    }
                }
            // Covers None and AllCaps. Boolean names may start with "is" or "Is"; "IsReady" is
            // returned as "isReady", and "Count" becomes "getCount".
            default:
                if (CSharpCodeResolver.IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "is"))
                    {
                        return name;
                    }
                    else
                    {
                        return "is" + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "get"))
                    {
                        return name;
                    }
                    else
                    {
                        return "get" + name;
                    }
                }
        }
    }
    private const string constUseUnderscoreExceptSetergettername = "use_underscore_for_method_converted_from_property";

    /// <summary>
    /// When true, the camel-case accessor prefixes carry a trailing underscore ("get_", "Set_");
    /// snake case uses "get_"/"set_" whatever this says.
    /// </summary>
    public static bool UseUnderscoreForMethodConvertedFromProperty
    {
        get { return TorbeLio.GetBool(constUseUnderscoreExceptSetergettername, false); }
        set { TorbeLio.SetBool(constUseUnderscoreExceptSetergettername, value); }
    }

    /// <summary>
    /// Builds a setter name with the same prefix rules as ResolveGetMethod. For a boolean-looking
    /// name the "is"/"Is"/"is_" prefix is dropped and replaced: "isReady" becomes "setReady",
    /// "IsReady" becomes "SetReady", "is_ready" becomes "set_ready".
    /// </summary>
    public static string ResolveSetMethod(string name)
    {
        string resolved;
        if (ConvertPropertyName(name, out resolved))
        {
            name = resolved.TrimStart('@');
        }
        else
        {
            name = name.TrimStart('@');
        }
        switch (CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming)
        {
            case IdiomaticNaming.LowerCamelCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        // Substring(2) removes "is", so with the underscore option "isReady" gives
                        // "set_Ready".
                        return "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + StringFunctions.ToUpperFirst(name);
                    }
                }
            case IdiomaticNaming.UpperCamelCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
                    {
                        return name;
                    }
                    else
                    {
                        return "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + name;
                    }
                }
            case IdiomaticNaming.SnakeCase:
                if (IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "set_"))
                    {
                        return name;
                    }
                    else
                    {
                        // Substring(3) removes "is_", which the snake-case boolean check
                        // guarantees is present.
                        return "set_" + name.Substring(3);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "set_"))
                    {
                        return name;
                    }
                    else
                    {
                        return "set_" + name;
                    }
                }
            // For None and AllCaps, "IsReady" gives "setReady" and a plain "Count" gives
            // "setCount".
            default:
                if (CSharpCodeResolver.IsBooleanGetMethod(name, CSharpCodeResolver.MethodsConvertedFromPropertiesIdiomaticNaming))
                {
                    if (StringUtil.Starts(name, "set"))
                    {
                        return name;
                    }
                    else
                    {
                        return "set" + name.Substring(2);
                    }
                }
                else
                {
                    if (StringUtil.Starts(name, "set"))
                    {
                        return name;
                    }
                    else
                    {
                        return "set" + name;
                    }
                }
        }
    }

    /// <summary>
    /// Decides whether a name looks like a boolean getter for the given style. Camel-case styles
    /// need "is"/"Is" followed by an uppercase letter ("isReady" yes, "island" no); snake case
    /// needs "is_" followed by a lowercase letter. Names of two characters or fewer (three for
    /// snake case) are never boolean.
    /// </summary>
    private static bool IsBooleanGetMethod(string name, IdiomaticNaming style)
    {
        switch (style)
        {
            case IdiomaticNaming.LowerCamelCase:
                return name.Length > 2 && Char.IsUpper(name[2]) && StringUtil.Starts(name, "is");
            case IdiomaticNaming.UpperCamelCase:
                return name.Length > 2 && Char.IsUpper(name[2]) && StringUtil.Starts(name, "Is");
            case IdiomaticNaming.SnakeCase:
                return name.Length > 3 && Char.IsLower(name[3]) && StringUtil.Starts(name, "is_");
            default:
                return name.Length > 2 && Char.IsUpper(name[2]) && (StringUtil.Starts(name, "is") || StringUtil.Starts(name, "Is"));
        }
    }

    private const string constPropertyIdiomaticNaming = "property_idiomatic_naming";

    /// <summary>
    /// Backing-field style, forced to None when the output language has no backing fields; the
    /// setter is then a no-op, so a stored value is neither used nor changed.
    /// </summary>
    public static IdiomaticNaming BackingFieldIdiomaticNaming
    {
        get
        {
            if (!App.SupportsBackingFields)
            {
                return IdiomaticNaming.None;
            }
            else
            {
                return TorbeLio.GetEnum<IdiomaticNaming>(constPropertyIdiomaticNaming, "None", IdiomaticNamingLookup);
            }
        }
        set
        {
            if (App.SupportsBackingFields)
            {
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constPropertyIdiomaticNaming, value);
            }
        }
    }

    private const string constIdiomaticNamingApliesToFields = "idiomatic_naming_applies_to_fields";
    private const string constFieldIdiomaticNaming = "field_idiomatic_naming";

    /// <summary>
    /// Field style, with the one-shot flag mapping snake-case output to SnakeCase, lower-camel-case
    /// output to LowerCamelCase and everything else to UpperCamelCase.
    /// </summary>
    public static IdiomaticNaming FieldIdiomaticNaming
    {
        get
        {
            bool IdiomaticNamingAppliesToFields = TorbeLio.GetBool(constIdiomaticNamingApliesToFields, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToFields);

            if (IdiomaticNamingAppliesToFields)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.LowerCamelCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constFieldIdiomaticNaming, value);

                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constFieldIdiomaticNaming, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constFieldIdiomaticNaming, value);
        }
    }

    private const string constPrivateFieldIdiomaticNaming = "private_field_idiomatic_naming";

    /// <summary>
    /// Private-field style. It shares the one-shot flag key with FieldIdiomaticNaming, so whichever
    /// getter reads first consumes it.
    /// </summary>
    public static IdiomaticNaming PrivateFieldIdiomaticNaming
    {
        get
        {
            bool IdiomaticNamingAppliesToFields = TorbeLio.GetBool(constIdiomaticNamingApliesToFields, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToFields);

            if (IdiomaticNamingAppliesToFields)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.LowerCamelCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constPrivateFieldIdiomaticNaming, value);
                // Also storing the field style keeps both settings equal when this getter is the
                // one that consumes the shared flag.
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constFieldIdiomaticNaming, value);

                return value;
            }

            // With no private-field value stored, the general field style is used, so private
            // fields follow FieldIdiomaticNaming until a private style is set.
            if (TorbeLio.GetString(constPrivateFieldIdiomaticNaming, "not found") == "not found")
                return CSharpCodeResolver.FieldIdiomaticNaming;
            else
                return TorbeLio.GetEnum<IdiomaticNaming>(constPrivateFieldIdiomaticNaming, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constPrivateFieldIdiomaticNaming, value);
        }
    }

    private const string constIdiomaticNamingApliesToParameterAndLocalVariables = "idiomatic_naming_for_parameters_and_local_variables";
    private const string constLocalFieldIdiomaticNaming = "local_idiomatic_naming";

    /// <summary>
    /// Style for parameters and local variables, with the same one-shot flag mapping as
    /// FieldIdiomaticNaming.
    /// </summary>
    public static IdiomaticNaming LocalFieldIdiomaticNaming
    {
        get
        {
            bool IdiomaticNamingAppliesToLocalFields = TorbeLio.GetBool(constIdiomaticNamingApliesToParameterAndLocalVariables, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToParameterAndLocalVariables);

            if (IdiomaticNamingAppliesToLocalFields)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.LowerCamelCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constLocalFieldIdiomaticNaming, value);

                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constLocalFieldIdiomaticNaming, "None", IdiomaticNamingLookup);
        }
        set { TorbeLio.SetStringFromEnum<IdiomaticNaming>(constLocalFieldIdiomaticNaming, value); }
    }

    private const string constIdiomaticNamingApliesToClassConstant = "idiomatic_naming_for_class_constants";
    private const string constClassConstantNamingConvention = "class_constant_idiomatic_naming";

    /// <summary>
    /// Class-constant style. Unlike fields, the one-shot flag maps lower-camel-case output to
    /// AllCaps; snake-case output gives SnakeCase and the rest UpperCamelCase.
    /// </summary>
    public static IdiomaticNaming ClassConstantNamingConvention
    {
        get
        {
            bool IdiomaticNamingApliesToClassConstant = TorbeLio.GetBool(constIdiomaticNamingApliesToClassConstant, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToClassConstant);

            if (IdiomaticNamingApliesToClassConstant)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.AllCaps;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constClassConstantNamingConvention, value);

                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constClassConstantNamingConvention, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constClassConstantNamingConvention, value);
        }
    }

    private const string constLocalConstantNamingConvention = "local_constant_naming_convention";

    /// <summary>
    /// Local-constant style has no one-shot flag; it is simply the stored value or None.
    /// </summary>
    public static IdiomaticNaming LocalConstantNamingConvention
    {
        get
        {
            return TorbeLio.GetEnum<IdiomaticNaming>(constLocalConstantNamingConvention, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constLocalConstantNamingConvention, value);
        }
    }

    private const string constIdiomaticNamingApliesToEnumValues = "idiomatic_naming_for_enum_values";
    private const string constEnumValueNamingConvention = "enum_value_idiomatic_naming";

    /// <summary>
    /// Enum-value style, with the same one-shot flag mapping as ClassConstantNamingConvention.
    /// </summary>
    public static IdiomaticNaming EnumValueNamingConvention
    {
        get
        {
            bool idiomaticNamingApliesToEnumValues = TorbeLio.GetBool(constIdiomaticNamingApliesToEnumValues, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToEnumValues);

            if (idiomaticNamingApliesToEnumValues)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.AllCaps;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constEnumValueNamingConvention, value);

                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constEnumValueNamingConvention, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constEnumValueNamingConvention, value);
        }
    }

    private const string constIdiomaticNamingApliesToType = "idiomatic_naming_for_types";
    private const string constTypeNamingConvention = "type_idiomatic_naming";

    /// <summary>
    /// Type style. With the one-shot flag, snake-case output gives SnakeCase and every other output
    /// gives UpperCamelCase. ResolveInlinePreexistingTypes does nothing while this is None.
    /// </summary>
    public static IdiomaticNaming TypeNamingConvetnion
    {
        get
        {
            bool IdiomaticNamingAppliesToType = TorbeLio.GetBool(constIdiomaticNamingApliesToType, false);
            TorbeLio.Delete(constIdiomaticNamingApliesToType);

            if (IdiomaticNamingAppliesToType)
            {
                IdiomaticNaming value;
                if (App.IsSnakeCaseOutput)
                {
                    value = IdiomaticNaming.SnakeCase;
                }
                else if (App.IsLowerCamelCaseOutput)
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                else
                {
                    value = IdiomaticNaming.UpperCamelCase;
                }
                TorbeLio.SetStringFromEnum<IdiomaticNaming>(constTypeNamingConvention, value);

                return value;
            }

            return TorbeLio.GetEnum<IdiomaticNaming>(constTypeNamingConvention, "None", IdiomaticNamingLookup);
        }
        set
        {
            TorbeLio.SetStringFromEnum<IdiomaticNaming>(constTypeNamingConvention, value);
        }
    }

    /// <summary>
    /// Lowercases the whole name, so "IList" becomes "ilist".
    /// </summary>
    public static string ResolveInterfaceAsCSharpType(string name)
    {
        return name.ToLower();
    }

    /// <summary>
    /// Converts each segment of a package or namespace name with NamespaceIdiomaticNaming and
    /// rejoins them. For snake-case output only names containing "::" are split: "::" is turned
    /// into '.', the name is split at the dots, and the segments are joined again with "::"; other
    /// output splits and joins on '.'. A name without a separator is converted whole.
    /// </summary>
    public static string ResolvePackage(string name)
    {
        if (App.IsSnakeCaseOutput)
        {
            // With UpperCamelCase namespaces, "my::cool_lib" becomes "My::CoolLib"; with SnakeCase
            // it becomes "my::cool_lib".
            if (StringUtil.IndexOf(name, "::") > -1)
            {
                name = name.Replace("::", ".");
                string[] names = StringFunctions.SplitStringAtFirstGroupOfDelimiters(name, '.', false);
                string qualifiedName = "";
                for (int i = 0; i < names.Length; i++)
                {
                    if (i > 0)
                    {
                        qualifiedName += "::";
                    }
                    qualifiedName += ResolveCSharpIdentifier(names[i], NamespaceIdiomaticNaming);
                }
                return qualifiedName;
            }
            else
            {
                return ResolveCSharpIdentifier(name, NamespaceIdiomaticNaming);
            }
        }
        else
        {
            if (name.IndexOf('.') > -1)
            {
                string[] names = StringFunctions.SplitStringAtFirstGroupOfDelimiters(name, '.', false);
                string qualifiedName = "";
                for (int i = 0; i < names.Length; i++)
                {
                    if (i > 0)
                    {
                        qualifiedName += ".";
                    }
                    qualifiedName += ResolveCSharpIdentifier(names[i], NamespaceIdiomaticNaming);
                }
                return qualifiedName;
            }
            else
            {
                return ResolveCSharpIdentifier(name, NamespaceIdiomaticNaming);
            }
        }
    }

    private static string ResolveCSharpIdentifier(string id, IdiomaticNaming style)
    {
        string name;
        switch (style)
        {
            case IdiomaticNaming.LowerCamelCase:
                name = ToCamelCase(id);
                break;
            case IdiomaticNaming.UpperCamelCase:
                name = ToPascalCase(id);
                break;
            case IdiomaticNaming.SnakeCase:
                name = ToSnakeCase(id);
                break;
            case IdiomaticNaming.AllCaps:
                name = ToAllCaps(id);
                break;
            default:
                return id;
        }
        if (CSharpNameStyle.IsReservedKeyword(name))
        {
            return "@" + name;
        }
        return name;
    }

    /// <summary>
    /// Returns true with the type-style spelling when it differs from the input, ignoring '@' on
    /// both sides; an unchanged name, or one that only gains '@', returns false with an empty
    /// string.
    /// </summary>
    public static bool IsKeywordOrPreexistingType(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedPreexistingType = ResolveCSharpIdentifier(name, TypeNamingConvetnion);
        if (resolvedPreexistingType.TrimStart('@') != name)
        {
            resolved = resolvedPreexistingType;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Returns the converted local or local-constant name, or an empty string when conversion
    /// leaves the name as it was.
    /// </summary>
    public static string ResolveLocal(string name, bool isConstant)
    {
        string resolved;
        if (isConstant)
        {
            ConvertLocalConstant(name, out resolved);
        }
        else
        {
            ConvertLocalField(name, out resolved);
        }
        return resolved;
    }

    /// <summary>
    /// Dispatches a field to the class-constant, private-field or field converter. The result is an
    /// empty string when the name does not change, and always for CSharpNameStyle.Resultvar and
    /// Inlinevar, which are never converted.
    /// </summary>
    public static string ResolveField(string name, bool isConstant, bool isPrivate)
    {
        string resolved;
        if (isConstant)
        {
            ConvertClassConstant(name, out resolved);
        }
        else if (name != CSharpNameStyle.Resultvar && name != CSharpNameStyle.Inlinevar)
        {
            if (isPrivate)
            {
                ConvertPrivateField(name, out resolved);
            }
            else
            {
                ConvertField(name, out resolved);
            }
        }
        else
        {
            resolved = "";
        }
        return resolved;
    }

    public static bool ConvertField(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, FieldIdiomaticNaming);
        // The case converters drop one leading '_', so the underscore is added back here when the
        // option is set: under LowerCamelCase "_count" becomes "count" and then "_count", equal to
        // the input, so the method returns false.
        if (UseLeadingUnderscoreForNonPrivateFields && !StringUtil.StartsWithChar(resolvedName, '_') && !StringUtil.StartsWithChar(resolvedName, '@'))
        {
            resolvedName = "_" + resolvedName;
        }
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Private-field counterpart of ConvertField, using PrivateFieldIdiomaticNaming and
    /// UseLeadingUnderscoreForPrivateFields. With the option off, "_count" under LowerCamelCase
    /// returns true with "count".
    /// </summary>
    public static bool ConvertPrivateField(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, PrivateFieldIdiomaticNaming);
        if (UseLeadingUnderscoreForPrivateFields && !StringUtil.StartsWithChar(resolvedName, '_') && !StringUtil.StartsWithChar(resolvedName, '@'))
        {
            resolvedName = "_" + resolvedName;
        }
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Returns the converted method name, or an empty string when it does not change. Finalizer and
    /// dispose-style names of the source language ("finalize"/"close" for Java,
    /// "Finalize"/"Dispose" for C#, "Dispose" for VB) always return an empty string before any
    /// conversion.
    /// </summary>
    public static string ResolveMethod(string name)
    {
        if (App.IsJavaSource)
        {
            if (name == "finalize" || name == "close")
            {
                return "";
            }
        }
        else if (App.IsCSharpSource)
        {
            if (name == "Finalize" || name == "Dispose")
            {
                return "";
            }
        }
        else if (App.IsVBSource && name == "Dispose")
        {
            return "";
        }

        string resolved;
        if (ConvertMethod(name, out resolved))
        {
            return resolved;
        }
        return "";
    }

    /// <summary>
    /// Returns false with an empty string for every input.
    /// </summary>
    public static bool ConvertProperty(string name, out string resolved)
    {
        resolved = "";
        return false;
    }

    /// <summary>
    /// Returns false with an empty string for every input, so ResolveGetMethod and ResolveSetMethod
    /// always work on the input name itself.
    /// </summary>
    public static bool ConvertPropertyName(string name, out string resolved)
    {
        resolved = "";
        return false;
    }

    /// <summary>
    /// Same change test as ConvertField, using MethodIdiomaticNaming and no underscore handling.
    /// </summary>
    public static bool ConvertMethod(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, MethodIdiomaticNaming);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Public converter for class constants; returns true only when the constant style changes the
    /// spelling.
    /// </summary>
    public static bool ConvertClassConstant(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, ClassConstantNamingConvention);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Private because ResolveLocal is its only caller here.
    /// </summary>
    private static bool ConvertLocalConstant(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, LocalConstantNamingConvention);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Enum values use EnumValueNamingConvention; under AllCaps "maxValue" becomes "MAX_VALUE" and
    /// returns true.
    /// </summary>
    public static bool ConvertEnumValue(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, EnumValueNamingConvention);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Local and parameter names use LocalFieldIdiomaticNaming, with the same change test as the
    /// other converters.
    /// </summary>
    public static bool ConvertLocalField(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, LocalFieldIdiomaticNaming);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Converts one namespace segment; dotted names are handled segment by segment in
    /// ResolvePackage.
    /// </summary>
    public static bool ConvertNamespace(string name, out string resolved)
    {
        name = name.TrimStart('@');
        string resolvedName = ResolveCSharpIdentifier(name, NamespaceIdiomaticNaming);
        if (resolvedName.TrimStart('@') != name)
        {
            resolved = resolvedName;
            return true;
        }
        resolved = "";
        return false;
    }

    /// <summary>
    /// Converts to UpperCamelCase. Needs a non-empty id, since id[0] is read first. One leading '_'
    /// is dropped, a one-character id is uppercased, and an all-caps id without '_' is kept, so
    /// "URL" stays "URL". An all-caps id with '_' is lowercased first, so "MAX_SIZE" goes through
    /// "max_size" to "MaxSize".
    /// </summary>
    private static string ToPascalCase(string id)
    {
        if (id[0] == '_' && id.Length > 1)
        {
            id = id.Substring(1);
        }
        if (id.Length == 1)
        {
            return id.ToUpper();
        }
        if (id == id.ToUpper())
        {
            if (id.IndexOf('_') == -1)
            {
                return id;
            }
            id = id.ToLower();
        }

        StringBuilder result = new StringBuilder();
        result.Append(ParseUtil.IsLetter(id[0]) ? Char.ToUpper(id[0]) : id[0]);
        for (int i = 1; i < id.Length; i++)
        {
            // An '_' or '.' followed by a letter raises that letter; the '_' is dropped but the
            // '.' is kept, so "my_lib.core" becomes "MyLib.Core". An '_' before a digit or at the
            // end is kept, so "a_1" becomes "A_1".
            bool nextIsLetter = i + 1 < id.Length && ParseUtil.IsLetter(id[i + 1]);
            if (id[i] == '_' && nextIsLetter)
            {
                result.Append(Char.ToUpper(id[i + 1]));
                i++;
            }
            else if (id[i] == '.' && nextIsLetter)
            {
                result.Append('.');
                result.Append(Char.ToUpper(id[i + 1]));
                i++;
            }
            else
            {
                result.Append(id[i]);
            }
        }
        return result.ToString();
    }

    /// <summary>
    /// Converts to lowerCamelCase with the same leading-underscore and one-character handling as
    /// ToPascalCase. An all-caps id without '_' only has its first character lowered and the rest
    /// kept; with '_' it is lowercased first, so "MAX_SIZE" becomes "maxSize".
    /// </summary>
    private static string ToCamelCase(string id)
    {
        if (id[0] == '_' && id.Length > 1)
        {
            id = id.Substring(1);
        }
        if (id.Length == 1)
        {
            return id.ToLower();
        }
        if (id == id.ToUpper())
        {
            if (id.IndexOf('_') == -1)
            {
                return Char.ToLower(id[0]) + id.Substring(1);
            }
            id = id.ToLower();
        }

        StringBuilder result = new StringBuilder();
        result.Append(ParseUtil.IsLetter(id[0]) ? Char.ToLower(id[0]) : id[0]);
        for (int i = 1; i < id.Length; i++)
        {
            // Dots get no special handling here, so "my_lib.core" becomes "myLib.core".
            if (id[i] == '_' && i + 1 < id.Length && ParseUtil.IsLetter(id[i + 1]))
            {
                result.Append(Char.ToUpper(id[i + 1]));
                i++;
            }
            else
            {
                result.Append(id[i]);
            }
        }
        return result.ToString();
    }

    /// <summary>
    /// Converts to snake_case. One leading '_' is dropped, and an id with no lowercase letters is
    /// simply lowercased, so "MAX_SIZE" becomes "max_size". Otherwise every letter is lowercased
    /// and '_' is inserted only before an uppercase letter that directly follows a lowercase one.
    /// </summary>
    private static string ToSnakeCase(string id)
    {
        if (id[0] == '_' && id.Length > 1)
        {
            id = id.Substring(1);
        }
        if (id.Length == 1)
        {
            return id.ToLower();
        }
        if (id == id.ToUpper())
        {
            return id.ToLower();
        }

        StringBuilder result = new StringBuilder();
        result.Append(ParseUtil.IsLetter(id[0]) ? Char.ToLower(id[0]) : id[0]);
        bool afterUnderscore = false;
        bool afterLowerCase = false;
        for (int i = 1; i < id.Length; i++)
        {
            if (ParseUtil.IsLetter(id[i]))
            {
                if (Char.IsUpper(id[i]))
                {
                    // Runs of capitals stay joined: "myValue" becomes "my_value", "getHTTPCode"
                    // becomes "get_httpcode", and "HTTPServer" becomes "httpserver". A digit
                    // resets the state, so "a1B" becomes "a1b".
                    if (!afterUnderscore && afterLowerCase)
                    {
                        result.Append('_');
                    }
                    afterLowerCase = false;
                }
                else
                {
                    afterLowerCase = true;
                }
                result.Append(Char.ToLower(id[i]));
                afterUnderscore = false;
            }
            else if (id[i] == '_')
            {
                result.Append(id[i]);
                afterUnderscore = true;
                afterLowerCase = false;
            }
            else
            {
                result.Append(id[i]);
                afterUnderscore = false;
                afterLowerCase = false;
            }
        }
        return result.ToString();
    }

    /// <summary>
    /// Converts to ALL_CAPS: one leading '_' is dropped and every letter is raised. Unlike the
    /// other converters it has no one-character shortcut, though it still reads id[0] first.
    /// </summary>
    private static string ToAllCaps(string id)
    {
        if (id[0] == '_' && id.Length > 1)
        {
            id = id.Substring(1);
        }

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < id.Length; i++)
        {
            // '_' goes before an uppercase letter whose predecessor is neither '_' nor uppercase,
            // so a digit also triggers it: "maxSize" becomes "MAX_SIZE", "a1B" becomes "A1_B", and
            // "HTTPServer" becomes "HTTPSERVER".
            if (i > 0 && Char.IsUpper(id[i]) && id[i - 1] != '_' && !Char.IsUpper(id[i - 1]))
            {
                result.Append('_');
            }
            result.Append(ParseUtil.IsLetter(id[i]) ? Char.ToUpper(id[i]) : id[i]);
        }
        return result.ToString();
    }

    /// <summary>
    /// Rewrites, inside scopeBlock, each project type whose name changes under
    /// TypeNamingConvetnion. Every occurrence found by LoopIndexOf is checked with TypePoser and
    /// TypeNameValidator, and only the name itself is replaced, never its qualifier. Cancelling
    /// returns with the block partly rewritten.
    /// </summary>
    public static void ResolveInlinePreexistingTypes(ref string scopeBlock)
    {
        if (TypeNamingConvetnion == IdiomaticNaming.None)
        {
            return;
        }

        // Records conversions made during this call, keyed by the original simple or qualified
        // name; it lives only for this call.
        var types = new Dictionary<string, string>();

        foreach (var alias in CachedProjectInfo.Current.Types)
        {
            string converted;
            // Types whose name the type style leaves unchanged, apart from '@', are skipped
            // without scanning the block.
            if (true == IsKeywordOrPreexistingType(alias.Name, out converted))
            {
                int idx = -1;
                while ((idx = StringFunctions.LoopIndexOf(scopeBlock, alias.Name, idx + 1, false, true)) > -1)
                {
                    if (App.IsCancellingFlag)
                    {
                        return;
                    }

                    int end = idx + alias.Name.Length;
                    int startidx;
                    string match;
                    int left;

                    // For a qualified occurrence the match runs from the start found by
                    // GetIndexOfPreceedingTypeOpen to the end of the name, so the whole qualified
                    // text is what gets checked against the type's signature.
                    if (ParseUtil.IsQualifiedName(scopeBlock, idx, out left))
                    {
                        var name = ParseUtil.GetPrecedingIdentifier(scopeBlock, left - 1);
                        startidx = StringUtil.GetIndexOfPreceedingTypeOpen(scopeBlock, name, left);
                        match = scopeBlock.Substring(startidx, end - startidx);
                        // Earlier replacements may already have changed qualifiers in scopeBlock,
                        // so each recorded pair is passed to LoopReplace, converted form first and
                        // original second, before match is tested.
                        foreach (var key in types.Keys)
                        {
                            match = StringFunctions.LoopReplace(match, types[key], key, false, true);
                        }
                    }
                    else
                    {
                        // An unqualified occurrence is checked as the bare name at its own
                        // position.
                        startidx = idx;
                        match = alias.Name;
                    }

                    // Both checks must pass; a failing occurrence is left as it is and the search
                    // moves on from idx + 1.
                    if (TypePoser.IsNamedTypeSimple(match, alias.Signature) &&
                        TypeNameValidator.IsValidMemberTypeName(scopeBlock, startidx, match, false))
                    {
                        scopeBlock = StringFunctions.CharsReplace(scopeBlock, idx, alias.Name.Length, converted);
                        // A qualified match such as "Ns.Foo" is recorded as "Ns." plus the
                        // converted name; otherwise the bare name is recorded. Only the first
                        // recording of a key is kept.
                        if (match.Length > alias.Name.Length && StringUtil.Ends(match, "." + alias.Name))
                        {
                            if (!types.ContainsKey(match))
                            {
                                var prefix = match.Substring(0, match.Length - ("."+alias.Name).Length);
                                types.Add(match, prefix+"."+converted);
                            }
                        }
                        else
                        {
                            if (!types.ContainsKey(alias.Name))
                            {
                                types.Add(alias.Name, converted);
                            }
                        }
                        if (App.LogConvert)
                        {
                            ConvertStatistics.LogOther(converted);
                        }
                    }
                }
            }
        }
    }
}
