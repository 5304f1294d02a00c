/// <summary>
/// Holds a class name and its base-type strings and settles the declaration's CLASS_TYPE on
/// construction. A self-referential generic check can replace the name with a generalized one taken
/// from BaseType. GetClassDeclaration returns the possibly rewritten values.
/// </summary>
internal class TC
{
    public readonly bool HasGenerics;
    protected readonly bool hasSelfGenericOrOpStars;

    protected string ClassName {get; private set;}
    protected string BaseType {get; private set;}
    protected string BaseTypeLessGenerics {get; private set;}
    public CLASS_TYPE ClassType {get; private set;}


    protected TC(string className, string baseTypeAndInterfaces, string genericTC)
    {
        this.ClassName = className;
        this.BaseType  = baseTypeAndInterfaces;
        this.BaseTypeLessGenerics = genericTC;
        // Any base text means the bare name is not classified.
        if (this.BaseTypeLessGenerics.Length > 0 || this.BaseType.Length > 0)
        {
            this.ClassType = CLASS_TYPE.None;
        }
        else
        {
            this.ClassType = ClassTypeHelper.GetClassTypeOfDeclaration(this.ClassName);
        }

        // ClassType is None whenever BaseType is non-empty, so this holds exactly when genericTC
        // is empty and BaseType is not. Otherwise HasGenerics stays false.
        if (this.BaseTypeLessGenerics.Length == 0 && this.ClassType == CLASS_TYPE.None && this.BaseType.Length > 0)
        {
            this.HasGenerics = Constraint.IsSelfReferentialOrHasOperatorStars(this.ClassName);                   // for example, class Class1<T extends Comparable<T extends Class>>
        }

        if (this.HasGenerics)
        {
            string generalisedClassName = GenericExtractor.GetGeneralizedClassname(this.BaseType);
            this.ClassType = ClassTypeHelper.GetClassTypeOfDeclaration(generalisedClassName);
            // On success, ClassName is replaced and BaseType cleared, and GetClassDeclaration
            // returns that pair.
            if (this.ClassType != CLASS_TYPE.None)                                                               // check for example, class Class1<T extends Comparable<T extends Class>>
            {
                this.ClassName = generalisedClassName;
                this.BaseType = "";
                this.hasSelfGenericOrOpStars = InheritanceHelper.HasInheritance(this.ClassType);
            }
        }
    } // *** ctor ***

    public void GetClassDeclaration(out string className, out string baseType, out string baseTypeLessGenerics)
    {
        className = this.ClassName;
        baseType = this.BaseType;
        baseTypeLessGenerics = this.BaseTypeLessGenerics;
    } // *** GetClassDeclaration ***

} // *** TC ***
