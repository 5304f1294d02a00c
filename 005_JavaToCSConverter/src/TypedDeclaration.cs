/// <summary>
/// Holds a declaration's type parts and a TypeDescriptor built from them, rebuilt whenever the type
/// is set. ResolveType builds a descriptor for a given name and context through TypeResolver,
/// falling back to the stored one.
/// </summary>
internal class TypedDeclaration : DeclarationBase
{
  /// <summary>
  /// Null while Scope is IsPlaceholder or IsUnresolved.
  /// </summary>
  public TypeDescriptor ResolvedType
  {
    get;
    private set;
  }

  public TypedDeclaration(string name, string typeName, string typeQualifier, string typeArguments, DeclarationKind kind, bool isStatic) : base(name, isStatic, typeName, typeQualifier, typeArguments, kind)
  {
    UpdateResolvedType();
  }

  /// <summary>
  /// A base parent of any other non-null type makes this cast throw.
  /// </summary>
  public new TypedDeclaration Parent
  {
    get
    {
      return (TypedDeclaration)base.Parent;
    }
  }

  private void UpdateResolvedType()
  {
    if (Scope.IsPlaceholder || Scope.IsUnresolved)
    {
      ResolvedType = null;
      return;
    }

    string typeArguments = TypeArguments;
    string typeName = TypeName;
    string typeQualifier = TypeQualifier;

    // Works on local copies, so simplification never changes the stored TypeName, TypeQualifier or
    // TypeArguments.
    if (Options.Current.SimplifyGenericTypes && typeArguments.Length > 0)
    {
      ConversionHelper.SimplifyGenericType(ref typeArguments, ref typeName, ref typeQualifier);
    }

    ResolvedType = new TypeDescriptor(typeName, typeQualifier, typeArguments);
  }

  public void SetType(string typeName, string typeQualifier, string typeArguments)
  {
    // Scope is invalidated before the new parts are stored and the descriptor is rebuilt.
    Scope.Invalidate();
    TypeName = typeName;
    TypeQualifier = typeQualifier;
    TypeArguments = typeArguments;
    UpdateResolvedType();
  }

  public TypeDescriptor ResolveType(string name, string context)
  {
    string typeName = TypeName;
    string typeQualifier = TypeQualifier;
    string typeArguments = TypeArguments;

    if (TypeResolver.TryResolve(context, Scope, name, ref typeName, ref typeQualifier, ref typeArguments, false))
    {
      if (Options.Current.SimplifyGenericTypes && typeArguments.Length > 0)
      {
        ConversionHelper.SimplifyGenericType(ref typeArguments, ref typeName, ref typeQualifier);
      }

      return new TypeDescriptor(typeName, typeQualifier, typeArguments);
    }

    // Returned when resolution fails, so the result can be null.
    return ResolvedType;
  }
}
