/*
 * Keeps a static catalogue of namespaces with the types and static members each holds. It also
 * keeps per-file state: which namespaces or types using directives have brought in, and which type
 * aliases they create. AddType fills the catalogue. RegisterUsing classifies a using name as a
 * namespace or a type and records it in usedNamespaces; for type usings, TryAddUsingType builds a
 * UsingAlias. ApplyAliases, RestoreAliases and RemoveQualifiers then rewrite converted lines from
 * that state. Clear drops the per-file state, while Reset drops catalogue entries whose names lack
 * the System, Microsoft.Win32, Microsoft.VisualBasic or Microsoft.SqlServer prefixes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Scripting;

namespace Scripting
{
    internal static class NamespaceRegistry
    {
        /// <param name="typeName">e.g. FileStream</param>
        /// <returns>List of namespaces containing the type, e.g. System.IO.</returns>
        public static List<string> GetNamespacesContaining(string typeName)
        {
            // Scans every registered namespace. Order follows dictionary enumeration, and the list
            // is empty when no namespace holds the type.
            List<string> result = new();

            foreach (string ns in registry.Keys)
            {
                if (registry[ns].ContainsType(typeName))
                {
                    result.Add(ns);
                }
            }

            return result;
        }

        public static IEnumerable<string> GetStaticMembers(string ns)
        {
            // An unregistered namespace yields a new empty list rather than null.
            if (registry.ContainsKey(ns))
            {
                return registry[ns].StaticMembers;
            }
            else
            {
                return new List<string>();
            }
        }

        public static void RegisterUsing(string name)
        {
            RegisterUsing(name, false, out _, out _, out _, out _);
        }

        /// <summary>
        /// alreadyUsed is true when nothing new was recorded. A forward declaration is still
        /// classified and may create an alias through TryAddUsingType, but usedNamespaces is left
        /// unchanged.
        /// </summary>
        public static void RegisterUsing(string name, bool isForwardDeclaration, out bool alreadyUsed, out bool isNamespace, out bool isTypeUsing, out string typeNamespace)
        {
            alreadyUsed = false;
            isNamespace = IsNamespace(name);

            if (isNamespace)
            {
                isTypeUsing = false;
                typeNamespace = "";
            }
            else
            {
                isTypeUsing = TryAddUsingType(name, isForwardDeclaration, out typeNamespace);
            }

            // I.e. not a forward declaration.
            if (!isForwardDeclaration)
            {
                // For a type using such as "A.B.T", the first call records "A.B" and then "A.B.T".
                // A later "A.B.U" finds "A.B" already used and returns with alreadyUsed set, so
                // "A.B.U" itself is not recorded.
                if (isTypeUsing)
                {
                    if (usedNamespaces.Contains(typeNamespace))
                    {
                        // If the using statement exists, and so does the required class name, then we don't need to add the using statement - so return.

                        alreadyUsed = true;
                        return;
                    }
                    else
                    {
                        // If we do not already have the namespace, add it.
                        if (typeNamespace.Length > 0)
                        {
                            usedNamespaces.Add(typeNamespace);
                        }

                        // Add the class name, so we don't add the using statement if this class name is found again, even if its namespace is already there.
                        if (!usedNamespaces.Contains(name))
                        {
                            usedNamespaces.Add(name);
                        }
                    }
                }
                else
                {
                    // A namespace, or a type not recognised by TryAddUsingType, is stored under
                    // its own name exactly once.
                    if (usedNamespaces.Contains(name))
                    {
                        // Either the using statement and/or the forward declaration exists.

                        alreadyUsed = true;
                        return;
                    }

                    // This allows us to skip checking for the same object, and jumping straight to resolving namespace-scope access qualifiers.
                    usedNamespaces.Add(name);
                }
            }
        }

        private static bool ContainsType(string typeName, string ns)
        {
            if (registry.ContainsKey(ns) && registry[ns].ContainsType(typeName))
            {
                return true;
            }

            return false;
        }

        public static void RemoveQualifiers(ref string line)
        {
            // For each used namespace outside System, "ns." is removed wherever a registered type
            // of that namespace follows it. With "A.B" used and T registered, "A.B.T x" becomes "T
            // x". The search then resumes one past the removal point in the shortened line.
            foreach (string ns in usedNamespaces)
            {
                // System is implicit, so it doesn't need a using statement, only namespace-specific ones.

                if (ns != "System" && !StringHelper.StartsWith(ns, "System."))
                {
                    int index = -1;

                    while ((index = CodeText.IndexOfText(line, ns + ".", index + 1, true)) > -1)
                    {
                        string toCheck = QualifiedNames.GetIdentifierAt(line, index + (ns + ".").Length);

                        if (toCheck.Length > 0 && registry.ContainsKey(ns) && registry[ns].ContainsType(toCheck))
                        {
                            line = line.Remove(index, (ns + ".").Length);
                        }
                    }
                }
            }
        }

        private static List<string> GetGenericParameters(string ns, int nameIndex, string typeName)
        {
            return TypeLookup.GetGenericParameters(ns, nameIndex, typeName);
        }

        public static void ApplyAliases(ref string line, bool qualified)
        {
            for (int i = 0; i < aliases.Count; i++)
            {
                aliases[i].ApplyAliases(ref line, qualified);
            }
        }

        public static void RestoreAliases(ref string line)
        {
            for (int i = 0; i < aliases.Count; i++)
            {
                aliases[i].RestoreAliases(ref line);
            }
        }

        private static bool TryAddUsingType(string name, bool isForwardDeclaration, out string foundNamespace)
        {
            foundNamespace = "";

            // Splits a possibly generic name into its base name and its generic-argument text. For
            // a non-generic name the argument text is empty.
            Expressions.SplitGenericName(name, out string arrayVariable, out string rightSide);

            bool z = false;

            int lastPeriod = arrayVariable.LastIndexOf('.');

            if (lastPeriod > -1)
            {
                string ns = arrayVariable.Substring(0, lastPeriod);
                
                if (registry.ContainsKey(ns))
                {
                    // Once the namespace part is registered, the fallback below is skipped even if
                    // the type is not in it; that case returns false with foundNamespace still
                    // set.
                    z = true;
                    foundNamespace = ns;

                    string n = arrayVariable.Substring(lastPeriod + 1);

                    if (registry[ns].ContainsType(n))
                    {
                        // nameIndex is the generic argument count, and 0 for a non-generic name.
                        // It selects the target name and generic parameters for the alias.
                        int nameIndex = rightSide.Length > 0 ? GenericArguments.Count(rightSide) : 0;

                        UsingAlias alias = new(n, rightSide, KnownTypes.GetTargetName(ns, nameIndex, n), GetGenericParameters(ns, nameIndex, n), ns, isForwardDeclaration);

                        if (alias.IsValid)
                        {
                            aliases.Add(alias);
                        }

                        return true;
                    }
                }
            }

            // A name without a registered namespace can still alias when it does not start with
            // "System" and is either a known type of that arity or a non-generic built-in type.
            // Its namespace is recorded as "".
            if (!z && !StringHelper.StartsWith(arrayVariable, "System"))
            {
                int nameIndex = rightSide.Length > 0 ? GenericArguments.Count(rightSide) : 0;

                if (VariableScope.Instance.IsKnownType(arrayVariable, nameIndex) || (nameIndex == 0 && LanguageInfo.IsBuiltInType(arrayVariable)))
                {
                    // We encountered a using directive without a namespace.

                    UsingAlias alias = new(arrayVariable, rightSide, KnownTypes.GetTargetName("", nameIndex, arrayVariable), GetGenericParameters("", nameIndex, arrayVariable), "", isForwardDeclaration);

                    if (alias.IsValid)
                    {
                        aliases.Add(alias);
                    }

                    return true;
                }
            }

            return false;
        }

        public static void Clear()
        {
            usedNamespaces.Clear();
            aliases.Clear();
        }

        public static void Reset()
        {
            HashSet<string> toRemove = new();

            foreach (var ns in registry.Keys)
            {
                if (!StringHelper.StartsWith(ns, "System") &&
                    !StringHelper.StartsWith(ns, "Microsoft.Win32") &&
                    !StringHelper.StartsWith(ns, "Microsoft.VisualBasic") &&
                    !StringHelper.StartsWith(ns, "Microsoft.SqlServer")
                    )
                {
                    toRemove.Add(ns);
                }
            }

            foreach (var ns in toRemove)
            {
                registry.Remove(ns);
            }
        }

        public static bool IsNamespace(string name)
        {
            // C++-style names are converted from "::" to '.' and also tried under "System.", so
            // "IO" matches a registered "System.IO".
            if (App.IsCppConversion)
            {
                return registry.ContainsKey(name.Replace("::", ".")) || registry.ContainsKey("System." + name.Replace("::", "."));
            }
            else
            {
                return registry.ContainsKey(name);
            }
        }

        private sealed class NamespaceContents
        {
            /// <summary>
            /// Types are a set, while static members use a list checked for repeats, so they keep
            /// insertion order.
            /// </summary>
            public void AddType(string typeName)
            {
                if (!types.Contains(typeName))
                {
                    types.Add(typeName);
                }
            }

            public void AddStaticMember(string member)
            {
                if (!staticMembers.Contains(member))
                {
                    staticMembers.Add(member);
                }
            }

            public IReadOnlyList<string> StaticMembers => staticMembers;

            public bool ContainsType(string typeName)
            {
                return types.Contains(typeName);
            }

            private readonly HashSet<string> types = [];
            /// <summary>
            /// Only applicable to C++.
            /// Holds the namespace items that have static fields.
            /// </summary>
            private readonly List<string> staticMembers = [];
        }

        /// <summary>
        /// A null or empty namespace is ignored. staticMember must be non-null because its Length
        /// is read; it defaults to "".
        /// </summary>
        public static void AddType(string ns, string typeName, string staticMember = "")
        {
            if (ns == null || ns.Length == 0)
            {
                return;
            }

            if (!registry.ContainsKey(ns))
            {
                registry.Add(ns, new NamespaceContents());
            }

            registry[ns].AddType(typeName);

            if (staticMember.Length > 0)
            {
                registry[ns].AddStaticMember(staticMember);
            }
        }

        /// <summary>
        /// Holds namespaces and, for type usings, full type names side by side, in insertion order.
        /// </summary>
        private static readonly List<string> usedNamespaces = [];
        private static readonly List<UsingAlias> aliases = [];
        private static readonly Dictionary<string, NamespaceContents> registry = [];

        /// <summary>
        /// Only the last matching entry is removed; earlier repeats, if any, remain.
        /// </summary>
        public static void RemoveUsing(string ns)
        {
            for (int i = usedNamespaces.Count - 1; i >= 0; i--)
            {
                if (usedNamespaces[i] == ns)
                {
                    usedNamespaces.RemoveAt(i);
                    return;
                }
            }
        }

        public static bool IsUsed(string ns)
        {
            return usedNamespaces.Contains(ns);
        }

        /// <remarks>The consumer should not modify this List, and instead use the appropriate IReadOnlyList methods.</remarks>
        public static IReadOnlyList<string> UsedNamespaces => usedNamespaces;
    }
}
