// INTERIM: the engine passes that the second pass (ConversionLogic) and the snippet conversion call.
// Their work is the family-B line passes (_g3930 = TypeConverter.FindTypes, _g389, _g475, _g3489),
// which do not compile yet; each member here stops the conversion with NotImplementedException
// until those files are joined and this file is deleted.
using System;
using System.Collections.Generic;
using System.Text;

namespace CPlusPlusToCSharpConverter
{
    internal enum TypeNameReplacementCategory
    {
        TypesAndStaticMembers,
        BaseClasses,
        Members,
        BaseClassMembers,
        FieldInitializers
    }

    internal sealed class NamespaceNeededTypes : HashSet<string>
    {
        public bool _g2888(ref string line, List<string> pendingLines, bool insideCondition, out bool keep)
        {
            keep = true;
            return false;
        }
    }

    internal static class PendingEngine
    {
        public static NotImplementedException NotBuilt(string pass) =>
            new NotImplementedException("The C++ to C# engine pass '" + pass + "' (family B: _g3930, _g389, _g475, _g3489) is not in this build yet.");
    }

    internal static class CacheManager
    {
        public static void FindIncludedSymbols() => throw PendingEngine.NotBuilt("included symbols");

        public static void ClearCache(string outputDirectory) => throw PendingEngine.NotBuilt("included symbols");
    }

    internal static class MathTracker
    {
        public static void ResetNecessaryIMath() => throw PendingEngine.NotBuilt("math helpers");
    }

    internal static class Preprocessor
    {
        public static string ProcessPreprocessorDirectives(List<string> lines, bool isSnippet, bool isNested, string fileName, string sourceDirectory,
            ref bool needsISplittableArray, NamespaceNeededTypes namespaceNeededTypes, IncludedNamespaceTypeNameList namespaceTypeNameList) =>
            throw PendingEngine.NotBuilt("preprocessor directives");

        public static string NormalizeText(string code, string fileName) => throw PendingEngine.NotBuilt("preprocessor directives");
    }

    internal static class NamespaceMapper
    {
        public static void ProcessTypeNameReplacements(string code, TypeNameReplacementCategory category, bool isSnippet, bool needsISplittableArray, string fileName) =>
            throw PendingEngine.NotBuilt("type name replacements");
    }

    internal static class TypeConverter
    {
        public static string FindTypes(string code, bool isNested, bool updateIndent, bool insideMethod, bool needsISplittableArray, string fileName,
            HashSet<string> externNamespacesAdded, NamespaceNeededTypes namespaceNeededTypes, IncludedNamespaceTypeNameList namespaceTypeNameList) =>
            throw PendingEngine.NotBuilt("line conversion");

        public static string AddNamespaceImports(string code, HashSet<string> externNamespacesAdded, string fileName, bool isSnippet) =>
            throw PendingEngine.NotBuilt("namespace imports");
    }

    internal static class ConversionGlobals
    {
        public static bool ConvertedMembers => throw PendingEngine.NotBuilt("global members");

        public static IEnumerable<string> MemberOrder => throw PendingEngine.NotBuilt("global members");

        public static string GetConvertedImplementations() => throw PendingEngine.NotBuilt("global members");

        public static void SetConvertedImplementationsAdded() => throw PendingEngine.NotBuilt("global members");

        public static string GetConvertedMember(string key, bool isSnippet) => throw PendingEngine.NotBuilt("global members");

        public static StringBuilder GetCorrectedGlobalsFileHeader(string globalsText) => throw PendingEngine.NotBuilt("global members");
    }

    internal static class PreprocessorCondition
    {
        public static string ConstantsForDefineFile => throw PendingEngine.NotBuilt("define constants");
    }

    internal static class FilteredNamespaceToClassName
    {
        public static IEnumerable<string> Keys => throw PendingEngine.NotBuilt("namespace classes");

        public static void FillInWaitingReplacements(ref string code, string filteredNamespace, string baseIndent) => throw PendingEngine.NotBuilt("namespace classes");

        public static void Clear() => throw PendingEngine.NotBuilt("namespace classes");
    }
}
