/*
 * Follows brace nesting line by line so a caller can tell when the block it started in has closed.
 * A stack of branch flags makes braces inside #else or #elif branches be ignored, so later
 * branches of a conditional do not change the depth.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class BraceBlockTracker
{
	int conditionalDepth;
	readonly Stack<bool> activeBranches = new Stack<bool>();

	public int BraceDepth { get; private set; }

	public BraceBlockTracker()
	{
	}

	/// <summary>
	/// A start of 1 suits a caller already past the opening brace, so the matching "}" brings the
	/// depth to 0 and flags the end.
	/// </summary>
	public BraceBlockTracker(int n)
	{
		BraceDepth = n;
	}

	/// <summary>
	/// Returns true only for a line that opened or closed a brace. Directive lines are examined
	/// only when no brace was counted.
	/// </summary>
	public bool ProcessLine(string line, out bool isDestinationBlockEnd)
	{
		isDestinationBlockEnd = false;

		if (line.Length == 0)
		{
			return false;
		}

		if (activeBranches.Count == 0 || activeBranches.Peek())
		{
			if (BlockParser.IsClosingBrace(line))
			{
				BraceDepth--;

				if (BraceDepth <= 0)
				{
					isDestinationBlockEnd = true;
				}

				return true;
			}
			else if (line == "{" || TextHelper.StartsWithChar(line, '{') && !TextHelper.StartsWithString(line, Tokens.BraceInitializerStart))
			{
				BraceDepth++;
				return true;
			}
		}

		if (!App.skipConditionalCompilation)
		{
			HandleConditionalCompilation(line);
		}

		return false;
	}

	void HandleConditionalCompilation(string line)
	{
		if (App.skipConditionalCompilation)
		{
			return;
		}

		if (line.Length == 0)
		{
			return;
		}

		if (App.isVBSyntax && TextHelper.StartsWithString(line, "#If") || !App.isVBSyntax && TextHelper.StartsWithString(line, "#if"))
		{
			conditionalDepth++;
			activeBranches.Push(true);
		}
		else if (App.isVBSyntax && TextHelper.StartsWithString(line, "#Else") || !App.isVBSyntax && (TextHelper.StartsWithString(line, "#elif")
			|| TextHelper.StartsWithString(line, "#else")))
		{
			if (activeBranches.Count > 0)
			{
				activeBranches.Pop();
			}
			activeBranches.Push(false);
		}
		else if (App.isVBSyntax && TextHelper.StartsWithString(line, "#End If") || !App.isVBSyntax && TextHelper.StartsWithString(line, "#endif"))
		{
			if (conditionalDepth > 0)
			{
				conditionalDepth--;
			}
			if (activeBranches.Count > 0)
			{
				activeBranches.Pop();
			}
		}
	}
}
