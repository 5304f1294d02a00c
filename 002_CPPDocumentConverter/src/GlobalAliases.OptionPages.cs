// The names that OptionsPages.CreateOptionsForm gives the option pages.
global using DiagnosticOptionsForm = DiagnosticOptionsDialog;
global using SnippetSyntaxColoringForm = frmSnippetSyntaxColors;
global using SnippetFontsForm = frmSnippetFonts;
global using CustomStringReplacementsForm = frmCustomStringReplacements;
global using TypeAndMemberReplacementsForm = frmTypeAndMemberReplacements;
global using NamingConventionsForm = frmNamingConventions;
global using WhiteSpaceFormattingOptionsForm = WhiteSpaceFormattingForm;
global using ConversionMessageOptionsForm = frmMessageActivation;
global using FileEncodingOptionsForm = frmFileEncoding;
global using LibraryFreeFunctionReplacementsForm = frmFreeFunctionReplacements;
global using HeaderFileOptionsForm = frmHeaderFiles;
global using SystemHeadersForm = frmSystemHeaders;
global using MiscellaneousOptionsForm = Copyright_LorriVik.frmMiscOptions;
global using AdditionsAndOmissionsForm = frmAdditionsAndOmissions;
global using StructTypesForm = frmStructTargets;
