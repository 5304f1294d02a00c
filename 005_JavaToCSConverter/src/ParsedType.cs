/*
 * Works out the type, type-argument text and array suffix that a variable declaration should use,
 * taking them from a resolved descriptor or unpacking them from the type arguments of a cast.
 * GetVarType is the public entry point. resolveEnclosingType and getMemberReplacements are helpers
 * for subclasses: the first rewrites TypeName from the registry's enclosing type or from a partner
 * class, and the second gathers member replacements across any replacement types.
 * applyPartnerClass can overwrite VarTypeName and VarTypeParams, so it changes what later
 * GetVarType calls read.
 */
using System.Collections.Generic;

internal abstract class ParsedType : TypeDescriptor // abstract class with enough info to reformat a type to use for a var
{
	public bool GetVarType(string wholeCast, bool waitUntilNextPass, out string type, out string typeParams, out string array, bool buildVarWithTypeParams = false)
	{
		// A resolved descriptor needs no parsing. buildVarWithTypeParams picks the Var* pair over
		// the plain pair, and the array part is empty on this path.
		if (IsResolved)
		{
			if (buildVarWithTypeParams)
			{
				type = VarTypeName;
				typeParams = VarTypeParams;
				array = "";
			}
			else
			{
				type = TypeName;
				typeParams = TypeParams;
				array = "";
			}
			return true;
		}

		// Only a cast that has type arguments is unpacked, and the cast target is read from inside
		// the angle brackets.
		if (IsCast && TypeParams.Length > 0)
		{
			string castType;
			if (buildVarWithTypeParams)
			{
				castType = GenericTypes.RemoveAngleBrackets(VarTypeParams);
			}
			else
			{
				castType = GenericTypes.RemoveAngleBrackets(TypeParams);
			}
			if (castType.Length > 0)
			{
				try
				{
					// Counts the bracket groups that close wholeCast by walking back over each ']'
					// that directly follows another group. For example, a tail "[a][b]" contains
					// one "][", which gives numMultiCast 2.
					int numMultiCast = 1;
					if (StringEnds.EndsWithChar(wholeCast, ']'))
					{
						int brackIdx = Brackets.FindOpeningBracket(wholeCast, wholeCast.Length - 1);
						while (brackIdx > 0 && wholeCast[brackIdx - 1] == ']')
						{
							int prevIdx = Brackets.FindOpeningBracket(wholeCast, brackIdx - 1);
							if (prevIdx < 0)
							{
								break;
							}
							brackIdx = prevIdx;
						}
						if (brackIdx > -1)
						{
							string mc = wholeCast.Substring(brackIdx);
							numMultiCast = 1 + StringUtils.CountOccurrences(mc, "][");
						}
					}
					if (numMultiCast == 1)
					{
						namespaces.SplitTypeName(castType, out type, out typeParams, out array);
					}
					else
					{
						type = "";
						typeParams = "";
						array = "";

						string multiCast = castType;
						// Each extra level peels one layer. An array result drops its suffix, a
						// generic result descends into its type arguments, and a plain type stops
						// early, so the out values hold the last split.
						for (int mc = 1; mc <= numMultiCast; mc++)
						{
							namespaces.SplitTypeName(multiCast, out type, out typeParams, out array);
							if (mc < numMultiCast)
							{
								if (array.Length > 0)
								{
									multiCast = type + typeParams;
								}
								else if (typeParams.Length > 0)
								{
									multiCast = GenericTypes.RemoveAngleBrackets(typeParams);
								}
								else
								{
									break;
								}
							}
						}
					}
					return true;
				}
				catch
				{
					// If splitting throws, the method falls back to the raw cast type with no
					// parameters or array and still reports success.
					type = castType;
					typeParams = "";
					array = "";
					return true;
				}
			}
		}

		// An unresolved descriptor that is not an unpackable cast yields empty outputs and false.
		type = "";
		typeParams = "";
		array = "";
		return false;
	}


	/// <summary>
	/// Looks up a partner class for VarTypeName. Unless the second split part, stripped of angle
	/// brackets, equals VarTypeName, it sets VarTypeName to the first split part and, when the
	/// second part is present, sets VarTypeParams to it (normalized for a C++ target). It returns
	/// true only when it makes that replacement.
	/// </summary>
	private bool applyPartnerClass()
	{
		string partnerClassDef = ConversionContext.Instance.FindPartnerClass(VarTypeName);
		if (partnerClassDef.Length > 0)
		{
			string ns, type, typeParm;
			namespaces.SplitTypeName(partnerClassDef, out ns, out type, out typeParm);
			if (!(type.Length > 0 && (VarTypeName == (GenericTypes.RemoveAngleBrackets(type)))))
			{
				VarTypeName = ns;
				if (type.Length > 0)
				{
					if (App.TargetIsCpp)
					{
						VarTypeParams = GenericTypes.NormalizeTypeArguments(type);
					}
					else
					{
						VarTypeParams = type;
					}
				}
				return true;
			}
		}
		return false;
	}


	protected void resolveEnclosingType(out TypeRef enclosingType, out bool enclosingTypeSet)
	{
		// The registry's enclosing type in ScopeName wins. Only when none is found is the partner
		// class tried, after which the possibly rewritten VarTypeName is qualified into TypeName.
		enclosingTypeSet = TypeRegistry.Instance.TryGetEnclosingType(TypeName, ScopeName, out enclosingType);
		if (enclosingTypeSet)
		{
			TypeName = enclosingType.CompleteVariation;
		}
		else if (applyPartnerClass())
		{
			TypeName = QualifiedNames.Qualify(VarTypeName);
		}
	}


	protected List<MemberReplacement> getMemberReplacements(string typeName, string typeParameters, TypeDefinition enclosingType)
	{
		// When KeepTypeNames is set, or when no replacement types exist, replacements are looked
		// up for the given type directly.
		if (App.KeepTypeNames)
		{
			return MemberReplacements.GetReplacements(typeName, typeParameters, enclosingType);
		}

		List<string> typeReplacements = TypeReplacements.GetReplacementTypes(typeName, typeParameters);
		if (typeReplacements.Count > 0)
		{
			List<MemberReplacement> memberReplacements = new List<MemberReplacement>();
			// Results for every replacement type are concatenated. A generic replacement such as
			// "List<int>" is split into "List" and "<int>", and one that ends in '>' without any
			// '<' adds nothing.
			foreach (string typeRep in typeReplacements)
			{
				List<MemberReplacement> map = null;
				if (StringEnds.EndsWithChar(typeRep, '>'))
				{
					int leftAngle = typeRep.IndexOf('<');
					if (leftAngle > -1)
					{
						string nameOnly = typeRep.Substring(0, leftAngle).TrimEnd();
						string typeParams = typeRep.Substring(leftAngle);
						map = MemberReplacements.GetReplacements(nameOnly, typeParams, enclosingType);
					}
				}
				else
				{
					map = MemberReplacements.GetReplacements(typeRep, "", enclosingType);
				}
				if (map != null)
				{
					memberReplacements.AddRange(map);
				}
			}
			return memberReplacements;
		}
		return MemberReplacements.GetReplacements(typeName, typeParameters, enclosingType);
	}
}
