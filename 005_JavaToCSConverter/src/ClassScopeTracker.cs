/*
 * Tracks a stack of ClassFrame entries for the classes being converted, and the top frame answers
 * the queries about the current base class, its generic arguments, type parameter bounds and super
 * types. PushClass adds a frame with its type parameters and bounds. SetBaseClass, AddInterfaces
 * and AddBaseClassHierarchy then fill in that top frame, resolving names through ClassRegistry and
 * expanding resolved types' interfaces into the frame's SuperTypes. Method type parameters and
 * their bounds live outside the frames; they are set per method and cleared by
 * ClearMethodTypeParameters or Reset.
 */
using System.Collections.Generic;

internal abstract class ClassScopeTracker : ScopeTracker
{
    /// <summary>
    /// Maps each method type parameter to its first declared bound only; it is null when the
    /// current method declares no bounds.
    /// </summary>
    private Dictionary<string, string> methodTypeParameterBounds;

    public void Reset()
    {
        ResetFrames();
        methodTypeParameterBounds = null;
    }

    public void ClearMethodTypeParameters()
    {
        MethodTypeParameters = null;
        methodTypeParameterBounds = null;
    }

    public virtual void SetBaseClass(string baseClass, string genericArguments)
    {
        // With no frame pushed, the base class is dropped without effect.
        if (Frames != null && Frames.Count > 0)
            ((ClassFrame)Frames.Peek()).SetBaseClass(baseClass, genericArguments);
    }

    public string CurrentBaseClass
    {
        get
        {
            if (Frames != null && Frames.Count > 0)
                return ((ClassFrame)Frames.Peek()).BaseClass;
            return "";
        }
    }

    public string CurrentBaseClassName
    {
        get
        {
            if (Frames.Count > 0)
                return ((ClassFrame)Frames.Peek()).BaseClassName;
            return "";
        }
    }

    public string CurrentBaseClassFullName
    {
        get
        {
            if (Frames.Count > 0)
                return ((ClassFrame)Frames.Peek()).BaseClassFullName;
            return "";
        }
    }

    public List<string> CurrentBaseClassGenericArguments
    {
        get
        {
            if (Frames != null && Frames.Count > 0)
                return ((ClassFrame)Frames.Peek()).BaseClassGenericArguments;
            return null;
        }
    }

    public int CurrentBaseClassGenericArgumentCount
    {
        get
        {
            // Returns 0 both when there is no frame and when the base class has no generic
            // arguments.
            if (Frames != null && Frames.Count > 0 && ((ClassFrame)Frames.Peek()).BaseClassGenericArguments != null)
                return ((ClassFrame)Frames.Peek()).BaseClassGenericArguments.Count;
            return 0;
        }
    }

    public string GetCurrentBaseClassGenericArgument(int index)
    {
        if (Frames != null && Frames.Count > 0)
        {
            List<string> arguments = ((ClassFrame)Frames.Peek()).BaseClassGenericArguments;
            // An index at or past the argument count, a missing frame or a base class without
            // arguments gives "". VariableTypeData.ResolveTypeParameter takes "" to mean no
            // substitution.
            if (arguments != null && arguments.Count > index)
                return arguments[index];
        }
        return "";
    }

    public string ClassTypeParameterList
    {
        get
        {
            // Joins the class type parameters in order, so ["K", "V"] gives "<K, V>"; with none it
            // gives "" rather than "<>".
            string list = "";
            List<string> typeParameters = ClassTypeParameters;
            if (typeParameters != null && typeParameters.Count > 0)
            {
                foreach (string typeParameter in typeParameters)
                {
                    if (list.Length > 0)
                        list += ", ";
                    list += typeParameter;
                }
            }
            if (list.Length > 0)
                return "<" + list + ">";
            return "";
        }
    }

    public string AllTypeParameterList
    {
        get
        {
            // Same formatting as ClassTypeParameterList, applied to AllTypeParameters.
            string list = "";
            if (AllTypeParameters.Count > 0)
            {
                foreach (string typeParameter in AllTypeParameters)
                {
                    if (list.Length > 0)
                        list += ", ";
                    list += typeParameter;
                }
            }
            if (list.Length > 0)
                return "<" + list + ">";
            return "";
        }
    }

    public bool HasTypeParameterBound(string typeParameter, string type)
    {
        List<string> bounds;
        // Only the top frame's class-level bounds are consulted, not method bounds; a bound
        // matches when it equals the type or when TypeHelper.IsRelated links the two.
        if (Frames.Count > 0 && ((ClassFrame)Frames.Peek()).TypeParameterBounds != null && ((ClassFrame)Frames.Peek()).TypeParameterBounds.TryGetValue(typeParameter, out bounds))
        {
            foreach (string bound in bounds)
            {
                if (bound == type)
                    return true;
                if (TypeHelper.IsRelated(bound, type))
                    return true;
            }
        }
        return false;
    }

    public void AddInterfaces(List<string> interfaces)
    {
        if (Frames.Count > 0 && interfaces != null && interfaces.Count > 0)
        {
            foreach (string interfaceType in interfaces)
            {
                string name, genericArguments;
                TypeNameSplitter.SplitGeneric(interfaceType, out name, out genericArguments);
                string fullName;
                // A resolved interface adds its full name plus, through the registry, the names of
                // the interfaces it extends; an unresolved one adds only its name with the generic
                // arguments stripped.
                ClassInfo classInfo = ClassRegistry.Instance.FindClass(name, GenericArgumentHelper.Count(genericArguments), out fullName);
                if (classInfo != null)
                {
                    Frames.Peek().SuperTypes.Add(fullName);
                    ClassRegistry.Instance.AddInterfaceNames(classInfo.Interfaces, Frames.Peek().SuperTypes);
                }
                else
                {
                    Frames.Peek().SuperTypes.Add(name);
                }
            }
        }
    }

    public void AddMethodTypeParameter(string typeParameter)
    {
        if (MethodTypeParameters == null)
            MethodTypeParameters = new List<string>();
        MethodTypeParameters.Add(typeParameter);
    }

    public void SetMethodTypeParameters(string declaration)
    {
        Dictionary<string, List<string>> bounds;
        // The parser writes the parameter list straight into MethodTypeParameters through the out
        // argument.
        GenericArgumentHelper.ParseTypeParameters(declaration, out MethodTypeParameters, out bounds);
        if (bounds == null)
        {
            methodTypeParameterBounds = null;
        }
        else
        {
            methodTypeParameterBounds = new Dictionary<string, string>();
            foreach (string typeParameter in bounds.Keys)
                methodTypeParameterBounds.Add(typeParameter, bounds[typeParameter][0]);
        }
        if (App.DebugMode && MethodTypeParameters != null)
        {
            foreach (string typeParameter in MethodTypeParameters)
                DebugLog.Write(typeParameter);
        }
    }

    public void PushClass(string name, List<string> typeParameters, Dictionary<string, List<string>> typeParameterBounds, ClassKind kind)
    {
        // A push whose name matches the top frame is ignored, so repeating PushClass for the same
        // class does not nest it twice.
        if (Frames.Count > 0 && Frames.Peek().Name == name)
            return;
        ClassFrame frame = new ClassFrame(name, typeParameters, kind);
        frame.SetTypeParameterBounds(typeParameterBounds);
        Frames.Push(frame);
        OnFramePushed();
        RefreshTypeParameters();
    }

    public void AddBaseClassHierarchy(string name, int genericArgumentCount)
    {
        if (Frames.Count > 0 && name.Length > 0)
        {
            // Collects the class's full name and interfaces, then each class GetBaseClasses
            // returns, each followed by its interfaces. An unresolved name adds nothing here,
            // unlike in AddInterfaces.
            List<string> superTypes = new List<string>();
            ClassInfo classInfo = ClassRegistry.Instance.FindClass(name, genericArgumentCount);
            if (classInfo != null)
            {
                superTypes.Add(classInfo.FullName);
                ClassRegistry.Instance.AddInterfaceNames(classInfo.Interfaces, superTypes);
                foreach (ClassInfo baseClass in ClassRegistry.Instance.GetBaseClasses(classInfo))
                {
                    superTypes.Add(baseClass.FullName);
                    ClassRegistry.Instance.AddInterfaceNames(baseClass.Interfaces, superTypes);
                }
            }
            if (superTypes.Count > 0)
                Frames.Peek().SuperTypes.AddRange(superTypes);
        }
    }

    public string GetTypeParameterBound(string typeParameter)
    {
        string bound;
        // Method bounds are checked first, so a method type parameter shadows a class parameter of
        // the same name. The class lookup needs a pushed frame and a nonzero GenericParameterCount
        // and returns the first bound; "" means no bound was found.
        if (MethodTypeParameterCount > 0 && methodTypeParameterBounds != null && methodTypeParameterBounds.TryGetValue(typeParameter, out bound))
            return bound;
        if (Frames.Count > 0 && GenericParameterCount > 0)
        {
            Dictionary<string, List<string>> bounds = ((ClassFrame)Frames.Peek()).TypeParameterBounds;
            List<string> classBounds;
            if (bounds != null && bounds.TryGetValue(typeParameter, out classBounds))
                return classBounds[0];
        }
        return "";
    }

    protected ClassScopeTracker()
    {
    }

    /// <summary>
    /// A Frame that also records the class's base class, that base's generic arguments and the
    /// class's type parameter bounds.
    /// </summary>
    protected class ClassFrame : Frame
    {
        public List<string> BaseClassGenericArguments { get; private set; }
        public Dictionary<string, List<string>> TypeParameterBounds { get; private set; }
        public string BaseClassName { get; private set; } = "";
        public string BaseClass { get; private set; } = "";
        public string BaseClassFullName { get; private set; } = "";

        public ClassFrame(string name, List<string> typeParameters, ClassKind kind)
            : base(name, typeParameters, kind)
        {
        }

        public void SetTypeParameterBounds(Dictionary<string, List<string>> typeParameterBounds)
        {
            TypeParameterBounds = typeParameterBounds;
        }

        public void SetBaseClass(string baseClass, string genericArguments)
        {
            BaseClass = baseClass;
            // An empty argument string gives null arguments and a count of 0, so the registry
            // lookup matches the non-generic form of the name.
            BaseClassGenericArguments = genericArguments.Length == 0 ? null : GenericArgumentHelper.Split(genericArguments);
            int genericArgumentCount = BaseClassGenericArguments != null ? BaseClassGenericArguments.Count : 0;
            ClassInfo classInfo = ClassRegistry.Instance.FindClass(baseClass, genericArgumentCount);
            if (classInfo != null)
            {
                BaseClassName = classInfo.Name;
                BaseClassFullName = classInfo.FullName;
                return;
            }
            // An unregistered base keeps the name as written for the full name, and its simple
            // name for BaseClassName.
            BaseClassName = TypeNameSplitter.GetSimpleName(baseClass);
            BaseClassFullName = baseClass;
        }
    }
}
