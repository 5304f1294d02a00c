// Other names under which part 004's forms and options reach the program's classes and its own enums.
global using DialogBase = DorbevoCopyrightForm;
global using RegionOption = CSharpToPython.Region;
global using DotNetCodeAssembly = CSharpToCPlusPlus.AssemblyLanguage;
global using NameConversion = NamingCase;
