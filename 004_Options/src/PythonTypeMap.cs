/*
 * Translates C# type names into Python typing annotation strings and records which typing names
 * the output must import. Built-in strings, integers, floats and bools become str, int, float and
 * bool. Any other type has its generic arguments mapped recursively, and lists, dictionaries,
 * nullables and delegates become List, Dict, the inner type and Callable. Results are wrapped in
 * Optional and arrays in List, and Options.TypeHints.ReduceOptional drops those wrappers on nested
 * arguments. IsObject and IsDelegate query SourceTypes.Current and ReferencedTypes.Current, so
 * both must be filled first.
 */
using System;
using System.Collections.Generic;

internal static class PythonTypeMap
{
    /// <summary>
    /// ignoreArray is true only for recursive calls on generic arguments. Example: type "int" with
    /// dimensions "[]" skips Optional, being a value type, and then becomes "Optional[List[int]]".
    /// It becomes "List[int]" only when ignoreArray and ReduceOptional are both true.
    /// </summary>
    public static string GetTypeMap(string type, string typeStringArgument, string typeArrayDimensions, ImportTracker.ModuleImports imports, bool ignoreArray = false)
    {
        // Remains true for strings, chars and every non-primitive type, which later makes them
        // eligible for Optional.
        bool isObject = true;
        string typeMap, genericTypeString;

        switch (type)
        {
            case "string":
            case "String":
            case "System.String":
            case "char":
            case "Char":
            case "System.Char":
                typeMap = "str"; // Python has no dedicated character literal type
                break;
            case "UInt32":
            case "UInt64":
            case "UInt16":
            case "ushort":
            case "System.UInt32":
            case "System.UInt64":
            case "System.UInt16":
            case "uint":
            case "long":
            case "byte":
            case "Byte":
            case "System.Byte":
            case "int":
            case "Int32":
            case "Int64":
            case "ulong":
            case "short":
            case "Int16":
            case "sbyte":
            case "SByte":
            case "System.Int32":
            case "System.Int64":
            case "System.Int16":
            case "System.SByte":
                // Every C# integral width, signed or unsigned, collapses to Python's single int.
                typeMap = "int";
                isObject = false;
                break;
            case "Single":
            case "double":
            case "Double":
            case "System.Single":
            case "System.Double":
            case "float":
                typeMap = "float";
                isObject = false;
                break;
            case "bool":
            case "Boolean":
            case "System.Boolean":
                typeMap = "bool";
                isObject = false;
                break;
            default:
                genericTypeString = "";
                List<string> mappedArguments = new List<string>();
                // Each argument is parsed and mapped with ignoreArray true. The mapped text is
                // kept both joined into genericTypeString and separately in mappedArguments, which
                // the Callable branch reorders.
                if (typeStringArgument.Length > 0)
                {
                    List<string> typeStringArguments = GenericArguments.Split(typeStringArgument);
                    for (int i = 0; i < typeStringArguments.Count; i++)
                    {
                        if (i > 0)
                            genericTypeString += ", ";
                        string argumentType, argumentTypeString, argumentArrayDimensions;
                        TypeParser.ParseType(typeStringArguments[i], out argumentType, out argumentTypeString, out argumentArrayDimensions);
                        string mappedArgument = PythonTypeMap.GetTypeMap(argumentType, argumentTypeString, argumentArrayDimensions, imports, true);
                        mappedArguments.Add(mappedArgument);
                        genericTypeString += mappedArgument;
                    }
                }

                if (CollectionTypes.IsList(type))
                {
                    typeMap = "List";
                    // A null imports still yields the mapping but records nothing.
                    if (imports != null) imports.Typing.AddList();
                }
                else if (CollectionTypes.IsDictionary(type))
                {
                    typeMap = "Dict";
                    if (imports != null) imports.Typing.AddDict();
                }
                else if (TypeHelper.IsNullable(type))
                {
                    // The mapped argument becomes the whole type, and clearing genericTypeString
                    // stops it from being bracketed again. With isObject still true it is then
                    // wrapped, so an int argument yields Optional[int].
                    typeMap = genericTypeString;
                    genericTypeString = "";
                }
                else if (IsDelegate(type, GenericArguments.Count(typeStringArgument)))
                {
                    typeMap = "Callable";
                    if (imports != null) imports.Typing.AddCallable();
                    // Parameters go in an inner bracket list; the last argument is the return type,
                    // which is None for an Action, whose arguments are all parameters.
                    if (mappedArguments.Count > 0 && (type == "Action" || type == "System.Action"))
                        mappedArguments.Add("None");
                    // Example: Func<int, bool> maps to int and bool, giving "[int], bool" and so
                    // Callable[[int], bool]. Action<int> gains None, giving "[int], None". With no
                    // arguments, the result is plain Callable.
                    if (mappedArguments.Count > 0)
                        genericTypeString = "[" + string.Join(", ", mappedArguments.GetRange(0, mappedArguments.Count - 1)) + "], " + mappedArguments[mappedArguments.Count - 1];
                }
                else
                {
                    // Any other name, such as a user class, passes through unchanged and keeps
                    // bracketed mapped arguments.
                    typeMap = type;
                }

                if (genericTypeString.Length > 0)
                    typeMap += "[" + genericTypeString + "]";
                break;
        }

        if (isObject)
        {
            // With ReduceOptional on, nested arguments and array elements skip Optional. Example:
            // string[] gives Optional[List[str]] with it on and Optional[List[Optional[str]]] with
            // it off.
            if (!ignoreArray || !Options.TypeHints.ReduceOptional)
                if (typeArrayDimensions.Length == 0 || !Options.TypeHints.ReduceOptional)
                    // Don't add Optional atop already optional arguments.
                    if (!typeMap.StartsWith("Optional[", StringComparison.Ordinal))
                    {
                        typeMap = "Optional[" + typeMap + "]";
                        if (imports != null) imports.Typing.AddOptional();
                    }
        }

        // Only the presence of dimensions is checked, so any rank adds a single List level.
        if (typeArrayDimensions.Length > 0)
        {
            if (ignoreArray && Options.TypeHints.ReduceOptional)
            {
                typeMap = "List[" + typeMap + "]";
            }
            else
            {
                typeMap = "Optional[List[" + typeMap + "]]";
                if (imports != null) imports.Typing.AddOptional();
            }

            // List is recorded as an import in both branches.
            if (imports != null) imports.Typing.AddList();
        }

        return typeMap;
    }

    /// <summary>
    /// Strings and TypeName.Object count as objects. A TypeName.None name counts only when it is
    /// not nullable and either registry knows it. Every other category is treated as a value.
    /// </summary>
    public static bool IsObject(string type)
    {
        switch (TypeHelper.GetTypeName(type))
        {
            case TypeName.String:
            case TypeName.Object:
                return true;
            case TypeName.None:
                // Checked before the registry lookups so nullable types are never reported as
                // objects.
                if (TypeHelper.IsNullable(type))
                    return false;

                if (SourceTypes.Current.ContainsType(type))
                    return true;
                if (ReferencedTypes.Current.ContainsType(type))
                    return true;
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Source types are asked before referenced ones, and the argument count is passed on unchanged
    /// to both.
    /// </summary>
    public static bool IsDelegate(string name, int genericOrMethodArgumentCount)
    {
        if (SourceTypes.Current.IsDelegate(name, genericOrMethodArgumentCount))
            return true;
        if (ReferencedTypes.Current.IsDelegate(name, genericOrMethodArgumentCount))
            return true;
        return false;
    }

    /// <summary>
    /// The same lookup without an argument count.
    /// </summary>
    public static bool IsDelegate(string name)
    {
        if (SourceTypes.Current.IsDelegate(name))
            return true;
        if (ReferencedTypes.Current.IsDelegate(name))
            return true;
        return false;
    }
}
