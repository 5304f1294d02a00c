/*
 * Records type-level facts gathered from source lines: base type names parsed from declaration
 * lines, and whether lock(this) or lock (this) appears from a start index on. BaseTypeNames is
 * returned only for the .NET class and struct kinds, and stays null until the first name is added.
 */
namespace CSharpToCPlusPlus;
internal sealed class TypeElement : _g1074
{
	private readonly bool _typeFlag;
	private System.Collections.Generic.List<string> _baseTypeNames;

	public bool HasLockOnThis {get; private set;}

	public TypeElement(string name, string ownerName, _g447 kind, bool typeFlag, System.Collections.Generic.List<string> names)
		: base(name, ownerName, kind, names)
	{
		_typeFlag = typeFlag;
	}

	public System.Collections.Generic.List<string> BaseTypeNames
	{
		get
		{
			if (_g294 == _g447.DotNetClassType || _g294 == _g447.DotNetStructType)
				return _baseTypeNames;
			else
				return null;
		}
	}

	public void AddBaseTypeName(string line)
	{
		// The base name is the trimmed text between the end of the _g628._g660 match and b;
		// nothing is added unless both searches succeed.
		int b = _g1582._g1627(line);
		if (b > -1)
		{
			int c = Copyright_LorriVik_g3466._g3520(line, _g628._g660, 0, true);
			if (c > -1)
			{
				int d = c + _g628._g660.Length;
				string BaseTypeName = (line.Substring(d, b - d)).Trim();
				// Names passing the _g3047._g3052 check are converted by _g4721._g4727 before
				// being stored.
				if (_g3047._g3052(BaseTypeName))
					BaseTypeName = Copyright_LorriVik_g4721._g4727(BaseTypeName);
				if (_baseTypeNames == null)
					_baseTypeNames = new System.Collections.Generic.List<string>();
				_baseTypeNames.Add(BaseTypeName);
			}
		}
	}

	public void CheckForLockOnThis(System.Collections.Generic.List<string> lines, int startIndex)
	{
		int c;
		// HasLockOnThis only ever turns true; a later call that finds nothing leaves an earlier
		// true in place.
		if (_g613._g620(lines, new string[] {"lock(this)", "lock (this)"}, startIndex, true, false, out c, false))
			HasLockOnThis = true;
	}

} // end of TypeElement : _g1074
