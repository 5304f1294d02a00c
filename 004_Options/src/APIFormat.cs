/*
 * Lists name casing styles; None is last, so default(APIFormat) is LowerCamelCase.
 */
namespace CSharpToPython;
internal enum APIFormat { LowerCamelCase, UpperCamelCase, SnakeCase, AllCaps, None }
