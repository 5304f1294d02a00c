/*
 * Runs the whole conversion of one file's text. It tokenizes the source, collects type information
 * in four passes, converts the tokens, adds the generated helper classes and extra code, and then
 * finishes and formats the result into NewContent. App.Cancelled is checked after each long step,
 * and a cancelled run returns with NewContent left at its previous value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class Convert_Project_File_Base
{
	private readonly bool ToNETMAUIg;
	// project
	public string PackageDeclaration { get; private set; } = "";

	public string OldContent { get; private set; } = "";
	public string FilePath { get; private set; } = "";

	public string NewContent { get; private set; } = "";

	public Convert_Project_File_Base(string OldContent, bool ToNETMAUI, string PackageDeclaration, string FilePath)
	{
		this.OldContent = OldContent;
		ToNETMAUIg = ToNETMAUI;
		this.PackageDeclaration = PackageDeclaration;
		this.FilePath = FilePath;
	}

	public void SetOldContent(string OldContent)
	{
		this.OldContent = OldContent;
	}

	public void Convert()
	{
		// Empty OldContent skips tokenizing and type collection, but ConvertTokens, the helper
		// classes and the finishing steps still run on the empty text.
		bool NeedsIntToDoubleCast = false;
		bool IsSubTokenized = false;
		StoredTokenLists OtherConvertedTokens = new StoredTokenLists();
		NonCollectedValues DeferredTokens = new NonCollectedValues();
		string TokenizedText = OldContent;

		if (TokenizedText.Length > 0)
		{
			// IsSubTokenized and the two token stores are filled here and passed on to the members
			// pass and to ConvertTokens, so tokenizing must come first.
			TokenizedText = TokenCollection.Tokenize(new List<string>(NamesOfTypes.SplitLines(TokenizedText)), true, ToNETMAUIg, PackageDeclaration, FilePath, ref IsSubTokenized, OtherConvertedTokens, DeferredTokens);
			if (App.Cancelled)
				return;
			TokenizedText = TokenCollection.ReplaceNeededTokens(TokenizedText, true, PackageDeclaration);
			if (App.Cancelled)
				return;

			NeedsIntToDoubleCast = TypeInfo.NeedsIntToDoubleCast(TokenizedText);

			// The four collection passes run in a fixed order: types and static members first,
			// then base classes, members, and base class members. Only the members pass receives
			// IsSubTokenized; the others pass false.
			TypeInfo.Collect(TokenizedText, TypeInfoCategory.TypesAndStaticMembers, NeedsIntToDoubleCast, false, PackageDeclaration);
			if (App.Cancelled)
				return;
			TypeInfo.Collect(TokenizedText, TypeInfoCategory.BaseClasses, NeedsIntToDoubleCast, false, PackageDeclaration);
			if (App.Cancelled)
				return;
			TypeInfo.Collect(TokenizedText, TypeInfoCategory.Members, NeedsIntToDoubleCast, IsSubTokenized, PackageDeclaration);
			if (App.Cancelled)
				return;
			TypeInfo.Collect(TokenizedText, TypeInfoCategory.BaseClassMembers, NeedsIntToDoubleCast, false, PackageDeclaration);
			if (App.Cancelled)
				return;
		}

		TokenizedText = CodeConverter.ConvertTokens(TokenizedText, false, false, NeedsIntToDoubleCast, IsSubTokenized, PackageDeclaration, OtherConvertedTokens, DeferredTokens);
		if (App.Cancelled)
			return;

		// Helper classes are joined by blank lines and placed after the converted code, followed
		// by ExtraCode.Text, so FinishConversion handles them as part of the same text.
		if (HelperClasses.HasAny)
		{
			string HelperText = "";
			foreach (string HelperName in HelperClasses.Names)
			{
				if (HelperText.Length > 0)
					HelperText += "\r\n\r\n";
				HelperText += HelperClasses.CreateClassText(HelperName, false);
			}
			TokenizedText += "\r\n\r\n" + HelperText;
		}

		TokenizedText += ExtraCode.Text;

		string ConvertedText = CodeConverter.FinishConversion(TokenizedText, PackageDeclaration, ToNETMAUIg);
		if (App.Cancelled)
			return;

		OutputFormatting.Apply(ref ConvertedText);

		NewContent = ConvertedText;
	}
}
