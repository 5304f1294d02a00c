// The names under which the line pass and BracketHelper reach the line pass's open blocks (CodeBlock,
// with their brace state BlockStatus).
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
