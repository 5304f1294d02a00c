/*
 * Keeps the import state for a conversion: a registry of namespaces with the type names registered
 * under each, the imports added so far, and replacement objects for imported types. RegisterType
 * fills the registry. AddImport classifies a name as a known namespace or, through
 * TryAddTypeReplacement, as a type, records it, and may store a replacement. ProcessLine and
 * ProcessTypeLine apply every stored replacement to a line in insertion order. ClearImports drops
 * imports and replacements; Reset drops only the registry.
 */
using System;
using System.Collections.Generic;

internal static class ImportedTypeTracker
{
	private sealed class TypeNameSet
	{
		private readonly HashSet<string> names = new HashSet<string>();
		public void Add(string name)
		{
			if (!names.Contains(name))
			{
				names.Add(name);
			}
		}
		public bool Contains(string name)
		{
			return names.Contains(name);
		}
	}
	private static readonly Dictionary<string, TypeNameSet> namespaceTypes = new Dictionary<string, TypeNameSet>();
	private static readonly List<string> imports = new List<string>();
	private static readonly List<_g475> typeReplacements = new List<_g475>();
	public static void ProcessLine(ref string line, bool flag)
	{
		for (int i = 0; i < typeReplacements.Count; i++)
		{
			typeReplacements[i]._g483(ref line, flag);
		}
	}
	public static void ProcessTypeLine(ref string line)
	{
		for (int i = 0; i < typeReplacements.Count; i++)
		{
			typeReplacements[i]._g484(ref line);
		}
	}
	private static List<string> GetTypeMembers(string namespaceName, int typeParameterCount, string typeName)
	{
		string text = ((namespaceName.Length > 0) ? (namespaceName + ".") : "") + typeName;
		if (_g3944.Copyright_LorriVik_g3831._g2395(text, out var members))
		{
			return members;
		}
		return null;
	}
	/// <summary>
	/// For base name a.b.C, "a.b" is tried as a registered namespace. A hit sets namespaceName and
	/// returns true even when "C" is not registered under it. A replacement is built only for a
	/// registered type and kept only if one of its two flags is set. Otherwise, unless the "System"
	/// test passes, the whole base name is looked up with its type-parameter count.
	/// </summary>
	public static bool TryAddTypeReplacement(string importName, out string namespaceName)
	{
		namespaceName = "";
		_g2907.Copyright_LorriVik_g2946(importName, out var baseName, out var typeArguments);
		bool result = false;
		int dotIndex = baseName.LastIndexOf('.');
		if (dotIndex > -1)
		{
			string namespaceCandidate = baseName.Substring(0, dotIndex);
			if (namespaceTypes.ContainsKey(namespaceCandidate))
			{
				result = true;
				namespaceName = namespaceCandidate;
				string typeName = baseName.Substring(dotIndex + 1);
				if (namespaceTypes[namespaceCandidate].Contains(typeName))
				{
					// The type-parameter count is 0 when there are no type arguments.
					int tempNumTypeParameters = ((typeArguments.Length > 0) ? _g2138._g2147(typeArguments) : 0);
					string key = ((namespaceCandidate.Length > 0) ? (namespaceCandidate + ".") : "") + typeName;
					List<_g2710> tempSupertypes;
					Copyright_LorriVik_g3886 typeInfo = _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2831(key, tempNumTypeParameters);
					if (typeInfo != null)
					{
						tempSupertypes = typeInfo._g622;
					}
					else
					{
						tempSupertypes = null;
					}
					_g475 replacement = new _g475(typeName, typeArguments, tempSupertypes, GetTypeMembers(namespaceCandidate, tempNumTypeParameters, typeName), namespaceCandidate);
					if (replacement.Copyright_LorriVik_g481 || replacement._g482)
					{
						typeReplacements.Add(replacement);
					}
					return true;
				}
			}
		}
		if (!result && !_g650.Copyright_LorriVik_g656(baseName, "System"))
		{
			int tempNumTypeParameters2 = ((typeArguments.Length > 0) ? _g2138._g2147(typeArguments) : 0);
			if (_g3944.Copyright_LorriVik_g3831._g2832(baseName, tempNumTypeParameters2, out var typeInfo2) || (tempNumTypeParameters2 == 0 && _g3202._g3274(baseName)))
			{
				List<_g2710> tempSupertypes2;
				if (typeInfo2 != null)
				{
					tempSupertypes2 = typeInfo2._g622;
				}
				else
				{
					tempSupertypes2 = null;
				}
				_g475 replacement2 = new _g475(baseName, typeArguments, tempSupertypes2, GetTypeMembers("", tempNumTypeParameters2, baseName), "");
				if (replacement2.Copyright_LorriVik_g481 || replacement2._g482)
				{
					typeReplacements.Add(replacement2);
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// For a type, the namespace is recorded first and then the full name. If the namespace is
	/// already listed, alreadyImported is set and nothing is added. Other names are recorded once
	/// by full name. With skipTracking, only the classification and any replacement take effect.
	/// </summary>
	private static void AddImport(string name, bool skipTracking, out bool alreadyImported, out bool isNamespace, out bool isType, out string namespaceName)
	{
		alreadyImported = false;
		isNamespace = IsKnownNamespace(name);
		if (isNamespace)
		{
			isType = false;
			namespaceName = "";
		}
		else
		{
			isType = TryAddTypeReplacement(name, out namespaceName);
		}
		if (skipTracking)
		{
			return;
		}
		if (isType)
		{
			if (imports.Contains(namespaceName))
			{
				alreadyImported = true;
			}
			else
			{
				if (namespaceName.Length > 0)
				{
					imports.Add(namespaceName);
				}
				if (!imports.Contains(name))
				{
					imports.Add(name);
				}
			}
		}
		else if (imports.Contains(name))
		{
			alreadyImported = true;
		}
		else
		{
			imports.Add(name);
		}
	}
	public static void AddImport(string name)
	{
		AddImport(name, skipTracking: false, out _, out _, out _, out _);
	}
	public static void AddImport(string name, out bool isType)
	{
		AddImport(name, skipTracking: false, out _, out _, out isType, out _);
	}
	public static void ClearImports()
	{
		imports.Clear();
		typeReplacements.Clear();
	}
	public static void Reset()
	{
		namespaceTypes.Clear();
	}
	public static bool IsKnownNamespace(string name)
	{
		// Under this flag, "::" is read as a dot, so "a::b" is looked up as "a.b".
		if (App._g17)
		{
			return namespaceTypes.ContainsKey(name.Replace("::", "."));
		}
		return namespaceTypes.ContainsKey(name);
	}
	/// <summary>
	/// A null or empty namespace is ignored, and registering the same type twice has no effect.
	/// </summary>
	public static void RegisterType(string namespaceName, string typeName)
	{
		if (namespaceName != null && namespaceName.Length != 0)
		{
			if (!namespaceTypes.ContainsKey(namespaceName))
			{
				namespaceTypes.Add(namespaceName, new TypeNameSet());
			}
			namespaceTypes[namespaceName].Add(typeName);
		}
	}
	public static bool IsImported(string name)
	{
		return imports.Contains(name);
	}
	public static IReadOnlyList<string> Imports => imports;
}
