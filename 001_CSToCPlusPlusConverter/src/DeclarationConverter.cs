/*
 * Converts pieces of C# declaration text into C++ text and answers lookups about types, methods
 * and fields. Types are looked up in dictionaries keyed by the type name with its generic
 * arguments stripped, and are then narrowed by generic parameter count. Delegate creations become
 * either a capturing lambda or a `std::bind` or plain method name. Declarations are split into
 * modifiers, type, generic arguments, array suffix, names and initializers. The inherited-member
 * searches check a type's own members first and then hand each base type to `ProjectTypes` and
 * `FrameworkTypes`, stopping early when `App.CancelRequested` is set.
 */
namespace CSharpToCPlusPlus;
internal static class DeclarationConverter
{
	/// <summary>
	/// Needs both an exact full-name match and an equal generic parameter count, and returns the
	/// first such entry in list order. `LookupTypeEntry` below uses best-match rules instead.
	/// </summary>
	public static TypeEntry FindTypeEntry(string typeName, int genericParameterCount, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeEntry>> types)
	{
	// One bucket can hold several entries that share a stripped name, so the loop below still
	// compares arity and the full name.
	string key = TypeNames.StripGenericArguments(typeName);
	if (types.ContainsKey(key))
	{
		foreach (TypeEntry c in types[key])
		{
			if (c.GenericParameterCount == genericParameterCount && c.Name == typeName)
			{
					return c;
			}
		}
	}

	return null;
	}

	/// <summary>
	/// Finds the method a delegate points at, from either `new D(Method)` or a bare method group.
	/// If that target is an anonymous method or a known project method, the result is a lambda or a
	/// bind expression. Otherwise the expression is returned unchanged, apart from any
	/// `EventHandler` rewrite.
	/// </summary>
	public static string ConvertDelegateCreation(string expression, bool asLambda, string delegateType, string delegateName, bool returnsValue, System.Collections.Generic.List<ParameterEntry> parameters, string delegateReturnType)
	{
	delegateReturnType = CppTypes.ConvertTypeName(delegateReturnType);
	// The bare and dotted forms both become `System::EventHandler`, so the created-type comparison
	// below sees the same spelling on both sides.
	if (delegateType == "EventHandler" || delegateType.Replace("::", ".") == "System.EventHandler")
	{
		delegateType = "System::EventHandler";
		expression = CodeText.ReplaceWholeWord(expression, "EventHandler", "System::EventHandler", false, true);
	}

	string target;

	if (TextUtils.StartsWith(expression.Trim(), "new "))
	{
		// `"new".Length + 1` is 4, which skips `new` and one space before reading the created
		// type.
		int typeStart = "new".Length + 1;
		string createdType = Identifiers.GetTypeAt(expression.Substring(typeStart), 0);
		// The created type also matches when only the generic arguments differ, as in `Func<int>`
		// against `Func<T>`.
		if (createdType == delegateType || TypeNames.StripGenericArguments(createdType) == TypeNames.StripGenericArguments(delegateType))
		{
			int openParen = expression.IndexOf('(');
			string argument = Brackets.GetInnerText(expression, openParen);
			// Only a single, non-empty constructor argument counts as a target. An empty argument
			// list or two comma-separated arguments leave the target empty, so the input is
			// returned as is.
			if (argument.Length > 0 && CodeText.SplitOutsideBrackets(argument, ',', false).Length == 1)
			{
					target = argument;
			}
			else
			{
					target = "";
			}
		}
		else
		{
				target = "";
		}
	}
	else
	{
			target = Identifiers.GetTypeAt(expression, 0);
	}

	if (target.Length > 0)
	{
		MethodEntry method = null;
		// `TryGetMethod` fills `method`. For anonymous methods, `method` stays null, which later
		// forces binding to `this` and emits no placeholders.
		if (TextUtils.StartsWith(target, "AnonymousMethod") || ProjectTypes.Instance.TryGetMethod(target, out method))
		{
			bool isQualified;
			string methodName;
			string qualifier;
			// The split is at the last dot. For example, `this.OnClick` gives qualifier `this` and
			// method name `OnClick`.
			int dotIndex = target.LastIndexOf('.');
			if (dotIndex > -1)
			{
					isQualified = true;
					methodName = target.Substring(dotIndex + 1);
					qualifier = target.Substring(0, dotIndex);
			}
			else
			{
					isQualified = false;
					methodName = target;
					qualifier = "";
			}
			string replacement;
			// A rename is applied to both `methodName` and `target`, so the bind form and the
			// lambda form both use the new name.
			if (Renames.TryGetReplacement(methodName, false, out replacement))
			{
					methodName = replacement;
					if (qualifier.Length > 0)
					{
							target = qualifier + "." + replacement;
					}
					else
					{
							target = replacement;
					}
			}

			if (asLambda)
			{
					string lambdaParameters;
					string callArguments;
					CppTypes.BuildLambdaParameters(delegateName, parameters, delegateReturnType, out lambdaParameters, out callArguments);

					// The lambda captures by reference. It returns the call's value only when
					// `returnsValue` is set, and forwards the arguments built from the delegate's
					// parameters.
					return "[&] (" + lambdaParameters + ") { " + (returnsValue ? "return " : "") + target + "(" + callArguments + "); }";
			}
			else
			{
					string currentClass = CurrentScope.Instance.GetCurrentClassName();
					// With no current class, or for a static method, there is no object to bind,
					// so the method name alone is returned.
					if (currentClass.Length == 0 || (method != null && method.IsStatic))
					{
							return target;
					}

					string bindClass;
					string bindObject;
					// An unqualified target, a `this.`-qualified target or an unresolved method
					// binds to the current class through `this`. Any other qualifier becomes the
					// bound object, and the method's own class names the member pointer.
					if (!isQualified || qualifier == CppKeywords.This || method == null)
					{
							bindClass = currentClass;
							bindObject = CppKeywords.This;
					}
					else
					{
							bindClass = method.ClassName;
							bindObject = qualifier;
					}

					string placeholders = "";
					// One placeholder is added per declared parameter. Two parameters give
					// `std::bind(&C::M, this, std::placeholders::_1, std::placeholders::_2)`.
					if (method != null && method.ParameterCount > 0 && method.Parameters != null)
					{
						for (int i = 0; i < method.Parameters.Count; i++)
						{
							if (i > 0)
							{
									placeholders += ", ";
							}

							placeholders = placeholders + "std::placeholders::_" + (i + 1);
						}
					}

					return "std::bind(&" + bindClass + "::" + methodName + ", " + bindObject + (placeholders.Length > 0 ? ", " + placeholders : "") + ")";
			}
		}
	}

	return expression;
	}

	/// <summary>
	/// Every output is set before any work is done, so each early `false` return still leaves
	/// defined values. The method returns false on cancellation, when no type is found, when a
	/// declarator has no name, or when the remaining text has neither `[` nor a space.
	/// </summary>
	public static bool ParseDeclaration(string declaration, bool isField, out string modifiers, out string typeName, out string convertedType, out string arraySuffix, out System.Collections.Generic.List<string> names, out bool hasInitializer, out System.Collections.Generic.List<string> initializers, out bool hasTypeArguments, out string typeArguments, out string convertedTypeArguments, out bool isConst, out bool isVar)
	{
		modifiers = "";
		convertedType = "";
		typeName = "";
		arraySuffix = "";
		names = new System.Collections.Generic.List<string>();
		initializers = new System.Collections.Generic.List<string>();
		hasInitializer = false;
		typeArguments = "";
		convertedTypeArguments = "";
		hasTypeArguments = false;
		isConst = false;
		isVar = false;

	declaration = declaration.Trim();

	// Fields collect access, static, readonly and volatile words into `modifiers` in source order,
	// separated by single spaces. Locals accept only `const` and checked/unchecked. The first
	// other word ends the loop and is read as the type.
	if (isField)
	{
		int spaceIndex;
		while ((spaceIndex = CodeText.IndexOfOutsideBrackets(declaration, ' ', 0)) > -1)
		{
			if (App.CancelRequested)
			{
					return false;
			}

			string word = declaration.Substring(0, spaceIndex);
			// `const` is reported through `isConst` and is never added to `modifiers`.
			if (word == CSharpKeywords.Const)
			{
					isConst = true;
					declaration = declaration.Substring(word.Length + 1);
			}
			else if (word == CSharpKeywords.Public || word == CSharpKeywords.Private || word == CSharpKeywords.Protected || word == CSharpKeywords.Internal || word == CSharpKeywords.Static || word == CSharpKeywords.Readonly || word == "volatile")
			{
					if (modifiers.Length == 0)
					{
							modifiers = word;
					}
					else
					{
							modifiers = modifiers + " " + word;
					}
					declaration = declaration.Substring(word.Length + 1);
			}
			else if (IsCheckedKeyword(word))
			{
					// `checked`/`unchecked` is dropped from the text, and a task note records the
					// current line.
					ConversionNotes.Add(NoteKind.Task, "There is no C++ equivalent to '" + word + "':");
					ConversionNotes.AddCurrentLine();
					declaration = declaration.Substring(word.Length + 1);
			}
			else
			{
					break;
			}
		}
	}
	else
	{
		int spaceIndex;
		while ((spaceIndex = CodeText.IndexOfOutsideBrackets(declaration, ' ', 0)) > -1)
		{
			if (App.CancelRequested)
			{
					return false;
			}

			string word = declaration.Substring(0, spaceIndex);
			if (word == CSharpKeywords.Const)
			{
					isConst = true;
					declaration = declaration.Substring(word.Length + 1);
			}
			else if (IsCheckedKeyword(word))
			{
					ConversionNotes.Add(NoteKind.Task, "There is no C++ equivalent to '" + word + "':");
					ConversionNotes.AddCurrentLine();
					declaration = declaration.Substring(word.Length + 1);
			}
			else
			{
					break;
			}
		}
	}

	typeName = Identifiers.GetTypeAt(declaration, 0);
	if (typeName.Length == 0)
	{
			return false;
	}

	string rest = declaration.Substring(typeName.Length);
	// Angle-bracket arguments left after the type are moved out of `rest`, brackets included. For
	// example, `<int> x` gives `typeArguments` = `<int>` and `rest` = ` x`. A following dot and
	// nested name are appended to `typeArguments` and removed from `rest`.
	if (CodeText.ContainsOutsideStrings(rest, 0, '<', true))
	{
			int openAngle = CodeText.IndexOfOutsideBrackets(rest, '<', 0);
			if (openAngle > -1)
			{
					int closeAngle = Brackets.FindClosingAngle(rest, openAngle);
					int argumentsLength = 1 + closeAngle - openAngle;
					typeArguments = rest.Substring(openAngle, argumentsLength);
					hasTypeArguments = true;
					if (rest.Length > closeAngle + 1 && rest[closeAngle + 1] == '.')
					{
							string nestedName = TypeNames.GetIdentifierAt(rest, closeAngle + 1, IdentifierStops.UnaryOps);
							typeArguments = typeArguments + "." + nestedName;
							rest = rest.Remove(closeAngle + 1, nestedName.Length + 1);
					}
					convertedTypeArguments = CppTypes.ConvertTypeName(typeArguments);
					rest = rest.Remove(openAngle, argumentsLength);
			}
			else
			{
					convertedTypeArguments = "";
			}
	}

	// Only the first square-bracket pair is taken. For example, `[] values` gives `arraySuffix` =
	// `[]` and `rest` = ` values`. Without brackets, `rest` must contain a space before the name,
	// otherwise parsing fails.
	if (CodeText.ContainsOutsideStrings(rest, 0, '[', true))
	{
			int openSquare = rest.IndexOf('[');
			int closeSquare = Brackets.FindClosingSquare(rest, openSquare);
			if (closeSquare > -1)
			{
					arraySuffix = rest.Substring(openSquare, 1 + closeSquare - openSquare);
					rest = rest.Substring(closeSquare + 1);
			}
	}
	else if (!TextUtils.ContainsChar(rest, ' '))
	{
			return false;
	}

	// `var` is kept as the literal `"var"` only for locals. A field typed `var` goes through
	// `ConvertType` like any other type.
	if (!isField && typeName == "var")
	{
			isVar = true;
			convertedType = "var";
	}
	else
	{
			convertedType = TypeConversion.ConvertType(typeName);
	}

	string[] declarators;

	// For `var` locals the text is not split on commas, so everything after the type is one
	// declarator.
	if (!isField && isVar)
	{
			declarators = new string[] {rest};
	}
	else
	{
			declarators = CodeText.SplitOutsideBrackets(rest, ',', false);
	}

	for (int index = 0; index < declarators.Length; index++)
	{
		string declarator = declarators[index].Trim();
		string name = Identifiers.GetNameAt(declarator, 0);
		if (name.Length == 0)
		{
				return false;
		}
		names.Add(name);

		// The initializer keeps its leading `=`. For example, `x = 5` gives name `x` and
		// initializer ` = 5`. Entries in `initializers` stay index-aligned with `names`, and
		// uninitialized declarators get `""`.
		string initializer = declarator.Trim().Substring(name.Length);
		if (CodeText.ContainsOutsideStrings(initializer, 0, '=', true))
		{
				initializers.Add(initializer);
				hasInitializer = true;
		}
		else
		{
				initializers.Add("");
		}
	}
	return true;
	}
	private static bool IsCheckedKeyword(string word)
	{
	if (word == "checked" || word == "unchecked")
	{
			return true;
	}
	else
	{
			return false;
	}
	}

	/// <summary>
	/// Looks for the method in the type's own table, first by exact signature key and then after
	/// substituting type arguments. It then walks the base types, trying project types (when
	/// `searchProject` is set), then framework classes, then framework interfaces. The first hit
	/// wins.
	/// </summary>
	public static bool FindInheritedMethod(bool searchProject, string typeName, string typeArguments, int genericParameterCount, string methodName, int parameterCount, System.Collections.Generic.List<string> parameterTypes, string returnType, out string declaringType, out string baseTypeArguments, bool skipSelf, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeEntry>> types)
	{
		TypeEntry typeEntry = LookupTypeEntry(typeName, genericParameterCount, types);
		if (typeEntry == null)
		{
			declaringType = "";
			baseTypeArguments = "";
			return false;
		}

		System.Collections.Generic.List<string> typeArgumentList = null;
		// Each type argument is reduced to its normalized base name, with a backtick added when
		// the argument had its own generic part.
		if (typeArguments.Trim().Length > 0)
		{
			typeArgumentList = new System.Collections.Generic.List<string>();
			foreach (string s in CodeText.SplitOutsideBrackets(typeArguments, ',', false))
			{
				string baseName;
				string genericPart;
				string arrayPart;
				TypeNames.SplitTypeName(s.Trim(), out baseName, out genericPart, out arrayPart);
				typeArgumentList.Add(TypeNameNormalizer.Normalize(baseName) + (genericPart.Length > 0 ? "`" : ""));
			}
		}

		// Key layout is name, count, each parameter type, then return type, joined by dots. For
		// example, `Add` with one `T0` parameter returning `void` gives `Add.1.T0.void`.
		string signatureKey = BuildMethodSignatureKey(methodName, parameterCount, parameterTypes, returnType);

		System.Collections.Generic.Dictionary<string, MethodSignature> methods = typeEntry.Methods;

		string matchedKey = "";
		if (methods.ContainsKey(signatureKey))
		{
			matchedKey = signatureKey;
		}
		else if (typeArgumentList != null && typeArgumentList.Count > 0)
		{
			// Stored keys may name generic parameters as `T0`, `T1`, and so on. Each one is
			// replaced with the caller's argument at the same index, except when that argument is
			// literally `T`. The result is then compared with the wanted key. For example,
			// `Add.1.T0.void` with argument `int` becomes `Add.1.int.void`.
			foreach (string s in methods.Keys)
			{
				if (methods[s].ParameterCount == parameterCount && methods[s].Name == methodName)
				{
					string substitutedKey = s;
					for (int i = 0; i < typeArgumentList.Count; i++)
					{
						if (typeArgumentList[i] != "T")
						{
							substitutedKey = CodeText.ReplaceIdentifier(substitutedKey, "T" + i, typeArgumentList[i], true, false, true);
						}
					}
					if (signatureKey == substitutedKey)
					{
						matchedKey = s;
						break;
					}
				}
			}
		}

		if (matchedKey.Length > 0 && methods.ContainsKey(matchedKey))
		{
			// A match in the type's own table reports the type itself as the declarer, with no
			// base arguments.
			declaringType = typeEntry.Name;
			baseTypeArguments = "";
			return true;
		}

		foreach (BaseTypeReference t in typeEntry.BaseTypes)
		{
			if (App.CancelRequested)
			{
				break;
			}
			// With `skipSelf`, a base reference naming this same type and arity is skipped.
			if (!(skipSelf && (typeName == t.Name && genericParameterCount == t.GenericParameterCount)))
			{
				string baseArguments;
				// This builds the arguments passed down to the base. A base written as `IList<T>`,
				// called with `int`, becomes `IList<int>`. A base with no angle brackets but
				// containing `T` is replaced wholesale. A base with no arguments inherits the
				// caller's arguments unchanged.
				if (t.TypeArguments.Length > 0)
				{
					baseArguments = t.TypeArguments;
					if (typeArguments.Length > 0)
					{
						int openAngle = baseArguments.IndexOf('<');
						if (openAngle > -1)
						{
							int closeAngle = Brackets.FindClosingAngle(baseArguments, openAngle);
							if (closeAngle > -1)
							{
								baseArguments = TextUtils.ReplaceRange(baseArguments, openAngle + 1, closeAngle - openAngle - 1, typeArguments);
							}
						}
						else if (TextUtils.ContainsChar(baseArguments, 'T'))
						{
							baseArguments = typeArguments;
						}
					}
				}
				else
				{
					baseArguments = typeArguments;
				}
				if (searchProject && ProjectTypes.Instance.FindInheritedMethod(t.Name, baseArguments, t.GenericParameterCount, methodName, parameterCount, parameterTypes, returnType, out declaringType, out baseTypeArguments, true))
				{
					// The `baseTypeArguments` from the nested search is discarded. It is rebuilt
					// from this base reference with the same substitution, except that the
					// wholesale case also requires matching arity.
					baseTypeArguments = t.TypeArguments;
					if (typeArguments.Length > 0 && baseTypeArguments.Length > 0)
					{
						int openAngle = baseTypeArguments.IndexOf('<');
						if (openAngle > -1)
						{
							int closeAngle = Brackets.FindClosingAngle(baseTypeArguments, openAngle);
							if (closeAngle > -1)
							{
								baseTypeArguments = TextUtils.ReplaceRange(baseTypeArguments, openAngle + 1, closeAngle - openAngle - 1, typeArguments);
							}
						}
						else if (TextUtils.ContainsChar(baseTypeArguments, 'T') && t.GenericParameterCount == genericParameterCount)
						{
							baseTypeArguments = typeArguments;
						}
					}
					return true;
				}
				else if (FrameworkTypes.Instance.FindInheritedMethodInClasses(t.Name, baseArguments, t.GenericParameterCount, methodName, parameterCount, parameterTypes, returnType, out declaringType, out baseTypeArguments, true) || FrameworkTypes.Instance.FindInheritedMethodInInterfaces(t.Name, baseArguments, t.GenericParameterCount, methodName, parameterCount, parameterTypes, returnType, out declaringType, out baseTypeArguments, true))
				{
					baseTypeArguments = t.TypeArguments;
					if (typeArguments.Length > 0 && baseTypeArguments.Length > 0)
					{
						int openAngle = baseTypeArguments.IndexOf('<');
						if (openAngle > -1)
						{
							int closeAngle = Brackets.FindClosingAngle(baseTypeArguments, openAngle);
							if (closeAngle > -1)
							{
								baseTypeArguments = TextUtils.ReplaceRange(baseTypeArguments, openAngle + 1, closeAngle - openAngle - 1, typeArguments);
							}
						}
						else if (TextUtils.ContainsChar(baseTypeArguments, 'T') && t.GenericParameterCount == genericParameterCount)
						{
							baseTypeArguments = typeArguments;
						}
					}
					return true;
				}
			}
		}

		declaringType = "";
		baseTypeArguments = "";
		return false;
	}

	/// <summary>
	/// Same search order as the method lookup, but fields are matched by name only, with no
	/// signature or generic substitution.
	/// </summary>
	public static bool FindInheritedField(bool searchProject, string typeName, string fieldName, int genericParameterCount, out string declaringType, bool skipSelf, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeEntry>> types)
	{
		TypeEntry typeEntry = LookupTypeEntry(typeName, genericParameterCount, types);
		if (typeEntry == null)
		{
			declaringType = "";
			return false;
		}

		if (typeEntry.Fields.Contains(fieldName))
		{
			declaringType = typeEntry.Name;
			return true;
		}

		foreach (BaseTypeReference t in typeEntry.BaseTypes)
		{
			if (App.CancelRequested)
			{
				break;
			}
			if (!(skipSelf && (typeName == t.Name && genericParameterCount == t.GenericParameterCount)))
			{
				if (searchProject && ProjectTypes.Instance.FindInheritedField(t.Name, fieldName, t.GenericParameterCount, out declaringType, true))
				{
					return true;
				}
				else if (FrameworkTypes.Instance.FindInheritedFieldInClasses(t.Name, fieldName, t.GenericParameterCount, out declaringType, true) || FrameworkTypes.Instance.FindInheritedFieldInInterfaces(t.Name, fieldName, t.GenericParameterCount, out declaringType, true))
				{
					return true;
				}
			}
		}

		declaringType = "";
		return false;
	}

	/// <summary>
	/// Unlike `FindTypeEntry`, the final choice within the bucket is left to
	/// `GenericMatching.FindBestMatch`.
	/// </summary>
	private static TypeEntry LookupTypeEntry(string typeName, int genericParameterCount, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<TypeEntry>> types)
	{
		string key = TypeNames.StripGenericArguments(typeName);
		if (types.ContainsKey(key))
		{
			return GenericMatching.FindBestMatch<TypeEntry>(typeName, genericParameterCount, types[key]);
		}
		return null;
	}

	public static string BuildMethodSignatureKey(string methodName, int parameterCount, System.Collections.Generic.List<string> parameterTypes, string returnType)
	{
		string key = methodName + "." + parameterCount;
		// A null parameter list adds nothing to the key, so only the count and return type are
		// encoded. For example, `M.0.void`.
		if (parameterTypes != null)
		{
			for (int i = 0; i < parameterTypes.Count; i++)
			{
				key = key + "." + parameterTypes[i];
			}
		}

		key = key + "." + returnType;
		return key;
	}

	/// <summary>
	/// Returns true when the line is a deconstruction. If the form is unsupported, only a note is
	/// added and `converted` stays empty. Returns false, with `converted` empty, for any other
	/// line.
	/// </summary>
	public static bool TryConvertDeconstruction(string line, out string converted)
	{
		converted = "";

		// This branch handles a parenthesised left side not written as `var (...)`. The closing
		// paren must be followed by `=` and the rest must not contain `=>`, which keeps lambdas
		// out. For example, `(var a, var b) = GetPair();` becomes `auto [a, b] = GetPair();` with
		// the leading whitespace kept.
		if (CodeText.ContainsOutsideStrings(line, 0, '(', true) && !(TextUtils.StartsWith(line.TrimStart(), "var") && CodeText.CharAfterWhitespace(line.TrimStart(), "var".Length) == '('))
		{
			int openParen = line.IndexOf('(');
			int closeParen = Brackets.FindClosingParen(line, openParen);
			if (closeParen > -1 && closeParen + 1 < line.Length && CodeText.CharAfterWhitespace(line, closeParen + 1) == '=' && !CodeText.ContainsOutsideStrings(line, closeParen + 1, "=>", true, true, true))
			{
					string inner = Brackets.GetInnerText(line, openParen, closeParen);
					if (inner.Length > 0)
					{
						string[] elements = CodeText.SplitOutsideBrackets(inner, ',', false);

						// If the first element has no space, the elements are plain names, such as
						// `(a, b) = t`, which assign to existing variables and are only noted.
						if (elements[0].Trim().Contains(" "))
						{
							string bindingNames = "";
							bool allVar = true;
							foreach (string s in elements)
							{
								// Every element must contain `var `, and its last word becomes the
								// binding name. An explicitly typed element such as `int a` stops
								// the loop and records a note instead.
								if (CodeText.ContainsOutsideStrings(s, 0, "var ", true, true, true))
								{
									if (bindingNames.Length > 0)
									{
										bindingNames = bindingNames + ", ";
									}
									bindingNames = bindingNames + Identifiers.GetWordAt(s.Trim(), -1);
								}
								else
								{
									allVar = false;
									break;
								}
							}
							if (allVar)
							{
								int equalsIndex = line.IndexOf('=', closeParen + 1);
								string assignment = line.Substring(equalsIndex);

								converted = CodeText.GetLeadingWhitespace(line) + "auto [" + bindingNames + "] " + assignment;
							}
							else
							{
								ConversionNotes.Add(UnsupportedFeature.DeconstructionDeclarations);
							}
						}
						else
						{
							ConversionNotes.Add(UnsupportedFeature.DeconstructionAssignments);
						}
						return true;
					}
			}
		}
		else if (CodeText.ContainsOutsideStrings(line, 0, "var", true, true, true) && CodeText.CharAfterWhitespace(line.TrimStart(), "var".Length) == '(')
		{
			int openParen = line.IndexOf('(');
			int closeParen = Brackets.FindClosingParen(line, openParen);
			 if (closeParen > -1 && closeParen + 1 < line.Length && CodeText.CharAfterWhitespace(line, closeParen + 1) == '=' && !CodeText.ContainsOutsideStrings(line, closeParen + 1, "=>", true, true, true))
			 {
					int equalsIndex = line.IndexOf('=', closeParen + 1);
					string assignment = line.Substring(equalsIndex);

					converted = CodeText.GetLeadingWhitespace(line) + "auto [" + Brackets.GetInnerText(line, openParen, closeParen) + "] " + assignment;
					return true;
			}
		}

		return false;
	}
}
