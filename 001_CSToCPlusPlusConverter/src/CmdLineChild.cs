/*
 * Records one type use at a source line and column, with a fallback type name and an optional
 * index into a generic argument list. Register picks the type argument to use and passes it, with
 * the position and the static flag, to the shared ChildRegistry instance.
 */
using System;
namespace CSharpToCPlusPlus;

internal sealed class CmdLineChild
{
	private readonly string _typeName;
	private readonly int _column;
	private readonly bool _isStatic;
	/// <summary>
	/// Zero-based slot in the split type argument list. -1 or lower means Register always uses
	/// DefaultTypeName.
	/// </summary>
	private readonly int _argumentIndex;
	private readonly bool _isParsable;
	private readonly bool _isObject;
	private readonly int _line;

	public readonly string DefaultTypeName;
	
	public CmdLineChild (string typeName, int line, int column, string defaultTypeName, int argumentIndex, bool isStatic, bool isParsable)
	{
		_typeName = typeName;
		_line = line;
		_column = column;
		DefaultTypeName = defaultTypeName;
		
		_isObject = Strings.GetTypeKind(DefaultTypeName) == TypeKind.Object;
		
		_argumentIndex = argumentIndex;
		_isStatic = isStatic;
		_isParsable = isParsable;
	}

	public void Register(string typeArguments)
	{
		string typeArgument;
		
		typeArgument = DefaultTypeName;
	
		// Example: with an index of 1 and an argument text that splits into two entries, the
		// second entry is used. With too few entries or empty text, the default is kept.
		if (_argumentIndex > -1 && typeArguments.Length > 0)
		{
			var arguments = Generics.SplitArguments(typeArguments);

			if (arguments.Count > _argumentIndex)
				typeArgument = arguments [_argumentIndex];
		}
			
		ChildRegistry.Instance.Register(_line, _column, _typeName, typeArgument, _isStatic);
	}
	
	public bool IsOnLine (int line)
	{
		return (_line == line);
	}

	public bool IsNamed (string typeName)
	{
		return (_typeName == typeName);
	}

	public void Apply (ref string text, string typeArguments, ref int start, ref int end)
	{
	}
	
	public void Adjust (ref string text, bool force = false)
	{
	}
}
