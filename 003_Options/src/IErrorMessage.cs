/// <summary>
/// Read-only contract pairing an integer ErrorCode with a Message string.
/// </summary>
internal interface IErrorMessage {
	int ErrorCode { get; }
	string Message { get; }
}
