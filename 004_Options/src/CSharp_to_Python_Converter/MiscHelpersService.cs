/*
 * Resolves type, member and import lookups for the C# to Python conversion by querying the file
 * parsers of two contexts, `_userContext` and `_baseContext`, usually user first. Small records
 * carry parsed type, member-position and member-type data between the parsers and this service.
 * `MiscHelpersService` is a singleton whose only state of its own is a per-identifier cache for
 * qualified-name lookups; `ClearContextInformation` empties that cache. Two scan methods walk a
 * code chunk by its periods and let each parser rewrite the chunk in place through `ref`
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CSharp_to_Python_Converter
{
	/// <summary>
	/// Parsed facts about one type reference: the readonly fields are fixed at construction, and
	/// `_memberType` and `_charPosition` can only be set inside the class. `_names` stores the
	/// caller's list reference, so later changes to that list show through here.
	/// </summary>
	internal class TypeParserInfo : ParserInfoBase
	{
		public readonly bool _isGeneric;
		public readonly string _containingNamespace;
		public readonly string _containingType;
		public readonly string _dataTypeString;
		public readonly string _modifiersString;
		public readonly int _characterSpan;
		public readonly int _lineSpan;
		public readonly List<VariableNameWithCharacterSpan> _names;

		public string _memberType { get; private set; }
		public int _charPosition { get; private set; }

		public TypeParserInfo(string memberType, int charPosition, bool isGeneric, string containingNamespace, string containingType, string dataTypeString, string modifiersString, int characterSpan, int lineSpan, List<VariableNameWithCharacterSpan> names)
		{
			_memberType = memberType;
			_charPosition = charPosition;
			_isGeneric = isGeneric;
			_containingNamespace = containingNamespace;
			_containingType = containingType;
			_dataTypeString = dataTypeString;
			_modifiersString = modifiersString;
			_characterSpan = characterSpan;
			_lineSpan = lineSpan;
			_names = names;
		}
	}

	/// <summary>
	/// Pairs a member-type string with a character position; the setters are private, so the values
	/// keep what the constructor gave them.
	/// </summary>
	internal class MemberPositionInfo : ParserInfoBase
	{
		public int _charPosition { get; private set; }
		public string _memberType { get; private set; }

		public MemberPositionInfo(string memberType, int charPosition)
		{
			_memberType = memberType;
			_charPosition = charPosition;
		}
	}

	/// <summary>
	/// Describes one member of a type. Its current type string can be replaced over time, and each
	/// replacement is logged in `_previousTypeStrings`.
	/// </summary>
	internal class TypeMemberInfo
	{
		public readonly string _memberName;
		public readonly string _containingTypeName;
		public readonly bool _isStatic;
		public readonly bool _isReadOnly;
		public readonly bool _isConstant;
		public readonly string _modifiers;
		public readonly string _namespaceName;
		public readonly string _initialValue;
		public readonly bool _isExplicitInterface;
		public readonly AccessLevel _accessLevel;

		public string _currentTypeString { get; private set; }
		public List<string> _previousTypeStrings { get; private set; } = new List<string>();

		public TypeMemberInfo(string memberName, string containingTypeName, string currentTypeString, bool isStatic, bool isReadOnly, bool isConstant, string modifiers, string namespaceName, string initialValue, bool isExplicitInterface, AccessLevel accessLevel)
		{
			_memberName = memberName;
			_containingTypeName = containingTypeName;
			_currentTypeString = currentTypeString;
			_isStatic = isStatic;
			_isReadOnly = isReadOnly;
			_isConstant = isConstant;
			_modifiers = modifiers;
			_namespaceName = namespaceName;
			_initialValue = initialValue;
			_isExplicitInterface = isExplicitInterface;
			_accessLevel = accessLevel;
		}

		/// <summary>
		/// `MemberwiseClone` alone would leave the original and the clone pointing at the same
		/// `_previousTypeStrings` list. The clone's list is therefore replaced with the result of
		/// `ListHelper.Copy`, while every other field keeps the cloned value.
		/// </summary>
		public TypeMemberInfo Copy
		{
			get
			{
				TypeMemberInfo copy = (TypeMemberInfo)MemberwiseClone();
				copy._previousTypeStrings = ListHelper.Copy<string>(_previousTypeStrings, null);
				return copy;
			}
		}

		/// <summary>
		/// The value appended to the history is whatever the caller passes, not the
		/// `_currentTypeString` being replaced, so the caller decides what is recorded.
		/// </summary>
		public void ChangeTypeString(string typeString, string previousTypeString)
		{
			_currentTypeString = typeString;
			_previousTypeStrings.Add(previousTypeString);
		}

		/// <summary>
		/// Extends the history without touching `_currentTypeString`.
		/// </summary>
		public void AddPreviousTypeString(string previousTypeString)
		{
			_previousTypeStrings.Add(previousTypeString);
		}
	}

	/// <summary>
	/// Names a type by namespace and type name. The enum flag starts false and can only ever be
	/// turned on, through `MarkAsEnum`.
	/// </summary>
	internal class ReferencedType
	{
		public readonly string _typeNamespace;
		public readonly string _typeName;

		public bool _isEnum { get; private set; }

		public ReferencedType(string typeNamespace, string typeName)
		{
			_typeNamespace = typeNamespace;
			_typeName = typeName;
		}
		public void MarkAsEnum()
		{
			_isEnum = true;
		}

		/// <summary>
		/// Builds a key from the type name plus each name's leading notes, name and trailing notes,
		/// with one hyphen after the type name and no separator between names. For example, "Foo"
		/// with names "a" and "b" and empty notes gives "Foo-ab". A null or empty list returns the
		/// type name alone.
		/// </summary>
		public static string BuildImportSignature(string typeName, List<VariableNameWithCharacterSpan> varNamesWithCharSpan)
		{
			string targetSignature = typeName;
			if (varNamesWithCharSpan != null && varNamesWithCharSpan.Count > 0)
			{
				targetSignature += "-";
				for (int i = 0; i < varNamesWithCharSpan.Count; i++)
					targetSignature += varNamesWithCharSpan[i]._leadingNotes + varNamesWithCharSpan[i]._name + varNamesWithCharSpan[i]._trailingNotes;
			}
			return targetSignature;
		}
	}

	/// <summary>
	/// The private constructor means the only instance is the static `Instance`, so the cache below
	/// is shared by every caller.
	/// </summary>
	internal sealed class MiscHelpersService : HelperServiceBase
	{
		public static readonly MiscHelpersService Instance = new MiscHelpersService();

		/// <summary>
		/// Caches results of `DoesMatchingTypeDifferentNamespaceExist`, keyed by the identifier
		/// exactly as the caller passed it. The cache persists until `ClearContextInformation`
		/// runs.
		/// </summary>
		private readonly Dictionary<string, bool> _doesTypeExist = new Dictionary<string, bool>();

		private MiscHelpersService()
		{
		}

		public void PopulateGenericTypeParameterInfo()
		{
		}

		/// <summary>
		/// Must run when the contexts change, or stale true/false answers from earlier lookups
		/// would be returned.
		/// </summary>
		public void ClearContextInformation()
		{
			_doesTypeExist.Clear();
		}

		/// <summary>
		/// Compares every type declaration that has a positive `_characterSpan` against every other
		/// one. Each pair is therefore examined from both sides.
		/// </summary>
		public void CheckForTypePossiblyMatchingMultipleTypeParameterCounts(List<TypeDeclarationInfo> typeParserInfos)
		{
			for (int i = 0; i < typeParserInfos.Count; i++)
			{
				TypeDeclarationInfo loopMemberInfo = typeParserInfos[i];
				if (loopMemberInfo._characterSpan > 0)
					for (int j = 0; j < typeParserInfos.Count; j++)
					{
						if (j == i) // ignore self
							continue;
						TypeDeclarationInfo loopParseInfo = typeParserInfos[j];
						// A pair is compared only if j's `_characterSpan` is at least i's
						// `_lineSpan` and j's `_lineSpan` is at most i's `_characterSpan`, and
						// they also share the static flag and namespace.
						if (loopParseInfo._characterSpan >= loopMemberInfo._lineSpan && loopParseInfo._lineSpan <= loopMemberInfo._characterSpan)
							if (loopParseInfo._isStatic == loopMemberInfo._isStatic)
								if (loopMemberInfo._typeNamespace == loopParseInfo._typeNamespace)
									for (int k = 0; k < loopMemberInfo._characterSpan; k++)
									{
										if (k == loopParseInfo._names.Count)
											break; // ignore different element count from existing
										if (loopMemberInfo._names[k]._nameSignature != loopParseInfo._names[k]._nameSignature)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
										}
										else if (loopMemberInfo._names[k]._count != loopParseInfo._names[k]._count)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
										}
										else if (loopMemberInfo._names[k]._leadingNotes != loopParseInfo._names[k]._leadingNotes || loopMemberInfo._names[k]._trailingNotes != loopParseInfo._names[k]._trailingNotes)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
											// When only the notes differ, each side also records
											// the other's current notes as starting notes, but
											// only if those current notes actually differ.
											if (loopMemberInfo._names[k]._currentNotes != loopParseInfo._names[k]._currentNotes)
											{
												loopMemberInfo._names[k]._startingNotes.Add(loopParseInfo._names[k]._currentNotes);
												loopParseInfo._names[k]._startingNotes.Add(loopMemberInfo._names[k]._currentNotes);
											}
										}
									}
					}
			}
		}

		/// <summary>
		/// Same pairing and comparison as the type-declaration overload, with the gates changed to
		/// the generic-parameter flag and the declaring namespace. Candidates whose `_names` list
		/// is null are skipped before any comparison.
		/// </summary>
		public void CheckForTypePossiblyMatchingMultipleTypeParameterCounts(List<MethodParserInfo> methodParserInfos)
		{
			for (int i = 0; i < methodParserInfos.Count; i++)
			{
				MethodParserInfo loopMemberInfo = methodParserInfos[i];
				if (loopMemberInfo._characterSpan > 0)
					for (int j = 0; j < methodParserInfos.Count; j++)
					{
						if (j == i) // ignore self
							continue;
						MethodParserInfo loopParseInfo = methodParserInfos[j];
						if (loopParseInfo._names != null)
						if (loopParseInfo._characterSpan >= loopMemberInfo._lineSpan && loopParseInfo._lineSpan <= loopMemberInfo._characterSpan)
							if (loopParseInfo._hasGenericParameters == loopMemberInfo._hasGenericParameters)
								if (loopMemberInfo._declaringNamespace == loopParseInfo._declaringNamespace)
									for (int k = 0; k < loopMemberInfo._characterSpan; k++)
									{
										if (k == loopParseInfo._names.Count)
											break; // ignore different element count from existing
										if (loopMemberInfo._names[k]._nameSignature != loopParseInfo._names[k]._nameSignature)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
										}
										else if (loopMemberInfo._names[k]._count != loopParseInfo._names[k]._count)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
										}
										else if (loopMemberInfo._names[k]._leadingNotes != loopParseInfo._names[k]._leadingNotes || loopMemberInfo._names[k]._trailingNotes != loopParseInfo._names[k]._trailingNotes)
										{
											loopMemberInfo.FlagAsInvalidAcrossLineRange();
											loopParseInfo.FlagAsInvalidAcrossLineRange();
											if (loopMemberInfo._names[k]._currentNotes != loopParseInfo._names[k]._currentNotes)
											{
												loopMemberInfo._names[k]._startingNotes.Add(loopParseInfo._names[k]._currentNotes);
												loopParseInfo._names[k]._startingNotes.Add(loopMemberInfo._names[k]._currentNotes);
											}
										}
									}
					}
			}
		}

		/// <summary>
		/// Returns the first match, checking user-context parsers before base-context ones, so a
		/// user type shadows a base type that matches the same string and position. Returns null
		/// when nothing matches.
		/// </summary>
		public TypeParserInfo FindTypeParserInfo(string dataTypeString, int charPosition)
		{
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				TypeParserInfo matchedMemberInfo = fileParser.FindTypeParserInfo(dataTypeString, charPosition);
				if (matchedMemberInfo != null)
				{
					return matchedMemberInfo;
				}
			}
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				TypeParserInfo matchedMemberInfo = fileParser.FindTypeParserInfo(dataTypeString, charPosition);
				if (matchedMemberInfo != null)
				{
					return matchedMemberInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as `FindTypeParserInfo`, restricted to the base context.
		/// </summary>
		public TypeParserInfo FindBaseTypeParserInfo(string dataTypeString, int charPosition)
		{
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				TypeParserInfo matchedMemberInfo = fileParser.FindTypeParserInfo(dataTypeString, charPosition);
				if (matchedMemberInfo != null)
				{
					return matchedMemberInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as `FindTypeParserInfo`, restricted to the user context.
		/// </summary>
		public TypeParserInfo FindUserTypeParserInfo(string dataTypeString, int charPosition)
		{
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				TypeParserInfo matchedMemberInfo = fileParser.FindTypeParserInfo(dataTypeString, charPosition);
				if (matchedMemberInfo != null)
				{
					return matchedMemberInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Answers true as soon as any parser, user context first, reports a match at the given
		/// position.
		/// </summary>
		public bool DoesMatchingTypeParserInfoExist(string identifierString, int charPosition)
		{
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				if (fileParser.DoesMatchingTypeParserInfoExist(identifierString, charPosition))
				{
					return true;
				}
			}
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				if (fileParser.DoesMatchingTypeParserInfoExist(identifierString, charPosition))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only base-context parsers are consulted here.
		/// </summary>
		public bool DoesMatchingDataTypeStringExist(string dataTypeString)
		{
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				if (fileParser.DoesTypePossiblyMatch(dataTypeString))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only user-context parsers are consulted here.
		/// </summary>
		public bool DoesTypeNameExist(string identifierString)
		{
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				if (fileParser.DoesTypePossiblyMatch(identifierString))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unpacks the first match from `FindTypeParserInfo` into the out values. On a miss, every
		/// string out value is set to "" and the flag to false, so callers never receive null.
		/// </summary>
		public bool DoesMatchingTypeExist(string dataTypeString, int charPosition, out string containingNamespace, out bool isGeneric, out string containingType, out string containingModifiers, out string matchedDataTypeString)
		{
			TypeParserInfo matchedMemberInfo = FindTypeParserInfo(dataTypeString, charPosition);
			if (matchedMemberInfo != null)
			{
				containingNamespace = matchedMemberInfo._containingNamespace;
				isGeneric = matchedMemberInfo._isGeneric;
				containingType = matchedMemberInfo._containingType;
				containingModifiers = matchedMemberInfo._modifiersString;
				matchedDataTypeString = matchedMemberInfo._dataTypeString;
				return true;
			}
			containingNamespace = "";
			isGeneric = false;
			containingType = "";
			containingModifiers = "";
			matchedDataTypeString = "";
			return false;
		}

		/// <summary>
		/// Empty identifiers and identifiers without a period return false immediately, without
		/// being cached.
		/// </summary>
		public bool DoesMatchingTypeDifferentNamespaceExist(string identifierString)
		{
			if (identifierString.Length == 0)
				return false;
			if (identifierString.IndexOf('.') == -1)
				return false;

			if (_doesTypeExist.TryGetValue(identifierString, out bool doesTypeExist))
				return doesTypeExist;

			// The original text is kept as the cache key because
			// `BreakIdentifierIntoNamespaceAndType` takes the identifier by `ref` and may change
			// it.
			string origIdentifierString = identifierString;

			NamespaceHelper.BreakIdentifierIntoNamespaceAndType(ref identifierString, out string typeName, out string provisionalNamespaceName, out bool hasNamespaceReference, out bool startsWithGlobal);

			// Identifiers that do not split into a namespace part and a non-empty type name are
			// cached as false, so the split is not repeated.
			if (!hasNamespaceReference || typeName.Length == 0)
			{
				_doesTypeExist.Add(origIdentifierString, false);
				return false;
			}

			// These `ref` values are shared by all parser calls below, so whatever one parser
			// writes is what the next parser receives. They are not returned to the caller.
			string memberType = null;
			string containingNamespace = null;
			string containingType = null;
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
				if (fileParser.DoesMatchingTypeDifferentNamespaceExist(identifierString, provisionalNamespaceName, typeName, ref memberType, ref containingNamespace, ref containingType, startsWithGlobal))
				{
					// The cache check above ensures the key is absent, so this `Add` does not hit
					// a duplicate key.
					_doesTypeExist.Add(origIdentifierString, true);
					return true;
				}
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
				if (fileParser.DoesMatchingTypeDifferentNamespaceExist(identifierString, provisionalNamespaceName, typeName, ref memberType, ref containingNamespace, ref containingType, startsWithGlobal))
				{
					_doesTypeExist.Add(origIdentifierString, true);
					return true;
				}
			_doesTypeExist.Add(origIdentifierString, false);
			return false;
		}

		/// <summary>
		/// Returns the first category other than `None`, checking user-context parsers before
		/// base-context ones. Returns `None` when no parser recognises the identifier.
		/// </summary>
		public TypeCategory GetTypeCategory(string identifierString)
		{
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				TypeCategory category = fileParser.GetTypeCategory(identifierString);
				if (category != TypeCategory.None)
				{
					return category;
				}
			}
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				TypeCategory category = fileParser.GetTypeCategory(identifierString);
				if (category != TypeCategory.None)
				{
					return category;
				}
			}
			return TypeCategory.None;
		}

		/// <summary>
		/// The out values are reset up front, but each parser call assigns them again. After a miss
		/// they therefore hold whatever the last parser wrote.
		/// </summary>
		public bool DoesQualifiedTypeExist(string identifierString, out bool isAmbiguous, out string resolvedTypeName)
		{
			isAmbiguous = false;
			resolvedTypeName = "";

			NamespaceHelper.BreakIdentifierIntoNamespaceAndType(ref identifierString, out string typeName, out string provisionalNamespaceName, out bool hasNamespaceReference, out bool startsWithGlobal);

			if (!hasNamespaceReference || typeName.Length == 0)
				return false;
			// Identifiers prefixed with "global" are never resolved here and always return false.
			if (startsWithGlobal)
				return false;

			string memberType = null;
			string containingNamespace = null;
			string containingType = null;
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
				if (fileParser.DoesQualifiedTypeExist(identifierString, provisionalNamespaceName, ref memberType, ref containingNamespace, ref containingType, typeName, out isAmbiguous, out resolvedTypeName))
					return true;
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
				if (fileParser.DoesQualifiedTypeExist(identifierString, provisionalNamespaceName, ref memberType, ref containingNamespace, ref containingType, typeName, out isAmbiguous, out resolvedTypeName))
					return true;
			return false;
		}

		/// <summary>
		/// The signature passes through `ConversionController.TrimLeadingNoteMarkers` before
		/// matching. Unlike most lookups here, base-context parsers are checked before user-context
		/// ones.
		/// </summary>
		public bool DoesTypeFromImportExist(string typeName, string importSignature)
		{
			string name = ConversionController.TrimLeadingNoteMarkers(importSignature);
			foreach (CodeFileParser fileParser in _baseContext._fileParsers)
			{
				if (fileParser.DoesTypeFromImportExist(typeName, name))
				{
					return true;
				}
			}
			foreach (CodeFileParser fileParser in _userContext._fileParsers)
			{
				if (fileParser.DoesTypeFromImportExist(typeName, name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds method-style calls of the form `.Name(` in the chunk and hands each one to the
		/// parsers. A parser may rewrite `chunk`, `skipCount` and the position buffers through its
		/// parameters.
		/// </summary>
		public void SearchForMemberCalls(ref string chunk, StringBuilder nonSpaceCharPositions, List<string> chars, ref int skipCount, bool isRecursing, string containingModifiersString, Dictionary<string, int> currentIdentifiersToModifiers, Dictionary<string, int> currentScopeOtherIdentifiers, int identifierCount, XNodeHelpers.AltLanguageSuspectReason altLanguageSuspect)
		{
			// A chunk without '(' cannot contain a call, so the scan is skipped.
			if (chunk.IndexOf('(') == -1)
				return;

			int chunkPeriodPos = -1;
			// Periods are visited left to right, each search starting just after the previous
			// position. Because a parser may rewrite `chunk` in place, every search runs on the
			// current text.
			while ((chunkPeriodPos = StringHelper.IndexOfNextCharValue(chunk, '.', chunkPeriodPos + 1)) > -1)
			{
				// The stop flag is checked on every period, so a cancel request ends the scan
				// mid-chunk.
				if (App.StopRequested)
					return;

				string nextIdentifierString = IdentifierHelper.GetIdentifier(chunk, chunkPeriodPos + 1);
				if (nextIdentifierString.Length != 0)
				{
					int nextIdentifierStartPos = chunkPeriodPos + 1;
					int next2NonSpaceCharPos = nextIdentifierStartPos + nextIdentifierString.Length;
					// The end-of-chunk check comes before reading the next non-space character.
					// For example, in "a.Foo(x)" the period is at 1, "Foo" starts at 2, position 5
					// holds '(' and the parsers are called.
					if (next2NonSpaceCharPos != chunk.Length && StringHelper.GetNonSpaceChar(chunk, next2NonSpaceCharPos) == '(')
					{
						bool foundMatch = false;
						foreach (CodeFileParser fileParser in _userContext._fileParsers)
							if (fileParser.SearchForMemberCalls(ref chunk, nonSpaceCharPositions, chars, ref skipCount, isRecursing, containingModifiersString, currentIdentifiersToModifiers, currentScopeOtherIdentifiers, nextIdentifierString, nextIdentifierStartPos, identifierCount, altLanguageSuspect))
							{
								// After a user-context match the position is advanced by one, so
								// the next period search starts two characters past the matched
								// period.
								chunkPeriodPos++;
								foundMatch = true;
								break;
							}
						// Base-context parsers are tried only when no user-context parser handled
						// the call.
						if (!foundMatch)
						{
							foreach (CodeFileParser fileParser in _baseContext._fileParsers)
								if (fileParser.SearchForMemberCalls(ref chunk, nonSpaceCharPositions, chars, ref skipCount, isRecursing, containingModifiersString, currentIdentifiersToModifiers, currentScopeOtherIdentifiers, nextIdentifierString, nextIdentifierStartPos, identifierCount, altLanguageSuspect))
								{
									chunkPeriodPos++;
									break;
								}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the chunk's periods from right to left. For each identifier after a period, every
		/// parser tries field, then property, then method tokenizing, and stops at the first
		/// success because `||` short-circuits.
		/// </summary>
		public void SearchForStayFixedConditions(ref string chunk, bool isRecursing, string containingModifiersString, StringBuilder nonSpaceCharPositions, List<string> chars, ref int skipCount)
		{
			// Starting at `chunk.Length` makes the first search begin at the final character.
			int chunkPeriodPos = chunk.Length;
			while ((chunkPeriodPos = StringHelper.IndexOfLastCharValue(chunk, '.', chunkPeriodPos - 1)) > -1)
			{
				if (App.StopRequested)
					return;

				string nextIdentifierString = IdentifierHelper.GetIdentifier(chunk, chunkPeriodPos + 1);
				if (nextIdentifierString.Length != 0)
				{
					int nextIdentifierStartPos = chunkPeriodPos + 1;
					bool foundMatch = false;
					foreach (CodeFileParser fileParser in _userContext._fileParsers)
						if (fileParser.TryTokenizeStayFixedField(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos)
							|| fileParser.TryTokenizeStayFixedProperty(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos)
							|| fileParser.TryTokenizeStayFixedMethod(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos))
						{
							// A tokenizer may move `nextIdentifierStartPos` through `ref`. If it
							// is still past the period, the next search begins two characters
							// before it. Otherwise the scan restarts from the end of the possibly
							// rewritten chunk. For example, a period at 4 with the start left at 5
							// gives 4, and the next search begins at 3.
							chunkPeriodPos = nextIdentifierStartPos > chunkPeriodPos ? nextIdentifierStartPos - 1 : chunk.Length;
							foundMatch = true;
							break;
						}
					// A user-context match skips the base-context attempts for this period.
					if (foundMatch)
						continue;

					foreach (CodeFileParser fileParser in _baseContext._fileParsers)
						if (fileParser.TryTokenizeStayFixedField(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos)
							|| fileParser.TryTokenizeStayFixedProperty(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos)
							|| fileParser.TryTokenizeStayFixedMethod(ref chunk, isRecursing, containingModifiersString, nonSpaceCharPositions, chars, ref skipCount, nextIdentifierString, ref nextIdentifierStartPos))
						{
							// Applies the same resume rule as the user-context branch after a
							// base-context match.
							chunkPeriodPos = nextIdentifierStartPos > chunkPeriodPos ? nextIdentifierStartPos - 1 : chunk.Length;
							break;
						}
				}
			}
		}
	}
}
