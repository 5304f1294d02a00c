/// <summary>
/// Holds one configured replacement for a method, field or constructor of some type, and rewrites
/// source text that refers to it. Callers pass code by reference. Each rewrite method finds a call
/// or access, checks its shape and its argument count against ParameterCount, then splices in the
/// new owner, name and arguments. Most paths append the CalneVex postfix to the new name.
/// BuildArguments is shared by every path that rebuilds an argument list, filling the NewArguments
/// template from the original call. The reference and constructor rewrites also mark support code
/// as required for RequiresSupportCode entries, and each scanning loop stops early when
/// App.CancelRequested is set.
/// </summary>
public sealed class ConversionMemberInfo
{
	private readonly MemberMatchOptions matchOptions;
	public readonly string OriginalName;
	public readonly bool IsInstance;
	public readonly bool IsMethod;
	public readonly bool IsConstructor;
	public readonly int ParameterCount;
	public readonly string NewName;
	public readonly bool MangleName;
	public readonly bool RebuildArguments;
	public readonly bool ReplaceWithNew;
	public readonly string NewOwner;
	public readonly int InstanceArgumentIndex;
	public readonly bool RequiresSupportCode;
	public readonly string NewArguments;
	public ConversionMemberInfo(string originalName, bool isInstance, bool isMethod, bool isConstructor, int parameterCount, string newName, bool mangleName, bool rebuildArguments, bool replaceWithNew, string newOwner, int instanceArgumentIndex, bool requiresSupportCode, string newArguments)
	{
		OriginalName = originalName;
		IsInstance = isInstance;
		IsMethod = isMethod;
		IsConstructor = isConstructor;
		ParameterCount = parameterCount;
		NewName = newName;
		MangleName = mangleName;
		RebuildArguments = rebuildArguments;
		ReplaceWithNew = replaceWithNew;
		NewOwner = newOwner;
		InstanceArgumentIndex = instanceArgumentIndex;
		RequiresSupportCode = requiresSupportCode;
		NewArguments = newArguments;

		// Only methods and constructors get match options, built from ParameterCount and
		// IsInstance; fields keep null, and only the method branch of ReplaceStaticReferences
		// passes them on.
		if (IsMethod || IsConstructor)
		{
			matchOptions = new MemberMatchOptions(true, IsConstructor, false, (ParameterCount > 0), ParameterCount, ParameterCount, false, !IsInstance, false);
		}
		else
		{
			matchOptions = null;
		}
	}

	/// <summary>
	/// Builds a new instance from the same values, so the copy also constructs its own match
	/// options.
	/// </summary>
	public ConversionMemberInfo Clone
	{
		get
		{
			return new ConversionMemberInfo(OriginalName, IsInstance, IsMethod, IsConstructor, ParameterCount, NewName, MangleName, RebuildArguments, ReplaceWithNew, NewOwner, InstanceArgumentIndex, RequiresSupportCode, NewArguments);
		}
	}

	/// <summary>
	/// Instance entries are tested first, so "Constructor" is reported only for entries that are
	/// not instance members.
	/// </summary>
	public string KindDescription
	{
		get
		{
			if (IsInstance)
			{
				if (IsMethod)
				{
					return "Instance Method";
				}
				else
				{
					return "Instance Field";
				}
			}
			else if (IsConstructor)
			{
				return "Constructor";
			}
			else if (IsMethod)
			{
				return "Static Method";
			}
			else
			{
				return "Static Field";
			}
		}
	}
	/// <summary>
	/// Renames only plain methods, not constructors or ReplaceWithNew entries, and only when both
	/// name and parameter count match. Every whole-word occurrence of the name in code is replaced,
	/// not just one call, and name is updated so the caller continues with the new one.
	/// </summary>
	public bool TryRenameMethod(ref string code, int parameterCount, ref string name)
	{
		if (!IsConstructor && !ReplaceWithNew && OriginalName == name && ParameterCount == parameterCount)
		{
			code = StringSearch.ReplaceWholeWord(code, name, NewName, false, true);
			name = NewName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// For constructors the name is not compared, only that this entry is a constructor with the
	/// same parameter count; other members must agree on name, instance or static, method or field,
	/// and count.
	/// </summary>
	public bool Matches(string name, bool isConstructor, bool isInstance, bool isMethod, int parameterCount)
	{
		if (isConstructor)
		{
			if (IsConstructor && ParameterCount == parameterCount)
			{
				return true;
			}
		}
		else
		{
			if (OriginalName == name && IsInstance == isInstance && IsMethod == isMethod && ParameterCount == parameterCount)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Scans for Keywords.New, a space, typeName and '('. Each match is replaced through its
	/// closing parenthesis with NewOwner.NewName and arguments built from the NewArguments
	/// template. Calls with a different argument count are left unchanged, and the search resumes
	/// one character past each hit.
	/// </summary>
	public void ReplaceConstructorCalls(ref string code, string typeName)
	{
		int position = -1;
		while ((position = StringSearch.IndexOfCode(code, Keywords.New + " " + typeName + "(", position + 1, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}

			int openParen = code.IndexOf('(', position);
			int closeParen = Brackets.FindClosingParenthesis(code, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetArgumentText(code, openParen, closeParen);
				// An empty argument list matches only a zero-parameter entry; otherwise the number
				// of comma-split parts must equal ParameterCount.
				if (arguments.Length == 0 && ParameterCount == 0 || arguments.Length > 0 && StringSearch.SplitTopLevel(arguments, ',', false).Length == ParameterCount)
				{
					string newArguments = BuildArguments(code, openParen, "");
					string replacement = NewOwner + "." + NewName + newArguments;
					code = StringExtensions.ReplaceRange(code, position, 1 + closeParen - position, replacement);

					if (RequiresSupportCode)
					{
						SupportCode.MarkRequired();
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks every whole-word occurrence of OriginalName. Each one must first be located as a call
	/// (methods) or a field access, then confirmed as a global reference belonging to ownerName,
	/// before ReplaceStaticReference rewrites its span.
	/// </summary>
	internal void ReplaceStaticReferences(ref string code, string ownerName, System.Collections.Generic.List<string> names, int index, CodeOrigin origin)
	{
		bool wholeWord = true;
		int position;
		string qualifier;
		int start;
		int end;
		string unusedText, reference;
		int originalStart;
		if (IsMethod)
		{
			position = -1;
			while ((position = StringSearch.IndexOfIdentifier(code, OriginalName, position + 1, false, wholeWord)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}

				if (ReferenceLocator.TryLocateMethodCall(code, OriginalName, position, matchOptions, out qualifier, out start, out end, out unusedText))
				{
					if (ReferenceLocator.IsMatchingMethodReference(code, OriginalName, position, Scope.Global, true, ownerName, 0, null, qualifier, ConversionSettings.Current.Options, matchOptions, false, origin, null, false, false, false, false))
					{
						reference = code.Substring(start, end - start);
						originalStart = start;
						ReplaceStaticReference(ref code, reference, ref start, ref end);
						// Moves the scan position by however far the reference start shifted
						// during the rewrite.
						position += start - originalStart;
					}
				}
			}
		}
		else
		{
			int fieldPosition = -1;
			while ((fieldPosition = StringSearch.IndexOfIdentifier(code, OriginalName, fieldPosition + 1, false, wholeWord)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}

				string fieldQualifier;
				int fieldStart, fieldEnd;
				if (ReferenceLocator.TryLocateFieldReference(code, OriginalName, fieldPosition, out fieldQualifier, out fieldStart, out fieldEnd))
				{
					if (ReferenceLocator.IsMatchingFieldReference(code, OriginalName, fieldPosition, Scope.Global, true, ownerName, 0, null, fieldQualifier, ConversionSettings.Current.Options, false, origin, false))
					{
						string fieldReference = code.Substring(fieldStart, fieldEnd - fieldStart);
						int fieldOriginalStart = fieldStart;
						ReplaceStaticReference(ref code, fieldReference, ref fieldStart, ref fieldEnd);
						fieldPosition += fieldStart - fieldOriginalStart;
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the static reference spanning start to end. Instance entries are ignored, and so
	/// are method references whose text does not end in ')'.
	/// </summary>
	public void ReplaceStaticReference(ref string code, string reference, ref int start, ref int end)
	{
		if (IsInstance)
		{
			return;
		}

		if (IsMethod)
		{
			if (!StringExtensions.EndsWithChar(reference, ')'))
			{
				// Not replacing when virtual functions, macros, etc comes into play.
				return;
			}
		}

		if (RequiresSupportCode)
		{
			SupportCode.MarkRequired();
		}

		// Separators follow the target language: '->' and '::' when converting to C++, '.' for
		// both otherwise.
		string memberAccess, scopeAccess;
		if (App.ConvertingToCpp)
		{
			memberAccess = "->";
			scopeAccess = "::";
		}
		else
		{
			memberAccess = ".";
			scopeAccess = ".";
		}

		// Mangling turns a static call into a member access on one of the call's own arguments;
		// static fields in this mode are not rewritten.
		if (MangleName)
		{
			//~~ Mangle name.
			if (IsMethod)
			{
				//METHOD.

				if (InstanceArgumentIndex < 1)
				{
					// InstanceArgumentIndex is 1-based, so a value below 1 names no argument to
					// use as the receiver and the reference is left as it is.
					return;
				}

				// Get the configured argument as an expression to replace it with.
				int openParen = Brackets.FindOpeningParenthesis(code, end - 1);
				if (openParen == -1)
				{
					return;
				}
				string arguments = Brackets.GetArgumentText(code, openParen);
				if (arguments.Length > 0)
				{
					string[] argumentList = StringSearch.SplitTopLevel(arguments, ',', false);
					if (argumentList.Length < InstanceArgumentIndex)
					{
						return;
					}
					// For example, with InstanceArgumentIndex 2, "f(x, obj)" takes "obj" as the
					// receiver and produces "obj.NewNameCalneVex".
					string instance = argumentList[InstanceArgumentIndex - 1].Trim();

					string replacement;
					if (RebuildArguments)
					{
						string newArguments = BuildArguments(code, openParen, "");

						// Used when the Mangled method took arguments so we need to recreate the args when changing the function name.
						replacement = instance + memberAccess + NewName + "CalneVex" + newArguments;
					}
					else
					{
						replacement = instance + memberAccess + NewName + "CalneVex";
					}
					code = StringExtensions.ReplaceRange(code, start, end - start, replacement);
					end = start + reference.Length;
				}
			}
		}
		else
		{
			//~~ Replace with new element.
			string replacement;
			// In this branch a method becomes NewOwner, separator, NewName and postfix.
			// RebuildArguments appends arguments built from the template, while ReplaceWithNew
			// emits Keywords.New NewOwner(args) instead. Otherwise the original argument list is
			// dropped together with the rest of the span.
			if (IsMethod)
			{
				//METHOD.

				if (RebuildArguments)
				{
					// Used when the Mangled method took arguments so we need to recreate the args when changing the function name.
					int openParen = Brackets.FindOpeningParenthesis(code, end - 1);
					if (openParen == -1)
					{
						return;
					}
					string newArguments = BuildArguments(code, openParen, "");

					replacement = NewOwner + scopeAccess + NewName + "CalneVex" + newArguments;
				}
				else if (ReplaceWithNew)
				{
					int openParen = Brackets.FindOpeningParenthesis(code, end - 1);
					if (openParen == -1)
					{
						return;
					}
					string newArguments = BuildArguments(code, openParen, "");

					replacement = Keywords.New + " " + NewOwner + newArguments;
				}
				else
				{
					replacement = NewOwner + scopeAccess + NewName + "CalneVex";
				}
			}
			else
			{
				//FIELD.

				// Used when the Mangled field was a function so we need to create the args when changing the field to a function.
				if (RebuildArguments)
				{
					// The field form appends NewArguments verbatim; template placeholders are not
					// expanded here, unlike in BuildArguments.
					string newArguments = "(" + NewArguments + ")";
					replacement = NewOwner + scopeAccess + NewName + "CalneVex" + newArguments;
				}
				else
				{
					replacement = NewOwner + scopeAccess + NewName + "CalneVex";
				}
			}

			// Replace.
			code = StringExtensions.ReplaceRange(code, start, end - start, replacement);
			// end moves to the end of the inserted text so the caller's scan continues after it.
			end = start + replacement.Length;
		}
	}

	/// <summary>
	/// Entry point for one instance reference: start is where the receiver text begins and
	/// dotPosition is the '.' before the member name.
	/// </summary>
	public bool TryReplaceInstanceReference(ref string code, string instance, ref int start, ref int dotPosition)
	{
		int unusedIndex = 0;
		return ReplaceInstanceReference(ref code, instance, ref start, ref dotPosition, null, ref unusedIndex, null, false, false);
	}

	private bool ReplaceInstanceReference(ref string code, string instance, ref int start, ref int dotPosition, System.Collections.Generic.List<string> lines, ref int lineIndex, System.Text.StringBuilder builder, bool isStatement, bool isAssignment)
	{
		if (!IsInstance)
		{
			return false;
		}

		// A dot at or past the end of the code leaves no member name to match.
		if (dotPosition >= code.Length)
		{
			return false;
		}

		string scopeAccess;
		if (App.ConvertingToCpp)
		{
			scopeAccess = "::";
		}
		else
		{
			scopeAccess = ".";
		}

		int openParen = -1;
		if (IsMethod)
		{
			string arguments;
			// Generic call form: the closing '>' must be followed, after any whitespace, by '(',
			// or the text is not treated as a call.
			if (StringSearch.MatchesAt(code, dotPosition, "." + OriginalName + "<", false, true, true))
			{
				int angleOpen = code.IndexOf('<', dotPosition);
				int angleClose = Brackets.FindClosingAngleBracket(code, angleOpen);
				if (angleClose == -1)
				{
					return false;
				}
				if (angleClose + 1 >= code.Length || StringSearch.NextNonWhitespaceChar(code, angleClose + 1) != '(')
				{
					return false;
				}
				openParen = code.IndexOf('(', angleClose + 1);
			}
			else if (!StringSearch.MatchesAt(code, dotPosition, "." + OriginalName + "(", false, true, true))
			{
				return false;
			}

			// For the plain ".Name(" form the '(' comes right after the name; the generic form
			// has already set it after the closing '>'.
			if (openParen == -1)
			{
				openParen = dotPosition + 1 + OriginalName.Length;
			}
			arguments = Brackets.GetArgumentText(code, openParen);
			// No argument text matches only a zero-parameter entry; otherwise the split count must
			// equal ParameterCount exactly.
			if (arguments.Length == 0)
			{
				if (ParameterCount > 0)
				{
					return false;
				}
			}
			else if (StringSearch.SplitTopLevel(arguments, ',', false).Length != ParameterCount)
			{
				return false;
			}
		}
		else
		{
			// A field must match '.Name' but not '.Name(' or '.Name<', because those forms are
			// calls.
			if (!StringSearch.MatchesAt(code, dotPosition, "." + OriginalName, false, false, true) || StringSearch.MatchesAt(code, dotPosition, "." + OriginalName + "(", false, true, true) || StringSearch.MatchesAt(code, dotPosition, "." + OriginalName + "<", false, true, true))
			{
				return false;
			}
		}

		if (RequiresSupportCode)
		{
			SupportCode.MarkRequired();
		}


		// Edits go from right to left: the argument list after the name is changed first and the
		// name itself last. Text before openParen therefore keeps its positions, and dotPosition
		// stays valid.
		if (MangleName)
		{
			//Mangle name.
			string mangledName = NewName + "CalneVex";
			if (IsMethod)
			{
				//METHOD.
				if (RebuildArguments)
				{
					// Used when the Mangled method took arguments so we need to recreate the args when changing the function name.
					ReplaceArguments(ref code, openParen, instance);
				}
				else
				{
					RemoveArguments(ref code, openParen);
				}
			}
			else
			{
				//FIELD.
				// Used when the Mangled field was a function so we need to create the args when changing the field to a function.
				if (RebuildArguments)
				{
					// insertAt is just past the name, so inserting the argument list there leaves
					// the name where the ReplaceRange below expects it.
					int insertAt = dotPosition + ".".Length + OriginalName.Length;
					if (insertAt == code.Length)
					{
						code = code + "(" + NewArguments + ")";
					}
					else
					{
						code = code.Insert(insertAt, "(" + NewArguments + ")");
					}
				}
			}
			// Only the member name is swapped, so the receiver and '.' stay; "x.len" becomes
			// "x.NewNameCalneVex".
			code = StringExtensions.ReplaceRange(code, dotPosition + 1, OriginalName.Length, mangledName);
		}
		else
		{
			//Replace.

			if (IsMethod)
			{
				//METHOD.

				if (RebuildArguments)
				{
					// Used when the Mangled method took arguments so we need to recreate the args when changing the function name.
					ReplaceArguments(ref code, openParen, instance);
				}
				else
				{
					RemoveArguments(ref code, openParen);
				}

				// Example: with NewOwner "Str", NewName "Len", NewArguments "instance",
				// RebuildArguments set and instance "s", the call "s.size()" first becomes
				// "s.size(s)". The span from start up to '(' is then replaced, giving
				// "Str.LenCalneVex(s)" when not converting to C++.
				string replacement = NewOwner + scopeAccess + NewName + "CalneVex";
				code = StringExtensions.ReplaceRange(code, start, openParen - start, replacement);
			}
			else
			{
				//FIELD.
				string replacement = NewOwner + scopeAccess + NewName + "CalneVex";

				// Used when the Mangled field was a function so we need to create the args when changing the field to a function.
				int insertAt = dotPosition + ".".Length + OriginalName.Length;
				if (RebuildArguments)
				{
					if (insertAt == code.Length)
					{
						code = code + "(" + NewArguments + ")";
					}
					else
					{
						code = code.Insert(insertAt, "(" + NewArguments + ")");
					}
				}

				// The replaced span runs from start to just past the name, so any argument list
				// inserted above stays after the new name.
				code = StringExtensions.ReplaceRange(code, start, insertAt - start, replacement);
			}

			// dotPosition is left on the separator that follows NewOwner in the rewritten text;
			// the mangle branch leaves it unchanged.
			dotPosition = start + NewOwner.Length;
		}

		return true;
	}

	/// <summary>
	/// Deletes from '(' through its matching ')'; if no match is found the code is left unchanged.
	/// </summary>
	private void RemoveArguments(ref string code, int openParen)
	{
		// Remove function arguments.
		int closeParen = Brackets.FindClosingParenthesis(code, openParen);
		if (closeParen > -1)
		{
			code = code.Remove(openParen, 1 + closeParen - openParen);
		}
	}

	/// <summary>
	/// Replaces the whole parenthesised list with one rebuilt from the template, with the instance
	/// text substituted for the instance keyword.
	/// </summary>
	private void ReplaceArguments(ref string code, int openParen, string instance)
	{
		int closeParen = Brackets.FindClosingParenthesis(code, openParen);
		if (closeParen > -1)
		{
			string newArguments = BuildArguments(code, openParen, instance);
			code = StringExtensions.ReplaceRange(code, openParen, 1 + closeParen - openParen, newArguments);
		}
	}

	/// <summary>
	/// Builds a parenthesised argument list from NewArguments. An entry of 'A' or 'a' plus a number
	/// takes that 1-based argument of the original call, 'instance' takes the instance text, and
	/// anything else is copied as written. For example, template "A2, instance, 0" with call "f(x,
	/// y)" and instance "obj" gives "(y, obj, 0)". Without an opening parenthesis the template is
	/// returned bare, and an empty template gives "()".
	/// </summary>
	private string BuildArguments(string code, int openParen, string instance)
	{
		if (openParen == -1)
		{
			return NewArguments;
		}

		string result = "(";

		//Fill args with the expressions from the original.
		if (NewArguments.Length > 0)
		{
			string originalArguments = Brackets.GetArgumentText(code, openParen);
			string[] originalArgumentList;
			if (originalArguments.Length > 0)
			{
				originalArgumentList = StringSearch.SplitTopLevel(originalArguments, ',', false);
			}
			else
			{
				originalArgumentList = null;
			}
			string[] templateArguments = StringSearch.SplitTopLevel(NewArguments, ',', false);
			for (int index = 0; index < templateArguments.Length; index++)
			{
				if (index > 0)
				{
					result += ", ";
				}
				templateArguments[index] = templateArguments[index].Trim();
				if (StringExtensions.StartsWithChar(templateArguments[index].ToUpper(), 'A') && NumberParser.IsInteger(templateArguments[index].Substring(1)))
				{
					int argumentIndex = NumberParser.ToInt(templateArguments[index].Substring(1)) - 1;
					// An index past the original arguments adds nothing at that position, leaving
					// only the preceding separator.
					if (argumentIndex < originalArgumentList.Length)
					{
						result += originalArgumentList[argumentIndex].Trim();
					}
				}
				else if (templateArguments[index] == "instance")
				{
					result += instance;
				}
				else
				{
					result += templateArguments[index];
				}
			}
		}
		return result = result + ")";
	}
}
