/// <summary>
/// Lists four bracket shapes plus None; an unset value defaults to Round.
/// </summary>
internal enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None
}
