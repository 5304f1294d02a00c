/// <summary>
/// Two choices: SampleLocation, which is the default, or FileLocation.
/// </summary>
internal enum SampleOption
{
	SampleLocation,
	FileLocation
}
