// The names that the conversion engine uses for classes that stand under other names.
global using ConversionProcessRecorder = CSharpToCPlusPlus.ConversionProcessRecorder;
global using SettingsStore = WelvaRex;
global using ConversionLogic = CPlusPlusToCSharpConverter.ConversionLogic;
global using SecondPassRunner = CPlusPlusToCSharpConverter.SecondPassRunner;
global using FolderConversion = ConversionProcess;
global using MessageBoxFx = MsgBox;
global using TextFinder = CodeSearcher;
global using FindTarget = CodeVersion;
global using UIHelper = Common;
global using UiHelper = Common;
global using TextUtility = StringUtils;
global using IncludedNamespaceTypeNameList = MacroDefinitions;
global using NamespaceNeededTypes = CPlusPlusToCSharpConverter.NamespaceNeededTypes;
global using TypeConverter = LineConverter;
global using TypeNameReplacementCategory = ResolutionStage;
global using OperatorPrecedence = CSharpToPython.OperatorPrecedence;
