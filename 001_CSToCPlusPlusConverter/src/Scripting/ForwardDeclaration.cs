/*
 * Represents one type that converted C++ code may either forward declare or pull in by include,
 * and decides which for each line scanned. Process checks whether the type's name appears in the
 * line with a matching namespace qualification. It then works out whether the use needs only a
 * pointer, reference or template-argument context, and hands that to Resolve. Resolve records the
 * result in the declarations dictionary, the includes set or the deferred set. AddInclude also
 * removes any earlier forward declaration or deferral, so an include takes precedence. These
 * collections and the processed list are passed in by the caller and updated in place.
 */
using System;
using System.Collections.Generic;
using Scripting;

namespace Scripting
{
    internal sealed class ForwardDeclaration
    {
        private readonly string typeName;
        private readonly string ownerName;
        private readonly string ownerKey;
        private readonly string ownerPrefix;
        private readonly string namespaceName;
        private readonly string fullNamespace;
        private readonly string fullName;
        private readonly string templatePrefix;
        private readonly bool suppressDeclaration;

        /// <summary>
        /// With type parameters ["K", "V"], templatePrefix becomes "template&lt;typename K,
        /// typename V&gt;"; with null it is "". ns "A.B" and nested "Outer" give fullNamespace
        /// "A.B.Outer" and fullName "A.B.Outer.Item" for type "Item". A dot is only inserted
        /// between non-empty parts, and ns and nested must be non-null.
        /// </summary>
        public ForwardDeclaration(string name, string owner, string prefix, string ns, string nested, bool suppress, List<string> typeParameters)
        {
            typeName = name;
            ownerName = owner;
            ownerKey = NameHelper.ToQualifiedName(ownerName);
            ownerPrefix = prefix;
            namespaceName = ns;
            suppressDeclaration = suppress;

            if (typeParameters != null)
            {
                templatePrefix = "template<";

                for (int i = 0; i < typeParameters.Count; i++)
                {
                    if (i > 0)
                    {
                        templatePrefix += ", ";
                    }

                    templatePrefix += "typename " + typeParameters[i];
                }

                templatePrefix += ">";
            }
            else
            {
                templatePrefix = "";
            }

            fullNamespace = namespaceName + (namespaceName.Length > 0 && nested.Length > 0 ? "." : "") + nested;

            fullName = (fullNamespace.Length > 0 ? fullNamespace + "." : "") + typeName;
        }

        public void Process(string line, string currentType, bool isHeader, bool isSource, List<string> processed, bool pointerContext, HashSet<string> includes, HashSet<string> deferred, Dictionary<string, ForwardDeclaration> declarations)
        {
            // processed is only read here, keyed by fullName; this method never adds to it.
            if (processed.Contains(fullName))
            {
                // We've already processed this class, such as from a previous line that had this same name.
                return;
            }

            // A constructor line or an empty owner leaves isClass false. Every branch of Resolve
            // that records anything requires isClass, so such lines end without any change.
            bool constructor = (ownerName == currentType);

            bool isClass = true;

            // Otherwise, a constructor has the same name as the type, and since we don't need to move constructors, then we don't want to forward declare.
            if ((ownerName.Length == 0) || constructor)
            {
                isClass = false;
            }
            else if (Options.UseQualifiedTypeKeys)
            {
                // If the owner already has an include, keyed by qualified name or by prefix plus
                // owner depending on the option, a forward declaration adds nothing.
                if (includes.Contains(ownerKey))
                {
                    return;
                }
            }
            else
            {
                if (includes.Contains(ownerPrefix + ownerName))
                {
                    return;
                }
            }

            // Check if this tag name is in the line and if it should be moved to the Forward Decalaration tag.
            int index = CodeText.IndexOfWord(line, typeName, 0, false, true);

            // Only the first whole-word match from the start of the line is examined.
            if (index > -1)
            {
                int conditionStop;
                bool resolved = QualifiedNames.IsQualified(line, index, out conditionStop);

                string namespaceClass;

                if (resolved)
                {
                    namespaceClass = QualifiedNames.GetQualifier(line, conditionStop - 1);
                }
                else
                {
                    namespaceClass = "";
                }

                bool condition = false;

                // Matching rules: a type outside any namespace matches only unqualified uses, and
                // a qualified use returns at once. A type inside a namespace matches an exact
                // qualifier, or one LanguageInfo.NamespaceMatches accepts.
                if (fullNamespace.Length == 0)
                {
                    if (resolved)
                    {
                        return;
                    }
                    else
                    {
                        // Since we're not in a namspace, and the tag doesn't have "::" (i.e. not namespace qualified), then we consider its name to match.
                        condition = true;
                    }
                }
                else if (resolved && namespaceClass == fullNamespace)
                {
                    // If the class name and namespace are properly qualified, e.g. ns::ns::ClassName, then see if it matches this object's namespace and name.
                    condition = true;
                }
                else
                {
                    if (LanguageInfo.NamespaceMatches(namespaceClass, fullNamespace))
                    {
                        // In case the namespace requires using(s), account for that; e.g. this.fullNamespace = namespace1.namespace2, and line = namespace2::ClassName
                        condition = true;
                    }
                }

                if (condition)
                {
                    bool resolve = false;

                    // resolve true means a forward declaration is enough. That holds when the next
                    // character is '&' or '*', when a template instance is followed by '*' as in
                    // "Item<int>* p", or when the name sits inside angle brackets. In a header,
                    // pointerContext also makes any use enough. A suppressed type, or a name at
                    // the very end of the line, never resolves.
                    if (((index + typeName.Length) < line.Length) && !suppressDeclaration)
                    {
                        char nextChar = CodeText.NextNonSpaceChar(line, (index + typeName.Length));

                        switch (nextChar)
                        {
                            case '&':
                            case '*':
                                resolve = true;
                                break;
                            case '<':
                                // This finds the '<' after the name, then its matching '>'. A '*'
                                // after that '>' marks a pointer to the template instance.
                                int templateEndIndex = line.IndexOf('<', (index + typeName.Length));
                                int templateEnd = Brackets.FindClosingAngle(line, templateEndIndex);

                                if (templateEnd > -1 && (templateEnd + 1) < line.Length)
                                {
                                    resolve = (CodeText.NextNonSpaceChar(line, templateEnd + 1) == '*');
                                }
                                break;
                            default:
                                // If we're forward declaring, and it's a generic type, then it needs to be a pointer or reference.
                                resolve = Brackets.IsInside(line, index, BracketType.Angle);
                                break;
                        }

                        if (!resolve)
                        {
                            resolve = isHeader && pointerContext;
                        }
                    }
                    else
                    {
                        resolve = false;
                    }

                    Resolve(isHeader, isSource, resolve, isClass, constructor, includes, deferred, declarations);
                }
            }
        }

        private void Resolve(bool isHeader, bool isSource, bool resolve, bool isClass, bool constructor, HashSet<string> includes, HashSet<string> deferred, Dictionary<string, ForwardDeclaration> declarations)
        {
            // Outcomes: in a source file with a constructor or header flag, the owner is deferred.
            // In a header-only pass, a resolvable use adds this instance to declarations and
            // anything else becomes an include. Otherwise a source file defers and other files
            // include with an empty key.
            if (constructor || isHeader)
            {
                if (isSource)
                {
                    if (isClass)
                    {
                        AddOwner(deferred);
                    }
                }
                else
                {
                    // The key uses namespaceName, not fullNamespace, so nested parts are left out.
                    // ns "A", nested "Outer" and type "Item" give "A.Item". A suppressed type
                    // keeps an empty key and is never stored in declarations.
                    string key = "";

                    if (!suppressDeclaration)
                    {
                        if (namespaceName.Length > 0)
                        {
                            key = namespaceName + "." + typeName;
                        }
                        else
                        {
                            key = typeName;
                        }
                    }

                    if (resolve && !suppressDeclaration)
                    {
                        if (isClass)
                        {
                            // The first instance stored under a key stays; later instances with
                            // the same key are not added.
                            if (key.Length > 0 && !declarations.ContainsKey(key))
                            {
                                declarations.Add(key, this);
                            }
                        }
                    }
                    else if (isClass)
                    {
                        AddInclude(includes, key, deferred, declarations);
                    }
                }
            }
            else if (isClass)
            {
                if (isSource)
                {
                    AddOwner(deferred);
                }
                else
                {
                    AddInclude(includes, "", deferred, declarations);
                }
            }
        }

        private void AddOwner(HashSet<string> deferred)
        {
            string pair = ownerPrefix + ownerName;

            if (!deferred.Contains(pair))
            {
                deferred.Add(pair);
            }
        }

        private void AddInclude(HashSet<string> includes, string key, HashSet<string> deferred, Dictionary<string, ForwardDeclaration> declarations)
        {
            // With qualified keys, includes hold ownerKey and deferred is left untouched.
            // Otherwise both sets use prefix plus owner, and the deferral is removed so an owner
            // is not both included and deferred. In both modes, a forward declaration stored under
            // the same key is dropped because the include covers it.
            if (Options.UseQualifiedTypeKeys)
            {
                if (!suppressDeclaration && key.Length > 0)
                {
                    if (declarations.ContainsKey(key))
                    {
                        declarations.Remove(key);
                    }
                }

                if (!includes.Contains(ownerKey))
                {
                    includes.Add(ownerKey);
                }
            }
            else
            {
                string pair = ownerPrefix + ownerName;

                if (deferred.Contains(pair))
                {
                    deferred.Remove(pair);
                }

                if (!suppressDeclaration && key.Length > 0)
                {
                    if (declarations.ContainsKey(key))
                    {
                        declarations.Remove(key);
                    }
                }

                if (!includes.Contains(pair))
                {
                    includes.Add(pair);
                }
            }
        }

        /// <summary>
        /// Built from namespaceName rather than fullNamespace, along with the type name and
        /// template prefix.
        /// </summary>
        public string DeclarationText => Declarations.BuildForwardDeclaration(namespaceName, typeName, templatePrefix, true);

        /// <summary>
        /// Accepts text equal to the type name or ending in "::" plus the type name, and returns ""
        /// for anything else. On a match it returns the namespace to qualify with. For
        /// fullNamespace "A.B" and text "B::Item", NamespaceMatches decides, and a match returns
        /// "A.B". An unqualified name with no namespace sets matches but returns "".
        /// </summary>
        public string GetQualifyingNamespace(string text, out bool matches)
        {
            matches = false;

            int index;

            if (text == typeName)
            {
                index = 0;
            }
            else
            {
                if (StringHelper.EndsWith(text, "::" + typeName))
                {
                    // LastIndexOf finds the occurrence in the suffix after the final "::".
                    index = StringHelper.LastIndexOf(text, typeName);
                }
                else
                {
                    return "";
                }
            }

            if (index > -1)
            {
                bool resolved = QualifiedNames.IsQualified(text, index);

                string namespaceClass;

                if (resolved)
                {
                    // The qualifier is everything before the name with trailing '.' and ':'
                    // stripped; "ns::Item" gives "ns".
                    namespaceClass = text.Substring(0, index).TrimEnd(['.', ':']);
                }
                else
                {
                    namespaceClass = "";
                }

                if (fullNamespace.Length == 0)
                {
                    // This is if the class is an unqualified tag, and we're declaring it outside a namespace.
                    if (!resolved)
                    {
                        matches = true;
                    }

                    return "";
                }
                else if (resolved && namespaceClass == fullNamespace)
                {
                    // This is if the class is a fully qualified tag (e.g. ns::ClassName), and we're declaring it outside another namespace.
                    matches = true;
                    return fullNamespace;
                }
                else
                {
                    if (LanguageInfo.NamespaceMatches(namespaceClass, fullNamespace))
                    {
                        // In case the namespace requires using(s), account for that; e.g. this.fullNamespace = namespace1.namespace2, and text = namespace2::ClassName
                        matches = true;
                        return fullNamespace;
                    }
                }
            }

            return "";
        }
    }
}
