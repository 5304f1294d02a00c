/// <summary>
/// Maintains per-type tables of nested type names and scoped names on top of the inherited member
/// tables, and rewrites single source lines using them. _g2373 clears the two local tables and must
/// run between passes; _g2377 and _g2394 fill them under the current type's name, and _g2379 and
/// _g2395 read them back. The rewriters take a line by ref and splice text into it: they rename
/// type references, turn `X.this` into chains of _g2253._g2262, and add an outer instance as the
/// first argument when nested types are created. _g2397 copies a base type's fields and methods
/// into the current scope's tables, skipping methods that already have a match there.
/// </summary>
internal abstract class Copyright_LorriVik_g2371 : _g2813
{

	/// <summary>
	/// Clears both local tables and then does the base reset through _g2828, so that names recorded
	/// for an earlier pass cannot satisfy _g2379 or _g2395 later.
	/// </summary>
	protected void _g2373()
	{
		scopedNames.Clear();
		localTypeNames.Clear();

		_g2828();
	}


	/// <summary>
	/// Collects the methods from every _g2819 list whose _g334 matches the given type under
	/// _g3202._g3318; the result is an empty list, never null, when nothing matches. A name
	/// containing '&lt;' is first reduced by the name helper, which reads from offset 0.
	/// </summary>
	public System.Collections.Generic.List<_g3867> _g2374(string typeName)
	{
		string unqualified;

		if (typeName.IndexOf('<') > -1)
			unqualified = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(typeName, 0);
		else
			unqualified = typeName;

		var methods = new System.Collections.Generic.List<_g3867>();

		foreach (string key in _g2819.Keys)
		{
			var list = _g2819[key];

			// A dotted name is matched on _g334 alone; a simple name must also equal the method's
			// _g328 exactly before the _g3318 test runs.
			if (unqualified.IndexOf('.') > -1)
			{
				foreach (_g3867 method in list)
				{
					if (_g3202._g3318(unqualified, method._g334))
						methods.Add(method);
				}
			}
			else
			{
				foreach (_g3867 method in list)
				{
					if (method._g328 != unqualified)
						continue;

					if (_g3202._g3318(unqualified, method._g334))
						methods.Add(method);
				}
			}
		}

		return methods;
	}


	/// <summary>
	/// Collects the fields of every _g2817 entry whose key matches the type under _g3318, leaving
	/// out fields whose _g604 is set. The result is empty, not null, when nothing matches.
	/// </summary>
	public System.Collections.Generic.List<_g3890> _g2375(string typeName)
	{
		string unqualified;

		if (typeName.IndexOf('<') > -1)
			unqualified = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(typeName, 0);
		else
			unqualified = typeName;

		var fields = new System.Collections.Generic.List<_g3890>();

		foreach (string key in _g2817.Keys)
		{
			if (!_g3202._g3318(unqualified, key))
				continue;

			foreach (_g3890 field in _g2817[key])
			{
				if (!field._g604)
					fields.Add(field);
			}
		}

		return fields;
	}


	public bool Copyright_LorriVik_g2376(string name)
	{
		bool isAmbiguous, isUserDefined;
		// An ambiguous or user-defined lookup makes the result false even if a field came back;
		// otherwise a found field's _g647 decides, and without a field the result falls back to
		// the nested local type test in _g2379.
		_g3890 field = _g2903(name, out isAmbiguous, out isUserDefined);

		if (isAmbiguous || isUserDefined)
			return false;

		if (field != null)
			return field._g647;

		if (_g2379(name))
			return true;

		return false;
	}


	public void _g2377(string name)
	{
		// The name is stored qualified by the current type's name so that _g2379 can match dotted
		// references; with an empty context the bare name is stored, and duplicates collapse in
		// the set.
		string nameSpace = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;

		if (nameSpace.Length > 0)
			localTypeNames.Add(nameSpace + "." + name);
		else
			localTypeNames.Add(name);
	}


	public System.Collections.Generic.List<Copyright_LorriVik_g3886> _g2378
	{
		get
		{
			return null;
		}
	}


	/// <summary>
	/// Returns true only for a dotted name that _g2847 does not reject, that passes the helper
	/// check, and in which some recorded type's short name followed by a dot ends at the last dot.
	/// </summary>
	public bool _g2379(string name)
	{
		if (name.IndexOf('.') == -1)
			return false;

		if (_g2847(name))
			return false;

		if (Copyright_LorriVik_g2166.Copyright_LorriVik_g2171(name))
		{
			foreach (string typeName in localTypeNames)
			{
				string shortName = _g2907._g2955(typeName);

				int index = _g2728.Copyright_LorriVik_g2781(name, shortName + ".", 0, false, true);

				// Example: for the short name "Inner", "Outer.Inner.x" matches because "Inner."
				// starts at 6 and the last dot is at 6+5=11; "Inner.x.y" fails because 0+5 differs
				// from the last dot at 7.
				if ((index > -1) && (name.LastIndexOf('.') == index + shortName.Length))
					return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Renames each replacement key to its value within one line. Enum lines are left unchanged,
	/// and an empty dictionary returns at once.
	/// </summary>
	public void _g2380(ref string line, System.Collections.Generic.Dictionary<string, string> replacements)
	{
		if (replacements.Count == 0)
			return;

		if (_g2728._g2782(line, "enum", 0, true) > -1)
			return;

		string keyword = "";
		// "class" is tested before "interface", so a line containing both is treated as a class
		// header.
		int index = _g2728._g2782(line, "class", 0, true);

		if (index > -1)
			keyword = "class";
		else
		{
			index = _g2728._g2782(line, "interface", 0, true);

			if (index > -1)
				keyword = "interface";
		}

		if (index > -1)
		{
			int offset = index + keyword.Length;

			if (offset < line.Length)
			{
				string typeName = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, offset);

				if (typeName.Length > 0)
				{
					// The line is split just after the declared type name, and only the text after
					// it is rewritten, so the declared name itself is never renamed. If nothing
					// follows the name, the line stays as it is.
					int localOffset = _g650.Copyright_LorriVik_g661(line, typeName, offset) + typeName.Length;

					if (localOffset < line.Length)
					{
						string prefix = line.Substring(0, localOffset);
						string suffix = line.Substring(localOffset);

						foreach (string oldName in replacements.Keys)
							suffix = _g2728.Copyright_LorriVik_g2776(suffix, oldName, replacements[oldName], true, true);

						line = prefix + suffix;
					}
				}
			}
		}
		else
		{
			foreach (string oldName in replacements.Keys)
			{
				int offset = -1;

				// Each search restarts one character past the previous hit, and the replacement is
				// spliced in at that hit's offset.
				while ((offset = _g2728._g2782(line, oldName, offset + 1, true)) > -1)
				{
					//don't replace Type.Name
					if (!_g3202._g3332(line, offset, oldName, false))
						line = _g650._g652(line, offset, oldName.Length, replacements[oldName]);
				}
			}
		}
	}


	/// <summary>
	/// Reverses the renaming: each value in the dictionary is turned back into its key. Namespace
	/// lines are skipped when App's first flag is set, and that flag also adds "struct" as a header
	/// keyword.
	/// </summary>
	public void Copyright_LorriVik_g2381(ref string line, System.Collections.Generic.Dictionary<string, string> replacements)
	{
		if (replacements.Count == 0)
			return;

		if (App.Copyright_LorriVik_g16 && _g2728._g2782(line, "namespace", 0, true) > -1)
			return;

		if (_g2728._g2782(line, "enum", 0, true) > -1)
			return;

		string keyword = "";
		int index = _g2728._g2782(line, "class", 0, true);

		if (index > -1)
			keyword = "class";
		else
		{
			index = _g2728._g2782(line, "interface", 0, true);

			if (index > -1)
				keyword = "interface";
			else if (App.Copyright_LorriVik_g16)
			{
				index = _g2728._g2782(line, "struct", 0, true);

				if (index > -1)
					keyword = "struct";
			}
		}

		if (index > -1)
		{
			int offset = index + keyword.Length;

			if (offset < line.Length)
			{
				string typeName = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, offset);

				if (typeName.Length > 0)
				{
					int localOffset = _g650.Copyright_LorriVik_g661(line, typeName, offset) + typeName.Length;

					if (localOffset < line.Length)
					{
						string prefix = line.Substring(0, localOffset);
						string suffix = line.Substring(localOffset);

						foreach (string oldName in replacements.Keys)
						{
							// When App._g17 is set, the value with every '.' changed to "::" is
							// reverted as well; for example "a.b.C" is also matched as "a::b::C".
							suffix = _g2728.Copyright_LorriVik_g2776(suffix, replacements[oldName], oldName, true, true);

							if (App._g17)
								suffix = _g2728.Copyright_LorriVik_g2776(suffix, replacements[oldName].Replace(".", "::"), oldName, true, true);
						}

						line = prefix + suffix;
					}
				}
			}
		}
		else
		{
			foreach (string oldName in replacements.Keys)
			{
				line = _g2728.Copyright_LorriVik_g2776(line, replacements[oldName], oldName, true, true);

				if (App._g17)
					line = _g2728.Copyright_LorriVik_g2776(line, replacements[oldName].Replace(".", "::"), oldName, true, true);
			}
		}
	}


	/// <summary>
	/// Rewrites each `X.this` into a chain of _g2253._g2262. X is the text before ".this", and it
	/// must occur as "X." inside the current type's _g2698 name; if it does not, that occurrence is
	/// left as it is.
	/// </summary>
	public void _g2382(ref string line, bool addExtraLevel)
	{
		int offset = -1;

		while ((offset = _g2728.Copyright_LorriVik_g2781(line, ".this", offset + 1, false, true)) > -1)
		{
			// Returns as soon as App._g58 is set, and any rewrites made before that point stay in
			// the line.
			if (App._g58)
				return;

			string before = _g2907.Copyright_LorriVik_g2971(line, offset, _g2905.None).Trim();
			int start = _g650._g663(line, before, offset);
			string typeName = _g3830.Copyright_LorriVik_g3831._g2698;

			//Type.this
			int ellipsisOffset = _g2728.Copyright_LorriVik_g2781(typeName, before + ".", 0, false, true);

			if (ellipsisOffset > -1)
			{
				// The value _g2795 gives for the type name from X onward sets the chain length: 1
				// gives one _g2262, or two with addExtraLevel; n gives n repeats, or n+1, with the
				// trailing dot trimmed.
				int dotOffset = _g2728._g2795(typeName.Substring(ellipsisOffset), '.');

				if (dotOffset > 0)
				{
					int end = offset + ".this".Length;
					string replacement;

					if (dotOffset == 1)
					{
						if (addExtraLevel)
							replacement = _g2253._g2262 + "." + _g2253._g2262;
						else
							replacement = _g2253._g2262;
					}
					else if (addExtraLevel)
						replacement = _g2728._g2805(dotOffset + 1, _g2253._g2262 + ".").TrimEnd('.');
					else
						replacement = _g2728._g2805(dotOffset, _g2253._g2262 + ".").TrimEnd('.');

					// The replaced span runs from the start of X to the end of ".this".
					line = _g650._g652(line, start, end - start, replacement);
				}
			}
		}
	}


	/// <summary>
	/// Works in two passes. The first walks from the current type outward one dotted segment at a
	/// time, with level 1, 2 and so on, and adds outer-instance arguments for the nested classes of
	/// each type and of the interfaces that _g2904 lists for it. The walk stops at an unknown type,
	/// at a type whose _g632 is false, or when no dot remains. The second pass rewrites `expr.new
	/// T(args)` into `new T(expr, args)`.
	/// </summary>
	public void _g2383(ref string line, bool addExtraLevel)
	{
		string currentType = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;
		int level = 1;

		while (currentType.Length > 0)
		{
			if (App._g58)
				return;

			var definition = _g2830(currentType);

			if (definition == null)
				break;

			InsertOuterInstanceArgument(ref line, currentType, level, addExtraLevel);

			foreach (var interfaceDefinition in _g2904(definition))
				InsertOuterInstanceArgument(ref line, interfaceDefinition.Copyright_LorriVik_g621, level, addExtraLevel);

			if (!definition._g632)
				break;

			int dot = currentType.LastIndexOf('.');

			if (dot <= -1)
				break;

			currentType = currentType.Substring(0, dot);
			level++;
		}

		int offset = -1;

		while ((offset = _g2728.Copyright_LorriVik_g2781(line, ".new", offset + 1, false, true)) > -1)
		{
			if (App._g58)
				return;

			string before = _g2907.Copyright_LorriVik_g2971(line, offset, _g2905.None).Trim();
			string simpleTypeName = _g3202.Copyright_LorriVik_g2846(before, false);

			// With addExtraLevel set, an expression whose simple type name comes back empty is
			// skipped without any change.
			if (addExtraLevel && (simpleTypeName.Length == 0))
				continue;

			int start = _g650._g663(line, before, offset);

			// Removing expr and its dot leaves `new T...` starting at start.
			line = line.Remove(start, before.Length + 1);

			int j = _g650.Copyright_LorriVik_g661(line, "new", start);
			string qualifier = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, j + "new".Length);

			if (qualifier.Length > 0)
			{
				int k = _g650.Copyright_LorriVik_g661(line, qualifier, j + "new".Length);
				int l = k + qualifier.Length;

				int parenthesisOffset = -1;
				char mark = _g2728._g2797(line, l);

				// For generic types, the matching '>' is found first, and a '(' must be the next
				// character that _g2797 reports.
				if (mark == '<')
				{
					int open = line.IndexOf('<', l);
					int close = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, open);

					if ((close > -1) && (_g2728._g2797(line, close + 1) == '('))
						parenthesisOffset = line.IndexOf('(', close + 1);
				}
				else if (mark == '(')
					parenthesisOffset = line.IndexOf('(', l);

				if (parenthesisOffset > -1)
				{
					int close = Copyright_LorriVik_g181._g189(line, parenthesisOffset);

					if (close > -1)
					{
						// An empty argument list receives only expr; otherwise expr followed by ",
						// " goes before the existing arguments.
						if (Copyright_LorriVik_g181._g187(line, parenthesisOffset, close).Length == 0)
							line = line.Insert(parenthesisOffset + 1, before);
						else
							line = line.Insert(parenthesisOffset + 1, before + ", ");
					}

					// The qualifier prefix is inserted at k only after the argument is inserted
					// further right, so k is still a valid offset. An undotted T that fails the
					// _g656 check gets simpleTypeName with '.', or with "::" when App._g17 is set.
					if (qualifier.IndexOf('.') == -1 && !_g650.Copyright_LorriVik_g656(qualifier, simpleTypeName))
					{
						if (App._g17)
							line = line.Insert(k, simpleTypeName + "::");
						else
							line = line.Insert(k, simpleTypeName + ".");
					}
				}
			}
		}
	}


	/// <summary>
	/// For each nested class name of typeName, finds each _g2398._g2434 followed by a name that
	/// _g3318 matches to "typeName.className", and inserts an outer-instance expression as the
	/// first argument. It skips this when _g2758 already finds _g2262 at argument position 1.
	/// </summary>
	private void InsertOuterInstanceArgument(ref string line, string typeName, int level, bool addExtraLevel)
	{
		Copyright_LorriVik_g3886 definition = Copyright_LorriVik_g2831(typeName);

		if (definition == null)
			return;

		foreach (string className in definition._g635)
		{
			int offset = -1;

			while ((offset = _g2728._g2782(line, _g2398._g2434, offset + 1, true)) > -1)
			{
				if (App._g58)
					return;

				int i = offset + _g2398._g2434.Length;
				string createdTypeName = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, i);

				int local = _g650.Copyright_LorriVik_g661(line, createdTypeName, offset) + createdTypeName.Length;

				// A created name that reaches the end of the line cannot have an argument list, so
				// the scan for this class name stops.
				if (local == line.Length)
					break;

				if (_g3202._g3318(createdTypeName, typeName + "." + className))
				{
					char mark = _g2728._g2797(line, local);

					if (mark == '<')
					{
						int start = line.IndexOf('<', local);
						int end = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, start);

						// Brackets that are unclosed, or that close on the last character, leave
						// no room for '(', so the scan stops.
						if ((end == -1) || (end == (line.Length - 1)))
							break;

						local = end + 1;
						mark = _g2728._g2797(line, end + 1);
					}

					if (mark == '(')
					{
						int openParenthesis = line.IndexOf('(', local);

						if (!_g2728._g2758(line.Substring(openParenthesis), 1, _g2253._g2262, true, true, true))
						{
							string replacement;

							// Level 1 uses _g2262 with addExtraLevel, or the _g2398 constant
							// without it. Deeper levels repeat _g2262 level or level-1 times; for
							// example, level 3 without addExtraLevel gives two _g2262 joined by a
							// dot.
							if (level == 1)
							{
								if (addExtraLevel)
									replacement = _g2253._g2262;
								else
									replacement = _g2398.Copyright_LorriVik_g2436;
							}
							else if (addExtraLevel)
								replacement = _g2728._g2805(level, _g2253._g2262 + ".").TrimEnd('.');
							else
								replacement = _g2728._g2805(level - 1, _g2253._g2262 + ".").TrimEnd('.');

							if (Copyright_LorriVik_g181._g187(line, openParenthesis).Length == 0)
								line = line.Insert(openParenthesis + 1, replacement);
							else
								line = line.Insert(openParenthesis + 1, replacement + ", ");
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Reports whether the rewriters above have anything to do, using the same matching. It does
	/// not change the caller's text, because the removal further down edits only the local copy of
	/// the string.
	/// </summary>
	public bool _g2385(string line)
	{
		var definition = _g2829;
		int offset;

		if (definition != null)
		{
			foreach (string className in definition._g635)
			{
				// A creation qualified with the current type's name counts at once, without any
				// check for '(' after it.
				if (_g2728.Copyright_LorriVik_g2781(line, _g2398._g2434 + " " + _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706 + "." + className, 0, false, true) > -1)
					return true;

				offset = -1;

				while ((offset = _g2728._g2782(line, _g2398._g2434 + " " + className, offset + 1, true)) > -1)
				{
					if (App._g58)
						return false;

					int i = offset + _g2398._g2434.Length + " ".Length + className.Length;

					if (i == line.Length)
						break;

					char mark = _g2728._g2797(line, i);

					if (mark == '<')
					{
						int start = line.IndexOf('<', i);
						int end = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, start);

						if ((end == -1) || (end == (line.Length - 1)))
							break;

						i = end + 1;
						mark = _g2728._g2797(line, end + 1);
					}

					if (mark == '(')
						return true;
				}
			}
		}

		// Mirrors the second pass of _g2383: true as soon as an `expr.new T(` has a closing
		// parenthesis.
		offset = -1;
		while ((offset = _g2728.Copyright_LorriVik_g2781(line, ".new", offset + 1, false, true)) > -1)
		{
			if (App._g58)
				return false;

			string before = _g2907.Copyright_LorriVik_g2971(line, offset, _g2905.None).Trim();
			int start = _g650._g663(line, before, offset);

			line = line.Remove(start, before.Length + 1);

			int j = _g650.Copyright_LorriVik_g661(line, "new", start);
			string qualifier = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, j + "new".Length);

			if (qualifier.Length > 0)
			{
				int k = _g650.Copyright_LorriVik_g661(line, qualifier, j + "new".Length);
				int l = k + qualifier.Length;

				int parenthesisOffset = -1;
				char mark = _g2728._g2797(line, l);

				if (mark == '<')
				{
					int open = line.IndexOf('<', l);
					int close = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, open);

					if ((close > -1) && (_g2728._g2797(line, close + 1) == '('))
						parenthesisOffset = line.IndexOf('(', close + 1);
				}
				else if (mark == '(')
					parenthesisOffset = line.IndexOf('(', l);

				if (parenthesisOffset > -1)
				{
					if (Copyright_LorriVik_g181._g189(line, parenthesisOffset) > -1)
						return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// True only when the type is known and its _g620 list is non-null and non-empty.
	/// </summary>
	public bool Copyright_LorriVik_g2386(string typeName)
	{
		var definition = _g2830(typeName);
		return (definition != null) && (definition._g620 != null) && (definition._g620.Count > 0);
	}


	/// <summary>
	/// For each field in the inherited field list, scans lines from startIndex onward and adds the
	/// field to foundFields at the first line where _g2441._g2455 confirms the name. The result
	/// counts every entry in foundFields, including any that were there before the call.
	/// </summary>
	public bool _g2387(System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<_g3890> foundFields)
	{
		foreach (_g3890 field in Copyright_LorriVik_g2816)
		{
			for (int i = startIndex; i < lines.Count; i++)
			{
				string line = lines[i].Trim();

				if (line.Length == 0)
					continue;

				// Blank lines and lines that pass the _g656 check against _g112._g114 are skipped.
				if (_g650.Copyright_LorriVik_g656(line, _g112._g114))
					continue;

				int offset;

				// Only the first occurrence of the name in each line is checked.
				if ((offset = _g2728._g2782(line, field._g142, 0, true)) > -1)
				{
					if (offset > 0)
					{
						char mark = _g2728._g2799(line, offset - 1);

						// A hit preceded by ']', or by a word that _g2398._g2414 rejects, ends the
						// scan for this field without adding it; for generics, the word checked is
						// the one before the matching '<'.
						if (mark == ']')
							break;

						if (mark == '>')
						{
							//check for generics
							int end = line.LastIndexOf('>', offset - 1);
							int start = Copyright_LorriVik_g181._g212(line, end);

							if (start > 0)
							{
								string typeName = Copyright_LorriVik_g2166._g2173(line.Substring(0, start), -1);

								if ((typeName.Length > 0) && (!_g2398._g2414(typeName)))
									break;
							}
						}
						else
						{
							string preceding = Copyright_LorriVik_g2166._g2173(line.Substring(0, offset), -1);

							if ((preceding.Length > 0) && (!_g2398._g2414(preceding)))
								break;
						}
					}

					if (Copyright_LorriVik_g2441._g2455(line, field._g142, offset, false, false))
					{
						foundFields.Add(field);
						break;
					}
				}
			}
		}

		return foundFields.Count > 0;
	}


	public void _g2388(string line)
	{
		// Appends a _g247 record to the current type for each comma-separated entry after the
		// keyword, and does nothing when no current type is set.
		var definition = _g2829; //current type

		if (definition == null)
			return;

		int offset = _g2728._g2782(line, _g358._g373, 0, true);

		//the "extends" keyword must not be within a generic type parameter
		if ((offset > -1) && (!Copyright_LorriVik_g181._g200(line, offset, _g179.Angle)))
		{
			foreach (string part in _g2728._g2778(line.Substring(offset + _g358._g373.Length).Trim(), ',', false))
			{
				_g2907.Copyright_LorriVik_g2946(part.Trim(), out string derivedTypeName, out string baseTypeName);
				string derivedTypeShortName = _g2907._g2955(derivedTypeName);

				// The derived type's namespace comes from _g3313 and is applied to the base name
				// as reduced by _g2147.
				string derivedTypeNamespace = _g3202._g3313(derivedTypeName, _g2138._g2147(baseTypeName));

				var info = new _g247(_g2907._g2955(derivedTypeName), derivedTypeName, derivedTypeNamespace, baseTypeName);
				definition._g639(info);
			}
		}
	}


	/// <summary>
	/// Recursively reports whether a type, or any base or interface reachable from it, lists
	/// Serializable under either of the two names checked below. An unknown type gives false.
	/// </summary>
	public bool _g2389(string typeName, int typeParameterCount)
	{
		var definition = _g2830(typeName, typeParameterCount);

		if (definition != null)
		{
			if (definition._g633 != null) //base type
			{
				if (App._g58)
					return false;

				// Recursion into the base type happens only when its _g248 differs from this
				// definition's _g328.
				if ((definition._g633._g248 != definition._g328) && _g2389(definition._g633._g250, definition._g633._g252))
					return true;
			}

			if (definition._g634 != null) //interfaces
			{
				foreach (var info in definition._g634)
				{
					if ((info._g249 == "Serializable") || (info._g249 == "java.io.Serializable"))
						return true;

					if (info._g249 != typeName) //avoid infinite recursion
					{
						if (App._g58)
							return false;

						if ((info._g248 != definition._g328) && _g2389(info._g250, info._g252))
							return true;
					}
				}
			}
		}

		return false;
	}


	public bool _g2390(string name)
	{
		return false;
	}


	public System.Collections.Generic.List<_g3867> Copyright_LorriVik_g2391()
	{
		return new System.Collections.Generic.List<_g3867>();
	}


	public System.Collections.Generic.List<_g3867> _g2392(System.Collections.Generic.List<string> names)
	{
		return new System.Collections.Generic.List<_g3867>();
	}


	/// <summary>
	/// Returns the live _g637 list for an interface type and null in every other case, so callers
	/// must check for null.
	/// </summary>
	public System.Collections.Generic.List<_g3867> _g2393(string typeName)
	{
		Copyright_LorriVik_g3886 definition;

		if (_g2832(typeName, out definition) && (definition._g619 == _g218.InterfaceType) && _g637.ContainsKey(definition.Copyright_LorriVik_g621))
			return _g637[definition.Copyright_LorriVik_g621];

		return null;
	}


	public void _g2394(string name)
	{
		// Appends the name to the list for the current type's name, creating the list on first
		// use; duplicate names are kept.
		string nameSpace = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;

		if (!scopedNames.ContainsKey(nameSpace))
			scopedNames.Add(nameSpace, new System.Collections.Generic.List<string>());

		scopedNames[nameSpace].Add(name);
	}


	public bool _g2395(string name, out System.Collections.Generic.List<string> names)
	{
		// When _g3314 finds nothing, names is null and the result is false.
		names = _g3202._g3314<System.Collections.Generic.List<string>>(name, scopedNames);

		return (names != null);
	}


	/// <summary>
	/// For each enclosing namespace segment (not counting the first), prefixes references
	/// "Seg.Name" that resolve to a known type with "BelmeVex.", or "BelmeVex::" when App._g17 is
	/// set.
	/// </summary>
	public void Copyright_LorriVik_g2396(ref string line)
	{
		string nameSpace = _g3830.Copyright_LorriVik_g3831._g2703; //current namespace

		if (nameSpace.Length > 0)
		{
			// dot starts at the length so that the first LastIndexOf covers the whole string; the
			// "> 0" test ends the loop when no dot remains past index 0. For "a.b.c", the text
			// after the dot is "c" and then "b.c".
			int dot = nameSpace.Length;

			while ((dot = nameSpace.LastIndexOf('.', dot - 1)) > 0)
			{
				string shortName = Copyright_LorriVik_g2166._g2175(nameSpace.Substring(dot + 1), 0);

				if (App._g17)
				{
					int offset = -1;

					while ((offset = _g2728._g2782(line, shortName + "::", offset + 1, true)) > -1)
					{
						string name = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, offset + (shortName + "::").Length);

						if ((name.Length > 0) && _g2832(shortName + "::" + name))
						{
							line = _g650._g652(line, offset, shortName.Length, "BelmeVex::" + shortName);
							// Moving offset past the inserted prefix stops the next search from
							// finding the same reference again.
							offset += ("BelmeVex::" + shortName).Length;
						}
					}
				}
				else
				{
					int offset = -1;

					while ((offset = _g2728._g2782(line, shortName + ".", offset + 1, true)) > -1)
					{
						string name = Copyright_LorriVik_g2166.Copyright_LorriVik_g2176(line, offset + (shortName + ".").Length);

						if ((name.Length > 0) && _g2832(shortName + "." + name))
						{
							line = _g650._g652(line, offset, shortName.Length, "BelmeVex." + shortName);
							offset += ("BelmeVex." + shortName).Length;
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Copies the members of baseTypeName into the current scope, and returns at once unless that
	/// type is known with this many type arguments (0 when typeArguments is null). Each copy comes
	/// from _g464 and is relabelled with _g609 using the qualified name; for example,
	/// outerQualifier "O", an empty qualifier and typeName "T" give "O.T".
	/// </summary>
	public void _g2397(string baseTypeName, System.Collections.Generic.List<string> typeArguments, string typeName, int position, string qualifier, string outerQualifier)
	{
		int count = (typeArguments == null) ? 0 : typeArguments.Count;

		if (!_g2832(baseTypeName, count))
			return;

		string paraContainingScope = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;

		if (_g2817.TryGetValue(baseTypeName, out var list))
		{
			foreach (_g3890 field in list)
			{
				_g3890 childField = field._g464;
				string qualifiedName = ((outerQualifier.Length > 0) ? outerQualifier + "." : "") + ((qualifier.Length > 0) ? qualifier + "." : "") + typeName;

				childField._g609(typeName, qualifiedName, position, baseTypeName);

				if (!field._g604)
				{
					childField._g3885();

					if (!_g2817.ContainsKey(paraContainingScope))
						_g2817.Add(paraContainingScope, new System.Collections.Generic.List<_g3890>());

					// A copy is added to the scope's list in _g2817 only once, but _g2818 appends
					// it under its _g142 without a duplicate check.
					if (!_g2817[paraContainingScope].Contains(childField))
						_g2817[paraContainingScope].Add(childField);

					if (_g2818.TryGetValue(childField._g142, out var innerList))
						innerList.Add(childField);
					else
						_g2818.Add(childField._g142, new System.Collections.Generic.List<_g3890>() { childField });
				}
			}
		}

		System.Collections.Generic.List<_g3867> paraContainingScopeMethods;

		if (_g637.TryGetValue(paraContainingScope, out var list2))
		{
			// The snapshot is taken before any copies are added, so methods copied in this call
			// are never matched as overrides of later base methods.
			paraContainingScopeMethods = new System.Collections.Generic.List<_g3867>();
			paraContainingScopeMethods.AddRange(list2);
		}
		else
			paraContainingScopeMethods = null;

		if (_g637.TryGetValue(baseTypeName, out var list3))
		{
			foreach (_g3867 method in list3)
			{
				if (method._g233 || method._g604 || method._g3870)
					continue;

				if (paraContainingScopeMethods != null)
				{
					//look for override (same name AND same parameter list)
					bool overrideFound = false;

					foreach (_g3867 overrideMethod in paraContainingScopeMethods)
					{
						// A match needs equal names, equal _g142 and parameter lists that _g2842
						// accepts; the match records baseTypeName in its _g606 only once, and the
						// base method is not copied.
						if ((overrideMethod.Copyright_LorriVik_g146 == method.Copyright_LorriVik_g146) && (overrideMethod._g142 == method._g142) && _g2842(overrideMethod._g615, method._g615))
						{
							overrideFound = true;

							if (overrideMethod.Copyright_LorriVik_g606.Contains(baseTypeName))
								break; //type may have multiple ancestor interfaces with the same method signature
							else
							{
								overrideMethod.Copyright_LorriVik_g606.Add(baseTypeName);
								break;
							}
						}
					}

					if (overrideFound)
						continue;
				}

				_g3867 childMethod = method._g464;
				string qualifiedName = ((outerQualifier.Length > 0) ? outerQualifier + "." : "") + ((qualifier.Length > 0) ? qualifier + "." : "") + typeName;
				childMethod._g609(typeName, qualifiedName, position, baseTypeName);

				if (!method._g604)
				{
					// _g3885 runs only when _g148 is set, while _g3884 runs on every copied
					// method; the copy then goes into _g637 for the scope without duplicates and
					// into _g2819 by _g142.
					if (childMethod._g148 != null)
						childMethod._g3885();

					childMethod._g3884();

					if (_g637.TryGetValue(paraContainingScope, out var innerList))
					{
						if (!innerList.Contains(childMethod))
							innerList.Add(childMethod);
					}
					else
					{
						_g637.Add(paraContainingScope, new System.Collections.Generic.List<_g3867>());
						_g637[paraContainingScope].Add(childMethod);
					}

					if (_g2819.TryGetValue(childMethod._g142, out var innerList2))
						innerList2.Add(childMethod);
					else
						_g2819.Add(childMethod._g142, new System.Collections.Generic.List<_g3867>() { childMethod });
				}
			}
		}
	}


	/// <summary>
	/// Qualified nested type names that _g2377 records and _g2379 reads; _g2373 clears them.
	/// </summary>
	private readonly System.Collections.Generic.HashSet<string> localTypeNames = new System.Collections.Generic.HashSet<string>();

	/// <summary>
	/// Name lists keyed by the current type's name at the time _g2394 adds each entry; _g2395 reads
	/// them and _g2373 clears them.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> scopedNames = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
}
