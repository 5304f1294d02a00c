/*
 * Collects in static state each distinct rectangular array shape the converted code needs, then
 * emits one helper class with a factory method per shape. NewRectangularArray records a shape
 * under a key built from element type, genericness and rank, and marks the helper class as used.
 * Code later walks the recorded shapes and concatenates each SpecificArrayInfo.GenerateCode into a
 * class body, in C# or C++ syntax depending on App. FunctionName gives the method name that both
 * the generated declaration and callers share. Clear empties the registry, so Code returns an
 * empty string until a shape is recorded again.
 */
using System.Collections.Generic;

internal static class RectangularArrays
{
    public static void NewRectangularArray(string type, string generic, List<string> sizes)
    {
        HelperClassUsage.MarkUsed(HelperClass.RectangularArrays);
        // Builds the shape key from the type, the word "Generic" only when generic is non-empty,
        // and the rank. For example, type "int" with two sizes gives "int2", and "Foo" with a
        // generic and three sizes gives "FooGeneric3".
        string specificKey = type + (generic.Length > 0 ? "Generic" : "") + sizes.Count.ToString();
        // Duplicate keys are ignored, so the first registration of a shape is the one generated,
        // and each shape yields a single method.
        if (!specificNames.ContainsKey(specificKey))
            specificNames.Add(specificKey, new SpecificArrayInfo(type, generic, sizes.Count));
    }

    public static void Clear()
    {
        specificNames.Clear();
    }

    public static string ClassName
    {
        get
        {
            return "RectangularArrays";
        }
    }

    /// <summary>
    /// Turns a type into a PascalCase identifier. "::" becomes ".", array brackets are handled by
    /// General.RemoveAllArrayBrackets, and then each space- or dot-separated part has its first
    /// character capitalized and is joined. For example, "unsigned int" gives
    /// "RectangularUnsignedIntArray" and "java::util::List" gives "RectangularJavaUtilListArray".
    /// </summary>
    public static string FunctionName(string type)
    {
        type = type.Replace("::", ".");
        General.RemoveAllArrayBrackets(ref type);

        if (type.IndexOf(' ') > -1)
        {
            string[] parts = Tokenizer.SplitDelimiters(type, ' ', false);
            type = "";
            for (int i = 0; i < parts.Length; i++)
                type += Tokenizer.CapitalizeFirstCharacter(parts[i].Trim());
        }

        // This runs on the result of the space pass, so a type holding both spaces and dots is
        // split on both.
        if (type.IndexOf('.') > -1)
        {
            string[] parts = Tokenizer.SplitDelimiters(type, '.', false);
            type = "";
            for (int i = 0; i < parts.Length; i++)
                type += Tokenizer.CapitalizeFirstCharacter(parts[i].Trim());
        }
        else
            type = Tokenizer.CapitalizeFirstCharacter(type);

        return "Rectangular" + type + "Array";
    }

    #region Generate Methods

    /// <summary>
    /// Shared registry that maps shape keys to their generators. NewRectangularArray writes to it,
    /// Code reads it and Clear empties it.
    /// </summary>
    private static readonly Dictionary<string, SpecificArrayInfo> specificNames = new Dictionary<string, SpecificArrayInfo>();

    private sealed class SpecificArrayInfo
    {
        private readonly string type;
        private readonly bool typeIsClassOrInterface;
        private readonly string generic;
        private readonly int length;

        public SpecificArrayInfo(string type, string generic, int length)
        {
            this.type = type;
            this.generic = generic;
            this.length = length;
            // This is evaluated on the type as passed in, before the brackets are removed, and is
            // true only for non-generic types that ClassMonitor contains. It sets the C++ pointer
            // depth.
            typeIsClassOrInterface = generic.Length == 0 && ClassMonitor.Contains(this.type);
            General.RemoveAllArrayBrackets(ref this.type);
        }

        /// <summary>
        /// Emits the whole method as text. It writes a signature with parameters size1..sizeN,
        /// declares newArray at full rank, then for each level i allocates that level and opens a
        /// loop over sizei. Afterwards it closes the loops in reverse and returns newArray. For C#
        /// int with rank 2, the output is "int[][] newArray = new int[size1][];", then a loop over
        /// array1 holding "newArray[array1] = new int[size2];".
        /// </summary>
        public string GenerateCode()
        {
            string genericPart = generic.Length > 0 ? "<T>" : "";
            string fullType = type + genericPart;

            int arrayLength = length;
            string result = "";
            string returnType = "";
            if (App.IsCSharp)
            {
                returnType = fullType + Tokenizer.Repeat(arrayLength, "[]");
                result = string.Concat(Writer.Tabs, "public static ", returnType);
                result += " " + FunctionName(type) + genericPart + "(";
            }
            else if (App.IsCPlusPlus)
            {
                // In C++ a class or interface element uses one pointer per rank, and other types
                // use one extra. For example, a rank-2 int becomes int***, while a rank-2 known
                // class becomes Foo**.
                if (typeIsClassOrInterface)
                    returnType = fullType + Tokenizer.Repeat(arrayLength, "*");
                else
                    returnType = fullType + Tokenizer.Repeat(1 + arrayLength, "*");
                if (genericPart.Length > 0)
                    result = string.Concat(Writer.Tabs, "template<typename T>\r\n");
                result += Writer.Tabs + "static " + returnType;
                result += " " + FunctionName(type) + "(";
            }

            for (int i = 1; i <= arrayLength; i++)
            {
                if (i > 1)
                    result += ", ";
                result += "int size" + i;
            }

            result += ")";
            result += "\r\n" + Writer.Tabs + "{";
            string arrayName = "newArray";

            string tabs = "";
            // Indentation grows by one tab for the first two levels and by two tabs after that,
            // because those deeper levels also sit inside an if block.
            for (int i = 1; i <= arrayLength; i++)
            {
                if (i == 1 || i == 2)
                    tabs += Writer.Tabs;
                else
                    tabs += Tokenizer.Repeat(2, Writer.Tabs);

                string arrayIndex = "array" + i;
                string arraySize = "size" + i;

                if (App.IsCSharp)
                {
                    if (i == 1)
                        result += "\r\n" + Writer.Tabs + Writer.Tabs + returnType + " " + arrayName;
                    else
                    {
                        string arrayIndexes = "";
                        for (int j = 1; j < i; j++)
                            arrayIndexes += "[array" + j + "]";
                        result += "\r\n" + tabs + Writer.Tabs + arrayName + arrayIndexes;
                    }

                    // The allocation at level i sizes the current dimension and leaves arrayLength
                    // - i empty bracket pairs for the dimensions that are still to be filled.
                    result += " = new " + fullType + "[" + arraySize + "]" + Tokenizer.Repeat(arrayLength - i, "[]") + ";";
                }
                else if (App.IsCPlusPlus)
                {
                    if (i == 1)
                        result += "\r\n" + Writer.Tabs + Writer.Tabs + returnType + " " + arrayName;
                    else
                    {
                        string arrayIndexes = "";
                        for (int j = 1; j < i; j++)
                            arrayIndexes += "[array" + j + "]";
                        result += "\r\n" + tabs + Writer.Tabs + arrayName + arrayIndexes;
                    }

                    if (typeIsClassOrInterface)
                        result += " = new " + fullType + Tokenizer.Repeat(arrayLength - i, "*") + "[" + arraySize + "]";
                    else
                        result += " = new " + fullType + Tokenizer.Repeat(1 + arrayLength - i, "*") + "[" + arraySize + "]";
                    // On the innermost allocation, " {}" makes C++ value-initialize the elements
                    // of the new array.
                    if (i == arrayLength)
                        result += " {}";
                    result += ";";
                }

                // No loop is opened after the last level. From level 2 onward, the loop over sizei
                // is wrapped in an "if (size(i+1) > -1)" block, so a rank-3 array gets the if
                // around its array2 loop.
                if (i < arrayLength)
                {
                    string tabs2;
                    if (i + 1 > 2)
                        tabs2 = tabs + Writer.Tabs + Writer.Tabs;
                    else
                        tabs2 = tabs + Writer.Tabs;
                    string arraySize2 = "size" + (i + 1);
                    if (i + 1 > 2)
                    {
                        result += "\r\n" + tabs + Writer.Tabs + "if (" + arraySize2 + " > -1)";
                        result += "\r\n" + tabs + Writer.Tabs + "{";
                    }
                    result += "\r\n" + tabs2 + "for (int " + arrayIndex + " = 0; " + arrayIndex + " < " + arraySize + "; " + arrayIndex + "++)";
                    result += "\r\n" + tabs2 + "{";
                }
            }

            // Unwinds in reverse, removing one or two tabs to match how the indentation was built.
            // It emits a loop's closing brace at each level and, above level 2, the if block's
            // brace too, so the braces balance what the opening loop wrote.
            for (int i = arrayLength; i > 1; i--)
            {
                if (i == 2)
                {
                    if (tabs.Length >= Writer.Tabs.Length)
                        tabs = tabs.Substring(Writer.Tabs.Length);
                }
                else
                {
                    if (tabs.Length >= Writer.Tabs.Length * 2)
                        tabs = tabs.Substring(Writer.Tabs.Length * 2);
                }

                string tabs2;
                if (i > 2)
                    tabs2 = tabs + Writer.Tabs + Writer.Tabs;
                else
                    tabs2 = tabs + Writer.Tabs;
                result += "\r\n" + tabs2 + "}";
                if (i > 2)
                    result += "\r\n" + tabs + Writer.Tabs + "}";
            }
            result += "\r\n";
            result += "\r\n" + Writer.Tabs + Writer.Tabs + "return " + arrayName + ";";
            result += "\r\n" + Writer.Tabs + "}";

            return result;
        }
    }

    public static string FileName
    {
        get
        {
            // The C++ output is a header file. Other languages get a name that uses
            // App.OutputFileExtension.
            return App.IsCPlusPlus ? "example_rectangular_arrays.h" : "ExampleRectangularArrays" + App.OutputFileExtension;
        }
    }

    private static string CopyrightText
    {
        get
        {
            // Every line of the header text is prefixed with CodeStyle.CommentMarker, so it stays
            // a comment in either target language.
            return CodeStyle.CommentMarker + " ----------------------------------------------------------------------------------------\r\n" +
                CodeStyle.CommentMarker + " Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Software, Inc.\r\n" +
                CodeStyle.CommentMarker + " This class can be used by anyone provided that the copyright notice remains intact.\r\n" +
                CodeStyle.CommentMarker + "\r\n" +
                CodeStyle.CommentMarker + " This class includes methods to convert Java rectangular arrays (jagged arrays\r\n" +
                CodeStyle.CommentMarker + " with inner arrays of the same length).\r\n" +
                CodeStyle.CommentMarker + " ----------------------------------------------------------------------------------------";
        }
    }

    public static string Code
    {
        get
        {
            // Returns nothing when no shape has been recorded, so no empty helper class is
            // written.
            if (specificNames.Count == 0)
                return "";

            string result = "";
            result += CopyrightText;
            if (App.IsCSharp)
                result += "\r\ninternal static class " + ClassName + "\r\n{";
            else if (App.IsCPlusPlus)
            {
                result += "\r\nclass ";
                result += ClassName + "\r\n{";
                result += "\r\npublic:";
            }

            // Despite its name, first starts false and is set after the first method. This puts a
            // blank line before every method except the first.
            bool first = false;
            foreach (string key in specificNames.Keys)
            {
                if (first)
                    result += "\r\n";
                else
                    first = true;
                result += "\r\n" + specificNames[key].GenerateCode();
            }

            if (App.IsCSharp)
                result += "\r\n}";
            else if (App.IsCPlusPlus)
                result += "\r\n};";

            return result;
        }
    }
    #endregion

}
