using Copyright_LorriVik;

internal static class _g492
{
    /// <summary>
    /// Each handler receives the text the previous one produced, so the order of handlers matters.
    /// </summary>
    public static void _g462(ref string text, bool flag)
    {
        for (int i = 0; i < handlers.Count; i++)
        {
            handlers[i]._g462(ref text, flag);
        }
    }

    public static void _g463(ref string text)
    {
        for (int i = 0; i < handlers.Count; i++)
        {
            handlers[i]._g463(ref text);
        }
    }

    /// <summary>
    /// Container name mapped to the member names registered for it through _g505.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, _g492.MemberSet> containers = new System.Collections.Generic.Dictionary<string, _g492.MemberSet>();
    /// <summary>
    /// Names and containers already recorded by _g502, in first-seen order; _g507 exposes it.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> processedNames = new System.Collections.Generic.List<string>();
    private static readonly System.Collections.Generic.List<_g453> handlers = new System.Collections.Generic.List<_g453>();

    /// <summary>
    /// Member names of one container; Add ignores duplicates.
    /// </summary>
    private class MemberSet
    {
        public void Add(string name)
        {
            if (!members.Contains(name))
            {
                members.Add(name);
            }
        }

        public bool Contains(string name)
        {
            return members.Contains(name);
        }

        private readonly System.Collections.Generic.HashSet<string> members = new System.Collections.Generic.HashSet<string>();
    }

    /// <summary>
    /// Looks up the list for container.name, or just name when container is empty, through _g2410;
    /// returns null when none is found.
    /// </summary>
    private static System.Collections.Generic.List<string> FindTypeList(string container, int arity, string name)
    {
        string fullName = (container.Length > 0 ? container + "." : "") + name;
        System.Collections.Generic.List<string> result;
        if (_g3893._g3778._g2410(fullName, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Resolves typeName after _g2919._g2959 splits it into a base name and a generic part. If the
    /// part before the last dot is a registered container, the name resolves only when the part
    /// after it is in that container's set. For example, "Outer.Inner" with "Outer" holding "Inner"
    /// sets containerName to "Outer". A known container with an unknown member returns false.
    /// Otherwise, unless the _g634 check against "System" passes, a type lookup by arity decides,
    /// or the _g3222 check for arity 0.
    /// </summary>
    public static bool Copyright_LorriVik_g501(string typeName, out string containerName)
    {
        containerName = "";
        string baseName;
        string genericPart;
        _g2919._g2959(typeName, out baseName, out genericPart);
        bool containerFound = false;
        int dotPos = baseName.LastIndexOf('.');
        if (dotPos > -1)
        {
            string container = baseName.Substring(0, dotPos);
            if (containers.ContainsKey(container))
            {
                containerFound = true;
                containerName = container;
                string member = baseName.Substring(dotPos + 1);
                if (containers[container].Contains(member))
                {
                    int arity = genericPart.Length > 0 ? Copyright_LorriVik_g2141._g2150(genericPart) : 0;
                    string fullName = (container.Length > 0 ? container + "." : "") + member;
                    System.Collections.Generic.List<_g2719> typeParameters;
                    Copyright_LorriVik_g3836 info = _g3893._g3778._g2845(fullName, arity);
                    if (info != null)
                    {
                        typeParameters = info._g602;
                    }
                    else
                    {
                        typeParameters = null;
                    }
                    _g453 handler = new _g453(member, genericPart, typeParameters, FindTypeList(container, arity, member), container, false);
                    if (handler._g460 || handler.Copyright_LorriVik_g461)
                    {
                        handlers.Add(handler);
                    }
                    return true;
                }
            }
        }
        if (!containerFound && !_g630._g634(baseName, "System"))
        {
            int arity = genericPart.Length > 0 ? Copyright_LorriVik_g2141._g2150(genericPart) : 0;
            Copyright_LorriVik_g3836 info;
            if (_g3893._g3778.Copyright_LorriVik_g2846(baseName, arity, out info) || arity == 0 && _g3154._g3222(baseName))
            {
                System.Collections.Generic.List<_g2719> typeParameters;
                if (info != null)
                {
                    typeParameters = info._g602;
                }
                else
                {
                    typeParameters = null;
                }
                _g453 handler = new _g453(baseName, genericPart, typeParameters, FindTypeList("", arity, baseName), "", false);
                if (handler._g460 || handler.Copyright_LorriVik_g461)
                {
                    handlers.Add(handler);
                }
                return true;
            }
        }
        return false;
    }

    private static void _g502(string name, bool skipTracking, out bool alreadySeen, out bool isContainer, out bool isMember, out string container)
    {
        alreadySeen = false;
        isContainer = _g504(name);
        if (isContainer)
        {
            isMember = false;
            container = "";
        }
        else
        {
            isMember = Copyright_LorriVik_g501(name, out container);
        }
        if (!skipTracking)
        {
            if (isMember)
            {
                if (processedNames.Contains(container))
                {
                    alreadySeen = true;
                    return;
                }
                if (container.Length > 0)
                {
                    processedNames.Add(container);
                }
                if (!processedNames.Contains(name))
                {
                    processedNames.Add(name);
                }
                return;
            }
            else
            {
                if (processedNames.Contains(name))
                {
                    alreadySeen = true;
                    return;
                }
                processedNames.Add(name);
            }
        }
    }

    /// <summary>
    /// Records name and discards every result.
    /// </summary>
    public static void _g502(string name)
    {
        bool alreadySeen;
        bool isContainer;
        bool isMember;
        string container;
        _g502(name, false, out alreadySeen, out isContainer, out isMember, out container);
    }

    /// <summary>
    /// Records name and reports whether it resolved as a container member or a known type.
    /// </summary>
    public static void _g502(string name, out bool isMember)
    {
        bool alreadySeen;
        bool isContainer;
        string container;
        _g502(name, false, out alreadySeen, out isContainer, out isMember, out container);
    }

    public static void _g503()
    {
        processedNames.Clear();
        handlers.Clear();
    }

    public static void Copyright_LorriVik_g76()
    {
        containers.Clear();
    }

    /// <summary>
    /// With App._g14 set, "::" separators are turned into dots before the lookup, so "A::B" matches
    /// container "A.B".
    /// </summary>
    public static bool _g504(string name)
    {
        if (App._g14)
        {
            return containers.ContainsKey(name.Replace("::", "."));
        }
        return containers.ContainsKey(name);
    }

    /// <summary>
    /// Null or empty containers are ignored, and a new container gets an empty set on first use.
    /// </summary>
    public static void _g505(string container, string member)
    {
        if (container == null || container.Length == 0)
        {
            return;
        }
        if (!containers.ContainsKey(container))
        {
            containers.Add(container, new _g492.MemberSet());
        }
        containers[container].Add(member);
    }

    public static bool Copyright_LorriVik_g506(string name)
    {
        return processedNames.Contains(name);
    }

    /// <summary>
    /// Returns the list itself rather than a copy, so callers see later additions and the clearing
    /// done by _g503.
    /// </summary>
    public static System.Collections.Generic.List<string> _g507
    {
        get
        {
            return processedNames;
        }
    }
}
