/*
 * Recognises static imports of java.lang members and records each recognised import form in its
 * own flag.
 */
using System;
using System.Windows.Forms;

internal class javaLang
{
	public bool SystemNamespace { get; private set; }
	public bool SystemInField { get; private set; }
	public bool SystemOutField { get; private set; }
	public bool SystemErrField { get; private set; }
	public bool MathNamespace { get; private set; }
	public bool MathRandomField { get; private set; }
	public bool CharacterNamespace { get; private set; }
	public bool ThreadNamespace { get; private set; }

	/// <summary>
	/// Trailing semicolons are trimmed, and each form matches either the fully qualified name or
	/// the name preceded by a space; for example, "import static java.lang.Math.*;" sets
	/// MathNamespace. The first match sets its flag and returns true. Flags are never cleared, and
	/// false means the import is none of these forms.
	/// </summary>
	public bool SetNoForImportIfNotNeeded(string importItem)
	{
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.System.*") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " System.*"))
		{
			SystemNamespace = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.System.in") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " System.in"))
		{
			SystemInField = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.System.out") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " System.out"))
		{
			SystemOutField = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.System.err") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " System.err"))
		{
			SystemErrField = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.Math.*") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " Math.*"))
		{
			MathNamespace = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.Math.random") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " Math.random"))
		{
			MathRandomField = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.Character.*") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " Character.*"))
		{
			CharacterNamespace = true;
			return true;
		}
		if (StringEnds.EndsWithText(importItem.TrimEnd(';'), "java.lang.Thread.*") || StringEnds.EndsWithText(importItem.TrimEnd(';'), " Thread.*"))
		{
			ThreadNamespace = true;
			return true;
		}
		return false;
	}

} // class
