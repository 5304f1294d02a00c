// The options store that part 001's option classes read and write: the program's options file.
global using OptionsStore = WelvaRex;
global using HelpManager = Common;
global using StringConversionType = CSharpToCPlusPlus.StdStringType;
global using FieldInitializerPlacement = CSharpToCPlusPlus.InstanceFieldOption;
global using frmGetName = ConverterForms.frmItemName;
global using StringFunctions = StringUtils;
global using SharedForms = MsgBox;
global using LanguageKeywords = Common;
global using SharedCommonDialog = Common;
global using MainForm = frmMain;
global using DialogHelper = Common;
global using AssemblyHelper = WelvaRex;
global using ProjectGroups = WelvaRex;
global using Utility = Common;
global using FormSettings = WindowSettings;
global using frmAddProject = CSharpToCPlusPlus.frmAddProjectToGroup;
