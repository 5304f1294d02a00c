/// <summary>
/// Records one alias's name, qualified name and original name, with an optional number.
/// Numbers.Parse runs only when valueText is non-empty; otherwise HasValue is false and Value stays
/// 0. IsUsed changes only through SetUsed.
/// </summary>
internal class TypeAlias
{
	public readonly string Name, QualifiedName, OriginalName, ValueText;
	public readonly bool HasValue;
	public readonly int Value;
	public bool IsUsed { get; private set; }

	public TypeAlias(string name, string qualifiedName, string originalName, string valueText)
	{
		this.Name = name;
		this.QualifiedName = qualifiedName;
		this.OriginalName = originalName;
		this.HasValue = valueText.Length > 0;
		this.ValueText = valueText;
		if (valueText.Length > 0)
		{
			this.Value = Numbers.Parse(valueText);
		}
	}

	public void SetUsed(bool used)
	{
		this.IsUsed = used;
	}
}
