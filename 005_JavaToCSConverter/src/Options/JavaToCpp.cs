/*
 * Converter settings for Java-to-C++ output, held as static properties that read and write a
 * TorbeLio store by string key, with the default passed on each read. Of all the setters, only the
 * one for use_std_optional does more than store a value: it also runs settings validation
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace Options
{
    public static class JavaToCpp
    {
        public static bool use_std_optional
        {
            get { return TorbeLio.Get("use_std.optional", true); }
            set
            {
                TorbeLio.Set("use_std.optional", value);
                // Runs after the store so that validateSettings sees the new value when it reads
                // the settings back.
                JavaConversions.validateSettings();
            }
        }

        public static bool use_std_optional_for_wrapper_types
        {
            get { return TorbeLio.Get("use_std.optional_for_wrapper_types", true); }
            set { TorbeLio.Set("use_std.optional_for_wrapper_types", value); }
        }

        public static bool convert_closeable_close_to_destructor
        {
            get { return TorbeLio.Get("convert_closeable_close_to_destructor", false); }
            set { TorbeLio.Set("convert_closeable_close_to_destructor", value); }
        }

        public static ThrowsConversionResult throws_conversion
        {

            // The default is given as the string "RemoveClause", and ThrowsConversionResult_Map
            // turns the stored string into the enum value.
            get { return TorbeLio.Get<ThrowsConversionResult>("throws_conversion", "RemoveClause", ThrowsConversionResult_Map); }
            set { TorbeLio.Set<ThrowsConversionResult>("throws_conversion", value); }
        }

        /// <summary>
        /// Keys must match the enum member names exactly, since those names are what gets stored.
        /// </summary>
        private static readonly Dictionary<String, ThrowsConversionResult> ThrowsConversionResult_Map = new Dictionary<String, ThrowsConversionResult>()
        {
            { "LegacyThrow", ThrowsConversionResult.LegacyThrow },
            { "NoExcept", ThrowsConversionResult.NoExcept },
            { "RemoveClause", ThrowsConversionResult.RemoveClause }
        };

        public static bool functional_interfaces_to_function_pointers
        {
            get { return TorbeLio.Get("functional_interfaces_to_function_pointers", true); }
            set { TorbeLio.Set("functional_interfaces_to_function_pointers", value); }
        }
    }
}
