/// <summary>
/// A source location is either a sample or a file.
/// </summary>
internal enum SourceLocationKind
{
    SampleLocation,
    FileLocation
}
