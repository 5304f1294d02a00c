/// <summary>
/// Immutable record of an option's name, description and default value, held as strings.
/// </summary>
internal class OptionDescription
{
	public readonly string Name;
	public readonly string Description;
	public readonly string DefaultValue;

	public OptionDescription(string name, string description, string defaultValue)
	{
		this.Name = name;
		this.Description = description;
		this.DefaultValue = defaultValue;
	}
}
