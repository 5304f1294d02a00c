/*
 * Collects each element type and rank that needs a rectangular-array helper, then emits one helper
 * class (C#) or module (VB) holding a factory method per entry. AddNewMethod records entries in a
 * static dictionary keyed by type, a "Generic" marker and rank, so repeated requests add nothing.
 * ClearArrayStructNames empties the dictionary. AllNewMethods builds the final text by calling
 * TypeAndSizes.GetNewMethod for each entry in dictionary enumeration order. Syntax choices depend
 * on App.LanguageIsVB and App.OutputIsVB.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CPPDocumentConverter;
using CPPDocumentConverter.Settings;

namespace CPPDocumentConverter.Translation.NameTables
{
	internal static class RectangularArrayConverter
	{
		/// <summary>
		/// Holds one helper's element type, optional struct name and rank. Array is true when no
		/// struct name is given and the type is built in; the innermost elements are then left at
		/// their default instead of being created with new.
		/// </summary>
		private class TypeAndSizes
		{
			private readonly string TypeName, NameOfStruct;
			private readonly int Dimensions;
			private readonly bool Array;
			public TypeAndSizes(string typeName, string nameOfStruct, int dimensions)
			{
				this.TypeName = typeName;
				this.NameOfStruct = nameOfStruct;
				this.Dimensions = dimensions;
				this.Array = nameOfStruct.Length == 0 && BuiltInTypes.IsBuiltInDataType(typeName);
			}
			/// <summary>
			/// Builds a method that takes one size per dimension and returns a jagged array whose
			/// inner arrays share a length. For C# int with 2 dimensions it returns int[][] from
			/// (int size1, int size2) and sets newArray = new int[size1][]. A loop over array1 then
			/// assigns newArray[array1] = new int[size2], and the method returns newArray.
			/// </summary>
			public string GetNewMethod()
			{
				// With a struct name, both the method and its element type carry a type parameter
				// T.
				string genericTypeParameter;
				if (App.LanguageIsVB)
					genericTypeParameter = this.NameOfStruct.Length > 0 ? "(Of T)" : "";
				else
					genericTypeParameter = this.NameOfStruct.Length > 0 ? "<T>" : "";

				string methodReturnType = this.TypeName.Replace("::", ".") + genericTypeParameter;
				string returnTypeDecl;
				if (App.LanguageIsVB)
					returnTypeDecl = methodReturnType + StringFunctions.Repeat(Dimensions, "()");
				else
					returnTypeDecl = methodReturnType + StringFunctions.Repeat(Dimensions, "[]");

				string result;
				// The VB header has no return type here; it is appended after the parameter list.
				if (App.LanguageIsVB)
					result = "\tPublic Function";
				else
					result = "\tpublic static " + returnTypeDecl;

				result += " " + MethodName(this.TypeName) + genericTypeParameter + "(";

				for (int i = 1; i <= Dimensions; i++)
				{
					if (i > 1)
						result += ", ";
					if (!App.OutputIsVB)
						result += "int size" + i;
					else
						result += "ByVal size" + i + " As Integer";
				}
				result += ")";

				if (!App.OutputIsVB)
					result += "\r\n\t{";
				else
					result += " As " + returnTypeDecl;

				string newArr = "newArray";
				string indentStr = "";
				// Each pass allocates level i, indexed by the outer loop variables. Levels 1 and 2
				// add one tab of indent; deeper levels add two, because they also sit inside an if
				// block.
				for (int i = 1; i <= Dimensions; i++)
				{
					if (i == 1 || i == 2)
						indentStr += "\t";
					else
						indentStr += StringFunctions.Repeat(2, "\t");

					string indexPlaceholder = "array" + i;
					string sizePlaceholder = "size" + i;

					if (App.LanguageIsVB)
					{
						if (i == 1)
							result += "\r\n\t\tDim " + newArr + " As " + returnTypeDecl;
						else
						{
							string parenthesesGroup = "";
							for (int j = 1; j < i; j++)
								parenthesesGroup += "(array" + j + ")";
							result += "\r\n" + indentStr + "\t" + newArr + parenthesesGroup;
						}
						result += " = New " + methodReturnType + "(" + sizePlaceholder + " - 1)" + StringFunctions.Repeat(Dimensions - i, "()") + " {}";
					}
					else
					{
						if (i == 1)
							result += "\r\n\t\t" + returnTypeDecl + " " + newArr;
						else
						{
							string bracketsGroup = "";
							for (int j = 1; j < i; j++)
								bracketsGroup += "[array" + j + "]";
							result += "\r\n" + indentStr + "\t" + newArr + bracketsGroup;
						}
						// Level i allocates size i and leaves Dimensions - i empty bracket pairs,
						// e.g. with 3 dimensions level 1 emits new T[size1][][].
						result += " = new " + methodReturnType + "[" + sizePlaceholder + "]" + StringFunctions.Repeat(Dimensions - i, "[]") + ";";
					}

					// Before descending, opens a loop over the current level. From the third
					// dimension on, that loop is wrapped in a check that the next size is above
					// -1, so a size of -1 leaves deeper levels unallocated.
					if (i < Dimensions)
					{
						string indentStrInner;
						if (i + 1 > 2)
							indentStrInner = indentStr + "\t\t";
						else
							indentStrInner = indentStr + "\t";
						string nextSizePlaceholder = "size" + (i + 1);

						if (!App.OutputIsVB)
						{
							if (i + 1 > 2)
							{
								result += "\r\n" + indentStr + "\tif (" + nextSizePlaceholder + " > -1)";
								result += "\r\n" + indentStr + "\t{";
							}
							result += "\r\n" + indentStrInner + "for (int " + indexPlaceholder + " = 0; " + indexPlaceholder + " < " + sizePlaceholder + "; " + indexPlaceholder + "++)";
							result += "\r\n" + indentStrInner + "{";
						}
						else
						{
							if (i + 1 > 2)
								result += "\r\n" + indentStr + "\tIf " + nextSizePlaceholder + " > -1 Then";
							result += "\r\n" + indentStrInner + "For " + indexPlaceholder + " As Integer = 0 To " + sizePlaceholder + " - 1";
						}
					}
					else if (!this.Array)
					{
						string indentStrInner = indentStr + "\t";
						if (!App.OutputIsVB)
						{
							result += "\r\n" + indentStrInner + "for (int " + indexPlaceholder + " = 0; " + indexPlaceholder + " < " + sizePlaceholder + "; " + indexPlaceholder + "++)";
							result += "\r\n" + indentStrInner + "{";

							string parenthesesGroup = "";
							for (int j = 1; j <= i; j++)
								parenthesesGroup += "[array" + j + "]";
							result += "\r\n" + indentStrInner + "\t" + newArr + parenthesesGroup;
							result += " = new " + methodReturnType + "();";

							result += "\r\n" + indentStrInner + "}";
						}
						else
						{
							result += "\r\n" + indentStrInner + "For " + indexPlaceholder + " As Integer = 0 To " + sizePlaceholder + " - 1";

							string bracketsGroup = "";
							for (int j = 1; j <= i; j++)
								bracketsGroup += "(array" + j + ")";
							result += "\r\n" + indentStrInner + "\t" + newArr + bracketsGroup;
							result += " = New " + methodReturnType + "()";

							result += "\r\n" + indentStrInner + "Next " + indexPlaceholder;
						}
					}
				}

				// Closes the blocks opened above from innermost outward, removing each level's
				// added indent so closing braces, Next and End If line up with their openings.
				for (int i = Dimensions; i > 1; i--)
				{
					if (i == 2)
					{
						if (indentStr.Length >= "\t".Length)
							indentStr = indentStr.Substring("\t".Length);
					}
					else
					{
						if (indentStr.Length >= "\t".Length * 2)
							indentStr = indentStr.Substring("\t".Length * 2);
					}

					string indentStrInner;
					if (i > 2)
						indentStrInner = indentStr + "\t\t";
					else
						indentStrInner = indentStr + "\t";

					if (!App.OutputIsVB)
					{
						result += "\r\n" + indentStrInner + "}";
						if (i > 2)
							result += "\r\n" + indentStr + "\t}";
					}
					else
					{
						string indexPlaceholder = "array" + (i - 1);
						result += "\r\n" + indentStrInner + "Next " + indexPlaceholder;
						if (i > 2)
							result += "\r\n" + indentStr + "\tEnd If";
					}
				}
				result += "\r\n";

				if (!App.OutputIsVB)
				{
					result += "\r\n\t\treturn " + newArr + ";";
					result += "\r\n\t}";
				}
				else
				{
					result += "\r\n\t\tReturn " + newArr;
					result += "\r\n\tEnd Function";
				}
				return result;
			}
		}
		/// <summary>
		/// Static, so entries accumulate across calls until ClearArrayStructNames empties it.
		/// </summary>
		private static readonly Dictionary<string, TypeAndSizes> TypeAndSizesNames = new Dictionary<string, TypeAndSizes>();

		public static void ClearArrayStructNames()
		{
			TypeAndSizesNames.Clear();
		}

		/// <summary>
		/// Key example: "int" with no struct name and three sizes gives "int3"; with a struct name
		/// it gives "intGeneric3". Only sizes.Count is stored, not the size values.
		/// </summary>
		public static void AddNewMethod(string typeName, string nameOfStruct, List<string> sizes)
		{
			GlobalMethodNameLists.UpdateGlobalVariables(GlobalMethodNameLists.Constants.ArrayConverterMethodNames);

			string name = typeName + (nameOfStruct.Length > 0 ? "Generic" : "") + sizes.Count.ToString();
			if (!TypeAndSizesNames.ContainsKey(name))
				TypeAndSizesNames.Add(name, new TypeAndSizes(typeName, nameOfStruct, sizes.Count));
		}

		public static string ClassName
		{
			get { return "RectangularArrays"; }
		}
		public static string Filename
		{
			get { return "RectangularArrays" + App.OutputFileExtension; }
		}
		/// <summary>
		/// Replaces "::" with ".", splits on '.', and joins the Pascal-cased parts between
		/// "Rectangular" and "Array"; "std::string" yields the parts "std" and "string".
		/// </summary>
		public static string MethodName(string typeName)
		{
			typeName = typeName.Replace("::", ".");
			string[] names = StringFunctions.Split(typeName, '.', false);

			string result = "Rectangular";
			for (int i = 0; i < names.Length; i++)
				result += StringFunctions.ToPascalCase(names[i]);
			result += "Array";
			return result;
		}

		/// <summary>
		/// Header comment lines start with App.OutputCommentPrefix and say "module" for VB output
		/// and "class" otherwise.
		/// </summary>
		private static string CopyrightComments
		{
			get
			{
				return App.OutputCommentPrefix + "----------------------------------------------------------------------------------------\r\n" + App.OutputCommentPrefix + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" + App.OutputCommentPrefix + "\tThis " + (App.OutputIsVB ? "module" : "class") + " can be used by anyone provided that the copyright notice remains intact.\r\n" + App.OutputCommentPrefix + "\r\n" + App.OutputCommentPrefix + "\tThis " + (App.OutputIsVB ? "module" : "class") + " includes methods to convert C++ rectangular arrays (jagged arrays\r\n" + App.OutputCommentPrefix + "\twith inner arrays of the same length).\r\n" + App.OutputCommentPrefix + "----------------------------------------------------------------------------------------";
			}
		}
		/// <summary>
		/// Returns an empty string when no helper was requested; otherwise wraps every method in a
		/// module or static class, with a blank line between methods.
		/// </summary>
		public static string AllNewMethods
		{
			get
			{
				if (TypeAndSizesNames.Count > 0)
				{
					string result = "";
					result += CopyrightComments;
					if (App.LanguageIsVB)
						result = result + "\r\nFriend Module " + ClassName;
					else
					{
						result = result + "\r\ninternal static class " + ClassName + "\r\n{";
					}
					bool first = false;
					foreach (string key in TypeAndSizesNames.Keys)
					{
						if (first)
							result += "\r\n";
						else
							first = true;
						result = result + "\r\n" + TypeAndSizesNames[key].GetNewMethod();
					}
					if (App.LanguageIsVB)
						result += "\r\nEnd Module";
					else
					{
						result += "\r\n}";
					}
					return result;
				}
				return "";
			}
		}
	}
}
