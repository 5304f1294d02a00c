// Namespaces that part 001's files import and that hold nothing of their own in this program.
namespace LorriVik.SpecialCases { }
namespace CSharpToCPlusPlusConverter.Controller { }
