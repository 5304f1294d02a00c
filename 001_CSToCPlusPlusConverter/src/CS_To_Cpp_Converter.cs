/*
 * Runs source-to-C++ conversions and manages their inputs and outputs, and rewrites references to
 * one member inside converted code text. RunConversion executes a _g4335 conversion's _g4285
 * either inline or on a task while the UI keeps pumping messages, and sets _g4063._g4078 for the
 * duration so LoadSample and Convert return at once during a run. SaveResults writes the output to
 * a .h file, or re-runs the conversion to produce a .h/.cpp pair, and first moves any existing
 * file to a numbered backup. MemberSymbol locates each occurrence of its member through _g3170 and
 * _g3174, then ConvertReference rewrites it in up to four stages: type, arguments, property access
 * and rename.
 */
namespace CSharpToCPlusPlus;
internal static class ConversionRunner
{
	/// <summary>
	/// The conversion being run; it is shared by every call, and each RunConversion call, including
	/// the nested one from SaveResults, overwrites it.
	/// </summary>
	private static _g4335 currentConversion;
	public static void RunConversion(_g4335 conversion)
	{
		// Set before the work starts and cleared in the finally below, so the in-progress guards
		// in LoadSample and Convert see it even if the conversion throws.
		_g4063._g4078 = true;
		string message;
		// A non-empty message returned here is passed to _g4087._g4092 before the conversion
		// starts.
		Copyright_LorriVik_g4316._g4317._g113._g278(out message);
		if (message.Length > 0)
		{
			_g4087._g4092(message);
		}
		_g845._g852();
		try
		{
			currentConversion = conversion;
			// When _g4069 is set, the conversion runs synchronously on the calling thread.
			// Otherwise it runs on a task so the message loop can keep running.
			if (_g4063._g4069)
			{
				currentConversion._g4285();
			}
			else
			{
				System.Threading.Tasks.Task conversionTask = new System.Threading.Tasks.Task(currentConversion._g4285);
				conversionTask.Start();
				// Polls the task, calling DoEvents so window messages are processed, and sleeps 10
				// ms between polls so the loop does not spin at full speed.
				while (!conversionTask.IsCompleted)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				// GetResult rethrows the task's exception directly rather than wrapped in an
				// AggregateException, so the caller sees the original failure once the finally has
				// run.
				conversionTask.GetAwaiter().GetResult();
			}
		}
		finally
		{
			_g4063._g4078 = false;
		}
	}
	/// <summary>
	/// singleFile false means split mode: the header goes to fileName and the implementation to a
	/// matching .cpp. Whitespace-only results only show a message, and cancelling the prompt
	/// returns without writing anything.
	/// </summary>
	public static void SaveResults(string fileName, string sourceCode, string results, bool singleFile)
	{
		bool splitFiles = !singleFile;
		if (results.Trim().Length == 0)
		{
			_g4087._g4088("There are no conversion results to save at this time");
			return;
		}
		if (fileName.Length == 0)
		{
			if (splitFiles)
			{
				// The prompt opens in the folder stored on _g1174 and returns an empty string on
				// cancel, which the check below relies on.
				fileName = _g4063._g4083("Save Results (to the selected .h file and a similarly named .cpp file)", "C++ Header Files (*.h)|*.h", ".h", _g1174.Copyright_LorriVik_g1176, "", _g4063._g4067);
			}
			else
			{
				fileName = _g4063._g4083("Save " + App.ProductName + " Results", "C++ Header Files (*.h)|*.h|All Files (*.*)|*.*", ".h", _g1174.Copyright_LorriVik_g1176, "", _g4063._g4067);
			}
			if (fileName.Length == 0)
			{
				return;
			}
		}
		// Existing output is never overwritten. It moves to name.bak, or, if that already exists,
		// to the first free name.bak1, name.bak2 and so on. For example, with foo.h.bak and
		// foo.h.bak1 present, the loop stops at 2 and the file becomes foo.h.bak2.
		if (System.IO.File.Exists(fileName))
		{
			if (!System.IO.File.Exists(fileName + ".bak"))
			{
				System.IO.File.Move(fileName, fileName + ".bak");
			}
			else
			{
				int backupNumber = 1;
				for (; System.IO.File.Exists(fileName + ".bak" + backupNumber.ToString()); backupNumber++)
				{
				}
				System.IO.File.Move(fileName, fileName + ".bak" + backupNumber.ToString());
			}
		}
		// Stores the chosen folder so the next save prompt starts there.
		_g1174.Copyright_LorriVik_g1176 = System.IO.Path.GetDirectoryName(fileName);
		string headerText = "";
		string sourceText = "";
		if (splitFiles)
		{
			// Split mode does not use the results text. It converts sourceCode again with a new
			// _g4335 built from the file's base name, then takes the header from _g4338 and the
			// implementation from _g4339. This nested run replaces currentConversion.
			string baseName = _g1870._g1894(fileName);
			_g4335 splitConversion = new _g4335(sourceCode, false, baseName, "", true);
			RunConversion(splitConversion);
			headerText = splitConversion._g4338;
			sourceText = splitConversion._g4339;
		}
		string headerContent;
		if (splitFiles)
		{
			headerContent = headerText;
		}
		else
		{
			// In single-file mode, the trimmed results are written with each LF replaced by CRLF.
			headerContent = results.Trim().Replace('\n'.ToString(), "\r\n");
		}
		// The UTF8Encoding constructor argument decides whether a byte-order mark is written, and
		// _g1870._g1878 controls it.
		_g1870._g1882(fileName, headerContent, new System.Text.UTF8Encoding(_g1870._g1878));
		if (splitFiles)
		{
			// Assumes fileName ends in ".h", which the split-mode dialog filter asks for. The last
			// two characters are dropped and ".cpp" is added, so C:\out\foo.h becomes
			// C:\out\foo.cpp.
			string sourceFileName = fileName.Substring(0, fileName.Length - ".h".Length) + ".cpp";
			// The .cpp file gets the same backup scheme as the header.
			if (System.IO.File.Exists(sourceFileName))
			{
				if (!System.IO.File.Exists(sourceFileName + ".bak"))
				{
					System.IO.File.Move(sourceFileName, sourceFileName + ".bak");
				}
				else
				{
					int sourceBackupNumber = 1;
					for (; System.IO.File.Exists(sourceFileName + ".bak" + sourceBackupNumber.ToString()); sourceBackupNumber++)
					{
					}
					System.IO.File.Move(sourceFileName, sourceFileName + ".bak" + sourceBackupNumber.ToString());
				}
			}
			_g1870._g1882(sourceFileName, sourceText, new System.Text.UTF8Encoding(_g1870._g1878));
		}
		// In _g4069 mode, after both files are written, _g3238._g3269 is printed to the console
		// and the application is asked to exit.
		if (_g4063._g4069)
		{
			System.Console.WriteLine(_g3238._g3269);
			System.Windows.Forms.Application.Exit();
			return;
		}
	}
	/// <summary>
	/// Converts the chosen sample. When showResults is false, the conversion still runs but the
	/// editor text is left unchanged.
	/// </summary>
	public static void LoadSample(bool showResults, Sample sample)
	{
		if (_g4063._g4078)
		{
			return;
		}
		string sampleSource;
		string sampleTarget;
		// The same _g335 flag chosen here is passed, negated, as the conversion's last argument,
		// and it also selects which sample text is returned.
		Samples.GetSourceAndTarget(sample, out sampleSource, out sampleTarget, _g335.Copyright_LorriVik_g346);
		Copyright_LorriVik_g1166._g65();
		// App._g7(true) is paired with App._g7(false) in the finally, so the reset happens even
		// when the conversion throws.
		App._g7(true);
		try
		{
			_g4335 conversion = new _g4335(sampleSource, true, "", "", !_g335.Copyright_LorriVik_g346);
			RunConversion(conversion);
			// _g335._g348 merges the header and implementation outputs into the single text that
			// is displayed.
			string convertedText = _g335._g348(conversion._g4338, conversion._g4339);
			if (showResults)
			{
				// The sample source is placed in _g2582 before the output is shown. Convert reads
				// _g2582 as its input, so a later Convert call uses this sample.
				_g4063._g4067._g2582 = sampleSource;
				_g4063._g4067._g2535(convertedText);
			}
		}
		finally
		{
			App._g7(false);
		}
	}
	/// <summary>
	/// Converts the editor text in _g4063._g4067._g2582 and shows the result through _g2535. It
	/// does nothing while a run is in progress, and empty input only produces a message when
	/// showMessages is set.
	/// </summary>
	public static void Convert(string sourceName, string targetName, bool showMessages)
	{
		if (_g4063._g4078)
		{
			return;
		}
		if (_g4063._g4067._g2582.Trim().Length == 0)
		{
			if (showMessages)
			{
				_g4087._g4088("Enter some " + App._g87 + " code to convert.");
				_g4063._g4067._g2565();
			}
			return;
		}
		if (App._g14 || App._g15)
		{
			// This cheap whole-text search means the line-by-line scan below only runs when one of
			// the two phrases appears somewhere. A non-empty line that _g1083._g1089 does not
			// match against _g321._g322 is trimmed by _g330 and checked again, and a match refuses
			// the whole conversion.
			if (_g1083._g1094(_g4063._g4067._g2582, "page language") > -1 || _g1083._g1094(_g4063._g4067._g2582, "script language") > -1)
			{
				Copyright_LorriVik_g321._g325();
				System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>(Copyright_LorriVik_g3466._g3492(_g4063._g4067._g2582));
				for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
				{
					string line = lines[lineIndex].Trim();
					if (line.Length != 0 && !_g1083._g1089(line, Copyright_LorriVik_g321._g322))
					{
						string remainder;
						Copyright_LorriVik_g321._g330(ref line, out remainder);
						if (Copyright_LorriVik_g3466._g3520(line, "page language", 0, false) > -1 || Copyright_LorriVik_g3466._g3520(line, "script language", 0, false) > -1)
						{
							if (showMessages)
							{
								_g4087._g4088("ASP.NET script is not converted by " + App.ProductName + ".");
							}
							return;
						}
					}
				}
			}
		}
		App._g7(true);
		// _g2503 is cleared for the duration of the conversion and set back in the finally, but
		// only outside _g4069 mode. This keeps the two paths symmetric.
		if (!_g4063._g4069)
		{
			_g4063._g4067._g2503 = false;
		}
		try
		{
			Copyright_LorriVik_g1166._g65();
			if (App.Copyright_LorriVik_g71)
			{
				_g4063._g4067._g2535(_g3272._g3275());
			}
			else
			{
				// These are exact string comparisons with fixed texts from _g3272. The first pair
				// also calls App._g70 and _g2652 before showing _g3275. The second pair only shows
				// it, and any other input is converted normally.
				if (_g4063._g4067._g2582 == _g3272.Copyright_LorriVik_g3281() || _g4063._g4067._g2582 == _g3272._g3280())
				{
					App._g70();
					_g4063._g4067._g2652();
					_g4063._g4067._g2535(_g3272._g3275());
				}
				else if (_g4063._g4067._g2582 == _g3272._g3283() || _g4063._g4067._g2582 == _g3272._g3282())
				{
					_g4063._g4067._g2535(_g3272._g3275());
				}
				else
				{
					_g4335 conversion = new _g4335(_g4063._g4067._g2582, false, "", "", !_g335.Copyright_LorriVik_g346);
					RunConversion(conversion);
					_g4063._g4067._g2535(_g335._g348(conversion._g4338, conversion._g4339));
					// App._g4 adds a _g4087._g4094 call after a real conversion. It does not apply
					// to the fixed-text cases.
					if (App._g4)
					{
						_g4087._g4094();
					}
				}
			}
		}
		finally
		{
			App._g7(false);
			if (!_g4063._g4069)
			{
				_g4063._g4067._g2503 = true;
			}
		}
	}
}
/// <summary>
/// A symbol that extends the base symbol with an optional member type, property accessor flags, a
/// name prefix, and rename state used when rewriting references.
/// </summary>
internal sealed class MemberSymbol : Copyright_LorriVik_g1066
{
	public readonly bool Option1;
	public readonly bool Option2;
	public readonly bool Option3;
	public readonly bool HasGetter;
	public readonly bool HasSetter;
	public readonly bool SpecialFlag;
	public readonly string Prefix;
	public _g4619 MemberType
	{
		get;
		private set;
	}
	public _g4669 RenameSource
	{
		get;
		private set;
	}
	public string NewName
	{
		get;
		private set;
	}
	/// <summary>
	/// Starts empty and is filled only by MoveToOwner.
	/// </summary>
	public string PreviousOwnerName
	{
		get;
		private set;
	} = "";
	/// <summary>
	/// Most arguments are forwarded to the base constructor in a different order, so matching a
	/// call site requires checking both parameter lists.
	/// </summary>
	public MemberSymbol(string name, string ownerName, string ownerText, bool baseFlagA, bool baseFlagB, string typeName, string typeQualifier, string typeSuffix, bool baseFlagC, bool isProperty, bool hasGetter, bool hasSetter, bool baseFlagD, bool specialFlag, bool baseFlagE, int baseValue1, int baseValue2, System.Collections.Generic.List<_g4502> parameters, bool baseFlagF, bool typeFlag, string originalTypeName, _g4669 renameSource, string newName, bool option1, bool option2, bool option3, bool noPrefix, bool baseFlagG) : base(name, baseFlagD, baseFlagA, baseFlagB, ownerName, ownerText, baseFlagC, baseFlagE, isProperty, baseValue1, baseValue2, parameters, baseFlagF, baseFlagG)
	{
		// noPrefix gives an empty Prefix. Otherwise the trimmed App._g2 is used.
		Prefix = noPrefix ? "" : App._g2.Trim();
		// The accessor flags are recorded only for properties. For any other member they stay
		// false whatever hasGetter and hasSetter say.
		if (isProperty)
		{
			HasSetter = hasSetter;
			HasGetter = hasGetter;
		}
		SpecialFlag = specialFlag;
		RenameSource = renameSource;
		NewName = newName;
		Option1 = option1;
		Option2 = option2;
		Option3 = option3;
		// MemberType stays null when typeName is empty. _g1068 reports this, and ConvertReference
		// then skips the type stage.
		if (typeName.Length > 0)
		{
			MemberType = new _g4619(originalTypeName, typeName, typeQualifier, typeSuffix, false, false, false, false, new Copyright_LorriVik_g971(typeName, typeQualifier), typeFlag, false);
		}
	}
	/// <summary>
	/// Hides the base _g975 with a cast, so it assumes the base value is a MemberSymbol; any other
	/// type throws InvalidCastException.
	/// </summary>
	public MemberSymbol _g975
	{
		get
		{
			return (MemberSymbol)base._g975;
		}
	}
	public void ClearNewName()
	{
		NewName = "";
	}
	public void ApplyRename(_g4669 source, bool flag)
	{
		RenameSource = source;
		// NewName is recomputed from the symbol's name through a helper on Options, with
		// _g448.None. An empty result disables the rename stage in ConvertReference.
		NewName = Options.Copyright_LorriVik_g1191._g1220(Copyright_LorriVik_g861, flag, _g448.None);
	}
	public override bool _g1068
	{
		get
		{
			return MemberType != null;
		}
	}
	public void MoveToOwner(string newOwnerName, string context, string ownerText)
	{
		// The old owner must be captured before _g164 is overwritten on the next line.
		PreviousOwnerName = _g164;
		_g164 = newOwnerName;
		_g165 = _g3019._g3028(ownerText);
		_g170._g470(context);
		// After the context is applied to _g170, _g469 runs as well when _g3402 accepts the new
		// owner name.
		if (_g4548._g4317._g3402(newOwnerName))
		{
			_g170._g469();
		}
	}
	public bool ConvertGlobalReference(ref string code, ref int position, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		// Nothing is converted when the base flag is set or _g554 is empty. The owner name matched
		// against "System." by _g1083._g1089 selects SystemAssemblyCode instead of UserCode.
		if (!Copyright_LorriVik_g461 && _g554.Length > 0)
		{
			_g444 codeKind;
			if (_g1083._g1089(_g164, "System."))
			{
				codeKind = _g444.SystemAssemblyCode;
			}
			else
			{
				codeKind = _g444.UserCode;
			}
			string qualifier;
			int statementStart;
			int statementEnd;
			string typeArguments;
			// The && chain short-circuits in order. _g3170 fills qualifier, the statement bounds
			// and type arguments. _g3174 must accept the occurrence in global scope. Only then
			// does ConvertReference rewrite it, using those out values. Because position is passed
			// by ref, shifts caused by the rewrite reach the caller.
			if (_g3162._g3170(code, Copyright_LorriVik_g861, position, _g170, out qualifier, out statementStart, out statementEnd, out typeArguments) && _g3162._g3174(code, Copyright_LorriVik_g861, position, Scope.Global, _g463, _g164, _g165, Copyright_LorriVik_g1061, qualifier, scopeText, _g170, isStatement, codeKind, _g173, _g177, _g1067, false, false) && ConvertReference(ref code, Copyright_LorriVik_g861, qualifier, typeArguments, context, lines, lineIndex, ref currentLine, ref statementStart, ref position, ref statementEnd))
			{
				return true;
			}
		}
		return false;
	}
	public void ConvertClassLevelReferences(ref string code, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		// The search from index 0 is only a presence test. The scan itself happens in
		// ConvertAllReferences.
		if (!Copyright_LorriVik_g461 && Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
		{
			ConvertAllReferences(ref code, Copyright_LorriVik_g861, Scope.ClassLevel, scopeText, isStatement, lines, lineIndex, ref currentLine, context);
		}
	}
	public void ConvertReferences(ref string code, string classScopeText, string globalScopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		if (Copyright_LorriVik_g461)
		{
			return;
		}
		// _g463 picks class scope with classScopeText, _g1059 or _g1060 picks global scope with
		// globalScopeText, and any other symbol leaves the code untouched.
		if (_g463)
		{
			if (Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
			{
				ConvertAllReferences(ref code, Copyright_LorriVik_g861, Scope.ClassLevel, classScopeText, isStatement, lines, lineIndex, ref currentLine, context);
				return;
			}
		}
		else if (_g1059 || _g1060)
		{
			if (Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
			{
				ConvertAllReferences(ref code, Copyright_LorriVik_g861, Scope.Global, globalScopeText, isStatement, lines, lineIndex, ref currentLine, context);
				return;
			}
		}
	}
	public bool ConvertThisReference(ref string code, int position, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		string qualifier;
		int statementStart;
		int statementEnd;
		string typeArguments;
		// Uses the _g628 constant in place of the member name, always class scope and UserCode.
		// position is a value parameter here, so shifts made by ConvertReference stay local.
		if (_g3162._g3170(code, _g628.Copyright_LorriVik_g676, position, _g170, out qualifier, out statementStart, out statementEnd, out typeArguments) && _g3162._g3174(code, _g628.Copyright_LorriVik_g676, position, Scope.ClassLevel, _g463, _g164, _g165, Copyright_LorriVik_g1061, qualifier, scopeText, _g170, isStatement, _g444.UserCode, _g173, _g177, _g1067, false, false) && ConvertReference(ref code, _g628.Copyright_LorriVik_g676, qualifier, typeArguments, context, lines, lineIndex, ref currentLine, ref statementStart, ref position, ref statementEnd))
		{
			return true;
		}
		return false;
	}
	public bool ConvertBaseReference(ref string code, int position, string ownerName, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		string qualifier;
		int statementStart;
		int statementEnd;
		string typeArguments;
		// Also requires the symbol's owner to equal ownerName, and checks the owner before any
		// parsing.
		if (_g164 == ownerName && _g3162._g3170(code, _g628.Copyright_LorriVik_g631, position, _g170, out qualifier, out statementStart, out statementEnd, out typeArguments) && _g3162._g3174(code, _g628.Copyright_LorriVik_g631, position, Scope.ClassLevel, _g463, _g164, _g165, Copyright_LorriVik_g1061, qualifier, scopeText, _g170, isStatement, _g444.UserCode, _g173, _g177, _g1067, false, false) && ConvertReference(ref code, _g628.Copyright_LorriVik_g631, qualifier, typeArguments, context, lines, lineIndex, ref currentLine, ref statementStart, ref position, ref statementEnd))
		{
			return true;
		}
		return false;
	}
	public bool ConvertReferenceAt(ref string code, string memberName, int startIndex, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		if (!Copyright_LorriVik_g461 && _g554.Length > 0)
		{
			// Only the first occurrence at or after startIndex is tried. If none is found, -1 is
			// passed on to _g3170.
			int position = Copyright_LorriVik_g3466._g3519(code, memberName, startIndex, false, true);
			string qualifier;
			int statementStart;
			int statementEnd;
			string typeArguments;
			if (_g3162._g3170(code, memberName, position, _g170, out qualifier, out statementStart, out statementEnd, out typeArguments) && _g3162._g3174(code, memberName, position, Scope.ClassLevel, _g463, _g164, _g165, Copyright_LorriVik_g1061, qualifier, scopeText, _g170, isStatement, _g444.UserCode, _g173, _g177, _g1067, false, false) && ConvertReference(ref code, memberName, qualifier, typeArguments, context, lines, lineIndex, ref currentLine, ref statementStart, ref position, ref statementEnd))
			{
				return true;
			}
		}
		return false;
	}
	public void ConvertAllReferences(ref string code, string memberName, Scope scope, string scopeText, bool isStatement, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, _g4504.Copyright_LorriVik_g4506 context)
	{
		_g444 codeKind;
		if (_g1083._g1089(_g164, "System."))
		{
			codeKind = _g444.SystemAssemblyCode;
		}
		else
		{
			codeKind = _g444.UserCode;
		}
		// Starting at -1 makes the first search begin at index 0. Each later search starts one
		// past the position that ConvertReference has already adjusted for inserted text, so
		// rewritten text before that point is not scanned again.
		int position = -1;
		while ((position = Copyright_LorriVik_g3466._g3519(code, memberName, position + 1, false, true)) > -1)
		{
			// The App._g58 check is made before each occurrence and stops the scan, leaving the
			// occurrences handled so far already rewritten.
			if (App._g58)
			{
				return;
			}
			string qualifier;
			int statementStart;
			int statementEnd;
			string typeArguments;
			if (_g3162._g3170(code, memberName, position, _g170, out qualifier, out statementStart, out statementEnd, out typeArguments) && _g3162._g3174(code, memberName, position, scope, _g463, _g164, _g165, Copyright_LorriVik_g1061, qualifier, scopeText, _g170, isStatement, codeKind, _g173, _g177, _g1067, false, false))
			{
				ConvertReference(ref code, memberName, qualifier, typeArguments, context, lines, lineIndex, ref currentLine, ref statementStart, ref position, ref statementEnd);
				// An unqualified class-level occurrence whose name is still at position after the
				// rewrite gets a further pass through _g4670._g4317._g4699.
				if (qualifier.Length == 0 && scope == Scope.ClassLevel && position < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, position, memberName, false, true, true))
				{
					_g4670._g4317._g4699(ref code, position, scopeText, lines, lineIndex, ref currentLine, isStatement, context);
				}
			}
		}
	}
	/// <summary>
	/// Runs up to four stages in order: member type, call arguments, property access, and rename.
	/// Each later stage checks that memberName is still at position, because earlier stages can
	/// move it. Returns false only when no parenthesis is found, argument parsing fails, the
	/// re-search after a hoisted declaration fails, or the occurrence is the context's own
	/// unqualified member. Otherwise it returns true.
	/// </summary>
	public bool ConvertReference(ref string code, string memberName, string qualifier, string typeArguments, _g4504.Copyright_LorriVik_g4506 context, System.Collections.Generic.List<string> lines, int lineIndex, ref int currentLine, ref int statementStart, ref int position, ref int statementEnd)
	{
		if (MemberType != null)
		{
			if (!_g462 || HasGetter)
			{
				if (_g169 && typeArguments.Length == 0 && Copyright_LorriVik_g171 > 0)
				{
					// For a generic member called without explicit type arguments, _g3019._g3022
					// infers them from the call between position and statementEnd.
					typeArguments = _g3019._g3022(code, position, statementEnd, _g173);
				}
				string fullTypeName = MemberType.Copyright_LorriVik_g3926;
				string typeQualifier = MemberType._g3928;
				string typeSuffix = MemberType._g392;
				_g4619 resolvedType;
				// When _g3023 substitutes the type arguments into the name, qualifier and suffix,
				// a new _g4619 is built from the result. Otherwise the stored MemberType is used
				// unchanged.
				if (_g3019._g3023(typeArguments, MemberType._g1017, qualifier, ref fullTypeName, ref typeQualifier, ref typeSuffix, true))
				{
					string shortTypeName = Copyright_LorriVik_g4721._g4727(fullTypeName);
					resolvedType = new _g4619(fullTypeName, shortTypeName, typeQualifier, typeSuffix, false, false, false, false, new Copyright_LorriVik_g971(), false, false);
				}
				else
				{
					resolvedType = MemberType;
				}
				int previousStart = statementStart;
				_g4619._g4658(resolvedType, ref code, ref statementStart, ref statementEnd, lines, lineIndex, ref currentLine, context._g4507, context);
				// _g4658 may insert text before the statement and move statementStart, so position
				// moves by the same amount. For example, a start moving from 10 to 25 shifts
				// position from 40 to 55.
				position = position + (statementStart - previousStart);
			}
		}
		if (_g173 != null && position < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, position, memberName, false, true, true))
		{
			int openParen = Copyright_LorriVik_g3641._g3678(code, position, memberName, out typeArguments);
			if (openParen == -1)
			{
				return false;
			}
			string argumentText = _g410.Copyright_LorriVik_g416(code, openParen);
			if (argumentText.Length > 0)
			{
				bool changed = false;
				System.Collections.Generic.List<int> argumentPositions;
				bool failed;
				// _g1574 may rewrite the argument text itself. If it reports failure, the whole
				// reference is abandoned and false is returned.
				if (_g1544._g1574(ref argumentText, Copyright_LorriVik_g171, _g173, out argumentPositions, out failed))
				{
					changed = true;
				}
				else if (failed)
				{
					return false;
				}
				string[] arguments = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(argumentText, ',', false);
				string newArguments = "";
				for (int argumentIndex = 0; argumentIndex < arguments.Length; argumentIndex++)
				{
					if (argumentIndex > 0)
					{
						newArguments += ", ";
					}
					string argument = arguments[argumentIndex].Trim();
					Copyright_LorriVik_g4661 argumentConverter;
					string parameterType;
					string parameterQualifier;
					string parameterSuffix;
					// An argument made of exactly three space-separated parts, the _g628 keyword
					// constant then a type and a name, is an inline declaration. It is hoisted
					// into a separate "Type name;" statement, and the argument keeps only the
					// keyword and the final name.
					if (context._g4507 != null && _g1083._g1089(argument, _g628.Copyright_LorriVik_g661 + " "))
					{
						string[] parts = Copyright_LorriVik_g3466.Copyright_LorriVik_g3516(argument, ' ', false);
						if (parts.Length == 3)
						{
							changed = true;
							string declaredType = parts[1].Trim();
							string variableType;
							string variableQualifier;
							string variableSuffix;
							// "var" takes the parameter's declared type at the same index, so the
							// hoisted declaration gets an explicit type.
							if (declaredType == "var")
							{
								declaredType = _g173[argumentIndex].Copyright_LorriVik_g391 + _g173[argumentIndex]._g393 + _g173[argumentIndex]._g392;
								variableType = _g173[argumentIndex].Copyright_LorriVik_g391;
								variableQualifier = _g173[argumentIndex]._g393;
								variableSuffix = _g173[argumentIndex]._g392;
							}
							else
							{
								Copyright_LorriVik_g3641._g3680(declaredType, out variableType, out variableQualifier, out variableSuffix);
							}
							string variableName = parts[2].Trim();
							int variableLevel;
							// The variable's level is one less than the current context depth when
							// _g1582._g1625 accepts the code.
							if (_g1582._g1625(code))
							{
								variableLevel = context._g4508.Count - 1;
							}
							else
							{
								variableLevel = context._g4508.Count;
							}
							_g4608 variable = _g4670._g4317._g4680(variableName, variableType, false, variableLevel, false, variableQualifier, variableSuffix, false, false, false, false, false, variableType, false, false);
							string finalName = variable._g4587.Length > 0 ? variable._g4587 : variableName;
							argument = _g628.Copyright_LorriVik_g661 + " " + finalName;
							arguments[argumentIndex] = argument;
							_g3640 declarationPoint = Copyright_LorriVik_g3641._g3722(code);
							string declaration = declaredType + " " + finalName + ";";
							declaration = _g4504._g4537(declaration, true, null, false);
							bool inserted;
							Copyright_LorriVik_g3641._g3723(ref code, declarationPoint, context._g4507, declaration, lines, lineIndex, out inserted, context, "", "");
							// Inserting the declaration shifts the text, so the member is searched
							// for again past its old position. The parenthesis and statementEnd
							// (the matching close parenthesis plus one) are then recomputed.
							if (inserted)
							{
								position = Copyright_LorriVik_g3466._g3523(code, memberName, position + memberName.Length, true);
								if (position == -1)
								{
									return false;
								}
								openParen = Copyright_LorriVik_g3641._g3678(code, position, memberName);
								statementEnd = _g410._g418(code, openParen) + 1;
							}
						}
					}
					// At the last declared parameter of a member whose _g170._g174 is set, all
					// remaining arguments are wrapped into one array. Wrapping happens when there
					// are more arguments than parameters, or when a single final argument is not
					// an array, std::vector or array-suffixed type. For example, with two
					// parameters, f(a, 1, 2, 3) becomes f(a, std::vector<T> { 1, 2, 3 }) when
					// _g1453 is set.
					if (_g170._g174 && argumentIndex == Copyright_LorriVik_g171 - 1)
					{
						bool wrapInArray = false;
						Copyright_LorriVik_g4661 elementConverter;
						if (arguments.Length > Copyright_LorriVik_g171)
						{
							wrapInArray = true;
						}
						else if (arguments.Length == Copyright_LorriVik_g171)
						{
							string argumentTypeName;
							string argumentTypeArguments;
							string argumentArraySuffix;
							if (_g3930._g148(argument, out argumentTypeName, out argumentTypeArguments, out argumentArraySuffix, false, false))
							{
								if (argumentArraySuffix.Length == 0 && argumentTypeName != "array" && argumentTypeName != "std::vector")
								{
									wrapInArray = true;
								}
							}
							else
							{
								wrapInArray = true;
							}
						}
						if (wrapInArray)
						{
							if (Options._g1402._g1453)
							{
								newArguments = newArguments + "std::vector<" + _g173[argumentIndex].Copyright_LorriVik_g391 + "> { ";
							}
							else
							{
								newArguments = newArguments + _g628._g657 + " " + _g173[argumentIndex].Copyright_LorriVik_g391 + "[] {";
							}
							changed = true;
						}
						// Every remaining argument goes through the element converter. The loop
						// then breaks, because all arguments have been consumed.
						elementConverter = new Copyright_LorriVik_g4661(_g173[_g172].Copyright_LorriVik_g391, _g173[_g172]._g393, "");
						for (int remainingIndex = argumentIndex; remainingIndex < arguments.Length; remainingIndex++)
						{
							if (remainingIndex > argumentIndex)
							{
								newArguments += ", ";
							}
							string remainingArgument = arguments[remainingIndex].Trim();
							elementConverter.Copyright_LorriVik_g4666(ref remainingArgument, false);
							newArguments += remainingArgument;
						}
						if (!wrapInArray)
						{
							break;
						}
						newArguments += " }";
						break;
					}
					// A leading "in " is dropped from the argument.
					if (_g1083._g1089(argument, "in "))
					{
						argument = argument.Substring("in ".Length);
						changed = true;
					}
					parameterType = _g173[argumentIndex].Copyright_LorriVik_g391;
					parameterQualifier = _g173[argumentIndex]._g393;
					parameterSuffix = _g173[argumentIndex]._g392;
					// Generic substitution builds a per-argument converter, with _g1290 reshaping
					// suffixed types in vector mode. Otherwise the parameter's own _g4503 is used,
					// which may be null.
					if (_g3019._g3023(typeArguments, _g173[argumentIndex]._g1017, qualifier, ref parameterType, ref parameterQualifier, ref parameterSuffix, false))
					{
						if (Options._g1402._g1453 && parameterSuffix.Length > 0)
						{
							_g1290.Copyright_LorriVik_g1366(ref parameterSuffix, ref parameterType, ref parameterQualifier);
						}
						argumentConverter = new Copyright_LorriVik_g4661(parameterType, parameterQualifier, parameterSuffix);
					}
					else
					{
						argumentConverter = _g173[argumentIndex]._g4503;
					}
					if (argumentConverter != null && argumentConverter.Copyright_LorriVik_g4666(ref argument, false))
					{
						changed = true;
					}
					newArguments += argument;
				}
				// The text is rewritten only when some argument changed. Everything strictly
				// between the parentheses is replaced, so with openParen 5 and closeParen 12,
				// seven characters starting at 6 are replaced.
				if (changed)
				{
					int closeParen = _g410._g418(code, openParen);
					if (closeParen > -1)
					{
						code = _g1083._g1085(code, openParen + 1, closeParen - openParen - 1, newArguments);
					}
				}
			}
		}
		if (_g462 && !Options._g902._g919 && position < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, position, memberName, false, true, true))
		{
			// An unqualified reference to the context's own member name (_g4517) is left alone and
			// reported as false.
			if (context._g4530 && qualifier.Length == 0 && memberName == context._g4517)
			{
				return false;
			}
			// Assignment handling through _g4423 runs before the getter rewrite, and it may change
			// position and the statement bounds by ref.
			if (HasSetter)
			{
				Copyright_LorriVik_g4386._g4423(ref code, memberName, ref statementStart, ref position, ref statementEnd, qualifier, lines, ref currentLine, context._g4507, _g463, context);
			}
			if (!MemberType._g4645 || Options._g902._g912)
			{
				if (!MemberType._g3923 || Copyright_LorriVik_g1761._g1768(code, memberName, position))
				{
					string getterName;
					if (HasGetter)
					{
						getterName = _g3060._g3079(memberName);
					}
					else
					{
						getterName = "";
					}
					string setterName;
					if (HasSetter)
					{
						setterName = _g3060._g3082(memberName);
					}
					else
					{
						setterName = "";
					}
					_g3292._g3299(ref code, memberName, setterName, getterName, position);
				}
			}
		}
		// Rename stage. An unqualified name that _g3589 or _g3591 flags gets an owner prefix:
		// "_g554::" for _g463 symbols and the _g628 constant with "->" otherwise.
		if (!Copyright_LorriVik_g461 && NewName.Length > 0 && !_g462 && position < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, position, memberName, false, true, true))
		{
			string ownerPrefix = "";
			if (NewName.Length > 0)
			{
				if (qualifier.Length == 0)
				{
					if (_g4670._g4317._g3589(NewName) || _g4670._g4317.Copyright_LorriVik_g3591(Copyright_LorriVik_g861, NewName))
					{
						if (_g463)
						{
							ownerPrefix = _g554;
						}
						else
						{
							ownerPrefix = _g628.Copyright_LorriVik_g676;
						}
					}
				}
				// The name is replaced first. The prefix is then inserted at the same position,
				// and position is advanced past it. For example, renaming to bar at 20 with owner
				// Foo gives Foo::bar, with position at 25.
				code = _g1083._g1085(code, position, memberName.Length, NewName);
			}
			if (ownerPrefix.Length > 0)
			{
				if (_g463)
				{
					code = code.Insert(position, ownerPrefix + "::");
					position = position + (ownerPrefix + "::").Length;
				}
				else
				{
					code = code.Insert(position, ownerPrefix + "->");
					position = position + (ownerPrefix + "->").Length;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Replaces the parameter list with a new list holding each element's _g975 and calls a method
	/// on each. A null or empty list is left as it is.
	/// </summary>
	public void CloneParameters()
	{
		if (_g173 == null || _g173.Count == 0)
		{
			return;
		}
		System.Collections.Generic.List<_g4502> clonedParameters = new System.Collections.Generic.List<_g4502>();
		for (int parameterIndex = 0; parameterIndex < _g173.Count; parameterIndex++)
		{
			_g4502 clone = _g173[parameterIndex]._g975;
			clonedParameters.Add(clone);
			clone.Copyright_LorriVik_g1026();
		}
		_g173 = clonedParameters;
	}
	public void RefreshMemberType()
	{
		// Rebuilds MemberType from the type text that _g4548 holds for index _g862. This assumes
		// MemberType is non-null, and a negative index or empty text keeps the current type.
		if (MemberType._g1017._g862 > -1)
		{
			string typeText = _g4548._g4317._g1050(MemberType._g1017._g862);
			if (typeText.Length > 0)
			{
				string fullTypeName;
				string typeQualifier;
				string typeSuffix;
				Copyright_LorriVik_g3641._g3680(typeText, out fullTypeName, out typeQualifier, out typeSuffix);
				string shortTypeName = Copyright_LorriVik_g4721._g4727(fullTypeName);
				MemberType = new _g4619(fullTypeName, shortTypeName, typeQualifier, typeSuffix, false, false, false, false, new Copyright_LorriVik_g971(), false, false);
			}
		}
	}
}
