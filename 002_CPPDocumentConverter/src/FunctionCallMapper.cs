/*
 * Rewrites function calls in a line according to the FunctionReplacement entries in
 * WelvaRex.FunctionCallMapper, and reports whether a name and argument count match an entry. Each
 * entry gives a name, an optional Namespace, an argument range and how the call is rebuilt: as a
 * member of StaticMemberClass, or as a member on one of its own arguments.
 */
using System;

public static partial class FunctionCallMapper {
	/// <summary>
	/// Matches only entries with an empty Namespace; argumentCount must lie within MinArgs to
	/// MaxArgs inclusive, so 2 matches an entry taking 1 to 3.
	/// </summary>
	public static bool IsMappedFunction(string functionName, int argumentCount) {
		foreach (FunctionReplacement entry in WelvaRex.FunctionCallMapper) {
			if (entry.FunctionName == functionName && entry.Namespace == "" && argumentCount >= entry.MinArgs && argumentCount <= entry.MaxArgs)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Same as the overload above, except that the entry's Namespace must equal typeName exactly.
	/// </summary>
	public static bool IsMappedFunction(string functionName, string typeName, int argumentCount) {
		foreach (FunctionReplacement entry in WelvaRex.FunctionCallMapper) {
			if (entry.FunctionName == functionName && entry.Namespace == typeName && argumentCount >= entry.MinArgs && argumentCount <= entry.MaxArgs)
				return true;
		}

		return false;
	}

	public static void ReplaceMappedFunctionCalls(ref string line) {
		foreach (FunctionReplacement entry in WelvaRex.FunctionCallMapper) {
			int position = -1;
			while ((position = StringUtils.Find(line, entry.FunctionName + "(", position + 1, false, true)) > -1) {
				if (App.WantsToStop)
					return;

				int precedingIndex;
				// When StringUtils._g2397 returns true here, only entries with a Namespace apply:
				// the expression ending at precedingIndex must equal that Namespace, and the text
				// from its start up to the name is removed, which moves position back.
				if (StringUtils._g2397(line, position, out precedingIndex)) {
					if (entry.Namespace.Length == 0)
						continue;

					string precedingType = LineHelper.GetPrecedingExpression(line, precedingIndex, OperatorPrecedence.None);
					if (precedingType != entry.Namespace)
						continue; // type must be the same

					int typeStart = StringUtils.LastIndexBefore(line, precedingType, position);
					if (typeStart > -1) {
						line = line.Remove(typeStart, position - typeStart);
						position = typeStart;
					}
				}
				else if (entry.Namespace.Length > 0 && !Definitions._g805(entry.Namespace))
					continue;

				int openParen = line.IndexOf('(', position);
				int closeParen = Brackets.FindClosingBracket(line, openParen);
				string argumentText = Brackets.GetBracketContents(line, openParen, closeParen);
				string[] arguments = null;
				// Calls whose argument count falls outside the entry's range are skipped, as is an
				// empty call when MinArgs is above zero.
				if (argumentText.Length == 0) {
					if (entry.MinArgs > 0)
						continue;
				}
				else {
					arguments = StringUtils.SplitAtTopLevel(argumentText, ',', false);
					if (arguments.Length < entry.MinArgs || arguments.Length > entry.MaxArgs)
						continue;
				}

				// Edits go from right to left (arguments, then name, then prefix) so openParen and
				// closeParen stay valid for the earlier steps.
				if (entry.ConvertToInstance) {
					// PositionOfArgBecomingInstance is 1-based. An entry f at position 1 with
					// method m turns f(a, b) into a.m(b); without ConvertToMethod the parentheses
					// and their contents go as well, giving a.m.
					int targetIndex = entry.PositionOfArgBecomingInstance - 1;
					string target = arguments[targetIndex].Trim();

					if (entry.ConvertToMethod) {
						string remaining = "";
						bool needsSeparator = false;

						for (int index = 0; index < arguments.Length; index++) {
							if (index != targetIndex) {
								if (needsSeparator)
									remaining = remaining + ", ";
								else
									needsSeparator = true;

								remaining = remaining + arguments[index].Trim();
							}
						}

						line = StringUtils.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, remaining);
					}
					else
						line = line.Remove(openParen, 1 + closeParen - openParen);

					line = StringUtils.ReplaceAt(line, position, entry.FunctionName.Length, entry.ReplacementMember);

					line = line.Insert(position, target + ".");
				}
				else {
					if (!entry.ConvertToMethod) {
						line = line.Remove(closeParen, 1);
						line = line.Remove(openParen, 1);
					}

					line = StringUtils.ReplaceAt(line, position, entry.FunctionName.Length, entry.ReplacementMember);

					line = line.Insert(position, entry.StaticMemberClass + ".");
				}
			}
		}
	}
}
