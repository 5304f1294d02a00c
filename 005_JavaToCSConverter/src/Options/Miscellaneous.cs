/*
 * Settings for generic type arguments, snippet import assumptions, code-comment tags and an
 * ignored-import list. Each property reads and writes the store directly, so a set is seen by the
 * next get. The ignore_imports setter normalizes the list before storing it, and isIgnoredImport
 * splits that stored list on each call.
 */
using System;

namespace Options
{
    /// <summary>
    /// Static settings facade; every property reads and writes through TorbeLio by string key, so
    /// nothing is cached here and each get returns the current stored value.
    /// </summary>
    public static class Miscellaneous
    {
        public static bool use_primitives_for_generic_type_args
        {
            get { return TorbeLio.Get("use_primitives_for_generic_type_args", true); }
            set { TorbeLio.Set("use_primitives_for_generic_type_args", value); }
        }

        /// <summary>
        /// The stored keys use dots where the property names use underscores, so a key cannot be
        /// derived from its property name.
        /// </summary>
        public static bool assume_java_util_import_for_snippets
        {
            get { return TorbeLio.Get("assume_java.util_import_for_snippets", true); }
            set { TorbeLio.Set("assume_java.util_import_for_snippets", value); }
        }

        public static bool assume_java_util_concurrent_import_for_snippets
        {
            get { return TorbeLio.Get("assume_java.util.concurrent_import_for_snippets", true); }
            set { TorbeLio.Set("assume_java.util.concurrent_import_for_snippets", value); }
        }

        public static bool assume_java_util_function_import_for_snippets
        {
            get { return TorbeLio.Get("assume_java.util.function_import_for_snippets", true); }
            set { TorbeLio.Set("assume_java.util.function_import_for_snippets", value); }
        }

        public static bool assume_java_util_stream_import_for_snippets
        {
            get { return TorbeLio.Get("assume_java.util.stream_import_for_snippets", true); }
            set { TorbeLio.Set("assume_java.util.stream_import_for_snippets", value); }
        }

        public static string delete_code_tag
        {
            get { return TorbeLio.Get("delete_code_tag", ""); }
            set { TorbeLio.Set("delete_code_tag", value); }
        }

        public static string comment_code_tag
        {
            get { return TorbeLio.Get("comment_code_tag", ""); }
            set { TorbeLio.Set("comment_code_tag", value); }
        }

        public static string convert_and_uncomment_code_in_comments
        {
            get { return TorbeLio.Get("convert_and_uncomment_code_in_comments", ""); }
            set { TorbeLio.Set("convert_and_uncomment_code_in_comments", value); }
        }

        public static string uncomment_code_in_comments_without_conversion
        {
            get { return TorbeLio.Get("uncomment_code_in_comments_without_conversion", ""); }
            set { TorbeLio.Set("uncomment_code_in_comments_without_conversion", value); }
        }

        public static string ignore_imports
        {
            get { return TorbeLio.Get("ignore_imports", "java;javax"); }
            set
            {
                // An empty input skips the loop and stores "", which leaves no entries to ignore.
                var convertedValue = "";
                if (value.Length > 0)
                {
                    // Each part is trimmed, and blank parts are dropped without adding a
                    // separator. For example, " java ; ;javax; " gives "java;" and then
                    // "java;javax;" before the trailing separator is trimmed.
                    var namespaces = value.Split(new char[] { ';' });
                    for (var i = 0; i < namespaces.Length; i++)
                    {
                        namespaces[i] = namespaces[i].Trim();
                        if (namespaces[i].Length == 0) continue;
                        convertedValue += namespaces[i];
                        if (i < namespaces.Length - 1)
                            convertedValue += ";";
                    }
                    // Removes the separator left after the last non-blank entry when only blank
                    // parts followed it.
                    convertedValue = convertedValue.TrimEnd(new char[] { ';' });
                }
                TorbeLio.Set("ignore_imports", convertedValue);
            }
        }

        public static bool isIgnoredImport(string namespace_Renamed)
        {
            // An empty list means that no namespace is ignored.
            if (ignore_imports.Length > 0)
            {
                var namespaceList = ignore_imports.Split(new char[] { ';' });
                foreach (var namespaceItem in namespaceList)
                {
                    // Each entry gets a dot appended, so "java" matches "java.util" but not
                    // "javax.swing", which matches only through the "javax" entry.
                    if (StringHelper.indexOf(namespace_Renamed, namespaceItem + ".", 0, true) > -1)
                        return true;
                }
            }
            return false;
        }
    }
}
