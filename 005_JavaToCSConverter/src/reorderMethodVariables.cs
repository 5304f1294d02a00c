/*
 * Compares method parameter lists to find same-named methods whose parameter types differ, and
 * checks whether an argument type can be implicitly converted to a candidate parameter.
 * reverseIfNeeded pairs a method with overlapping same-named methods in the current enclosing
 * type, records cross numeric promotions on differing parameters and asks both methods to be
 * reordered. parametersMismatch checks argument type strings against a method's parameters through
 * typImplicitlyConvertible, whose numeric rules read the NumericPromotions sets. Promotions
 * recorded by reverseIfNeeded therefore narrow later conversions.
 */
using System.Collections.Generic;

internal static class reorderMethodVariables
{
	/// <summary>
	/// Does nothing when the subclass method has no parameters or the enclosing type has no list
	/// entry. A candidate needs parameters, a StartIndex..EndIndex range that overlaps the subclass
	/// method's range (10..40 and 30..60 overlap), and the same name, compared ignoring case when
	/// App.CaseInsensitive is set.
	/// </summary>
	public static void reverseIfNeeded(MethodRecord lastOfSameScopeInSubClass, Dictionary<string, List<MethodRecord>> fileParameterLists)
	{
		if (lastOfSameScopeInSubClass.Parameters != null && lastOfSameScopeInSubClass.Parameters.Count > 0)
		{
			string filename = ConversionContext.Instance.EnclosingTypeName;
			if (fileParameterLists.ContainsKey(filename))
			{
				foreach (MethodRecord lastOfSameScopeInBaseClass in fileParameterLists[filename])
				{
					if (lastOfSameScopeInBaseClass.Parameters != null && lastOfSameScopeInBaseClass.Parameters.Count > 0 && lastOfSameScopeInBaseClass.EndIndex >= lastOfSameScopeInSubClass.StartIndex && lastOfSameScopeInBaseClass.StartIndex <= lastOfSameScopeInSubClass.EndIndex)
					{
						if (App.CaseInsensitive && StringUtils.EqualsIgnoreCase(lastOfSameScopeInBaseClass.Name, lastOfSameScopeInSubClass.Name) || !App.CaseInsensitive && lastOfSameScopeInBaseClass.Name == lastOfSameScopeInSubClass.Name)
						{
							bool hasBeenChanged = false;
							// Only positions that both lists share are compared, so the loop stops
							// at the shorter list's length.
							for (int p = 0; p < lastOfSameScopeInSubClass.Parameters.Count; p++)
							{
								if (p == lastOfSameScopeInBaseClass.Parameters.Count)
								{
									break;
								}

								if (lastOfSameScopeInSubClass.Parameters[p].TypeName != lastOfSameScopeInBaseClass.Parameters[p].TypeName || lastOfSameScopeInSubClass.Parameters[p].DeclaredType != lastOfSameScopeInBaseClass.Parameters[p].DeclaredType)
								{
									hasBeenChanged = true;

									// When the numeric kinds differ, each side adds the other's
									// kind to its promotions, which later restricts
									// typImplicitlyConvertible.
									if (lastOfSameScopeInSubClass.Parameters[p].NumericType != lastOfSameScopeInBaseClass.Parameters[p].NumericType)
									{
										lastOfSameScopeInSubClass.Parameters[p].NumericPromotions.Add(lastOfSameScopeInBaseClass.Parameters[p].NumericType);
										lastOfSameScopeInBaseClass.Parameters[p].NumericPromotions.Add(lastOfSameScopeInSubClass.Parameters[p].NumericType);
									}
								}
							} //for
							if (hasBeenChanged)
							{
								// In case-insensitive mode reordering never invalidates all names.
								// Otherwise it does so when the two methods sit at different
								// recursion levels.
								if (App.CaseInsensitive)
								{
									lastOfSameScopeInSubClass.NeedsReordering(false);
									lastOfSameScopeInBaseClass.NeedsReordering(false);
								}
								else
								{
									bool invalidateAllNames = lastOfSameScopeInBaseClass.LevelOfRecursion != lastOfSameScopeInSubClass.LevelOfRecursion;
									lastOfSameScopeInSubClass.NeedsReordering(invalidateAllNames);
									lastOfSameScopeInBaseClass.NeedsReordering(invalidateAllNames);
								}
							}
						}
					}
				} //foreach
			} //if
		} // if			
	} // method



	/// <summary>
	/// Decides whether an argument of type sourceParameterType may be passed to switchParameter,
	/// and empty type text on either side never converts. The checks run in this order: wildcard
	/// generic, array shape, generic shape, numeric conversions filtered by the parameter's
	/// recorded promotions, then non-numeric name and registry relationships.
	/// </summary>
	private static bool typImplicitlyConvertible(string sourceParameterType, SourceParameter switchParameter)
	{
		if (sourceParameterType.Length == 0 || switchParameter.TypeName.Length == 0)
		{
			return false;
		}

		// The wildcard generic accepts everything in case-insensitive mode. Otherwise it rejects
		// only a non-generic, non-array parameter whose kind is Boolean, Char, IntPtr, UIntPtr,
		// Date or non-primitive.
		if (sourceParameterType == KnownTypes.AnyGenericType)
		{
			// any generic type goes               
			if (App.CaseInsensitive)
			{
				return true;
			}
			if (switchParameter.IsGeneric == false && switchParameter.IsArray == false &&
				switchParameter.NumericType != DataType.NotNumeric)
			{
				if (switchParameter.NumericType == DataType.Boolean || switchParameter.NumericType == DataType.Char ||
				switchParameter.NumericType == DataType.IntPtr || switchParameter.NumericType == DataType.UIntPtr ||
				switchParameter.NumericType == DataType.Date || TypeUtils.IsNonPrimitive(switchParameter.NumericType))
				{
					return false;
				}
			}
			return true;
		}

		string sourceParamType;
		string sourceTypeParams;
		string sourceArray;
		TypeUtils.SplitType(sourceParameterType, out sourceParamType, out sourceTypeParams, out sourceArray, false, false);
		// When no base name is left after splitting, only an Object parameter accepts the
		// argument.
		if (sourceParamType.Length == 0)
		{
			if (switchParameter.NumericType == DataType.Object)
			{
				return true; // can be converted to anything               
			}
			return false;
		}

		// Array shapes must agree, except that a varargs array parameter accepts a non-array
		// argument.
		if (sourceArray.Length == 0 && switchParameter.IsArray && !switchParameter.IsVarArgsParameter)
		{
			return false;
		}
		if (sourceArray.Length > 0 && switchParameter.IsArray == false)
		{
			return false;
		}

		// A non-generic argument reaches a generic parameter only for C# or Java targets, and only
		// when the parameter is an enum type whose first type argument is the argument type.
		if (sourceTypeParams.Length == 0 && switchParameter.IsGeneric)
		{
			if (App.TargetIsCSharp || App.TargetIsJava)
			{
				if (TypeUtils.IsEnumType(switchParameter.TypeName) && GenericTypes.GetTypeArgument(switchParameter.TypeParameters, 0) == sourceParamType)
				{
					return true;
				}
			}
			return false;
		}

		if (sourceTypeParams.Length > 0 && switchParameter.IsGeneric == false)
		{
			return false;
		}

		DataType sourceType = TypeUtils.GetDataType(sourceParamType);
		DataType sourceType2;
		// Without a declared type, the parameter's kind comes from its NumericType; otherwise it
		// comes from its type name.
		if (switchParameter.DeclaredType.Length == 0)
		{
			sourceType2 = switchParameter.NumericType;
		}
		else
		{
			sourceType2 = TypeUtils.GetDataType(switchParameter.TypeName);
		}

		if (sourceType != DataType.NotNumeric && sourceType2 != DataType.NotNumeric)
		{
			if (sourceType == sourceType2) // straight match like int to int
			{
				return true;
			}

			bool sourceType2IsNumeric;
			if (switchParameter.DeclaredType.Length == 0)
			{
				sourceType2IsNumeric = TypeUtils.IsNumeric(switchParameter.NumericType);
			}
			else
			{
				sourceType2IsNumeric = TypeUtils.IsNumeric(sourceType2);
			}

			// For a numeric parameter the argument must pass isConvertibleNumericType. Outside
			// case-insensitive mode, a Char argument is tested as UnsignedShort unless Char is
			// already among the promotions.
			if (sourceType2IsNumeric)
			{
				if (TypeUtils.IsNumeric(sourceType))
				{
					return isConvertibleNumericType(sourceType, sourceType2, switchParameter.NumericPromotions);
				}
				if (App.CaseInsensitive == false && sourceType == DataType.Char && containsType(DataType.Char, switchParameter.NumericPromotions) == false && isConvertibleNumericType(DataType.UnsignedShort, sourceType2, switchParameter.NumericPromotions))
				{
					return true;
				}
			}
			else if (sourceType2 == DataType.Float)
			{
				if (TypeUtils.IsNumeric(sourceType))
				{
					if (hasWideningPromotion(sourceType, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (App.CaseInsensitive == false && sourceType == DataType.Char && containsType(DataType.Char, switchParameter.NumericPromotions) == false && containsIntegralType(switchParameter.NumericPromotions) == false)
				{
					return true;
				}
			}
			else if (sourceType2 == DataType.Double)
			{
				if (TypeUtils.IsNumeric(sourceType))
				{
					if (hasWideningPromotion(sourceType, switchParameter.NumericPromotions) == false && containsType(DataType.Float, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (sourceType == DataType.Float)
				{
					if (containsType(DataType.Float, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (App.CaseInsensitive == false && sourceType == DataType.Char && containsType(DataType.Char, switchParameter.NumericPromotions) == false && containsIntegralType(switchParameter.NumericPromotions) == false && containsType(DataType.Float, switchParameter.NumericPromotions) == false)
				{
					return true;
				}
			}
			else if (sourceType2 == DataType.Object)
			{
				if (TypeUtils.IsNumeric(sourceType))
				{
					if (hasWideningPromotion(sourceType, switchParameter.NumericPromotions) == false && containsType(DataType.Float, switchParameter.NumericPromotions) == false && containsType(DataType.Double, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (sourceType == DataType.Float)
				{
					if (containsType(DataType.Float, switchParameter.NumericPromotions) == false && containsType(DataType.Double, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (sourceType == DataType.Double)
				{
					if (containsType(DataType.Double, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (App.CaseInsensitive == false && sourceType == DataType.Char)
				{
					if (containsType(DataType.Char, switchParameter.NumericPromotions) == false && containsIntegralType(switchParameter.NumericPromotions) == false && containsType(DataType.Float, switchParameter.NumericPromotions) == false && containsType(DataType.Double, switchParameter.NumericPromotions) == false)
					{
						return true;
					}
				}
				else if (containsType(sourceType, switchParameter.NumericPromotions) == false)
				{
					return true;
				}
			}
		}
		else if (sourceType == DataType.NotNumeric)
		{
			// A non-numeric argument goes to any Object parameter; otherwise it is compared only
			// with a non-numeric parameter.
			if (switchParameter.NumericType == DataType.Object)
			{
				return true; // can be converted to anything                
			}
			if (sourceType2 == DataType.NotNumeric)
			{
				// Names are compared by length. Equal lengths need identical names, while unequal
				// lengths may match through TypeUtils.IsArrayOf, or as a dotted name whose prefix
				// without the last part equals the shorter name.
				if (sourceParamType.Length == switchParameter.TypeName.Length)
				{
					if (sourceParamType == switchParameter.TypeName)
					{
						// E.g., MyEnum = MyEnum
						return true;
					}
				}
				else if (sourceParamType.Length < switchParameter.TypeName.Length)
				{
					if (TypeUtils.IsArrayOf(sourceParamType, switchParameter.TypeName))
					{
						// E.g., object type = object[]
						return true;
					}
					if (switchParameter.TypeName.IndexOf('.') > -1 && namespaces.RemoveLastPart(switchParameter.TypeName) == sourceParamType)
					{
						// E.g., A.B type to match A type
						return true;
					}
				}
				else if (sourceParamType.Length > switchParameter.TypeName.Length)
				{
					if (TypeUtils.IsArrayOf(switchParameter.TypeName, sourceParamType))
					{
						// E.g.,  object[] type = object
						return true;
					}
					if (sourceParamType.IndexOf('.') > -1 && namespaces.RemoveLastPart(sourceParamType) == switchParameter.TypeName)
					{
						// E.g., A type to match A.B type 
						return true;
					}
				}

				// Failing those checks, both types are looked up in the registry with their
				// type-argument counts. The argument matches when both resolve to the same
				// variation, or when the argument's base type or one of its interfaces is the
				// parameter type. If either lookup fails, the result is false.
				int sourceTypeNumTypeParms = sourceTypeParams.Length > 0 ? GenericTypes.CountTypeArguments(sourceTypeParams) : 0;
				int switchParmTypeNumTypeParms = switchParameter.TypeParameters.Length > 0 ? GenericTypes.CountTypeArguments(switchParameter.TypeParameters) : 0;

				TypeRef sourceTypeRef = TypeRegistry.Instance.FindType(sourceParamType, sourceTypeNumTypeParms);
				if (sourceTypeRef != null)
				{
					TypeRef switchParmTypeRef = TypeRegistry.Instance.FindType(switchParameter.TypeName, switchParmTypeNumTypeParms);
					if (switchParmTypeRef != null)
					{
						if (sourceTypeRef.CompleteVariation == switchParmTypeRef.CompleteVariation)
						{
							return true;
						}
						if (sourceTypeRef.BaseType != null && sourceTypeRef.BaseType.FullName == switchParmTypeRef.CompleteVariation)
						{
							return true; // in java you can set subclass = parent in which case they match
						}
						if (sourceTypeRef.Interfaces != null)
						{
							foreach (TypeDefinition def in sourceTypeRef.Interfaces)
							{
								if (def.FullName == switchParmTypeRef.CompleteVariation)
								{
									return true;
								}
							}
						}
						return false;
					}
				}
			}
		}
		return false;
	}


	/// <summary>
	/// True when the set holds type; a null set counts as empty.
	/// </summary>
	private static bool containsType(DataType type, HashSet<DataType> promotions)
	{
		if (promotions != null)
		{
			foreach (DataType def in promotions)
			{
				if (def == type)
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// True when any entry is UnsignedShort, Int, UnsignedInt, Long or UnsignedLong; a null set
	/// counts as empty.
	/// </summary>
	private static bool containsIntegralType(HashSet<DataType> types)
	{
		if (types != null)
		{
			foreach (DataType def in types)
			{
				if (def == (DataType.UnsignedShort) || def == (DataType.Int) || def == (DataType.UnsignedInt) || def == (DataType.Long) || def == (DataType.UnsignedLong))
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// True when some numeric promotion is a kind that sourceType widens to, according to
	/// TypeUtils.IsWidening; a null set gives false.
	/// </summary>
	private static bool hasWideningPromotion(DataType sourceType, HashSet<DataType> promotions)
	{
		if (promotions != null)
		{
			foreach (DataType def in promotions)
			{
				if (TypeUtils.IsNumeric(def) && TypeUtils.IsWidening(sourceType, def))
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Requires sourceType to widen to targetType. It then rejects the conversion when a numeric
	/// promotion resolves to targetType through GetNumericTypeInHierarchy and is also a kind that
	/// sourceType widens to.
	/// </summary>
	private static bool isConvertibleNumericType(DataType sourceType, DataType targetType, HashSet<DataType> types)
	{
		if (TypeUtils.IsWidening(sourceType, targetType))
		{
			if (types != null)
			{
				foreach (DataType def in types)
				{
					if (TypeUtils.IsNumeric(def) && TypeUtils.GetNumericTypeInHierarchy(def, targetType) == targetType && TypeUtils.IsWidening(sourceType, def))
					{
						return false;
					}
				}
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns true as soon as one non-blank argument type cannot convert to the parameter at the
	/// same position, and blank entries are skipped. For a varargs method, positions at or beyond
	/// src_parm_count are not checked. sourceParams is indexed by the same position, so it must be
	/// at least as long as the checked parts.
	/// </summary>
	public static bool parametersMismatch(string[] parameterParts, int src_parm_count, Method method, List<SourceParameter> sourceParams)
	{
		for (int p = 0; p < parameterParts.Length; p++)
		{
			if (method.HasVarArgs && p >= src_parm_count)
			{
				break; // break out if the last parameter is a variable length missing optional parameters are ok as long as thes don't mismatch any other optional parms               
			}

			string sourceParameterType = parameterParts[p].Trim();
			if (sourceParameterType.Length > 0)
			{
				if (typImplicitlyConvertible(sourceParameterType, sourceParams[p]) == false)
				{
					return true;
				}
			}
		}
		return false;
	}
}
