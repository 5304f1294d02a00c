/// <summary>
/// Immutable records that carry small results between post-processing steps. Every field is
/// read-only and set once in its constructor, so an instance never changes after it is created.
/// </summary>
internal sealed class IndexedText
{
	public readonly int Index;
	public readonly string Text;

	public IndexedText(int index, string text)
	{
		Index = index;
		Text = text;
	}
}

internal sealed class NamedTypeArgument
{
	public readonly string Name;
	public readonly string TypeArgument;
	public readonly int Position;

	public NamedTypeArgument(string name, string typeArgument, int position)
	{
		Name = name;
		TypeArgument = typeArgument;
		Position = position;
	}
}

internal sealed class TextParts
{
	public readonly string[] Parts;
	public readonly bool IsValid;

	public TextParts(string[] parts, bool isValid)
	{
		Parts = parts;
		IsValid = isValid;
	}
}

public sealed class VariableInfo
{
	public readonly string Name;
	public readonly string TypeName;
	public readonly int StartIndex;
	public readonly int EndIndex;
	public readonly bool IsPointer;
	public readonly bool IsReference;
	public readonly string Prefix;
	public readonly string Suffix;
	public readonly int Indentation;

	public VariableInfo(string name, string typeName, int startIndex, int endIndex, bool isPointer, bool isReference, string prefix, string suffix, int indentation)
	{
		Name = name;
		TypeName = typeName;
		StartIndex = startIndex;
		EndIndex = endIndex;
		IsPointer = isPointer;
		IsReference = isReference;
		Prefix = prefix;
		Suffix = suffix;
		Indentation = indentation;
	}

	/// <summary>
	/// Each read builds a new instance from the current field values. Because every field is
	/// read-only, the copy and the original always stay equal.
	/// </summary>
	public VariableInfo Copy
	{
		get
		{
			return new VariableInfo(Name, TypeName, StartIndex, EndIndex, IsPointer, IsReference, Prefix, Suffix, Indentation);
		}
	}
}
