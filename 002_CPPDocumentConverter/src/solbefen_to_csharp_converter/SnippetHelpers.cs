/*
 * Keeps a static registry of helper classes that converted code can depend on, each with a class
 * name, an output file name and its source text, plus an on/off flag. During a conversion, callers
 * switch helpers on with Activate; the active set is then either appended to the output code by
 * AppendActiveHelpers, which also switches each one off, or written as separate files by
 * WriteActiveHelperFiles, which leaves them on. The flags live in one shared dictionary, so they
 * persist across calls until DeactivateAll or an append clears them.
 */
using System;
using System.Collections.Generic;
using System.Text;

using solbefen_to_csharp_converter.Languages.CSharp;
using solbefen_to_csharp_converter.model;


namespace solbefen_to_csharp_converter
{
	internal static class SnippetHelpers
	{
		/// <summary>
		/// One entry per helper kind, filled once by the static constructor; only the IsActive flag
		/// of each entry changes afterwards.
		/// </summary>
		private static readonly Dictionary<SnippetHelper, SnippetHelperInfo> helpers;

		static SnippetHelpers()
		{
			helpers = new Dictionary<SnippetHelper, SnippetHelperInfo>();
			Initialize();
		}

		/// <summary>
		/// Clear comes first so that a repeated call does not make Dictionary.Add throw on a key
		/// that is already present.
		/// </summary>
		private static void Initialize()
		{
			helpers.Clear();
			helpers.Add(SnippetHelper.ArrayHelper, new SnippetHelperInfo(HelperClasses.ArrayHelperClassName, "Nimbus" + HelperClasses.ArrayHelperClassName + App.CSharpFileExtension, HelperClasses.ArrayHelperClassText));
			helpers.Add(SnippetHelper.VectorHelper, new SnippetHelperInfo(HelperClasses.VectorHelperClassName, "Nimbus" + HelperClasses.VectorHelperClassName + App.CSharpFileExtension, HelperClasses.VectorHelperText));
			helpers.Add(SnippetHelper.RandomNumbersHelper, new SnippetHelperInfo(HelperClasses.RandomNumberClassName, "Nimbus" + HelperClasses.RandomNumberClassName + App.CSharpFileExtension, HelperClasses.RandomNumberClassText));
			helpers.Add(SnippetHelper.StringFunctionsHelper, new SnippetHelperInfo(HelperClasses.StringFunctionsClassName, "Nimbus" + HelperClasses.StringFunctionsClassName + App.CSharpFileExtension, HelperClasses.StringFunctionsClassText));
			helpers.Add(SnippetHelper.ConsoleInput, new SnippetHelperInfo(HelperClasses.ConsoleInputClassName, "Nimbus" + HelperClasses.ConsoleInputClassName + App.CSharpFileExtension, HelperClasses.ConsoleInputClassText));
			// The generated helper is registered with empty text; its actual text is read from
			// GeneratedHelper.HelperClassText at output time (see the branches below).
			helpers.Add(SnippetHelper.GeneratedHelper, new SnippetHelperInfo(GeneratedHelper.HelperClassName, GeneratedHelper.HelperFileName, ""));
		}

		/// <summary>
		/// Kinds that are not registered are ignored rather than raising a KeyNotFoundException.
		/// </summary>
		public static void Activate(SnippetHelper snippetHelper)
		{
			if (helpers.ContainsKey(snippetHelper))
				helpers[snippetHelper].SetActive();
		}
		public static bool IsActive(SnippetHelper snippetHelper)
		{
			return helpers.ContainsKey(snippetHelper) && helpers[snippetHelper].IsActive;
		}

		public static void DeactivateAll()
		{
			foreach (var key in helpers.Keys)
				helpers[key].SetInactive();
		}

		/// <summary>
		/// Each active helper gets two newlines, a marker comment and its class text, and is then
		/// switched off, so a second call without fresh activations appends nothing.
		/// </summary>
		public static void AppendActiveHelpers(ref string outputCode)
		{
			foreach (SnippetHelper snippetHelper in helpers.Keys)
				if (helpers[snippetHelper].IsActive)
				{
					// Add these snippets at the end of the code
					var code = Environment.NewLine + Environment.NewLine + LineComment.CSharp + @" Helper class added by " + App.ProductName + ":";
					if (snippetHelper == SnippetHelper.GeneratedHelper)
						code += Environment.NewLine + Environment.NewLine + GeneratedHelper.HelperClassText;
					else
						code += Environment.NewLine + Environment.NewLine + helpers[snippetHelper].Text;
					outputCode += code;

					helpers[snippetHelper].SetInactive();
				}
		}

		/// <summary>
		/// TrimEnd removes every trailing copy of the separator, so "C:\out\" becomes "C:\out"
		/// before the platform separator and the file name are joined.
		/// </summary>
		public static void WriteActiveHelperFiles(string folderPath)
		{
			if (folderPath.EndsWith(@"\"))
				folderPath = folderPath.TrimEnd('\\');
			else if (folderPath.EndsWith(@"/"))
				folderPath = folderPath.TrimEnd('/');

			foreach (SnippetHelper snippetHelper in helpers.Keys)
				if (helpers[snippetHelper].IsActive)
				{
					var filePath = folderPath + System.IO.Path.DirectorySeparatorChar + helpers[snippetHelper].FileName;
					string text;
					if (snippetHelper == SnippetHelper.GeneratedHelper)
						text = GeneratedHelper.HelperClassText;
					else
						text = helpers[snippetHelper].Text;

					// Make sure it ends with a carriage return line feed:
					if (!text.EndsWith("\r\n"))
						text += "\r\n";
					// Whether a byte order mark is written depends on
					// FileUtility.UseByteOrderMark.
					FileUtility.WriteAllText(filePath, text, new System.Text.UTF8Encoding(FileUtility.UseByteOrderMark));
				}
		}

		public static bool AnyActive
		{
			get
			{
				foreach (var snippetHelper in helpers.Keys)
					if (helpers[snippetHelper].IsActive)
						return true;
				return false;
			}
		}

		/// <summary>
		/// Holds one helper's registration; the name is used only to register a static using on
		/// activation.
		/// </summary>
		private sealed class SnippetHelperInfo
		{
			private readonly string NamespaceName;
			public readonly string FileName;
			public readonly string Text;

			public bool IsActive { get; private set; }

			public SnippetHelperInfo(string namespaceName, string fileName, string text)
			{
				NamespaceName = namespaceName;
				FileName = fileName;
				Text = text;
			}

			public void SetActive()
			{
				IsActive = true;
				// Only snippet conversions with a non-empty name add a static using; for other
				// conversions the flag alone changes.
				if (App.IsSnippetConversion && NamespaceName.Length > 0)
					StaticUsings.Add(NamespaceName);
			}
			public void SetInactive()
			{
				IsActive = false;
			}
		}
	}
}
