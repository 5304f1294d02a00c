/// <summary>
/// Two-state marker: HeaderState, the default, then WaitingForClosingBrace.
/// </summary>
internal enum ExternBlockStatus
{
	HeaderState,
	WaitingForClosingBrace
}
