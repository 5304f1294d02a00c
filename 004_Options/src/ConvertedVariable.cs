/*
 * Holds a variable's record with a use counter and the overloaded operators added to it;
 * GetOperators returns the operators only for two variable kinds.
 */
using System.Collections.Generic;

internal class ConvertedVariable : _g883
{
    public int UsageCount { get; private set; }

    /// <summary>
    /// Stays null until an operator is accepted, so GetOperators may return null even when it
    /// reports support.
    /// </summary>
    private List<_g700> overloadedOperators;

    public ConvertedVariable(string name, string typeName, _g398 kind, List<string> details) : base(name, typeName, kind, details)
    {
    }

    public void IncrementUsageCount()
    {
        UsageCount++;
    }

    public List<_g700> GetOperators(out bool supportsOperators)
    {
        if (_g269 == _g398.NormalVar || _g269 == _g398.DotNetStructType)
        {
            supportsOperators = true;
            return overloadedOperators;
        }

        supportsOperators = false;
        return null;
    }

    public void AddOperator(string declaration)
    {
        // Declarations classed as OpNotConverted are ignored; explicit casts are stored by their
        // parsed name and the rest by their kind.
        _g692 operatorKind = _g693._g695(declaration);
        if (operatorKind != _g692.OpNotConverted)
        {
            if (overloadedOperators == null)
            {
                overloadedOperators = new List<_g700>();
            }

            if (operatorKind == _g692.OpExplicitCast)
            {
                string opName = Copyright_LorriVik_g1096._g1145(declaration);
                overloadedOperators.Add(new _g700(opName));
            }
            else
            {
                overloadedOperators.Add(new _g700(operatorKind));
            }
        }
    }
}
