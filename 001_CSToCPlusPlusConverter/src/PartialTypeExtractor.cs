/*
 * Removes partial class, struct and interface declarations from a source file's code and records
 * each one in partialTypes, keyed by its nesting-qualified name plus a generic-arity suffix. One
 * pass over the lines collects three things. First, the header of using, comment and blank lines
 * before the first declaration, which is handed to every recorded type. Second, the comment lines
 * before each later declaration. Third, a stack of enclosing container names, popped when brace
 * counting shows the container has closed. The code is replaced by the remaining lines only when a
 * partial type sits alongside a disqualifying declaration. If every type was partial,
 * onlyPartialTypes is set and the code is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Mono.Cecil;
namespace CSharpToCPlusPlus;

public static class PartialTypeExtractor
{
	public static void ExtractPartialTypes(ref string code, string sourceFilePath, Encoding encoding, Dictionary<string, _g870> partialTypes, out bool foundPartialType, out bool onlyPartialTypes)
	{
		foundPartialType = false;
		onlyPartialTypes = false;

		bool disqualifyingStatementWasFound = false;

		StringBuilder remainingCode = new StringBuilder();

		string comment = "";

		List<string> lines = new List<string>(Copyright_LorriVik_g3466._g3492(code));

		List<string> usingDeclarations = new List<string>();
		List<string> commentLines = new List<string>();
		Stack<string> parentTypeNames = new Stack<string>();

		Copyright_LorriVik_g1691 braceCounter = new Copyright_LorriVik_g1691();

		bool addingTypeDeclarationLines = false;

		int index = -1;

		while (index < lines.Count - 1)
		{
			// Returning here leaves the code unchanged and the out flags as set so far.
			if (App._g58)
				return;

			index++;

			string line = lines[index].TrimEnd('\r');
			bool isCodeLine;

			// Once declarations have begun, comment lines are gathered for the next type, and
			// blank lines join them only after a comment line has started the group.
			if (addingTypeDeclarationLines)
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, Copyright_LorriVik_g321._g323, true, true, true))
				{
					commentLines.Add(line);
					isCodeLine = false;
				}
				else if (line.Trim().Length == 0)
				{
					if (commentLines.Count > 0)
						commentLines.Add(line);
					isCodeLine = false;
				}
				else
					isCodeLine = true;
			} // end of -- if (addingTypeDeclarationLines)
			else // not adding type declaration lines
			{
				if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, _g628.Copyright_LorriVik_g681 + " ", true, true, true))
				{
					usingDeclarations.Add(line);
					isCodeLine = false;
				}
				else if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, Copyright_LorriVik_g321._g323, true, true, true))
				{
					usingDeclarations.Add(line);
					isCodeLine = false;
				}
				else if (line.Trim().Length == 0) // a blank line between any "using" declarations
				{
					usingDeclarations.Add(line);
					isCodeLine = false;
				}
				else
					isCodeLine = true;
			}

			if (isCodeLine)
			{
				// The trailing comment is detached so brace and declaration checks see only code.
				// It is put back on the line when the line is appended below.
				Copyright_LorriVik_g321._g330(ref line, out comment);

				// A lone '{' updates the counter, and so does a closing line inside a container.
				// When the count reads zero after a closing line, the innermost container name is
				// popped.
				if (line.Trim() == "{")
					braceCounter._g1698();
				else if (_g613._g614(line.Trim()))
				{
					if (parentTypeNames.Count > 0)
					{
						braceCounter._g1699();

						if (braceCounter.Copyright_LorriVik_g1701 == 0)
						{
							parentTypeNames.Pop();
							braceCounter._g1697();
						}
					}
				}
				else if (_g1582._g1602(line) || _g1582._g1600(line))
				{
					// These lines make the file more than partial types, which is why the
					// remaining code replaces the original at the end.
					disqualifyingStatementWasFound = true;
					addingTypeDeclarationLines = true;
				}
				else if (_g613._g618(line, lines, index))
				{
					if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, 0, _g628.Copyright_LorriVik_g656 + " ", true, true, true))
					{
						// The pushed name becomes the dotted prefix of any type nested in this
						// container.
						parentTypeNames.Push(_g1582._g1634(line));

						braceCounter.Copyright_LorriVik_g1696();
						addingTypeDeclarationLines = true;
					}
					else
					{
						bool isClass = false;
						bool isStruct = false;
						bool isInterface = false;

						if (_g1582.Copyright_LorriVik_g1596(line))
							isClass = true;
						else if (_g1582._g1597(line))
							isStruct = true;
						else if (_g1582._g1599(line))
							isInterface = true;

						if (isClass || isStruct || isInterface)
						{
							addingTypeDeclarationLines = true;

							if (Copyright_LorriVik_g3466._g3520(line, "partial", 0, true) == -1)
							{
								// A type without 'partial' stays in the remaining code and
								// disqualifies the file.
								disqualifyingStatementWasFound = true;
							}
							else
							{
								string parentTypeName = Copyright_LorriVik_g3641._g3725(parentTypeNames);
								string typeName;
								_g447 declarationType;

								if (isClass)
								{
									typeName = _g1582._g1619(line);
									declarationType = _g447.ClassType;
								}
								else if (isStruct)
								{
									typeName = _g1582._g1620(line);
									declarationType = _g447.DotNetStructType;
								}
								else
								{
									typeName = _g1582.Copyright_LorriVik_g1621(line);
									declarationType = _g447.InterfaceType;
								}

								_g1582.Copyright_LorriVik_g1636(line, out string namespaceName, out string genericParameterList, out string baseTypeList, out string typeParameterConstraintClauses);

								string fullyQualifiedTypeName;

								if (parentTypeName.Length > 0)
									fullyQualifiedTypeName = parentTypeName + "." + typeName;
								else
									fullyQualifiedTypeName = typeName;

								// Arity is counted by splitting the bracket contents on commas:
								// '<T>' gives 'Name - generic' and '<T, U>' gives 'Name - generic
								// 2'.
								if (genericParameterList.Length > 0)
								{
									int genericTypeArgumentsCount = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(_g410._g415(genericParameterList, 0), ',', false).Length;

									if (genericTypeArgumentsCount == 1)
										fullyQualifiedTypeName += " - generic";
									else
										fullyQualifiedTypeName += " - generic " + genericTypeArgumentsCount;
								}

								int postTypeDeclarationIndex = _g613._g619(lines, index + 1);
								List<string> postTypeDeclarationLines = new List<string>();
								_g613._g627(lines, index, postTypeDeclarationLines);

								// An existing key, possibly from an earlier call sharing this
								// dictionary, is merged through _g883. A new key records the
								// source directory and encoding.
								if (partialTypes.ContainsKey(fullyQualifiedTypeName))
									partialTypes[fullyQualifiedTypeName]._g883(namespaceName, genericParameterList, typeParameterConstraintClauses, usingDeclarations, commentLines, baseTypeList, postTypeDeclarationLines);
								else
								{
									string sourceDirectoryName = Path.GetDirectoryName(sourceFilePath);
									partialTypes.Add(fullyQualifiedTypeName, new _g870(declarationType, namespaceName, genericParameterList, typeParameterConstraintClauses, usingDeclarations, commentLines, baseTypeList, postTypeDeclarationLines, parentTypeNames, sourceDirectoryName, encoding));
								}

								// Comment lines are cleared so the next declaration collects its
								// own, while the using header is kept for every type.
								commentLines.Clear();
								postTypeDeclarationLines.Clear();

								index = postTypeDeclarationIndex; // Move to the finishing brace so we don't look for "class" etc. in the statements.
								foundPartialType = true;
								continue;
							}
						} // end of -- found class, struct, or interface
					}
				}
			} // end of -- if (isCodeLine)

			// Lines are rejoined with "\r\n", with none before the first line.
			if (index == 0)
				remainingCode.Append(line);
			else
				remainingCode.Append("\r\n" + line);

			if (comment.Length > 0)
			{
				remainingCode.Append(" " + Copyright_LorriVik_g321._g323 + comment);
				comment = "";
			}
		}

		if (foundPartialType)
		{
			if (disqualifyingStatementWasFound)
				code = remainingCode.ToString();
			else
				onlyPartialTypes = true;
		}
	}

} // class
