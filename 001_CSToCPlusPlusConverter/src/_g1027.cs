/*
 * Tracks the stack of types being processed, using _g1030 frames on the inherited _g3390 stack. It
 * also keeps a per-type member lookup. _g1054 pushes a frame with its members and related types,
 * and _g1044 records the frame's resolved type. _g1052 and _g1055 append known type and base type
 * names to the frame's _g3395 list. Most read accessors look at the top frame and return "", null
 * or 0 when the stack is empty. _g1053 loads the member map; _g1039 and _g1040 clear it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LorriVik_Core;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1027 : _g3384
{
	public string _g1028 { get; private set; }

	/// <summary>
	/// For each member name, holds the first entry of that name's list. _g1053 fills it, and _g1057
	/// uses it when _g3400 is positive.
	/// </summary>
	private Dictionary<string, string> firstMemberByName;

	protected class _g1030 : _g3393
	{
		public readonly bool Copyright_LorriVik_g1031;
		public string _g475 { get; private set; } = "";
		public string _g1032 { get; private set; } = "";
		public string _g477 { get; private set; } = "";
		public List<string> _g1033 { get; private set; }

		public Dictionary<string, List<string>> _g1034 { get; private set; }
		public List<string> _g1035 { get; private set; }

		public _g1030(string name, List<string> names, _g447 kind, List<string> relatedTypes) : base(name, names, kind)
		{
			_g475 = "";
			_g1032 = "";
			_g477 = "";
			_g1033 = null;

			if (relatedTypes == null)
			{
				_g1035 = new List<string>();
			}
			else
			{
				_g1035 = relatedTypes;
			}
		}

		public new _g1030 _g975
		{
			get
			{
				_g1030 clone = (_g1030)base._g975;
				clone._g1034 = _g1173._g975(_g1034);
				clone._g1033 = _g1173._g975(_g1033);
				clone._g1035 = _g1173._g975(_g1035);
				return clone;
			}
		}

		public void Copyright_LorriVik_g1036(Dictionary<string, List<string>> membersByName)
		{
			_g1034 = membersByName;
		}

		/// <summary>
		/// Stores the type name and splits the generic text into its arguments, with empty text
		/// giving null. It then uses the argument count in the type library lookup. On a match, the
		/// short name and full name come from the library object; otherwise the short name is
		/// derived by _g3688 and the given name serves as the full name.
		/// </summary>
		public void _g1037(string typeName, string genericText)
		{
			_g1032 = typeName;
			_g1033 = genericText.Length == 0 ? null : _g3019._g3037(genericText);
			int intInsteadOf = _g1033 != null ? _g1033.Count : 0;

			_g4602 typeLibraryObject = _g4670._g4317._g3568(typeName, intInsteadOf);

			if (typeLibraryObject != null)
			{
				_g475 = typeLibraryObject._g554;
				_g477 = typeLibraryObject._g297;
			}
			else
			{
				_g475 = Copyright_LorriVik_g3641._g3688(typeName);
				_g477 = typeName;
			}
		}
	}

	public new _g1027 _g975
	{
		get
		{
			_g1027 clone = (_g1027)base._g975;
			clone.firstMemberByName = _g1173._g975(firstMemberByName);
			return clone;
		}
	}

	public List<string> _g1038
	{
		get
		{
			if (_g3390.Count > 0)
			{
				return ((_g1030)_g3390.Peek())._g1035;
			}

			return null;
		}
	}

	public void _g1039()
	{
		Copyright_LorriVik_g3396();
		firstMemberByName = null;
		_g1028 = "";
	}

	/// <summary>
	/// Unlike _g1039, this leaves the frame stack and _g1028 untouched.
	/// </summary>
	public void _g1040()
	{
		_g3392 = null;
		firstMemberByName = null;
	}

	public void Copyright_LorriVik_g1041(string memberName)
	{
		_g1028 = memberName;
	}

	public bool _g1042
	{
		get
		{
			return _g3390.Count > 0 && ((_g1030)_g3390.Peek()).Copyright_LorriVik_g1031;
		}
	}

	public string _g1043
	{
		get
		{
			if (_g3390.Count > 0)
			{
				_g3393[] numbers = _g3390.ToArray();

				if (((_g1030)(numbers[numbers.Length - 1])).Copyright_LorriVik_g1031)
				{
					return numbers[numbers.Length - 1]._g554;
				}
			}

			return "";
		}
	}

	public virtual void _g1044(string typeName, string genericText)
	{
		if (_g3390 != null && _g3390.Count > 0)
		{
			((_g1030)_g3390.Peek())._g1037(typeName, genericText);
		}
	}

	public string _g1045
	{
		get
		{
			if (_g3390 != null && _g3390.Count > 0)
			{
				return ((_g1030)_g3390.Peek())._g1032;
			}

			return "";
		}
	}

	public string Copyright_LorriVik_g1046
	{
		get
		{
			if (_g3390.Count > 0)
			{
				return ((_g1030)_g3390.Peek())._g475;
			}

			return "";
		}
	}

	public string _g1047
	{
		get
		{
			if (_g3390.Count > 0)
			{
				return ((_g1030)_g3390.Peek())._g477;
			}

			return "";
		}
	}

	public List<string> _g1048
	{
		get
		{
			if (_g3390 != null && _g3390.Count > 0)
			{
				return ((_g1030)_g3390.Peek())._g1033;
			}

			return null;
		}
	}

	public int _g1049
	{
		get
		{
			if (_g3390 != null && _g3390.Count > 0 && ((_g1030)_g3390.Peek())._g1033 != null)
			{
				return ((_g1030)_g3390.Peek())._g1033.Count;
			}

			return 0;
		}
	}

	/// <summary>
	/// Indexes into the top frame's generic arguments. An index at or beyond the count gives "".
	/// </summary>
	public string _g1050(int index)
	{
		if (_g3390 != null && _g3390.Count > 0)
		{
			var genericTypeParamsList = ((_g1030)_g3390.Peek())._g1033;

			if (genericTypeParamsList != null && index < genericTypeParamsList.Count)
			{
				return genericTypeParamsList[index];
			}
		}

		return "";
	}

	public bool Copyright_LorriVik_g1051(string memberName, string typeName)
	{
		if (_g3390.Count > 0 && ((_g1030)_g3390.Peek())._g1034 != null && ((_g1030)_g3390.Peek())._g1034.TryGetValue(memberName, out var strsInsteadOf))
		{
			foreach (string strInsteadOf in strsInsteadOf)
			{
				if (strInsteadOf == typeName)
				{
					return true;
				}

				if (_g3930.Copyright_LorriVik_g4046(strInsteadOf, typeName))
				{
					return true;
				}
			}
		}

		return false;
	}

	public void _g1052(List<string> typeNames)
	{
		if (_g3390.Count > 0 && typeNames != null && typeNames.Count > 0)
		{
			foreach (string strInsteadOf in typeNames)
			{
				// Each name is split into its base name and generic text, so the library is
				// matched by base name and argument count. A match adds the metadata name plus
				// whatever _g3573 adds from the library object's _g1075; an unmatched name is
				// added stripped of its generics.
				Copyright_LorriVik_g3641._g3679(strInsteadOf, out string strippedType, out string genericTypeParamsText);
				int intInsteadOf = genericTypeParamsText.Length > 0 ? _g3019._g3028(genericTypeParamsText) : 0;

				_g4602 typeLibraryObject = _g4670._g4317._g3568(strippedType, intInsteadOf, out var metadataTypeName);

				if (typeLibraryObject != null)
				{
					_g3390.Peek()._g3395.Add(metadataTypeName);
					_g4670._g4317._g3573(typeLibraryObject._g1075, _g3390.Peek()._g3395);
				}
				else
				{
					_g3390.Peek()._g3395.Add(strippedType);
				}
			}
		}
	}

	public void _g1053(string typeName)
	{
		// Only the App._g25 and App._g28 modes load members, each through its own _g3019 loader.
		// Both fill _g3392 and keep the first entry of every member list; every other mode leaves
		// the map null.
		if (App._g25)
		{
			_g3019._g3042(typeName, out _g3392, out var allMembersByMemberName);

			if (allMembersByMemberName == null)
			{
				firstMemberByName = null;
			}
			else
			{
				firstMemberByName = new Dictionary<string, string>();

				foreach (string strInsteadOf in allMembersByMemberName.Keys)
				{
					firstMemberByName.Add(strInsteadOf, allMembersByMemberName[strInsteadOf][0]);
				}
			}
		}
		else if (App._g28)
		{
			_g3019.Copyright_LorriVik_g3046(typeName, out _g3392, out var allMembersByMemberName);

			if (allMembersByMemberName == null)
			{
				firstMemberByName = null;
			}
			else
			{
				firstMemberByName = new Dictionary<string, string>();

				foreach (string strInsteadOf in allMembersByMemberName.Keys)
				{
					firstMemberByName.Add(strInsteadOf, allMembersByMemberName[strInsteadOf][0]);
				}
			}
		}
		else
		{
			firstMemberByName = null;
		}

		if (App.Copyright_LorriVik_g6 && _g3392 != null)
		{
			foreach (string strInsteadOf in _g3392)
			{
				_g313.Copyright_LorriVik_g316(strInsteadOf);
			}
		}
	}

	public void _g1054(string name, List<string> names, Dictionary<string, List<string>> membersByName, _g447 kind, List<string> relatedTypes)
	{
		// A request for the type already on top is ignored, so entering the same type twice in a
		// row leaves one frame.
		if (_g3390.Count > 0 && _g3390.Peek()._g554 == name)
		{
			return;
		}

		_g1030 newItem = new _g1030(name, names, kind, relatedTypes);

		newItem.Copyright_LorriVik_g1036(membersByName);
		_g3390.Push(newItem);

		Copyright_LorriVik_g3421();
		_g3428();
	}

	/// <summary>
	/// Gathers the type's full name and its library base chain. newTypeLibraryObject ends as the
	/// last base yielded by _g3638. When there is none, the generic chain walk starts from the type
	/// itself; otherwise it starts from that last base's _g295. The collected names are appended to
	/// the top frame only if any were found.
	/// </summary>
	public void _g1055(string typeName, int genericCount)
	{
		if (_g3390.Count > 0 && typeName.Length > 0)
		{
			_g4602 newTypeLibraryObject = null;
			List<string> listInsteadOf = new List<string>();

			_g4602 tlbObjInsteadOf = _g4670._g4317._g3568(typeName, genericCount);

			if (tlbObjInsteadOf != null)
			{
				listInsteadOf.Add(tlbObjInsteadOf._g297);
				_g4670._g4317._g3573(tlbObjInsteadOf._g1075, listInsteadOf);

				foreach (_g4602 baseObjInsteadOf in _g4670._g4317._g3638(tlbObjInsteadOf))
				{
					listInsteadOf.Add(baseObjInsteadOf._g297);
					_g4670._g4317._g3573(baseObjInsteadOf._g1075, listInsteadOf);

					newTypeLibraryObject = baseObjInsteadOf;
				}
			}

			if (newTypeLibraryObject == null)
			{
				CollectBaseTypeNames(typeName, genericCount, listInsteadOf);
			}
			else
			{
				if (newTypeLibraryObject._g295 != null)
				{
					CollectBaseTypeNames(newTypeLibraryObject._g295._g477, newTypeLibraryObject._g295.Copyright_LorriVik_g296, listInsteadOf);
				}
			}

			if (listInsteadOf.Count > 0)
			{
				_g3390.Peek()._g3395.AddRange(listInsteadOf);
			}
		}
	}

	/// <summary>
	/// Walks up base types until it reaches "System.Object". A _g120 match adds its full name and
	/// recurses into its base, unless App._g58 stops the walk after the first name. A _g119 match
	/// adds its name, but adds nothing under App._g58. A name found by neither lookup is added as
	/// given.
	/// </summary>
	private void CollectBaseTypeNames(string typeName, int genericCount, List<string> typeNames)
	{
		if (typeName == "System.Object")
		{
			return;
		}

		_g290 objectInsteadOf = Copyright_LorriVik_g4316._g4317._g120(typeName, genericCount);

		if (objectInsteadOf != null)
		{
			typeNames.Add(objectInsteadOf._g297);

			if (objectInsteadOf._g295 != null)
			{
				if (App._g58)
				{
					return;
				}

				CollectBaseTypeNames(objectInsteadOf._g295._g297, objectInsteadOf._g295.Copyright_LorriVik_g296, typeNames);
			}
		}
		else
		{
			objectInsteadOf = Copyright_LorriVik_g4316._g4317._g119(typeName, genericCount);

			if (objectInsteadOf != null)
			{
				if (App._g58)
				{
					return;
				}

				typeNames.Add(objectInsteadOf._g297);
			}
			else
			{
				typeNames.Add(typeName);
			}
		}
	}

	/// <summary>
	/// The flat first-entry map is consulted only while _g3400 is positive. Otherwise, while _g3408
	/// is positive, the top frame's own map supplies the first entry.
	/// </summary>
	public string _g1057(string memberName)
	{
		if (_g3400 > 0 && firstMemberByName != null && firstMemberByName.TryGetValue(memberName, out var strInsteadOf))
		{
			return strInsteadOf;
		}
		else if (_g3390.Count > 0 && _g3408 > 0)
		{
			var allMembersByMemberName = ((_g1030)_g3390.Peek())._g1034;

			if (allMembersByMemberName != null && allMembersByMemberName.TryGetValue(memberName, out var strsInsteadOf))
			{
				return strsInsteadOf[0];
			}
		}

		return "";
	}
}
