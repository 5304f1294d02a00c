/// <summary>
/// Four type categories followed by None; default(TypeCategory) is ClassType, not None.
/// </summary>
public enum TypeCategory
{
    ClassType,
    InterfaceType,
    EnumType,
    DelegateType,
    None
}
