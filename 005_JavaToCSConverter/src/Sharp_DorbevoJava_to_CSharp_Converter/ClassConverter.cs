/*
 * Tracks a stack of nested type scopes, each holding the header details passed to EnterClass plus
 * data looked up once a key is set, and exposes them through one shared instance. EnterClass
 * pushes a scope and signals the change; SetKey then fills the innermost scope's method list and
 * std-base flag unless a prescan is running. Most properties read only the top of the stack and
 * fall back to false, an empty string or list, or null when no scope is open. IsInTemplateScope
 * and QualifiedScopePrefix walk the whole stack instead.
 */
using System.Collections.Generic;

namespace Sharp_DorbevoJava_to_CSharp_Converter
{
    /// <summary>
    /// The properties cast every stacked scope to ClassScope, so another scope type on the stack
    /// would make them throw InvalidCastException.
    /// </summary>
    internal sealed class ClassConverter : TypeScopeManager
    {
        private ClassConverter()
        {
        }

        /// <summary>
        /// Re-entering the type already on top is ignored, so a repeated call for the same header
        /// does not nest a duplicate; a same-named type deeper in the stack is still pushed again.
        /// Block tokens are loaded before the push, and the current scope is updated before the
        /// change is raised.
        /// </summary>
        public void EnterClass(string type, List<string> annotations, Dictionary<string, List<string>> tokensByBlock, TypeKind kind, string headerTypeParameterIdentifier, bool isParameterizedType, bool headerIsRootNode, bool hasSharedGenericTypeParameters, List<string> inheritedInterfaces)
        {
            if (Scopes.Count > 0 && Scopes.Peek().TypeName == type)
            {
                return;
            }

            ClassScope scope = new ClassScope(type, annotations, kind, headerTypeParameterIdentifier, isParameterizedType, headerIsRootNode, hasSharedGenericTypeParameters, inheritedInterfaces);

            scope.LoadBlocks(tokensByBlock);

            Scopes.Push(scope);

            UpdateCurrentScope();
            RaiseScopeChanged();
        }

        /// <summary>
        /// Stays false until SetKey has refreshed the scope outside a prescan.
        /// </summary>
        public bool CurrentHasStdBase
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).hasStdBase;
            }
        }

        public string CurrentTemplatePrefix
        {
            get
            {
                if (Scopes.Count > 0)
                {
                    return ((ClassScope)Scopes.Peek()).headerTypeParameterIdentifier;
                }

                return "";
            }
        }

        public bool CurrentHasSharedGenericMethodParameters
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).hasSharedGenericMethodParameters;
            }
        }

        public void FlagCurrentSharedGenericMethodParameters()
        {
            if (Scopes.Count > 0)
            {
                ((ClassScope)Scopes.Peek()).FlagSharedGenericMethodParameters();
            }
        }

        /// <summary>
        /// Unlike the Current properties, this checks every open scope, so a plain Inner nested in
        /// an Outer that has a header type parameter identifier still yields true.
        /// </summary>
        public bool IsInTemplateScope
        {
            get
            {
                if (Scopes == null || Scopes.Count == 0)
                {
                    return false;
                }

                foreach (ScopeManager.Scope item in Scopes.ToArray())
                {
                    if (((ClassScope)item).headerTypeParameterIdentifier.Length > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public string QualifiedScopePrefix
        {
            get
            {
                string result = "";
                if (Scopes != null && Scopes.Count > 0)
                {
                    // With a stack, CopyTo puts the top (innermost) scope at index zero, so
                    // walking from the last index down emits the outermost type first.
                    ClassScope[] scopes = new ClassScope[Scopes.Count];
                    Scopes.CopyTo(scopes, 0);
                    for (int i = scopes.Length - 1; i > -1; i--)
                    {
                        // Scopes with an empty type name add nothing, not even a separator.
                        if (scopes[i].TypeName.Length > 0)
                        {
                            result += scopes[i].TypeName;

                            if (scopes[i].headerTypeParameterIdentifier.Length > 0)
                            {
                                // Example: Outer with header "template<typename T>" and Inner with
                                // none: the clause runs from '<' to its matching '>', giving
                                // "<typename T>", the "typename " text is dropped to "<T>", and
                                // the result is "Outer<T>::Inner::". With no '<' or no matching
                                // bracket, only the bare name is added.
                                int index = scopes[i].headerTypeParameterIdentifier.IndexOf('<');
                                if (index > -1)
                                {
                                    int closingIndex = BracketMatcher.FindClosingBracket(scopes[i].headerTypeParameterIdentifier, index);
                                    if (closingIndex > -1)
                                    {
                                        string templateClause = scopes[i].headerTypeParameterIdentifier.Substring(index, 1 + closingIndex - index);
                                        templateClause = TextUtility.ReplaceAll(templateClause, "typename ", "", true, true);
                                        result += templateClause;
                                    }
                                }
                            }

                            result += "::";
                        }
                    }
                }

                // When no named scope is open the prefix falls back to the global namespace, still
                // ending in "::".
                if (result.Length == 0)
                {
                    return ConversionOptions.GlobalNamespace + "::";
                }
                else
                {
                    return result;
                }
            }
        }

        public bool CurrentHeaderIsRootNode
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).headerIsRootNode;
            }
        }

        /// <summary>
        /// With no open scope the key is dropped entirely. During a prescan the key is stored but
        /// the method list and std-base flag are left as they were.
        /// </summary>
        public override void SetKey(string key, string value)
        {
            if (Scopes.Count > 0)
            {
                base.SetKey(key, value);

                if (!App.IsPrescanning)
                {
                    ((ClassScope)Scopes.Peek()).RefreshFromKey();
                }
            }
        }

        /// <summary>
        /// Returns the scope's own list, so changes by the caller alter the scope; null with no
        /// scope open, and empty until a key has refreshed it.
        /// </summary>
        public List<MethodEntry> CurrentMethods
        {
            get
            {
                if (Scopes.Count > 0)
                {
                    return ((ClassScope)Scopes.Peek()).methods;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool CurrentSharedTypeParametersFlagged
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).sharedTypeParametersFlagged;
            }
        }

        /// <summary>
        /// Once set, the flag stays true for the life of that scope object.
        /// </summary>
        public void FlagCurrentSharedTypeParameters()
        {
            if (Scopes.Count > 0)
            {
                ((ClassScope)Scopes.Peek()).FlagSharedTypeParameters();
            }
        }

        public bool CurrentHasSharedGenericTypeParameters
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).hasSharedGenericTypeParameters;
            }
        }

        public List<string> CurrentInheritedInterfaces
        {
            get
            {
                if (Scopes.Count > 0)
                {
                    return ((ClassScope)Scopes.Peek()).inheritedInterfaces;
                }
                else
                {
                    // Unlike CurrentMethods and CurrentTemplateParameters, which give null, this
                    // returns a fresh empty list each call, so adding to it changes no scope.
                    return new List<string>();
                }
            }
        }

        public bool CurrentIsParameterizedType
        {
            get
            {
                return Scopes.Count > 0 && ((ClassScope)Scopes.Peek()).isParameterizedType;
            }
        }

        /// <summary>
        /// The scope's own list, filled and read in place by callers; null when no scope is open.
        /// </summary>
        public List<TemplateParameter> CurrentTemplateParameters
        {
            get
            {
                if (Scopes.Count > 0)
                {
                    return ((ClassScope)Scopes.Peek()).templateParameters;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool IsNestedNonRootScope
        {
            get
            {
                // Since Count > 1 already implies Count > 0, this reduces to: more than one scope
                // open and the innermost header is not a root node. One open scope always gives
                // false.
                return (Scopes.Count <= 0 || !CurrentHeaderIsRootNode) && Scopes.Count > 1;
            }
        }

        /// <summary>
        /// Created eagerly through the private constructor; all callers share this single stack of
        /// scopes.
        /// </summary>
        public static ClassConverter Instance { get; private set; } = new ClassConverter();

        /// <summary>
        /// Header details are fixed at construction, while methods and hasStdBase change only
        /// through RefreshFromKey and the two flags only through their Flag methods.
        /// </summary>
        private sealed class ClassScope : TypeScopeManager.TypeScope
        {
            public readonly string headerTypeParameterIdentifier;
            public readonly bool isParameterizedType;
            public readonly bool headerIsRootNode;
            public readonly bool hasSharedGenericTypeParameters;

            public List<string> inheritedInterfaces { get; private set; }

            public bool hasStdBase { get; private set; }

            public bool hasSharedGenericMethodParameters { get; private set; }

            public bool sharedTypeParametersFlagged { get; private set; }

            public List<TemplateParameter> templateParameters { get; private set; } = new List<TemplateParameter>();

            public List<MethodEntry> methods { get; private set; } = new List<MethodEntry>();

            public ClassScope(string type, List<string> annotations, TypeKind kind, string headerTypeParameterIdentifier, bool isParameterizedType, bool headerIsRootNode, bool hasSharedGenericTypeParameters, List<string> inheritedInterfaces) : base(type, annotations, kind)
            {
                hasSharedGenericMethodParameters = false;

                this.headerTypeParameterIdentifier = headerTypeParameterIdentifier;
                this.isParameterizedType = isParameterizedType;
                this.headerIsRootNode = headerIsRootNode;
                this.hasSharedGenericTypeParameters = hasSharedGenericTypeParameters;
                this.inheritedInterfaces = inheritedInterfaces;
            }

            /// <summary>
            /// An empty key leaves the previous methods and hasStdBase untouched; otherwise both
            /// are replaced together from lookups on the same key.
            /// </summary>
            public void RefreshFromKey()
            {
                if (Key.Length > 0)
                {
                    methods = MethodCatalog.Instance.GetMethods(Key);
                    // True when the base class text for the key contains "std::" anywhere, such as
                    // "std::exception"; otherwise false.
                    hasStdBase = StringHelper.Contains(BaseClassLookup.GetBaseClass(Key), "std::");
                }
            }

            /// <summary>
            /// One-way switch: nothing in this class sets it back to false.
            /// </summary>
            public void FlagSharedGenericMethodParameters()
            {
                hasSharedGenericMethodParameters = true;
            }

            public void FlagSharedTypeParameters()
            {
                sharedTypeParametersFlagged = true;
            }
        }
    }
}
