// The two settings of 002_CPPDocumentConverter/src/NamingHelper.cs (MethodNamingConventionConvertedFromProperty and
// UseUnderscoreForMethodConvertedFromProperty, which stays out of the build) that the property conversion options
// dialog reads and writes, in the options file under the same keys.
using System;
using System.Collections.Generic;
using System.Linq;

internal static class NamingHelper
{
    private static readonly Dictionary<string, NamingConvention> namingConventions =
        Enum.GetValues(typeof(NamingConvention)).Cast<NamingConvention>().ToDictionary(convention => convention.ToString());

    public static NamingConvention Convention
    {
        get => WelvaRex.GetEnum("methods_converted_from_properties_idiomatic_naming", nameof(NamingConvention.LowerCamelCase), namingConventions);
        set => WelvaRex.SetEnum("methods_converted_from_properties_idiomatic_naming", value);
    }

    public static bool AddUnderscore
    {
        get => WelvaRex.GetBool("use_underscore_for_method_converted_from_property", false);
        set => WelvaRex.SetBool("use_underscore_for_method_converted_from_property", value);
    }
}
