/*
 * Tracks a stack of nested function or class scopes during conversion and answers questions about
 * the innermost one. These cover its parameters, defined variables, template constraints, static,
 * sealed and typedef flags, and the names referenced inside it. Push adds a scope unless the top
 * one has the same name, then runs the base-class setup for a new function. Every query returns
 * false or null when the stack is empty. The nested scope's Clone copies its lists so that the
 * copy can change them on its own.
 */
using System.Collections.Generic;

namespace CPlusPlusToJavaConversion
{
    internal sealed class Context : ContextBase
    {
        private Context() {}
        public new Context Clone => (Context)base.Clone;

        public void Push(string name, List<string> templateAliasPars, ClassType classType, List<Variable> pars, string defaultValue, bool foundStatic, bool isSealed, bool isTypeDef)
        {
            // A scope with the same name as the current top is ignored, and so are the setup calls
            // below, so re-entering a scope doesn't stack a duplicate.
            if (_contexts.Count > 0 && _contexts.Peek().ClassOrFunctionName == name)
                return;

            _contexts.Push(new FunctionContext(name, templateAliasPars, classType, pars, defaultValue, foundStatic, isSealed, isTypeDef));
            SetVariablesForNewFunction();
            SetFunctionIsVoidAndRemoveFromMethods();
        }

        public bool IsStaticMethod => _contexts.Count > 0 && ((FunctionContext)_contexts.Peek()).StaticKeywordFound;

        public bool IsSealed => _contexts.Count > 0 && ((FunctionContext)_contexts.Peek()).IsSealed;

        public List<Variable> Parameters
        {
            get
            {
                if (_contexts.Count > 0)
                    return ((FunctionContext)_contexts.Peek()).ParameterList;
                return null;
            }
        }

        /// <summary>
        /// Only the innermost scope's set is checked; names recorded in outer scopes don't count.
        /// </summary>
        public bool NameOfContextHasBeenReferenced(string name)
        {
            return _contexts.Count > 0 && ((FunctionContext)_contexts.Peek()).NameOfContextHasBeenReferencedInsideTheMethod.Contains(name);
        }

        /// <summary>
        /// With no scope open, the name is dropped.
        /// </summary>
        public void AddNameOfContextHasBeenReferenced(string name)
        {
            if (_contexts.Count > 0)
                ((FunctionContext)_contexts.Peek()).NameOfContextHasBeenReferencedInsideTheMethod.Add(name);
        }

        public bool IsTypeDef => _contexts.Count > 0 && ((FunctionContext)_contexts.Peek()).IsTypeDef;

        public System.Collections.Generic.List<TemplateConstraint> TemplateConstraints
        {
            get
            {
                if (_contexts.Count > 0)
                {
                    return ((FunctionContext)_contexts.Peek()).TemplateConstraints;
                }
                return null;
            }
        }

        public List<VariableDefinition> DefinedVariables
        {
            get
            {
                if (_contexts.Count > 0)
                {
                    return ((FunctionContext)_contexts.Peek()).DefinedVariables;
                }
                return null;
            }
        }

        /// <summary>
        /// Shared instance. The private constructor means that, apart from Clone, this is the only
        /// way to get a Context.
        /// </summary>
        public static Context Instance = new Context();

        private class FunctionContext : ContextBase.ContextItem
        {
            public readonly string DefaultValue;
            public readonly bool StaticKeywordFound;
            public readonly bool IsSealed;
            public readonly bool IsTypeDef;

            public List<TemplateConstraint> TemplateConstraints { get; private set; }

            public List<VariableDefinition> DefinedVariables { get; private set; } = new List<VariableDefinition>();

            public List<Variable> ParameterList { get; private set; } = new List<Variable>();

            public HashSet<string> NameOfContextHasBeenReferencedInsideTheMethod { get; private set; } = new HashSet<string>();

            public FunctionContext(string name, List<string> templateAliasPars, ClassType classType, List<Variable> pars, string defaultValue, bool foundStatic, bool isSealed, bool isTypeDef) : base(name, templateAliasPars, classType)
            {
                ParameterList = pars;
                DefaultValue = defaultValue;
                // Constraints are looked up once, by scope name, when the scope is created.
                TemplateConstraints = CodeAnalyzer.Instance.GetTemplateConstraints(ClassOrFunctionName);
                StaticKeywordFound = foundStatic;
                IsSealed = isSealed;
                IsTypeDef = isTypeDef;
            }

            /// <summary>
            /// Constraints, parameters, defined variables and referenced names are cloned separately
            /// so that a cloned context can change them without touching the original.
            /// </summary>
            public new FunctionContext Clone
            {
                get
                {
                    FunctionContext copy = (FunctionContext)base.Clone;
                    copy.TemplateConstraints = CloneUtility.Clone(TemplateConstraints, null);
                    copy.ParameterList = CloneUtility.Clone(ParameterList, null);
                    copy.DefinedVariables = CloneUtility.Clone(DefinedVariables, null);
                    copy.NameOfContextHasBeenReferencedInsideTheMethod = CloneUtility.Clone(NameOfContextHasBeenReferencedInsideTheMethod, null);
                    return copy;
                }
            }
        }
    }
}
