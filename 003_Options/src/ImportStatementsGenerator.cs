using System.Collections.Generic;
using System.Text;
using System.Linq;

/// <summary>
/// This class generates import statements for commonly used Java import packages - if used in the project but not originally imported.
/// </summary>
internal class ImportStatementsGenerator
{
    /// <summary>
    /// This class encapsulates a commonly used Java package for importing. 
    /// </summary>
    private class JavaPackageForImport
    {
        public readonly string Name; // e.g. "java.util", "java.io", etc. 
        public bool IsUsed { get; private set; } = false; // used indicates that the package qualifier was removed from the code.

        public JavaPackageForImport(string name)
        {
            Name = name;
        }

        public void SetIsUsed()
        {
            IsUsed = true;
        }
    }

    /// <summary>
    /// Each generator instance has its own IsUsed flags, so one instance tracks usage only for the
    /// code it processed.
    /// </summary>
    private List<JavaPackageForImport> CommonImports = new List<JavaPackageForImport>() { new JavaPackageForImport("java.util"), new JavaPackageForImport("java.io"),
        new JavaPackageForImport("java.nio.file"), new JavaPackageForImport("java.time"), new JavaPackageForImport("java.math") };

    /// <summary>
    /// This method removes the qualifiers of the common packages (like "java.util.") from type names in a line that is not an import statement,
    /// and marks each package whose qualifier was removed as used.
    /// </summary>
    /// <param name="str"></param>
    public void RemoveParticles(ref string str)
    {
        // Import lines keep their qualifiers so the original imports stay intact and can be found
        // by GenerateImportStatements.
        if (!StringHelper.MatchesAt(str, 0, "import ", true, true, true))
        {
            foreach (JavaPackageForImport javaPackage in CommonImports)
            {
                if (RemoveParticle(ref str, javaPackage.Name))
                    javaPackage.SetIsUsed();
            }
        }
    }

    /// <summary>
    /// This method removes the given package qualifier wherever it precedes a type name.
    /// </summary>
    private bool RemoveParticle(ref string str, string particle)
    {
        bool particleRemoved = false;
        int periodIndex = -1;
        
        // The search restarts at periodIndex + 1; after a removal the type name has moved to
        // periodIndex, so this still skips past it, and an unremoved match is not found again.
        while ((periodIndex = StringHelper.IndexOfWord(str, particle + ".", periodIndex + 1, true)) > -1)
        {
            // Returning false here leaves the package unmarked even if earlier matches in this
            // line were already removed.
            if (App.AbortAllConversions)
                return false;
            
            int particleIndex = periodIndex + particle.Length + 1;
            
            // Only a following uppercase letter is taken as a type name, so subpackages like
            // "java.util.concurrent" keep their qualifier.
            if (particleIndex < str.Length && char.IsUpper(str[particleIndex]))
            {
                int afterParticleIndex = periodIndex + (particle + ".").Length;
                string token = TokenReplacement.GetToken(str, afterParticleIndex);

                // Tokens that other conversion steps will rename or treat specially keep their
                // qualifier, so those steps still see the full name.
                if (!Helper.Current.IsHtmlElement(token, 0) && !Helper.Current.IsNonType(token) && !Helper.Current.IsMemberFieldToConvertToMemberMethod(token) &&
                    !Helper.Current.IsMemberTypeToConvertToObjectPropUsage(token) && !Helper.Current.HasPrependedWord(token) && !Helper.Current.IsTypeOrMemberNameToConvert(token))
                {
                    // Removes the package and its trailing period, e.g. "java.util.Stack" becomes
                    // "Stack".
                    str = StringHelper.ReplaceAt(str, periodIndex, particle.Length + 1, "");
                    particleRemoved = true;
                }
            }
        }

        return particleRemoved;
    }

    /// <summary>
    /// This method generates import statements for each commonly used Java import package that is used in the project but wasn't itself imported.
    /// </summary>
    /// <param name="convertedCode"></param>
    /// <returns></returns>
    public string GenerateImportStatements(StringBuilder convertedCode)
    {
        string importStatements = "";

        foreach (JavaPackageForImport javaPackage in CommonImports)
        {
            if (javaPackage.IsUsed)
            {
                string packageForImport = "import " + javaPackage.Name + ".*;";

                // An existing wildcard import for the package suppresses the generated one; the
                // search covers the whole converted text.
                if (StringHelper.Find(convertedCode.ToString(), packageForImport, 0, false, true) == -1)
                {
                    // Statements are separated by CRLF without a trailing newline; an empty string
                    // means no imports are needed.
                    if (importStatements.Length > 0)
                        importStatements += "\r\n";
                    
                    importStatements += packageForImport;
                }
            }
        }

        return importStatements;
    }
}
