using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// This class provides methods used to convert C++ constructors to Java or C#.
internal static partial class Copyright_LorriVik_g486
{
	public static void _g533(ref string line, int initializerIndex, string typeName, string genericArguments, string initializationList)
	{
		if (Copyright_LorriVik_g3021.Copyright_LorriVik_g3031(typeName))
		{
			return;
		}
		
		// The first '{' anywhere in the line is used, not the first one after initializerIndex.
		int beginTypeIndex = line.IndexOf('{');
		int endTypeIndex = Copyright_LorriVik_g181._g189(line, beginTypeIndex);
		if (endTypeIndex > -1)
		{
			string value = line.Substring(beginTypeIndex + 1, endTypeIndex - beginTypeIndex - 1).Trim();
			if (value.Length == 0)
			{
				// Empty braces are given the value "0" so that the later checks on "0" pick the
				// default-construction and empty-string forms.
				value = "0";
			}
			
			// The count argument limits the '[' search to the text before initializerIndex, so
			// only brackets in the declaration count, not brackets inside the value.
			if (line.IndexOf('[', 0, initializerIndex) == - 1 && initializationList.Length == 0)
				// The type is not an array, and the object is not initialized with an initialization list.
			{
				if (Copyright_LorriVik_g4136._g4015._g995(Copyright_LorriVik_g2356._g2362(typeName, - 1)))
					// The type doesn't end in a complete type name (ends with a number, "*", '>', "s", etc.).
				{
					if (App.Copyright_LorriVik_g26)
					{
						line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + genericArguments + "( [" + value + "] )");
					}
					else
					{
						line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + genericArguments + "( {" + value + "} )");
					}
				}
				else if ((App._g23 && typeName == "var") || (!App._g23 && typeName == "auto") || (App._g45 && typeName == "var"))
				{
					// With var or auto, no type can be built, so the brace contents become a plain
					// assignment.
					line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + value);
				}
				else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(value, ',', false).Length == 1 && _g3505._g3574(typeName)) || Copyright_LorriVik_g4136._g4015._g3185(typeName))
					// Type is a function pointer.
				{
					line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + value);
				}
				else if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(value, ',', false).Length == 1 && _g3505.Copyright_LorriVik_g3576(typeName) == _g230.String)
				{
					// "0" here can only come from empty braces or a literal 0, and either one
					// becomes an empty string literal.
					if (value == "0")
					{
						line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= \"\"");
					}
					else
					{
						line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + value);
					}
				}
				else if (value == "0")
				{
					line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + genericArguments + "()");
				}
				else // We have to figure out whether it is an object definition or an object initialization to determine how to handle it if the value starts with a period.
				{
					// The value is split on ','. The segment count is later compared with the
					// number of values the member list takes.
					string[] variableDefinitionSegments = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(value, ',', false);
					if (variableDefinitionSegments.Length > 0 && Copyright_LorriVik_g3076._g3100(variableDefinitionSegments[0], 0, '.', true))
					{
						// A designated initializer is reported but not converted, and the line
						// keeps its braces.
						Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToDesignatedInitializers);
					}
					else
					{
						_g4062 objectTypeObject = Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g3171(typeName, _g2288._g2297(genericArguments));
						if (objectTypeObject != null && objectTypeObject._g2982)
							// The object being initialized is a record (struct).
						{
							line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + genericArguments + "(" + value + ")");
						}
						else
						{
							List<_g915> recordMembersTypes;
							int recordMemberListCount;
							// On success, recordMembersTypes holds the member list and
							// recordMemberListCount holds the number of values it takes.
							if (_g534(typeName, value, genericArguments, out recordMembersTypes, out recordMemberListCount))
								// The object being initialized has a list of members.
							{
								// If there are more values than the members take, the line is left
								// unchanged. Example: members a (one value) and b (three values)
								// take 4; the value "1,2,3,4" is rewritten, and "1,2,3,4,5" is
								// not.
								if (variableDefinitionSegments.Length <= recordMemberListCount)
									// The record does not have member lists, or all of the member lists are empty.
								{
									int typeIndex = - 1;
									string objectInitialization = Copyright_LorriVik_g536(typeName, recordMembersTypes, variableDefinitionSegments, ref typeIndex);
									line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + objectInitialization);
								}
							}
							else
							{
								// Types without a member list fall back to a constructor call that
								// takes the brace contents as arguments.
								line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + genericArguments + "(" + value + ")");
							}
						}
					}
				}
			}
			else if (_g534(typeName, value, genericArguments, out List<_g915> recordMembersTypes, out int recordMemberListCount))
				// The array is being initialized with an initialization list of objects.
			{
				// Returns when the value begins with '{', so nested braces are not read as an
				// array of objects.
				if (Copyright_LorriVik_g3076._g3100(value, 0, '{', true) || Copyright_LorriVik_g3076._g3100(value, 0, "{{", true, true, true))
					// We'll assume a statement such as the following is NOT intended to initialize an array of objects:
					// C x{{0},{0}};
				{
					// Leaving here keeps the braces for nested lists such as "C x{{0},{0}};".
					return;
				}
				
				string[] variableDefinitionSegments = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(value, ',', false);
				// The check for zero keeps Math.DivRem from dividing by zero when the member list
				// takes no values.
				if (variableDefinitionSegments.Length >= recordMemberListCount && recordMemberListCount != 0)
				{
					// The values must fill a whole number of objects. Example: 2 values per object
					// and 6 segments give howManyTimes 3 with remainder 0, so three objects are
					// built. With 5 segments the remainder is 1 and the line is left unchanged.
					int howManyTimes = Math.DivRem(variableDefinitionSegments.Length, recordMemberListCount, out int remainder);
					if (howManyTimes >= 1 && remainder == 0)
						// The record has enough variables to initialize the array.
					{
						string objectInitialization = "";
						// typeIndex is shared by all iterations, so each call continues from the
						// last value the previous call used.
						int typeIndex = - 1;
						for (int i = 1;i <= howManyTimes;i ++)
						{
							if (i > 1)
							{
								objectInitialization += ", ";
							}
							objectInitialization += Copyright_LorriVik_g536(typeName, recordMembersTypes, variableDefinitionSegments, ref typeIndex);
						}
						
						if (App.Copyright_LorriVik_g26)
						{
							line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= [ " + objectInitialization + " ]");
						}
						else
						{
							line = Copyright_LorriVik_g3076._g3117(line, initializerIndex, 1 + endTypeIndex - initializerIndex, "= { " + objectInitialization + " }");
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// memberCount is set to 0 first, and recordMembers is set to null on the false path, so both
	/// out values are assigned on every path. The result is true only when the type is not rejected
	/// by _g3573, is known to _g3173, is not an EnumType, is not found in value by _g3123, and has
	/// a non-null member list.
	/// </summary>
	private static bool _g534(string typeName, string value, string genericArguments, out List<_g915> recordMembers, out int memberCount)
	// Returns true if typeName is a record (struct) and value is an initialization list or an array of objects, and returns the record (struct) declaration list if so.
	{
		memberCount = 0;
		if (!_g3505._g3573(typeName) && Copyright_LorriVik_g4136._g4015._g3173(typeName))
			// The type isn't a primitive type or enum.
		{
			var newType = Copyright_LorriVik_g4136._g4015._g994(typeName);
			if (newType != _g618.EnumType && Copyright_LorriVik_g3076._g3123(value, typeName, 0, true) == - 1)
			{
				_g4062 objectTypeObject = Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g3171(typeName, _g2288._g2297(genericArguments));
				if (objectTypeObject != null)
				{
					recordMembers = objectTypeObject.Copyright_LorriVik_g2981;
					if (recordMembers != null)
					{
						memberCount = _g535(recordMembers);
						return true;
					}
				}
			}
		}
		
		recordMembers = null;
		return false;
	}
	
	private static int _g535(List<_g915> recordMembers)
	{
		int elementCount = 0;
		for (int i = 0;i < recordMembers.Count;i ++)
		{
			if (recordMembers[i].Copyright_LorriVik_g916 > 0)
			{
				elementCount += recordMembers[i].Copyright_LorriVik_g916;
			}
			else
			{
				elementCount ++;
			}
		}
		
		return elementCount;
	}
	
	/// <summary>
	/// Builds one object initializer by reading values from valueIndex + 1 onward, and leaves
	/// valueIndex on the last value it read. One of three forms is chosen by the flags, and "" is
	/// returned if no flag matches. Example under _g23: members a (0) and b (2), values "1","2","3"
	/// and a start index of -1 give "T() { a = 1, b = new[] { 2, 3 } }" after the prefix, with
	/// valueIndex ending at 2.
	/// </summary>
	private static string Copyright_LorriVik_g536(string typeName, List<_g915> recordMembers, string[] values, ref int valueIndex)
	{
		string objectInitialization = "";
		if (App._g24 || App.Copyright_LorriVik_g26)
		{
			objectInitialization = _g2549.Copyright_LorriVik_g2586 + " " + typeName + "(";
			for (int i = 0;i < recordMembers.Count;i ++)
			{
				if (recordMembers[i].Copyright_LorriVik_g916 > 0)
				{
					// If no value is left for an array member, the whole member loop ends, so all
					// later members are left out too.
					if (valueIndex + 1 >= values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += "new[" + recordMembers[i]._g164 + "] { ";
					for (int j = 0;j < recordMembers[i].Copyright_LorriVik_g916 && valueIndex + 1 < values.Length;j ++)
					{
						if (j > 0)
						{
							objectInitialization += ", ";
						}
						// Array members take their values in order and stop when the values
						// run out.
						valueIndex ++;
						objectInitialization += values[valueIndex].Trim();
					}
					objectInitialization += " }";
				}
				else
				{
					// When this break runs, valueIndex is left equal to values.Length, one past
					// the last value.
					valueIndex ++;
					// When the values run out, the remaining members are left out, so a
					// shorter brace list builds a partial initializer.
					if (valueIndex == values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += values[valueIndex].Trim();
				}
			}
			
			objectInitialization += ")";
		}
		else if (App._g23 || App._g45)
		{
			objectInitialization = _g2549.Copyright_LorriVik_g2586 + " " + typeName + "() { ";
			for (int i = 0;i < recordMembers.Count;i ++)
			{
				if (recordMembers[i].Copyright_LorriVik_g916 > 0)
				{
					if (valueIndex + 1 >= values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += recordMembers[i].Copyright_LorriVik_g411 + " = new[] { ";
					for (int j = 0;j < recordMembers[i].Copyright_LorriVik_g916 && valueIndex + 1 < values.Length;j ++)
					{
						if (j > 0)
						{
							objectInitialization += ", ";
						}
						valueIndex ++;
						objectInitialization += values[valueIndex].Trim();
					}
					objectInitialization += " }";
				}
				else
				{
					valueIndex ++;
					if (valueIndex == values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += recordMembers[i].Copyright_LorriVik_g411 + " = " + values[valueIndex].Trim();
				}
			}
			
			objectInitialization += " }";
		}
		else if (App._g25)
		{
			// This form uses "With { .name = value }", and array members get a bare "{ ... }" list
			// instead of new[].
			objectInitialization = _g2549.Copyright_LorriVik_g2586 + " " + typeName + "() With { ";
			for (int i = 0;i < recordMembers.Count;i ++)
			{
				if (recordMembers[i].Copyright_LorriVik_g916 > 0)
				{
					if (valueIndex + 1 >= values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += "." + recordMembers[i].Copyright_LorriVik_g411 + " = { ";
					for (int j = 0;j < recordMembers[i].Copyright_LorriVik_g916 && valueIndex + 1 < values.Length;j ++)
					{
						if (j > 0)
						{
							objectInitialization += ", ";
						}
						valueIndex ++;
						objectInitialization += values[valueIndex].Trim();
					}
					objectInitialization += " }";
				}
				else
				{
					valueIndex ++;
					if (valueIndex == values.Length)
					{
						break;
					}
					if (i > 0)
					{
						objectInitialization += ", ";
					}
					objectInitialization += "." + recordMembers[i].Copyright_LorriVik_g411 + " = " + values[valueIndex].Trim();
				}
			}
			
			objectInitialization += " }";
		}
		
		return objectInitialization;
	}
	
	public static bool _g537(ref string line, out bool precededByPointer, out bool isPointer)
	{
		int referenceIndex = Copyright_LorriVik_g3076._g3123(line, Copyright_LorriVik_g1096._g1104, 0, true);
		if (referenceIndex == - 1 || Copyright_LorriVik_g181._g200(line, referenceIndex, _g179.Round))
		{
			precededByPointer = false;
			isPointer = false;
			return false;
		}
		
		// The original text is kept so that referenceMatched can detect any change from all the
		// replacements below.
		string originalValue = line;
		
		// Each of the four spacing variants of token-then-'&' is reduced to just the '&'.
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " & ", "& ", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + "& ", "& ", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " &", "&", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + "&", "&", false, true);
		// The length is saved here so that the next group of replacements can show whether
		// token-then-'*' was present.
		string intermediateValue = line;
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " * ", "* ", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + "* ", "* ", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " *", "*", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + "*", "*", false, true);
		// Writing the token as K, "K * p" becomes "* p", so the line gets shorter and isPointer is
		// true.
		isPointer = line.Length != intermediateValue.Length;
		intermediateValue = line;
		// This group catches a '*' written before the token. That sets precededByPointer, not
		// isPointer.
		line = Copyright_LorriVik_g3076._g3119(line, " * " + Copyright_LorriVik_g1096._g1104, " *", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, "* " + Copyright_LorriVik_g1096._g1104, "*", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, " *" + Copyright_LorriVik_g1096._g1104, " *", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, "*" + Copyright_LorriVik_g1096._g1104, "*", false, true);
		precededByPointer = line.Length != intermediateValue.Length;
		// Any token still followed by a space is dropped without a replacement.
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " ", "", false, true);
		
		bool referenceMatched = originalValue.Length != line.Length;
		
		if (referenceMatched && ! isPointer)
			// Java and C# don't have equivalents to pointers, but if the variable is initialized with a pointer, keep track of this.
		{
			// If the token was found without a '*' after it, isPointer is taken from whether a '*'
			// appears before the first '=' found by _g3122. If there is no '=', any '*' in the
			// line counts.
			int declarationOrInitializationIndex = Copyright_LorriVik_g3076._g3122(line, '=', 0);
			if (declarationOrInitializationIndex == - 1)
			{
				isPointer = line.IndexOf('*') > - 1;
				return referenceMatched;
			}
			isPointer = line.Substring(0, declarationOrInitializationIndex).IndexOf('*') > - 1;
		}
		
		return referenceMatched;
	}
	
	/// <summary>
	/// Same as the full overload, but the two flags are discarded.
	/// </summary>
	public static bool _g537(ref string line)
	{
		return _g537(ref line, out bool _, out bool _);
	}
	
	/// <summary>
	/// When the text before the value is matched by _g3050 against "&lt;&lt;" or "&gt;&gt;", the
	/// value is wrapped in a cast to int. Both indices are moved by the prefix length so that they
	/// again bracket the original value text. Values that start before index 3 are skipped.
	/// </summary>
	public static void _g538(ref string line, ref int valueStartIndex, ref int valueEndIndex)
	{
		if (valueStartIndex < 3)
		{
			return;
		}
		string equalVariableList = line.Substring(0, valueStartIndex).TrimEnd();
		
		if (_g3044._g3050(equalVariableList, "<<") || _g3044._g3050(equalVariableList, ">>"))
		{
			if (App._g25)
			{
				// The ')' is inserted at the end before the prefix is inserted at the start,
				// because inserting at the start first would shift the end position.
				line = line.Insert(valueEndIndex, ")");
				line = line.Insert(valueStartIndex, "CInt(");
				valueStartIndex += "CInt(".Length;
				valueEndIndex += "CInt(".Length;
			}
			else
			{
				// Outside _g25 only a prefix cast is added, so valueEndIndex moves by the same
				// amount as the start index.
				line = line.Insert(valueStartIndex, "(int)");
				valueStartIndex += "(int)".Length;
				valueEndIndex += "(int)".Length;
			}
		}
	}
	
	/// <summary>
	/// Rewrites a throw of a string literal into a throw of a new exception object built from that
	/// literal. The keyword is chosen by the flags. The constructor form is chosen by a separate
	/// set of flags, and if none of them matches, the line is left unchanged.
	/// </summary>
	public static void _g539(ref string line)
	{
		string exceptionThrownString;
		if (App._g25)
		{
			exceptionThrownString = "Throw";
		}
		else if (App.Copyright_LorriVik_g26)
		{
			exceptionThrownString = "raise";
		}
		else if (App._g23 || App._g24 || App._g45)
		{
			exceptionThrownString = Copyright_LorriVik_g1096._g1145;
		}
		else
		{
			return;
		}
		
		if (Copyright_LorriVik_g3076._g3100(line, 0, exceptionThrownString, true, false, true))
		{
			int indexOfExceptionObject = _g3044._g3053(line, exceptionThrownString) + exceptionThrownString.Length;
			// The exception text is everything after the keyword, trimmed, with trailing ';' and
			// spaces removed so that the rebuilt line controls the terminator.
			string exceptionObject = line.Substring(indexOfExceptionObject).Trim().TrimEnd(new[] {';', ' '});

			if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3106(exceptionObject))
				// The exception object is a string.  All exceptions in C# and Java must derive from the exception base class.  We need to make up our own exception class in this case:
			{
				if (App.Copyright_LorriVik_g41)
				{
					// _g3094 supplies the line's leading whitespace, so the rebuilt statement
					// keeps its indentation. The _g39 and _g43 forms end without a ';'.
					line = Copyright_LorriVik_g3076._g3094(line) + exceptionThrownString + " " + _g2549.Copyright_LorriVik_g2586 + " RuntimeException(" + exceptionObject + ");";
				}
				else if (App._g42 || App._g47)
				{
					line = Copyright_LorriVik_g3076._g3094(line) + exceptionThrownString + " " + _g2549.Copyright_LorriVik_g2586 + " System.Exception(" + exceptionObject + ");";
				}
				else if (App._g39)
				{
					line = Copyright_LorriVik_g3076._g3094(line) + exceptionThrownString + " " + _g2549.Copyright_LorriVik_g2586 + " System.Exception(" + exceptionObject + ")";
				}
				else if (App._g43)
				{
					line = Copyright_LorriVik_g3076._g3094(line) + exceptionThrownString + " Exception(" + exceptionObject + ")";
				}
			}
		}
	}

	/// <summary>
	/// If the next line found by _g3300 passes _g620._g693, that line is moved up into this one at
	/// this line's indentation, and its old place becomes a lone "{". The lines list is changed in
	/// place.
	/// </summary>
	public static bool _g540(ref string line, List<string> lines, int lineIndex)
	{
		int nextLineIndex = _g3245._g3300(lines, lineIndex + 1, true);
		if (nextLineIndex > - 1 && _g620._g693(lines[nextLineIndex]))
			// A C++ try-catch statement was found.
		{
			string whitespace = Copyright_LorriVik_g3076._g3094(line);
			line = whitespace + lines[nextLineIndex].Trim();
			lines[nextLineIndex] = whitespace + "{";
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Rewrites a line that passes _g620._g693 and ends with ')' (for _g25) or ");" (otherwise)
	/// into a lock header for the target language. The trailing ';' is dropped because the line is
	/// rebuilt from its indentation, the keyword and the text between the outer parentheses.
	/// </summary>
	public static bool Copyright_LorriVik_g541(ref string line, List<string> lines, int lineIndex)
	{
		if (_g620._g693(line))
		{
			if ((App._g25 && _g3044._g3047(line, ')')) || (! App._g25 && _g3044._g3050(line, ");")))
			{
				int endIndex = line.LastIndexOf(')');
				int beginIndex = Copyright_LorriVik_g181._g194(line, endIndex);
				if (beginIndex > - 1)
					// Break apart into two statements:
					// Java: synchronized (lockObject);
					// C#: lock(lockObject);
				{
					int nextLineIndex = _g3245._g3300(lines, lineIndex + 1, true);
					bool bodyWithoutBraces = nextLineIndex > - 1 && ! Copyright_LorriVik_g3076._g3100(lines[nextLineIndex], 0, '{', true);
					_g1008.Copyright_LorriVik_g1041(lines, lineIndex);
					string lockObject = Copyright_LorriVik_g181._g187(line, beginIndex, endIndex);
					if (App._g42 || App._g47)
					{
						line = Copyright_LorriVik_g3076._g3094(line) + "lock (" + lockObject + ")";
					}
					else if (App.Copyright_LorriVik_g41)
					{
						line = Copyright_LorriVik_g3076._g3094(line) + "synchronized (" + lockObject + ")";
					}
					else if (App._g39)
					{
						line = Copyright_LorriVik_g3076._g3094(line) + "SyncLock " + lockObject;
					}
					
					int endBraceIndex = _g1045.Copyright_LorriVik_g1051(lines, lineIndex);
					if (bodyWithoutBraces)
						// The body of the lock is not enclosed in braces, so we need to add a tab to make the code look nice:
					{
						for (int i = lineIndex + 2;i < endBraceIndex;i ++)
						{
							lines[i] = _g3764._g3773 + lines[i];
						}
					}
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	public static bool _g542(ref string value, string castType, _g230 targetType, bool strictCheck)
	// This converts a value to a cast value if the value is a different type, so that "number = cppLongX;" will be "number = (long)(cppLongX);"
	{
		_g230 leftType;
		bool isVarType;
		if (Copyright_LorriVik_g2736._g2740(value, out leftType, out isVarType))
			// The value is a string literal.  No cast is necessary.
		{
			return false;
		}
		
		_g230 valueType = _g3505._g3585(value);
		if (valueType == _g230.Double || valueType == _g230.Float)
		{
			// Floating values are cast only when strictCheck is off. With strictCheck on, this
			// branch falls through to the final false.
			if (! strictCheck)
			{
				if (App._g23 || App._g24 || App._g45)
				{
					if (_g3245._g3319(value))
					{
						value = "(" + castType + ")(" + value + ")";
					}
					else
					{
						value = "(" + castType + ")" + value;
					}
				}
				else if (App.Copyright_LorriVik_g26)
				{
					value = castType + "(" + value + ")";
				}
				return true;
			}
			
		}
		else if (_g3505._g3562(valueType))
			// The value is either an integer or is a user-defined constant literal.
		{
			if (targetType == _g230.None)
				// The None type is used when a value is passed to a function or set to an unknown type.
			{
				return false;
			}
			
			bool getCast = false;
			// Under strictCheck, only the pairs between UnsignedLong and Char, UnsignedInt or
			// UnsignedShort get a cast, in either direction.
			if (strictCheck)
			{
				// A decrease in bits has occurred.
				if (targetType == _g230.UnsignedLong)
				{
					if (valueType == _g230.Char || valueType == _g230.UnsignedInt || valueType == _g230.UnsignedShort)
					{
						getCast = true;
					}
				}
				else if ((valueType == _g230.UnsignedLong) && (targetType == _g230.Char || targetType == _g230.UnsignedInt || targetType == _g230.UnsignedShort))
				{
					getCast = true;
				}
			}
			else
				// An increase in bits has occurred.
			{
				// Without strictCheck, a cast is added whenever _g3597 rejects the pair of value
				// type and target type.
				getCast = ! _g3505._g3597(valueType, targetType);
			}
			
			if (getCast)
			{
				// Under _g24, a signed and unsigned type of the same size need no cast, and
				// unsigned targets are cast using signed type names. Example: value Int with
				// target UnsignedInt returns false. Value Int with target UnsignedShort sets
				// castType to "short", turning "x" into "(short)x".
				if (App._g24)
				{
					switch (valueType)
                    {
						case _g230.Byte:
							if (targetType == _g230.SByte)
							{
								return false;
							}
							break;
						case _g230.UnsignedShort:
							if (targetType == _g230.Short)
							{
								return false;
							}
							break;
						case _g230.UnsignedInt:
							if (targetType == _g230.Int)
							{
								return false;
							}
							break;
						case _g230.UnsignedLong:
							if (targetType == _g230.Long)
							{
								return false;
							}
							break;
							
					}

					switch (targetType)
                    {
						case _g230.Byte:
							if (valueType == _g230.SByte)
							{
								return false;
							}
							break;
						case _g230.UnsignedShort:
							if (valueType == _g230.Short)
							{
								return false;
							}
							break;
						case _g230.UnsignedInt:
							if (valueType == _g230.Int)
							{
								return false;
							}
							break;
						case _g230.UnsignedLong:
							if (valueType == _g230.Long)
							{
								return false;
							}
							break;
							
					}
					
					switch (targetType)
					{
						case _g230.Byte:
							castType = "byte";
							break;
						case _g230.UnsignedShort:
							castType = "short";
							break;
						case _g230.UnsignedInt:
							castType = "int";
							break;
						case _g230.UnsignedLong:
							castType = "long";
							break;
					}
				}

				if (App._g23 || App._g24 || App._g45)
				{
					if (_g3245._g3319(value))
					{
						value = "(" + castType + ")(" + value + ")";
					}
					else
					{
						value = "(" + castType + ")" + value;
					}
				}
				else if (App.Copyright_LorriVik_g26)
				{
					value = castType + "(" + value + ")";
				}
				return true;
			}
		}
		else
		{
			if (valueType == _g230.Boolean)
				// This will handle casting an expression as a Boolean to an int.
			{
				if (App._g25)
				{
					// Boolean expressions become 1 or 0. Without strictCheck the ternary is
					// appended without parentheses, so "a > b" becomes "a > b ? 1 : 0".
					value = "If(" + value + ", 1, 0)";
				}
				else if (strictCheck)
				{
					value = "(" + value + " ? 1 : 0)";
				}
				else
				{
					value += " ? 1 : 0";
				}
				return true;
			}

			if (App._g23 || App._g24 || App._g45)
				// The variable being cast to is not a primitive type.
				// Note - This could be an enum type.
			{
				if (Copyright_LorriVik_g4136._g4015._g3232(value))
					// The variable being cast from is an array of a non-primitive type.
				{
					if (App._g23 || App._g45)
					{
						if (_g3245._g3319(value))
						{
							value = "(" + castType + ")(" + value + ")";
						}
						else
						{
							value = "(" + castType + ")" + value;
						}
					}
					else if (App._g24)
					{
						if (_g3245._g3319(value))
						{
							value = "(" + value + ").getValue()";
						}
						else
						{
							value += ".getValue()";
						}
					}
					return true;
				}
				else if (_g3044.Copyright_LorriVik_g3046(value, '-') && Copyright_LorriVik_g4136._g4015._g3232(value.Substring(1)))
				{
					if (App._g23 || App._g45)
					{
						if (_g3245._g3319(value))
						{
							value = "-(" + castType + ")(" + value.Substring(1) + ")";
						}
						else
						{
							value = "-(" + castType + ")" + value.Substring(1);
						}
					}
					else if (App._g24)
					{
						if (_g3245._g3319(value))
						{
							value = "(" + value + ").getValue()";
						}
						else
						{
							value += ".getValue()";
						}
					}
					return true;
				}
				
				// Look for something like "i = 0 + g;"
				foreach (char sign in _g490)
				{
					if (value.IndexOf(sign) > - 1)
					{
						string[] signs = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(value, sign, false);
						string valueCopy = "";
						bool objectTypeFound = false;
						for (int signCounter = 0;signCounter < signs.Length;signCounter ++)
						{
							if (signCounter > 0)
							{
								valueCopy += " " + sign + " ";
							}
							string originalValue = signs[signCounter].Trim();
							if (Copyright_LorriVik_g4136._g4015._g3232(originalValue))
							{
								objectTypeFound = true;
								if (App._g23 || App._g45)
								{
									if (_g3245._g3319(originalValue))
									{
										valueCopy += "(" + castType + ")(" + originalValue + ")";
									}
									else
									{
										valueCopy += "(" + castType + ")" + originalValue;
									}
								}
								else if (App._g24)
								{
									if (_g3245._g3319(originalValue))
									{
										valueCopy += "(" + originalValue + ").getValue()";
									}
									else
									{
										valueCopy += originalValue + ".getValue()";
									}
								}
							}
							else
							{
								valueCopy += originalValue;
							}
						}
						
						if (objectTypeFound)
						{
							value = valueCopy;
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	public static void _g543(ref string line, string typeName, bool isHeader, bool isDefinition, out bool changed)
	{
		_g544(ref line);
		_g545(ref line, isHeader, isDefinition, out changed);
		Copyright_LorriVik_g546(ref line, typeName);

		int constevalIndex = Copyright_LorriVik_g3076._g3123(line, "consteval ", 0, true);
		if (constevalIndex > - 1)
		{
			line = line.Remove(constevalIndex, "consteval ".Length);
			Copyright_LorriVik_g2656._g2679(_g374.ConstEvalMethod);
		}
	}

	/// <summary>
	/// Removes "noexcept" when it ends the line or is followed by ';', and, when followed by a
	/// parenthesized argument, only if that argument's closing parenthesis ends the line or is
	/// followed by ';'. objectIndex marks the last character to remove. Example: "void f()
	/// noexcept;" becomes "void f() ;".
	/// </summary>
	private static void _g544(ref string line)
	{
		int noExceptIndex = _g3044._g3053(line, "noexcept");
		bool foundNoExcept = false;
		int objectIndex = - 1;
		if (noExceptIndex > - 1)
		{
			if (noExceptIndex + "noexcept".Length == line.Length)
			{
				foundNoExcept = true;
				objectIndex = line.Length - 1;
			}
			else
			{
				char nextCharacter = Copyright_LorriVik_g3076._g3138(line, noExceptIndex + "noexcept".Length);
				if (nextCharacter == ';')
				{
					foundNoExcept = true;
					// objectIndex stops just before the ';', so the terminator stays in place.
					objectIndex = line.IndexOf(';', noExceptIndex) - 1;
				}
				else if (nextCharacter == '(')
				{
					int beginIndex = line.IndexOf('(', noExceptIndex);
					int endIndex = Copyright_LorriVik_g181._g189(line, beginIndex);
					if (endIndex > - 1)
					{
						if (endIndex == line.Length - 1)
						{
							foundNoExcept = true;
							objectIndex = line.Length - 1;
						}
						else if (Copyright_LorriVik_g3076._g3138(line, endIndex + 1) == ';')
						{
							foundNoExcept = true;
							objectIndex = line.IndexOf(';', endIndex + 1) - 1;
						}
					}
				}
			}
			
			if (foundNoExcept)
			{
				// The removal length is (1 + objectIndex) - noExceptIndex, which covers the
				// keyword, any argument and any spaces up to objectIndex.
				line = line.Remove(noExceptIndex, (1 + objectIndex) - noExceptIndex);
				Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToNoExcept);
			}
		}
	}
}
