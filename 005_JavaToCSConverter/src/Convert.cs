//This class is used to convert variable declarations from Java to C++.

using System;
using System.Collections.Generic;

using ObriVan;

using static CSharpVBAndCppHelpers.CSharpVBAndCppHelperFunctions;

/// <summary>
/// Maps Java type names to C++ spellings and splits raw Java declaration text into its type,
/// generic arguments, array dimension and remainder. DecodeVariable finishes by calling
/// JavaToCppDataType on the type it found.
/// </summary>
internal static class JavaDataTypeConverter
{
	/// <summary>
	/// Keys are Java primitive keywords. double and float are left out because JavaToCppDataType
	/// passes those names through unchanged.
	/// </summary>
	private static readonly Dictionary<string, string> Primitive_Data_Types = new Dictionary<string, string>() {{"boolean", "bool"}, {"char", "wchar_t"}, {"byte", "DorbevoCoreTempSignedChar"}, {"short", "short"}, {"int", "int"}, {"long", "DorbevoCoreTempLong"}};

	public static string ConvertPrimitiveDataTypes(string code)
	{
		// Each keyword is replaced as a whole word, so "int" inside "print" is left alone. short
		// and int map to themselves, so those two entries leave the text as it was.
		foreach (KeyValuePair<string, string> entry in Primitive_Data_Types)
		{
			code = StringHelper.ReplaceWholeWord(code, entry.Key, entry.Value, true, true);
		}
		return code;
	}

	/// <summary>
	/// Returns true for names treated as usable in C++: enums, the three Optional wrappers,
	/// std-prefixed names, the iterator support class, and any category other than None, String or
	/// Object. Names in the None category pass only through the extra checks below.
	/// </summary>
	public static bool IsValidCppType(string javaType)
	{
		if (Lang.IsEnum(javaType))
		{
			return true;
		}

		// Turning "::" into "." lets a C++-style name such as "std::vector" pass the same dotted
		// checks as "std.vector".
		javaType = javaType.Replace("::", ".");

		// OptionalInt and OptionalLong and OptionalDouble are built-in special Java wrapper data types:
		if (javaType == "OptionalInt" || javaType == "java.util.OptionalInt")
		{
			return true;
		}
		if (javaType == "OptionalLong" || javaType == "java.util.OptionalLong")
		{
			return true;
		}
		if (javaType == "OptionalDouble" || javaType == "java.util.OptionalDouble")
		{
			return true;
		}
		// a type starting with std. is a native C++ type:
		if (javaType.StartsWith("std."))
		{
			return true;
		}
		// this needs to be done for finding .Iterator<T>:
		if (javaType == SupportingClasses.DorbevoIteratorClassName || javaType.EndsWith("." + SupportingClasses.DorbevoIteratorClassName))
		{
			return true;
		}

		DataTypeCategory dataTypeCategory = Lang.GetDataType(javaType);
		switch (dataTypeCategory)
		{
			case DataTypeCategory.None:
				if (Lang.IsOptionalDataTypeForReferencesAndPointers(javaType) || Lang.IsFixedWidthIntegerMemberField(javaType))
				{
					return true;
				}
				if (javaType == "java.util.Map.Entry")
				{
					return true;
				}
				if (Lang.IsFunctionalInterface(javaType))
				{
					return true;
				}
				return false;

			// String and Object categories are always reported as not valid, even though they are
			// known categories.
			case DataTypeCategory.String:
			case DataTypeCategory.Object:
				return false;

			default:
				return true;
		}
	}

	/// <summary>
	/// Every out value is assigned before any return. It returns false when no type chunk starts
	/// the text, or when the remainder neither starts a '[' part nor contains a space.
	/// </summary>
	public static bool DecodeVariable(string messyVariableDecl, out string variableJavaType, out string variableCppType, out string diamondOperatorTypeArguments, out string diamondOperatorVariable, out string arrayDimension, out string initializerValue)
	{
		variableCppType = "";
		diamondOperatorTypeArguments = "";
		arrayDimension = "";
		diamondOperatorVariable = "";
		initializerValue = "";

		variableJavaType = Lang.StringHelper.GetJavaTypeChunk(messyVariableDecl, 0);
		if (variableJavaType.Length == 0)
		{
			return false;
		}

		// Holds everything after the type chunk. The generic and array parts are cut from it
		// below, leaving the name and initializer text.
		initializerValue = messyVariableDecl.Substring(variableJavaType.Length);

		// a Java member initializer can have both <> and [ ] data type additions; kick off the <> if it exists:
		if (StringHelper.StartsWith(initializerValue, 0, '<', EmptyAsTrue: true))
		{
			int openingIndex = StringHelper.CharIndexOf(initializerValue, '<', 0);
			if (openingIndex > -1)
			{
				int closingIndex = StringHelper.FindClosingAngleBracket(initializerValue, openingIndex);

				// The length counts both brackets: '<' at 0 and its matching '>' at 7 give 8
				// characters.
				int diamondOperatorVarLength = 1 + closingIndex - openingIndex;
				diamondOperatorTypeArguments = initializerValue.Substring(openingIndex, diamondOperatorVarLength);
				diamondOperatorVariable = CaseConverter.ToCamelCase(diamondOperatorTypeArguments);
				// A '.' right after '>' marks a nested type such as Outer<T>.Inner. Its name is
				// added to both outputs, and the dot and name are removed first, so openingIndex
				// and closingIndex still point at the generic part for the removal below.
				if (initializerValue.Length > closingIndex + 1 && initializerValue[closingIndex + 1] == '.')
				{
					string nestedTypeName = GetNestedTypeName(initializerValue, closingIndex + 1, OperatorGroup.UnaryOps);
					diamondOperatorVariable = diamondOperatorVariable + "." + nestedTypeName;
					diamondOperatorTypeArguments = diamondOperatorTypeArguments + "." + nestedTypeName;
					initializerValue = initializerValue.Remove(closingIndex + 1, nestedTypeName.Length + 1);
				}

				initializerValue = initializerValue.Remove(openingIndex, 1 + closingIndex - openingIndex); // remove the taken portion
			}
		}
		// kick off the [ ] part, if it exists:
		if (StringHelper.StartsWith(initializerValue, 0, '[', EmptyAsTrue: true))
		{
			int openingIndex = initializerValue.IndexOf('[');
			int closingIndex = StringHelper.FindClosingPunctuation(initializerValue, openingIndex);
			// With no matching ']', the '[' text stays in initializerValue and arrayDimension
			// stays empty.
			if (closingIndex > -1)
			{
				arrayDimension = initializerValue.Substring(openingIndex, 1 + closingIndex - openingIndex);
				initializerValue = initializerValue.Substring(closingIndex + 1);
			}
		}
		// a name follows the type, but a space was not the separator:
		else if (!StringHelper.Contains(initializerValue, ' '))
		{
			// not a variable declaration; get out:
			return false;
		}

		variableCppType = JavaToCppDataType(variableJavaType);

		return true;
	}

	/**
	 * Translates java data type to cpp data type
	 */
	public static string JavaToCppDataType(string javaDataType)
	{
		string cppDataType;

		string tempVar;
		// Checks run in order: the primitive table, then double and float unchanged, then the
		// fixed-width mapping, then unqualified wrapper classes. Anything else is returned as
		// given.
		if (Primitive_Data_Types.TryGetValue(javaDataType, out tempVar))
		{
			cppDataType = tempVar;
		}
		else if (javaDataType == "double" || javaDataType == "float")
		{
			cppDataType = javaDataType;
		}
		else
		{
			string fixedWidthType = ConvertAnnotationCollection.FixedWidthInteger_JavaToCpp(javaDataType);
			if (fixedWidthType.Length > 0)
			{
				cppDataType = fixedWidthType;
			}
			else if (javaDataType.IndexOf('.') == -1 && Lang.IsPrimitiveWrapperClass(javaDataType))
			{
				bool isSystemNamespace;
				string translatedNamespace = SupportingClasses.Get(javaDataType, false, out isSystemNamespace);
				// A namespace is added only when the lookup reports a system namespace with a
				// non-empty name, e.g. "N" with "Integer" gives "N::Integer".
				if (isSystemNamespace && translatedNamespace.Length > 0)
				{
					cppDataType = translatedNamespace + "::" + javaDataType;
				}
				else
				{
					cppDataType = javaDataType;
				}
			}
			else
			{
				cppDataType = javaDataType;
			}
			if (App.DebugMode)
			{
				DebugHelpers.WriteLine(cppDataType);
			}
		}
		return cppDataType;
	}
}
