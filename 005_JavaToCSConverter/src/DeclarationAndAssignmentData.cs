/*
 * Carries what the converter records about one variable declaration: its name, whether it has an
 * initializer, its finality, the C# final text and Java type chosen so far, and extra attribute
 * strings. Each translated-type setter overwrites the type fields and appends one attribute. The
 * local subclass adds array, pointer, reference and const details plus modification flags; the
 * class subclass adds static and interface-constant flags and a declaration index. ShallowClone
 * gives the clone the lists CloneHelper returns instead of the references that MemberwiseClone
 * shares.
 */
using System.Collections.Generic;

internal abstract class DeclarationAndAssignmentData
{
    public readonly string VarName;
    public readonly bool HasInitializer;
    public bool NeedsAdditionalDeclaration { get; private set; }
    public bool Final { get; private set; }
    public string CSharFinal { get; protected set; }
    public string JavaType { get; protected set; }
    public int GenericArgs { get; protected set; }
    public List<string> NonModifierAttributes { get; private set; } = new List<string>();

    protected DeclarationAndAssignmentData(string varName, bool hasInitializer, bool needsAdditionalDeclaration, bool final, string cSharpFinal, string javaType)
    {
        _ = App.PseudoCode;
        VarName = varName;
        HasInitializer = hasInitializer;
        NeedsAdditionalDeclaration = needsAdditionalDeclaration;
        Final = final;
        // GenericArgs starts from the shared ClassContext's current generic parameter count, so it
        // depends on the context when the object is created; the setters below can overwrite it.
        GenericArgs = ClassContext.Instance.GenericParameterCount;
        CSharFinal = cSharpFinal;
        JavaType = javaType;
    }
    public DeclarationAndAssignmentData ShallowClone
    {
        get
        {
            DeclarationAndAssignmentData clone = (DeclarationAndAssignmentData)MemberwiseClone();
            // MemberwiseClone alone would leave both objects pointing at one NonModifierAttributes
            // list, so the clone receives what CloneHelper.ShallowClone returns instead.
            clone.NonModifierAttributes = CloneHelper.ShallowClone<string>(NonModifierAttributes, null);
            return clone;
        }
    }
    /// <summary>
    /// Unlike UpdateTranslatedTypes, this also overwrites NeedsAdditionalDeclaration and Final.
    /// Every setter here appends the attribute without checking for duplicates, so each call grows
    /// NonModifierAttributes by one entry.
    /// </summary>
    public void SetTranslatedTypes(string csharpFinal, string javaType, int genericArgs, string nonModifierAttribute, bool needsAdditionalDeclaration, bool final)
    {
        CSharFinal = csharpFinal;
        JavaType = javaType;
        GenericArgs = genericArgs;
        NonModifierAttributes.Add(nonModifierAttribute);
        NeedsAdditionalDeclaration = needsAdditionalDeclaration;
        Final = final;
    }
    public void UpdateTranslatedTypes(string csharpFinal, string javaType, int genericArgs, string nonModifierAttribute)
    {
        CSharFinal = csharpFinal;
        JavaType = javaType;
        GenericArgs = genericArgs;
        NonModifierAttributes.Add(nonModifierAttribute);
    }
    public void ReplaceTranslatedTypes(string csharpFinal, string javaType, int genericArgs, string nonModifierAttribute)
    {
        CSharFinal = csharpFinal;
        JavaType = javaType;
        GenericArgs = genericArgs;
        NonModifierAttributes.Add(nonModifierAttribute);
    }
    public void AddNonModifierAttribute(string nonModifierAttribute)
    {
        NonModifierAttributes.Add(nonModifierAttribute);
    }
}
internal abstract class DeclarationAndAssignmentData_Local : DeclarationAndAssignmentData
{
    public readonly int ArrayRank;
    public readonly int ArraySizeCount;
    public readonly bool IsPointer;
    public readonly bool IsReference;
    public readonly bool IsConst;
    public readonly DeclarationDetails Details;
    public abstract bool IsSharedPointer { get; }
    public bool IsModified { get; private set; }
    public bool IsConditionallyModified { get; private set; }
    public List<ParameterData> Parameters { get; protected set; }

    protected DeclarationAndAssignmentData_Local(string varName, bool hasInitializer, bool needsAdditionlDeclaration, bool final, string cSharpFinal, string javaType, bool isPointer, bool isReference, bool isConst, int arrayRank, int arraySizeCount, List<ParameterData> parameters, bool isLambda, bool isCaptured)
        : base(varName, hasInitializer, needsAdditionlDeclaration, final, cSharpFinal, javaType)
    {
        // Details receives isConst as given, but IsConst is set only outside pseudo-code mode, so
        // in that mode IsConst stays false even for a const declaration; the array flag is derived
        // as arrayRank > 0.
        Details = new DeclarationDetails(isPointer, isReference, isConst, arrayRank > 0, arrayRank, arraySizeCount, isLambda, hasInitializer, isCaptured);
        if (!App.PseudoCode)
            IsConst = isConst;
        ArrayRank = arrayRank;
        ArraySizeCount = arraySizeCount;
        Parameters = parameters;
        IsPointer = isPointer;
        IsReference = isReference;
    }
    public new DeclarationAndAssignmentData_Local ShallowClone
    {
        get
        {
            DeclarationAndAssignmentData_Local clone = (DeclarationAndAssignmentData_Local)base.ShallowClone;
            // Each parameter goes through its own ShallowClone as CloneHelper builds the clone's
            // parameter list.
            clone.Parameters = CloneHelper.ShallowClone<ParameterData>(Parameters, parameter => parameter.ShallowClone);
            return clone;
        }
    }

    /// <summary>
    /// An unconditional mark sets IsModified and clears IsConditionallyModified; a conditional one
    /// only sets IsConditionallyModified. Conditional then unconditional ends with only IsModified
    /// true; unconditional then conditional ends with both true.
    /// </summary>
    public void MarkModified(bool conditionally = false)
    {
        if (conditionally)
        {
            IsConditionallyModified = true;
            return;
        }
        IsModified = true;
        IsConditionallyModified = false;
    }
}

internal abstract class DeclarationAndAssignmentData_Class : DeclarationAndAssignmentData
{
    public readonly bool IsInterfaceConstant;
    public readonly int DeclarationIndex;
    public readonly bool IsStatic;

    protected DeclarationAndAssignmentData_Class(string varName, bool isStatic, bool isInterfaceConstant, bool hasInitializer, bool needsAdditionlDeclaration, bool final, string cSharpFinal, string javaType, int declarationIndex)
        : base(varName, hasInitializer, needsAdditionlDeclaration, final, cSharpFinal, javaType)
    {
        IsInterfaceConstant = isInterfaceConstant;
        DeclarationIndex = declarationIndex;
        IsStatic = isStatic;
    }

    public new DeclarationAndAssignmentData_Class ShallowClone { get { return (DeclarationAndAssignmentData_Class)base.ShallowClone; } }
}
