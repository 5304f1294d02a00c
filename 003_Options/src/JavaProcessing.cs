/*
 * Converts a C++ enum block into a Java enum, one source line at a time. BeginEnumBlock rewrites
 * the header line and records the enum name and any underlying type after a single colon.
 * ProcessEnumLine then turns each member line into Java constants. EndEnumBlock passes the
 * collected name, underlying type and flag to JavaWriting.WriteString and clears the state. The
 * three methods share the instance fields, so they must run in that order for each enum, and one
 * instance handles one enum at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

class JavaProcessing
{
	/// <summary>
	/// Set once any member gets a value in parentheses; EndEnumBlock passes it on to the writer.
	/// </summary>
	private bool AutomaticValueMadeExplicit;
	private string enumName = "";
	private string originalInterface = "";
	/// <summary>
	/// Last value emitted as text, which the next unassigned member builds on; empty means members
	/// are left bare.
	/// </summary>
	private string enumValue = "";

	public void EndEnumBlock(string indentation, System.Text.StringBuilder output)
	{
		JavaWriting.WriteString(output, indentation, this.enumName, originalInterface, AutomaticValueMadeExplicit, false);
		this.enumName = "";
		AutomaticValueMadeExplicit = false;
		this.enumValue = "";
		this.originalInterface = "";
	}

	public void BeginEnumBlock(ref string line, WriteScope.ScopeStatistics scope, ref string typeOriginComment, System.Collections.Generic.Stack<string> typeOrigins)
	{
		AutomaticValueMadeExplicit = false;
		this.enumValue = "";
		if (StringUtils.StartsWith(line, 0, "export ", true, true, true))
			line = StringUtils.ReplaceAt(line, "export ", "", false, true);
		// Only top-level types get the Java modifier; nested ones get a scope prefix instead.
		if (ConversionState.Instance.TypeDepth == 0)
		{
			if (!JavaWriting.IsEnum(line))
				line = StringUtils.GetIndentation(line) + Keywords.JavaModifier + " " + line.Trim();
		}
		else
			NamespaceHandling.AddScopePrefix(ref line, scope.cNameSpaceDepth, ConversionState.Instance.LocalVarCount, false);
		// Both "enum class" and "enum struct" collapse to a plain Java "enum".
		line = StringUtils.ReplaceCppTypesWithJavaTypes(line, Keywords.EnumKeyword + " " + Keywords.ClassKeyword, Keywords.EnumKeyword, false, false, true);
		line = StringUtils.ReplaceCppTypesWithJavaTypes(line, Keywords.EnumKeyword + " " + Keywords.StructKeyword, Keywords.EnumKeyword, false, false, true);
		if (line.IndexOf(':') > -1)
		{
			int colonPosition = line.IndexOf(':');
			// Skips "::" pairs so only a lone colon counts: "enum Color : uint8_t" keeps "uint8_t"
			// as the underlying type and leaves "enum Color".
			while (colonPosition > -1 && colonPosition + 1 < line.Length && line[colonPosition + 1] == ':')
				colonPosition = line.IndexOf(':', colonPosition + 2);
			if (colonPosition > 0 && (line[colonPosition - 1] != ':'))
			{
				this.originalInterface = line.Substring(colonPosition + 1).Trim();
				line = line.Substring(0, colonPosition).TrimEnd();
			}
		}
		this.enumName = TypeNameParsing.GetTypeName(line);
		// Java enums need a name, so an unnamed enum gets a unique generated one, a log message,
		// and the name inserted after the keyword.
		if (this.enumName.Length == 0)
		{
			this.enumName = "AnonymousEnum";
			ConversionContext.Instance.MakeNameUnique(ref this.enumName);
			ConversionLog.WriteLogMessage(Messages.EnumsMustBeNamed);
			line = StringUtils.ReplaceCppTypesWithJavaTypes(line, Keywords.EnumKeyword, Keywords.EnumKeyword + " " + this.enumName, false, false, true);
		}
		// The name is pushed under its original spelling, before any renaming is applied to the
		// line.
		scope.ScopeTypes.Push(new ScopeStack(cppScopeType.EnumBlock, this.enumName));
		if (Options.Current.AddTypeOriginComments && typeOrigins.Count > 0)
			typeOriginComment = "Type originates from: " + typeOrigins.Peek();

		string renamedEnumName;
		if (Renaming.TryGetTypeRenaming(this.enumName, out renamedEnumName))
			line = StringUtils.ReplaceAt(line, this.enumName, renamedEnumName, false, true);
	}

	public void ProcessEnumLine(string line, WriteScope.ScopeStatistics scope, System.Collections.Generic.List<string> lines, int lineIndex, System.Text.StringBuilder output, string leadingComment, ref string trailingComment, out bool handled)
	{
		handled = false; // return value
		// Blank lines and the opening and closing braces are left with handled false for the
		// caller.
		if ((line.Trim().Length > 0 && line.Trim() != "{" && line.Trim() != "};"))
		{
			string indentation = StringUtils.GetIndentation(line);
			bool hasAssignment = line.IndexOf('=') > -1;
			// A line with no "=" that ends in a comma looks ahead to the closing brace: if any
			// later member is assigned, every member needs an explicit value.
			if (hasAssignment == false && CharChecks.EndsWithIgnoringComments(line, ','))
			{
				for (int nextIndex = lineIndex + 1; nextIndex < lines.Count; nextIndex++)
				{
					if (lines[nextIndex].TrimStart().IndexOf('}') > -1)
						break;
					if (lines[nextIndex].IndexOf('=') > -1)
					{
						hasAssignment = true;
						break;
					}
				}
			}
			if (leadingComment.Length > 0)
			{
				ConversionLog.WriteLogMessage(Messages.EnumValueComment);
				ConversionLog.LogFileInputOutput(output);
			}
			int nextValidLine = LineNavigation.GetNextValidLine(lines, lineIndex + 1, true);
			bool isLastLine;
			// The statement ends with ";" only when the next valid line starts with "}", so the
			// Java constants list is closed before any other members.
			if (StringUtils.StartsWith(lines[nextValidLine], 0, '}', true))
				isLastLine = true;
			else
				isLastLine = false;
			string[] members = StringUtils.Split(line, ',', false);
			for (int memberIndex = 0; memberIndex < members.Length; memberIndex++)
			{
				string member = members[memberIndex].Trim();
				if (member.Length != 0)
				{
					// A trailing "[" and any other trailing non-alphanumeric characters are
					// stripped and thrown away.
					if (CharChecks.EndsWith(member, '['))
					{
						string trailingCharacters;
						TextTrimming.TrimAndStoreTrailingNonAlphaNumericCharacters(ref member, out trailingCharacters);
					}
					int equalsPosition = member.IndexOf('=');

					// Test for reference to SomeClass::Value
					if (equalsPosition > -1)
					{
						TextTrimming.TrimAndStoreLeadingNonAlphaNumericCharacters(ref member);
						string assignedValue = member.Substring(equalsPosition + 1);
						string convertedValue = assignedValue;
						// Rewrites class references such as SomeClass::Value in the assigned
						// value, and rebuilds the member only if that changed the text.
						ClassReferences.ConvertClassReferencesWithinLine(ref convertedValue, false, scope.privateScopeInfo, this.enumName);
						if (convertedValue != assignedValue)
						{
							member = member.Substring(0, equalsPosition).TrimEnd() + " = " + convertedValue.TrimStart();
						}
						equalsPosition = member.IndexOf('=');
					}

					if (leadingComment.Length > 0)
						output.Append("\r\n" + indentation + App.CommentPrefix + leadingComment);
					string javaMember;
					// "B = 5" becomes "B(5)", and enumValue is set to "5".
					if (equalsPosition > -1) // has assignment
					{
						this.enumValue = member.Substring(equalsPosition + 1).TrimStart();
						javaMember = member.Substring(0, equalsPosition).TrimEnd() + "(" + this.enumValue + ")"; // FOOBAR = 7
						this.AutomaticValueMadeExplicit = true;
					}
					else if ((hasAssignment == true && this.AutomaticValueMadeExplicit == false))
					{
						this.enumValue = "0";
						javaMember = member + "(0)";
						this.AutomaticValueMadeExplicit = true;
					}
					else if (this.enumValue.Length > 0)
					{
						// Later unassigned members take the value ConstantMath.IncrementConstant
						// derives from the previous one.
						string nextValue = ConstantMath.IncrementConstant(this.enumValue);
						javaMember = member + "(" + nextValue + ")";
						this.enumValue = nextValue;
					}
					else
					{
						javaMember = member;
					}
					string memberName = IdentifierParsing.ExtractIdentifierString(javaMember, 0);
					string renamedMemberName;
					if (Renaming.TryGetMemberRenaming(memberName, out renamedMemberName))
					{
						javaMember = StringUtils.ReplaceAt(javaMember, memberName, renamedMemberName, false, true);
					}
					// Identifier and scope conversion only run when a renaming mode is active.
					if (Renaming.Mode != RenameMode.None)
					{
						int position = -1;
						ConversionContext.Instance.ConvertIdentifiers(ref javaMember, "", null, ref position, false, false);
						ConversionContext.Instance.ConvertScopeReference(ref javaMember, this.enumName);
					}
					// Commas go between the members of this line; whether the line itself ends the
					// list is decided by isLastLine.
					if (memberIndex < members.Length - 1)
						output.Append("\r\n" + indentation + javaMember + ",");
					else
						output.Append("\r\n" + indentation + javaMember);
				}
			}

			if (isLastLine == true)
				output.Append(";");
			// The trailing comment is used here and cleared so the caller does not write it a
			// second time.
			if (trailingComment.Length > 0)
			{
				output.Append(" " + App.CommentPrefix + trailingComment);
				trailingComment = "";
			}

			handled = true;
		}

	}
}
