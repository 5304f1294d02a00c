internal static class ConversionNotes {
	public static void AddNotes(System.Collections.Generic.Dictionary<NoteKind, NoteInfo> notes) {
		// Texts that include App.ProductName or App.TargetLanguageName are built when this method
		// runs, so the stored messages keep the values those had at that moment.
		notes.Add(NoteKind.CoutBoolAlpha, new NoteInfo("The cout 'boolalpha' manipulator is not converted by " + App.ProductName + ":", NoteCategory.ToDo, true));
		notes.Add(NoteKind.CoutNoBoolAlpha, new NoteInfo("The cout 'noboolalpha' manipulator is not converted by " + App.ProductName + ":", NoteCategory.ToDo, true));
		notes.Add(NoteKind.CoutOct, new NoteInfo("The cout 'oct' manipulator is not converted by " + App.ProductName + ":", NoteCategory.ToDo, true));
		notes.Add(NoteKind.DefineConstantsPreprocessorFlags, new NoteInfo("Check to ensure that the necessary preprocessor flags are defined:", NoteCategory.ToDo, false));
		// std::sort expects a boolean less-than test, whereas a .NET Comparison returns a
		// negative, zero or positive number, so the two cannot be swapped directly.
		notes.Add(NoteKind.NoEquivalentToCompareParameterOfStandardSort, new NoteInfo("The 'Compare' parameter of std::sort produces a boolean value, while the .NET Comparison parameter produces a tri-state result:", NoteCategory.ToDo, true));
		// These two kinds form a pair: this one applies when the contract-attribute option is off,
		// and the next one applies when the attributes were converted.
		notes.Add(NoteKind.ContractAttributesNotConverted, new NoteInfo("The contract attributes 'expects' and 'ensures' are not converted by " + App.ProductName + " unless you select the option to convert these:", NoteCategory.ToDo, true));
		notes.Add(NoteKind.ContractAttributesConverted, new NoteInfo("The contract attributes 'expects' or 'ensures' were converted by " + App.ProductName + ", but will require project-level adjustments to be effective:", NoteCategory.ToDo, true));
		notes.Add(NoteKind.EnterTheDllNameInTheAttribute, new NoteInfo("Enter the dll name in the following attribute:", NoteCategory.ToDo, true));
		notes.Add(NoteKind.NoEquivalentToCPlus11UserDefinedLiterals, new NoteInfo("There is no equivalent in " + App.TargetLanguageName + " to C++11 user-defined literals:", NoteCategory.ToDo, false));
		notes.Add(NoteKind.AnonymousNamespace, new NoteInfo(App.TargetLanguageName + " does not allow anonymous namespaces:", NoteCategory.Note, false));
		notes.Add(NoteKind.FormatSpecifierCannotBeTranslated, new NoteInfo("The following line has a C format specifier which cannot be directly translated to " + App.TargetLanguageName + ":", NoteCategory.ToDo, true));
		notes.Add(NoteKind.FormatSpecifierZeroPaddingWithMinimumWidth, new NoteInfo("Zero padding is not converted when combined with a minimum width specifier:", NoteCategory.ToDo, true));
		notes.Add(NoteKind.NoEquivalentToFreeLibrary, new NoteInfo("There is no " + App.TargetLanguageName + " equivalent to 'FreeLibrary':", NoteCategory.Note, false));
		// This is the only entry in the Warning category.
		notes.Add(NoteKind.ConstDelegates, new NoteInfo("'const' delegates are not available in " + App.TargetLanguageName + ":", NoteCategory.Warning, true));
		notes.Add(NoteKind.FunctionPointerContainedUnconvertedModifier, new NoteInfo("The original C++ function pointer contained an unconverted modifier:", NoteCategory.ToDo, true));
	}
}
