/*
 * Abstract member description built on _g1058 that adds an overload index, a maximum parameter
 * count, a parameter list and several option flags. The constructor also bundles those option
 * flags into one _g460 value. The clone property extends the base memberwise clone by rebuilding
 * the parameter list, and _g1069 switches between two flag states.
 */
using System.Collections.Generic;
using LorriVik_Core;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class Copyright_LorriVik_g1066 : _g1058
{
	public bool _g177 { get; private set; }
	public bool _g1067 { get; private set; }

	public readonly int Copyright_LorriVik_g171;
	public readonly int _g172;
	public readonly bool _g169;
	public readonly bool Copyright_LorriVik_g461;
	public readonly bool _g462;
	public readonly _g460 _g170;

	public List<_g4502> _g173 { get; protected set; }

	protected Copyright_LorriVik_g1066(string originalName, bool isSpecial, bool namedDestructor, bool namedDispose, string name, string key, bool firstOption, bool secondOption, bool isGeneric, int overloadIndex, int maxParameterCount, List<_g4502> parameters, bool thirdOption, bool fourthOption) : base(originalName, isSpecial, namedDestructor, namedDispose, name, key)
	{
		// The overload flag passed to _g460 is derived, not given: an overloadIndex of 0 gives
		// false, and 1 or more gives true.
		_g170 = new _g460(firstOption, secondOption, isGeneric, overloadIndex > 0, overloadIndex, maxParameterCount, thirdOption, isSpecial, fourthOption);

		// _g462 takes isGeneric only when App._g27 is false; otherwise it keeps its default of
		// false.
		bool notInsteadOfGenericMethodDiffArgCount = App._g27;

		if (!notInsteadOfGenericMethodDiffArgCount)
		{
			_g462 = isGeneric;
		}

		Copyright_LorriVik_g171 = overloadIndex;
		_g172 = maxParameterCount;
		_g173 = parameters;
		_g169 = firstOption;
		Copyright_LorriVik_g461 = secondOption;
	}

	/// <summary>
	/// Hides the base clone and returns this derived type. It casts the base memberwise clone and
	/// replaces the parameter list, so the clone does not share the list instance with the
	/// original.
	/// </summary>
	public new Copyright_LorriVik_g1066 _g975
	{
		get
		{
			Copyright_LorriVik_g1066 clone = (Copyright_LorriVik_g1066)base._g975;
			// The rebuilt list is produced by _g1173._g975, which is passed each element's own
			// _g975.
			clone._g173 = _g1173._g975(_g173, c => c._g975);
			return clone;
		}
	}

	public abstract bool _g1068 { get; }

	/// <summary>
	/// With aliasedOnly set, only _g1067 is raised and _g177 is left unchanged. Otherwise _g177 is
	/// raised and _g1067 is cleared, so a full mark overrides an earlier aliased-only mark.
	/// </summary>
	public void _g1069(bool aliasedOnly = false)
	{
		if (aliasedOnly)
		{
			_g1067 = true;
			return;
		}

		_g177 = true;
		_g1067 = false;
	}
}
