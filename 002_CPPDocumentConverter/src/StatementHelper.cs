internal static partial class StatementHelper {
	/// <summary>
	/// Returns the length of the longest run of adjacent double quotes, or 0 if there are none; for
	/// a""b"""c the runs are 2 and 3, so the result is 3.
	/// </summary>
	public static int MaxConsecutiveQuoteCount(string text) {
		int maxCount = 0;
		int quoteIndex = -1;
		// quoteIndex starts at -1 so the first search begins at 0. The inner loop moves quoteIndex
		// onto the last quote of each run, so the next search starts after that run and no quote
		// is counted twice.
		while ((quoteIndex = text.IndexOf('\"', quoteIndex + 1)) > -1) {
			int runLength = 1;
			for (int index = quoteIndex + 1; index < text.Length; index++) {
				if (text[index] != '\"') {
					break;
				}
				quoteIndex++;
				runLength++;
			}

			if (runLength > maxCount) {
				maxCount = runLength;
			}
		}

		return maxCount;
	}

	/// <summary>
	/// With target-typed new enabled, "Foo x = new Foo();" becomes "Foo x = new();". The text
	/// between "new" and the first '(' is removed only when "new" follows '=', does not start the
	/// line, and the type name's first word match comes before "new".
	/// </summary>
	public static void RemoveTypeAfterNew(ref string line) {
		if (Options.Current.UseTargetTypedNew) {
			int newIndex = CodeText.IndexOfWord(line, "new", 0, true);
			if (newIndex > 0 && CodeText.PreviousNonSpaceChar(line, newIndex - 1) == '=') {
				int parenIndex = line.IndexOf('(', newIndex);
				if (parenIndex > -1) {
					int typeStart = newIndex + "new".Length;
					string typeName = line.Substring(typeStart, parenIndex - typeStart).Trim();
					if (StringHelper.IndexOfWord(line, typeName) < newIndex) {
						line = line.Remove(typeStart, parenIndex - typeStart);
					}
				}
			}
		}
	}

	public static bool StartsWithAccessModifier(string line) {
		// An empty char array makes TrimStart remove leading whitespace. Each modifier must be
		// followed by a space, so "publicFoo" does not match.
		string trimmed = line.TrimStart(System.Array.Empty<char>());
		return StringHelper.StartsWithText(trimmed, "private ") || StringHelper.StartsWithText(trimmed, "public ") || StringHelper.StartsWithText(trimmed, "protected ") || StringHelper.StartsWithText(trimmed, "internal ");
	}

	public static bool IsAccessModifier(string word) {
		// Multi-word modifiers are matched as whole strings separated by a single space. "private
		// protected" is accepted only for C# output.
		return word == "public" || word == "private" || word == "internal" || word == "protected" || (App.IsCSharp && word == "private protected") || word == "protected internal" || word == "internal protected";
	}

	/// <summary>
	/// Integral types are checked before the switch and always yield "0". Double gets the "0R"
	/// suffix in Visual Basic and "0D" otherwise. Any type not listed falls back to "null".
	/// </summary>
	public static string DefaultValue(BasicType type) {
		if (TypeHelper.IsIntegralType(type)) {
			return "0";
		}

		switch (type) {
			case BasicType.String:
				return "null";
			case BasicType.Double:
				if (App.IsVisualBasic) {
					return "0R";
				}

				return "0D";
			case BasicType.Float:
				return "0F";
			case BasicType.Boolean:
				return "false";
			case BasicType.Object:
				return "null";
			case BasicType.Char:
				return "'\\0'";
			case BasicType.Decimal:
				return "0";
			case BasicType.Date:
				if (App.IsCSharp) {
					return "default(System.DateTime)";
				}

				return "default(DateTime)";
			case BasicType.IntPtr:
				return "System.IntPtr.Zero";
			case BasicType.UIntPtr:
				return "System.UIntPtr.Zero";
			default:
				return "null";
		}
	}

	/// <summary>
	/// Checks run in this order: a nonzero basic type (unless skipBasicTypes is set), then known
	/// enum names, which yield "0", then struct or value types found through TypeLookup, which
	/// yield "default(T)". Anything else yields "null".
	/// </summary>
	public static string DefaultValue(string typeName, string scope, bool skipBasicTypes) {
		if (!skipBasicTypes) {
			BasicType basicType = TypeHelper.GetBasicType(typeName);
			if (basicType != 0) {
				return DefaultValue(basicType);
			}
		}

		if (ConversionState.EnumNames.Contains(typeName)) {
			return "0";
		}

		TypeLookup lookup = new TypeLookup(typeName, scope);
		if (lookup.StructIndex > -1 || lookup.ValueTypeIndex > -1) {
			return "default(" + typeName + ")";
		}

		return "null";
	}
}
