/*
 * Splits one parameter declaration into its default value, name, generic arguments, base type,
 * array specifier and modifier, and rewrites named arguments in call statements by looking the
 * called method up in compiled assemblies through Mono.Cecil. ParseParameter works only on the
 * text: it strips the default value, then the name, then a trailing pointer star, then the generic
 * argument list, and finally splits the array brackets from the modifier. ResolveNamedArguments
 * visits each colon in a statement and finds the call that holds it. It resolves the receiver's
 * type and passes the argument text, with the method's parameter names and defaults, to
 * _g1544._g1574 for rewriting. The two methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Mono.Cecil;
namespace CSharpToCPlusPlus;

internal static class ParameterHelper
{
	/// <summary>
	/// Every out value is assigned on each path, and an absent part comes back as an empty string.
	/// For example, 'ref List&lt;int&gt;[] items = null' gives defaultValue 'null', name 'items'
	/// and typeArguments '&lt;int&gt;', and leaves 'ref List[]' for the array and modifier split
	/// below.
	/// </summary>
	public static void ParseParameter(string declaration, out string name, out string typeArguments, out string baseTypeName, out string arraySpecifier, out string modifier, out bool wasVoidPointer, out string defaultValue, out bool isArgList, out bool inModifierWasRemoved)
	{
		inModifierWasRemoved = false;

		int equalsSignIndex = declaration.IndexOf('=');

		if (equalsSignIndex > -1 && !_g410._g429(declaration, equalsSignIndex, _g408.Round))
		{
			defaultValue = declaration.Substring(equalsSignIndex + 1).Trim();
			declaration = declaration.Substring(0, equalsSignIndex).TrimEnd();
		}
		else
			defaultValue = "";

		// Whatever _g3047._g3054 returns for the end of the declaration is treated as the name,
		// and the text before it is the modifier and type.
		string parameterName = _g3047._g3054(declaration, -1);

		// __arglist has no separate type or name, so every part is filled with fixed values and
		// parsing stops here.
		if (parameterName == "__arglist")
		{
			isArgList = true;
			name = parameterName;
			baseTypeName = "__arglist";
			typeArguments = "";
			arraySpecifier = "";
			modifier = "";
			wasVoidPointer = false;
			return;
		}
		else
			isArgList = false;

		string modifierAndTypePart = declaration.Substring(0, declaration.Length - parameterName.Length).Trim();

		// When nothing precedes that token, the whole declaration is kept as the type and the name
		// is empty.
		if (modifierAndTypePart.Length == 0)
		{
			name = "";
			modifierAndTypePart = declaration;
		}
		else
			name = parameterName;

		bool hasPointer;
		// Trailing stars and spaces are stripped so that generic and array parsing see the bare
		// type. The star is added back to baseTypeName at the end, unless the void-pointer branch
		// clears the flag.
		if (_g1083._g1088(modifierAndTypePart, '*'))
		{
			modifierAndTypePart = modifierAndTypePart.TrimEnd('*', ' ');
			hasPointer = true;
		}
		else
			hasPointer = false;

		// A type starting with '(' is left whole in the type text, and no generic arguments are
		// split from it.
		if (_g1083._g1087(modifierAndTypePart, '('))
		{
			typeArguments = "";
			_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.TupleParameter);
		}
		else // not a tuple
		{
			int angleBracketIndex;

			// With App._g15 set, generic arguments open with '(Of ' instead of '<', and a
			// different helper finds their close.
			if (App._g15)
				angleBracketIndex = Copyright_LorriVik_g3466._g3519(modifierAndTypePart, "(Of ", 0, false, true);
			else
				angleBracketIndex = Copyright_LorriVik_g3466._g3519(modifierAndTypePart, '<', 0);

			if (angleBracketIndex > -1)
			{
				int closeAngleBracketIndex;

				if (App._g15)
					closeAngleBracketIndex = _g410._g418(modifierAndTypePart, angleBracketIndex);
				else
					closeAngleBracketIndex = _g410._g440(modifierAndTypePart, angleBracketIndex);

				// Arguments followed by '.' belong to an outer part of a nested name such as
				// 'Outer<T>.Inner'. They stay in the type text, and typeArguments is empty.
				if (closeAngleBracketIndex > -1)
					if (closeAngleBracketIndex + 1 >= modifierAndTypePart.Length || Copyright_LorriVik_g3466._g3535(modifierAndTypePart, closeAngleBracketIndex + 1) != '.')
					{
						// The extracted text includes both brackets and is cut out of the type, so
						// array brackets still follow the base name: 'List<int>[]' becomes
						// 'List[]'.
						typeArguments = modifierAndTypePart.Substring(angleBracketIndex, 1 + closeAngleBracketIndex - angleBracketIndex);

						if (closeAngleBracketIndex != modifierAndTypePart.Length - 1)
							modifierAndTypePart = modifierAndTypePart.Substring(0, angleBracketIndex) + modifierAndTypePart.Substring(closeAngleBracketIndex + 1);
						else
							modifierAndTypePart = modifierAndTypePart.Substring(0, angleBracketIndex);
					}
					else
						typeArguments = "";
				else
					typeArguments = "";
			}
			else
				typeArguments = "";

		} // else not a tuple

		// A pointer to the type held in _g628._g685 becomes a plain object parameter.
		// wasVoidPointer reports the substitution, and clearing the pointer flag stops a star from
		// being appended.
		if (hasPointer && modifierAndTypePart == _g628._g685)
		{
			hasPointer = false;
			baseTypeName = "Object";
			arraySpecifier = "";
			modifierAndTypePart = "object";
			wasVoidPointer = true;
			modifier = "";
		}
		else
		{
			// The modifier is the text before what _g1658._g1673 returns, so that result is
			// expected to be a suffix. If it returns 'List[]' for 'ref List[]', the result is
			// array specifier '[]', base type 'List' and modifier 'ref'.
			string baseTypePlusArraySpecifier = _g1658._g1673(modifierAndTypePart);

			// Only the first '[' splits, so a specifier such as '[][]' stays whole in
			// arraySpecifier.
			int openSquareBracketIndex = baseTypePlusArraySpecifier.IndexOf('[');

			if (openSquareBracketIndex > -1)
			{
				arraySpecifier = baseTypePlusArraySpecifier.Substring(openSquareBracketIndex);
				baseTypeName = baseTypePlusArraySpecifier.Substring(0, openSquareBracketIndex).Trim();
			}
			else
			{
				arraySpecifier = "";
				baseTypeName = baseTypePlusArraySpecifier;
			}

			wasVoidPointer = false;
			modifier = modifierAndTypePart.Substring(0, modifierAndTypePart.Length - baseTypePlusArraySpecifier.Length).Trim();

			// A dropped 'in' is reported to the caller through inModifierWasRemoved, while a
			// dropped 'ref readonly' is reported to _g3238 instead.
			if (modifier == "in")
			{
				modifier = "";
				inModifierWasRemoved = true;
			}
			else if (modifier == "ref readonly")
			{
				modifier = "";
				_g3238.Copyright_LorriVik_g3261(Copyright_LorriVik_g481.RefReadOnlyParameter);
			}
		}

		if (hasPointer)
			baseTypeName += "*";
	}

	/// <summary>
	/// Rewrites named arguments in place and stops at the first call it cannot resolve, setting the
	/// out flag. Early returns leave the flag false and the statement as rewritten so far. These
	/// happen on no colon, on App._g58, or on a statement starting with the _g628._g648 text under
	/// App._g23 or App._g22.
	/// </summary>
	public static void ResolveNamedArguments(ref string statement, out bool unresolvedNamedArgumentFound)
	{
		unresolvedNamedArgumentFound = false;

		if (statement.IndexOf(':') == -1)
			return;

		if (App._g23)
		{
			if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(statement, 0, _g628._g648, true, false, true))
				return;

			if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(statement, 0, "await " + _g628._g648, true, false, true))
				return;
		}
		else if (App._g22)
		{
			if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(statement, 0, _g628._g648, true, false, true))
				return;

			if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(statement, 0, "await " + _g628._g648, true, false, true))
				return;
		}

		bool unresolvedNamedArgument = false;
		int colonIndex = -1;

		// Each search starts one past colonIndex. After a call is handled, colonIndex is its
		// closing parenthesis, so colons inside that call are not visited again.
		while ((colonIndex = Copyright_LorriVik_g3466._g3519(statement, ':', colonIndex + 1)) > -1)
		{
			if (App._g58)
				return;

			if (colonIndex == statement.Length - 1)
				return;

			if (statement[colonIndex + 1] == ':')
			{
				colonIndex++; // skip the '::' operator
				continue;
			}

			// If no opening parenthesis is found for this colon, the method returns and later
			// colons are not examined.
			int openParenthIndex = _g410._g417(statement, colonIndex, _g408.Round);

			if (openParenthIndex == -1)
				return;

			// A '?' between the parenthesis and the colon makes the colon part of a ternary. Such
			// a colon is passed over, and the loop moves to the next colon.
			int questionMarkIndex = Copyright_LorriVik_g3466._g3519(statement, '?', openParenthIndex);

			if (!(questionMarkIndex > -1 && questionMarkIndex < colonIndex))
			{ // The colon was not part of a conditional expression
				string methodName = _g3047._g3053(statement, openParenthIndex - 1);

				if (methodName.Length == 0)
				{
					unresolvedNamedArgument = true;
					break;
				}

				// The call must go through a member access, with '.' directly before the method
				// name and text before it, as in 'obj.Run(count: 1)'. A bare 'Run(count: 1)'
				// counts as unresolved.
				int dotIndex = openParenthIndex - methodName.Length - 1;

				if (dotIndex < 1 || statement.Substring(dotIndex, 1) != ".")
				{
					unresolvedNamedArgument = true;
					break;
				}

				string classInstanceInvokingMethod = Copyright_LorriVik_g3641._g3703(statement, dotIndex, _g3639.None);

				if (classInstanceInvokingMethod.Length == 0)
				{
					unresolvedNamedArgument = true;
					break;
				}

				// Only the simple name of the receiver's type is used to list candidate
				// namespaces. A namespace is tried only when _g3930's check accepts its qualified
				// name against that type.
				string typeOfClassInstance = _g4670._g4317._g3625(classInstanceInvokingMethod);

				if (typeOfClassInstance.Length == 0)
				{
					unresolvedNamedArgument = true;
					break;
				}

				string typeName = Copyright_LorriVik_g3641._g3688(typeOfClassInstance);

				List<string> namespaces = _g580._g590(typeName);
				bool argumentsWereResolved = false;

				for (int i = 0; i < namespaces.Count; i++)
				{
					string fullyQualifiedName = namespaces[i] + "." + typeName;

					if (_g3930.Copyright_LorriVik_g4046(typeOfClassInstance, fullyQualifiedName))
					{
						// Each assembly location for the namespace is tried in turn. Empty
						// locations, assemblies that fail to load, and assemblies without the type
						// or method are skipped.
						foreach (string assemblyLocation in _g580.Copyright_LorriVik_g591(namespaces[i]))
						{
							if (assemblyLocation.Length == 0)
								continue;

							AssemblyDefinition assemblyDefinition = _g704.Copyright_LorriVik_g756(assemblyLocation);

							if (assemblyDefinition == null)
								continue;

							TypeDefinition typeDefinition = assemblyDefinition.MainModule.GetType(fullyQualifiedName);

							if (typeDefinition == null)
								continue;

							MethodDefinition methodDefinition = null;

							// Only the first method with a matching name is taken, so other
							// overloads are never checked.
							foreach (MethodDefinition method in typeDefinition.Methods)
							{
								if (method.Name == methodName)
								{
									methodDefinition = method;
									break;
								}
							}

							if (methodDefinition == null)
								continue;

							// Only public, protected or protected-internal methods qualify.
							// Special-name methods and methods without parameters are skipped.
							if (!methodDefinition.IsPublic && !methodDefinition.IsFamily && !methodDefinition.IsFamilyOrAssembly)
								continue;

							if (methodDefinition.IsSpecialName)
								continue;

							Mono.Collections.Generic.Collection<ParameterDefinition> parameters = methodDefinition.Parameters;

							if (parameters.Count == 0)
								continue;

							string argumentStr = _g410._g415(statement, openParenthIndex);

							// The method is accepted only when the argument count lies between its
							// required parameter count and its total parameter count.
							int argumentCount = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(argumentStr, ',', false).Length;
							if (argumentCount > parameters.Count || argumentCount < parameters.Count(p => !p.IsOptional))
								continue;

							// Each entry carries only the parameter name and, for an optional
							// parameter, the default value from _g704._g769.
							List<_g4502> parameterTypes = new List<_g4502>();

							for (int k = 0; k < parameters.Count; k++)
							{
								string defaultValue;

								if (parameters[k].IsOptional)
									defaultValue = _g704._g769(parameters[k]);
								else
									defaultValue = "";

								parameterTypes.Add(new _g4502(parameters[k].Name, "", "", "", defaultValue, false, false, new Copyright_LorriVik_g971(), false));
							}

							string parameterList = argumentStr;
							int parameterListLength = parameterList.Length;
							List<int> resolveIndexes;
							bool hasOutKeyword;

							// On success, the original argument text, whose length was saved
							// before rewriting, is replaced just after '(' and the search over
							// namespaces ends.
							if (_g1544._g1574(ref parameterList, parameters.Count, parameterTypes, out resolveIndexes, out hasOutKeyword))
							{
								statement = _g1083._g1085(statement, openParenthIndex + 1, parameterListLength, parameterList);
								argumentsWereResolved = true;
								break;
							}
						}

						if (argumentsWereResolved)
							break;
					}
				}

				// Whether or not the call was resolved, scanning resumes after its closing
				// parenthesis. If that parenthesis is missing, the method returns.
				int closeParenthesisIndex = _g410._g418(statement, openParenthIndex);

				if (closeParenthesisIndex == -1)
					return;

				colonIndex = closeParenthesisIndex;

			} // end of -- if (!(questionMarkIndex > -1 && questionMarkIndex < colonIndex))

		}

		if (unresolvedNamedArgument)
			unresolvedNamedArgumentFound = true;
	}

} // class
