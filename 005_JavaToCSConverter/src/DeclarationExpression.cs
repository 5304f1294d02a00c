/*
 * Holds a declaration's name, class, template parameters and index, plus a set of method signature
 * keys collected through AddMethod.
 */
using System;
using System.Collections.Generic;

internal class DeclarationExpression
{
	private readonly string name;
	public readonly string ClassName;
	public readonly int Index;
	public readonly List<string> TemplateParameters;

	public readonly HashSet<string> Methods = new HashSet<string>();

	public DeclarationExpression(string name, string className, List<string> templateParameters, int index)
	{
		this.name = name;
		this.ClassName = className;
		this.TemplateParameters = templateParameters;
		this.Index = index;
	}
	public void AddMethod(string type, int templateCount, string parameters, string childComments)
	{
		// The key is a plain concatenation: type "int", templateCount 2, parameters "(a)" and
		// childComments "" give "int2(a)". An equal key is stored only once.
		string key = type + templateCount.ToString() + parameters + childComments;
		if (!this.Methods.Contains(key))
		{
			this.Methods.Add(key);
		}
	}
}
