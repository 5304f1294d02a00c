/*
 * Builds a helper class, or a VB module, of factory methods that allocate jagged arrays whose
 * inner arrays all have the same length. During conversion AddMethod registers each element-type
 * and dimension-count combination once, and GetMethodName gives the name callers should emit for
 * the call. RCClassSource then writes the registered methods into a source file named by FileName.
 * The registrations live in one static dictionary shared by every caller, so Clear must run before
 * a new conversion or the old methods are emitted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static class NothingRC
{
	#region Public Methods

	public static void Clear()
	{
		NothingRC.RCsDictionary.Clear();
	}

	/// <summary>
	/// Counts the helper-class use on every call, even for a combination that is already
	/// registered. Only the first registration of a key creates a generator, so repeated requests
	/// never emit duplicate methods.
	/// </summary>
	public static void AddMethod(string ElementType, string TemplateParameterList, List<string> SizeArgs)
	{
		CodeConverter.TallyHelperClass(HelperClass.NothingRC);

		// The key records only whether a template parameter list is present, not what it contains.
		// For example, element type "int", no template list and two size arguments give "int2",
		// and a non-empty list gives "intGeneric2". Two generic uses of the same element type and
		// rank therefore share one method.
		var Type = ElementType + (TemplateParameterList.Length > 0 ? "Generic" : "") + SizeArgs.Count.ToString();
		if (!NothingRC.RCsDictionary.ContainsKey(Type))
		{
			NothingRC.RCsDictionary.Add(Type, new RectangularArrayMethod(ElementType, TemplateParameterList, SizeArgs.Count));
		}
	}
	#endregion

	#region Public Members
	public static string FileName => "RectangularArrays" + App.CodeFileExtension;

	/// <summary>
	/// Turns "::" into "." and then builds the name from each dotted part passed through
	/// ToPascalCase, between "Rectangular" and "Array". For example, "std::string" splits into
	/// "std" and "string", and each part is converted and appended in order. GenerateMethodSource
	/// calls this with the raw element type, so a call site and its declaration get the same name.
	/// </summary>
	public static string GetMethodName(string UnqualifiedReturnType)
	{
		UnqualifiedReturnType = UnqualifiedReturnType.Replace("::", ".");
		var UnqualifiedReturnTypeParts = StringHelperClass.Split(UnqualifiedReturnType, '.', false);

		var MethodName = "Rectangular";
		for (int i = 0; i < UnqualifiedReturnTypeParts.Length; i++)
		{
			MethodName += StringHelperClass.ToPascalCase(UnqualifiedReturnTypeParts[i]);
		}
		MethodName += "Array";

		return MethodName;
	}
	#endregion

	#region Private Fields

	/// <summary>
	/// Key is element type, an optional "Generic" marker and the dimension count. Each value
	/// produces the source of one method.
	/// </summary>
	private static readonly Dictionary<string, RectangularArrayMethod> RCsDictionary = new Dictionary<string, RectangularArrayMethod>();
	#endregion

	#region Properties

	private static string CopyrightComment => LanguageSettings.CommentStart + "----------------------------------------------------------------------------------------\r\n" + LanguageSettings.CommentStart + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Sample Vendor, Inc.\r\n" + LanguageSettings.CommentStart + "\tThis " + (App.IsVBasic ? "module" : "class") + " can be used by anyone provided that the copyright notice remains intact.\r\n" + LanguageSettings.CommentStart + "\r\n" + LanguageSettings.CommentStart + "\tThis " + (App.IsVBasic ? "module" : "class") + " includes methods to convert C++ rectangular arrays (jagged arrays\r\n" + LanguageSettings.CommentStart + "\twith inner arrays of the same length).\r\n" + LanguageSettings.CommentStart + "----------------------------------------------------------------------------------------";

	public static string ClassName => "RectangularArrays";
	#endregion

	#region Private Classes
	/// <summary>
	/// Holds what one generated factory method needs and renders its full source text as a single
	/// string.
	/// </summary>
	private class RectangularArrayMethod
	{
		private readonly string ElementType;
		private readonly string TemplateParameterList;
		private readonly int Dimensions;
		private readonly bool HasGeneric;

		public RectangularArrayMethod(string ElementType, string TemplateParameterList, int Dimensions)
		{
			this.ElementType = ElementType;
			this.TemplateParameterList = TemplateParameterList;
			this.Dimensions = Dimensions;
			// True only when there is no template list and DataTypeHelperClass.IsCShapNullable
			// accepts the element type. When it is true, no final loop is emitted to construct
			// each innermost element.
			this.HasGeneric = TemplateParameterList.Length == 0 && DataTypeHelperClass.IsCShapNullable(ElementType);
		}

		/// <summary>
		/// Trace for C# output, element "int", 2 dimensions, no template: the signature is "public
		/// static int[][] ...(int size1, int size2)". Level 1 emits "int[][] newArray = new
		/// int[size1][];" and opens a for over array1. Level 2 emits "newArray[array1] = new
		/// int[size2];". If HasGeneric is false, a loop over array2 then assigns "new int()" to
		/// each element. The closing loop below emits the brace for the array1 loop.
		/// </summary>
		public string GenerateMethodSource()
		{
			string QualifiedReturnType;
			if (App.IsVB)
			{
				QualifiedReturnType = TemplateParameterList.Length > 0 ? "(Of T)" : "";
			}
			else
			{
				QualifiedReturnType = TemplateParameterList.Length > 0 ? "<T>" : "";
			}

			var UnqualifiedReturnType = ElementType.Replace("::", ".") + QualifiedReturnType;

			var ReturnType = UnqualifiedReturnType + StringHelperClass.RepeatChars(Dimensions, App.IsVB ? "()" : "[]");

			string Source;
			if (App.IsVB)
			{
				Source = "\tPublic Function";
			}
			else
			{
				Source = "\tpublic static " + ReturnType;
			}
			Source += " " + NothingRC.GetMethodName(ElementType) + QualifiedReturnType + "(";

			for (int i = 1; i <= Dimensions; i++)
			{
				if (i > 1)
				{
					Source += ", ";
				}
				if (App.IsVBasic)
				{
					Source += "ByVal size" + i.ToString() + " As Integer";
				}
				else
				{
					Source += "int size" + i.ToString();
				}
			}

			Source += ")";

			if (App.IsVBasic)
			{
				Source += " As " + ReturnType;
			}
			else
			{
				Source += "\r\n\t{";
			}

			string ResultVar = "newArray";
			string Indent = "";

			// Indent grows by one tab for the first two levels and by two from level 3 on. The
			// extra tab makes room for the size guard block that wraps every loop below the second
			// level.
			for (int Level = 1; Level <= Dimensions; Level++)
			{
				if (Level == 1 || Level == 2)
				{
					Indent += "\t";
				}
				else
				{
					Indent += StringHelperClass.RepeatChars(2, "\t");
				}

				var Var = "array" + Level.ToString();
				var DimSize = "size" + Level.ToString();

				if (App.IsVB)
				{
					if (Level == 1)
					{
						Source += "\r\n\t\tDim " + ResultVar + " As " + ReturnType;
					}
					else
					{
						var TempVar = "";
						for (int i = 1; i < Level; i++)
						{
							TempVar += "(array" + i.ToString() + ")";
						}
						Source += "\r\n" + Indent + "\t" + ResultVar + TempVar;
					}
					Source += " = New " + UnqualifiedReturnType + "(" + DimSize + " - 1)" + StringHelperClass.RepeatChars(Dimensions - Level, "()") + " {}";
				}
				else
				{
					if (Level == 1)
					{
						Source += "\r\n\t\t" + ReturnType + " " + ResultVar;
					}
					else
					{
						var TempVar = "";
						for (int i = 1; i < Level; i++)
						{
							TempVar += "[array" + i.ToString() + "]";
						}
						Source += "\r\n" + Indent + "\t" + ResultVar + TempVar;
					}
					Source += " = new " + UnqualifiedReturnType + "[" + DimSize + "]" + StringHelperClass.RepeatChars(Dimensions - Level, "[]") + ";";
				}

				// Every level except the last opens a loop over the current size. From the third
				// dimension on, that loop sits inside a "size > -1" check on the next size. With
				// size3 of -1, for example, the outer two levels are allocated and the deeper
				// loops are skipped.
				if (Level < Dimensions)
				{
					string StatementsIndent;
					if (Level + 1 > 2)
					{
						StatementsIndent = Indent + "\t\t";
					}
					else
					{
						StatementsIndent = Indent + "\t";
					}

					var NextDimSize = "size" + (Level + 1).ToString();
					if (App.IsVBasic)
					{
						if (Level + 1 > 2)
						{
							Source += "\r\n" + Indent + "\tIf " + NextDimSize + " > -1 Then";
						}

						Source += "\r\n" + StatementsIndent + "For " + Var + " As Integer = 0 To " + DimSize + " - 1";
					}
					else
					{
						if (Level + 1 > 2)
						{
							Source += "\r\n" + Indent + "\tif (" + NextDimSize + " > -1)";
							Source += "\r\n" + Indent + "\t{";
						}

						Source += "\r\n" + StatementsIndent + "for (int " + Var + " = 0; " + Var + " < " + DimSize + "; " + Var + "++)";
						Source += "\r\n" + StatementsIndent + "{";
					}
				}
				else if (!HasGeneric)
				{
					var StatementsIndent = Indent + "\t";
					if (App.IsVBasic)
					{
						Source += "\r\n" + StatementsIndent + "For " + Var + " As Integer = 0 To " + DimSize + " - 1";
						var TempVar = "";
						for (int i = 1; i <= Level; i++)
						{
							TempVar += "(array" + i.ToString() + ")";
						}
						Source += "\r\n" + StatementsIndent + "\t" + ResultVar + TempVar;
						Source += " = New " + UnqualifiedReturnType + "()";
						Source += "\r\n" + StatementsIndent + "Next " + Var;
					}
					else
					{
						Source += "\r\n" + StatementsIndent + "for (int " + Var + " = 0; " + Var + " < " + DimSize + "; " + Var + "++)";
						Source += "\r\n" + StatementsIndent + "{";
						var TempVar = "";
						for (int i = 1; i <= Level; i++)
						{
							TempVar += "[array" + i.ToString() + "]";
						}
						Source += "\r\n" + StatementsIndent + "\t" + ResultVar + TempVar;
						Source += " = new " + UnqualifiedReturnType + "();";
						Source += "\r\n" + StatementsIndent + "}";
					}
				}
			}

			// Walks back from the deepest level to level 2, removing the indentation added on the
			// way down. Each pass closes one loop and, for levels above 2, the guard block around
			// it. A one-dimensional method has nothing to close here.
			for (var i = Dimensions - 1 + 1; i > 1; i--)
			{
				if (i == 2)
				{
					if (Indent.Length >= "\t".Length)
					{
						Indent = Indent.Substring("\t".Length);
					}
				}
				else
				{
					if (Indent.Length >= "\t".Length * 2)
					{
						Indent = Indent.Substring("\t".Length * 2);
					}
				}

				string StatementsIndent;
				if (i > 2)
				{
					StatementsIndent = Indent + "\t\t";
				}
				else
				{
					StatementsIndent = Indent + "\t";
				}
				if (App.IsVBasic)
				{
					var Var = "array" + (i - 1).ToString();
					Source += "\r\n" + StatementsIndent + "Next " + Var;

					if (i > 2)
					{
						Source += "\r\n" + Indent + "\tEnd If";
					}
				}
				else
				{
					Source += "\r\n" + StatementsIndent + "}";

					if (i > 2)
					{
						Source += "\r\n" + Indent + "\t}";
					}
				}
			}

			Source += "\r\n";
			if (App.IsVBasic)
			{
				Source += "\r\n\t\tReturn " + ResultVar;
				Source += "\r\n\tEnd Function";
			}
			else
			{
				Source += "\r\n\t\treturn " + ResultVar + ";";
				Source += "\r\n\t}";
			}

			return Source;
		}
	}
	#endregion


	#region Public Properties

	/// <summary>
	/// Returns an empty string when nothing is registered, so the caller can skip writing the file.
	/// </summary>
	public static string RCClassSource
	{
		get
		{
			if (RCsDictionary.Count > 0)
			{
				var Source = "";
				Source += CopyrightComment;
				if (App.IsVB)
				{
					Source += "\r\nFriend Module " + ClassName;
				}
				else
				{
					Source += "\r\ninternal static class " + ClassName + "\r\n{";
				}

				// Despite its name, IsFirst becomes true after the first method is written. A
				// blank-line separator therefore goes before every method except the first.
				var IsFirst = false;
				foreach (string Type in RCsDictionary.Keys)
				{
					if (IsFirst)
					{
						Source += "\r\n";
					}
					else
					{
						IsFirst = true;
					}

					Source += "\r\n" + RCsDictionary[Type].GenerateMethodSource();
				}

				if (App.IsVB)
				{
					Source += "\r\nEnd Module";
				}
				else
				{
					Source += "\r\n}";
				}

				return Source;
			}

			return "";
		}
	}
	#endregion
}
