// The line pass calls BracketHelper as BracketHelper (members in order: AppendConvertedLine, PopBracket);
// its open blocks are CodeBlock with their brace state BlockStatus.
global using BracketInfo = CodeBlock;
global using BracketState = BlockStatus;
global using ConverterStrings = LineComments;
using System.Collections.Generic;
using System.Text;

internal sealed partial class CodeBlock
{
	public BlockStatus State => Status;
	public CodeBlockType Kind => Type;
}

internal static partial class LineConverter
{
	internal sealed partial class LineConverterFields
	{
		public Stack<CodeBlock> BracketStack => Blocks;
	}
}

internal static partial class LineComments
{
	public const string Separator = CommentStartString;
}
