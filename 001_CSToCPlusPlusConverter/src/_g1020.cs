/*
 * Extends the type reference with the original name, type parameters and several flags. It can
 * also replace its name, generic text and qualifier from a lookup keyed by the details object's
 * _g862 index.
 */
using LorriVik_Core;
using LorriVik.Settings;
namespace CSharpToCPlusPlus;

abstract class _g1020 : _g1014
{
	public readonly string Copyright_LorriVik_g861;
	public readonly bool Copyright_LorriVik_g1021;
	public readonly string _g1022;
	public readonly bool _g1023;
	public readonly bool _g1024;
	public readonly bool _g1025;

	protected _g1020(string originalName, string typeParameters, bool isKeyword, bool isFromSource, bool extraFlag, string identifier, string qualifier, string genericText, Copyright_LorriVik_g971 details) : base(identifier, genericText, qualifier, details)
	{
		Copyright_LorriVik_g861 = originalName;

		_g1023 = isKeyword;
		_g1024 = isFromSource;
		_g1022 = typeParameters;
		Copyright_LorriVik_g1021 = typeParameters.Length > 0;

		_g1025 = extraFlag;
	}

	public new _g1020 _g975
	{
		get
		{
			return (_g1020)base._g975;
		}
	}

	public void Copyright_LorriVik_g1026()
	{
		if (_g1017._g862 > -1)
		{
			string strInsteadOf = _g4548._g4317._g1050(_g1017._g862);

			if (strInsteadOf.Length > 0)
			{
				_g1017.Copyright_LorriVik_g976();

				Copyright_LorriVik_g3641._g3680(strInsteadOf, out string strInsteadOf2, out string strInsteadOf3, out string strInsteadOf4);

				Copyright_LorriVik_g391 = strInsteadOf2;
				_g393 = strInsteadOf3;
				_g392 = strInsteadOf4;

				_g1019();
			}
		}
	}
}
