/*
 * Records which overloadable operators one parsed C++ class declares, and whether the class has
 * been marked as instantiated. RegisterOperator takes a single operator declaration, normalizes
 * its name and sets at most one flag. The arrow operator, and a dereference operator with an empty
 * parameter list, also report a smart pointer to the current type catalog.
 */
using System.Collections.Generic;

// This class represents a C++ class and records which operators it overloads.
internal sealed class CPlusPlusClass : CPlusPlusTypeBase
{
    public bool IsInstantiated { get; private set; }

    public CPlusPlusClass(string name, string namespaceName, ClassKind kind, TypeCategory category, List<BaseTypeInfo> baseTypes, List<string> templateParameters)
        : base(name, namespaceName, kind, templateParameters, category, baseTypes)
    {
    }

    public void RegisterOperator(string declaration)
    {
        string operatorName = CPlusPlusSyntax.NormalizeOperator(declaration);

        if (operatorName == "operator ()")
        {
            HasCallOperator = true;
            return;
        }

        if (operatorName == "operator =")
        {
            HasAssignmentOperator = true;
            return;
        }

        if (operatorName == "operator !")
        {
            HasNotOperator = true;
            return;
        }

        if (operatorName == "operator ->")
        {
            HasArrowOperator = true;
            TypeCatalog.Current.NoteSmartPointer();
            return;
        }

        // The star token also names binary multiplication, so the flag is set only when nothing
        // sits between the parentheses after the operator. For example 'T& operator *()' counts,
        // but 'T operator *(const T& rhs)' does not.
        if (operatorName == "operator *")
        {
            // If the exact text is not found, the search falls back to the bare word, then to
            // index 0, so the parenthesis search always has a start.
            int operatorIndex = StringHelper.FindIndex(declaration, "operator *");
            if (operatorIndex < 0)
                operatorIndex = declaration.IndexOf("operator");
            if (operatorIndex < 0)
                operatorIndex = 0;
            int openParen = declaration.IndexOf('(', operatorIndex);
            if (openParen > -1 && Brackets.GetInnerText(declaration, openParen).Length == 0)
            {
                HasDereferenceOperator = true;
                TypeCatalog.Current.NoteSmartPointer();
            }
        }
    }

    public void MarkInstantiated()
    {
        IsInstantiated = true;
    }
}
