/*
 * Tracks nested comment-conversion blocks on a stack and records, for each block, how empty tags
 * and comments are to be converted and whether its prolog uses the std namespace. Block state is
 * always read and changed through the static Current instance, and most queries look only at the
 * top block. The block-name prefix, however, walks every block to build a scope qualifier such as
 * a templated type followed by "::". The project-settings class scans project file text for the
 * root namespace and falls back to a default when none is found and the settings flags call for
 * one.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// Holds BlockCommentStatementsBlock entries in the inherited Blocks collection; the casts in every
/// member depend on only that block type being pushed here.
/// </summary>
internal sealed class VBBlockCommentStatementsStack : VBBlockStackBase
{
    private VBBlockCommentStatementsStack()
    {
    }
    /// <summary>
    /// Points Current at the Older of the stack's top element; it does not remove anything from the
    /// passed stack, so the caller must do any Pop itself.
    /// </summary>
    public static void PopGrammarStack(Stack<VBBlockCommentStatementsStack> stack)
    {
        Current = stack.Peek().Older;
    }
    public new VBBlockCommentStatementsStack Older
    {
        get
        {
            return (VBBlockCommentStatementsStack)base.Older;
        }
    }
    public void SetIn(string displayName, List<string> modifiersToRemove, Dictionary<string, List<string>> leadWhiteSpaceToInsertTotal, Keyword keyword, bool convertEmptyTagToBlockComment, bool convertToComments, List<string> ignoreEmptyTagsWithThese, bool useConditionalCompilation, string vbFullPath)
    {
        // Entering a block whose name matches the current top block is ignored, so repeated entry
        // of the same block does not nest duplicates.
        if (Blocks.Count > 0 && Blocks.Peek().DisplayName == displayName)
        return;
        var block = new BlockCommentStatementsBlock(displayName, modifiersToRemove, keyword, convertEmptyTagToBlockComment, convertToComments, ignoreEmptyTagsWithThese, useConditionalCompilation, vbFullPath);
        // Lead whitespace is set before the push, so the block is complete when the pushing and
        // pushed events fire in that order.
        block.SetLeadWhiteSpaceToInsert(leadWhiteSpaceToInsertTotal);
        Blocks.Push(block);
        FireBlockPushingEvent();
        FireBlockPushedEvent();
    }
    public bool UsesStdNamespace
    {
        get
        {
            // Top-only queries like this one return false, "" or null when no block is open rather
            // than throwing on Peek.
            return Blocks.Count > 0 && ((BlockCommentStatementsBlock)Blocks.Peek()).UsesStdNamespace;
        }
    }
    public string ConvertEmptyTagToBlockCommentValue
    {
        get
        {
            if (Blocks.Count > 0)
                return ((BlockCommentStatementsBlock)Blocks.Peek()).ConvertEmptyTagToBlockCommentValue;

            return "";
        }
    }
    public bool IsEmptyTagEventFired
    {
        get
        {
            return Blocks.Count > 0 && ((BlockCommentStatementsBlock)Blocks.Peek()).FireEmptyTagEvent;
        }
    }
    public void FireConvertEmptyTagEvent()
    {
        if (Blocks.Count > 0)
        {
            var block = (BlockCommentStatementsBlock)Blocks.Peek();
            block.SetAsConvertEmptyTagEvent();
        }
    }
    /// <summary>
    /// Unlike the top-only queries, this checks every open block, so one non-empty value anywhere
    /// in the nesting makes it true.
    /// </summary>
    public bool IsAnyStringNonEmpty
    {
        get
        {
            if (Blocks == null || Blocks.Count == 0)
                return false;

            foreach (var item in Blocks.ToArray())
            {
                if (((BlockCommentStatementsBlock)item).ConvertEmptyTagToBlockCommentValue.Length > 0)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Builds a qualifier from the copied block array, walking it from its last index back to 0 and
    /// skipping blocks with an empty DisplayName. For example, a block named Foo whose value is
    /// Foo&lt;typename T&gt; gives "&lt;typename T&gt;", then "&lt;T&gt;" after the typename word
    /// is removed, so the result is "Foo&lt;T&gt;::".
    /// </summary>
    public string Prefix
    {
        get
        {
            var sb = new StringBuilder();
            if (Blocks != null && Blocks.Count > 0)
            {
                var blocks = new BlockCommentStatementsBlock[Blocks.Count];
                Blocks.CopyTo(blocks, 0);
                for (int i = blocks.Length - 1; i > -1; i--)
                {
                    if (blocks[i].DisplayName.Length > 0)
                    {
                        sb.Append(blocks[i].DisplayName);
                        if (blocks[i].ConvertEmptyTagToBlockCommentValue.Length > 0)
                        {
                            // If the value has no '<', or no matching '>' is found, only the
                            // display name and "::" are appended.
                            int typename = blocks[i].ConvertEmptyTagToBlockCommentValue.IndexOf('<'); // Templated type.
                            if (typename > -1)
                            {
                                int match = SingleLineStatementConverter.FindClosingAngleBracket(blocks[i].ConvertEmptyTagToBlockCommentValue, typename);
                                if (match > -1)
                                {
                                    // The length 1 + match - typename keeps both brackets; with
                                    // '<' at 3 and '>' at 5 the substring is 3 characters long.
                                    string templateType = blocks[i].ConvertEmptyTagToBlockCommentValue.Substring(typename, 1 + match - typename);

                                    // Check for "typename" prefix for cases within base classes.
                                    templateType = StringHelper.ReplaceWholeWord(templateType, "typename ", "", true, true);

                                    sb.Append(templateType);
                                }
                            }
                        }
                        sb.Append("::");
                    }
                }
            }

            // When no block adds any text, the global namespace value is used so callers always
            // get a qualifier ending in "::".
            if (sb.Length == 0)
                return CSSConstants.GlobalNamespaceValue + "::";

            return sb.ToString();
        }
    }
    public bool IsEmbeddedStatementGeneralCommentsBlock
    {
        get
        {
            return Blocks.Count > 0 && ((BlockCommentStatementsBlock)Blocks.Peek()).IsEmbeddedStatementGeneralCommentsBlock;
        }
    }

    public void SetAsEmbeddedStatementGeneralCommentsBlock()
    {
        if (Blocks.Count > 0)
        {
            var block = (BlockCommentStatementsBlock)Blocks.Peek();
            block.SetAsEmbeddedStatementGeneralCommentsBlock();
        }
    }

    public bool IsAConvertToCommentsBlock
    {
        get
        {
            return Blocks.Count > 0 && ((BlockCommentStatementsBlock)Blocks.Peek()).ConvertToComments;
        }
    }

    /// <summary>
    /// Nothing happens when no block is open. Otherwise the base event runs first, and the std::
    /// check on the top block's Prolog follows unless only C# is being produced.
    /// </summary>
    public override void FireLinePushedEvent(string prolog, string epilog)
    {
        if (Blocks.Count > 0)
        {
            base.FireLinePushedEvent(prolog, epilog);
            if (!App.CSharpOnly)
            {
                var block = (BlockCommentStatementsBlock)Blocks.Peek();
                block.SetUsesStdNamespace();
            }
        }
    }

    public bool UseConditionalCompilation
    {
        get
        {
            return Blocks.Count > 0 && ((BlockCommentStatementsBlock)Blocks.Peek()).UseConditionalCompilation;
        }
    }

    public List<SourceStatementInfo> StatementList
    {
        get
        {
            if (Blocks.Count > 0)
                return ((BlockCommentStatementsBlock)Blocks.Peek()).StatementList;
            return null;
        }
    }

    public static VBBlockCommentStatementsStack Current { get; private set; } = new VBBlockCommentStatementsStack();

    /// <summary>
    /// Per-block settings stay fixed after construction, while the std-namespace, empty-tag and
    /// embedded-comments flags are set later through the methods below.
    /// </summary>
    private sealed class BlockCommentStatementsBlock : VBBlockStackBlockBase
    {
        public readonly bool UseConditionalCompilation;
        public readonly bool ConvertEmptyTagToBlockComment;
        public readonly bool ConvertToComments;
        public readonly string ConvertEmptyTagToBlockCommentValue;
        public bool UsesStdNamespace { get; private set; }
        public bool FireEmptyTagEvent { get; private set; }
        public bool IsEmbeddedStatementGeneralCommentsBlock { get; private set; }
        public List<SourceStatementInfo> StatementList { get; private set; } = new List<SourceStatementInfo>();

        public BlockCommentStatementsBlock(string displayName, List<string> modifiersToRemove, Keyword keyword, bool convertEmptyTagToBlockComment, bool convertToComments, List<string> ignoreEmptyTagsWithThese, bool useConditionalCompilation, string convertEmptyTagToBlockCommentValue)
          : base(displayName, modifiersToRemove, keyword, ignoreEmptyTagsWithThese)
        {
            ConvertEmptyTagToBlockComment = convertEmptyTagToBlockComment;
            ConvertToComments = convertToComments;
            UseConditionalCompilation = useConditionalCompilation;
            FireEmptyTagEvent = false;
            ConvertEmptyTagToBlockCommentValue = convertEmptyTagToBlockCommentValue;
        }
        /// <summary>
        /// An empty Prolog leaves the earlier flag value unchanged; otherwise spaces are normalized
        /// before searching for "std::", so a later call can also reset the flag to false.
        /// </summary>
        public void SetUsesStdNamespace()
        {
            if (Prolog.Length > 0)
            {
                UsesStdNamespace = SingleLineCommentConverter.ContainsAccountingForLiteralStrings(StatementNormalizer.NormalizeSpaces(Prolog), "std::");
            }
        }
        public new BlockCommentStatementsBlock Older
        {
            get
            {
                return (BlockCommentStatementsBlock)base.Older;
            }
        }
        public void SetAsConvertEmptyTagEvent()
        {
            FireEmptyTagEvent = true;
        }
        public void SetAsEmbeddedStatementGeneralCommentsBlock()
        {
            IsEmbeddedStatementGeneralCommentsBlock = true;
        }
    }
}

public sealed class CSharpProjectSettings : ProjectSettingsBase
{
    private CSharpProjectSettings()
    {
    }

    /// <summary>
    /// Scans each line for the RootNamespace element and keeps the last non-empty value it finds.
    /// An element that is found but holds only whitespace still counts as found, yet it does not
    /// change RootNamespace.
    /// </summary>
    public void SetRootNamespace(string defaultRootNamespace, string contents)
    {
        // Gets the root namespace value from between the <RootNamespace> start and end tags of VB project files.
        bool isFound = false;

        if (UseVBProjectFileValuesForCSharpProjectFilesGeneration)
        {
            VBProjectFileReader.ReadValues(contents);
        }

        string[] lines = StringHelper.GetLines(contents);
        for (int l = 0; l < lines.Length; l++)
        {
            string line = lines[l].TrimEnd();

            try
            {
                // Lines that begin with the closing tag are skipped, since any value before it was
                // already taken when its opening line was joined.
                if (StringHelper.RegionMatches(line, 0, "</RootNamespace>", true, true, false))
                {
                    continue;
                }

                int startYagHex = SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(line, "<RootNamespace>", 0);
                if (startYagHex > -1)
                {
                    int endYAGHex = SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(line, "</RootNamespace>", startYagHex);

                    if (endYAGHex == -1)
                    {
                        // A value split over two or three lines is joined onto the opening line
                        // with each added part trimmed, and the used lines are blanked so the loop
                        // does not read them again. For example, "<RootNamespace>", "MyApp" and
                        // "</RootNamespace>" become "<RootNamespace>MyApp</RootNamespace>", giving
                        // value start 15 and end 20, so the value is "MyApp".
                        if (l + 1 < lines.Length && SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(lines[l + 1], "</RootNamespace>") > -1)
                        {
                            line += lines[l + 1].Trim();
                            lines[l + 1] = "";
                            endYAGHex = SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(line, "</RootNamespace>", startYagHex);
                        }
                        else if (l + 2 < lines.Length && SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(lines[l + 2], "</RootNamespace>") > -1)
                        {
                            line += lines[l + 1].Trim();
                            line += lines[l + 2].Trim();
                            lines[l + 1] = "";
                            lines[l + 2] = "";
                            endYAGHex = SingleLineCommentConverter.IndexOfAccountingForLiteralStrings(line, "</RootNamespace>", startYagHex);
                        }
                    }

                    // If the closing tag is still missing after looking two lines ahead, this
                    // opening tag is dropped and the scan goes on.
                    if (endYAGHex > -1)
                    {
                        isFound = true;

                        int startAngleBracket = startYagHex + "<RootNamespace>".Length;
                        string rootNamespace = line.Substring(startAngleBracket, endYAGHex - startAngleBracket).Trim();
                        if (rootNamespace.Length > 0)
                            RootNamespace = rootNamespace;
                    }
                }
            }
            catch
            {
                // Do nothing and continue...
            }
        }

        // The default is applied only when neither tag pair gave a value and one of the two
        // settings flags is set; otherwise RootNamespace keeps whatever it held before.
        if (UseVBProjectFileValuesForCSharpProjectFilesGeneration || EnableAutomaticRootNamespace)
        {
            if (!isFound)
                RootNamespace = defaultRootNamespace;
        }
    }
    public static readonly CSharpProjectSettings Current = new CSharpProjectSettings();
}
