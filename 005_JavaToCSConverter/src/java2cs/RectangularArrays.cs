/*
 * Generates helper code that allocates rectangular jagged arrays in the current target language.
 * During a conversion, Add records each distinct combination of element type, generic-or-not and
 * rank in a static dictionary, registering it with ConverterRegistry under
 * ClearableItem.RectangularArrays. ClearAll empties that dictionary before the next conversion.
 * UtilityClass then wraps one method per recorded entry, built by
 * RectangularArray.GetMethodSignature and named by GetMethodName, in a class or module called
 * RectangularArrays. The output uses C#-style syntax for Java and C# targets, a Visual Basic
 * module, or a C++ class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace java2cs
{
    //----------------------------------------------------------------------------------------
    //	This class includes methods to convert Java rectangular arrays (jagged arrays
    //	with inner arrays of the same length).
    //----------------------------------------------------------------------------------------
    static class RectangularArrays
    {
        /// <summary>
        /// Holds one recorded request and renders the complete allocation method for it, body
        /// included, not only its signature.
        /// </summary>
        private class RectangularArray
        {
            /// <summary>
            /// Set when there is no generic part and CommonMethods.IsPrimitiveType accepts the
            /// type. Only the C++ output reads it, to choose how many '*' the array type carries:
            /// rank for these, rank plus one otherwise.
            /// </summary>
            private readonly bool nestedPointer;

            private string _type;
            private string genericType;
            private readonly int dimensionCount;

            public RectangularArray(string type, string genericType, int dimensionCount)
            {
                this._type = type;
                this.genericType = genericType;
                this.dimensionCount = dimensionCount;

                // Computed from the type as passed in, before RemovePointers edits _type in place,
                // so any pointer marks on the argument are still present when IsPrimitiveType sees
                // it.
                nestedPointer = string.IsNullOrEmpty(genericType) && CommonMethods.IsPrimitiveType(_type);

                Dotnet.Common.RemovePointers(ref _type);
            }

            /// <summary>
            /// Walks the dimensions upward once, emitting the declaration and one allocation per
            /// level and opening a loop after every level but the last, then walks back down to
            /// close those loops. Example for non-generic int of rank 2 in C#: 'public static
            /// int[][] ' plus the GetMethodName result and '(int size1, int size2)', then 'int[][]
            /// newArray = new int[size1][];', a loop 'for (int array1 = 0; array1 &lt; size1;
            /// array1++)' holding 'newArray[array1] = new int[size2];', and finally 'return
            /// newArray;'.
            /// </summary>
            public string GetMethodSignature()
            {
                string genericParams;
                // Only the presence of a generic part matters: every generic entry gets the single
                // placeholder T, whatever genericType holds, so 'List' becomes 'List<T>'.
                if (App.isVisualBasic)
                    genericParams = genericType.Length > 0 ? "(Of T)" : "";
                else
                    genericParams = genericType.Length > 0 ? "<T>" : "";
                string nameWithGenericParams = _type + genericParams;
                int dimensions = dimensionCount;

                string methodSignature = "";
                string arrayTypeString = "";
                if (App.isJava || App.isCSharp)
                {
                    arrayTypeString = nameWithGenericParams + StringHelperClass.StringRepeat(dimensions, "[]");
                    methodSignature = Indent.Tab + "public static " + arrayTypeString;
                    methodSignature += " " + GetMethodName(_type) + genericParams + "(";
                }
                else if (App.isVisualBasic)
                {
                    // Visual Basic uses '()' per dimension, and its return type is appended after
                    // the parameter list further down.
                    arrayTypeString = nameWithGenericParams + StringHelperClass.StringRepeat(dimensions, "()");
                    methodSignature = Indent.Tab + "Public Function";
                    methodSignature += " " + GetMethodName(_type) + genericParams + "(";
                }
                else if (App.isCPlusPlus)
                {
                    // For rank 2, a primitive 'int' yields 'int**', while a non-primitive 'Foo'
                    // yields 'Foo***', with one extra '*' for the pointer held in each innermost
                    // slot.
                    if (nestedPointer)
                        arrayTypeString = nameWithGenericParams + StringHelperClass.StringRepeat(dimensions, "*");
                    else
                        arrayTypeString = nameWithGenericParams + StringHelperClass.StringRepeat(1 + dimensions, "*");
                    if (genericParams.Length > 0)
                        methodSignature = Indent.Tab + "template<typename T>\r\n";
                    methodSignature += Indent.Tab + "static " + arrayTypeString;
                    methodSignature += " " + GetMethodName(_type) + "(";
                }

                // Emits one int parameter per dimension, size1 through sizeN, in dimension order.
                for (int i = 1; i <= dimensions; i++)
                {
                    if (i > 1)
                        methodSignature += ", ";
                    if (App.isVBasic)
                        methodSignature += "ByVal size" + i + " As Integer";
                    else
                        methodSignature += "int size" + i;
                }

                methodSignature += ")";
                if (App.isVBasic)
                    methodSignature += " As " + arrayTypeString;
                else
                    methodSignature += "\r\n" + Indent.Tab + "{";

                const string arrayName = "newArray";
                string indent = "";
                for (int d = 1; d <= dimensions; d++)
                {
                    // The first two levels each indent by one tab and deeper levels by two,
                    // because from the third level on each loop sits inside an extra guard block.
                    if (d == 1 || d == 2)
                        indent += Indent.Tab;
                    else
                        indent += StringHelperClass.StringRepeat(2, Indent.Tab);

                    string indexitem = "array" + d;
                    string sizeitem = "size" + d;

                    if (App.isVisualBasic)
                    {
                        if (d == 1)
                            methodSignature += "\r\n" + Indent.Tab + Indent.Tab + "Dim " + arrayName + " As " + arrayTypeString;
                        else
                        {
                            string index = "";
                            for (int i = 1; i < d; i++)
                                index += "(array" + i + ")";
                            methodSignature += "\r\n" + indent + Indent.Tab + arrayName + index;
                        }
                        // Visual Basic takes the upper bound rather than the length, hence 'size -
                        // 1'. The remaining ranks stay as empty '()' pairs, so only this level is
                        // allocated.
                        methodSignature += " = New " + nameWithGenericParams + "(" + sizeitem + " - 1)" + StringHelperClass.StringRepeat(dimensions - d, "()") + " {}";
                    }
                    else if (App.isJava || App.isCSharp || App.isCPlusPlus) //Java and C++
                    {
                        if (d == 1)
                            methodSignature += "\r\n" + Indent.Tab + Indent.Tab + arrayTypeString + " " + arrayName;
                        else
                        {
                            string index = "";
                            for (int i = 1; i < d; i++)
                                index += "[array" + i + "]";
                            methodSignature += "\r\n" + indent + Indent.Tab + arrayName + index;
                        }
                        // Java and C# allocate only the current level with its size and leave the
                        // remaining ranks as empty '[]'.
                        if (App.isJava || App.isCSharp)
                            methodSignature += " = new " + nameWithGenericParams + "[" + sizeitem + "]" + StringHelperClass.StringRepeat(dimensions - d, "[]") + ";";
                        else if (App.isCPlusPlus)
                        {
                            if (nestedPointer)
                                methodSignature += " = new " + nameWithGenericParams + StringHelperClass.StringRepeat(dimensions - d, "*") + "[" + sizeitem + "]";
                            else
                                methodSignature += " = new " + nameWithGenericParams + StringHelperClass.StringRepeat(1 + dimensions - d, "*") + "[" + sizeitem + "]";
                            // Only the innermost C++ allocation gets '{}', value-initializing the
                            // elements. Outer levels are pointer arrays filled by the loops.
                            if (d == dimensions)
                                methodSignature += " {}";
                            methodSignature += ";";
                        }
                    }

                    // After every level but the last, opens the loop that fills the next level,
                    // indexing arrayD from 0 to sizeD - 1.
                    if (d < dimensions)
                    {
                        string indent2;
                        if (d + 1 > 2)
                            indent2 = indent + Indent.Tab + Indent.Tab;
                        else
                            indent2 = indent + Indent.Tab;

                        string sizeitem2 = "size" + (d + 1);
                        // From the third level on, the loop is wrapped in a check that the next
                        // size is above -1, so passing -1 there leaves those inner levels
                        // unallocated. A rank-2 method gets no such check, since it needs d + 1
                        // above 2.
                        if (App.isVBasic)
                        {
                            if (d + 1 > 2)
                                methodSignature += "\r\n" + indent + Indent.Tab + "If " + sizeitem2 + " > -1 Then";
                            methodSignature += "\r\n" + indent2 + "For " + indexitem + " As Integer = 0 To " + sizeitem + " - 1";
                        }
                        else //Java and C++
                        {
                            if (d + 1 > 2)
                            {
                                methodSignature += "\r\n" + indent + Indent.Tab + "if (" + sizeitem2 + " > -1)";
                                methodSignature += "\r\n" + indent + Indent.Tab + "{";
                            }
                            methodSignature += "\r\n" + indent2 + "for (int " + indexitem + " = 0; " + indexitem + " < " + sizeitem + "; " + indexitem + "++)";
                            methodSignature += "\r\n" + indent2 + "{";
                        }
                    }
                }
                // Closes loops innermost first, undoing the indentation added above: one tab when
                // leaving level 2, two for deeper levels. Each guarded loop also gets its matching
                // 'End If' or closing brace.
                for (int d = dimensions; d > 1; d--) //close the for loops
                {
                    if (d == 2)
                    {
                        if (indent.Length >= Indent.Tab.Length)
                            indent = indent.Substring(Indent.Tab.Length);
                    }
                    else if (indent.Length >= (Indent.Tab.Length * 2))
                        indent = indent.Substring(Indent.Tab.Length * 2);

                    string indent2;
                    if (d > 2)
                        indent2 = indent + Indent.Tab + Indent.Tab;
                    else
                        indent2 = indent + Indent.Tab;

                    if (App.isVBasic)
                    {
                        string indexitem = "array" + (d - 1);
                        methodSignature += "\r\n" + indent2 + "Next " + indexitem;
                        if (d > 2)
                            methodSignature += "\r\n" + indent + Indent.Tab + "End If";
                    }
                    else //Java and C++
                    {
                        methodSignature += "\r\n" + indent2 + "}";
                        if (d > 2)
                            methodSignature += "\r\n" + indent + Indent.Tab + "}";
                    }
                }

                methodSignature += "\r\n";
                if (App.isVBasic)
                {
                    methodSignature += "\r\n" + Indent.Tab + Indent.Tab + "Return " + arrayName;
                    methodSignature += "\r\n" + Indent.Tab + "End Function";
                }
                else
                {
                    methodSignature += "\r\n" + Indent.Tab + Indent.Tab + "return " + arrayName + ";";
                    methodSignature += "\r\n" + Indent.Tab + "}";
                }

                return methodSignature;
            }
        }

        /// <summary>
        /// Shared by all callers and filled across one conversion; the key collapses repeated
        /// requests into a single method. For example, non-generic 'int' of rank 2 gives 'int2',
        /// and 'List' with any generic argument and rank 3 gives 'ListGeneric3'. Different generic
        /// arguments on one base type therefore share the first entry.
        /// </summary>
        static readonly Dictionary<string, RectangularArray> rectangularArrays = new Dictionary<string, RectangularArray>();

        /// <summary>
        /// Must run between conversions, or methods recorded for earlier input would be emitted
        /// again.
        /// </summary>
        public static void ClearAll()
        {
            rectangularArrays.Clear(); //clear values from prior conversion
        }

        /// <summary>
        /// Only dimensions.Count is used. genericType must not be null because its Length is read
        /// here, so pass an empty string for non-generic types. A key that is already present
        /// leaves the existing entry unchanged.
        /// </summary>
        public static void Add(string _type, string genericType, List<string> dimensions)
        {
            ConverterRegistry.Register(ClearableItem.RectangularArrays);

            string rectangularArrayKey = _type + (genericType.Length > 0 ? "Generic" : "") + dimensions.Count;
            if (!rectangularArrays.ContainsKey(rectangularArrayKey))
                rectangularArrays.Add(rectangularArrayKey, new RectangularArray(_type, genericType, dimensions.Count));
        }

        /// <summary>
        /// Turns a type name into an identifier wrapped as 'Rectangular...Array'. First '::'
        /// becomes '.' and pointer marks are removed. The name is then split at spaces and at
        /// periods, and each part is trimmed, passed through CapitalizeFirstCharacter and joined
        /// with no separator. Example: 'std::string' becomes 'std.string', splits into 'std' and
        /// 'string', and is joined back without the period.
        /// </summary>
        public static string GetMethodName(string _type)
        {
            _type = _type.Replace("::", ".");
            Dotnet.Common.RemovePointers(ref _type);

            //Convert qualified names to valid identifier names by replacing spaces and periods:
            if (_type.IndexOf(' ') > -1)
            {
                string[] typeParts = _type.Split(new[] { ' ' }, StringSplitOptions.None);
                _type = "";
                for (int j = 0; j < typeParts.Length; j++)
                    _type += typeParts[j].Trim().CapitalizeFirstCharacter();
            }
            if (_type.IndexOf('.') > -1)
            {
                string[] typeParts = _type.Split(new[] { '.' }, StringSplitOptions.None);
                _type = "";
                for (int j = 0; j < typeParts.Length; j++)
                    _type += typeParts[j].Trim().CapitalizeFirstCharacter();
            }
            else
                _type = _type.CapitalizeFirstCharacter();

            return "Rectangular" + _type + "Array";
        }

        /// <summary>
        /// Banner at the top of the generated utility code. Each line starts with Syntax.Comment,
        /// and the wording says 'module' for Visual Basic and 'class' otherwise.
        /// </summary>
        private static string Header
        {
            get
            {
                return Syntax.Comment + "----------------------------------------------------------------------------------------\r\n" +
                    Syntax.Comment + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Contoso Labs LLC\r\n" +
                    Syntax.Comment + "\tThis " + (App.isVBasic ? "module" : "class") + " can be used by anyone provided that the copyright notice remains intact.\r\n" +
                    Syntax.Comment + "\r\n" +
                    Syntax.Comment + "\tThis " + (App.isVBasic ? "module" : "class") + " includes methods to convert Java rectangular arrays (jagged arrays\r\n" +
                    Syntax.Comment + "\twith inner arrays of the same length).\r\n" +
                    Syntax.Comment + "----------------------------------------------------------------------------------------";
            }
        }

        private const string lang_utilityClassName = "RectangularArrays";
        /// <summary>
        /// General_utilityClassName is the bare name, while utilityClassName appends
        /// App.lang_extensionForClassVariables to it.
        /// </summary>
        public static string General_utilityClassName { get { return lang_utilityClassName; } }
        public static string utilityClassName { get { return lang_utilityClassName + App.lang_extensionForClassVariables; } }

        /// <summary>
        /// Returns an empty string when nothing was recorded, so conversions that need no
        /// rectangular arrays emit no utility code. Otherwise it joins the header, an opening line
        /// for the target language, each recorded method and the matching close.
        /// </summary>
        public static string UtilityClass
        {
            get
            {
                if (rectangularArrays.Count > 0)
                {
                    string utilityClass = "";

                    utilityClass += Header;

                    if (App.isJava || App.isCSharp)
                        utilityClass += "\r\ninternal static class " + lang_utilityClassName + "\r\n{";
                    else if (App.isVisualBasic)
                        utilityClass += "\r\nFriend Module " + lang_utilityClassName;
                    else if (App.isCPlusPlus)
                    {
                        utilityClass += "\r\nclass ";
                        utilityClass += lang_utilityClassName + "\r\n{";
                        // C++ class members are private by default, so 'public:' makes the
                        // generated static functions callable from converted code.
                        utilityClass += "\r\npublic:";
                    }

                    bool addNewline = false;
                    foreach (string key in rectangularArrays.Keys)
                    {
                        // Puts a blank line before every method except the first.
                        if (addNewline)
                            utilityClass += "\r\n";
                        else
                            addNewline = true;

                        utilityClass += "\r\n" + rectangularArrays[key].GetMethodSignature();
                    }

                    if (App.isJava || App.isCSharp)
                        utilityClass += "\r\n}";
                    else if (App.isVisualBasic)
                        utilityClass += "\r\nEnd Module";
                    else if (App.isCPlusPlus)
                        utilityClass += "\r\n};";

                    return utilityClass;
                }

                return "";
            }
        }
    }
}
