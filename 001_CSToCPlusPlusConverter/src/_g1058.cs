/*
 * Abstract base for a named member. It holds the original name, the current name and key, an
 * index, two naming flags and a growing list of items. The _g1062, _g1063 and _g1064 methods
 * rename the member and append an item, and the clone property gives the copy its own item list.
 */
using System.Collections.Generic;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1058
{
	public bool _g1059 { get; private set; }
	public bool _g1060 { get; private set; }

	public readonly string Copyright_LorriVik_g861;
	public string _g554 { get; protected set; }
	public string _g164 { get; protected set; }
	public int _g165 { get; protected set; }
	public List<string> Copyright_LorriVik_g1061 { get; private set; } = new List<string>();

	public readonly bool _g463;

	protected _g1058(string originalName, bool isSpecial, bool namedDestructor, bool namedDispose, string name, string key)
	{
		Copyright_LorriVik_g861 = originalName;
		_g463 = isSpecial;
		_g1059 = namedDestructor;
		_g1060 = namedDispose;
		// The index is taken from _g4548._g4317._g3408 at the moment of construction; later
		// renames set it explicitly.
		_g165 = _g4548._g4317._g3408;
		_g554 = name;
		_g164 = key;
	}

	public _g1058 _g975
	{
		get
		{
			// The memberwise copy would share the item list, so a copy made through _g1173._g975
			// replaces it.
			_g1058 clone = (_g1058)MemberwiseClone();
			clone.Copyright_LorriVik_g1061 = _g1173._g975(Copyright_LorriVik_g1061);
			return clone;
		}
	}

	public void _g1062(string name, string key, int index, string item, bool namedDestructor, bool namedDispose)
	{
		_g554 = name;
		_g164 = key;
		_g165 = index;
		Copyright_LorriVik_g1061.Add(item);

		_g1059 = namedDestructor;
		_g1060 = namedDispose;
	}

	public void _g1063(string name, string key, int index, string item)
	{
		_g554 = name;
		_g164 = key;
		_g165 = index;
		Copyright_LorriVik_g1061.Add(item);
	}

	public void _g1064(string name, string key, int index, string item)
	{
		_g554 = name;
		_g164 = key;
		_g165 = index;
		Copyright_LorriVik_g1061.Add(item);
	}

	public void _g1065(string item)
	{
		Copyright_LorriVik_g1061.Add(item);
	}
}
