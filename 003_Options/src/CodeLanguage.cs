/*
 * Enumerates six code languages; VBCode, being first, is the default value.
 */
using System.Windows.Forms;
using System.Runtime.Serialization.Json;

internal enum CodeLanguage { VBCode, CPlusCode, JavaCode, CSharpCode, PythonCode, FooCode };
