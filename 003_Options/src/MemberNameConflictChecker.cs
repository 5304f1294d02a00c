using System;
using System.Collections.Generic;

internal class MemberNameConflictChecker
{
	private static bool IsCurrentMethodName(string name)
	{
		string methodFunctionName = _g4014._g4015._g2869();
		if (methodFunctionName.Length == 0)
		{
			return false;
		}

		string value;
		if (!_g2369._g2410(methodFunctionName, out value))
		{
			value = methodFunctionName;
		}
		// The length check stops a mapped form that is empty from being compared.
		if (value.Length > 0 && name.TrimStart('@') == value.TrimStart('@'))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Looks up the qualified key "className.name", for example "Outer.Inner". If _g2410 fails, the
	/// name is compared with itself, so any key that is found gives true. If _g2410 succeeds, the
	/// result is true only when the mapped form matches the name after '@' trimming.
	/// </summary>
	private static bool IsNestedTypeName(string name, string className)
	{
		if (Copyright_LorriVik_g4136._g4015._g3173(className + "." + name))
		{
			string trimmedName;
			if (_g2369._g2410(name, out string javaName))
			{
				trimmedName = javaName;
			}
			else
			{
				trimmedName = name;
			}

			if (name.TrimStart('@') == trimmedName.TrimStart('@'))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Constructors always return true. Other members return the result of one lookup that uses two
	/// values from shared state, and its two out flags are not read.
	/// </summary>
	public static bool ShouldSkipMemberKeywords(string name, List<_g3960> parameters, bool isConstructor)
	{
		if (isConstructor)
		{
			return true;
		}

		if (Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g991(name, _g4014._g4015._g2878, _g4014._g4015._g2852, out bool modifierNotCommonToREALandTopOfInheritanceTree, out bool modifierUseInDesignMode))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// conversionType is never changed from None here. skip becomes true when any of the four tests
	/// match, and an empty variableName leaves both out values at their defaults.
	/// </summary>
	public static void CheckVariableUsage(string name, string variableName, out _g4135 conversionType, out bool skip)
	{
		skip = false;
		conversionType = _g4135.None;

		if (variableName.Length > 0)
		{
			if (Copyright_LorriVik_g4136._g4015._g3193(variableName))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3195(name, variableName))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3199(variableName))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3198(variableName))
			{
				skip = true;
			}
		}
	}

	/// <summary>
	/// With a called name, the tests run in this order: the current method name, a nested type, a
	/// method lookup, then a constructor lookup. A method or constructor counts only when _g3182
	/// accepts the parameter list. A constructor call is skipped. Inside a constructor or the
	/// containing type, the object is marked only when both of its flags are false, and otherwise
	/// both out values keep their defaults. Anywhere else the call is skipped.
	/// </summary>
	public static void CheckMethodCall(string name, string calledName, bool isConstructorCall, bool inConstructor, bool inContainingType,
		List<_g3960> parameters, string className, out _g4135 conversionType, out bool skip)
	{
		conversionType = _g4135.None;
		skip = false;

		if (calledName.Length > 0)
		{
			if (!App.Copyright_LorriVik_g41 && IsCurrentMethodName(calledName))
			{
				skip = true;
				return;
			}

			if (IsNestedTypeName(calledName, className))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3209(calledName, out _g4039 currentMethod))
			{
				if (Copyright_LorriVik_g4136._g4015._g3182(parameters, currentMethod._g2914))
				{
					if (isConstructorCall)
					{
						skip = true;
						return;
					}
					else if (inConstructor || inContainingType)
					{
						if (!currentMethod.Copyright_LorriVik_g4041 && !currentMethod._g4042)
						{
							// The conversion kind is recorded on the method object itself, so the
							// caller still receives None.
							currentMethod._g4049(_g4135.MethodSameNameAsChangedMethodName);
							return;
						}
					}
					else
					{
						skip = true;
						return;
					}
				}
			}
			else if (Copyright_LorriVik_g4136._g4015._g3210(calledName, out _g4039 currentConstructor) && name != currentConstructor.Copyright_LorriVik_g411)
			{
				if (Copyright_LorriVik_g4136._g4015._g3182(parameters, currentConstructor._g2914))
				{
					if (isConstructorCall)
					{
						skip = true;
						return;
					}
					else if (inConstructor || inContainingType)
					{
						if (!currentConstructor.Copyright_LorriVik_g4041 && !currentConstructor._g4042)
						{
							currentConstructor._g4048();
							return;
						}
					}
					else
					{
						skip = true;
						return;
					}
				}
			}
		}
		else
		{
			// With no called name, a nested-type clash is reported to the caller, while getter and
			// constructor matches are marked on their objects.
			if (IsNestedTypeName(name, className))
			{
				conversionType = _g4135.MemberNamedSameAsNestedType;
				return;
			}

			if (!App.Copyright_LorriVik_g41 && Copyright_LorriVik_g4136._g4015._g3198(name, out _g4073 getter))
			{
				getter._g4048();
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3210(name, out _g4039 declaredConstructor) && Copyright_LorriVik_g4136._g4015._g3182(parameters, declaredConstructor._g2914))
			{
				// A constructor with _g2953 set is marked wherever the call happens. In other
				// contexts outside a constructor or the containing type, a constructor that has
				// either flag set is reported as MethodSameNameAsChangedMethodName.
				if (declaredConstructor._g2953)
				{
					declaredConstructor._g4048();
					return;
				}
				else if (inConstructor || inContainingType)
				{
					if (!declaredConstructor.Copyright_LorriVik_g4041 && !declaredConstructor._g4042)
					{
						declaredConstructor._g4048();
						return;
					}
				}
				else
				{
					if (declaredConstructor.Copyright_LorriVik_g4041 || declaredConstructor._g4042)
					{
						conversionType = _g4135.MethodSameNameAsChangedMethodName;
						return;
					}

					declaredConstructor._g4048();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Follows the same first-match order as CheckMethodCall. When a target name is given, every
	/// match sets skip, except a getter with _g2953 set outside the constructor case, which is
	/// marked instead. When there is no target, only a nested-type clash or a getter match has any
	/// effect.
	/// </summary>
	public static void CheckAssignment(string name, string targetName, bool isConstructorCase, string className, out _g4135 conversionType, out bool skip)
	{
		conversionType = _g4135.None;
		skip = false;

		if (targetName.Length > 0)
		{
			if (!App.Copyright_LorriVik_g41 && IsCurrentMethodName(targetName))
			{
				skip = true;
				return;
			}

			if (IsNestedTypeName(targetName, className))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3199(targetName))
			{
				skip = true;
				return;
			}

			if (!App.Copyright_LorriVik_g41 && Copyright_LorriVik_g4136._g4015._g3209(targetName))
			{
				skip = true;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3198(targetName, out _g4073 getterMethod))
			{
				if (!isConstructorCase && getterMethod._g2953)
				{
					getterMethod._g4048();
					return;
				}

				skip = true;
				return;
			}

			if (!App.Copyright_LorriVik_g41 && Copyright_LorriVik_g4136._g4015._g3210(targetName))
			{
				skip = true;
				return;
			}
		}
		else
		{
			if (IsNestedTypeName(name, className))
			{
				conversionType = _g4135.MemberNamedSameAsNestedType;
				return;
			}

			if (Copyright_LorriVik_g4136._g4015._g3198(name, out _g4073 getter))
			{
				getter._g4048();
				return;
			}
		}
	}
}
