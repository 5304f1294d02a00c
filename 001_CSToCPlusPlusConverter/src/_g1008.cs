/*
 * Resolves the type of an expression for a member whose stored name and generic text are held in
 * inherited state. _g1010 first returns the stored type directly. Next it resolves the stored
 * generic text and drills into it once per trailing indexer. Last, it falls back to the subclass
 * hook _g1009 and then to the _g892 candidate list, matched on argument count. _g1012 looks up the
 * type object for the stored name through several lookups and may rewrite that name, calling
 * TryResolveMemberName when nothing is found. _g1013 expands a type name into the list of _g3194
 * entries the caller iterates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LorriVik_Core;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1008 : _g3919
{
	protected System.Collections.Generic.List<_g860> _g892;


	/// <summary>
	/// Returns true if a type was found.
	/// </summary>
	public bool _g1010(string expression, bool allowFallback, out string typeName, out string genericText, out string suffix, bool useAlternateName = false)
	{
		if (_g3922)
		{
			if (App._g38)
			{
				if (useAlternateName)
				{
					typeName = Copyright_LorriVik_g3926;
					genericText = _g3928;
					suffix = "";
				}
				else
				{
					typeName = Copyright_LorriVik_g391;
					genericText = _g880;
					suffix = "";
				}
			}
			else
			{
				typeName = Copyright_LorriVik_g391;
				genericText = _g880;
				suffix = "";
			}

			return true;
		}

		if (_g880.Length > 0)
		{
			string strInsteadOf = _g3019._g3034(_g880);

			if (strInsteadOf.Length > 0)
			{
				try
				{
					int intInsteadOf = 1;

					// Counts consecutive trailing indexers. The loop walks back over each "]...["
					// group, and the count is one plus the number of "][" joints in the tail. For
					// example, "a[i][j]" has the tail "[i][j]", one joint, and so a count of 2.
					if (_g1083._g1088(expression, ']'))
					{
						int intInsteadOf2 = _g410._g428(expression, expression.Length - 1);
						while (intInsteadOf2 > 0 && expression[intInsteadOf2 - 1] == ']')
						{
							intInsteadOf2 = _g410._g428(expression, intInsteadOf2 - 1);
						}

						if (intInsteadOf2 > -1)
						{
							string strInsteadOf2 = expression.Substring(intInsteadOf2);
							intInsteadOf = 1 + Copyright_LorriVik_g3466._g3532(strInsteadOf2, "][");
						}
					}

					if (intInsteadOf == 1)
					{
						Copyright_LorriVik_g3641._g3680(strInsteadOf, out typeName, out genericText, out suffix);
					}
					else
					{
						typeName = "";
						genericText = "";
						suffix = "";
						string strInsteadOf3 = strInsteadOf;

						// Each pass splits the current text into name, generic text and suffix.
						// Between passes it either drops the suffix (keeping name plus generic
						// text) or descends into the generic argument through _g3034. It stops
						// early when there is neither a suffix nor generic text, leaving the last
						// split in the out values.
						for (int i = 1; i <= intInsteadOf; ++i)
						{
							Copyright_LorriVik_g3641._g3680(strInsteadOf3, out typeName, out genericText, out suffix);

							if (i < intInsteadOf)
							{
								if (suffix.Length > 0)
								{
									strInsteadOf3 = typeName + genericText;
								}
								else
								{
									if (genericText.Length <= 0)
									{
										break;
									}

									strInsteadOf3 = _g3019._g3034(genericText);
								}
							}
						}
					}

					return true;
				}
				catch
				{
					typeName = strInsteadOf;
					genericText = "";
					suffix = "";
					return true;
				}
			}
		}
		else if (allowFallback && _g3924)
		{
			string strInsteadOf = "";
			bool blnInsteadOf = false;

			// The argument text is taken from the bracket group that ends the expression, either
			// indexer brackets or call parentheses. blnInsteadOf records an indexer group preceded
			// by another "]", meaning a chained indexer, and is passed on as isNested.
			if (expression[expression.Length - 1] == ']')
			{
				int intInsteadOf = _g410._g423(expression, expression.Length - 1);
				strInsteadOf = _g410.Copyright_LorriVik_g416(expression, intInsteadOf, expression.Length - 1);

				if (intInsteadOf > 0 && expression[intInsteadOf - 1] == ']')
				{
					blnInsteadOf = true;
				}
			}
			else if (expression[expression.Length - 1] == ')')
			{
				int intInsteadOf = _g410._g423(expression, expression.Length - 1);
				strInsteadOf = _g410.Copyright_LorriVik_g416(expression, intInsteadOf, expression.Length - 1);
			}

			if (strInsteadOf.Length > 0)
			{
				if (_g1009(blnInsteadOf, useAlternateName, out typeName, out genericText, out suffix))
				{
					return true;
				}

				// Arguments are split on commas, and only their count is used to pick a candidate;
				// their text is not inspected.
				string[] strsInsteadOf = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(strInsteadOf, ',', false);

				if (_g892 != null)
				{
					foreach (_g860 manager in _g892)
					{
						if (manager.Copyright_LorriVik_g866(strsInsteadOf.Length))
						{
							Copyright_LorriVik_g3641._g3680(manager._g864, out typeName, out genericText, out suffix);
							return true;
						}
					}
				}
			}
		}

		typeName = "";
		genericText = "";
		suffix = "";
		return false;
	}

	/// <summary>
	/// Subclass hook tried before the _g892 candidates. It returns true when it supplies the type
	/// itself.
	/// </summary>
	protected abstract bool _g1009(bool isNested, bool useAlternateName, out string typeName, out string genericText, out string suffix);

	/// <summary>
	/// Looks up a replacement through _g4548._g4317._g1057, using the alternate name under App._g23
	/// and the primary name otherwise. The split result is accepted only when it has no generic
	/// text or the current name differs from what _g3034 extracts from that generic text. When
	/// accepted, the name, and the generic text if any, are overwritten and true is returned.
	/// </summary>
	private bool TryResolveMemberName()
	{
		if (App._g23)
		{
			string strInsteadOf = _g4548._g4317._g1057(Copyright_LorriVik_g3926);

			if (strInsteadOf.Length > 0)
			{
				Copyright_LorriVik_g3641._g3680(strInsteadOf, out string strInsteadOf2, out string strInsteadOf3, out string strInsteadOf4);

				if (strInsteadOf3.Length <= 0 || (Copyright_LorriVik_g3926 != _g3019._g3034(strInsteadOf3)))
				{
					Copyright_LorriVik_g3926 = strInsteadOf2;

					if (App._g23 && strInsteadOf3.Length > 0)
					{
						_g3928 = strInsteadOf3;
					}

					return true;
				}
			}
		}
		else
		{
			string strInsteadOf = _g4548._g4317._g1057(Copyright_LorriVik_g391);

			if (strInsteadOf.Length > 0)
			{
				Copyright_LorriVik_g3641._g3680(strInsteadOf, out string strInsteadOf2, out string strInsteadOf3, out string strInsteadOf4);

				if (strInsteadOf3.Length <= 0 || (Copyright_LorriVik_g391 != _g3019._g3034(strInsteadOf3)))
				{
					Copyright_LorriVik_g391 = Copyright_LorriVik_g4721._g4727(strInsteadOf2);

					if (strInsteadOf3.Length > 0)
					{
						_g880 = strInsteadOf3;
					}

					return true;
				}
			}
		}

		return false;
	}

	protected void _g1012(bool useOriginalName, out _g4602 typeLibraryObject, out _g290 typeObject, out string typeName, out string outerTypeName)
	{
		typeLibraryObject = null;
		typeObject = null;
		typeName = "";
		outerTypeName = "";
		string lookupName;
		// The primary name is used as the lookup key under App._g14, _g15 or _g24; all other modes
		// use the alternate name.
		if (App._g14 || App._g15 || App._g24)
		{
			lookupName = Copyright_LorriVik_g391;
		}
		else
		{
			lookupName = Copyright_LorriVik_g3926;
		}
		// Names that are forced or start with "System." skip mapping and go straight to the _g118
		// lookup with the stored generic count. The remaining names try, in order: the mapping in
		// _g3930._g3993, the type library, _g120 (which fills outerTypeName), then _g119 (which
		// fills typeName).
		if (useOriginalName || _g1083._g1089(lookupName, "System."))
		{
			typeName = lookupName;
			typeObject = Copyright_LorriVik_g4316._g4317._g118(typeName, Copyright_LorriVik_g296);
		}
		else
		{
			string mappedName = _g3930._g3993(lookupName);
			if (mappedName.Length > 0)
			{
				typeName = mappedName;
				typeObject = Copyright_LorriVik_g4316._g4317._g118(typeName, Copyright_LorriVik_g296);
			}
			else if (!_g4670._g4317._g3570(lookupName, Copyright_LorriVik_g296, out typeLibraryObject))
			{
				typeObject = Copyright_LorriVik_g4316._g4317._g120(lookupName, Copyright_LorriVik_g296);
				if (typeObject != null)
				{
					outerTypeName = typeObject._g297;
				}
				else
				{
					typeObject = Copyright_LorriVik_g4316._g4317._g119(lookupName, Copyright_LorriVik_g296);
					if (typeObject != null)
					{
						typeName = typeObject._g297;
					}
				}
			}
		}
		// The out values are computed before this point, so they describe the name as it was
		// looked up. This block then rewrites the stored name: it takes the type library's full
		// name when one matched, and tries TryResolveMemberName when no lookup produced a name.
		if (App._g23)
		{
			if (!useOriginalName)
			{
				if (typeLibraryObject != null)
				{
					Copyright_LorriVik_g3926 = typeLibraryObject._g297;
				}
				else if (typeName.Length == 0 && outerTypeName.Length == 0)
				{
					TryResolveMemberName();
				}
			}
		}
		else if (!useOriginalName)
		{
			if (typeLibraryObject != null)
			{
				Copyright_LorriVik_g391 = typeLibraryObject._g297;
			}
			else
			{
				if (typeName.Length == 0 && outerTypeName.Length == 0)
				{
					string currentIdentifier = Copyright_LorriVik_g391;
					Copyright_LorriVik_g391 = currentIdentifier;
				}
				if (typeName.Length == 0 && outerTypeName.Length == 0)
				{
					TryResolveMemberName();
				}
			}
		}
	}

	/// <summary>
	/// Under App._g10, or when _g1150._g1157 yields no names, the lookup uses typeName and
	/// genericText unchanged. Otherwise each yielded name is looked up and the results are
	/// concatenated in order.
	/// </summary>
	protected System.Collections.Generic.List<_g3194> _g1013(string typeName, string genericText, _g474 context)
	{
		if (App._g10)
		{
			return _g3222._g3229(typeName, genericText, context);
		}

		System.Collections.Generic.List<string> listInsteadOf = _g1150._g1157(typeName, genericText);

		if (listInsteadOf.Count > 0)
		{
			System.Collections.Generic.List<_g3194> listInsteadOf2 = new System.Collections.Generic.List<_g3194>();

			foreach (string strInsteadOf in listInsteadOf)
			{
				System.Collections.Generic.List<_g3194> listInsteadOf3 = null;

				// Generic names are split at their opener: "(Of " when App._g25 is set, and the
				// first "<" otherwise. For example, "List<int>" is split into "List" and "<int>".
				// A name whose opener is not found contributes nothing.
				if (App._g25 ? _g1083._g1088(strInsteadOf, ')') && strInsteadOf.Contains("(Of ") : _g1083._g1088(strInsteadOf, '>'))
				{
					int intInsteadOf;

					if (App._g25)
					{
						intInsteadOf = _g1083._g1094(strInsteadOf, "(Of ");
					}
					else
					{
						intInsteadOf = strInsteadOf.IndexOf('<');
					}

					if (intInsteadOf > -1)
					{
						string strInsteadOf3 = strInsteadOf.Substring(0, intInsteadOf).TrimEnd();
						string strInsteadOf4 = strInsteadOf.Substring(intInsteadOf);

						listInsteadOf3 = _g3222._g3229(strInsteadOf3, strInsteadOf4, context);
					}
				}
				else
				{
					listInsteadOf3 = _g3222._g3229(strInsteadOf, "", context);
				}

				if (listInsteadOf3 != null)
				{
					listInsteadOf2.AddRange(listInsteadOf3);
				}
			}

			return listInsteadOf2;
		}

		return _g3222._g3229(typeName, genericText, context);
	}
}
