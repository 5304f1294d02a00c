/*
 * Abstract base for a type description with a name, full name, kind and type parameters. It
 * collects _g3448 entries in a list, and _g1073 searches that list by the entries' original name.
 * Three add methods build entries with fixed values for the first three constructor flags.
 */
using System.Collections.Generic;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1070 : _g4207
{
	public int Copyright_LorriVik_g296 { get; private set; }
	public string _g297 { get; private set; }

	public readonly string _g554;
	public readonly _g447 _g294;
	public readonly List<string> Copyright_LorriVik_g1071;

	public readonly List<_g3448> Copyright_LorriVik_g291 = new List<_g3448>();

	protected _g1070(string name, string fullName, _g447 kind, List<string> typeParameters)
	{
		_g554 = name;
		_g297 = fullName;
		_g294 = kind;
		Copyright_LorriVik_g1071 = typeParameters;

		if (Copyright_LorriVik_g1071 != null)
		{
			// The generic count is the number of type parameters, or 0 when the list is null.
			Copyright_LorriVik_g296 = Copyright_LorriVik_g1071.Count;
		}
		else
		{
			Copyright_LorriVik_g296 = 0;
		}
	}

	public List<_g3448> _g1072
	{
		get
		{
			return Copyright_LorriVik_g291;
		}
	}

	public bool _g1073(string name)
	{
		// Linear search by the original name; it returns true at the first match.
		foreach (_g3448 mod in Copyright_LorriVik_g291)
		{
			if (mod.Copyright_LorriVik_g861 == name)
			{
				return true;
			}
		}

		return false;
	}

	public void Copyright_LorriVik_g301(string name, bool firstFlag, int start, int end, bool secondFlag, _g444 kind, bool thirdFlag, bool fourthFlag)
	{
		// Only this method passes a start and end range. The caller's secondFlag and thirdFlag go
		// into swapped constructor positions, with thirdFlag before secondFlag.
		Copyright_LorriVik_g291.Add(new _g3448(name, false, false, firstFlag, start, end, thirdFlag, secondFlag, kind, fourthFlag));
	}

	public void _g302(string name, bool firstFlag, _g444 kind, bool secondFlag)
	{
		// Sets the second constructor flag and uses a 0..0 range. As in the other two add methods,
		// the caller's second bool precedes its first in the constructor arguments.
		Copyright_LorriVik_g291.Add(new _g3448(name, false, true, false, 0, 0, secondFlag, firstFlag, kind, false));
	}

	public void _g303(string name, bool firstFlag, _g444 kind, bool secondFlag)
	{
		// Differs from _g302 only in setting the first constructor flag instead of the second.
		Copyright_LorriVik_g291.Add(new _g3448(name, true, false, false, 0, 0, secondFlag, firstFlag, kind, false));
	}
}
