/*
 * Records which C++ operators a function declares by normalizing the declaration's operator name
 * and setting the matching flag. Arrow and unary dereference operators also mark the project's
 * pointer class as used.
 */
using System.Collections.Generic;

internal class FunctionInfo : FunctionBase
{
	public bool IsUsed {get; private set;}

	public FunctionInfo(string name, string returnType, AccessLevel access, TypeKind kind, List<Modifier> modifiers, List<string> parameterNames) : base(name, returnType, access, parameterNames, kind, modifiers)
	{
	}

	public void RegisterOperator(string declaration)
	{
		string newFuncName = CppNames.NormalizeOperator(declaration);

		if (newFuncName == "operator ()")
		{
			HasCallOperator = true;
		}
		else if (newFuncName == "operator =")
		{
			HasAssignmentOperator = true;
		}
		else if (newFuncName == "operator !")
		{
			// We're assuming that the bool conversion operator will be used.
			HasNotOperator = true;
		}
		else if (newFuncName == "operator ->")
		{
			HasArrowOperator = true;
			Project.Current.MarkPointerClassUsed();
		}
		else if (newFuncName == "operator *")
		{
			// Ignore the multiplication operator.
			int pos = StringUtil.IndexOfWord(declaration, "operator *");
			if (pos < 0)
				pos = declaration.IndexOf("operator");
			if (pos < 0)
				pos = 0;
			int parens = declaration.IndexOf('(', pos);
			if (parens > -1 && Parens.Inner(declaration, parens).Length == 0)
			{
				HasDereferenceOperator = true;
				Project.Current.MarkPointerClassUsed();
			}
		}
	}

	public void MarkUsed()
	{
		IsUsed = true;
	}
}
