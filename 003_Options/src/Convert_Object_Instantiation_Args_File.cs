/*
 * Collects element type names in three sets during conversion and then emits a Java helper class
 * with one static method per collected type and kind, plus a generic method that closes every
 * element of an array. The three name builders produce the method names written into that class.
 * The sets keep their contents across calls until Reset clears them, so without Reset methods for
 * types from earlier input are emitted again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class Convert_Object_Instantiation_Args_File
{
	public static string Name { get; } = "Arrays";

	/// <summary>
	/// Qualifies Name with the helper package only when one is set; with no package the result is
	/// just Name.
	/// </summary>
	public static string FullPackageName {
		get {
			if (App.HelperClassPackageName.Length > 0)
				return App.HelperClassPackageName + "." + Name;
			else
				return Name;
		}
	}

	public static string CloseMethodName { get; } = "deleteArray";
	private static HashSet<string> UnusedStringArrays = new HashSet<string>();
	private static HashSet<string> StringArrays = new HashSet<string>();
	private static HashSet<string> ZeroStringArrays = new HashSet<string>();

	public static void Reset()
	{
		UnusedStringArrays.Clear();
		StringArrays.Clear();
		ZeroStringArrays.Clear();
	}

	/// <summary>
	/// A type may be added to more than one set and then gets one method of each kind; adding the
	/// same name twice to one set has no effect.
	/// </summary>
	public static void AddUnused(string TypeName)
	{
		if (!UnusedStringArrays.Contains(TypeName))
			UnusedStringArrays.Add(TypeName);
	}

	public static void AddPadded(string TypeName)
	{
		if (!StringArrays.Contains(TypeName))
			StringArrays.Add(TypeName);
	}

	public static void AddPaddedWithDefault(string TypeName)
	{
		if (!ZeroStringArrays.Contains(TypeName))
			ZeroStringArrays.Add(TypeName);
	}

	/// <summary>
	/// Builds the name from the head type and then each nested part in turn: a head whose last name
	/// part is Foo gives initializeWithDefaultFoo, each further part Bar adds OfBar, and Instances
	/// ends it, as in initializeWithDefaultFooOfBarInstances.
	/// </summary>
	public static string CreateUnusedArrayMethod(string ArrayType)
	{
		string FirstPart, OtherPartText, UnusedTR;
		Language.ParseVariableDeclaration(ArrayType, out FirstPart, out OtherPartText, out UnusedTR);
		string PartialMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
		string TotalMethodName = "initializeWithDefault" + PartialMethodName;
		// Each pass parses the parenthesized content of the remainder, and the loop ends once
		// ParseVariableDeclaration leaves no remainder.
		while (OtherPartText.Length > 0)
		{
			Language.ParseVariableDeclaration(Brackets.GetParenthesizedContent(OtherPartText), out FirstPart, out OtherPartText, out UnusedTR);
			string PartMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
			TotalMethodName += "Of" + PartMethodName;
		}

		TotalMethodName += "Instances";

		return TotalMethodName;
	}

	/// <summary>
	/// Uses the same naming scheme with the prefix pad and the suffix ArrayWithNull, so Foo with a
	/// nested Bar gives padFooOfBarArrayWithNull.
	/// </summary>
	public static string CreatePadMethod(string ArrayType)
	{
		string FirstPart, OtherPartText, UnusedTR;
		Language.ParseVariableDeclaration(ArrayType, out FirstPart, out OtherPartText, out UnusedTR);

		string PartialMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
		string TotalMethodName = "pad" + PartialMethodName;
		while (OtherPartText.Length > 0)
		{
			Language.ParseVariableDeclaration(Brackets.GetParenthesizedContent(OtherPartText), out FirstPart, out OtherPartText, out UnusedTR);
			string PartMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
			TotalMethodName += "Of" + PartMethodName;
		}

		TotalMethodName += "ArrayWithNull";

		return TotalMethodName;
	}

	/// <summary>
	/// Uses the same scheme with the prefix padWithDefault and the suffix Instances; it differs
	/// from CreateUnusedArrayMethod only in its prefix, so the two kinds of method never share a
	/// name.
	/// </summary>
	public static string CreatePadWithDefaultMethod(string ArrayType)
	{
		string FirstPart, OtherPartText, UnusedTR;
		Language.ParseVariableDeclaration(ArrayType, out FirstPart, out OtherPartText, out UnusedTR);

		string PartialMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
		string TotalMethodName = "padWithDefault" + PartialMethodName;
		while (OtherPartText.Length > 0)
		{
			Language.ParseVariableDeclaration(Brackets.GetParenthesizedContent(OtherPartText), out FirstPart, out OtherPartText, out UnusedTR);
			string PartMethodName = "" + NamesOfTypes.ClassNameOnly(Language.GetLastPartOfQualifiedName(FirstPart));
			TotalMethodName += "Of" + PartMethodName;
		}

		TotalMethodName += "Instances";

		return TotalMethodName;
	}

	public static string CreateHelperClassText
	{
		get
		{
			// With no registered types no class is generated, and an empty string is returned in
			// its place.
			if (UnusedStringArrays.Count == 0 && StringArrays.Count == 0 && ZeroStringArrays.Count == 0)
				return "";

			string Str = "package " + App.HelperClassPackageName + ";";

			Str += "\r\n";
			Str += "\r\n//----------------------------------------------------------------------------------------";
			Str += "\r\n//\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Northwind Labs Ltd.";
			Str += "\r\n//\tThis class can be used by anyone provided that the copyright notice remains intact.";
			Str += "\r\n//";
			Str += "\r\n//\tThis class provides the ability to initialize and delete array elements.";
			Str += "\r\n//----------------------------------------------------------------------------------------";

			Str += "\r\npublic final class " + Name;
			Str += "\r\n{";

			// First adds a blank line between sections only after one section has been written;
			// FirstString does the same between methods inside a section.
			bool First = true;

			if (UnusedStringArrays.Count > 0)
			{
				if (!First)
					Str += "\r\n";
				First = false;

				bool FirstString = false;
				foreach (string Type in UnusedStringArrays)
				{
					if (FirstString)
						Str += "\r\n";
					else
						FirstString = true;

					// replace partial class name with full qualified class name
					string FullType;
					// Only unqualified names get the project package prefix; a name with a dot is
					// used as it is, and ConvertToken.DataType then rewrites the result in place.
					if (Options.CurrentSettings.Package.Length > 0 && (Type.IndexOf('.') == -1))
						FullType = Options.CurrentSettings.Package + "." + Type;
					else
						FullType = Type;
					ConvertToken.DataType(ref FullType);

					// The generated method allocates an array of the given length and fills every
					// slot, so no element is null: String slots get an empty string and other
					// types get a new instance from a no-argument constructor.
					Str += "\r\n\tpublic static " + FullType + "[] " + CreateUnusedArrayMethod(FullType) + "(int length)";
					Str += "\r\n\t{";
					Str += "\r\n\t\t" + FullType + "[] array = new " + FullType + "[length];";
					Str += "\r\n\t\tfor (int i = 0; i < length; i++)";
					Str += "\r\n\t\t{";
					// The test uses the converted name, so it matches only when DataType produced
					// exactly String.
					if (FullType == "String")
						Str += "\r\n\t\t\tarray[i] = \"\";";
					else
						Str += "\r\n\t\t\tarray[i] = new " + FullType + "();";
					Str += "\r\n\t\t}";
					Str += "\r\n\t\treturn array;";
					Str += "\r\n\t}";
				}
			}

			if (StringArrays.Count > 0)
			{
				if (!First)
					Str += "\r\n";
				First = false;

				bool FirstString = false;
				foreach (string Type in StringArrays)
				{
					if (FirstString)
						Str += "\r\n";
					else
						FirstString = true;

					// replace partial class name with full qualified class name
					string FullType;
					if (Options.CurrentSettings.Package.Length > 0 && (Type.IndexOf('.') == -1))
						FullType = Options.CurrentSettings.Package + "." + Type;
					else
						FullType = Type;
					ConvertToken.DataType(ref FullType);


					// The generated pad method grows the array only when length exceeds the
					// existing length, copying old items to the same indexes; the new slots stay
					// null as Java leaves them, and an equal or shorter length returns the
					// original array.
					Str += "\r\n\tpublic static " + FullType + "[] " + CreatePadMethod(FullType) + "(int length, " + FullType + "[] existingItems)";
					Str += "\r\n\t{";
					Str += "\r\n\t\tif (length > existingItems.length)";
					Str += "\r\n\t\t{";
					Str += "\r\n\t\t\t" + FullType + "[] array = new " + FullType + "[length];";
					Str += "\r\n";
					Str += "\r\n\t\t\tfor (int i = 0; i < existingItems.length; i++)";
					Str += "\r\n\t\t\t{";
					Str += "\r\n\t\t\t\tarray[i] = existingItems[i];";
					Str += "\r\n\t\t\t}";
					Str += "\r\n";
					Str += "\r\n\t\t\treturn array;";
					Str += "\r\n\t\t}";
					Str += "\r\n\t\telse";
					Str += "\r\n\t\t\treturn existingItems;";
					Str += "\r\n\t}";
				}
			}

			if (ZeroStringArrays.Count > 0)
			{
				if (!First)
					Str += "\r\n";
				First = false;

				bool FirstString = false;
				foreach (string Type in ZeroStringArrays)
				{
					if (FirstString)
						Str += "\r\n";
					else
						FirstString = true;

					// replace partial class name with full qualified class name
					string FullType;
					if (Options.CurrentSettings.Package.Length > 0 && (Type.IndexOf('.') == -1))
						FullType = Options.CurrentSettings.Package + "." + Type;
					else
						FullType = Type;
					ConvertToken.DataType(ref FullType);

					Str += "\r\n\tpublic static " + FullType + "[] " + CreatePadWithDefaultMethod(FullType) + "(int length, " + FullType + "[] existingItems)";
					Str += "\r\n\t{";
					Str += "\r\n\t\tif (length > existingItems.length)";
					Str += "\r\n\t\t{";
					Str += "\r\n\t\t\t" + FullType + "[] array = new " + FullType + "[length];";
					Str += "\r\n";
					Str += "\r\n\t\t\tfor (int i = 0; i < existingItems.length; i++)";
					Str += "\r\n\t\t\t{";
					Str += "\r\n\t\t\t\tarray[i] = existingItems[i];";
					Str += "\r\n\t\t\t}";

					// The default-fill loop is left out for numeric types, whose new Java array
					// slots already start at zero; this check uses the unqualified name Type
					// rather than FullType.
					if (!TypeInfo.IsNumericType(Type))
					{
						Str += "\r\n";
						// Filling starts at existingItems.length so that copied items are kept;
						// for example, growing 2 items to length 5 fills indexes 2, 3 and 4.
						Str += "\r\n\t\t\tfor (int i = existingItems.length; i < length; i++)";
						Str += "\r\n\t\t\t{";
						if (FullType == "String")
							Str += "\r\n\t\t\t\tarray[i] = \"\";";
						else
							Str += "\r\n\t\t\t\tarray[i] = new " + FullType + "();";
						Str += "\r\n\t\t\t}";
					}

					Str += "\r\n";
					Str += "\r\n\t\t\treturn array;";
					Str += "\r\n\t\t}";
					Str += "\r\n\t\telse";
					Str += "\r\n\t\t\treturn existingItems;";
					Str += "\r\n\t}";
				}
			}

			Str += "\r\n";
			// Emitted in every generated class, this calls close on each non-null element of an
			// array of java.io.Closeable and wraps any IOException in a RuntimeException, so
			// callers need no checked-exception handling.
			Str += "\r\n\tpublic static <T extends java.io.Closeable> void " + CloseMethodName + "(T[] array)";
			Str += "\r\n\t{";
			Str += "\r\n\t\tfor (T element : array)";
			Str += "\r\n\t\t{";
			Str += "\r\n\t\t\tif (element != null)";
			Str += "\r\n\t\t\t\ttry { element.close(); } catch (java.io.IOException e) { throw new RuntimeException(e); }";
			Str += "\r\n\t\t}";
			Str += "\r\n\t}";

			Str += "\r\n}";

			return Str;
		}
	}
}
