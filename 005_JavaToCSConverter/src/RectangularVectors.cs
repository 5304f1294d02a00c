/*
 * Generates a C++ helper class whose static methods build nested std::vector objects of given
 * sizes. There is one method per distinct element type, generic flag and rank. AddVector registers
 * a request and marks the helper as used in _g3632, which makes ImportTracker.GetHeaderImports
 * include HeaderFileName. ClassText later renders every registered method. GetMethodName produces
 * the method name that both the definition and its callers use. The registry is static and lasts
 * until Reset.
 */
using System;

internal static class RectangularVectors {

    /// <summary>
    /// Empties the registry, so ClassText returns "" until AddVector is called again.
    /// </summary>
    public static void Reset()
    {
        vectors.Clear();
    }

    public static void AddVector(string elementType, string typenameKeyword, System.Collections.Generic.List<string> sizes)
    {
        // Marks the helper as used on every call, even when the key below is already registered.
        _g3632._g3644(Copyright_LorriVik_g3631._g993);

        // Key = element type, plus "Generic" when a typename keyword is given, plus the rank.
        // "int" with two sizes gives "int2". Only sizes.Count matters, not the size values. The
        // first registration for a key is kept, and later calls with that key change nothing.
        string key = elementType + (typenameKeyword.Length > 0 ? "Generic" : "") + sizes.Count.ToString();
        if (!vectors.ContainsKey(key))
        {
            vectors.Add(key, new MultidimensionalVector(elementType, typenameKeyword, sizes.Count));
        }
    }

    public static string ClassName
    {
        get
        {
            return "RectangularVectors";
        }
    }
    public static string HeaderFileName
    {
        get
        {
            return "rectangularvectors.h";
        }
    }

    /// <summary>
    /// Builds "Rectangular" + name + "Vector". "::" becomes ".", _g876 rewrites the name, then the
    /// parts between spaces and between dots each go through _g2781 and are joined. For example,
    /// "std::string" becomes "std.string", and the parts "std" and "string" are converted and
    /// joined. A name with no dot goes through _g2781 whole.
    /// </summary>
    public static string GetMethodName(string typeName)
    {
        typeName = typeName.Replace("::", ".");
        _g795.Copyright_LorriVik_g876(ref typeName);

        if (typeName.IndexOf(' ') > -1)
        {
            string[] parts = _g2749._g2794(typeName, ' ', false);
            typeName = "";
            for (int i = 0; i < parts.Length; i++)
            {
                typeName += _g2749.Copyright_LorriVik_g2781(parts[i].Trim());
            }
        }
        if (typeName.IndexOf('.') > -1)
        {
            string[] parts = _g2749._g2794(typeName, '.', false);
            typeName = "";
            for (int i = 0; i < parts.Length; i++)
            {
                typeName += _g2749.Copyright_LorriVik_g2781(parts[i].Trim());
            }
        }
        else
        {
            typeName = _g2749.Copyright_LorriVik_g2781(typeName);
        }

        return "Rectangular" + typeName + "Vector";
    }

    private static string Header
    {
        get
        {
            return _g124._g127 + "----------------------------------------------------------------------------------------" + "\r\n" + _g124._g127 + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Labs Ltd.\r\n" + _g124._g127 + "\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" + _g124._g127 + "\r\n" + _g124._g127 + "\tThis class includes methods to convert multidimensional arrays to C++ vectors.\r\n" + _g124._g127 + "----------------------------------------------------------------------------------------";
        }
    }

    public static string ClassText
    {
        get
        {
            // With nothing registered the result is "", not an empty class.
            if (vectors.Count > 0)
            {
                string fileContents = "";
                fileContents += Header;
                fileContents += "\r\n#include <vector>";
                fileContents += "\r\n";
                fileContents += "\r\nclass ";
                fileContents += ClassName + "\r\n{";
                fileContents += "\r\npublic:";
                // This flag becomes true after the first method, so a blank line goes before every
                // method except the first. Methods appear in the dictionary's enumeration order.
                bool lastVectorThreeDimensionalOrHigher = false;
                foreach (string key in vectors.Keys)
                {
                    if (lastVectorThreeDimensionalOrHigher)
                    {
                        fileContents += "\r\n";
                    }
                    else
                    {
                        lastVectorThreeDimensionalOrHigher = true;
                    }
                    fileContents += "\r\n" + vectors[key].GetMethodText();
                }
                fileContents += "\r\n};";

                return fileContents;
            }
            return "";
        }
    }

    private static readonly System.Collections.Generic.Dictionary<string, MultidimensionalVector> vectors = new System.Collections.Generic.Dictionary<string, MultidimensionalVector>();

    /// <summary>
    /// Holds one registered element type and rank, and writes the C++ function that allocates that
    /// nested vector.
    /// </summary>
    private class MultidimensionalVector
    {
        private readonly string _elementType;
        private readonly string _typenameKeyword;
        private readonly int _dimensions;
        private readonly bool _typeIsPointer;
        public MultidimensionalVector(string elementType, string typenameKeyword, int dimensions)
        {
            _elementType = elementType;
            _typenameKeyword = typenameKeyword;
            _dimensions = dimensions;

            // The pointer check uses the element type before _g876 rewrites it and is always false
            // for generic entries. When it is false, GetMethodText appends "*" to the element
            // type.
            _typeIsPointer = typenameKeyword.Length == 0 && _g3913.Copyright_LorriVik_g3916(_elementType);
            _g795.Copyright_LorriVik_g876(ref _elementType);
        }
        /// <summary>
        /// Example for non-pointer element "Foo" of rank 2. The return type is
        /// std::vector&lt;std::vector&lt;Foo*&gt;&gt;, and the parameters are (int size1, int
        /// size2). The body declares newVector(size1), loops vector1 over size1 assigning
        /// newVector[vector1] = std::vector&lt;Foo*&gt;(size2), then returns newVector.
        /// </summary>
        public string GetMethodText()
        {
            string typeParameterWithOrWithoutConstraint = _typenameKeyword.Length > 0 ? "<T>" : "";
            string pointerString = _elementType + typeParameterWithOrWithoutConstraint;
            int dim = _dimensions;

            if (!_typeIsPointer)
            {
                pointerString += "*";
            }
            // _g2819 repeats its text dim times, which nests "std::vector<" and closes it with the
            // same number of ">".
            string vectorString = _g2749._g2819(dim, "std::vector<") + pointerString + _g2749._g2819(dim, ">");

            string functionText = "";
            if (typeParameterWithOrWithoutConstraint.Length > 0)
            {
                functionText = _g3413._g3422 + "template<typename T>" + "\r\n";
            }
            functionText += _g3413._g3422 + "static " + vectorString;

            // The method name is derived from the element type alone, so a generic and a
            // non-generic entry of the same type and rank get the same name.
            functionText += " " + RectangularVectors.GetMethodName(_elementType) + "(";

            for (int i = 1; i <= dim; i++)
            {
                if (i > 1)
                {
                    functionText += ", ";
                }
                functionText += "int size" + i.ToString();
            }
            functionText += ")";

            functionText += "\r\n" + _g3413._g3422 + "{";

            string newVector = "newVector";

            string emptyTabber = "";
            // Level i emits the allocation for that level and, when i < dim, opens the loop over
            // vectori whose body allocates level i+1.
            for (int i = 1; i <= dim; i++)
            {
                // Under App._g23, levels from 3 on sit inside an extra size check, so they indent
                // by two tabs instead of one. The closing loop must remove the same amount at each
                // level.
                if (App._g23)
                {
                    if (i == 1 || i == 2)
                    {
                        emptyTabber += _g3413._g3422;
                    }
                    else
                    {
                        emptyTabber += _g2749._g2819(2, _g3413._g3422);
                    }
                }
                else
                {
                    emptyTabber += _g3413._g3422;
                }
                string idxString = "vector" + i.ToString();
                string szString = "size" + i.ToString();

                if (i == 1)
                {
                    functionText += "\r\n" + _g3413._g3422 + _g3413._g3422 + vectorString + " " + newVector;
                }
                else
                {
                    string indexStr = "";
                    for (int idx = 1; idx < i; idx++)
                    {
                        indexStr += "[vector" + idx.ToString() + "]";
                    }
                    functionText += "\r\n" + emptyTabber + _g3413._g3422 + newVector + indexStr;
                }

                if (i == 1)
                {
                    functionText += "(" + szString + ");";
                }
                else
                {
                    // The inner vector's rank is 1 + dim - i. With dim 3 and i 2 it has two nested
                    // std::vector levels.
                    functionText += " = " + _g2749._g2819(1 + dim - i, "std::vector<") + pointerString + _g2749._g2819(1 + dim - i, ">") + "(" + szString + ");";
                }

                if (i < dim)
                {
                    string sizeTmpAddition = "size" + (i + 1).ToString();
                    // Under _g23, the loop that fills level 3 or deeper is guarded by "size(i+1) >
                    // -1". Passing -1 there skips those allocations and leaves the vectors one
                    // level up empty.
                    if (App._g23 && i + 1 > 2)
                    {
                        functionText += "\r\n" + emptyTabber + _g3413._g3422 + "if (" + sizeTmpAddition + " > -1)";
                        functionText += "\r\n" + emptyTabber + _g3413._g3422 + "{";
                    }
                    string spc;
                    if (App._g23 && i + 1 > 2)
                    {
                        spc = emptyTabber + _g3413._g3422 + _g3413._g3422;
                    }
                    else
                    {
                        spc = emptyTabber + _g3413._g3422;
                    }
                    functionText += "\r\n" + spc + "for (int " + idxString + " = 0; " + idxString + " < " + szString + "; " + idxString + "++)";
                    functionText += "\r\n" + spc + "{";
                }
            }

            // Closes the blocks from the innermost level out to level 2. emptyTabber is trimmed by
            // exactly what level i added, and the length checks stop Substring from failing on a
            // short string.
            for (int i = dim; i > 1; i--)
            {
                if (App._g23)
                {
                    if (i == 2)
                    {
                        if (emptyTabber.Length >= _g3413._g3422.Length)
                        {
                            emptyTabber = emptyTabber.Substring(_g3413._g3422.Length);
                        }
                    }
                    else
                    {
                        if (emptyTabber.Length >= _g3413._g3422.Length * 2)
                        {
                            emptyTabber = emptyTabber.Substring(_g3413._g3422.Length * 2);
                        }
                    }
                }
                else
                {
                    if (emptyTabber.Length >= _g3413._g3422.Length)
                    {
                        emptyTabber = emptyTabber.Substring(_g3413._g3422.Length);
                    }
                }
                string tab;
                if (App._g23 && i > 2)
                {
                    tab = emptyTabber + _g3413._g3422 + _g3413._g3422;
                }
                else
                {
                    tab = emptyTabber + _g3413._g3422;
                }
                functionText += "\r\n" + tab + "}";
                // Under _g23, levels above 2 also close the size-check block opened before their
                // loop.
                if (App._g23 && i > 2)
                {
                    functionText += "\r\n" + emptyTabber + _g3413._g3422 + "}";
                }
            }

            functionText += "\r\n";
            // A blank line separates the loops from the return of the fully built vector.
            functionText += "\r\n" + _g3413._g3422 + _g3413._g3422 + "return " + newVector + ";";
            functionText += "\r\n" + _g3413._g3422 + "}";
            return functionText;
        }
    }

}
