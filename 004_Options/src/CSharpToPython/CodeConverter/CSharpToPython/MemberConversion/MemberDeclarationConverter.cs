using System;
using System.Collections.Generic;
using System.Text;
using CSharpToPython.CodeConverter.CSharp;
using CSharpToPython.CodeConverter.Common;
using CSharpToPython.CodeConverter.Util;

namespace CSharpToPython.CodeConverter.CSharpToPython.MemberConversion
{
    /// <summary>
    /// Converts C# enum declarations to Python.
    /// </summary>
    internal class MemberDeclarationConverter
    {
        #region Private member declarations.

        /// <summary>
        /// Holds the enum being converted so each item line can continue numbering from the
        /// previous one; carried across calls until Reset or the next enum start.
        /// </summary>
        String _EnumName = "";
        /// <summary>
        /// Starts at "-1" so the first implicitly numbered item becomes "-1" incremented, which is
        /// the C# default of 0 for the first member.
        /// </summary>
        String _EnumItemVal = "-1";

        #endregion Private member declarations.


        #region Public method definitions.

        /// <summary>
        /// Resets the state kept for the current enum.
        /// </summary>
        public void Reset()
        {
            _EnumName = "";
            _EnumItemVal = "-1";
        }


        /// <summary>
        /// Converts CSharp enum declarations Python.
        /// </summary>
        public void ConvertMemberDeclaration_Enum_Start(ref String p_Line, ConvertingFileContext p_ConversionContext)
        {
            String memberName= Util.Identifier.ConvertFromCSharp(p_Line);
            _EnumName = memberName;
            // Restarts numbering for every new enum so values never leak in from the previous enum
            // in the file.
            _EnumItemVal = "-1";

            LanguageConversion.ApplyTypeConversion(ref p_Line, Converter._Mapping.GlobalSymbols);

            // Everything after ':' is the underlying type, which a Python Enum base cannot
            // express, so it is dropped.
            int OffsetOfEnumComment = p_Line.IndexOf(':');
            if (OffsetOfEnumComment>-1)
            {
                // if you found the ':' separator then strip off the underlying type part of the enum declaration
                p_Line = p_Line.Substring(0, OffsetOfEnumComment);
            }

            LanguageConversion.ApplyTypeConversion_GenericTypeList(ref p_Line);
            LanguageConversion.ApplyTypeConversion_Keywords(ref p_Line);

            // python class syntax is different than CSharp
            String derv = HelperMethodsGeneral.GetLeadingWhitespace(p_Line);

            // The whole line is rebuilt from the name captured before the type conversions, so
            // only its leading whitespace survives those steps.
            p_Line = derv + "class " + _EnumName + "(Enum):"; 

            // The pushed block lets later item lines be routed to ConvertMemberDeclaration_Enum
            // until the closing brace.
            p_ConversionContext.TopOfStack.Push(new ConvertingBlockContext(CodeBlockEnum.EnumBlock,HelperMethodsGeneral.GetLeadingWhitespace(p_Line)));
        }


        /// <summary>
        /// Converts CSharp enum declarations Python.
        /// </summary>
        public void ConvertMemberDeclaration_Enum(
            ref String p_Line,
            ConvertingFileContext p_ConversionContext,
            StringBuilder sb_P2Nodes,
            List<String> p_ListOfUnconvertedFileLines,
            int p_OffsetOfCurrentLine,
            ref String p_Comment,
            out bool outConvertedEnumMember)
        {
            outConvertedEnumMember = false;

            // Blank lines and lone braces produce no output and leave outConvertedEnumMember
            // false, so the caller handles them itself.
            if (p_Line.Trim().Length != 0 && p_Line.Trim()!="{" && p_Line.Trim()!="}")
            {
                String derv = HelperMethodsGeneral.GetLeadingWhitespace(p_Line);

                //check first if enumerators values were specified via a constant assignment operator...
                Boolean bForceItemConstValue = ((p_Line.IndexOf('=') > -1));

                //otherwise set this flag by peeking to see if future item member definitions in this
                // enum block contain a '=' assignment operator...
                if (!bForceItemConstValue && p_Line.Contains(','))
                {
                    // Looks ahead only to the closing brace; an '=' anywhere in the remaining
                    // items means items without '=' on this line get the previous value plus one.
                    for (int i = p_OffsetOfCurrentLine + 1; i < p_ListOfUnconvertedFileLines.Count; ++i)
                    {
                        if (p_ListOfUnconvertedFileLines[i].TrimStart().IndexOf('}') > -1) break;
                        if (p_ListOfUnconvertedFileLines[i].IndexOf('=') > -1){bForceItemConstValue=true; break;}
                    }
                }

                // Attributes are removed before splitting on commas, since attribute arguments can
                // contain commas of their own.
                RemoveAttributes.Apply(ref p_Line, out outConvertedEnumMember);

                OperatorConversion.QuestionQuestionEqualsToIfElse(ref p_Line);

                foreach (String item in HelperMethodsGeneral.SplitList(p_Line, ',', false))
                {
                    String s=item.Trim();
                    // Skips the empty piece left by a trailing comma, as in "Red, Green,".
                    if (s.Length == 0) continue;

                    // convert any attribute declared preceeding the enum to a comment...
                    if (s.Contains('['))
                        LanguageConversion.ConvertAttributeToComment(ref s, out String attributeText);

                    String enumItemName=NamingHelper.ConvertFromCSharp(s, 0);
                    if (Options.ConstantsAndEnumMembersAllCaps.EnumsAllCaps) 
                        enumItemName=enumItemName.ToUpper();

                    int offsetOfEnumItemAssgnVal=s.IndexOf('=');
                    String derv2;

                    if (offsetOfEnumItemAssgnVal > -1)
                    {
                        // The assigned text is kept verbatim, so "B = A + 1" stays an expression
                        // and later implicit items build on it.
                        _EnumItemVal = s.Substring(offsetOfEnumItemAssgnVal+1).TrimStart();
                        derv2 = enumItemName + " = " + _EnumItemVal;
                    }
                    else if (bForceItemConstValue)
                    {
                        _EnumItemVal=ExpressionsAndStatements.ConvertAdditivePlusPlusMinusMinus(_EnumItemVal);
                        derv2 = enumItemName + " = " + _EnumItemVal;
                    }
                    else if (_EnumItemVal.Length > 0)
                    {
                        // Derives the next value from the previous one; after "A = 5", an item "B"
                        // with no '=' gets the value that follows 5.
                        String enumItemVal=ExpressionsAndStatements.ConvertAdditivePlusPlusMinusMinus(_EnumItemVal);
                        derv2 = enumItemName + " = " + enumItemVal;
                        _EnumItemVal=enumItemVal;
                    }
                    else
                    {
                        // Only reached when the stored value is empty, which leaves the item name
                        // with no value.
                        derv2 = enumItemName;//handles synonymous definitions
                    }

                    // Each item goes on its own line at the source indentation, so several items
                    // on one C# line become several Python lines.
                    sb_P2Nodes.Append("\r\n" + derv + derv2);
                }//end foreach

                if (p_Comment.Length>0)
                {
                    // The pending comment is attached to the last item written from this line and
                    // then cleared so it is not emitted twice.
                    sb_P2Nodes.Append(" "+CommentString.PrefixForInlineComment+p_Comment);
                    p_Comment="";
                }

                outConvertedEnumMember=true;

            }//end if (p_Line.Length)

        }
        #endregion //Public method definitions.

    }// end class MemberDeclarationConverter
}
