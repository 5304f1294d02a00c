using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// A class containing a method to generate rectangular vector helper code.
/// </summary>
internal static class RectangularVectors
{
	/// <summary>
	/// Dictionary of helper methods to render, where the type
	/// name combined with "Generic" for generic methods and with the
	/// number of dimensions is the key.
	/// </summary>
	private static readonly Dictionary<string, HelperMethodInfo> helperMethods = new Dictionary<string, HelperMethodInfo>();
	/// <summary>
	/// Clears the C++ rectangular vector helper file data.
	/// </summary>
	public static void Clear()
	{
		helperMethods.Clear();
	}
	/// <summary>
	/// Updates the C++ rectangular vector helper file data
	/// for the given type.
	/// </summary>
	/// <param name="typeName">Name of the element type.</param>
	/// <param name="genericArguments">Generic arguments of the type.</param>
	/// <param name="dimensions">Non-jagged dimensions.</param>
	public static void AddMethod(string typeName, string genericArguments, List<string> dimensions)
	{
		DotNetHelperClasses.Require(HelperClassKind.RectangularVectors);
		// The key joins the element type, "Generic" when there are generic arguments, and the
		// rank. For example, "int" with 2 dimensions gives "int2", so repeated calls for the same
		// shape add only one method.
		string key = typeName + (genericArguments.Length > 0 ? "Generic" : "") + dimensions.Count.ToString();
		if (!helperMethods.ContainsKey(key))
		{
			helperMethods.Add(key, new HelperMethodInfo(typeName, genericArguments, dimensions.Count));
		}
	}
	/// <summary>
	/// Name of the C++ structure created for rectangular vector helper methods.
	/// </summary>
	public static string ClassName
	{
		get
		{
			return "RectangularVectors";
		}
	}
	/// <summary>
	/// Path of the rectangular vector helper file that can be created.
	/// </summary>
	public static string FileName
	{
		get
		{
			return "dorbevorectangular_vectors.h";
		}
	}

	/// <summary>
	/// Makes a named vector method name based on the class name.
	/// </summary>
	/// <param name="className"></param>
	/// <returns></returns>
	public static string MethodName(string className)
	{
		// "::" is turned into '.' so C++ and source-language qualified names produce the same
		// method name.
		className = className.Replace("::", ".");
		CoreTempHelperClasses.NormalizeTypeName(ref className);
		if (className.IndexOf(' ') > -1)
		{
			// Space-separated parts such as "unsigned int" are joined in capitalized form, giving
			// "UnsignedInt".
			string[] strings = Utility.Split(className, ' ', false);
			className = "";
			for (int i = 0; i < strings.Length; i++)
			{
				className += Utility.CapitalizeFirst(strings[i].Trim());
			}
		}
		if (className.IndexOf('.') > -1)
		{
			string[] strings = Utility.Split(className, '.', false);
			className = "";
			for (int i = 0; i < strings.Length; i++)
			{
				className += Utility.CapitalizeFirst(strings[i].Trim());
			}
		}
		else
		{
			className = Utility.CapitalizeFirst(className);
		}
		// For example, "System.String" gives "RectangularSystemStringVector".
		return "Rectangular" + className + "Vector";
	}

	/// <summary>
	/// A copyright notice to put at the top of the rectangular vector helper file.
	/// </summary>
	private static string CopyrightNotice
	{
		get
		{
			return Comments.LinePrefix + " ----------------------------------------------------------------------------------------\r\n" +
				Comments.LinePrefix + " Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Brightfield Labs LLC\r\n" +
				Comments.LinePrefix + " This class can be used by anyone provided that the copyright notice remains intact.\r\n" +
				Comments.LinePrefix + "\r\n" +
				Comments.LinePrefix + " This class includes methods to convert multidimensional arrays to C++ vectors.\r\n" +
				Comments.LinePrefix + " ----------------------------------------------------------------------------------------";
		}
	}

	/// <summary>
	/// Gets the text for the C++ rectangular vector helper file.
	/// </summary>
	public static string FileText
	{
		get
		{
			// When no method was added, an empty string is returned, so no helper file content is
			// produced.
			if (helperMethods.Count > 0)
			{
				string output = "";
				output += CopyrightNotice;
				output += "\r\n#include <vector>";
				output += "\r\n";
				output += "\r\nclass ";
				output += ClassName + "\r\n{";
				output += "\r\npublic:";
				// The first method gets no leading blank line. Each later method is preceded by a
				// blank line.
				bool first = false;
				foreach (string key in helperMethods.Keys)
				{
					if (first)
					{
						output += "\r\n";
					}
					else
						first = true;
					output += "\r\n" + helperMethods[key].MethodText();
				}
				output += "\r\n};";
				return output;
			}
			return "";
		}
	}

	/// <summary>
	/// A helper method creating a rectangular vector of a type.
	/// </summary>
	private sealed class HelperMethodInfo
	{
		private readonly string typeName;
		private readonly string genericArguments;
		private readonly int dimensions;
		private readonly bool isValueType;

		public HelperMethodInfo(string typeName, string genericArguments, int dimensions)
		{
			this.typeName = typeName;
			this.genericArguments = genericArguments;
			this.dimensions = dimensions;
			// The value-type check is made on the name before normalization.
			isValueType = genericArguments.Length == 0 && ValueTypes.IsValueType(this.typeName);
			CoreTempHelperClasses.NormalizeTypeName(ref this.typeName);
		}

		/// <summary>
		/// Gets the C++ code of the helper method.
		/// </summary>
		public string MethodText()
		{
			string indent = Indentation.Unit;
			string templateArgument = genericArguments.Length > 0 ? "<T>" : "";
			int rank = dimensions;

			string elementType;
			// Value types are stored directly. Other types are stored as shared pointers or raw
			// pointers, depending on the options.
			if (isValueType)
				elementType = typeName + templateArgument;
			else if (Options.Current.UseSharedPointers)
				elementType = "std::shared_ptr<" + typeName + templateArgument + ">";
			else
				elementType = typeName + templateArgument + "*";
			// For example, rank 2 with "int" gives "std::vector<std::vector<int>>".
			string vectorType = Utility.Repeat(rank, "std::vector<") + elementType + Utility.Repeat(rank, ">");

			string method = "";
			if (templateArgument.Length > 0)
			{
				method = indent + "template<typename T>\r\n";
			}
			method += indent + "static " + vectorType;
			method += " " + MethodName(typeName) + "(";
			for (int size = 1; size <= rank; size++)
			{
				if (size > 1)
					method += ", ";
				method += "int size" + size.ToString();
			}
			method += ")";
			method += "\r\n" + indent + "{";

			string vectorName = "newVector";
			string loopIndent = "";
			for (int level = 1; level <= rank; level++)
			{
				// From level 3 on, Java loops sit inside an extra guard block, which adds a second
				// indent.
				if (App.IsJava && level > 2)
					loopIndent += Utility.Repeat(2, indent);
				else
					loopIndent += indent;

				string counter = "vector" + level.ToString();
				string size = "size" + level.ToString();
				if (level == 1)
				{
					method += "\r\n" + indent + indent + vectorType + " " + vectorName;
					method += "(" + size + ");";
				}
				else
				{
					string subscripts = "";
					for (int outer = 1; outer < level; outer++)
					{
						subscripts += "[vector" + outer.ToString() + "]";
					}
					method += "\r\n" + loopIndent + indent + vectorName + subscripts;
					// A level sized at this point holds vectors of the remaining rank, 1 + rank -
					// level. For example, rank 3 at level 2 gives a rank-2 vector.
					method += " = " + Utility.Repeat(1 + rank - level, "std::vector<") + elementType + Utility.Repeat(1 + rank - level, ">") + "(" + size + ");";
				}

				if (level < rank)
				{
					// Only Java wraps the loops at level 3 and deeper in a check that the size is
					// above -1.
					bool guarded = App.IsJava && level + 1 > 2;
					if (guarded)
					{
						method += "\r\n" + loopIndent + indent + "if (size" + (level + 1).ToString() + " > -1)";
						method += "\r\n" + loopIndent + indent + "{";
					}
					string loopLineIndent = guarded ? loopIndent + indent + indent : loopIndent + indent;
					method += "\r\n" + loopLineIndent + "for (int " + counter + " = 0; " + counter + " < " + size + "; " + counter + "++)";
					method += "\r\n" + loopLineIndent + "{";
				}
			}

			// Blocks are closed in reverse order, undoing the indent that each level added above.
			for (int level = rank; level > 1; level--)
			{
				bool guarded = App.IsJava && level > 2;
				int outdent = guarded ? indent.Length * 2 : indent.Length;
				if (loopIndent.Length >= outdent)
				{
					loopIndent = loopIndent.Substring(outdent);
				}
				string closingIndent = guarded ? loopIndent + indent + indent : loopIndent + indent;
				method += "\r\n" + closingIndent + "}";
				if (guarded)
				{
					method += "\r\n" + loopIndent + indent + "}";
				}
			}

			method += "\r\n";
			method += "\r\n" + indent + indent + "return " + vectorName + ";";
			method += "\r\n" + indent + "}";
			return method;
		}
	}
}
