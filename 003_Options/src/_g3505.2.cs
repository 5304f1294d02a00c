/*
 * Infers a data type, a type-argument string and an array suffix for a source expression by trying
 * a fixed sequence of recognizers, where the first one that succeeds supplies the answer. _g3188
 * is the entry point. It trims and normalizes the text, checks a literal-kind cache and one of two
 * result caches chosen by alternateScope, and strips prefix and postfix operators. It then calls
 * the private helpers below (collection conversions, type objects, brace initializers, If/IIf
 * calls, ternary and null-coalescing operators) and other recognizers in order. Helpers that type
 * a subexpression call _g3188 again, so nested elements and branches go through the same pipeline
 * and fill the same caches, keyed by the original trimmed text.
 */
using System;
using System.Collections.Generic;

internal static partial class _g3505
{
	/// <summary>Determines the data type of an expression.</summary>
	/// <param name="expression">the expression; trimmed.</param>
	/// <param name="dataType">assigned the expression's data type, otherwise an empty string.</param>
	/// <param name="typeArguments">assigned the data type's type arguments, otherwise an empty string.</param>
	/// <param name="arraySuffix">assigned the data type's array suffix, otherwise an empty string.</param>
	/// <param name="searchFurther">(optional) passed on to the search through declarations.</param>
	/// <param name="alternateScope">(optional) uses the alternate type settings and cache.</param>
	/// <returns><c>true</c> if the specified expression was assigned a recognized data type, otherwise <c>false</c>.</returns>
	public static bool _g3188(string expression, out string dataType, out string typeArguments, out string arraySuffix, bool searchFurther = false, bool alternateScope = false)
	{
		// The out values start empty, so every early false return leaves all three as empty
		// strings.
		dataType = "";
		typeArguments = "";
		arraySuffix = "";
		
		// Trimming happens before the cache key is captured, so " x" and "x" share one cache
		// entry.
		expression = expression.Trim();
		if (expression.Length == 0)
			return false;
		
		string originalExpression = expression;
		
		_g233 typeContext;
		// When App._g58 is false, an alternateScope request returns false before any cache is
		// read. Otherwise typeContext is App._g114 only when both flags are set, and App._g113 in
		// every other case.
		if (App._g58)
		{
			if (alternateScope)
				typeContext = App._g114;
			else
				typeContext = App._g113;
		}
		else
		{
			typeContext = App._g113;
			if (alternateScope)
				return false;
		}
		
		bool literalChecked;
		_g230 cachedLiteral;
		// _g3532 is shared by both scopes and maps text to a literal kind. A stored _g230.None
		// means an earlier call found no literal, so literalChecked lets the later literal test be
		// skipped. Any other kind answers at once, with empty type arguments and suffix.
		if (_g3532.TryGetValue(originalExpression, out cachedLiteral))
		{
			if (cachedLiteral == _g230.None)
				literalChecked = true;
			else
			{
				dataType = _g3582(cachedLiteral, typeContext);
				return true;
			}
		}
		else
			literalChecked = false;
		
		// The two scopes keep separate result caches so their answers never mix. A null entry
		// marks text already known to be unrecognized, which returns false without re-parsing.
		Dictionary<string, _g363> cache;
		if (alternateScope)
			cache = _g3534;
		else
			cache = _g3533;
		_g363 cached;
		if (cache.TryGetValue(originalExpression, out cached))
		{
			if (cached == null)
				return false;
			dataType = cached._g164;
			typeArguments = cached._g364;
			arraySuffix = cached._g165;
			return true;
		}
		
		// Normalization touches only the working copy; originalExpression stays the cache key for
		// every Add below.
		_g3550(ref expression);
		if (expression.Length == 0)
			return false;
		// This match is cached as null, so a later call with the same text fails at the cache
		// lookup.
		if (expression == _g2549._g2592)
		{
			cache.Add(originalExpression, null);
			return false; // not recognized
		}
		
		// Under App._g40, "::" and "->" become ".", so later checks that look for '.' treat "a->b"
		// as "a.b".
		if (App._g40)
			expression = expression.Replace("::", ".").Replace("->", ".");
		
		bool hasUnaryOperator = false;
		
		// _g194 gives the open parenthesis that matches the final ')'. When something precedes it,
		// "!(a && b)" yields prefix "!" and a Boolean type, and "~(x)" yields Int. These early
		// answers are not cached.
		if (_g3044._g3047(expression, ')'))
		{
			int openParenIndex = Copyright_LorriVik_g181._g194(expression, expression.Length - 1);
			if (openParenIndex > 0)
			{
				string prefix = expression.Substring(0, openParenIndex).TrimEnd();
				if (prefix == "!")
				{
					dataType = _g3582(_g230.Boolean, typeContext);
					return true;
				}
				if (prefix == "~")
				{
					dataType = _g3582(_g230.Int, typeContext);
					return true;
				}
			}
		}
		// A leading "++" or "--" is removed without marking the operand. A single sign is removed,
		// sets hasUnaryOperator, and the rest is normalized again. Later, a sign on a result with
		// no type arguments or suffix turns a type accepted by _g3563 into Int.
		if (expression[0] == '+')
		{
			if (_g3044._g3048(expression, "++"))
				expression = expression.Substring(2).TrimStart();
			else
			{
				expression = expression.Substring(1).TrimStart();
				if (expression.Length == 0)
					return false;
				
				hasUnaryOperator = true;
				
				_g3550(ref expression);
			}
		}
		else if (expression[0] == '-')
		{
			if (_g3044._g3048(expression, "--"))
				expression = expression.Substring(2).TrimStart();
			else
			{
				expression = expression.Substring(1).TrimStart();
				if (expression.Length == 0)
					return false;
				
				hasUnaryOperator = true;
				
				_g3550(ref expression);
			}
		}
		else if (expression[0] == '~')
		{
			// A leading '~' sets hasUnaryOperator, so its operand gets the same Int replacement as
			// unary plus and minus.
			expression = expression.Substring(1).TrimStart();
			if (expression.Length == 0)
				return false;
			
			hasUnaryOperator = true;
			
			_g3550(ref expression);
		}
		else if (App._g54 && Copyright_LorriVik_g3076._g3100(expression, 0, "Not", false, false, true))
		{
			// Stripping "Not" does not set hasUnaryOperator, so the operand's own type is
			// reported.
			expression = expression.Substring("Not".Length).TrimStart();
			_g3550(ref expression);
			if (expression.Length == 0)
				return false;
		}
		else if (App.Copyright_LorriVik_g36)
		{
			if (expression[0] == '*' || expression[0] == '&')
			{
				// In this branch a leading '*' or '&' is dropped and the operand is typed in its
				// place.
				expression = expression.Substring(1).TrimStart();
				_g3550(ref expression);
				if (expression.Length == 0)
					return false;
			}
		}
		
		bool hasTrailingIncrement; // does it have a trailing ++ operator or trailing -- operator?
		// Under App._g35 trailing "++" and "--" stay in place. Otherwise TrimEnd removes every
		// trailing '+' or '-', so "i++" becomes "i". hasTrailingIncrement can later type an
		// unresolved, assignment-free expression as Int.
		if (App._g35)
		{
			hasTrailingIncrement = false;
		}
		else if (_g3044._g3050(expression, "++"))
		{
			expression = expression.TrimEnd('+');
			if (expression.Length == 0)
				return false;
			hasTrailingIncrement = true;
		}
		else if (_g3044._g3050(expression, "--"))
		{
			expression = expression.TrimEnd('-');
			if (expression.Length == 0)
				return false;
			hasTrailingIncrement = true;
		}
		else
			hasTrailingIncrement = false;
		
		if (App._g38 || App.Copyright_LorriVik_g21)
		{
			// For "default(T)", the text inside the first parentheses goes to a _g3245 method that
			// fills all three outs. This result is returned without caching, and empty parentheses
			// fall through.
			if (expression.IndexOf('(') > -1 && _g3044._g3048(expression, "default("))
			{
				int defaultOpenIndex = expression.IndexOf('(');
				string defaultArgument = Copyright_LorriVik_g181._g187(expression, defaultOpenIndex);
				if (defaultArgument.Length > 0)
				{
					_g3245.Copyright_LorriVik_g3286(defaultArgument, out dataType, out typeArguments, out arraySuffix);
					return true;
				}
			}
		}
		
		// A sign applied to a plain result (no type arguments, no suffix) becomes Int unless
		// App._g39 is set. The adjusted value is what gets cached.
		if (_g3600(expression, out dataType, out typeArguments, out arraySuffix))
		{
			if (!App._g39)
			{
				if (typeArguments.Length == 0 && arraySuffix.Length == 0)
				{
					if (hasUnaryOperator && _g3563(dataType))
						dataType = _g3582(_g230.Int, typeContext);
				}
			}
			
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			
			return true;
		}
		
		// && binds tighter than ||. The test therefore reads: lowercase "new " but not "new {",
		// or, under App._g39, capitalized "New " but not "New {". Anonymous-object forms are left
		// to later recognizers.
		if (_g3044._g3048(expression, "new ") && !_g3044._g3048(expression, "new {") || App._g39 && _g3044._g3048(expression, "New ") && !_g3044._g3048(expression, "New {"))
		{
			if (_g3599(expression, out dataType, out typeArguments, out arraySuffix))
			{
				cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
				return true;
			}
		}
		
		if (App._g55)
		{
			// The text must start with a type keyword immediately followed by '(', the matching
			// ')' must be the last character, and _g3574 must accept the word. So "K(a)" qualifies
			// and "K(a).b" does not.
			string typeKeyword = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(expression, 0);
			if (typeKeyword.Length > 0 && expression.Length > typeKeyword.Length && Copyright_LorriVik_g3076._g3138(expression, typeKeyword.Length) == '(') // type keyword in identifier form that is invoked as a method
			{
				int keywordOpenIndex = expression.IndexOf('(', typeKeyword.Length);
				if (Copyright_LorriVik_g181._g189(expression, keywordOpenIndex) == expression.Length - 1 && _g3574(typeKeyword)) // method closes and is end of expression, and identifier is a recognized type keyword
				{
					dataType = typeKeyword;
					cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
					return true;
				}
			}
		}
		
		// Initializers are tried first. If/IIf calls are tried only under App._g54 with a '('
		// present, and type objects after that. Type-object results never carry type arguments or
		// a suffix.
		if (_g3590(expression, typeContext, out dataType, out typeArguments, out arraySuffix))
		{
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			return true;
		}
		
		if (App._g54 && expression.IndexOf('(') > -1 &&
		    Copyright_LorriVik_g3591(expression, typeContext, out dataType, out typeArguments, out arraySuffix))
		{
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			return true;
		}
		
		if (_g3589(expression, out dataType))
		{
			cache.Add(originalExpression, new _g363(dataType, "", ""));
			return true;
		}
		
		// A cast is assumed when the text before the final parenthesized group, with leading '!'
		// and spaces removed, equals what _g3309 extracts at that open parenthesis. isCast and
		// isQuery keep the operator and declaration checks below from misreading such text.
		bool isCast = false;
		if (_g3044._g3047(expression, ')'))
		{
			int castOpenIndex = Copyright_LorriVik_g181._g194(expression, expression.Length - 1);
			if (castOpenIndex > 0)
			{
				string castPrefix = expression.Substring(0, castOpenIndex).TrimEnd();
				if (castPrefix.Length > 0 && castPrefix.TrimStart(new char[] { '!', ' ' }) == _g3245._g3309(expression, castOpenIndex, _g3243.None))
					isCast = true;
			}
		}
		
		bool isQuery; // from or aggregate query?
		// Under App._g35 a query starts with "from " or "aggregate ". Under App._g38 only "from "
		// counts, and in every other case nothing does.
		if (App._g35)
			isQuery = Copyright_LorriVik_g3076._g3100(expression, 0, "from ", false, false, false) || Copyright_LorriVik_g3076._g3100(expression, 0, "aggregate ", false, false, false);
		else if (App._g38)
			isQuery = _g3044._g3048(expression, "from ");
		else
			isQuery = false;
		
		bool notRecognizable;
		// Only text containing '?' reaches the operator helpers: null-coalescing first (App._g48),
		// then ternary. If the ternary helper parsed both branches but typed neither,
		// notRecognizable caches the failure as null.
		if (!isQuery && !isCast && expression.IndexOf('?') > -1)
		{
			if (App._g48 && _g3593(expression, out dataType, out typeArguments, out arraySuffix))
			{
				cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
				return true;
			}
			
			if (_g3592(expression, out dataType, out typeArguments, out arraySuffix, out notRecognizable))
			{
				cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
				return true;
			}
			
			if (notRecognizable)
			{
				cache.Add(originalExpression, null);
				return false;
			}
		}
		
		bool noAssignment;
		// noAssignment is true when _g3122 finds no '='. It is passed by ref, so _g3595 may update
		// it before the Int fallback further down reads it.
		if (Copyright_LorriVik_g3076._g3122(expression, '=', 0) != -1)
			noAssignment = false;
		else
			noAssignment = true;
		if (!isQuery && // not part of a query
			!isCast && // not a cast operation
			_g3595(expression, typeContext, ref noAssignment, out dataType, out typeArguments, out arraySuffix, searchFurther))
		{
			// The cache entry keeps empty type arguments and suffix, so a later cache hit for this
			// text returns only the data type.
			cache.Add(originalExpression, new _g363(dataType, "", ""));
			return true;
		}

		_g230 literalKind;
		// The literal test runs at most once per original text, since its outcome, including None,
		// is recorded in _g3532. A found literal returns immediately and never enters the result
		// cache. Under App._g39 the literal kind is kept even with a sign; otherwise a signed kind
		// accepted by _g3563 becomes Int.
		if (!literalChecked)
		{
			literalKind = _g3587(expression, isQuery);
			if (literalKind != _g230.None)
			{
				if (App._g39)
					dataType = _g3582(literalKind, typeContext);
				else if (hasUnaryOperator && _g3563(literalKind)) // unary plus or unary minus
					dataType = _g3582(_g230.Int, typeContext);
				else
					dataType = _g3582(literalKind, typeContext);
				
				if (!_g3532.ContainsKey(originalExpression))
					_g3532.Add(originalExpression, literalKind);
				
				return true;
			}
			
			if (!_g3532.ContainsKey(originalExpression))
				_g3532.Add(originalExpression, _g230.None);
		}

		if (App._g48)
		{
			// Query typing is tried only for text flagged as a query, and only under App._g48.
			if (isQuery && Copyright_LorriVik_g3596(expression, out dataType, out typeArguments, out arraySuffix))
			{
				cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
				return true;
			}
		}
		
		// Collection conversions are tried only when App._g24 is false and a '.' is present.
		if (!App._g24 &&
		    expression.IndexOf('.') > -1 && _g3588(expression, typeContext, out dataType, out typeArguments, out arraySuffix))
		{
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			return true;
		}

		// Text ending in "." plus the configured field name is rewritten by _g3333 before the
		// declaration lookup.
		if (expression.IndexOf('.') > -1 && _g3044._g3050(expression, "." + HelperClassesCPlusToJava.RefArgValueFieldName))
			expression = _g3245._g3333(expression);

		// Bare text with no '(' or '[' that _g830 accepts fails here without a cache entry.
		if (expression.IndexOf('(') == -1 && expression.IndexOf('[') == -1 && _g830.Copyright_LorriVik_g846(expression))
			return false;

		// The declaration lookup goes through _g4015, using _g3189 for the alternate scope and its
		// own _g3188 otherwise. As in the first recognizer, a sign on a plain type accepted by
		// _g3563 gives Int outside App._g39.
		if (alternateScope && Copyright_LorriVik_g4136._g4015._g3189(expression, out dataType, out typeArguments, out arraySuffix) ||
			!alternateScope && Copyright_LorriVik_g4136._g4015._g3188(expression, out dataType, out typeArguments, out arraySuffix))
		{
			if (!App._g39)
			{
				if (typeArguments.Length == 0 && arraySuffix.Length == 0)
				{
					if (hasUnaryOperator && _g3563(dataType))
						dataType = _g3582(_g230.Int, typeContext);
				}
			}
			
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			return true;
		}

		if (_g620._g718(expression, out dataType, out typeArguments, out arraySuffix))
		{
			// The array suffix from _g620 is stored in the cache along with the type arguments.
			cache.Add(originalExpression, new _g363(dataType, typeArguments, arraySuffix));
			return true;
		}

		string memberType;
		// Under App._g35 a member type found by _g3598 is cached with empty type arguments and
		// suffix.
		if (App._g35 && _g3598(expression, typeContext, out memberType))
		{
			dataType = memberType;
			cache.Add(originalExpression, new _g363(dataType, "", ""));
			return true;
		}
		
		// This is the last-resort Int and requires noAssignment. Under App._g35 only a leading
		// sign counts. Elsewhere a trailing increment counts too, so an unresolved "i++" is typed
		// as Int.
		if (noAssignment && (App._g35 && hasUnaryOperator /* unary plus or unary minus */ ||
			!App._g35 && (hasUnaryOperator /* unary plus or unary minus */ || hasTrailingIncrement /* trailing ++ or -- operator */)))
		{
			dataType = _g3582(_g230.Int, typeContext);
			cache.Add(originalExpression, new _g363(dataType, "", ""));
			return true;
		}
		
		// The second literal test mirrors the earlier one, but its result is cached nowhere.
		literalKind = Copyright_LorriVik_g3586(expression);
		if (literalKind != _g230.None)
		{
			if (App._g39)
				dataType = _g3582(literalKind, typeContext);
			else if (hasUnaryOperator && _g3563(literalKind)) // unary plus or unary minus
				dataType = _g3582(_g230.Int, typeContext);
			else
				dataType = _g3582(literalKind, typeContext);
			return true;
		}
		
		// Every recognizer failed, so a null entry makes the next call with this text fail at
		// once.
		cache.Add(originalExpression, null);

		return false;
	}
	
	#region static collection conversion methods

	/// <summary>
	/// Types collection-conversion members by their ending. Under App._g37, ".toByteArray()" and
	/// ".toCharArray()" give byte and char with "[]". ".ToDictionary" and ".ToList" give Dictionary
	/// and List with object type arguments, and ".ToArray" gives an object array.
	/// </summary>
	private static bool _g3588(string expression, _g233 typeContext, out string dataType, out string typeArguments, out string arraySuffix)
	{
		dataType = "";
		typeArguments = "";
		arraySuffix = "";
		
		if (expression.IndexOf('.') > -1)
		{
			if (expression[expression.Length - 1] == ')')
			{
				if (App._g37)
				{
					if (_g3044._g3050(expression, ".toByteArray()"))
					{
						dataType = "byte";
						arraySuffix = "[]";
						return true;
					}
					if (_g3044._g3050(expression, ".toCharArray()"))
					{
						dataType = "char";
						arraySuffix = "[]";
						return true;
					}
				}
				
				int openIndex = Copyright_LorriVik_g181._g194(expression, expression.Length - 1);
				if (openIndex > -1)
				{
					string methodName = expression.Substring(0, openIndex).Trim();
					if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(methodName) || _g3245._g3309(expression, openIndex, _g3243.None).Trim() == methodName)
					{
						if (_g3044._g3050(methodName, ".ToDictionary"))
						{
							dataType = "Dictionary";
							if (App._g42 || App._g43)
								typeArguments = "<object, object>";
							else if (App._g39)
								typeArguments = "(Of Object, Object)";
							else
								typeArguments = "<Object, Object>";
							return true;
						}
						if (_g3044._g3050(methodName, ".ToList"))
						{
							dataType = "List";
							if (App._g42 || App._g43)
								typeArguments = "<object>";
							else if (App._g39)
								typeArguments = "(Of Object)";
							else
								typeArguments = "<Object>";
							return true;
						}
						if (_g3044._g3050(methodName, ".ToArray"))
						{
							dataType = _g3582(_g230.Object, typeContext);
							if (App._g39)
								arraySuffix = "()";
							else
								arraySuffix = "[]";
							return true;
						}
					}
				}
			}
			else if (App._g35)
			{
				// Under App._g35 the same endings are accepted without call parentheses, as in
				// "x.ToList".
				if (_g3044._g3050(expression, ".ToDictionary"))
				{
					dataType = "Dictionary";
					if (App.Copyright_LorriVik_g21)
						typeArguments = "<object, object>";
					else
						typeArguments = "<Object, Object>";
					return true;
				}
				if (_g3044._g3050(expression, ".ToList"))
				{
					dataType = "List";
					if (App.Copyright_LorriVik_g21)
						typeArguments = "<object>";
					else
						typeArguments = "<Object>";
					return true;
				}
				if (_g3044._g3050(expression, ".ToArray"))
				{
					dataType = _g3582(_g230.Object, typeContext);
					arraySuffix = "[]";
					return true;
				}
			}
		}
		
		return false;
	}
	
	#endregion
	
	#region static type objects

	/// <summary>
	/// Recognizes expressions that yield a type object, each form gated by its own flag. These are
	/// a ".GetType" ending, an argument-free GetType() call, GetType(x) with one argument,
	/// typeof(...), a ".class" ending and typeid(...). Each success returns a fixed type name and
	/// no type arguments.
	/// </summary>
	private static bool _g3589(string expression, out string dataType)
	{
		dataType = "";
		
		if (App._g35 && _g3044._g3050(expression, ".GetType"))
		{
			dataType = "System.Type";
			return true;
		}
		
		if (App._g48 && _g3044._g3047(expression, ')'))
		{
			int openIndex = Copyright_LorriVik_g181._g194(expression, expression.Length - 1);
			// "x.GetType()" passes this test, while "x.GetType(y)" fails because the text between
			// the parentheses is not empty.
			if (openIndex > -1 && Copyright_LorriVik_g181._g187(expression, openIndex, expression.Length - 1).Length == 0) // no argument
			{
				string methodName = expression.Substring(0, openIndex).Trim();
				if (_g3044._g3050(methodName, ".GetType") || methodName == "GetType")
				{
					dataType = "System.Type";
					return true;
				}
			}
		}
		
		if (App._g54 && _g3044._g3047(expression, ')') && _g3044._g3048(expression, "GetType("))
		{
			int openIndex = expression.IndexOf('(');
			int closeIndex = Copyright_LorriVik_g181._g189(expression, openIndex);
			if (closeIndex == expression.Length - 1)
			{
				string argument = Copyright_LorriVik_g181._g187(expression, openIndex, closeIndex);
				// The argument is split on ',' and must form exactly one piece, so "GetType(a, b)"
				// is rejected.
				if (argument.Length > 0 && Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(argument, ',', false).Length == 1)
				{
					dataType = "System.Type";
					return true;
				}
			}
		}
		
		if (App._g57 && _g3044._g3047(expression, ')') && _g3044._g3048(expression, "typeof("))
		{
			int openIndex = expression.IndexOf('(');
			// The ')' matching the first '(' must be the final character, so "typeof(A).Name" is
			// not typed here.
			if (Copyright_LorriVik_g181._g189(expression, openIndex) == expression.Length - 1)
			{
				dataType = "System.Type";
				return true;
			}
		}
		
		if (App.Copyright_LorriVik_g56 && _g3044._g3050(expression, ".class"))
		{
			dataType = "java.lang.Class";
			return true;
		}
		
		if (App._g40 && _g3044._g3047(expression, ')') && _g3044._g3048(expression, "typeid("))
		{
			int openIndex = expression.IndexOf('(');
			if (Copyright_LorriVik_g181._g189(expression, openIndex) == expression.Length - 1)
			{
				dataType = "std::type_info";
				return true;
			}
		}

		return false;
	}
	
	#endregion
	
	#region static object initializers and array initializers

	/// <summary>
	/// Types a brace initializer from its first element and adds a rank suffix based on how many
	/// '{' open it. The element is typed through _g3188. An element that cannot be typed still
	/// succeeds as Object.
	/// </summary>
	private static bool _g3590(string expression, _g233 typeContext, out string dataType, out string typeArguments, out string arraySuffix)
	{
		dataType = "";
		typeArguments = "";
		arraySuffix = "";
		
		// The helper is entered when the text starts with '{' or, under App._g38, when the _g3045
		// form starts with the _g2549 constant followed by '['.
		if (expression[0] == '{' || App._g38 && expression.IndexOf('[') > -1 && _g3044._g3048(_g3044._g3045(expression), _g2549.Copyright_LorriVik_g2586 + "["))
		{
			string initializer;
			
			bool endsWithBracket = false;
			
			// Under App._g38 the text after the bracket pair must start with '{'. When that text
			// ends with ']', endsWithBracket suppresses every suffix.
			if (App._g38)
			{
				int bracketIndex = expression.IndexOf('[');
				if (bracketIndex > -1)
				{
					int closeIndex = Copyright_LorriVik_g181._g189(expression, bracketIndex);
					if (closeIndex == -1)
						return false;
					initializer = expression.Substring(closeIndex + 1).TrimStart();
					if (!_g3044.Copyright_LorriVik_g3046(initializer, '{'))
						return false;
					endsWithBracket = _g3044._g3047(initializer, ']');
				}
				else
					initializer = expression;
			}
			else
				initializer = expression;
			
			// The loop walks from index 1 past whitespace. Each further '{' raises depth and moves
			// braceIndex, and the first other character stops the scan. For "{{1, 2}, {3}}", depth
			// is 2, braceIndex is 1, and the content becomes "1, 2".
			int braceIndex = 0;
			int depth = 1;
			for (int position = 1; position < initializer.Length; position++)
			{
				if (!char.IsWhiteSpace(initializer[position]))
				{
					if (initializer[position] != '{')
						break;
					braceIndex = position;
					depth++;
				}
			}
			string content = Copyright_LorriVik_g181._g187(initializer, braceIndex);
			if (content.Length > 0)
			{
				// Only the first comma-separated piece is typed, so later elements never affect
				// the result.
				string firstElement = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(content, ',', false)[0].Trim();
				if (!App._g35 || !_g3044._g3048(firstElement, "new With"))
				{
					// App._g83 aborts before the recursive call and returns false instead of
					// Object.
					if (App._g83)
						return false;
					string elementType, elementArguments, elementSuffix;
					if (_g3188(firstElement, out elementType, out elementArguments, out elementSuffix))
					{
						dataType = elementType;
						typeArguments = elementArguments;
						if (!endsWithBracket)
							arraySuffix = elementSuffix;
					}
					else
						dataType = _g3582(_g230.Object, typeContext);
					// The element's own suffix comes first and the rank suffix follows, built from
					// depth - 1 and ','. Under App._g35 the rank suffix uses parentheses,
					// otherwise brackets.
					if (!endsWithBracket)
					{
						if (App._g35)
							arraySuffix += "(" + Copyright_LorriVik_g3076.Copyright_LorriVik_g3146(depth - 1, ",") + ")";
						else
							arraySuffix += "[" + Copyright_LorriVik_g3076.Copyright_LorriVik_g3146(depth - 1, ",") + "]";
					}
					
					return true;
				}
			}
		}

		return false;
	}
	
	#endregion
	
	#region static VB IIf

	/// <summary>
	/// Types calls written "If(", "IIf(" or the fully qualified IIf form that have exactly three
	/// arguments, where the call spans the whole expression. The second and third arguments are
	/// typed recursively and combined. An Object branch wins at once. With equal suffixes, Double
	/// or Float beats a numeric partner, two numeric kinds widen through _g3559, and differing
	/// kinds give Object. Otherwise the first recognized branch is used, then Object.
	/// </summary>
	private static bool Copyright_LorriVik_g3591(string expression, _g233 typeContext, out string dataType, out string typeArguments, out string arraySuffix)
	{
		dataType = "";
		typeArguments = "";
		arraySuffix = "";

		if (expression.IndexOf('(') > -1)
		{
			bool isConditional = false;
			if (Copyright_LorriVik_g3076._g3100(expression, 0, "If(", false, false, App._g39))
				isConditional = true;
			else if (App._g35)
			{
				if (Copyright_LorriVik_g3076._g3100(expression, 0, "IIf(", false, false, false))
					isConditional = true;
				else
				{
					// The length check keeps the prefix comparison within the expression.
					if (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Interaction.IIf(".Length && Copyright_LorriVik_g3076._g3100(expression, 0, "Microsoft.VisualBasic.Interaction.IIf(", false, false, false))
						isConditional = true;
				}
			}

			if (isConditional) // ternary
			{
				int openIndex = expression.IndexOf('(');
				// The ')' matching the first '(' must be last, so "If(a, b, c).x" falls through to
				// later recognizers.
				if (Copyright_LorriVik_g181._g189(expression, openIndex) == expression.Length - 1) // closing parend at very end of expression
				{
					string[] arguments = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(expression, openIndex, expression.Length - 1), ',', false);
					if (arguments.Length == 3)
					{
						if (App._g83)
							return false;
						
						string truePart = arguments[1].Trim();
						string falsePart = arguments[2].Trim();
						string trueType;
						string trueArguments;
						string trueSuffix;
						bool trueRecognized = _g3188(truePart, out trueType, out trueArguments, out trueSuffix);
						// An Object true branch ends the work early, and the false branch is never
						// typed.
						_g230 trueKind = Copyright_LorriVik_g3576(trueType);
						if (trueKind == _g230.Object)
						{
							dataType = _g3582(_g230.Object, typeContext);
							arraySuffix = trueSuffix;
							return true;
						}
						if (App._g83)
							return false;
						string falseType;
						string falseArguments;
						string falseSuffix;
						bool falseRecognized = _g3188(falsePart, out falseType, out falseArguments, out falseSuffix);
						_g230 falseKind = Copyright_LorriVik_g3576(falseType);
						if (falseKind == _g230.Object)
						{
							dataType = _g3582(_g230.Object, typeContext);
							arraySuffix = falseSuffix;
							return true;
						}
						// The numeric rules apply only when both kinds are known and the suffixes
						// match. If the other branch is Double, a numeric branch gives Double, and
						// this is checked before Float. Two numeric kinds otherwise get the wider
						// kind from _g3559.
						if (trueRecognized && falseRecognized && trueKind != _g230.None && falseKind != _g230.None && trueSuffix == falseSuffix)
						{
							bool trueNumeric = _g3562(trueKind);
							bool falseNumeric = _g3562(falseKind);
							if (trueNumeric && falseKind == _g230.Double || falseNumeric && trueKind == _g230.Double)
							{
								dataType = _g3582(_g230.Double, typeContext);
								arraySuffix = trueSuffix;
								return true;
							}
							if (trueNumeric && falseKind == _g230.Float || falseNumeric && trueKind == _g230.Float)
							{
								dataType = _g3582(_g230.Float, typeContext);
								arraySuffix = trueSuffix;
								return true;
							}
							if (trueNumeric && falseNumeric)
							{
								_g230 widerKind = _g3559(trueKind, falseKind);
								dataType = _g3582(widerKind, typeContext);
								arraySuffix = trueSuffix;
								return true;
							}
							if (trueKind != falseKind)
							{
								dataType = _g3582(_g230.Object, typeContext);
								arraySuffix = trueSuffix;
								return true;
							}
						}
						
						if (trueRecognized)
						{
							dataType = trueType;
							typeArguments = trueArguments;
							arraySuffix = trueSuffix;
							return true;
						}
						if (falseRecognized)
						{
							dataType = falseType;
							typeArguments = falseArguments;
							arraySuffix = falseSuffix;
							return true;
						}
						
						// Even with neither branch typed, the call still succeeds as Object.
						dataType = _g3582(_g230.Object, typeContext); // can't usually know the outcome of a ternary operator
						return true;
					}
				}
			}
		}

		return false;
	}
	
	#endregion
	
	#region static ternary operator

	/// <summary>
	/// Types "c ? a : b" only when the operator spans the whole text. _g3122 finds the '?' and
	/// _g3274 its ':', and the operator's start and end found by _g3273 and _g3275 must be the
	/// first and last characters. Both branches are typed recursively, and an Object branch wins.
	/// Otherwise the true branch is used, then the false branch.
	/// </summary>
	private static bool _g3592(string expression, out string dataType, out string typeArguments, out string arraySuffix, out bool notRecognizable)
	{
		dataType = "";
		typeArguments = "";
		arraySuffix = "";
		notRecognizable = false;

		int questionIndex = Copyright_LorriVik_g3076._g3122(expression, '?', 0);
		if (questionIndex > -1)
		{
			int colonIndex = _g3245._g3274(expression, questionIndex);
			if (colonIndex > -1 && colonIndex > questionIndex && colonIndex + 1 < expression.Length)
			{
				int startIndex;
				_g3245._g3273(expression, questionIndex, false, out startIndex);
				if (startIndex != 0)
					return false;
				int endIndex;
				_g3245._g3275(expression, colonIndex, out endIndex);
				if (endIndex != expression.Length - 1)
					return false;
				
				// These checks reject text where the conditional sits inside a group. "(a ? b :
				// c).d" fails because the first group closes after the colon but before the end.
				// "f(a ? b : c)" fails because the last group opens after index 0 but before the
				// colon.
				if (expression[0] == '(')
				{
					int firstCloseIndex = Copyright_LorriVik_g181._g189(expression, 0);
					if (firstCloseIndex > colonIndex && firstCloseIndex < expression.Length - 1)
						return false;
				}
				if (expression[expression.Length - 1] == ')')
				{
					int lastOpenIndex = Copyright_LorriVik_g181._g194(expression, expression.Length - 1);
					if (lastOpenIndex < colonIndex && lastOpenIndex > 0)
						return false;
				}
				
				if (App._g83)
					return false;
				
				string truePart = expression.Substring(questionIndex + 1, colonIndex - questionIndex - 1).Trim();
				string falsePart = expression.Substring(colonIndex + 1).Trim();
				string trueType;
				string trueArguments;
				string trueSuffix;
				bool trueRecognized = _g3188(truePart, out trueType, out trueArguments, out trueSuffix);
				if (Copyright_LorriVik_g3576(trueType) == _g230.Object)
				{
					// The Object name always uses App._g113, even when the caller asked for the
					// alternate scope.
					dataType = _g3582(_g230.Object, App._g113);
					arraySuffix = trueSuffix;
					return true;
				}
				if (App._g83)
					return false;
				// Trailing ')' characters with no matching '(' inside the false branch are removed
				// one at a time, so "b)" becomes "b". The loop stops at the first ')' that has a
				// match.
				for (; _g3044._g3047(falsePart, ')'); falsePart = falsePart.Remove(falsePart.Length - 1, 1))
				{
					if (Copyright_LorriVik_g181._g194(falsePart, falsePart.Length - 1) != -1)
						break;
				}
				string falseType;
				string falseArguments;
				string falseSuffix;
				bool falseRecognized = _g3188(falsePart, out falseType, out falseArguments, out falseSuffix);
				if (Copyright_LorriVik_g3576(falseType) == _g230.Object)
				{
					dataType = _g3582(_g230.Object, App._g113);
					arraySuffix = falseSuffix;
					return true;
				}

				// There is no numeric widening here, unlike the If/IIf helper: the first
				// recognized branch wins.
				if (trueRecognized)
				{
					dataType = trueType;
					typeArguments = trueArguments;
					arraySuffix = trueSuffix;
					return true;
				}
				if (falseRecognized)
				{
					dataType = falseType;
					typeArguments = falseArguments;
					arraySuffix = falseSuffix;
					return true;
				}
				
				// notRecognizable is set only when both branches were parsed and neither was
				// typed, and the caller caches that case as a failure.
				notRecognizable = true;
				return false;
			}
		}

		return false;
	}
	
	#endregion
	
	#region static null-coalescing operator

	/// <summary>
	/// Types "a ?? b" from the right operand alone, and the left operand is never examined. The
	/// right part must be non-empty. Its unmatched trailing ')' characters are stripped as in the
	/// ternary helper, and the recursive _g3188 call decides the outcome.
	/// </summary>
	private static bool _g3593(string expression, out string dataType, out string typeArguments, out string arraySuffix)
	{
		dataType = "";
		typeArguments = "";
		arraySuffix = "";
		
		int operatorIndex = Copyright_LorriVik_g3076._g3122(expression, "??", 0, false, true);
		if (operatorIndex > -1 && operatorIndex + "??".Length < expression.Length)
		{
			string rightPart = expression.Substring(operatorIndex + "??".Length).Trim();
			for (; _g3044._g3047(rightPart, ')'); rightPart = rightPart.Remove(rightPart.Length - 1, 1))
			{
				if (Copyright_LorriVik_g181._g194(rightPart, rightPart.Length - 1) != -1)
					break;
			}
			if (App._g83)
				return false;
			if (_g3188(rightPart, out dataType, out typeArguments, out arraySuffix))
				return true;
		}
		return false;
	}
	
	#endregion
}
