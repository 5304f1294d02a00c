/// <summary>
/// Holds a mapping's default target namespace, type name and after-type text, plus a separate
/// interface namespace and type name, all settable only by derived classes. TryGetTargetType gates
/// on two Settings flags, derives one string from the source type, and passes it with copies of
/// these defaults to _g2138._g2142, which may rewrite them through ref; on success the rewritten
/// values become the outputs.
/// </summary>
abstract class TypeMappingBase
{
    public _g459 Settings
    {
        get;
        protected set;
    }
    public bool FirstOption
    {
        get;
        protected set;
    }
    public bool SecondOption
    {
        get;
        protected set;
    }
    public bool ThirdOption
    {
        get;
        protected set;
    }
    public string InterfaceNamespace
    {
        get { return interfaceNamespace; }
        protected set { interfaceNamespace = value; }
    }
    public string InterfaceTypeName
    {
        get { return interfaceTypeName; }
        protected set { interfaceTypeName = value; }
    }

    protected int index;
    protected bool handled;
    protected int count;
    private string interfaceNamespace = "";
    private string interfaceTypeName = "";

    public bool TryGetTargetType(string sourceType, out string targetNamespace, out string targetType,
                                  out string afterTargetType, bool isInterface = false)
    {
        // With neither flag set, the method skips straight to empty outputs and false.
        if (Settings._g466
                        || Settings._g467)
        {
            string java_namespace = "";
            string java_type = "";
            // At most one of java_namespace and java_type is filled: the namespace when _g467 is
            // set and the source has a dot (e.g. "a.B"), else the type when _g466 is set; with
            // _g467 set, no dot and _g466 clear, both stay empty.
            if (Settings._g467 && sourceType.IndexOf('.') > -1)
                java_namespace = _g2907._g2994(sourceType);
            else if (Settings._g466)
                java_type = _g2138._g2143(sourceType);
            string c_sharp_namespace, c_sharp_type, after_type;
            if (isInterface)
            {
                c_sharp_namespace = InterfaceNamespace;
                c_sharp_type = InterfaceTypeName;
                // Interfaces reuse AfterTypeText; only the namespace and type name differ.
                after_type = AfterTypeText;
            }
            else
            {
                c_sharp_namespace = TargetNamespace;
                c_sharp_type = TargetTypeName;
                after_type = AfterTypeText;
            }
            if (_g2138._g2142(java_type, Settings, java_namespace,
                    ref c_sharp_namespace, ref c_sharp_type, ref after_type, isInterface))
            {
                targetNamespace = c_sharp_namespace;
                targetType = c_sharp_type;
                afterTargetType = after_type;
                return true;
            }
        }
        // Failure clears all three outputs instead of returning the defaults.
        targetNamespace = "";
        targetType = "";
        afterTargetType = "";
        return false;
    }

    public string TargetNamespace
    {
        get;
        protected set;
    } = "";
    public string TargetTypeName
    {
        get;
        protected set;
    } = "";
    public string AfterTypeText
    {
        get;
        protected set;
    } = "";
}
