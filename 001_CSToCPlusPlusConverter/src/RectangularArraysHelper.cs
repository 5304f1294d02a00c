/*
 * Generates a C++ helper class of static factory methods that allocate nested pointer arrays to
 * imitate C# rectangular arrays. AddArray registers each element type and rank seen during
 * conversion and marks the helper as used, which makes GetHeaderIncludes add its header.
 * ClassContents later writes one method for each registration, and GetMethodName gives call sites
 * the matching method name. Registrations stay in static state until Reset.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/*
This class provides the logic to replicate C# multidimensional arrays,
which are automatically allocated and initialized.
*/
internal static class RectangularArraysHelper
{
    /// <summary>
    /// Keyed by type name, then "Generic" when there is a generic parameter, then rank. For
    /// example, "int" with two sizes gives "int2". If a key repeats, the first registration is
    /// kept.
    /// </summary>
    private static readonly Dictionary<string, ArrayType> _arrayTypes = new Dictionary<string, ArrayType>();

    public static void Reset()
    {
        _arrayTypes.Clear();
    }

    /// <summary>
    /// Only the number of sizes is used; it becomes the array rank.
    /// </summary>
    public static void AddArray(string typeName, string genericParameter, List<string> sizes)
    {
        HelperUsage.MarkUsed(HelperKind.RectangularArrays);

        string key = typeName + (genericParameter.Length > 0 ? "Generic" : "") + sizes.Count.ToString();
        if (!_arrayTypes.ContainsKey(key))
        {
            _arrayTypes.Add(key, new ArrayType(typeName, genericParameter, sizes.Count));
        }
    }

    public static string ClassName
    {
        get
        {
            return "RectangularArrays";
        }
    }

    public static string HeaderFileName
    {
        get
        {
            return "rectangulararrays.h";
        }
    }

    /// <summary>
    /// Turns the type name into its C++ form, then splits it on spaces and then on periods, joins
    /// the parts with each one passed through Capitalize, and wraps the result. For example, "a.b"
    /// becomes "AllocatedAndInitialized" + Capitalize("a") + Capitalize("b") + "Array".
    /// </summary>
    public static string GetMethodName(string typeName)
    {
        // Changing "::" to "." first makes C++-qualified names split the same way as dotted ones.
        typeName = typeName.Replace("::", ".");
        TypeConverter.ConvertTypeName(ref typeName);

        // This joins multi-word names such as "unsigned int" into one identifier before the dot
        // split runs.
        if (typeName.IndexOf(' ') > -1)
        {
            string[] parts = StringUtilities.Split(typeName, ' ', false);
            typeName = "";
            for (int index = 0; index < parts.Length; index++)
            {
                typeName += StringUtilities.Capitalize(parts[index].Trim());
            }
        }

        if (typeName.IndexOf('.') > -1)
        {
            string[] parts = StringUtilities.Split(typeName, '.', false);
            typeName = "";
            for (int index = 0; index < parts.Length; index++)
            {
                typeName += StringUtilities.Capitalize(parts[index].Trim());
            }
        }
        else
        {
            typeName = StringUtilities.Capitalize(typeName);
        }

        return "AllocatedAndInitialized" + typeName + "Array";
    }

    private static string HeaderComment
    {
        get
        {
            return CommentStyle.LinePrefix + "----------------------------------------------------------------------------------------\r\n" +
                   CommentStyle.LinePrefix + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Dorbevo BrideNex, Inc.\r\n" +
                   CommentStyle.LinePrefix + "\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
                   CommentStyle.LinePrefix + "\r\n" +
                   CommentStyle.LinePrefix + "\tThis class provides the logic to replicate " + App.SourceLanguageName + " multidimensional arrays, which are\r\n" +
                   CommentStyle.LinePrefix + "\tautomatically allocated and initialized.\r\n" +
                   CommentStyle.LinePrefix + "----------------------------------------------------------------------------------------";
        }
    }

    public static string ClassContents
    {
        get
        {
            // Returns "" when nothing is registered, so there is no class text to write.
            if (_arrayTypes.Count > 0)
            {
                string fileContents = "";

                fileContents += HeaderComment;
                fileContents += "\r\nclass ";
                fileContents += ClassName + "\r\n{";
                fileContents += "\r\npublic:";

                // Despite its name, firstElement becomes true after the first method. This puts a
                // blank line between methods but not before the first one.
                bool firstElement = false;
                foreach (string key in _arrayTypes.Keys)
                {
                    if (firstElement)
                    {
                        fileContents += "\r\n";
                    }
                    else
                    {
                        firstElement = true;
                    }

                    fileContents += "\r\n" + _arrayTypes[key].GetMethod();
                }

                fileContents += "\r\n};";

                return fileContents;
            }

            return "";
        }
    }

    /// <summary>
    /// Holds one registered combination and produces the C++ text of its factory method.
    /// </summary>
    private class ArrayType
    {
        private readonly string _typeName;
        private readonly string _genericParameter;
        private readonly int _rank;
        private readonly bool _isValueType;

        public ArrayType(string typeName, string genericParameter, int rank)
        {
            _typeName = typeName;
            _genericParameter = genericParameter;
            _rank = rank;

            // The value-type check uses the name before ConvertTypeName rewrites it. Generic
            // arrays are never treated as value types.
            _isValueType = genericParameter.Length == 0 && ValueTypes.IsValueType(_typeName);
            TypeConverter.ConvertTypeName(ref _typeName);
        }

        /// <summary>
        /// Value types use rank pointer levels, and other types use rank + 1, because each element
        /// is itself a pointer. For rank 2 int, the result is int** with newArray = new int*[size1]
        /// and, inside a loop, new int[size2]. For rank 2 Foo, the result is Foo*** with new
        /// Foo**[size1] and then new Foo*[size2].
        /// </summary>
        public string GetMethod()
        {
            string templateString = _genericParameter.Length > 0 ? "<T>" : "";
            string elementType = _typeName + templateString;
            int parameterCount = _rank;
            string returnType;
            if (_isValueType)
            {
                returnType = elementType + StringUtilities.Repeat(parameterCount, "*");
            }
            else
            {
                returnType = elementType + StringUtilities.Repeat(1 + parameterCount, "*");
            }
            //create the method body
            string methodBody = "";
            if (templateString.Length > 0)
            {
                // The template line is written only for generic arrays. In that case elementType
                // already has "<T>" appended.
                methodBody = CodeFormat.Indent + "template<typename T>\r\n";
            }
            methodBody += CodeFormat.Indent + "static " + returnType;
            methodBody += " " + "" + RectangularArraysHelper.GetMethodName(_typeName) + "(";

            //declare the method parameters
            for (int index = 1; index <= parameterCount; index++)
            {
                if (index > 1)
                {
                    methodBody += ", ";
                }
                methodBody += "int size" + index.ToString();
            }

            methodBody += ")";
            methodBody += "\r\n" + CodeFormat.Indent + "{";

            string arrayName = "newArray";
            //create the parameterized array code
            for (int index = 1; index <= parameterCount; index++)
            {
                // Each dimension is indented one level deeper than the one before, starting at two
                // Indent units inside the method.
                string indentation = StringUtilities.Repeat(index + 1, CodeFormat.Indent);
                string loopVariableName = "array" + index.ToString();
                string loopMax = "size" + index.ToString();

                if (index == 1)
                {
                    methodBody += "\r\n" + indentation + returnType + " " + "" + arrayName;
                    if (_isValueType)
                    {
                        methodBody += " = new " + elementType + StringUtilities.Repeat(parameterCount - index, "*") + "[" + loopMax + "]";
                    }
                    else
                    {
                        methodBody += " = new " + elementType + StringUtilities.Repeat(1 + parameterCount - index, "*") + "[" + loopMax + "]";
                    }
                }
                else
                {
                    // The indexer picks the slot being filled at this depth. For example,
                    // dimension 3 gives newArray[array1][array2].
                    string indexer = "";
                    for (int indexer_loopVar = 1; indexer_loopVar < index; indexer_loopVar++)
                    {
                        indexer += "[array" + indexer_loopVar.ToString() + "]";
                    }

                    methodBody += "\r\n" + indentation + arrayName + indexer;
                    if (_isValueType)
                    {
                        methodBody += " = new " + elementType + StringUtilities.Repeat(parameterCount - index, "*") + "[" + loopMax + "]";
                    }
                    else
                    {
                        methodBody += " = new " + elementType + StringUtilities.Repeat(1 + parameterCount - index, "*") + "[" + loopMax + "]";
                    }
                }
                methodBody += ";";

                // A loop is opened for every dimension except the last. Each loop allocates the
                // next level for every slot, and the last allocation has no loop.
                if (index < parameterCount)
                {
                    methodBody += "\r\n" + indentation + "for (int " + loopVariableName + " = 0; " + loopVariableName + " < " + loopMax + "; " + loopVariableName + "++)";
                    methodBody += "\r\n" + indentation + "{";
                }
            }

            //add closing loop braces
            for (int index = parameterCount - 1; index > 0; index--)
            {
                // Closes the rank − 1 loops in the reverse order of opening, using the same
                // indentation as each loop's opening brace.
                string indentation = StringUtilities.Repeat(index + 1, CodeFormat.Indent);
                methodBody += "\r\n" + indentation + "}";
            }

            methodBody += "\r\n";
            methodBody += "\r\n" + CodeFormat.Indent + CodeFormat.Indent + "return " + arrayName + ";";
            methodBody += "\r\n" + CodeFormat.Indent + "}";

            return methodBody;
        }
    }
}
