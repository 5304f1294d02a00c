/*
 * Stores brace-placement and spacing settings and builds preview snippets for them. Properties
 * read through TorbeLio.GetBoolean with a default and write through TorbeLio.SetValue.
 * RemoveBracesForSingleStatementBlocks also converts a value found under a second key the first
 * time it is read. GetBraceSample and GetSpacingSample take every option as a parameter, so their
 * previews can show unsaved choices. GetSpacingSample switches on App.IsCpp for the array
 * declaration.
 */
namespace Options {
    using System;
    
    // The brace and spacing options of FormattingOptions and their previews.
    public static partial class FormattingOptions {
        
        /// <summary>
        /// Storage keys for the properties below; each getter falls back to its default when its
        /// key holds nothing.
        /// </summary>
        private const string PlaceWhileOnSameLineKey = "place_while_on_same_line_as_closing_brace";
        
        private const string IndentBracesKey = "indent_braces";
        
        private const string OpeningBracesOnStatementLineKey = "opening_braces_on_statement_line";
        
        private const string RemoveBracesKey = "remove_braces_for_single_statement_blocks";
        
        private const string CommentsAsStatementsKey = "regard_comments_as_statements_for_braces_on_single_statement_block_option";
        
        private const string ElseAndCatchOnSameLineKey = "place_else_and_catch_on_same_line_as_closing_brace";
        
        private const string PadParenthesisKey = "pad_parenthesis_contents";
        
        private const string PadBraceInitializersKey = "pad_brace_initializers";
        
        private const string SpaceAfterCommentKey = "use_space_after_comment_token";
        
        private const string PadBracketKey = "pad_bracket_contents";
        
        private const string UnaryOperatorSpacesKey = "use_spaces_around_unary_operators";
        
        private const string BinaryOperatorSpacesKey = "use_spaces_around_binary_operators";
        
        private const string ControlFlowSpacesKey = "use_spaces_after_control_flow_keywords";
        
        /// <summary>
        /// Among these switches only while on the closing brace's line, spaces around binary
        /// operators and spaces after control-flow keywords default to on; the rest default off.
        /// </summary>
        public static bool PlaceWhileOnSameLineAsClosingBrace {
            get {
                return TorbeLio.GetBoolean(PlaceWhileOnSameLineKey, true);
            }
            set {
                TorbeLio.SetValue(PlaceWhileOnSameLineKey, value);
            }
        }
        
        public static bool IndentBraces {
            get {
                return TorbeLio.GetBoolean(IndentBracesKey, false);
            }
            set {
                TorbeLio.SetValue(IndentBracesKey, value);
            }
        }
        
        public static bool OpeningBracesOnStatementLine {
            get {
                return TorbeLio.GetBoolean(OpeningBracesOnStatementLineKey, false);
            }
            set {
                TorbeLio.SetValue(OpeningBracesOnStatementLineKey, value);
            }
        }
        
        public static bool RemoveBracesForSingleStatementBlocks {
            get {
                // The text missing marks that include_braces_on_single_statement_blocks has no
                // value, so a stored string equal to missing is also skipped.
                string removeBraces = TorbeLio.GetString("include_braces_on_single_statement_blocks", "missing");
                if ((removeBraces != "missing")) {
                    // That key has the opposite sense, so its value is negated: True becomes false
                    // here. Convert.ToBoolean accepts only true or false in any letter case and
                    // throws FormatException for other text.
                    bool booleanValue = !Convert.ToBoolean(removeBraces);
                    // Removing that key after copying means the conversion runs once; later reads
                    // skip this block and return the value under RemoveBracesKey.
                    TorbeLio.RemoveSetting("include_braces_on_single_statement_blocks");
                    TorbeLio.SetValue(RemoveBracesKey, booleanValue);
                }
                return TorbeLio.GetBoolean(RemoveBracesKey, false);
            }
            set {
                TorbeLio.SetValue(RemoveBracesKey, value);
            }
        }
        
        public static bool RegardCommentsAsStatements {
            get {
                return TorbeLio.GetBoolean(CommentsAsStatementsKey, false);
            }
            set {
                TorbeLio.SetValue(CommentsAsStatementsKey, value);
            }
        }
        
        public static bool PlaceElseAndCatchOnSameLineAsClosingBrace {
            get {
                return TorbeLio.GetBoolean(ElseAndCatchOnSameLineKey, false);
            }
            set {
                TorbeLio.SetValue(ElseAndCatchOnSameLineKey, value);
            }
        }
        
        /// <summary>
        /// The first check wins: when comments count as statements and the comment is not on the
        /// first line, the braceless body is returned whatever the other flags are. Otherwise each
        /// of the four bracesStartOnNewLine and indentBraces combinations gives a fixed layout.
        /// insertElseOnIfLine appends else { to the two indentBraces layouts and else to the other
        /// two.
        /// </summary>
        public static string GetBraceSample(bool bracesStartOnNewLine, bool indentBraces, bool insertElseOnIfLine, bool commentsAreStatements, bool commentOnFirstLine) {
            if ((commentsAreStatements 
                        && !commentOnFirstLine)) {
                return "if (condition)\r\n\t//comment\r\n\tmethod();";
            }
            
            // In both layouts of this branch the closing brace is tab-indented; in the two layouts
            // below it starts at column 0.
            if (bracesStartOnNewLine) {
                if (indentBraces) {
                    return ("if (condition) {\r\n\t//comment\r\n\tmethod();\r\n\t}" 
                                + (insertElseOnIfLine ? " else {" : ""));
                }
                
                return ("if (condition)\r\n\t{\r\n\t//comment\r\n\tmethod();\r\n\t}" 
                            + (insertElseOnIfLine ? " else" : ""));
            }
            
            if (indentBraces) {
                return ("if (condition) {\r\n\t//comment\r\n\tmethod();\r\n}" 
                            + (insertElseOnIfLine ? " else {" : ""));
            }
            
            // Example: only insertElseOnIfLine set gives the if line, { at column 0, the tabbed
            // comment and call, then } else.
            return ("if (condition)\r\n{\r\n\t//comment\r\n\tmethod();\r\n}" 
                        + (insertElseOnIfLine ? " else" : ""));
        }
        
        public static bool PadParenthesisContents {
            get {
                return TorbeLio.GetBoolean(PadParenthesisKey, false);
            }
            set {
                TorbeLio.SetValue(PadParenthesisKey, value);
            }
        }
        
        public static bool PadBraceInitializers {
            get {
                return TorbeLio.GetBoolean(PadBraceInitializersKey, false);
            }
            set {
                TorbeLio.SetValue(PadBraceInitializersKey, value);
            }
        }
        
        public static bool UseSpaceAfterCommentToken {
            get {
                return TorbeLio.GetBoolean(SpaceAfterCommentKey, false);
            }
            set {
                TorbeLio.SetValue(SpaceAfterCommentKey, value);
            }
        }
        
        public static bool PadBracketContents {
            get {
                return TorbeLio.GetBoolean(PadBracketKey, false);
            }
            set {
                TorbeLio.SetValue(PadBracketKey, value);
            }
        }
        
        public static bool UseSpacesAroundUnaryOperators {
            get {
                return TorbeLio.GetBoolean(UnaryOperatorSpacesKey, false);
            }
            set {
                TorbeLio.SetValue(UnaryOperatorSpacesKey, value);
            }
        }
        
        public static bool UseSpacesAroundBinaryOperators {
            get {
                return TorbeLio.GetBoolean(BinaryOperatorSpacesKey, true);
            }
            set {
                TorbeLio.SetValue(BinaryOperatorSpacesKey, value);
            }
        }
        
        public static bool UseSpacesAfterControlFlowKeywords {
            get {
                return TorbeLio.GetBoolean(ControlFlowSpacesKey, true);
            }
            set {
                TorbeLio.SetValue(ControlFlowSpacesKey, value);
            }
        }

        /// <summary>
        /// Each flag inserts spaces at fixed spots: oppenPar inside the method and if parentheses,
        /// padBracket inside square brackets, stuffInBrackets inside the initializer braces, eqSign
        /// around = and +, padAfterControlFlow one space after if, spaceAfterComment one after //.
        /// </summary>
        public static string GetSpacingSample(bool oppenPar, bool stuffInBrackets, bool padBracket, bool unaryOp, bool eqSign, bool padAfterControlFlow, bool spaceAfterComment) {
            // The C++ form declares int local[3], so padBracket pads the size there as well as the
            // local[0] index; the other form's int[] local leaves only the index padded.
            if (App.IsCpp) {
                return ("void method(" + (oppenPar ? " " : "") + "int param" + (oppenPar ? " " : "") + ")\r\n{\r\n\tint local[" 
                            + (padBracket ? " " : "") + "3" + (padBracket ? " " : "") + "]" 
                            + (eqSign ? " " : "") + "=" + (eqSign ? " " : "") + "{" 
                            + (stuffInBrackets ? " " : "") + "1, 2, 3" + (stuffInBrackets ? " " : "") + "};\r\n\tif" 
                            + (padAfterControlFlow ? " " : "") + "(" + (oppenPar ? " " : "") + "condition" + (oppenPar ? " " : "") + ") //" 
                            + (spaceAfterComment ? " " : "") + "comment\r\n\t\ti" 
                            + (eqSign ? " " : "") + "=" + (eqSign ? " " : "") + ((unaryOp && !eqSign) ? " " : "") + "~" + (unaryOp ? " " : "") + "i" 
                            + (eqSign ? " " : "") + "+" + (eqSign ? " " : "") + "local[" 
                            + (padBracket ? " " : "") + "0" + (padBracket ? " " : "") + "];\r\n}");
            }
            
            // unaryOp puts a space after ~, and one before it only when eqSign is off. eqSign
            // false and unaryOp true give i= ~ i+local[0]; both true give i = ~ i + local[0].
            return ("void method(" + (oppenPar ? " " : "") + "int param" + (oppenPar ? " " : "") + ")\r\n{\r\n\tint[] local" 
                        + (eqSign ? " " : "") + "=" + (eqSign ? " " : "") + "{" 
                        + (stuffInBrackets ? " " : "") + "1, 2, 3" + (stuffInBrackets ? " " : "") + "};\r\n\tif" 
                        + (padAfterControlFlow ? " " : "") + "(" + (oppenPar ? " " : "") + "condition" + (oppenPar ? " " : "") + ") //" 
                        + (spaceAfterComment ? " " : "") + "comment\r\n\t\ti" 
                        + (eqSign ? " " : "") + "=" + (eqSign ? " " : "") + ((unaryOp && !eqSign) ? " " : "") + "~" + (unaryOp ? " " : "") + "i" 
                        + (eqSign ? " " : "") + "+" + (eqSign ? " " : "") + "local[" 
                        + (padBracket ? " " : "") + "0" + (padBracket ? " " : "") + "];\r\n}");
        }
        
    }
}
