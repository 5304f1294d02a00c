// The line pass calls BracketHelper as BracketHelper (members in order: AppendConvertedLine, PopBracket);
// its open blocks are Copyright_LorriVik_g3841 with their brace state _g1039.
global using BracketInfo = Copyright_LorriVik_g3841;
global using BracketState = _g1039;
global using ConverterStrings = _g127;
using System.Collections.Generic;
using System.Text;

internal sealed partial class Copyright_LorriVik_g3841
{
	public _g1039 State => _g3844;
	public CodeBlockType Kind => _g3843;
}

internal static partial class _g3930
{
	internal sealed partial class _g3932
	{
		public Stack<Copyright_LorriVik_g3841> BracketStack => Copyright_LorriVik_g3936;
	}
}

internal static partial class _g127
{
	public const string Separator = _g129;
}
