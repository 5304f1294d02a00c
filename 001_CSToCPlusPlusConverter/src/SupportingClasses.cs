/*
 * Holds the message catalogue and the symbol records the converter builds while collecting types,
 * variables, classes and renames. ConversionMessages fills a dictionary that maps each MessageKind
 * to its text, severity and flag, drawing on four other message groups first. TypeInfo describes a
 * known type, and VariableInfo resolves its declared type against user types before library types
 * to build a TypeDescriptor. ClassInfo gathers a class's base types, fields and de-duplicated
 * methods. RenameEntry records one rename together with its applied state, and the Clone members
 * on VariableInfo and RenameEntry let callers copy records before changing them.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace CSharpToCPlusPlus;

static class ConversionMessages
{
    /// <summary>
    /// The four shared groups are added before the entries below. Dictionary.Add throws on a
    /// duplicate key, so a kind added twice, or a second call on the same dictionary, fails with
    /// ArgumentException.
    /// </summary>
    public static void AddMessages(Dictionary<MessageKind, ConversionMessage> messages)
    {
        CommonMessages.AddMessages(messages);
        TypeMessages.AddMessages(messages);
        StatementMessages.AddMessages(messages);
        FileMessages.AddMessages(messages);
    
        // App.ProductName is joined into the text when this method runs, so the message shows
        // whatever value it has at that moment.
        messages.Add(MessageKind.CaseStatementRelationalPattern, new ConversionMessage("Relational patterns in 'case' statements are not converted by " + App.ProductName + ":", MessageSeverity.Task, false));
        messages.Add(MessageKind.MembersCannotBeNamedSameAsEnclosingType, new ConversionMessage("Members cannot have the same name as their enclosing type:", MessageSeverity.Note, false));
        messages.Add(MessageKind.FieldNameConflictsWithMethodName, new ConversionMessage("Field name conflicts with a method name of the current type:", MessageSeverity.Note, false));
        messages.Add(MessageKind.MethodNameConflictsWithOtherMethodName, new ConversionMessage("Method name conflicts with another method's changed name:", MessageSeverity.Note, false));
        messages.Add(MessageKind.NoEquivalentToTheGenericStructConstraint, new ConversionMessage("There is no C++ template equivalent to the generic 'struct' constraint:", MessageSeverity.Task, true));
        messages.Add(MessageKind.ReadOnlyCollection, new ConversionMessage("C++ has no equivalent to a 'readonly' collection which allows modification of internal state:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.MultithreadLocking, new ConversionMessage("Multithread locking is not converted to C++ unless you choose one of the options on the 'Standard Library Options' dialog:", MessageSeverity.Task, false));
        messages.Add(MessageKind.SwitchExpressionNotConverted, new ConversionMessage("The following 'switch expression' was not converted by " + App.ProductName + ":", MessageSeverity.Task, false));
        messages.Add(MessageKind.EndOfCheckedBlock, new ConversionMessage("End of the original C# 'checked' block.", MessageSeverity.Task, false));
        messages.Add(MessageKind.EndOfUnCheckedBlock, new ConversionMessage("End of the original C# 'unchecked' block.", MessageSeverity.Task, false));
        messages.Add(MessageKind.EndOfFixedBlock, new ConversionMessage("End of the original C# 'fixed' block.", MessageSeverity.Note, false));
        messages.Add(MessageKind.PrivateProtectedAccess, new ConversionMessage("C++ has no equivalent to C# 'private protected' access:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.TupleVariable, new ConversionMessage("Tuple variables are not converted by " + App.ProductName + ":", MessageSeverity.Task, false));
        messages.Add(MessageKind.TupleField, new ConversionMessage("Tuple fields are not converted by " + App.ProductName + ":", MessageSeverity.Task, false));
        messages.Add(MessageKind.TupleParameter, new ConversionMessage("Tuple parameters are not converted by " + App.ProductName + ":", MessageSeverity.Task, true));
        messages.Add(MessageKind.TupleReturningMethod, new ConversionMessage("Methods returning tuples are not converted by " + App.ProductName + ":", MessageSeverity.Task, false));
        messages.Add(MessageKind.GenericCovarianceContravariance, new ConversionMessage("C++ does not allow specifying covariance or contravariance in a generic type list:", MessageSeverity.Task, true));
        messages.Add(MessageKind.NoEquivalentToAwait, new ConversionMessage("There is no equivalent to 'await' in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoEquivalentToAsync, new ConversionMessage("There is no equivalent in C++ to the 'async' keyword:", MessageSeverity.Task, true));
        messages.Add(MessageKind.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new ConversionMessage("Multiple uses of increment or decrement operators on properties must be converted manually:", MessageSeverity.Task, false));
        messages.Add(MessageKind.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new ConversionMessage("Increment or decrement operators on properties within some control statements must be converted manually:", MessageSeverity.Task, false));
        messages.Add(MessageKind.CatchFilter, new ConversionMessage("Catch filters are not available in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.ComparisonInvolvingNullableTypeInstances, new ConversionMessage("Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoEquivalentToTypeOf, new ConversionMessage("There is no C++ equivalent to the C# 'typeof' operator:", MessageSeverity.Task, false));
        messages.Add(MessageKind.DecompositionDeclarationRequiresCPlus17, new ConversionMessage("The following 'decomposition declaration' requires C++17:", MessageSeverity.Note, true));
        messages.Add(MessageKind.NoEquivalentToVolatileVariables, new ConversionMessage("'volatile' has a different meaning in C++:", MessageSeverity.Task, true));
        messages.Add(MessageKind.EventCannotBeConvertedToCPlus, new ConversionMessage("This event cannot be converted to C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.EventWireups, new ConversionMessage("This event wireup was not converted to C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.PragmaWarning, new ConversionMessage("C++ #pragma warning numbers are different from C# #pragma warning numbers:", MessageSeverity.Task, false));
        messages.Add(MessageKind.DynamicKeyword, new ConversionMessage("There is no C++ equivalent to the C# 'dynamic' keyword:", MessageSeverity.Task, false));
        messages.Add(MessageKind.UsingBlockReplaced, new ConversionMessage("The following 'using' block is replaced by its C++ equivalent:", MessageSeverity.Note, true));
        messages.Add(MessageKind.DestructorOutsideOfClass, new ConversionMessage("This method is a C++ destructor, but the class cannot be determined:", MessageSeverity.Task, false));
        messages.Add(MessageKind.ConstructorOutsideOfClass, new ConversionMessage("The following constructor is declared outside of its associated class:", MessageSeverity.Warning, true));
        messages.Add(MessageKind.NoEquivalentToOverloadingTrueOperator, new ConversionMessage("There is no equivalent to overloading the 'true' operator in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoEquivalentToOverloadingFalseOperator, new ConversionMessage("There is no equivalent to overloading the 'false' operator in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoBaseClassDetermined, new ConversionMessage("No base class can be determined:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoCurrentClassDetermined, new ConversionMessage("No current class can be determined:", MessageSeverity.Task, false));
        messages.Add(MessageKind.ArgListKeyword, new ConversionMessage("There is no equivalent to the undocumented C# '__arglist' keyword in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.LambdaExpressionCouldNotBeConverted, new ConversionMessage("The following lambda expression could not be converted:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoFixedBlockEquivalent, new ConversionMessage("There is no direct C++ equivalent to 'fixed' blocks, but the 'pin_ptr' keyword may be helpful:", MessageSeverity.Task, false));
        messages.Add(MessageKind.NoExternAlias, new ConversionMessage("There is no equivalent to 'extern alias' in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.PartialMethods, new ConversionMessage("C++ does not support 'partial' methods:", MessageSeverity.Task, true));
        messages.Add(MessageKind.SwitchOnString, new ConversionMessage("The following 'switch' operated on a string and was converted to C++ 'if-else' logic:", MessageSeverity.Note, false));
        messages.Add(MessageKind.StackAllocKeyword, new ConversionMessage("There is no equivalent to 'stackalloc' in C++:", MessageSeverity.Task, false));
        messages.Add(MessageKind.YieldKeyword, new ConversionMessage("C++ does not have an equivalent to the C# 'yield' keyword:", MessageSeverity.Task, false));
        messages.Add(MessageKind.UsingStaticCannotBeConverted, new ConversionMessage("The C# 'using static' statement  cannot be converted to C++:", MessageSeverity.Task, false));
    }
}

/// <summary>
/// A known type described by its arity and rank; VariableInfo copies IsValueType,
/// TypeParameterCount and Rank from it into a TypeDescriptor.
/// </summary>
sealed class TypeInfo : SymbolBase
{
    public readonly bool IsValueType;
    public readonly string BaseTypeName;
    public readonly int TypeParameterCount;
    public readonly int Rank;
    public readonly List<TypeMember> Members;
    public string Name { get; private set; }
    public int LineNumber { get; private set; }
    /// <summary>
    /// The members list is stored as given, not copied, so later changes by the caller show through
    /// Members.
    /// </summary>
    public TypeInfo(string name, int lineNumber, bool isValueType, string baseTypeName, int typeParameterCount, int rank, List<TypeMember> members)
    { Name = name; LineNumber = lineNumber; IsValueType = isValueType; BaseTypeName = baseTypeName; TypeParameterCount = typeParameterCount; Rank = rank; Members = members; }
}

/// <summary>
/// A declared variable whose type is resolved at construction; only the type name and its history
/// can change afterwards.
/// </summary>
sealed class VariableInfo
{
    public readonly string Name;
    public readonly bool IsStatic;
    public readonly TypeInfo UserType;
    public readonly TypeInfo LibraryType;
    public readonly string DeclaredType;
    public readonly string TypeArguments;
    public readonly bool IsConstant;
    public readonly bool IsReadOnly;
    public readonly TypeDescriptor Descriptor;

    /// <summary>
    /// Records each type name this variable had before a change, oldest first.
    /// </summary>
    public List<string> PreviousTypeNames { get; private set; } = new List<string>();
    public string TypeName { get; private set; }
    public VariableInfo(string name, string typeName, bool isStatic,
            string declaredType, string typeArguments, bool isConstant, bool isReadOnly)
    {
        Name = name;
        TypeName = typeName;
        IsStatic = isStatic;
        DeclaredType = declaredType;
        TypeArguments = typeArguments;
        IsConstant = isConstant;
        IsReadOnly = isReadOnly;

        // The number of type arguments is passed to both lookups, so generic types with the same
        // name but different arity resolve to different entries.
        int typeArgumentCount = TypeNameHelper.CountTypeArguments(typeArguments);
        // User types are searched first and win when a library type matches too; in that case
        // LibraryType stays null.
        UserType = UserTypes.Instance.Find(declaredType, typeArgumentCount);
        if (UserType != null)
        {
            // The generic flag is derived as TypeParameterCount > 0, so a type with two parameters
            // gives true and a count of 2.
            Descriptor = new TypeDescriptor(UserType.IsValueType, false, false, UserType.TypeParameterCount > 0,
                UserType.TypeParameterCount, UserType.Rank, false, IsStatic, false);
            return;
        }

        LibraryType = LibraryTypes.Instance.Find(declaredType, typeArgumentCount);
        // When neither lookup finds the type, UserType, LibraryType and Descriptor all stay null.
        if (LibraryType != null)
            Descriptor = new TypeDescriptor(LibraryType.IsValueType, false, false, LibraryType.TypeParameterCount > 0, LibraryType.TypeParameterCount,
                LibraryType.Rank, false, IsStatic, false);
    }

    /// <summary>
    /// MemberwiseClone would leave the clone pointing at the same PreviousTypeNames list, so the
    /// list reference is replaced with the result of ListHelper.Clone; UserType and LibraryType
    /// stay shared.
    /// </summary>
    public VariableInfo Clone { get { VariableInfo result = (VariableInfo)MemberwiseClone(); result.PreviousTypeNames = ListHelper.Clone(PreviousTypeNames, null); return result; } }
    
    /// <summary>
    /// ChangeTypeName replaces the name and records the old one; AddPreviousTypeName only records a
    /// name and leaves TypeName unchanged.
    /// </summary>
    public void ChangeTypeName(string typeName, string previousTypeName) { TypeName = typeName; PreviousTypeNames.Add(previousTypeName); }
    public void AddPreviousTypeName(string previousTypeName) { PreviousTypeNames.Add(previousTypeName); }
}

/// <summary>
/// A method's name and parameter count; parameter and return types help form ClassInfo's key but
/// are not kept here.
/// </summary>
sealed class MethodEntry
{
    public readonly string Name;
    public readonly int ParameterCount;
    public MethodEntry(string name, int parameterCount) { Name = name; ParameterCount = parameterCount; }
}

/// <summary>
/// One base type of a class, with its short and full names and the line it was declared on.
/// </summary>
sealed class BaseTypeEntry
{
    public readonly string Name;
    public readonly string FullName;
    public readonly int LineNumber;
    public BaseTypeEntry(string name, string fullName, int lineNumber)
    { Name = name; FullName = fullName; LineNumber = lineNumber; }
}

/// <summary>
/// A class's base types plus the fields and methods found for it while collecting symbols.
/// </summary>
sealed class ClassInfo : SymbolBase
{
    public readonly List<BaseTypeEntry> BaseTypes;

    public int LineNumber { get; private set; }
    public string Name { get; private set; }
    public HashSet<string> Fields { get; private set; } = new HashSet<string>();
    public Dictionary<string, MethodEntry> Methods { get; private set; } = new Dictionary<string, MethodEntry>();

    public ClassInfo(string name, List<BaseTypeEntry> baseTypes, int lineNumber)
    { Name = name; BaseTypes = baseTypes; LineNumber = lineNumber; }

    /// <summary>
    /// Duplicate field names are ignored, so each name appears once.
    /// </summary>
    public void AddField(string field) { if (!Fields.Contains(field)) Fields.Add(field); }
    /// <summary>
    /// Overloads are told apart by the key MethodKeyHelper builds from name, parameter count,
    /// parameter types and return type; the first entry for a key is kept and later ones are
    /// ignored.
    /// </summary>
    public void AddMethod(string name, int parameterCount, List<string> parameterTypes, string returnType)
    {
        string key = MethodKeyHelper.GetKey(name, parameterCount, parameterTypes, returnType);
        if (!Methods.ContainsKey(key))
            Methods.Add(key, new MethodEntry(name, parameterCount));
    }
}

/// <summary>
/// A single rename of a type, method, property or other member, keyed by its containing type, with
/// a flag for whether it has been applied.
/// </summary>
sealed class RenameEntry
{
    public readonly string Name;
    public readonly string OriginalName;
    public readonly string NewName;
    public readonly string ContainingType;
    public readonly bool HasSuffix;
    public readonly string Suffix;
    public readonly bool IsType;
    public readonly bool IsMethod;
    public readonly bool IsProperty;

    public bool IsApplied { get; private set; }
    public RenameEntry(string name, string originalName, string newName,
            string containingType, string suffix, bool isType, bool isMethod, bool isProperty)
    {
        Name = name;
        OriginalName = originalName;
        NewName = newName;
        ContainingType = containingType;
        // HasSuffix is false for both a null and an empty suffix, so callers can test it instead
        // of checking Suffix.
        HasSuffix = suffix != null && suffix.Length > 0;
        Suffix = suffix;
        IsType = isType;
        IsMethod = isMethod;
        IsProperty = isProperty;
    }

    /// <summary>
    /// Every field is a string or a bool, so the memberwise copy is independent of the original; it
    /// also copies the current IsApplied value.
    /// </summary>
    public RenameEntry Clone { get { return (RenameEntry)MemberwiseClone(); } }

    /// <summary>
    /// Marking is one-way: nothing here sets IsApplied back to false.
    /// </summary>
    public void MarkApplied(){ IsApplied = true; }
}
