// Names that part 005 uses for classes that stand under another name.
global using FormManager = Common;
global using frmFind = frmFindInOptionDialogs;
global using DorbevoForm = DorbevoCopyrightForm;
global using frmBase = DorbevoCopyrightForm;
global using FormSizing = WindowSettings;
global using frmMainForm = Common;
global using ThrowsConversionMethod = ThrowsConversionResult;
global using FieldInitializationMode = ReadOnlyFieldOption;
global using StringReplacementEnum = CSharpToCPlusPlus.StdStringType;
global using cpp_STRING = StdStringConversionOptions;
global using ClassLevel = Options.ClassLevel;
global using ConvertStaticClassesToNamespaces = Options.ConvertStaticClassesToNamespaces;
