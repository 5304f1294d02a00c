/*
 * Runs the full conversion of one source text as a fixed chain, each stage taking the previous
 * stage's output. The chain is: line conversion, declaration conversion, illegal-code removal,
 * five usage passes, remaining-construct conversion, appended #define-generated statements,
 * finishing, and division conversion. App.IsCancelled is checked after the major stages. On
 * cancellation Convert returns without touching ConvertedCode. An empty OriginalCode does nothing.
 */
using System.Collections.Generic;

public sealed class CreateConvertedCode
{
	private readonly bool namespacesConverted;
	public string NewUsings {get; private set; } = "";
	public string BaseClassString {get; private set; } = "";
	public string OriginalCode {get; private set; } = "";
	public string ConvertedCode {get; private set; } = "";

	public CreateConvertedCode(string originalCplusCode, bool namespacesConverted, string newUsings, string baseClassString)
	{
		OriginalCode = originalCplusCode;
		this.namespacesConverted = namespacesConverted;
		this.NewUsings = newUsings;
		this.BaseClassString = baseClassString;
	}

	public void SetOriginalCode(string originalCplusCode)
	{
		this.OriginalCode = originalCplusCode;
	}

	public void Convert()
	{
		if (OriginalCode.Length > 0)
		{
			List<string> lines = new List<string>(TextHelper.SplitLines(OriginalCode));

			// Set through ref by ConvertLines and passed on only to the Members usage pass and to
			// ConvertRemaining.
			bool quickMemberTypePromoted = false;
			// These same two state objects go to both ConvertLines and ConvertRemaining, so state
			// from the first stage reaches the later one.
			BlockState blockState = new BlockState();
			MemoryState memoryState = new MemoryState();
			string convertedCode = LineConversion.ConvertLines(lines, true, this.namespacesConverted, NewUsings, BaseClassString,
				ref quickMemberTypePromoted, blockState, memoryState);
			if (App.IsCancelled)
			{
				return ;
			}

			convertedCode = LineConversion.ConvertDeclarations(convertedCode, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			// The returned flag is passed to every following usage pass and to ConvertRemaining.
			bool illegalCStuffRemoved = UsageConversion.RemoveIllegalCode(ref convertedCode);
			// The usage kinds run in this order: types and static members, base classes, members,
			// base-class members, field initializers.
			UsageConversion.ConvertUsages(ref convertedCode, UsageKind.TypesAndStaticMembers, illegalCStuffRemoved, false, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			UsageConversion.ConvertUsages(ref convertedCode, UsageKind.BaseClasses, illegalCStuffRemoved, false, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			UsageConversion.ConvertUsages(ref convertedCode, UsageKind.Members, illegalCStuffRemoved, quickMemberTypePromoted, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			UsageConversion.ConvertUsages(ref convertedCode, UsageKind.BaseClassMembers, illegalCStuffRemoved, false, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			UsageConversion.ConvertUsages(ref convertedCode, UsageKind.FieldInitializers, illegalCStuffRemoved, false, NewUsings);
			if (App.IsCancelled)
			{
				return ;
			}

			// The same set instance is given to ConvertRemaining and then to Finish, so anything
			// ConvertRemaining records in it reaches Finish.
			HashSet<string> unconvertedCodeUsingNotNeeded = new HashSet<string>();

			convertedCode = FinalConversion.ConvertRemaining(convertedCode, false, false, illegalCStuffRemoved, quickMemberTypePromoted, NewUsings,
				unconvertedCodeUsingNotNeeded, blockState, memoryState);
			if (App.IsCancelled)
			{
				return ;
			}

			if (ReplaceDefineStatements.HasGeneratedStatements)
			{
				string defineGeneratedStatementsStr = "";

				// Each generated list is formatted separately, lists are joined by a blank line,
				// and the whole block is appended after another blank line.
				foreach (string defineGeneratedStatementsList in ReplaceDefineStatements.GeneratedStatementLists)
				{
					if (defineGeneratedStatementsStr.Length > 0)
					{
						defineGeneratedStatementsStr += "\r\n\r\n";
					}

					defineGeneratedStatementsStr += ReplaceDefineStatements.FormatStatements(defineGeneratedStatementsList, false);
				}

				convertedCode += "\r\n\r\n" + defineGeneratedStatementsStr;
			}

			convertedCode += LineEndings.NewLine;
			string finalConvertedCode = FinalConversion.Finish(convertedCode, unconvertedCodeUsingNotNeeded, NewUsings, this.namespacesConverted);
			if (App.IsCancelled)
			{
				return ;
			}

			DivisionConversion.Convert(ref finalConvertedCode);

			// Assigned only after every stage has finished without cancellation.
			ConvertedCode = finalConvertedCode;
		}
	}
}
