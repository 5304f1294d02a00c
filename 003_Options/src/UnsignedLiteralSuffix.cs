/*
 * Turns off nullable annotations; the enum lists four unsigned widths after NotApplicable, the
 * default.
 */
#nullable disable

internal enum UnsignedLiteralSuffix
{
	NotApplicable,
	UnsignedByte,
	UnsignedShort,
	UnsignedInt,
	UnsignedLong
}
