/*
 * Rewrites single statements in place during conversion. One method turns an auto-property
 * declaration into a field, and the other splits a chained assignment whose middle target is a
 * property expression into two statements. SplitChainedAssignment also inserts the extra line into
 * the caller's list and advances insertIndex.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mono.Cecil;
namespace CSharpToCPlusPlus;

internal static class PropertyConversionHelper
{
	/// <summary>
	/// Returns unchanged when there is no '{', when the name is dotted, when a base type has a
	/// member of the same name, or when the closing brace is missing. Otherwise the accessors are
	/// dropped and any initializer is kept. For 'public int Count { get; } = 5;' with no 'set;',
	/// the result is 'public int Count = 5;', and then 'public readonly int Count = 5;' if the
	/// modifier found is 'public'.
	/// </summary>
	public static void ConvertAutoPropertyToField(ref string statement, ref _g1580 statementType, List<string> baseTypeNames)
	{
		int openBraceIndex = statement.IndexOf('{');

		if (openBraceIndex > -1)
		{
			string propertyName = _g3047._g3054(statement.Substring(0, openBraceIndex).TrimEnd(), -1);

			if (propertyName.IndexOf('.') > -1)
				return;

			if (baseTypeNames != null && baseTypeNames.Count > 0)
			{
				foreach (string identifier in baseTypeNames)
				{
					Copyright_LorriVik_g3641._g3679(identifier, out string identifierType, out string parentTypeName);

					List<_g4579> members = _g4670._g4317._g4707(identifierType, _g3019._g3028(parentTypeName));

					if (members != null)
					{
						foreach (_g4579 member in members)
						{
							if (member.Copyright_LorriVik_g861 == propertyName)
								return;
						}
					}
				}
			}

			bool appendReadOnlyKeyword = _g1083._g1094(statement, "set;") == -1;
			int closeBraceIndex = _g410._g418(statement, openBraceIndex);
			string initializer;

			if (closeBraceIndex > -1)
			{
				if (closeBraceIndex < statement.Length - 1)
					initializer = statement.Substring(closeBraceIndex + 1).TrimStart();
				else
					initializer = "";
			}
			else
				return;

			if (initializer.Length > 0)
				statement = statement.Substring(0, openBraceIndex).TrimEnd() + " " + initializer;
			else
				statement = statement.Substring(0, openBraceIndex).TrimEnd() + ";";

			statementType = _g1580.FieldDeclaration;

			if (appendReadOnlyKeyword && _g1083._g1094(statement, "readonly") == -1)
			{
				string modifier = _g1582._g1614(statement);

				if (modifier.Length > 0)
					statement = Copyright_LorriVik_g3466._g3514(statement, modifier, modifier + " readonly", false, true);
				else
					statement = Copyright_LorriVik_g3466._g3488(statement) + "private readonly " + statement.TrimStart();
			}
		}
	}

	/// <summary>
	/// Returns true only after a split. skip, or a line that _g613._g618 matches, leaves the
	/// statement untouched.
	/// </summary>
	public static bool SplitChainedAssignment(ref string statement, List<string> lines, int lineIndex, ref int insertIndex, bool skip)
	{
		if (!skip && statement.IndexOf('=') > -1 && !_g613._g618(statement, lines, lineIndex)) // skip case statements
		{
			int equalsSignIndex = Copyright_LorriVik_g3466._g3523(statement, '=', -1);

			// The character before each '=' is checked so that '==', '!=', '<=' and '>=' are not
			// taken as assignments.
			if (equalsSignIndex > -1 && !_g410._g429(statement, equalsSignIndex, _g408.Curly) && statement[equalsSignIndex - 1] != '=' && statement[equalsSignIndex - 1] != '!' && statement[equalsSignIndex - 1] != '<' && statement[equalsSignIndex - 1] != '>')
			{
				int equalsSignIndex2 = Copyright_LorriVik_g3466._g3523(statement, '=', equalsSignIndex - 1);

				if (equalsSignIndex2 > -1 && !_g410._g429(statement, equalsSignIndex2, _g408.Curly) && statement[equalsSignIndex2 - 1] != '=' && statement[equalsSignIndex2 - 1] != '!' && statement[equalsSignIndex2 - 1] != '<' && statement[equalsSignIndex2 - 1] != '>')
				{
					// Take 'x = P = 5;', where the first search finds the '=' before 5 and the
					// second finds the one after x. The target here is 'P'.
					string propertyOrVariableName = Copyright_LorriVik_g3641._g3703(statement, equalsSignIndex, _g3639.None).Trim();

					if (propertyOrVariableName.Length > 0)
					{
						bool isInstancePropertyExpression = false;

						// An indexer target is judged by the expression before its '['. Any other
						// target is judged by _g1770's out value, and only when that call
						// succeeds.
						if (_g1083._g1088(propertyOrVariableName, ']'))
						{
							string preIndexerExpression;
							int openSquareBracketIndex = _g410._g428(propertyOrVariableName, propertyOrVariableName.Length - 1);

							if (openSquareBracketIndex > -1)
								preIndexerExpression = propertyOrVariableName.Substring(0, openSquareBracketIndex).TrimEnd();
							else
								preIndexerExpression = propertyOrVariableName;

							isInstancePropertyExpression = _g4670._g4317.Copyright_LorriVik_g146(preIndexerExpression) || _g4670._g4317._g4685(preIndexerExpression);
						}
						else
						{
							bool isStatic;

							if (Copyright_LorriVik_g1761._g1770(propertyOrVariableName, out isStatic))
								isInstancePropertyExpression = isStatic;
						}

						if (isInstancePropertyExpression)
						{
							// 'x = P;' is inserted after insertIndex, and the statement keeps the
							// inner assignment 'P = 5;' behind the text _g3488 gives.
							insertIndex++;
							lines.Insert(insertIndex, Copyright_LorriVik_g3466.Copyright_LorriVik_g3491 + statement.Substring(0, equalsSignIndex).Trim() + ";");
							statement = Copyright_LorriVik_g3466._g3488(statement) + statement.Substring(equalsSignIndex2 + 1).TrimStart();
							return true;
						}
					}
				}
			}
		}

		return false;
	}

} // class
