/*
 * Shared base for lists that map C# enum types to C++ types and check method placements. Each C++
 * type name keys a list of the C# types mapped to it, and a flat set gives exact-name membership
 * checks. Placement checks forward _methodPlacements to MethodPlacementChecker.
 */
using System;
using System.Collections.Generic;

using System.Linq;
namespace CSharpToCPlusPlus;

internal abstract class CustomBaseList : BaseList
{
    /// <summary>
    /// C++ type name to the C# type names mapped to it; a name mapped twice appears twice in the
    /// list.
    /// </summary>
    private readonly Dictionary<string, List<string>> _enumMaps = new Dictionary<string, List<string>>();
    private readonly HashSet<string> _mappedEnumTypes = new HashSet<string>();
    /// <summary>
    /// Only read here, by Check; it is protected, so derived lists can fill it.
    /// </summary>
    protected readonly Dictionary<string, List<MethodPlacement>> _methodPlacements = new Dictionary<string, List<MethodPlacement>>();

    protected CustomBaseList(string name) : 
        base(name)
    {
    }

    protected CustomBaseList(string name, bool autoInitialize, out bool found, ref string path) :
        base(name, autoInitialize, out found, ref path)
    {
    }

    public bool Check(string path, int numReqParams)
    {
        return MethodPlacementChecker.Check(path, numReqParams, _methodPlacements);
    }

    /// <summary>
    /// Updates both the per-C++-type list and the flat set, so both IsMappedEnumType overloads see
    /// the new mapping.
    /// </summary>
    public void MapEnumType(string cSharpType, string cPlusPlusType)
    {
        if (_enumMaps.TryGetValue(cPlusPlusType, out var cSharpTypes))
        {
            cSharpTypes.Add(cSharpType);
        }
        else
        {
            _enumMaps.Add(cPlusPlusType, new List<string> { cSharpType });
        }

        _mappedEnumTypes.Add(cSharpType);
    }

    /// <summary>
    /// Exact-name check only; qualified and unqualified spellings of one type are not treated as
    /// equal here.
    /// </summary>
    public bool IsMappedEnumType(string type)
    {
        return _mappedEnumTypes.Contains(type);
    }

    /// <summary>
    /// Limited to C# types mapped to the given C++ type; it accepts an exact match or one that
    /// CSharpType.IsUnqualifiedMatch allows. An unknown C++ type returns false.
    /// </summary>
    public bool IsMappedEnumType(string type, string cPlusPlusType)
    {
        if (_enumMaps.TryGetValue(cPlusPlusType, out var cSharpTypes))
        {
            foreach (var cSharpType in cSharpTypes)
            {
                if (type == cSharpType)
                {
                    return true;
                }
                if (CSharpType.IsUnqualifiedMatch(type, cSharpType))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
