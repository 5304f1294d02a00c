/*
 * Tracks preprocessor state while converting source text line by line. PreprocessorIfElseStack
 * turns #if/#elif/#else/#endif lines into one combined condition string for the current branch.
 * DefineConstantsRegistry collects constant declarations per file and across files, rewrites
 * references to them and emits them as a DefineConstants class. MacroRegistry stores object-like
 * and function-like macros with a level and an active flag, and expands them in code lines,
 * handling stringification, char-izing, token pasting and __VA_ARGS__. App.IsVisualBasic chooses
 * between C-style and Visual Basic directive spellings and operators throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class PreprocessorIfElseStack
{
	/// <summary>
	/// Empty when no block is open; otherwise the innermost block's condition, which already
	/// includes every enclosing condition.
	/// </summary>
	public string CurrentCondition => stack.Count == 0 ? "" : stack.Peek().CombinedCondition;

	/// <summary>
	/// MemberwiseClone shares the stack reference, so the stack is replaced with one whose blocks
	/// are copied through ConditionalBlock.DeepCopy; pushing, popping or adding #elif tests on the
	/// copy then leaves the original unchanged.
	/// </summary>
	public PreprocessorIfElseStack DeepCopy
	{
		get
		{
			var copy = (PreprocessorIfElseStack)this.MemberwiseClone();
			copy.stack = CollectionHelper.DeepCopy<ConditionalBlock>(stack,
				(ConditionalBlock block) => block.DeepCopy);
			return copy;
		}
	}

	/// <summary>
	/// Recognises at most one directive per line and updates the stack; any other line is ignored.
	/// An #else or #endif with no open block is ignored as well.
	/// </summary>
	public void ProcessLine(string line)
	{
		if (!App.IsVisualBasic && StringHelper.StartsWith(line, 0, "#if ", true, true, true) || App.IsVisualBasic && StringHelper.StartsWith(line, 0, "#If ", true, true, true))
		{
			// "#if " and "#If " have the same length, so one Substring serves both spellings; for
			// example "  #if defined(A) " yields "defined(A)".
			var condition = line.TrimStart().Substring("#if ".Length).Trim();

			// For example, "#If DEBUG Then" leaves "DEBUG".
			if (App.IsVisualBasic && StringUtility.EndsWith(condition, " Then"))
			{
				condition = condition.Substring(0, condition.Length - " Then".Length);
			}

			// The parent's combined condition becomes the new block's ancestors, so a nested
			// branch requires every enclosing condition as well.
			var ancestors = stack.Count == 0 ? "" : stack.Peek().CombinedCondition;

			stack.Push(new ConditionalBlock(condition, ancestors));
		}
		else if (!App.IsVisualBasic && StringHelper.StartsWith(line, 0, "#elif ", true, true, true))
		{
			var condition = line.TrimStart().Substring("#elif ".Length).Trim();

			// An #elif rewrites the condition of the open block; the block stays on the stack
			// until #endif.
			stack.Peek().PushElseIfCondition(condition);
		}
		else if (App.IsVisualBasic && StringHelper.StartsWith(line, 0, "#ElseIf ", true, true, true))
		{
			var condition = line.TrimStart().Substring("#ElseIf ".Length).Trim();

			if (StringUtility.EndsWith(condition, " Then"))
			{
				condition = condition.Substring(0, condition.Length - " Then".Length);
			}

			stack.Peek().PushElseIfCondition(condition);
		}
		else if (!App.IsVisualBasic && line.Trim() == "#else" || App.IsVisualBasic && line.Trim() == "#Else")
		{
			if (stack.Count > 0)
			{
				stack.Peek().PushElseCondition();
			}
		}
		else if (!App.IsVisualBasic && line.Trim() == "#endif" || App.IsVisualBasic && line.Trim() == "#End If")
		{
			// #endif closes the innermost block, so CurrentCondition falls back to the enclosing
			// block's condition.
			if (stack.Count > 0)
			{
				stack.Pop();
			}
		}
	}

	private Stack<ConditionalBlock> stack = new Stack<ConditionalBlock>();

	/// <summary>
	/// One #if…#endif block: condition holds the #if test, elseIfConditions holds the #elif tests
	/// in order, and CombinedCondition is the condition under which the current branch is compiled.
	/// </summary>
	private sealed class ConditionalBlock
	{
		public string CombinedCondition { get; private set; }

		private readonly string ancestors = "";
		private string condition = "";
		private List<string> elseIfConditions = new List<string>();

		public ConditionalBlock(string condition, string ancestors)
		{
			this.condition = condition;
			this.ancestors = ancestors;

			// For example, ancestors "A" and condition "B" give "A && B", or "A AndAlso B" in
			// Visual Basic.
			if (this.ancestors.Length == 0)
			{
				CombinedCondition = this.condition;
			}
			else if (App.IsVisualBasic)
			{
				CombinedCondition = this.ancestors + " AndAlso " + this.condition;
			}
			else
			{
				CombinedCondition = this.ancestors + " && " + this.condition;
			}
		}

		/// <summary>
		/// The list is copied so that an #elif added to the copy does not also appear in the
		/// original.
		/// </summary>
		public ConditionalBlock DeepCopy
		{
			get
			{
				var copy = (ConditionalBlock)this.MemberwiseClone();
				copy.elseIfConditions = CollectionHelper.DeepCopy<string>(elseIfConditions, null);
				return copy;
			}
		}

		/// <summary>
		/// A branch is taken when its ancestors hold, none of the earlier tests held, and this test
		/// holds. For example, #if A then #elif B gives "! A &amp;&amp; B"; a further #elif C gives
		/// "! A &amp;&amp; ! B &amp;&amp; C".
		/// </summary>
		public void PushElseIfCondition(string elseIfCondition)
		{
			string connectOperator;
			if (App.IsVisualBasic)
			{
				connectOperator = "AndAlso";
			}
			else
			{
				connectOperator = "&&";
			}

			if (ancestors.Length == 0)
			{
				// A space is treated as a sign of a compound expression, which is wrapped in
				// parentheses; "X || Y" becomes "(X || Y)", while "defined(X)" is left bare.
				if (elseIfCondition.IndexOf(' ') > -1)
				{
					CombinedCondition = NegativeCondition + " " + connectOperator + " (" + elseIfCondition + ")";
				}
				else
				{
					CombinedCondition = NegativeCondition + " " + connectOperator + " " + elseIfCondition;
				}
			}
			else
			{
				if (elseIfCondition.IndexOf(' ') > -1)
				{
					CombinedCondition = ancestors + " " + connectOperator + " " + NegativeCondition + " " + connectOperator + " (" + elseIfCondition + ")";
				}
				else
				{
					CombinedCondition = ancestors + " " + connectOperator + " " + NegativeCondition + " " + connectOperator + " " + elseIfCondition;
				}
			}

			// The test is stored only after CombinedCondition is built, so NegativeCondition above
			// negates the earlier tests but not this branch's own test.
			elseIfConditions.Add(elseIfCondition);
		}

		/// <summary>
		/// The else branch is taken when the #if test and every #elif test failed. For example, #if
		/// A, #elif B, #else nested under P gives "P &amp;&amp; ! A &amp;&amp; ! B".
		/// </summary>
		public void PushElseCondition()
		{
			if (ancestors.Length == 0)
			{
				CombinedCondition = NegativeCondition;
			}
			else if (App.IsVisualBasic)
			{
				CombinedCondition = ancestors + " AndAlso " + NegativeCondition;
			}
			else
			{
				CombinedCondition = ancestors + " && " + NegativeCondition;
			}
		}

		/// <summary>
		/// Negates the #if test and each #elif test and joins them with the connector. For example,
		/// condition "X &gt; 1" and one #elif "B" give "! (X &gt; 1) &amp;&amp; ! B", or "Not (X
		/// &gt; 1) AndAlso Not B" in Visual Basic.
		/// </summary>
		private string NegativeCondition
		{
			get
			{
				string connectOperator, negateOperator;
				if (App.IsVisualBasic)
				{
					connectOperator = "AndAlso";
					negateOperator = "Not";
				}
				else
				{
					connectOperator = "&&";
					negateOperator = "!";
				}

				string negations;

				if (condition.IndexOf(' ') > -1)
				{
					negations = negateOperator + " (" + condition + ")";
				}
				else
				{
					negations = negateOperator + " " + condition;
				}

				foreach (var elseIfCondition in elseIfConditions)
				{
					if (elseIfCondition.IndexOf(' ') > -1)
					{
						negations += " " + connectOperator + " " + negateOperator + " (" + elseIfCondition + ")";
					}
					else
					{
						negations += " " + connectOperator + " " + negateOperator + " " + elseIfCondition;
					}
				}

				return negations;
			}
		}
	}
}

/// <summary>
/// Static state shared by every caller: two maps from a constant name to its distinct declarations.
/// fileConstants is emptied by ResetFile and allConstants by Reset.
/// </summary>
public static class DefineConstantsRegistry
{
	public const string ClassName = "DefineConstants";

	internal static void Reset()
	{
		allConstants.Clear();
	}

	internal static void ResetFile()
	{
		fileConstants.Clear();
	}

	/// <summary>
	/// A declaration whose text matches one already stored under the name is skipped. Different
	/// declarations of the same name are kept, each with its condition. When a match is found in
	/// the file map, the method returns before the global map is checked.
	/// </summary>
	internal static void Add(string name, string declaration, string condition = "")
	{
		var constant = new DefineConstant(name, declaration, condition);
		if (fileConstants.ContainsKey(name))
		{
			foreach (var existing in fileConstants[name])
			{
				if (existing.Declaration == constant.Declaration)
				{
					return;
				}
			}
		}
		else
		{
			fileConstants.Add(name, new List<DefineConstant>());
		}

		fileConstants[name].Add(constant);

		if (allConstants.ContainsKey(name))
		{
			foreach (var existing in allConstants[name])
			{
				if (existing.Declaration == constant.Declaration)
				{
					return;
				}
			}
		}
		else
		{
			allConstants.Add(name, new List<DefineConstant>());
		}

		allConstants[name].Add(constant);
	}

	/// <summary>
	/// Lines that start with #define are left alone so the definition keeps the bare name. For
	/// other lines, each file constant that appears is prefixed with "DefineConstants.", using the
	/// name from TryGetValidName when that succeeds; "x = MAX;" becomes "x = DefineConstants.MAX;".
	/// </summary>
	internal static void QualifyReferences(ref string code)
	{
		if (!StringHelper.StartsWith(code, 0, "#define ", true, true, true))
		{
			foreach (var name in fileConstants.Keys)
			{
				if (StringHelper.IndexOf(code, name, 0, false, true) > -1)
				{
					if (IdentifierHelper.TryGetValidName(name, false, out var validName))
					{
						code = StringHelper.Replace(code, name, "DefineConstants." + validName, true, true);
					}
					else
					{
						code = StringHelper.Replace(code, name, "DefineConstants." + name, true, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only names with exactly one declaration in the current file are inlined. Each occurrence is
	/// replaced by the text after the first '=', trimmed and stripped of trailing ';' and spaces.
	/// For example, declaration "const int MAX = 10;" turns "a &lt; MAX" into "a &lt; 10". With no
	/// '=', IndexOf returns -1 and the whole declaration is used.
	/// </summary>
	internal static void InlineSingleDefinitions(ref string code)
	{
		foreach (var name in fileConstants.Keys)
		{
			if (fileConstants[name].Count == 1)
			{
				var pos = -1;
				while ((pos = StringHelper.IndexOf(code, name, pos + 1, false, true)) > -1)
				{
					var declaration = fileConstants[name][0].Declaration;
					var equalsPos = declaration.IndexOf('=');

					var value = declaration.Substring(equalsPos + 1).TrimStart().TrimEnd(';', ' ');
					code = StringUtility.ReplaceChars(code, pos, name.Length, value);
					// Moves pos to the last character of the inserted value, so the search at pos
					// + 1 resumes just after it; a value "10" inserted at 4 gives pos 5 and the
					// next search starts at 6.
					pos += value.Length - 1;
				}
			}
		}
	}

	/// <summary>
	/// Returns an empty string when nothing is registered; otherwise builds the class text with
	/// CRLF line breaks, covering the constants of every file since the last Reset.
	/// </summary>
	public static string OutputClassCode
	{
		get
		{
			if (allConstants.Count > 0)
			{
				var sb = new StringBuilder();

				var hasMultiple = false;
				// hasMultiple becomes true when any name has more than one declaration. It is only
				// checked when conversion notes are enabled, and a flag note is then written
				// before the class.
				if (!App.SuppressConversionNotes)
				{
					foreach (var name in allConstants.Keys)
					{
						foreach (var constant in allConstants[name])
						{
							if (allConstants[name].Count > 1)
							{
								hasMultiple = true;

								break;
							}
						}

						if (hasMultiple)
						{
							break;
						}
					}
				}

				sb.Append("\r" + "\n");
				if (hasMultiple)
				{
					ConversionNotes.AppendFlagNote(sb, Messages.DefineConstantsPreprocessorFlags);
				}

				sb.Append("\r" + "\n" + "internal static class DefineConstants");
				sb.Append("\r" + "\n" + "{");

				// Declarations of each name are written in the order they were added. Conditional
				// ones are wrapped in #if/#endif. When the next declaration's condition is "! " +
				// this one or "! (" + this one + ")", which is the form NegativeCondition
				// produces, the pair is merged into a single #if…#else…#endif. For example,
				// "DEBUG" then "! DEBUG" gives "#if DEBUG", the first declaration, "#else", the
				// second declaration, "#endif".
				foreach (var name in allConstants.Keys)
				{
					for (var i = 0; i < allConstants[name].Count; i++)
					{
						var constant = allConstants[name][i];

						if (constant.Condition.Length > 0)
						{
							if (i == 0 || (constant.Condition != "! " + allConstants[name][i - 1].Condition) && (constant.Condition != "! (" + allConstants[name][i - 1].Condition + ")"))
							{
								sb.Append("\r" + "\n" + "#if " + constant.Condition);
							}
							else
							{
								sb.Append("\r" + "\n" + "#else");
							}

							sb.Append("\r" + "\n" + OutputSettings.ConstantModifiers + constant.Declaration);

							// #endif is skipped only when the next declaration is the negation
							// that will be written under #else.
							if (i == allConstants[name].Count - 1 || (allConstants[name][i + 1].Condition != "! " + constant.Condition) && (allConstants[name][i + 1].Condition != "! (" + constant.Condition + ")"))
							{
								sb.Append("\r" + "\n" + "#endif");
							}
						}
						else
						{
							sb.Append("\r" + "\n" + OutputSettings.ConstantModifiers + constant.Declaration);
						}
					}
				}

				sb.Append("\r" + "\n" + "}");

				return sb.ToString();
			}

			return "";
		}
	}

	/// <summary>
	/// allConstants feeds OutputClassCode; fileConstants drives QualifyReferences and
	/// InlineSingleDefinitions for the current file.
	/// </summary>
	private static readonly Dictionary<string, List<DefineConstant>> allConstants = new Dictionary<string, List<DefineConstant>>();
	private static readonly Dictionary<string, List<DefineConstant>> fileConstants = new Dictionary<string, List<DefineConstant>>();

	private sealed class DefineConstant
	{
		public readonly string Name;
		public readonly string Declaration;
		public readonly string Condition;

		public DefineConstant(string name, string declaration, string condition = "")
		{
			Name = name;
			Declaration = declaration;
			Condition = condition;
		}
	}
}

/// <summary>
/// Each macro name maps to a list of definitions. A definition stays in the list after it is
/// deactivated, so a name can hold several definitions at once. Expansion uses a name only when
/// exactly one of its definitions is active, or when it has a single definition that is active.
/// </summary>
public sealed class MacroRegistry
{
	/// <summary>
	/// Names recorded here are those defined at a level above zero when first added (unless odd is
	/// set), or added again while zero or several definitions were active.
	/// </summary>
	internal bool IsFoundInPreprocessorConditionals(string name)
	{
		return macrosFoundInPreprocessorConditionals.Contains(name);
	}

	/// <summary>
	/// Returns true with the macro when exactly one definition is active; with none active, or two
	/// or more, it returns false and active is null.
	/// </summary>
	private bool TryGetSingleActiveMacroWithParameters(List<MacroWithParameters> list, out MacroWithParameters active)
	{
		active = null;

		foreach (var macro in list)
		{
			if (macro.Active)
			{
				if (active == null)
				{
					active = macro;
				}
				else
				{
					active = null;

					return false;
				}
			}
		}

		return active != null;
	}

	private bool TryGetSingleActiveMacro(List<Macro> list, out Macro active)
	{
		active = null;

		foreach (var macro in list)
		{
			if (macro.Active)
			{
				if (active == null)
				{
					active = macro;
				}
				else
				{
					active = null;

					return false;
				}
			}
		}

		return active != null;
	}

	/// <summary>
	/// Deactivates every plain macro whose stored level equals the given one; the definitions stay
	/// in their lists.
	/// </summary>
	public void DeactivateMacrosAtLevel(int level)
	{
		foreach (var name in macros.Keys)
		{
			foreach (var macro in macros[name])
			{
				if (macro.Level == level)
				{
					macro.Deactivate();
				}
			}
		}
	}

	public void DeactivateMacrosWithParametersAtLevel(int level)
	{
		foreach (var name in macrosWithParameters.Keys)
		{
			foreach (var macro in macrosWithParameters[name])
			{
				if (macro.Level == level)
				{
					macro.Deactivate();
				}
			}
		}
	}

	/// <summary>
	/// When exactly one definition is active, it is deactivated and the new value is appended, so a
	/// plain redefinition replaces it. Otherwise, an active definition at level -1 or at this level
	/// with the same value makes the call a no-op. When remove is set, the whole name is dropped
	/// and nothing is added; when it is not, the name is recorded as found in conditionals.
	/// </summary>
	public void AddMacro(string key, string value, bool remove, int level, bool tempVar, bool odd)
	{
		if (macros.ContainsKey(key))
		{
			if (TryGetSingleActiveMacro(macros[key], out var active))
			{
				active.Deactivate();
			}
			else
			{
				foreach (var macro in macros[key])
				{
					if (macro.Active)
					{
						if (macro.Level == -1 || macro.Level == level)
						{
							if (macro.Value == value)
							{
								return;
							}
						}
					}
				}

				if (remove)
				{
					macros.Remove(key);

					return;
				}

				if (!macrosFoundInPreprocessorConditionals.Contains(key))
				{
					macrosFoundInPreprocessorConditionals.Add(key);
				}
			}
		}
		else
		{
			macros.Add(key, new List<Macro>());

			if (level > 0 && !odd && !macrosFoundInPreprocessorConditionals.Contains(key))
			{
				macrosFoundInPreprocessorConditionals.Add(key);
			}
		}

		// Renames occurrences of the macro's own name inside its value with a fixed suffix; key
		// "X" with value "X + 1" is stored as "XDorbevoTempFlag_ + 1".
		if (tempVar)
		{
			value = StringHelper.Replace(value, key, key + "DorbevoTempFlag_", true, true);
		}

		macros[key].Add(new Macro(value, level));
	}

	/// <summary>
	/// Follows the same rules as AddMacro. A duplicate must also have the same parameters, meaning
	/// both are null or both sequences are equal.
	/// </summary>
	internal void AddMacroWithParameters(string key, string[] parameters, string value, bool vArgs, bool remove, int level, bool odd)
	{
		var macroWithParameters = new MacroWithParameters(parameters, value, vArgs, level);

		if (macrosWithParameters.ContainsKey(key))
		{
			if (TryGetSingleActiveMacroWithParameters(macrosWithParameters[key], out var active))
			{
				active.Deactivate();
			}
			else
			{
				foreach (var macro in macrosWithParameters[key])
				{
					if (macro.Active)
					{
						if (macro.Level == -1 || macro.Level == macroWithParameters.Level)
						{
							if (macro.Value == macroWithParameters.Value && (macro.Parameters == macroWithParameters.Parameters || macro.Parameters != null && macroWithParameters.Parameters != null && macro.Parameters.SequenceEqual(macroWithParameters.Parameters)))
							{
								return;
							}
						}
					}
				}

				if (remove)
				{
					macrosWithParameters.Remove(key);

					return;
				}

				if (!macrosFoundInPreprocessorConditionals.Contains(key))
				{
					macrosFoundInPreprocessorConditionals.Add(key);
				}
			}
		}
		else
		{
			macrosWithParameters.Add(key, new List<MacroWithParameters>());

			if (level > 0 && !odd && !macrosFoundInPreprocessorConditionals.Contains(key))
			{
				macrosFoundInPreprocessorConditionals.Add(key);
			}
		}

		macrosWithParameters[key].Add(macroWithParameters);
	}

	/// <summary>
	/// isDefine is computed once, before any replacement changes the line. Each name replaced is
	/// added to excludeFromChange, so later passes that share the set skip it, and changed reports
	/// whether any replacement happened.
	/// </summary>
	public void ReplaceMacros(ref string code, HashSet<string> excludeFromChange, out bool changed)
	{
		changed = false;

		var isDefine = StringHelper.StartsWith(code, 0, "#define ", true, true, true);

		foreach (var name in macros.Keys)
		{
			if (excludeFromChange == null || !excludeFromChange.Contains(name))
			{
				if (StringHelper.IndexOf(code, name, 0, false, true) > -1)
				{
					var hasReplaced = false;

					// With several definitions, exactly one must be active; otherwise a warning is
					// issued and the name is left in place.
					if (macros[name].Count > 1)
					{
						if (TryGetSingleActiveMacro(macros[name], out var active))
						{
							ReplaceMacro(ref code, name, active.Value, isDefine, out hasReplaced);
						}
						else
						{
							ConversionNotes.Warn(Messages.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, name);
						}
					}
					else if (macros[name].Count > 0 && macros[name][0].Active)
					{
						ReplaceMacro(ref code, name, macros[name][0].Value, isDefine, out hasReplaced);
					}

					if (hasReplaced)
					{
						changed = true;

						excludeFromChange?.Add(name);
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing unless the ExpandFunctionLikeMacros option is on. defPos locates a #define
	/// directive so that ReplaceMacroWithArguments can skip the name being defined.
	/// </summary>
	public void ReplaceMacrosWithParameters(ref string code, HashSet<string> excludeFromChange, out bool changed)
	{
		changed = false;

		int defPos;

		if (StringHelper.StartsWith(code, 0, "#define ", true, true, true))
		{
			defPos = StringUtility.IndexOfDirective(code, "#define ");
		}
		else
		{
			defPos = -1;
		}

		if (Options.Current.ExpandFunctionLikeMacros)
		{
			foreach (var name in macrosWithParameters.Keys)
			{
				if (excludeFromChange == null || !excludeFromChange.Contains(name))
				{
					if (StringHelper.IndexOf(code, name, 0, false, true) > -1)
					{
						var hasReplaced = false;

						if (macrosWithParameters[name].Count > 1)
						{
							if (TryGetSingleActiveMacroWithParameters(macrosWithParameters[name], out var active))
							{
								ReplaceMacroWithArguments(ref code, name, active, defPos, out hasReplaced);
							}
							else
							{
								ConversionNotes.Warn(Messages.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, name);
							}
						}
						else if (macrosWithParameters[name].Count > 0 && macrosWithParameters[name][0].Active)
						{
							ReplaceMacroWithArguments(ref code, name, macrosWithParameters[name][0], defPos, out hasReplaced);
						}

						if (hasReplaced)
						{
							changed = true;

							excludeFromChange?.Add(name);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// In a #define line only the value after the constant name is rewritten, and the line is
	/// rebuilt from its leading whitespace; "#define B A + 1" with A mapped to "2" becomes "#define
	/// B 2 + 1". Other lines get a whole-word replacement unless they start with "typedef "
	/// followed by the replacement.
	/// </summary>
	private void ReplaceMacro(ref string code, string name, string replacement, bool isDefine, out bool changed)
	{
		changed = false;

		if (StringHelper.IndexOf(code, name, 0, false, true) > -1)
		{
			if (isDefine)
			{
				var definePos = StringUtility.IndexOfDirective(code, "#define ");

				var codeAfterDefine = code.Substring(definePos + "#define ".Length).Trim();

				var constName = WordHelper.NextWord(codeAfterDefine, 0);
				var constValue = codeAfterDefine.Substring(constName.Length).Trim();

				if (StringHelper.IndexOf(constValue, name, 0, false, true) > -1)
				{
					constValue = StringHelper.ReplaceWord(constValue, name, replacement, true, false, true);

					code = StringHelper.LeadingWhitespace(code) + "#define " + constName + " " + constValue;
					changed = true;
				}
			}
			else if (!StringHelper.StartsWith(code, 0, "typedef " + replacement, true, true, true))
			{
				code = StringHelper.ReplaceWord(code, name, replacement, true, false, true);
				changed = true;
			}
		}
	}

	private void ReplaceMacroWithArguments(ref string code, string name, MacroWithParameters macro, int defPos, out bool changed)
	{
		changed = false;

		// "F (" is normalised to "F(" so the search below finds calls written with a space.
		if (code.IndexOf('(') > -1)
		{
			code = StringHelper.ReplaceWord(code, name + " (", name + "(", true, false, true);
		}

		var i = -1;
		while ((i = StringHelper.IndexOfName(code, name + "(", i + 1, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}

			// Skips a match near the start of the #define, which is the macro name being defined;
			// with defPos 0, "#define F(x) …" has F at 8, which is below 10.
			if (defPos > -1 && i < defPos + "#define ".Length + 2)
			{
				continue;
			}

			var parensStart = i + name.Length;
			var parensEnd = ParenthesisHelper.FindClosing(code, parensStart);
			if (parensEnd > -1)
			{
				var insideParens = ParenthesisHelper.GetInside(code, parensStart, parensEnd);
				// Empty parentheses on a macro with no parameter list are replaced by the value,
				// from the name through the closing parenthesis; "F()" at 0 with parensEnd 2
				// replaces 3 characters.
				if (insideParens.Length == 0 && macro.Parameters == null)
				{
					var expansion = macro.Value;
					RemoveConcatenationSpaces(ref expansion);
					code = StringUtility.ReplaceChars(code, i, 1 + parensEnd - i, expansion);
					changed = true;
				}
				else
				{
					var args = StringHelper.SplitList(insideParens, ',', false);
					// The argument count must equal the parameter count, or, for a variadic macro,
					// be at least that count.
					if (args.Length == macro.Parameters.Length || macro.VArgs && args.Length >= macro.Parameters.Length)
					{
						var expansion = macro.Value;
						var containsConcatenate = expansion.Contains("##");
						if (containsConcatenate)
						{
							RemoveConcatenationSpaces(ref expansion);
						}

						for (var n = 0; n < args.Length; n++)
						{
							// This argument and every later one are joined with ", " to replace
							// __VA_ARGS__, and no further parameters are processed.
							if (macro.VArgs && macro.Parameters[n] == "...")
							{
								var variableArgs = args[n].Trim();
								for (var k = n + 1; k < args.Length; k++)
								{
									variableArgs += ", " + args[k].Trim();
								}
								expansion = StringHelper.Replace(expansion, "__VA_ARGS__", variableArgs, false, true);

								break;
							}

							// Spaces after # or #@ are removed first, so "# x" is handled as "#x"
							// below.
							expansion = StringHelper.ReplaceWord(expansion, "# " + macro.Parameters[n], "#" + macro.Parameters[n], true, true, true); // stringification operator combined with argument
							expansion = StringHelper.ReplaceWord(expansion, "#@ " + macro.Parameters[n], "#@" + macro.Parameters[n], true, true, true); // char-ize operator combined with argument

							var j = -1;
							while ((j = StringHelper.IndexOf(expansion, macro.Parameters[n], j + 1, true, true)) > -1)
							{
								if (App.CancelRequested)
								{
									return;
								}

								// A single '#' (not "##") before the parameter stringifies the
								// argument, so "#x" with argument "a + b" becomes "\"a + b\"".
								if (j > 0 && expansion[j - 1] == '#')
								{
									if (j < 2 || expansion[j - 2] != '#')
									{
										expansion = StringUtility.ReplaceChars(expansion, j - 1, 1 + macro.Parameters[n].Length, "\"" + args[n].Trim() + "\"");
										continue;
									}
								}

								// "#@x" with argument a becomes "'a'".
								if (j > 1 && expansion[j - 1] == '@' && expansion[j - 2] == '#')
								{
									expansion = StringUtility.ReplaceChars(expansion, j - 2, 2 + macro.Parameters[n].Length, "'" + args[n].Trim() + "'");
								}
								else
								{
									// Next to '#', the argument is substituted without a
									// whole-word check; "a##b" with arguments foo and bar becomes
									// "foo##bar", and the "##" is left in the expansion.
									if (containsConcatenate)
									{
										if (j + macro.Parameters[n].Length < expansion.Length && expansion[j + macro.Parameters[n].Length] == '#' || j > 0 && expansion[j - 1] == '#')
										{
											expansion = StringUtility.ReplaceChars(expansion, j, macro.Parameters[n].Length, args[n].Trim());
											j += args[n].Trim().Length;
											continue;
										}
									}

									// Elsewhere, only whole-word matches are substituted, and j
									// moves past the inserted argument so its text is not searched
									// again.
									if (StringHelper.IsWholeWord(expansion, macro.Parameters[n], j))
									{
										expansion = StringUtility.ReplaceChars(expansion, j, macro.Parameters[n].Length, args[n].Trim());
										j += args[n].Trim().Length;
									}
								}
							}
						}

						// An empty expansion deletes the call, from the macro name through the
						// closing parenthesis.
						if (expansion.Length > 0)
						{
							code = StringUtility.ReplaceChars(code, i, 1 + parensEnd - i, expansion);
						}
						else
						{
							code = code.Remove(i, 1 + parensEnd - i);
						}

						changed = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes whitespace on both sides of each "##"; "a ## b" becomes "a##b". A "##" at the very
	/// end is dropped along with the whitespace before it. The search resumes two characters after
	/// each match.
	/// </summary>
	private void RemoveConcatenationSpaces(ref string code)
	{
		var i = -2;
		while ((i = StringHelper.IndexOf(code, "##", i + 2, true, true)) > -1)
		{
			if (i + "##".Length < code.Length)
			{
				code = code.Substring(0, i).TrimEnd() + "##" + code.Substring(i + "##".Length).TrimStart();
			}
			else
			{
				code = code.Substring(0, i).TrimEnd();
			}
		}
	}

	private readonly Dictionary<string, List<MacroWithParameters>> macrosWithParameters = new Dictionary<string, List<MacroWithParameters>>();
	private readonly Dictionary<string, List<Macro>> macros = new Dictionary<string, List<Macro>>();
	/// <summary>
	/// Shared by both AddMacro methods, so a name is recorded here whether it was added as a plain
	/// macro or one with parameters.
	/// </summary>
	private readonly HashSet<string> macrosFoundInPreprocessorConditionals = new HashSet<string>();

	/// <summary>
	/// Parameters is null for a macro declared without a parameter list, which is the case handled
	/// at the empty-parentheses check. Active starts true, and nothing here sets it back to true
	/// after Deactivate.
	/// </summary>
	private sealed class MacroWithParameters
	{
		public readonly string[] Parameters;
		public readonly string Value;
		public readonly bool VArgs;
		public readonly int Level;
		public bool Active { get; private set; }

		public MacroWithParameters(string[] parameters, string value, bool vArgs, int level)
		{
			Parameters = parameters;
			Value = value;
			VArgs = vArgs;
			Level = level;
			Active = true;
		}

		public void Deactivate()
		{
			Active = false;
		}
	}

	/// <summary>
	/// A plain macro definition: its value, its level and whether it is still active; Deactivate is
	/// the only change made after it is created.
	/// </summary>
	private sealed class Macro
	{
		public readonly string Value;
		public readonly int Level;
		public bool Active { get; private set; }

		public Macro(string value, int level)
		{
			Value = value;
			Level = level;
			Active = true;
		}

		public void Deactivate()
		{
			Active = false;
		}
	}
}
