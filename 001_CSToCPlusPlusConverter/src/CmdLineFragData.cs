/*
 * Collects the parts of one type declaration from its first fragment: header, type parameters,
 * constraints, usings, aliases, base types, members and enclosing namespaces. Merge folds in later
 * fragments of the same type, and Assemble rebuilds them as one source text. The constructor
 * copies the caller's lists and stack into new collections. Assemble pops the namespace stack
 * until it is empty, so namespace wrappers are emitted only on the first call.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

public sealed class CmdLineFragData
{
	private readonly List<string> _usings;
	private readonly List<string> _aliases;
	private readonly List<string> _baseTypes;
	private readonly Encoding _encoding;
	private readonly string _filePath;
	private readonly TypeEntry _typeEntry;
	private readonly Stack<string> _namespaces;
	private readonly List<string> _members;
	private string _header;
	private string _typeParameters;
	private string _constraints;
	/// <summary>
	/// Set once a base type has been put at the front, so at most one base type is ever reordered,
	/// across all merges.
	/// </summary>
	private bool _baseTypeMoved;

	public CmdLineFragData (TypeEntry typeEntry, string header, string typeParameters, string constraints,
		List<string> usings, List<string> aliases, string baseTypes,
		List<string> members, Stack<string> namespaces, string filePath, Encoding encoding)
	{
		_typeEntry = typeEntry;
		
		_header = header;
		_typeParameters = typeParameters;
		_constraints = constraints;

		_usings = new List<string>(usings);
		_aliases = new List<string>(aliases);
		_members = new List<string>(members);
		// Copying a Stack reverses it, because the new stack pushes items in the source's pop
		// order. The source's bottom entry therefore becomes the first one popped in Assemble.
		_namespaces = new Stack<string>(namespaces);
		
		_filePath = filePath;
		_encoding = encoding;

		_baseTypes = new List<string>();
		
		if (baseTypes.Length > 0)
		{
			// Each comma-separated entry is trimmed before it is stored.
			foreach (string baseType in Paths.SplitList(baseTypes, ',', false))
				_baseTypes.Add(baseType.Trim());
		}
	}

	// Merge the data of another fragment of the same type:
	public void Merge (string header, string typeParameters, string constraints, List<string> usings, List<string> aliases, 
		string baseTypes, List<string> members)
	{
		// The longer trimmed header wins. On a tie the existing header is kept.
		if (header.Trim().Length > _header.Trim().Length)
			_header = header;
		
		// Type parameters and constraints come from the first fragment that has any; later values
		// never replace them.
		if (_typeParameters.Length == 0)
			_typeParameters = typeParameters;
		
		if (_constraints.Length == 0)
			_constraints = constraints;
		
		foreach (string usingLine in usings)
		{
			// Empty lines and lines that start with the duplicate marker are always appended, so
			// blank spacing and marked entries survive. Any other line is added only if an
			// identical line is not already present.
			if (usingLine.Length == 0 || Paths.StartsWith(usingLine, 0, Markers.DuplicateMarker, true, true, true) || !_usings.Contains(usingLine))
				_usings.Add(usingLine);
		}
		
		foreach (string alias in aliases)
		{
			if (alias.Length == 0 || Paths.StartsWith(alias, 0, Markers.DuplicateMarker, true, true, true) || !_aliases.Contains(alias))
				_aliases.Add(alias);
		}		
		
		if (baseTypes.Length > 0)
		{
			foreach (string baseType in Paths.SplitList(baseTypes, ',', false))
			{
				if (!_baseTypes.Contains(baseType.Trim()))
				{
					// A base type without the generic arity of the first base type moves to the front once:
					if (!_baseTypeMoved && _baseTypes.Count > 0)
					{
						int arity;

						// Example: for "IFoo<A, B>" the text from the matching '<' onward is
						// passed to CountArguments. A base type with no closing '>' or no matching
						// opening bracket counts as arity 0.
						if (Paths.EndsWith(baseType, -1, '>', true))
						{
							var closeIndex = baseType.LastIndexOf('>');
							var openIndex = Brackets.FindOpening(baseType, closeIndex);

							if (openIndex > -1)
								arity = Generics.CountArguments(baseType.Substring(openIndex).TrimEnd());
							else
								arity = 0;
						}
						else
							arity = 0;

						// The incoming base type goes to the front only when the current first
						// entry has the suffix for that arity and the incoming one does not.
						// Otherwise it is appended like the rest.
						if (Arity.HasSuffix(_baseTypes[0], arity)
						&& !Arity.HasSuffix(baseType, arity))
						{
							_baseTypes.Insert(0, baseType);
							_baseTypeMoved = true;
						}
						else
							_baseTypes.Add(baseType.Trim());
					}
					else
						_baseTypes.Add(baseType.Trim());
				}
			}
		}
		
		// Assemble prefixes every member with a line break, so this entry produces an empty line
		// between the members of merged fragments.
		_members.Add("\r\n");
		_members.AddRange(members);
	}
		
	// Reassemble the code with the data collected:
	public string Assemble (string fileName, out string filePath, out Encoding encoding)
	{
		// Captured before the pop loop empties the stack, because the closing braces at the end
		// need the count.
		var namespaceCount = _namespaces.Count;

		var code = new StringBuilder();
		
		foreach (string usingLine in _usings)
			code.Append("\r\n" + usingLine);

		int depth = 0;
		
		while (_namespaces.Count > 0)
		{
			string namespaceName = _namespaces.Pop();
			
			depth++;
			
			string indent;
			
			// Namespace nesting indentation: the first namespace gets none, and depth n gets
			// Paths.Indent(n - 1).
			if (depth == 1)
				indent = "";
			else
				indent = Paths.Indent(depth - 1);
			
			code.Append("\r\n" + indent + "namespace " + namespaceName);
			code.Append("\r\n" + indent + "{");
		}
		
		if (_aliases.Count > 0)
		{
			// In C#-to-C++ mode, an empty line separates the aliases from the usings unless the
			// last using line is already empty.
			if (App.IsCSharpToCpp
			&& _usings.Count > 0
			&& _usings [_usings.Count - 1].Length > 0)
				code.Append("\r\n");
			
			foreach (string alias in _aliases)
				code.Append("\r\n" + alias);
		}
		
		// Type header:
		code.Append("\r\n" + _header);
		// Type parameters follow the header directly, then the ": " base list, then the
		// constraints, all on the same line.
		code.Append(_typeParameters);

		// The type's braces reuse the header's leading whitespace, so they line up with the
		// declaration.
		string typeIndent = Paths.GetIndentation(_header);

		// Base class/interface list:
		if (_baseTypes.Count > 0)
		{
			code.Append(": ");
				
			for (int index = 0; index < _baseTypes.Count; index++)
			{
				if (index > 0)
					code.Append(", ");
				
				code.Append(_baseTypes [index]);
			}
		}
		
		code.Append(_constraints);

		// Type body:
		code.Append("\r\n" + typeIndent + "{");
		
		foreach (string member in _members)
			code.Append("\r\n" + member);
		
		code.Append("\r\n" + typeIndent + "}");
		
		// Braces close from the innermost namespace outward. Example with two namespaces: level 1
		// uses Indent(1) and level 2 uses no indent, matching the indents used when they were
		// opened.
		for (int level = 1; level <= namespaceCount; level++)
		{
			string indent;
		
			if (level == namespaceCount)
				indent = "";
			else
				indent = Paths.Indent(namespaceCount - level);

			code.Append("\r\n" + indent + "}");	// namespace
		}

		filePath = _filePath;
		encoding = _encoding;
		
		return code.ToString();
	}
}
