// The names that GUIInformation.CreateForm gives the option dialogs.
global using DiagnosticOptionsForm = frmDiagnostics;
global using SyntaxOptionsForm = frmSnippetSyntaxColors;
global using FontOptionsForm = frmSnippetFonts;
global using FindsAndReplacesForm = frmCustomStringReplacements;
global using TypeAndMemberNamingOptionsForm = frmTypeAndMemberReplacements;
global using NamingOptionsForm = frmNamingConventions;
global using CodeFormattingOptionsForm = WhiteSpaceFormattingForm;
global using MessageOptionsForm = frmMessageActivation;
global using FileEncodingOptionsForm = frmFileEncoding;
global using LibraryFreeFunctionMappingsForm = frmCPlusFreeFunctionReplacements;
global using HeaderFileOptionsForm = frmCPlusSourceHeaderFiles;
global using SystemHeadersForm = frmSystemHeaders;
global using ProjectsAndFilesForm = TargetForms.frmPackageAndFileOptions;
global using MiscellaneousOptionsForm = Copyright_LorriVik.frmMiscOptions;
global using CustomConversionsForm = frmAdditionsAndOmissions;
