/*
 * Abstract base for a type reference made of a name, a generic-argument text and a qualifier. The
 * constructor swaps the name for a type library's full name when one matches, and the clone
 * property copies the shared set and the details object.
 */
using System.Collections.Generic;
using LorriVik_Core;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1014
{
	public string Copyright_LorriVik_g391 { get; protected set; }
	public string _g393 { get; protected set; }
	public string _g392 { get; protected set; }

	public readonly bool _g1015;
	public readonly bool Copyright_LorriVik_g1016;

	public Copyright_LorriVik_g971 _g1017 { get; private set; }
	public HashSet<Copyright_LorriVik_g446> _g1018 { get; private set; } = new HashSet<Copyright_LorriVik_g446>();

	protected _g1014(string identifier, string genericText, string qualifier, Copyright_LorriVik_g971 details)
	{
		// The generic argument count is computed only for non-empty generic text, so a plain name
		// is matched with a count of 0.
		int intInsteadOf = genericText.Length > 0 ? _g3019._g3028(genericText) : 0;

		if (_g4670._g4317._g3570(identifier, intInsteadOf, out _g4602 standardTypeLibraryObject))
		{
			Copyright_LorriVik_g391 = standardTypeLibraryObject._g297;
		}
		else
		{
			Copyright_LorriVik_g391 = identifier;
		}

		_g392 = qualifier;
		_g393 = genericText;
		_g1015 = genericText.Length > 0;
		Copyright_LorriVik_g1016 = qualifier.Length > 0;

		_g1017 = details;

		// _g394 is derived from the identifier as passed in, not from the replacement full name.
		_g394 = _g3930._g4005(identifier);
	}

	public _g1014 _g975
	{
		get
		{
			// After the memberwise copy, the _g1018 set and the _g1017 details are replaced with
			// copies so the clone does not share them. Each copy is skipped when the field is
			// null.
			_g1014 clone = (_g1014)MemberwiseClone();

			if (_g1018 != null)
			{
				clone._g1018 = _g1173._g975(_g1018);
			}

			if (_g1017 != null)
			{
				clone._g1017 = _g1017._g975;
			}

			return clone;
		}
	}

	protected abstract void _g1019();

	public readonly Copyright_LorriVik_g446 _g394;
}
