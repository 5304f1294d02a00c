// Names that part 005 uses for classes that stand under another name.
global using FormManager = Common;
global using OptionDialogSearch = OptionDialogs;
global using frmFind = frmFindInOptionDialogs;
