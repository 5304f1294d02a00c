// Other names under which part 001's forms derive from the program's one base form.
global using frmBase = DorbevoCopyrightForm;
global using FormWithWindowState = DorbevoCopyrightForm;
global using _g1149 = DorbevoCopyrightForm;
// The options store that part 001's option classes read and write: the program's options file.
global using OptionsStore = WelvaRex;
