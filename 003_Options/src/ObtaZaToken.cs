/*
 * Replaces lambda bodies in C# source lines with numbered placeholder tokens, then expands those
 * tokens back into converted code. replaceLambdasWithTokens cuts a brace-delimited body out of a
 * line, or out of the following lines in Lines, and stores its lines in a static dictionary under
 * the token. completeLambdas later finds each token in an output line, converts the stored lines
 * through Reservations.postTokenizerFixes, and appends them to the output builder. The counter and
 * dictionary are static and shared across calls, so reset must run before a new conversion. Lambda
 * is a construct node that holds DelegateInfo for its code line.
 */
using System.Collections.Generic;
using System.Text;

internal static class ObtaZaTokenizer
{
	#region Fields
	
	private const string OBTAZA_TOKEN = "LambdaPlaceholderToken";
	/// <summary>
	/// Incremented before each use, so the first token is "LambdaPlaceholderToken1".
	/// </summary>
	private static int lambdaNumber = 0;
	
	/// <summary>
	/// Maps each token to the body lines it stands for; Dictionary.Add throws on a duplicate key.
	/// </summary>
	private static readonly Dictionary<string, List<string>> lambdas = new Dictionary<string, List<string>>();
	
	#endregion

	/// <summary>
	/// Clears the counter and the dictionary together, since a restarted counter would reproduce
	/// keys of entries left from an earlier run.
	/// </summary>
	public static void reset()
	{
		lambdaNumber = 0;
		lambdas.Clear();
	}

	// identify the lambdas and replace them with tokens:

	public static void replaceLambdasWithTokens(ref string nextLine, List<string> Lines, int lineIndex, ref int numLinesRemoved, Reservations.ReservationPair reservations, StringBuilder outputLines)
	{
		const string LAMBDA_OPERATOR = "=>";
		int lambdaOperatorIndex = -1;
		// Each pass searches from just past the previous "=>", so several lambdas on one line are
		// handled in turn.
		while ((lambdaOperatorIndex = StringHelperClass.IndexOfExceptCSharpTokenized(nextLine, LAMBDA_OPERATOR, lambdaOperatorIndex + 1, false, true)) > - 1)
		{
			int lambdaTokenStartIndex = lambdaOperatorIndex + LAMBDA_OPERATOR.Length;
	
			// the lambda body can be a block or a single line expression

			bool isSingleLineExpression = (lambdaTokenStartIndex == nextLine.TrimEnd().Length);
			// A body on the same line that begins with '{' after "=>" and any spaces is a block;
			// any other expression body is left in place.
			bool isBlock = !isSingleLineExpression && (lambdaTokenStartIndex < nextLine.Length && StringMethods.GetNextNonWhitespaceChar(nextLine, lambdaTokenStartIndex) == '{');
	
			if (App.CancelConversion)
				return;
	
			if (isBlock)
			{
				int blockStart = nextLine.IndexOf('{', lambdaTokenStartIndex);
				int blockEnd = Testing.bracketMatch(nextLine, blockStart);
				if (blockEnd > - 1)
				{
					++lambdaNumber;
					string token = OBTAZA_TOKEN + lambdaNumber.ToString();
					// For "f(x => { a(); });" the text between the matched braces, trimmed, is
					// "a();"; the replace below covers both braces, leaving "f(x =>
					// LambdaPlaceholderToken1);".
					string blockText = nextLine.Substring(blockStart + 1, blockEnd - blockStart - 1).Trim();
					nextLine = StringHelperClass.stringReplace(nextLine, blockStart, 1 + blockEnd - blockStart, token);
	
					MaskTokenizer.doUnfinishedLineMaskTokenization(ref blockText);
	
					// parse the lambda using the DorbevoCompensationTokenizer and store the result dictionary entry:
					bool semicolonExpr = false;
	
					Tokenizer tokenizer = new Tokenizer();
					CompensationContext context = new CompensationContext();
					blockText = DorbevoCompensationTokenizer.compensateForMissingTokens(new List<string>(StringHelperClass.tempStringArray(blockText)), true, false, "", "", ref semicolonExpr, tokenizer, context);
	
					// The compensated body is re-split and wrapped in braces at the original
					// line's indentation, with one extra indent level per body line.
					List<string> blockLines = new List<string>(StringHelperClass.tempStringArray(blockText));
					List<string> newReplacingLines = new List<string>();

					string indent = StringHelperClass.WhitespaceAtStart(nextLine);
					newReplacingLines.Add(indent + "{");
					foreach (string blockLine in blockLines)
						newReplacingLines.Add(indent + CSharpCodeConversion.INDENTATION_CHARS + blockLine);
					newReplacingLines.Add(indent + "}");

					lambdas.Add(token, newReplacingLines);
				}
			}
			else if (isSingleLineExpression)
			{
				// lambda body starts on a following line:

				List<string> lambdaExprLines = new List<string>();
				string fullLambdaExpression = "";
				bool found = false;
				for (int i = lineIndex + 1; i < Lines.Count; i++)
				{
					string currentLine = Lines[i].TrimEnd();
					string MLCommentText = "";
					// Lines before the first one beginning with '{' are collected unchanged by the
					// outer else branch.
					if (!found && StringHelperClass.StartsWithAt(currentLine, 0, '{', true))
						found = true;
	
					if (found)
					{
						// Blank, comment, '#' directive and "ignore" lines are kept as they are,
						// without comment removal or tokenizing.
						if (currentLine.Length > 0 && !StringHelperClass.StartsWithAt(currentLine, 0, commonVars.COMMENT_TOKEN, true, true, true) && currentLine.TrimStart()[0] != '#' && currentLine != "ignore")
						{
							commonVars.removeCommentFromLine(ref currentLine, out MLCommentText);
	
							if (App.CancelConversion)
								return;
							CompilationUnitTypes.replaceCompilationUnitTypes(ref currentLine, Lines, i, reservations, outputLines);
	
							// Lambdas nested in this body are tokenized first, so the stored body
							// lines hold their tokens rather than their code.
							replaceLambdasWithTokens(ref currentLine, Lines, i, ref numLinesRemoved, reservations, outputLines);
	
							int lineStart = fullLambdaExpression.Length;
							fullLambdaExpression += currentLine;
							int tokenStart = fullLambdaExpression.IndexOf('{');
							// Bracket matching runs over all body lines joined so far, so a body
							// spread over several lines is closed only once the matching '}'
							// arrives.
							int tokenEnd = Testing.bracketMatch(fullLambdaExpression, tokenStart);
							if (tokenEnd > - 1)
							{
								++lambdaNumber;
								string token = OBTAZA_TOKEN + lambdaNumber.ToString();
								// Maps the match back into the current line: with "{" and "a();"
								// joined as "{a();" (length 5) and current line "}", lineStart and
								// tokenEnd are both 5, so replaceIndex is 0 and only the token is
								// appended.
								int replaceIndex = tokenEnd - lineStart;
								if (replaceIndex + 1 < currentLine.Length)
									nextLine = nextLine + " " + token + currentLine.Substring(replaceIndex + 1);
								else
									nextLine += (' ' + token);
	
								// If the statement still is not ended, later lines are pulled onto
								// nextLine until one ends with ';'.
								if (!DelegateConversion.endsWithMethodSeparator(nextLine) && !StringFunctions.endsWithChar(nextLine, ';'))
								{
									// j stays fixed while lines are consumed, because RemoveAt
									// shifts the next line into index j; only skipped comment
									// lines advance it.
									for (int j = i + 1; j < Lines.Count; j--, j++)
									{
										string currentLine2 = Lines[j].TrimEnd();
										string MLCommentTest = "";
										if (currentLine2.Length > 0 && !StringHelperClass.StartsWithAt(currentLine2, 0, commonVars.COMMENT_TOKEN, true, true, true) && currentLine2.TrimStart()[0] != '#' && currentLine2 != "ignore")
										{
											commonVars.removeCommentFromLine(ref currentLine2, out MLCommentTest);
	
											if (App.CancelConversion)
												return;
											CompilationUnitTypes.replaceCompilationUnitTypes(ref currentLine2, Lines, j, reservations, outputLines);
	
											replaceLambdasWithTokens(ref currentLine2, Lines, j, ref numLinesRemoved, reservations, outputLines);
										}
										else if (currentLine2.Length > 0)
										{
											j++;
											continue;
										}
	
										nextLine = nextLine + currentLine2.TrimStart();
										Lines.RemoveAt(j);
	
										if (StringFunctions.endsWithChar(currentLine2, ';'))
										{
											if (MLCommentTest.Length > 0)
												nextLine = nextLine + " " + commonVars.LINE_COMMENT + MLCommentTest;
											break;
										}
									}
								}

								// Removes the consumed body lines from the highest index down, so
								// lower indices stay valid while removing.
								for (int k = i; k >= lineIndex + 1; k--)
									Lines.RemoveAt(k);
	
								if (MLCommentText.Length > 0)
									lambdaExprLines.Add(currentLine.Substring(0, replaceIndex + 1) + " " + commonVars.LINE_COMMENT + MLCommentText);
								else
									lambdaExprLines.Add(currentLine.Substring(0, replaceIndex + 1));

								// The stored lines end at the closing brace; text after it went
								// onto nextLine above.
								lambdas.Add(token, lambdaExprLines);
								break;
							}
							else
							{
								if (MLCommentText.Length > 0)
									lambdaExprLines.Add(currentLine + " " + commonVars.LINE_COMMENT + MLCommentText);
								else
									lambdaExprLines.Add(currentLine);
							}
						}
						else
							lambdaExprLines.Add(currentLine);
					}
					else
						lambdaExprLines.Add(currentLine);
				}
			}
		}
	}

	// completes the javacode line by appending the body of the lambda where the token is found

	public static bool completeLambdas(ref string targetLine, StringBuilder Lines, Reservations.ReservationPair reservations)
	{
		Stack < List < string >> previousLinesStack = null;
		int tokenStart;
		// The loop runs until no token is left in targetLine.
		while ((tokenStart = StringFunctions.IndexOfStringExceptNullptrTokenized(targetLine, OBTAZA_TOKEN, targetLine.Length - 1)) > - 1)
		{
			if (App.CancelConversion)
				return false;
			string token = TokenHelper.SubstringTokenTo(targetLine, tokenStart);
			if (token.Length == 0)
				return false;
	
			// An unknown token stops the expansion and returns false.
			if (!lambdas.ContainsKey(token))
				return false;

			int tokenEnd = tokenStart + token.Length;
			string followingText;
			if (tokenEnd < targetLine.Length)
				followingText = targetLine.Substring(tokenEnd);
			else
				followingText = "";
		
			// targetLine keeps only the text before the token; the text after it is attached to
			// the body's last line below.
			targetLine = targetLine.Substring(0, tokenStart).TrimEnd();
			List<string> lines = lambdas[token];
			bool nestedLambda;
			// Only the call that finds no lambda conversion in progress sets the flag, and only
			// that call clears it afterwards, so nested calls keep it set.
			if (reservations.LambdaBeingConverted)
				nestedLambda = false;
			else
			{
				reservations.LambdaBeingConverted = true;
				nestedLambda = true;
			}
	
			completeLambda(lines, reservations); // crux for nested lambdas
	
			if (followingText.Length > 0)
				lines[lines.Count - 1] += followingText;
	
			if (nestedLambda)
				reservations.LambdaBeingConverted = false;
	
			if (previousLinesStack == null)
				previousLinesStack = new Stack<List<string>>();
	
			previousLinesStack.Push(lines); // pushes the converted nested lambda
			// Each token is expanded once and then dropped from the dictionary.
			lambdas.Remove(token);
		}
	
		if (previousLinesStack != null)
		{
			// using StringBuilder is faster than String when very large lines have to be combined
			if (targetLine.Length > 0)
				Lines.Append("\r\n" + targetLine);
	
			// Popping reverses the push order, so the last body found is appended first, after the
			// remaining targetLine text.
			while(previousLinesStack.Count > 0)
			{
				List < string > previousLines = previousLinesStack.Pop();
				for (int i = 0; i < previousLines.Count; i++)
					Lines.Append("\r\n" + previousLines[i]);
			}
	
			return true;
		}
	
		return false;
	}

	/// <summary>
	/// Joins the lines with CRLF, runs the post-tokenizer fixes on the whole body, and refills the
	/// same list in place, so the caller sees the converted lines.
	/// </summary>
	private static void completeLambda(List<string> lines, Reservations.ReservationPair reservations)
	{
		string lambdaCode = "";
		for (int i = 0; i < lines.Count; i++)
		{
			string lambdaLine = lines[i];
			if (i > 0)
				lambdaCode += "\r\n";
			lambdaCode += lambdaLine;
		}
		RegExUtilities.reset();
		lambdaCode = Reservations.postTokenizerFixes(lambdaCode, reservations.LambdaBeingConverted, reservations, true).TrimEnd();
	
		lines.Clear();
		lines.AddRange(StringHelperClass.tempStringArray(lambdaCode));
	}
}

/// <summary>
/// A construct node for a lambda, holding the delegate info built from its code line.
/// </summary>
internal class Lambda : ConstructInfoClass
{
	public DelegateInfo DelegateInfo {get; private set;}
	public string LambdaCode {get; private set;}

	public Lambda(string codeLineR, string fileNamePathR, string originalCodeLineR, bool typeMapR, bool methodMapR, bool wordMapR, bool generateImports, string usingNamespace, ConstructContainer parent, string indLev) : base(typeMapR, methodMapR, wordMapR, generateImports, usingNamespace, indLev, codeLineR, originalCodeLineR, fileNamePathR, parent)
	{
		setDelegateInfo();
	}

	public new Lambda Parent
	{
		get
		{
			return (Lambda)(object)base.Parent;
		}
	}

	public void setLambdaCode(string codeR)
	{
		LambdaCode = codeR;
	}

	/// <summary>
	/// DelegateInfo stays null when the filter skips the word or compilation unit.
	/// </summary>
	private void setDelegateInfo()
	{
		if (filter.SkipWord || filter.SkipCompilationUnit)
			DelegateInfo = null;
		else
			DelegateInfo = new DelegateInfo(CodeLine, FileNamePath, OriginalCodeLine, GenerateImports);
	}

	/// <summary>
	/// WordMatchType may rewrite local copies of the code line, path and original line; on a match
	/// a new DelegateInfo is built from those copies, leaving this object's properties unchanged,
	/// otherwise the existing DelegateInfo, possibly null, is returned.
	/// </summary>
	public DelegateInfo setLambdaInfo(string codeLineR, string fileNamePathR)
	{
		string codeLine = CodeLine;
		string fileNamePath = FileNamePath;
		string originalCodeLine = OriginalCodeLine;
		if (CSharpNameValuesDictionary.WordMatchType(fileNamePathR, filter, codeLineR, ref codeLine, ref fileNamePath, ref originalCodeLine, false))
			return new DelegateInfo(codeLine, fileNamePath, originalCodeLine, false);
	   return DelegateInfo;
	}
}
