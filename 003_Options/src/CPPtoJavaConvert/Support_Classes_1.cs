using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CPPtoJavaConvert
{
    /// <summary>
    /// Class keeping track of the package usage.
    /// </summary>
    static class PackageAccessTracker
    {
        static Dictionary<string, List<string>> PackagesToAccessedTypes
            = new Dictionary<string, List<string>>();

        public static void Clear()
        {
            PackagesToAccessedTypes.Clear();
        }

        /// <summary>
        /// Returns null, not an empty list, for a package never recorded, so callers must check for
        /// null. The returned list is the stored one, so changes to it change the tracker.
        /// </summary>
        public static List<string> GetAccessedTypes(string Package)
        {
            if (PackagesToAccessedTypes.ContainsKey(Package))
                return PackagesToAccessedTypes[Package];
            return null;
        }

        /// <summary>
        /// Records every dotted prefix of the used type as a package,
        /// together with the rest of the name after it.
        /// </summary>
        /// <param name="TypeUsed"></param>
        public static void AddTypeUsed(string TypeUsed)
        {
            // An empty name is skipped; a name without dots records nothing, since only text
            // before a dot counts as a package.
            if (TypeUsed.Length > 0)
            {
                //for each string in the list seperated by '.'
                int IndexOfDot = -1;
                // Each dot gives one prefix; for example "a.b.C" stores "a" with "b.C" and "a.b"
                // with "C".
                while ((IndexOfDot = TypeUsed.IndexOf('.', IndexOfDot + 1)) > -1)
                {
                    //add to dictionary or as inner
                    string Package = TypeUsed.Substring(0, IndexOfDot);
                    if (!PackagesToAccessedTypes.ContainsKey(Package))
                        PackagesToAccessedTypes.Add(Package, new List<string>());
                    string InnerClass = TypeUsed.Substring(IndexOfDot + 1);
                    if (!PackagesToAccessedTypes[Package].Contains(InnerClass))
                        PackagesToAccessedTypes[Package].Add(InnerClass);
                }
            }
        }
    }

    /// <summary>
    /// A utility class for replacing qualified references to common Java packages by imports.
    /// </summary>
    class UnusedImportRemover
    {
        readonly List<Package> CommonDefaultImports = new List<Package>() {
            new Package("java.util"),
            new Package("java.io"),
            new Package("java.nio.file"),
            new Package("java.time"),
            new Package("java.math")};

        /// <summary>
        /// Unless the code starts with an import statement, this removes the package
        /// qualifier from references to the common Java packages and marks those
        /// packages as needing an import.
        /// </summary>
        /// <param name="_output"></param>
        public void ShortenDefaultPackageReferences(ref string _output)
        {
            // If the text already begins with an import, no qualifiers are removed and no package
            // is marked.
            if (!C_STYLE_REGEX.IsMatchAt(_output, 0, "import ", true, true, true))
            {
                //with each known java package
                foreach (Package p in CommonDefaultImports)
                {
                    // Each package is checked against the text as changed by earlier packages,
                    // because _output is passed by ref and shortened in place.
                    if (IsDefaultImportUsed(ref _output, p.Name))
                        //mark that java package as used
                        p.MarkToBeAdded();
                }
            }
        }

        private bool IsDefaultImportUsed(ref string _output, string PackageName)
        {
            bool Changed = false;

            //after each appearance of the known java package name
            int PackageMatch = -1;
            // Searching again from PackageMatch + 1 is needed because removing the qualifier
            // shifts the text; the type now starts at PackageMatch.
            while ((PackageMatch = C_STYLE_REGEX.IndexOfWord(_output,
                PackageName + ".", PackageMatch + 1, true)) > -1)
            {
                if (App.ConversionCancelled)
                    return false;

                //check if char after the . specialization is upper case
                int IndexAfterPackageDotWord = PackageMatch + PackageName.Length + 1;
                // Only an uppercase letter after the dot is taken as a type, so subpackages such
                // as "java.util.concurrent" are left qualified.
                if (IndexAfterPackageDotWord < _output.Length &&
                    char.IsUpper(_output[IndexAfterPackageDotWord]))
                {
                    //if so then rest of name might be a Java type
                    int IndexOfPackageWord = PackageMatch + (PackageName + ".").Length;
                    string JavaType = SupportCode.GetWordAt(_output, IndexOfPackageWord);

                    // Names that also belong to the preserved word lists or to Java's keywords,
                    // primitive types, classes, interfaces or exceptions keep their qualifier, so
                    // a wildcard import cannot make them ambiguous.
                    if (!PreserveWords.ContainsWord(JavaType, 0) &&
                        !PreserveWords.IsJavaKeyword(JavaType) &&
                        !PreserveWords.IsJavaPrimitiveType(JavaType) &&
                        !PreserveWords.IsJavaClass(JavaType) &&
                        !PreserveWords.IsJavaInterface(JavaType) &&
                        !PreserveWords.IsJavaException(JavaType))
                    {
                        //remove the package qualifier so the type is resolved by the import
                        _output = C_STYLE_REGEX.Truncate(_output, PackageMatch,
                            PackageName.Length + 1, "");
                        Changed = true;
                    }
                }
            }
            // True only if at least one reference lost its qualifier; a cancelled conversion
            // returns false even when some were already removed.
            return Changed;
        }

        /// <summary>
        /// This will write out the list of imports that can be added
        /// at the top of the file being processed, but the list does not contain
        /// imports that are already in the file.
        /// </summary>
        /// <param name="_output"></param>
        /// <returns></returns>
        public string GetImportsToAdd(StringBuilder _output)
        {
            string Imports = "";
            foreach (Package p in CommonDefaultImports)
            {
                if (p.ToBeAdded)
                {
                    string InputString =
                        "import " + p.Name + ".*;";
                    // The last two arguments to IndexOf are passed as false and true; an exact
                    // import line already in the text is not written again.
                    int IndexOneWhenNotFound = C_STYLE_REGEX.IndexOf(_output.ToString(), InputString,
                        0, false, true);

                    if (IndexOneWhenNotFound == -1) //if not already in the imports at the top
                    {
                        // Lines are joined with CRLF, with no separator after the last; the result
                        // is empty when nothing is to be added.
                        if (Imports.Length > 0)
                            Imports += "\r\n";
                        Imports += InputString;
                    }
                }
            }
            return Imports;
        }

        class Package
        {
            public readonly string Name;
            public bool ToBeAdded
            {
                get;
                private set;
            }

            public Package(string PackageName)
            {
                Name = PackageName;
            }

            /// <summary>
            /// The flag is never cleared, so an UnusedImportRemover instance keeps marks from all
            /// earlier calls on it.
            /// </summary>
            public void MarkToBeAdded()
            {
                ToBeAdded = true;
            }
        }
    }
}
