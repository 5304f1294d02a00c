/// <summary>
/// Conversion context class that passes its constructor arguments to ConvertParentClassBase in a
/// different order and exposes the base parent cast to this class. It also creates a ConvertHelper
/// from base fields in _InitializeInstanceFields, which the constructor calls once the base
/// constructor has returned.
/// </summary>
internal sealed class ConvertParentClass : ConvertParentClassBase
{
    public ConvertHelper olderrors
    {
        get;
        private set;
    }
    public ConvertParentClass(string tempCode, string spaceCode, string secondCode, bool firstConv, bool traverseOnly, bool asXML, bool functionPointerCall, string stringChange, VariableScope variableScope, string otherCode) : base(firstConv, traverseOnly, asXML, functionPointerCall, stringChange, otherCode, tempCode, secondCode, spaceCode, variableScope)
    {
        _InitializeInstanceFields();
    }
    public new ConvertParentClass parent
    {
        get
        {
            return (ConvertParentClass)base.parent;
        }
    }
    protected override void _InitializeInstanceFields()
    {
        olderrors = new ConvertHelper(tempcode, convertCode, othercode, isFirstConversion);
    }
}
