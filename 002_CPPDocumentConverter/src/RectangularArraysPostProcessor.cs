/*
 * Collects the element type and rank of each C++ rectangular array met during conversion, then
 * emits a static C# helper class with one allocation method per distinct entry.
 * RegisterRectangularArray stores entries in a static dictionary keyed by type, genericness and
 * rank, so repeated shapes add nothing. CodeBody renders each stored entry through
 * RectangularArray.ToCSharpCode. The dictionary keeps its entries across conversions until Reset
 * is called.
 */
using System;
using System.Collections.Generic;

internal static class RectangularArraysPostProcessor
{
	private sealed class RectangularArray
	{
		private readonly string TypeArgument;
		private readonly string TypeArgumentInBrackets;
		private readonly int Dimensions;
		private readonly bool OuterLengthIsZero;

		public RectangularArray(string typeArgument, string typeArgumentInBrackets, int dimensions)
		{
			TypeArgument = typeArgument;
			TypeArgumentInBrackets = typeArgumentInBrackets;
			Dimensions = dimensions;
			// True only when no bracketed type arguments were given and
			// CSharpConverter.IsTypeParameter accepts the type. The generated method then leaves
			// out its innermost loop, which would otherwise create each element with new.
			OuterLengthIsZero = typeArgumentInBrackets.Length == 0 && CSharpConverter.IsTypeParameter(typeArgument);
		}

		public string ToCSharpCode()
		{
			// With bracketed type arguments the method becomes generic in T, and T is appended to
			// the element type, so Foo becomes Foo<T>. Any "::" is turned into "." to give a C#
			// qualified name.
			string genericMethodArgumentList = TypeArgumentInBrackets.Length > 0 ? "<T>" : "";
			string structConstraint = TypeArgument.Replace("::", ".") + genericMethodArgumentList;

			string innermostDataType = structConstraint + StringHelper.Repeat(Dimensions, "[]");

			var staticMethod = "\tpublic static " + innermostDataType;
			staticMethod += " " + RectangularArraysPostProcessor.GetMethodName(TypeArgument) + genericMethodArgumentList + "(";
			for (int i = 1; i <= Dimensions; i++)
			{
				if (i > 1)
					staticMethod += ", ";
				staticMethod += "int size" + i;
			}
			staticMethod += ")";

			staticMethod += "\r\n\t{";
			var newArray = "newArray";
			var indentation = "";
			// Example with type Foo and two dimensions: the method declares Foo[][] newArray = new
			// Foo[size1][]. It loops array1 over size1 assigning newArray[array1] = new
			// Foo[size2], then loops array2 over size2 assigning newArray[array1][array2] = new
			// Foo().
			for (int i = 1; i <= Dimensions; i++)
			{
				if ((i == 1) || (i == 2))
					indentation += "\t";
				else
					indentation += StringHelper.Repeat(2, "\t");

				string iterator = "array" + i;
				string length = "size" + i;

				if (i == 1)
					staticMethod += "\r\n\t\t" + innermostDataType + " " + newArray;
				else
				{
					var assignmentTarget = "";
					for (int j = 1; j < i; j++)
						assignmentTarget += "[array" + j + "]";
					staticMethod += "\r\n" + indentation + "\t" + newArray + assignmentTarget;
				}

				staticMethod += " = new " + structConstraint + "[" + length + "]" + StringHelper.Repeat(Dimensions - i, "[]") + ";";

				if (i < Dimensions)
				{
					string innerBlockIndentation;
					if ((i + 1) > 2)
						innerBlockIndentation = indentation + "\t\t";
					else
						innerBlockIndentation = indentation + "\t";

					string nextLength = "size" + (i + 1);
					// From level 3 on, the loop that fills level i sits inside an if block that
					// requires size(i+1) > -1. That block is why the indentation grows by two tabs
					// per level.
					if ((i + 1) > 2)
					{
						staticMethod += "\r\n" + indentation + "\tif (" + nextLength + " > -1)";
						staticMethod += "\r\n" + indentation + "\t{";
					}
					staticMethod += "\r\n" + (innerBlockIndentation + "for (int " + iterator + " = 0; " + iterator + " < " + length + "; " + iterator + "++)");
					staticMethod += "\r\n" + innerBlockIndentation + "{";
				}
				else
				{
					if (!OuterLengthIsZero)
					{
						string innerLoop = indentation + "\t";
						staticMethod += "\r\n" + innerLoop + "for (int " + iterator + " = 0; " + iterator + " < " + length + "; " + iterator + "++)";
						staticMethod += "\r\n" + innerLoop + "{";
						var assignmentTarget = "";
						for (int j = 1; j <= i; j++)
							assignmentTarget += "[array" + j + "]";
						staticMethod += "\r\n" + innerLoop + "\t" + newArray + assignmentTarget;
						staticMethod += " = new " + structConstraint + "();";
						staticMethod += "\r\n" + innerLoop + "}";
					}
				}
			}

			// Closes the blocks from the innermost outward, removing the indentation added for
			// each level so every brace lines up with the for loop, and from level 3 the if block,
			// that it ends.
			for (int i = Dimensions; i > 1; i--)
			{
				if (i == 2)
				{
					if (indentation.Length >= "\t".Length)
						indentation = indentation.Substring("\t".Length);
				}
				else
				{
					if (indentation.Length >= ("\t".Length * 2))
						indentation = indentation.Substring("\t".Length * 2);
				}

				string innerBlockIndentation;
				if (i > 2)
					innerBlockIndentation = indentation + "\t\t";
				else
					innerBlockIndentation = indentation + "\t";

				staticMethod += "\r\n" + innerBlockIndentation + "}";
				if (i > 2)
					staticMethod += "\r\n" + indentation + "\t}";
			}

			staticMethod += "\r\n";

			staticMethod += "\r\n\t\treturn " + newArray + ";";
			staticMethod += "\r\n\t}";
			return staticMethod;
		}
	}

	private static readonly Dictionary<string, RectangularArray> RectangularArrays = new Dictionary<string, RectangularArray>();

	public static void Reset()
	{
		RectangularArrays.Clear();
	}

	public static void RegisterRectangularArray(string typeArgument, string typeArgumentInBrackets, List<string> strippedExpressions)
	{
		PostProcessingHelper.TrackPostProcessingHelpersUsage(PostProcessor.RectangularArraysPostProcessor);
		// Example keys: type int with two stripped expressions gives "int2", or "intGeneric2" when
		// bracketed type arguments exist. The count of stripped expressions becomes the rank.
		var key = typeArgument + (typeArgumentInBrackets.Length > 0 ? "Generic" : "") + strippedExpressions.Count;
		if (!RectangularArrays.ContainsKey(key))
			RectangularArrays.Add(key, new RectangularArray(typeArgument, typeArgumentInBrackets, strippedExpressions.Count));
	}

	public static string ClassName => "RectangularArrays";
	public static string HeaderFileName => "ContosoRectangularArrays" + App.CodeFileExtension;
	/// <summary>
	/// Builds the name as "Rectangular", then each "."-separated segment of the type (with "::"
	/// read as ".") passed through CapitalizeFirstCharacter, then "Array". For std::string the
	/// segments are std and string.
	/// </summary>
	public static string GetMethodName(string typeArgument)
	{
		typeArgument = typeArgument.Replace("::", ".");
		string[] typeArgumentsMembers = StringHelper.Split(typeArgument, '.', false);
		string result = "Rectangular";
		for (int i = 0; i < typeArgumentsMembers.Length; i++)
		{
			string typeArgumentsMember = typeArgumentsMembers[i];
			result += StringHelper.CapitalizeFirstCharacter(typeArgumentsMember);
		}
		result += "Array";
		return result;
	}

	private static string CopyrightInformation =>
		Namespace.CommentMarker + " ----------------------------------------------------------------------------------------\r\n" +
		Namespace.CommentMarker + " Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r\n" +
		Namespace.CommentMarker + " This class can be used by anyone provided that the copyright notice remains intact.\r\n" +
		Namespace.CommentMarker + "\r\n" +
		Namespace.CommentMarker + " This class includes methods to convert C++ rectangular arrays (jagged arrays\r\n" +
		Namespace.CommentMarker + " with inner arrays of the same length).\r\n" +
		Namespace.CommentMarker + " ----------------------------------------------------------------------------------------";
	public static string CodeBody
	{
		get
		{
			// Returns an empty string when nothing was registered, so no helper class is emitted.
			// Otherwise methods are separated by a blank line.
			if (RectangularArrays.Count > 0)
			{
				string body = "";
				body += CopyrightInformation;
				body += "\r\ninternal static class " + ClassName + "\r\n{";
				bool nonFirstArrayFound = false;
				foreach (var key in RectangularArrays.Keys)
				{
					if (nonFirstArrayFound)
						body += "\r\n";
					else
						nonFirstArrayFound = true;
					body += "\r\n" + RectangularArrays[key].ToCSharpCode();
				}
				body += "\r\n}";

				return body;
			}

			return "";
		}
	}
}
