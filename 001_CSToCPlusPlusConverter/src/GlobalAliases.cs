// The options store that part 001's option classes read and write: the program's options file.
global using OptionsStore = WelvaRex;
