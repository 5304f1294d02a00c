/*
 * Holds one shared registry of the symbols read from C# declarations: locals, fields and enum
 * members, methods and properties, events, delegates, interfaces, extension methods and name
 * kinds. Most tables are keyed by the current type name read from _g3453._g3238, so a type's
 * declarations must be registered while that type is current and before lines that use them are
 * rewritten. The rewrite methods take a source line by ref, scan it for dots, calls or names, and
 * let the matching registered entries edit it in place; most of them stop early when App._g69 is
 * set. A reset method clears the five dictionaries declared here and then calls _g1279.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Only one instance exists, _g3238, because the constructor is private. Besides its own five
/// dictionaries it fills and reads the locals list _g2453, the members-by-type table _g2454, the
/// members-by-name table _g2455, the methods-by-name table _g2457 and a methods-by-type table.
/// </summary>
internal sealed class _g3567 : _g1278
{
  /// <summary>
  /// Keyed by the bare delegate name. The list keeps every declaration with that name, for example
  /// the same name with different generic arity, and _g3598 picks one by name and arity.
  /// </summary>
  private readonly Dictionary<string, List<Copyright_LorriVik_g3216>> delegatesByName =
    new Dictionary<string, List<Copyright_LorriVik_g3216>>();

  /// <summary>
  /// Private, so _g3238 is the only instance.
  /// </summary>
  private _g3567() { }

  /// <summary>
  /// Keyed by the type name that was current when the event was registered; _g3573 also adds
  /// entries under another type's key.
  /// </summary>
  private readonly Dictionary<string, List<_g3222>> eventsByTypeName =
      new Dictionary<string, List<_g3222>>();

  /// <summary>
  /// One entry per registration, so an interface name declared with several arities has several
  /// entries; _g1273 searches them.
  /// </summary>
  private readonly Dictionary<string, List<Copyright_LorriVik_g3221>> interfacesByName =
      new Dictionary<string, List<Copyright_LorriVik_g3221>>();

  /// <summary>
  /// Keyed by method name, without the owner; _g3577 looks entries up by the identifier that
  /// follows a dot.
  /// </summary>
  private readonly Dictionary<string, List<_g3483>> extensionMethodsByName =
      new Dictionary<string, List<_g3483>>();

  /// <summary>
  /// Keys are "CurrentType.name", or the bare name when no type is current; _g198 keeps the first
  /// kind registered for a key.
  /// </summary>
  private readonly Dictionary<string, KindEntry> kindsByFullName =
      new Dictionary<string, KindEntry>();

  /// <summary>
  /// Drops every local whose _g979 is -1 from _g2453.
  /// </summary>
  public void _g3572()
  {
    for (int index = 0; index < _g2453.Count; index++)
    {
      if (_g2453[index]._g979 == -1)
      {
        _g2453.RemoveAt(index);
        // After RemoveAt the next element moves into this index, so stepping back keeps it from
        // being skipped; for example, two adjacent -1 entries are both removed.
        index--;
      }
    }
  }

  public void _g1312(int value)
  {
    // Hands the value and the locals list to _g1287._g1312, which does the work.
    _g1287._g1312(value, _g2453);
  }

  public void Copyright_LorriVik_g1181()
  {
    _g2453.Clear();
  }

  public void Copyright_LorriVik_g76()
  {
    delegatesByName.Clear();
    eventsByTypeName.Clear();
    interfacesByName.Clear();
    extensionMethodsByName.Clear();
    kindsByFullName.Clear();
    // Base-class reset runs after the five local dictionaries are emptied.
    _g1279();
  }

  /// <summary>
  /// Copies the events registered under typeName into the current type's list, giving each copy a
  /// name qualified by the namespace, the container and the member.
  /// </summary>
  public void _g3573(string typeName, string namespaceName, string containerName, string memberName)
  {
    List<_g3222> events;
    if (eventsByTypeName.TryGetValue(typeName, out events))
    {
      // The target list belongs to the current type, not to typeName.
      string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
      foreach (_g3222 item in events)
      {
        // Entries with _g951 set are not copied.
        if (!item.Copyright_LorriVik_g951)
        {
          // _g3229 is applied to the object that _g885 returns, and that object is what gets
          // added.
          _g3222 copy = item._g885;
          // Empty parts drop out together with their dot: namespace "N", container "" and member
          // "E" give "N.E"; "N", "C" and "E" give "N.C.E".
          string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + memberName;
          copy._g3229(qualifiedName, typeName);
          if (!eventsByTypeName.ContainsKey(currentTypeName))
          {
            eventsByTypeName.Add(currentTypeName, new List<_g3222>());
          }
          // List.Contains uses Equals, so an entry equal to one already in the target list is not
          // added twice.
          if (!eventsByTypeName[currentTypeName].Contains(copy))
          {
            eventsByTypeName[currentTypeName].Add(copy);
          }
        }
      }
    }
  }

  /// <summary>
  /// Classifies a name into three flags, and at most one of them ends up true.
  /// </summary>
  public void _g3574(string name, out bool isKnown, out bool isMemberAccess, out bool isIndexed)
  {
    isMemberAccess = false;
    isIndexed = false;
    // A name accepted by either _g2540 check needs no further classification, so the other two
    // flags stay false.
    isKnown = _g2540.Copyright_LorriVik_g2566(name) || _g2540._g2600(name);
    if (isKnown)
    {
      return;
    }
    // Only names that pass _g2117 and _g2510 are checked further: the last part (from _g2118 with
    // -1) must be a local that _g3594 accepts.
    if (_g2112._g2117(name))
    {
      if (_g2510(name))
      {
        string lastPart = _g2112._g2118(name, -1);
        if (_g3594(lastPart))
        {
          isMemberAccess = true;
        }
      }
    }
    else if (Copyright_LorriVik_g981._g984(name, ']'))
    {
      // Otherwise a name that _g984 matches against ']' counts as an indexed access.
      isIndexed = true;
    }
  }

  /// <summary>
  /// Lets each method of the current type that does not have _g417 set apply its own rewrite of the
  /// line; the entries are called in registration order.
  /// </summary>
  public void Copyright_LorriVik_g3501(ref string line, StringBuilder output, string indentation, bool flag, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    // Nothing is registered, so the line is left unchanged.
    if (Copyright_LorriVik_g2456.Count == 0)
    {
      return;
    }
    List<_g3483> methods;
    if (Copyright_LorriVik_g2456.TryGetValue(_g3453._g3238.Copyright_LorriVik_g2431, out methods))
    {
      foreach (_g3483 method in methods)
      {
        // Entries with _g417 set are skipped here; the call rewrite in _g3575 tries only those.
        if (!method._g417)
        {
          method.Copyright_LorriVik_g3501(ref line, output, indentation, flag, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
        }
      }
    }
  }

  /// <summary>
  /// Same pass as the one above, but for a nested type: it uses the methods of the enclosing type
  /// and passes that type's name to each entry.
  /// </summary>
  public void _g3502(ref string line, StringBuilder output, string indentation, bool flag, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (Copyright_LorriVik_g2456.Count == 0)
    {
      return;
    }
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    // Both the current type name and _g2423 must contain a dot. For "Outer.Inner" the text before
    // the last dot, "Outer", is the enclosing type.
    if (currentTypeName.IndexOf('.') > -1 && _g3453._g3238._g2423.IndexOf('.') > -1)
    {
      int lastDot = currentTypeName.LastIndexOf('.');
      string outerTypeName = currentTypeName.Substring(0, lastDot);
      List<_g3483> methods;
      if (Copyright_LorriVik_g2456.TryGetValue(outerTypeName, out methods))
      {
        foreach (_g3483 method in methods)
        {
          method._g3502(ref line, output, outerTypeName, indentation, flag, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
        }
      }
    }
  }

  /// <summary>
  /// Rewrites calls in three phases: calls on the current type, calls on the base type, then
  /// occurrences of the _g507 token that is followed by a type name.
  /// </summary>
  public void _g3575(ref string line, StringBuilder output, string indentation, List<string> lines, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (Copyright_LorriVik_g2456.Count > 0)
    {
      // Phase one starts from the first match of the _g555 token followed by "(", found by _g2829.
      int callIndex = _g2782._g2829(line, _g507._g555 + "(", 0, true);
      List<_g3483> methods;
      if (callIndex > -1 && Copyright_LorriVik_g2456.TryGetValue(_g3453._g3238.Copyright_LorriVik_g2431, out methods))
      {
        foreach (_g3483 method in methods)
        {
          // Only entries with _g417 set are tried, and the first one whose _g3503 succeeds ends
          // the method.
          if (method._g417 && method._g3503(ref line, callIndex, output, indentation, lines, ref lineOffset, option, localNames, memberNames, state))
          {
            // This return also skips phases two and three.
            return;
          }
        }
      }
    }
    // Phase two runs only when the current type has a base type name in _g3462.
    if (_g2457.Count > 0)
    {
      string baseTypeName = _g3453._g3238._g3462;
      if (baseTypeName.Length > 0)
      {
        int callIndex = _g2782._g2829(line, _g507._g510 + "(", 0, true);
        List<_g3483> baseMethods;
        // This table is searched with the base type name as the key.
        if (callIndex > -1 && _g2457.TryGetValue(baseTypeName, out baseMethods))
        {
          foreach (_g3483 method in baseMethods)
          {
            if (method._g417 && method._g3504(ref line, ref callIndex, output, _g3453._g3238._g3463, indentation, lines, ref lineOffset, option, localNames, memberNames, state))
            {
              // Stops only phase two; phase three still runs.
              break;
            }
          }
        }
      }
    }
    // Phase three starts at -1 so that the first search begins at index 0; each later search
    // begins one past the previous hit, over the line as rewritten so far.
    int position = -1;
    while ((position = _g2782._g2829(line, _g507.Copyright_LorriVik_g536, position + 1, true)) > -1)
    {
      // App._g69 ends the scan at once and leaves the line as it is at that point.
      if (App._g69)
      {
        return;
      }
      int typeStart = position + _g507.Copyright_LorriVik_g536.Length;
      string typeName = _g2112._g2122(line, typeStart);
      if (typeName.Length > 0)
      {
        // Null means not computed yet. The plain type name is worked out at most once for each
        // occurrence and shared by all owners.
        string plainTypeName = null;
        foreach (string ownerName in Copyright_LorriVik_g2456.Keys)
        {
          // Nullable so that _g2972 runs at most once for each owner, and only when a method name
          // matches.
          bool? ownerMatches = null;
          bool handled = false;
          foreach (_g3483 method in Copyright_LorriVik_g2456[ownerName])
          {
            if (method._g417)
            {
              // Entries with _g951 set are accepted only when their owner is the current type.
              if (!method.Copyright_LorriVik_g951 || ownerName == _g3453._g3238.Copyright_LorriVik_g2431)
              {
                if (plainTypeName == null)
                {
                  plainTypeName = _g2540._g2589(typeName);
                }
                if (plainTypeName == method._g802)
                {
                  if (!ownerMatches.HasValue)
                  {
                    ownerMatches = Copyright_LorriVik_g2871._g2972(typeName, ownerName);
                  }
                  if (ownerMatches.Value && method._g3505(ref line, plainTypeName, typeStart, output, indentation, lines, ref lineOffset, option, localNames, memberNames, state))
                  {
                    handled = true;
                    break;
                  }
                }
              }
            }
          }
          // One successful rewrite ends the search over owners for this occurrence; the while loop
          // then looks for the next occurrence.
          if (handled)
          {
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Rewrites member calls written after a dot, using the methods-by-name table.
  /// </summary>
  public void Copyright_LorriVik_g3576(ref string line, StringBuilder output, string indentation, List<string> lines, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (_g2457.Count == 0)
    {
      return;
    }
    int dotIndex = -1;
    // _g2828 returns each dot position in turn, or -1 when there are no more.
    while ((dotIndex = _g2782._g2828(line, '.', dotIndex + 1)) > -1)
    {
      if (App._g69)
      {
        return;
      }
      int nameStart = dotIndex + 1;
      string memberName = _g2112.Copyright_LorriVik_g2121(line, nameStart);
      List<_g3483> methods;
      // The name must be non-empty, must not follow the _g555 or _g510 tokens right before the
      // dot, and must have entries in _g2457.
      if (memberName.Length != 0 && !_g2782._g2807(line, dotIndex - 1, _g507._g555, false, false, true) && !_g2782._g2807(line, dotIndex - 1, _g507._g510, false, false, true) && _g2457.TryGetValue(memberName, out methods))
      {
        foreach (_g3483 method in methods)
        {
          if (method._g3500(ref line, ref nameStart, output, indentation, lines, ref lineOffset, option, localNames, memberNames, state))
          {
            // _g3500 may move nameStart by ref, so the next search resumes after the rewritten
            // text.
            dotIndex = nameStart;
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Turns calls to registered extension methods into calls that pass the receiver as the first
  /// argument.
  /// </summary>
  public void _g3577(ref string line, bool option)
  {
    if (extensionMethodsByName.Count == 0)
    {
      return;
    }
    int dotIndex = -1;
    while ((dotIndex = _g2782._g2828(line, '.', dotIndex + 1)) > -1)
    {
      if (App._g69)
      {
        return;
      }
      int nameStart = dotIndex + 1;
      string methodName = _g2112.Copyright_LorriVik_g2121(line, nameStart);
      List<_g3483> methods;
      // Methods are looked up by name alone; the receiver check happens in _g2225.
      if (methodName.Length != 0 && extensionMethodsByName.TryGetValue(methodName, out methods))
      {
        foreach (_g3483 method in methods)
        {
          bool converted = false;
          int targetStart, targetEnd;
          string target, remainder;
          // _g2225 decides whether the receiver fits this candidate and returns its text and
          // position through target, targetStart and targetEnd.
          if (_g2218._g2225(line, method._g802, nameStart, _g410.Global, false, method._g954, method._g955, method._g953, out target, out remainder, _g3453._g3238._g2422(), out targetStart, out targetEnd, method._g962, option, _g408.UserCode, method._g965, method._g963, method._g964))
          {
            converted = true;
            // The first '(' after the method name opens the argument list.
            int openParen = line.IndexOf('(', nameStart);
            if (openParen > -1)
            {
              // With existing arguments the receiver goes first, followed by a comma: "x.F(a)"
              // becomes "x.F(x, a)"; with none, "x.F()" becomes "x.F(x)".
              if (_g374._g380(line, openParen).Length > 0)
              {
                line = line.Insert(openParen + 1, target + ", ");
              }
              else
              {
                line = line.Insert(openParen + 1, target);
              }
              // The insertion lies after targetStart, so that offset still points at the receiver,
              // and _g2823 then replaces it with method._g3493.
              line = _g2782._g2823(line, targetStart, target.Length, method._g3493);
              // Moves the search one past the dot.
              dotIndex++;
            }
          }
          // The first candidate that _g2225 accepts ends the search for this name, even when no
          // '(' was found.
          if (converted)
          {
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Records a kind for a name that is qualified by the current type.
  /// </summary>
  public void _g198(string name, Copyright_LorriVik_g411 kind)
  {
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    string fullName;
    if (currentTypeName.Length > 0)
    {
      // For example, type "Outer" and name "X" give the key "Outer.X".
      fullName = currentTypeName + "." + name;
    }
    else
    {
      fullName = name;
    }
    // A later registration under the same key is ignored.
    if (!kindsByFullName.ContainsKey(fullName))
    {
      kindsByFullName.Add(fullName, new KindEntry(kind));
    }
  }

  public Copyright_LorriVik_g411 _g3249(string name)
  {
    // A null result means no entry, and the method then returns None.
    KindEntry entry = Copyright_LorriVik_g2871._g2968<KindEntry>(name, kindsByFullName);
    if (entry != null)
    {
      return entry.Kind;
    }
    return Copyright_LorriVik_g411.None;
  }

  /// <summary>
  /// Parses the parameter list of a method or indexer declaration into counts and parameter
  /// records. parameters stays null when the list is empty.
  /// </summary>
  public void _g3578(string declaration, bool isIndexer, out int parameterCount, out int requiredCount, out bool hasParams, out List<_g3415> parameters)
  {
    parameterCount = 0;
    requiredCount = 0;
    hasParams = false;
    parameters = null;
    string parameterList = "";
    if (isIndexer)
    {
      int thisIndex = Copyright_LorriVik_g981._g990(declaration, "this[");
      if (thisIndex > -1)
      {
        // "this" has four letters, so bracketIndex points at '['. In "int this[int i]", thisIndex
        // is 4 and bracketIndex is 8.
        int bracketIndex = thisIndex + "this".Length;
        parameterList = _g374._g380(declaration, bracketIndex);
      }
    }
    else
    {
      // The first '(' of the declaration starts the list.
      int parenIndex = declaration.IndexOf('(');
      if (parenIndex > -1)
      {
        parameterList = _g374._g380(declaration, parenIndex);
      }
    }
    if (parameterList.Length > 0)
    {
      // The __arglist form becomes one required parameter, and it is not split further.
      if (parameterList == "__arglist")
      {
        parameterCount = 1;
        requiredCount = 1;
        parameters = new List<_g3415>();
        parameters.Add(new _g3415("__arglist", "__arglist", "", "", "", false, false, new Copyright_LorriVik_g881(), false));
        return;
      }
      // parameterCount is the number of comma-separated items, counting params and defaulted ones.
      string[] items = _g2782._g2827(parameterList, ',', false);
      parameterCount = items.Length;
      parameters = new List<_g3415>();
      for (int index = 0; index < items.Length; index++)
      {
        // An item that starts with '[' goes through _g363._g364 first, and that call may change
        // the slot in place.
        if (_g2782.Copyright_LorriVik_g2806(items[index], 0, '[', true))
        {
          _g363._g364(ref items[index]);
        }
        string modifier, name, typeName, arraySuffix;
        bool isParams;
        string genericArguments;
        bool hasDefault;
        ParseParameter(items[index], out modifier, out name, out typeName, out arraySuffix, out isParams, out genericArguments, out hasDefault);
        if (isParams)
        {
          hasParams = true;
        }
        string defaultValue = "";
        if (hasDefault)
        {
          // The default is the trimmed text after the first '='.
          int equalsIndex = items[index].IndexOf('=');
          defaultValue = items[index].Substring(equalsIndex + 1).Trim();
        }
        // Only items that have neither params nor a default are required. "(int a, int b = 2)"
        // gives 2 parameters, 1 required, and the default "2" for b.
        if (!isParams && !hasDefault)
        {
          requiredCount = requiredCount + 1;
        }
        bool isRef = false;
        bool isOut = false;
        // Only the _g547 and _g540 modifiers set the by-reference flags.
        if (modifier == _g507._g547)
        {
          isRef = true;
        }
        else if (modifier == _g507._g540)
        {
          isOut = true;
        }
        Copyright_LorriVik_g881 typeInfo = new Copyright_LorriVik_g881(typeName, genericArguments);
        parameters.Add(new _g3415(name, typeName, arraySuffix, genericArguments, defaultValue, isRef, isOut, typeInfo, isParams));
      }
    }
  }

  /// <summary>
  /// Registers a delegate declaration: its signature with the delegate name changed to "invoke",
  /// its type parameters without variance, its argument list and its parameter counts.
  /// </summary>
  public void _g3579(string declaration, string delegateName, List<string> lines, int lineIndex)
  {
    int keywordIndex = _g2782._g2829(declaration, "delegate", 0, true);
    // Everything after the "delegate" keyword, trimmed.
    string signature = declaration.Substring(keywordIndex + "delegate".Length).Trim();
    string converted;
    string typeParameters = Copyright_LorriVik_g1211._g1250(declaration);
    if (typeParameters.Length > 0)
    {
      // The type parameter text is removed wherever it appears in the signature.
      converted = signature.Replace(typeParameters, "");
    }
    else
    {
      converted = signature;
    }
    string plainTypeParameters;
    if (typeParameters.Length > 0)
    {
      plainTypeParameters = typeParameters;
      // Removes variance: "<in T, out R>" becomes "<T, R>". The forms with no space after the
      // comma are rewritten to ", ".
      plainTypeParameters = plainTypeParameters.Replace("<in ", "<");
      plainTypeParameters = plainTypeParameters.Replace("< in ", "<");
      plainTypeParameters = plainTypeParameters.Replace(", in ", ", ");
      plainTypeParameters = plainTypeParameters.Replace(",in ", ", ");
      plainTypeParameters = plainTypeParameters.Replace("<out ", "<");
      plainTypeParameters = plainTypeParameters.Replace("< out ", "<");
      plainTypeParameters = plainTypeParameters.Replace(", out ", ", ");
      plainTypeParameters = plainTypeParameters.Replace(",out ", ", ");
    }
    else
    {
      plainTypeParameters = "";
    }
    List<string> firstNames = new List<string>();
    List<string> secondNames = new List<string>();
    _g3285 resultKind;
    bool firstFlag, secondFlag;
    string resultText;
    _g430 resultInfo;
    // Converts the signature in place; its other outputs are not used here.
    _g3300._g3307(ref converted, delegateName, "", true, false, false, false, firstNames, secondNames, out resultKind, null, lines, lineIndex, false, out firstFlag, out secondFlag, out resultText, out resultInfo, false);
    // The delegate's name becomes "invoke" in the converted signature.
    converted = _g2782._g2825(converted, delegateName, "invoke", false, true);
    int typeParameterCount = typeParameters.Length > 0 ? _g2084._g2093(typeParameters) : 0;
    string argumentList = "";
    int parenIndex = converted.IndexOf('(');
    string parameterList = _g374._g380(converted, parenIndex);
    if (parameterList.Length > 0)
    {
      string[] items = _g2782._g2827(parameterList, ',', false);
      for (int index = 0; index < items.Length; index++)
      {
        if (index > 0)
        {
          argumentList += ", ";
        }
        // Each argument is the last part of its trimmed parameter item, as _g2118 with -1 returns
        // it, and the arguments are joined by ", ".
        argumentList += _g2112._g2118(items[index].Trim(), -1);
      }
    }
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    string fullName;
    if (currentTypeName.Length > 0)
    {
      // The full name carries the current type as a prefix when one is set.
      fullName = currentTypeName + "." + delegateName;
    }
    else
    {
      fullName = delegateName;
    }
    int parameterCount, requiredCount;
    bool hasParams;
    List<_g3415> parameters;
    // The counts come from the original declaration, not from the converted text.
    _g3578(declaration, false, out parameterCount, out requiredCount, out hasParams, out parameters);
    // A delegate returns a value when "void" is not found in the converted signature.
    Copyright_LorriVik_g3216 delegateInfo = new Copyright_LorriVik_g3216(fullName, typeParameterCount, _g2782._g2829(converted, "void", 0, true) == -1, plainTypeParameters, "(" + parameterList + ")", "(" + argumentList + ")", converted.TrimEnd(';'), parameterCount, requiredCount, parameters);
    if (!delegatesByName.ContainsKey(delegateName))
    {
      delegatesByName.Add(delegateName, new List<Copyright_LorriVik_g3216>());
    }
    // Same-named delegates accumulate and are not replaced.
    delegatesByName[delegateName].Add(delegateInfo);
  }

  /// <summary>
  /// Registers an event under the current type, taking the signature from the delegate it uses.
  /// </summary>
  public void _g3580(string eventName, string delegateType, string ownerName, bool isStatic, bool isAbstract, bool isOverride)
  {
    string delegateName, genericArguments;
    _g2540._g2580(delegateType, out delegateName, out genericArguments);
    // The generic arity comes from the argument text; without arguments it is 0.
    int genericCount = genericArguments.Length > 0 ? _g2084._g2093(genericArguments) : 0;
    _g415 signature;
    string typeParameters, parameterList, argumentList;
    bool returnsValue;
    // Delegates declared in this registry are tried first, then the external registry; when
    // neither knows the delegate, no event is recorded.
    Copyright_LorriVik_g3216 delegateInfo = _g3600(delegateName, genericCount);
    if (delegateInfo != null)
    {
      typeParameters = delegateInfo._g3217;
      parameterList = delegateInfo._g3218;
      argumentList = delegateInfo._g3219;
      returnsValue = delegateInfo.Copyright_LorriVik_g416;
      signature = new _g415(delegateInfo.Copyright_LorriVik_g416, false, false, delegateInfo._g805 > 0, delegateInfo._g805, delegateInfo._g422, false, isStatic);
    }
    else
    {
      Copyright_LorriVik_g3216 externalInfo = _g3237._g3238._g3242(delegateName, genericCount);
      if (externalInfo != null)
      {
        typeParameters = externalInfo._g3217;
        parameterList = externalInfo._g3218;
        argumentList = externalInfo._g3219;
        returnsValue = externalInfo.Copyright_LorriVik_g416;
        signature = new _g415(externalInfo.Copyright_LorriVik_g416, false, false, externalInfo._g805 > 0, externalInfo._g805, externalInfo._g422, false, isStatic);
      }
      else
      {
        return;
      }
    }
    // The event's type parameters, parameter list, argument list and return flag are all copied
    // from the delegate record that was found.
    _g3222 eventInfo = new _g3222(eventName, delegateType, ownerName, isStatic, isAbstract, isOverride, typeParameters, parameterList, argumentList, returnsValue, signature);
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (!eventsByTypeName.ContainsKey(currentTypeName))
    {
      eventsByTypeName.Add(currentTypeName, new List<_g3222>());
    }
    eventsByTypeName[currentTypeName].Add(eventInfo);
  }

  /// <summary>
  /// Records an interface by name and arity, and also registers it as an interface type through
  /// _g465 and _g459._g480.
  /// </summary>
  public void Copyright_LorriVik_g3581(string interfaceName, string typeParameters, bool isGeneric, List<string> typeParameterNames)
  {
    // A non-generic interface is recorded with arity 0, whatever list is passed.
    Copyright_LorriVik_g3221 interfaceInfo = new Copyright_LorriVik_g3221(typeParameters, isGeneric ? typeParameterNames.Count : 0);
    if (!interfacesByName.ContainsKey(interfaceName))
    {
      interfacesByName.Add(interfaceName, new List<Copyright_LorriVik_g3221>());
    }
    interfacesByName[interfaceName].Add(interfaceInfo);
    _g3508 typeInfo = new _g3508(interfaceName, typeParameters, _g412.InterfaceType, typeParameterNames);
    _g465(interfaceName, typeInfo);
    _g459._g480(_g3453._g3238._g2428, interfaceName, "");
  }

  /// <summary>
  /// Adds a local variable to _g2453 and returns it; an empty name returns null.
  /// </summary>
  public _g3514 _g3582(string name, string typeArguments, string arraySuffix, bool flag, string typeName, bool isConstant, int level, bool option)
  {
    if (name.Length == 0)
    {
      return null;
    }
    // The rename kind is always None here, so _g1082 gets false as its third argument.
    Copyright_LorriVik_g3566 renameKind = Copyright_LorriVik_g3566.None;
    string newName = Options.Copyright_LorriVik_g1046._g1082(name, "", renameKind != Copyright_LorriVik_g3566.None);
    // Only a constant with the _g2170 option set gets a new name: the mapped name in upper case,
    // or the original name in upper case when the mapping is empty, so "max" becomes "MAX".
    if (isConstant && Options._g2164._g2170)
    {
      if (newName.Length > 0)
      {
        newName = newName.ToUpper();
      }
      else
      {
        newName = name.ToUpper();
      }
    }
    else
    {
      // Any other local keeps an empty new name, and the result of _g1082 is dropped.
      newName = "";
    }
    _g3514 variable = new _g3514(name, false, "", "", false, typeName, typeArguments, arraySuffix, false, flag, false, isConstant, level, option, newName, renameKind);
    // When _g2487 reports the name, _g1287._g1318 runs on the locals list before the new entry is
    // added.
    if (_g2487(name))
    {
      _g1287._g1318(name, _g2453);
    }
    _g2453.Add(variable);
    return variable;
  }

  /// <summary>
  /// Registers a field or other member under the current type and returns it; an empty name returns
  /// null.
  /// </summary>
  public _g3514 _g3583(string name, string ownerName, string access, string typeArguments, bool isExternal, bool flag, string arraySuffix, bool isProtected, string typeName, bool isConstant, bool option)
  {
    if (name.Length == 0)
    {
      return null;
    }
    // Private means the access text equals the _g543 token exactly.
    bool isPrivate = access == _g507._g543;
    Copyright_LorriVik_g3566 renameKind = Copyright_LorriVik_g3566.None;
    string newName;
    // "this" and "base" always keep an empty new name.
    if (name != "this" && name != "base")
    {
      if (isPrivate)
      {
        if (isConstant && Options._g2164._g2170)
        {
          // Private members get the configured prefix, from _g2852 with "_", and lose their
          // leading underscores; "_max" as a constant with the option set becomes the prefix plus
          // "MAX".
          newName = _g2782._g2852(Options._g2164.Copyright_LorriVik_g2166, "_") + name.ToUpper().TrimStart('_');
        }
        else
        {
          newName = _g2782._g2852(Options._g2164.Copyright_LorriVik_g2166, "_") + name.TrimStart('_');
        }
      }
      else if (isConstant && Options._g2164._g2170)
      {
        newName = name.ToUpper();
      }
      else
      {
        newName = "";
      }
    }
    else
    {
      newName = "";
    }
    _g3514 member = new _g3514(name, true, ownerName, _g3453._g3238.Copyright_LorriVik_g2431, isPrivate, typeName, typeArguments, arraySuffix, isExternal, false, isProtected, isConstant, 0, option, newName, renameKind);
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (!_g2454.ContainsKey(currentTypeName))
    {
      _g2454.Add(currentTypeName, new List<_g3514>());
    }
    _g2454[currentTypeName].Add(member);
    // Only members that are neither private nor protected go into the by-name table used by
    // _g3587.
    if (!isPrivate && !isProtected)
    {
      List<_g3514> sameNamed;
      if (_g2455.TryGetValue(name, out sameNamed))
      {
        sameNamed.Add(member);
      }
      else
      {
        _g2455.Add(name, new List<_g3514> { member });
      }
    }
    return member;
  }

  /// <summary>
  /// Registers an enum member in the enum's type record and in both member tables.
  /// </summary>
  public void _g3584(string name, string ownerName, string enumName)
  {
    if (name.Length == 0)
    {
      return;
    }
    // The enum is found by its name with arity 0; if it is not known, only the tables are updated.
    _g3508 enumType = _g2469(enumName, 0);
    if (enumType != null)
    {
      enumType._g255(name, false, _g408.UserCode);
    }
    string newName;
    // With option _g2172 set, "Red" is renamed "RED", while "RED" keeps an empty new name.
    if (Options._g2164._g2172 && name != name.ToUpper())
    {
      newName = name.ToUpper();
    }
    else
    {
      newName = "";
    }
    // Typed as the enum itself and marked constant.
    _g3514 member = new _g3514(name, true, ownerName, enumName, false, enumName, "", "", true, false, false, true, 0, false, newName, Copyright_LorriVik_g3566.None);
    if (!_g2454.ContainsKey(enumName))
    {
      _g2454.Add(enumName, new List<_g3514>());
    }
    _g2454[enumName].Add(member);
    // Enum members always go into the by-name table.
    List<_g3514> sameNamed;
    if (_g2455.TryGetValue(name, out sameNamed))
    {
      sameNamed.Add(member);
      return;
    }
    _g2455.Add(name, new List<_g3514> { member });
  }

  /// <summary>
  /// Parses a method, property, indexer, operator or constructor declaration and registers it,
  /// along with an extension-method entry when it qualifies.
  /// </summary>
  public void _g3585(string declaration, List<string> lines, int lineIndex, string ownerName, bool isInterface)
  {
    bool isExplicit;
    string explicitInterface;
    string methodName = Copyright_LorriVik_g1211.Copyright_LorriVik_g1261(declaration, out isExplicit, out explicitInterface);
    if (methodName.Length == 0)
    {
      // When no name can be read, the declaration goes to _g1239 and nothing is registered.
      Copyright_LorriVik_g1211._g1239(declaration);
      return;
    }
    bool isIndexer = Copyright_LorriVik_g1211.Copyright_LorriVik_g1236(declaration);
    string owner;
    if (isInterface)
    {
      // Interface members are owned by the interface name that is passed in; all others by
      // _g2422().
      owner = ownerName;
    }
    else
    {
      owner = _g3453._g3238._g2422();
    }
    bool isPrivate = !isInterface && Copyright_LorriVik_g1211._g1242(declaration);
    // Protected requires the _g544 token and the absence of the _g534 token.
    bool isProtected = !isPrivate && !isInterface && _g2782._g2829(declaration, _g507._g544, 0, true) > -1 && _g2782._g2829(declaration, _g507._g534, 0, true) == -1;
    bool isStatic = Copyright_LorriVik_g1211._g1258(declaration);
    bool isConstructor = false;
    // A constructor is named like its owner, or, when there is no owner, starts with a modifier or
    // the _g551 token followed by the name and "(".
    if (_g3453._g3238._g2414 > 0 && methodName == owner)
    {
      isConstructor = true;
    }
    else if (owner.Length == 0)
    {
      string modifier = Copyright_LorriVik_g1211._g1240(declaration);
      if (_g2782.Copyright_LorriVik_g2806(declaration, 0, modifier + " " + methodName + "(", true, true, true) || _g2782.Copyright_LorriVik_g2806(declaration, 0, _g507.Copyright_LorriVik_g551 + " " + methodName + "(", true, true, true))
      {
        isConstructor = true;
      }
    }
    // Static constructors are not registered at all.
    if (isConstructor && isStatic)
    {
      return;
    }
    bool returnsValue = false;
    bool isProperty = false;
    bool isOperator = false;
    // Declarations containing the _g564 token, and constructors, keep all three flags false;
    // otherwise the _g539 token means operator, a hit from _g1253 means a value-returning method,
    // and anything else is a property.
    if (!isConstructor && _g2782._g2829(declaration, _g507._g564, 0, true) == -1)
    {
      if (_g2782._g2829(declaration, _g507._g539, 0, true) > -1)
      {
        isOperator = true;
      }
      else if (Copyright_LorriVik_g1211._g1253(declaration) > -1)
      {
        returnsValue = true;
      }
      else
      {
        isProperty = true;
      }
    }
    string returnType, returnTypeArguments, returnArraySuffix;
    if (returnsValue || isProperty || isOperator)
    {
      _g2540.Copyright_LorriVik_g2581(Copyright_LorriVik_g1211._g1259(declaration), out returnType, out returnTypeArguments, out returnArraySuffix);
    }
    else
    {
      returnType = "";
      returnTypeArguments = "";
      returnArraySuffix = "";
    }
    bool hasGetter = false;
    bool hasSetter = false;
    if (isProperty)
    {
      // Accessors are read from an inline brace block if there is one, otherwise from the lines
      // that follow.
      int braceIndex = declaration.IndexOf('{');
      if (braceIndex > -1)
      {
        int closingIndex = _g374._g382(declaration, braceIndex);
        Copyright_LorriVik_g1211._g1257(declaration.Substring(braceIndex, 1 + closingIndex - braceIndex), out hasGetter, out hasSetter);
      }
      else
      {
        int startLine, endLine;
        Copyright_LorriVik_g1211.Copyright_LorriVik_g1256(lines, lineIndex, out hasGetter, out hasSetter, out startLine, out endLine);
      }
    }
    int parameterCount = 0;
    int requiredCount = 0;
    bool hasParams = false;
    List<_g3415> parameters = null;
    // Plain properties have no parameter list, while indexers do.
    if (declaration.Length > 0 && (!isProperty || isIndexer))
    {
      _g3578(declaration, isIndexer, out parameterCount, out requiredCount, out hasParams, out parameters);
    }
    Copyright_LorriVik_g3566 renameKind = Copyright_LorriVik_g3566.None;
    // Override, new and virtual exclude each other in that order, and private members get none of
    // them.
    bool isOverride = !isPrivate && _g2782._g2829(declaration, _g507.Copyright_LorriVik_g541, 0, true) > -1;
    bool isNewSlot = !isPrivate && !isOverride && _g2782._g2829(declaration, _g507._g563, 0, true) > -1;
    bool isVirtual = !isPrivate && !isStatic && !isOverride && !isNewSlot && _g2782._g2829(declaration, _g507._g508, 0, true) > -1;
    string newName;
    // Private methods that are neither properties nor explicit interface implementations get the
    // prefix; "Dispose" becomes "dispose" only in types whose _g2416 list contains IDisposable.
    if (isPrivate && !isProperty && explicitInterface.Length == 0)
    {
      newName = _g2782._g2852(Options._g2164.Copyright_LorriVik_g2166, "_") + methodName.TrimStart('_');
    }
    else if (methodName == "Dispose")
    {
      if (_g3453._g3238.Copyright_LorriVik_g2416.Contains("IDisposable") || _g3453._g3238.Copyright_LorriVik_g2416.Contains("System.IDisposable"))
      {
        newName = "dispose";
      }
      else
      {
        newName = "";
      }
    }
    else
    {
      newName = "";
    }
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    _g3508 currentType = _g3238._g2469(currentTypeName);
    // An instance constructor marks the current type through its own call.
    if (isConstructor && !isStatic && currentType != null)
    {
      currentType.Copyright_LorriVik_g3511();
    }
    string containerName;
    if (owner.Length > 0)
    {
      containerName = _g3453._g3238.Copyright_LorriVik_g2431;
    }
    else
    {
      containerName = "";
    }
    _g3483 method = new _g3483(methodName, owner, containerName, returnType, returnTypeArguments, returnArraySuffix, isIndexer, isPrivate, isProtected, isProperty, returnsValue, isConstructor, isStatic, hasGetter, hasSetter, parameterCount, requiredCount, parameters, hasParams, newName, renameKind, isNewSlot, isVirtual, false, false);
    _g898._g899(method, Copyright_LorriVik_g2456);
    // A static method whose parameter list starts with the _g555 token is also registered as an
    // extension method.
    if (isStatic && _g2782._g2829(declaration, "(" + _g507._g555 + " ", 0, true) > -1)
    {
      List<_g3415> remainingParameters = new List<_g3415>();
      remainingParameters.AddRange(parameters);
      remainingParameters.RemoveAt(0);
      // The extension entry is owned by the first parameter's type, and that parameter is removed
      // from its parameter list and its counts.
      _g3483 extensionMethod = new _g3483(methodName, parameters[0]._g357, _g3453._g3238.Copyright_LorriVik_g2431, returnType, returnTypeArguments, returnArraySuffix, isIndexer, isPrivate, isProtected, isProperty, returnsValue, false, false, hasGetter, hasSetter, parameterCount - 1, requiredCount - 1, remainingParameters, false, newName, renameKind, false, false, false, false);
      extensionMethod.Copyright_LorriVik_g3496(parameters[0]._g357, parameters[0]._g358, parameters[0]._g359);
      List<_g3483> sameNamed;
      if (extensionMethodsByName.TryGetValue(methodName, out sameNamed))
      {
        sameNamed.Add(extensionMethod);
      }
      else
      {
        extensionMethodsByName.Add(methodName, new List<_g3483> { extensionMethod });
      }
    }
    // The method is also listed under the current type name, in addition to the call to
    // _g898._g899 above.
    if (!Copyright_LorriVik_g2456.ContainsKey(currentTypeName))
    {
      Copyright_LorriVik_g2456.Add(currentTypeName, new List<_g3483>());
    }
    Copyright_LorriVik_g2456[currentTypeName].Add(method);
    // Private methods and entries with _g952 set stay out of the by-name table.
    if (!isPrivate && !method._g952)
    {
      List<_g3483> sameNamedMethods;
      if (_g2457.TryGetValue(methodName, out sameNamedMethods))
      {
        sameNamedMethods.Add(method);
        return;
      }
      _g2457.Add(methodName, new List<_g3483> { method });
    }
  }

  /// <summary>
  /// Lets every member of the current type apply its rewrite to the line, in registration order.
  /// </summary>
  public void _g3520(ref string line, bool flag, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (_g2454.Count == 0)
    {
      return;
    }
    List<_g3514> members;
    if (_g2454.TryGetValue(_g3453._g3238.Copyright_LorriVik_g2431, out members))
    {
      foreach (_g3514 member in members)
      {
        member._g3520(ref line, flag, indentation, output, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
      }
    }
  }

  /// <summary>
  /// Checks whether the identifier at insertIndex is a member of the current type; if so, that
  /// member rewrites the line as if "this." had been written there.
  /// </summary>
  public void Copyright_LorriVik_g3586(ref string line, int insertIndex, string indentation, bool flag, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (_g2454.Count == 0)
    {
      return;
    }
    List<_g3514> members;
    if (_g2454.TryGetValue(_g3453._g3238.Copyright_LorriVik_g2431, out members))
    {
      foreach (_g3514 member in members)
      {
        if (_g2112.Copyright_LorriVik_g2121(line, insertIndex) == member._g802)
        {
          // A temporary "this." prefix lets the member's rewrite for qualified access apply.
          line = line.Insert(insertIndex, "this.");
          member._g3520(ref line, flag, indentation, output, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
          // If the member replaced or removed the prefix, the result is kept; only the first
          // matching member is tried.
          if (insertIndex >= line.Length || !_g2782.Copyright_LorriVik_g2806(line, insertIndex, "this.", false, true, true))
          {
            break;
          }
          // The prefix is still there unchanged, so it is removed and the line goes back to its
          // original text.
          line = line.Remove(insertIndex, "this.".Length);
          return;
        }
      }
    }
  }

  /// <summary>
  /// The member counterpart of the nested-type pass: members of the enclosing type rewrite the line
  /// and get the outer type name.
  /// </summary>
  public void Copyright_LorriVik_g3521(ref string line, bool flag, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (_g2454.Count == 0)
    {
      return;
    }
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (currentTypeName.IndexOf('.') > -1 && _g3453._g3238._g2423.IndexOf('.') > -1)
    {
      int lastDot = currentTypeName.LastIndexOf('.');
      string outerTypeName = currentTypeName.Substring(0, lastDot);
      List<_g3514> members;
      if (_g2454.TryGetValue(outerTypeName, out members))
      {
        foreach (_g3514 member in members)
        {
          member.Copyright_LorriVik_g3521(ref line, flag, outerTypeName, indentation, output, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
        }
      }
    }
  }

  /// <summary>
  /// Lets every local in _g2453 apply its rewrite, in list order.
  /// </summary>
  public void _g3522(ref string line, bool flag, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    foreach (_g3514 variable in _g2453)
    {
      variable._g3522(ref line, flag, indentation, output, lines, lineIndex, ref lineOffset, option, localNames, memberNames, state);
    }
  }

  /// <summary>
  /// Rewrites field accesses written after a dot, using the members-by-name table, and skips names
  /// after the _g555 or _g510 tokens.
  /// </summary>
  public void _g3587(ref string line, bool flag, string indentation, StringBuilder output, List<string> lines, ref int lineOffset, bool option, Dictionary<string, int> localNames, Dictionary<string, int> memberNames, _g3420._g3422 state)
  {
    if (_g2455.Count == 0)
    {
      return;
    }
    int dotIndex = -1;
    while ((dotIndex = _g2782._g2828(line, '.', dotIndex + 1)) > -1)
    {
      if (App._g69)
      {
        return;
      }
      int nameStart = dotIndex + 1;
      string memberName = _g2112.Copyright_LorriVik_g2121(line, nameStart);
      if (memberName.Length != 0 && !_g2782._g2807(line, dotIndex - 1, _g507._g555, false, false, true) && !_g2782._g2807(line, dotIndex - 1, _g507._g510, false, false, true))
      {
        // When flag is set, the name _g507 holds for that case is skipped.
        if (!flag || memberName != _g507.Copyright_LorriVik_g561)
        {
          List<_g3514> members;
          if (_g2455.TryGetValue(memberName, out members))
          {
            foreach (_g3514 member in members)
            {
              if (member._g3518(ref line, ref nameStart, indentation, output, lines, ref lineOffset, option, localNames, memberNames, state))
              {
                // _g3518 may move nameStart, so scanning resumes after the rewritten text.
                dotIndex = nameStart;
                break;
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Asks _g3393._g3395 whether an interface with this name and arity has been registered.
  /// </summary>
  public bool _g1273(string name, int genericCount)
  {
    return _g3393._g3395(name, genericCount, interfacesByName);
  }

  /// <summary>
  /// Returns the type's _g3512 list; for an unknown type it returns null with found false.
  /// </summary>
  public List<_g757> _g3588(string typeName, int genericCount, out bool found)
  {
    _g3508 typeInfo = _g2468(typeName, genericCount);
    if (typeInfo != null)
    {
      return typeInfo._g3512(out found);
    }
    found = false;
    return null;
  }

  /// <summary>
  /// Registers a method taken from a metadata member record, owned by ownerName and listed under
  /// the current type.
  /// </summary>
  public void _g3589(_g3398 member, string ownerName, bool usesOriginalType)
  {
    string returnType, returnTypeArguments, returnArraySuffix;
    List<_g3415> parameters;
    _g3483 method;
    string currentTypeName;
    if (member.Copyright_LorriVik_g416)
    {
      // A non-negative _g3413 is passed to _g942 to get a type text. When that text is non-empty
      // it replaces the return type and clears usesOriginalType; when it is empty, only the bare
      // type name is kept.
      if (member._g3413 > -1)
      {
        string mappedType = _g3453._g3238._g942(member._g3413);
        if (mappedType.Length > 0)
        {
          _g2540.Copyright_LorriVik_g2581(mappedType, out returnType, out returnTypeArguments, out returnArraySuffix);
          usesOriginalType = false;
        }
        else
        {
          returnType = member._g3414._g357;
          returnTypeArguments = "";
          returnArraySuffix = "";
        }
      }
      else
      {
        returnType = member._g3414._g357;
        returnTypeArguments = member._g3414._g823;
        returnArraySuffix = member._g3414._g358;
      }
    }
    else
    {
      returnType = "";
      returnTypeArguments = "";
      returnArraySuffix = "";
    }
    if (member._g965 == null)
    {
      parameters = null;
    }
    else
    {
      parameters = new List<_g3415>();
      foreach (_g3415 source in member._g965)
      {
        // Each parameter is taken from _g885 and has its type remapped the same way when
        // _g915._g803 is non-negative.
        _g3415 parameter = source._g885;
        if (parameter._g915._g803 > -1)
        {
          string mappedType = _g3453._g3238._g942(parameter._g915._g803);
          if (mappedType.Length > 0)
          {
            string parameterType, parameterTypeArguments, parameterArraySuffix;
            _g2540.Copyright_LorriVik_g2581(mappedType, out parameterType, out parameterTypeArguments, out parameterArraySuffix);
            parameter._g3418(parameterType, parameterTypeArguments, parameterArraySuffix);
          }
        }
        parameters.Add(parameter);
      }
    }
    // The record passes _g3409 as protected, the return flag, the static flag, and the counts
    // _g805 and _g422.
    method = new _g3483(member._g3405, ownerName, _g3453._g3238.Copyright_LorriVik_g2431, returnType, returnTypeArguments, returnArraySuffix, false, false, member._g3409, false, member.Copyright_LorriVik_g416, false, member.Copyright_LorriVik_g3406, false, false, member._g805, member._g422, parameters, false, "", Copyright_LorriVik_g3566.None, false, false, true, usesOriginalType);
    method._g960(member._g954);
    currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (!Copyright_LorriVik_g2456.ContainsKey(currentTypeName))
    {
      Copyright_LorriVik_g2456.Add(currentTypeName, new List<_g3483>());
    }
    Copyright_LorriVik_g2456[currentTypeName].Add(method);
    if (!method._g952)
    {
      List<_g3483> sameNamed;
      if (_g2457.TryGetValue(member._g3405, out sameNamed))
      {
        sameNamed.Add(method);
      }
      else
      {
        _g2457.Add(member._g3405, new List<_g3483> { method });
      }
    }
    // Static members are also added to the current type record _g2467, tagged as custom assembly
    // code.
    if (member.Copyright_LorriVik_g3406)
    {
      _g3508 currentType = _g2467;
      if (currentType != null)
      {
        currentType._g253(member._g3405, member.Copyright_LorriVik_g416, member._g805, member._g422, member.Copyright_LorriVik_g416 && member._g3414._g2864, _g408.CustomAssemblyCode);
      }
    }
  }

  /// <summary>
  /// Registers a property from a metadata record; its type is resolved the same way as a method's
  /// return type, and it has no parameters.
  /// </summary>
  public void _g3590(_g3398 member, string ownerName, bool usesOriginalType)
  {
    string typeName, typeArguments, arraySuffix;
    _g3483 property;
    string currentTypeName;
    if (member._g3413 > -1)
    {
      string mappedType = _g3453._g3238._g942(member._g3413);
      if (mappedType.Length > 0)
      {
        _g2540.Copyright_LorriVik_g2581(mappedType, out typeName, out typeArguments, out arraySuffix);
        usesOriginalType = false;
      }
      else
      {
        typeName = member._g3414._g357;
        typeArguments = "";
        arraySuffix = "";
      }
    }
    else
    {
      typeName = member._g3414._g357;
      typeArguments = member._g3414._g823;
      arraySuffix = member._g3414._g358;
    }
    // The getter and setter flags come from the record, and the property flag is set.
    property = new _g3483(member._g3405, ownerName, _g3453._g3238.Copyright_LorriVik_g2431, typeName, typeArguments, arraySuffix, false, false, member._g3409, true, false, false, member.Copyright_LorriVik_g3406, member.Copyright_LorriVik_g3411, member._g3412, 0, 0, null, false, "", Copyright_LorriVik_g3566.None, false, false, true, usesOriginalType);
    property._g960(member._g954);
    currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (!Copyright_LorriVik_g2456.ContainsKey(currentTypeName))
    {
      Copyright_LorriVik_g2456.Add(currentTypeName, new List<_g3483>());
    }
    Copyright_LorriVik_g2456[currentTypeName].Add(property);
    if (!property._g952)
    {
      List<_g3483> sameNamed;
      if (_g2457.TryGetValue(property._g802, out sameNamed))
      {
        sameNamed.Add(property);
      }
      else
      {
        _g2457.Add(property._g802, new List<_g3483> { property });
      }
    }
    if (member.Copyright_LorriVik_g3406)
    {
      _g3508 currentType = _g2467;
      if (currentType != null)
      {
        currentType._g254(member._g3405, member._g3414._g2864, _g408.CustomAssemblyCode);
      }
    }
  }

  /// <summary>
  /// Registers a field through _g3583 and then adds it to _g2454 and _g2455 where it is not listed
  /// yet. Because _g3583 already adds non-protected fields to both tables, they stay listed once.
  /// </summary>
  public void Copyright_LorriVik_g3591(_g3398 member, string ownerName, bool usesOriginalType)
  {
    string typeName, typeArguments, arraySuffix;
    _g3514 field;
    string currentTypeName;
    List<_g3514> members;
    if (member._g3413 > -1)
    {
      string mappedType = _g3453._g3238._g942(member._g3413);
      if (mappedType.Length > 0)
      {
        _g2540.Copyright_LorriVik_g2581(mappedType, out typeName, out typeArguments, out arraySuffix);
        usesOriginalType = false;
      }
      else
      {
        typeName = member._g3414._g357;
        typeArguments = "";
        arraySuffix = "";
      }
    }
    else
    {
      typeName = member._g3414._g357;
      typeArguments = member._g3414._g823;
      arraySuffix = member._g3414._g358;
    }
    // The access text is "protected" or "public", so the field is never private, and it is not
    // registered as a constant.
    field = _g3583(member._g3405, ownerName, member._g3409 ? "protected" : "public", typeArguments, member.Copyright_LorriVik_g3406, false, arraySuffix, member._g3409, typeName, false, usesOriginalType);
    field._g960(member._g954);
    currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    if (_g2454.TryGetValue(currentTypeName, out members))
    {
      // _g3583 has already listed the field, so this check keeps it from appearing twice under the
      // type.
      if (!members.Contains(field))
      {
        members.Add(field);
      }
    }
    else
    {
      _g2454.Add(currentTypeName, new List<_g3514> { field });
    }
    if (!field._g952)
    {
      List<_g3514> sameNamed;
      if (_g2455.TryGetValue(member._g3405, out sameNamed))
      {
        if (!sameNamed.Contains(field))
        {
          sameNamed.Add(field);
        }
      }
      else
      {
        _g2455.Add(member._g3405, new List<_g3514> { field });
      }
    }
    // Static fields are also added to the current type record.
    if (member.Copyright_LorriVik_g3406)
    {
      _g3508 currentType = _g2467;
      if (currentType != null)
      {
        currentType._g255(member._g3405, member._g3414._g2864, _g408.CustomAssemblyCode);
      }
    }
  }

  /// <summary>
  /// Registers an event from a metadata record, using only the external delegate registry; if the
  /// delegate is unknown, nothing is added.
  /// </summary>
  public void _g3592(_g829 eventMember)
  {
    _g415 signature;
    string typeParameters, parameterList, argumentList;
    bool returnsValue;
    int genericCount = eventMember._g832.Length > 0 ? _g2084._g2093(eventMember._g832) : 0;
    Copyright_LorriVik_g3216 delegateInfo = _g3237._g3238._g3242(eventMember.Copyright_LorriVik_g831, genericCount);
    if (delegateInfo != null)
    {
      typeParameters = delegateInfo._g3217;
      parameterList = delegateInfo._g3218;
      argumentList = delegateInfo._g3219;
      returnsValue = delegateInfo.Copyright_LorriVik_g416;
      signature = new _g415(delegateInfo.Copyright_LorriVik_g416, false, false, delegateInfo._g805 > 0, delegateInfo._g805, delegateInfo._g422, false, false);
    }
    else
    {
      return;
    }
    string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
    // The delegate type text is the name joined with the generic argument text, the owner is the
    // current type, and the event is non-static.
    _g3222 eventInfo = new _g3222(eventMember._g802, eventMember.Copyright_LorriVik_g831 + eventMember._g832, currentTypeName, false, false, false, typeParameters, parameterList, argumentList, returnsValue, signature);
    eventInfo._g3230(eventMember._g830);
    if (!eventsByTypeName.ContainsKey(currentTypeName))
    {
      eventsByTypeName.Add(currentTypeName, new List<_g3222>());
    }
    eventsByTypeName[currentTypeName].Add(eventInfo);
  }

  /// <summary>
  /// The member list of the current type, or null when it has none.
  /// </summary>
  public List<_g3514> _g3593
  {
    get
    {
      if (_g2454.Count > 0)
      {
        string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
        if (_g2454.ContainsKey(currentTypeName))
        {
          return _g2454[currentTypeName];
        }
      }
      return null;
    }
  }

  /// <summary>
  /// True when a method with this name has _g418 set and a return type whose plain form matches
  /// typeName. The by-name table is searched first, then the current type's methods.
  /// </summary>
  public bool _g3250(string name, string typeName)
  {
    if (_g2112._g2117(name))
    {
      string plainTypeName = _g2540._g2589(typeName);
      List<_g3483> methods;
      if (_g2457.TryGetValue(name, out methods))
      {
        foreach (_g3483 method in methods)
        {
          if (method._g418 && plainTypeName == _g2540._g2589(method.Copyright_LorriVik_g891))
          {
            return true;
          }
        }
      }
      if (Copyright_LorriVik_g2456.Count > 0)
      {
        string currentTypeName = _g3453._g3238.Copyright_LorriVik_g2431;
        if (Copyright_LorriVik_g2456.ContainsKey(currentTypeName))
        {
          List<_g3483> ownMethods = Copyright_LorriVik_g2456[currentTypeName];
          for (int index = 0; index < ownMethods.Count; index++)
          {
            if (ownMethods[index]._g418 && plainTypeName == _g2540._g2589(ownMethods[index].Copyright_LorriVik_g891) && ownMethods[index]._g802 == name)
            {
              return true;
            }
          }
        }
      }
    }
    return false;
  }

  public bool _g3594(string name)
  {
    // True when a local with this name has the flag the loop checks.
    if (_g2453.Count > 0 && _g2112._g2117(name))
    {
      for (int index = 0; index < _g2453.Count; index++)
      {
        if (_g2453[index]._g802 == name && _g2453[index].Copyright_LorriVik_g3516)
        {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Returns the methods listed under an interface's full name _g249; for a non-interface or
  /// unknown type it returns null.
  /// </summary>
  public List<_g3483> _g3595(string typeName, int genericCount)
  {
    _g3508 typeInfo;
    if (_g2470(typeName, genericCount, out typeInfo) && typeInfo.Copyright_LorriVik_g246 == _g412.InterfaceType && Copyright_LorriVik_g2456.ContainsKey(typeInfo._g249))
    {
      return Copyright_LorriVik_g2456[typeInfo._g249];
    }
    return null;
  }

  public void Copyright_LorriVik_g3596(string name, Copyright_LorriVik_g3566 renameKind)
  {
  }

  /// <summary>
  /// Splits one parameter item into its modifier, name, type, array suffix, generic arguments,
  /// params flag and default flag, then resolves the type to its registered full name.
  /// </summary>
  private void ParseParameter(string parameter, out string modifier, out string name, out string typeName, out string arraySuffix, out bool isParams, out string genericArguments, out bool hasDefault)
  {
    int equalsIndex = parameter.IndexOf('=');
    if (equalsIndex > -1)
    {
      hasDefault = true;
      // A default is cut off here; the caller reads the value itself.
      parameter = parameter.Substring(0, equalsIndex).TrimEnd();
    }
    else
    {
      hasDefault = false;
    }
    // The name is the last part, and the type text is whatever precedes it.
    name = _g2112._g2119(parameter, -1);
    string typePart = parameter.Substring(0, parameter.Length - name.Length).Trim();
    int genericStart = _g2782._g2828(typePart, '<', 0);
    if (genericStart > -1)
    {
      int genericEnd = _g374._g404(typePart, genericStart);
      // Generic arguments are split out unless the character after the closing '>' is '.'.
      // "List<int>" becomes type "List" with "<int>", while "Outer<T>.Inner" keeps only "Outer".
      if (genericEnd > -1 && (genericEnd + 1 >= typePart.Length || _g2782._g2844(typePart, genericEnd + 1) != '.'))
      {
        genericArguments = typePart.Substring(genericStart, 1 + genericEnd - genericStart);
        typePart = typePart.Substring(0, genericStart) + typePart.Substring(genericEnd + 1);
      }
      else
      {
        genericArguments = "";
        typePart = typePart.Substring(0, genericStart);
      }
    }
    else
    {
      genericArguments = "";
    }
    // A type that matches the _g564 token followed by "*" is treated as "object" with no array
    // suffix.
    if (Copyright_LorriVik_g981._g982(typePart) == _g507._g564 + "*")
    {
      typeName = "object";
      typePart = "object";
      arraySuffix = "";
    }
    else
    {
      string cleanedType = _g1287._g1303(typePart);
      int bracketIndex = cleanedType.IndexOf('[');
      // The text from the first '[' onward is the array suffix, for example "[]" in "int[]".
      if (bracketIndex > -1)
      {
        typeName = cleanedType.Substring(0, bracketIndex).Trim();
        arraySuffix = cleanedType.Substring(bracketIndex).Trim();
      }
      else
      {
        typeName = cleanedType;
        arraySuffix = "";
      }
    }
    // The modifiers are the text before the type name; ref, out and params are detected there.
    string modifiers = typePart.Substring(0, typePart.Length - typeName.Length).Trim();
    if (_g2782._g2829(modifiers, _g507._g547, 0, true) > -1)
    {
      modifier = _g507._g547;
    }
    else if (_g2782._g2829(modifiers, _g507._g540, 0, true) > -1)
    {
      modifier = _g507._g540;
    }
    else
    {
      modifier = "";
    }
    isParams = _g2782._g2829(modifiers, "params", 0, true) > -1;
    int genericCount = genericArguments.Length > 0 ? _g2084._g2093(genericArguments) : 0;
    _g3508 typeInfo;
    // A registered type replaces the short name with its full name _g249.
    if (_g2470(typeName, genericCount, out typeInfo))
    {
      typeName = typeInfo._g249;
    }
  }

  /// <summary>
  /// Finds a registered delegate by the plain form of its name and then picks the match for name
  /// and arity; it returns null when none is found.
  /// </summary>
  public Copyright_LorriVik_g3216 _g3598(string name, int genericCount)
  {
    string plainName = _g2540._g2589(name);
    if (delegatesByName.ContainsKey(plainName))
    {
      Copyright_LorriVik_g3216 delegateInfo = Copyright_LorriVik_g2871._g2968<Copyright_LorriVik_g3216>(name, genericCount, delegatesByName[plainName]);
      if (delegateInfo != null)
      {
        return delegateInfo;
      }
    }
    return null;
  }

  public bool _g3599(string name, int genericCount)
  {
    string fullName;
    return _g3599(name, genericCount, out fullName);
  }

  /// <summary>
  /// Reports whether the delegate exists and returns its full name, or "" when it does not.
  /// </summary>
  public bool _g3599(string name, int genericCount, out string fullName)
  {
    Copyright_LorriVik_g3216 delegateInfo = _g3598(name, genericCount);
    if (delegateInfo != null)
    {
      fullName = delegateInfo._g249;
      return true;
    }
    fullName = "";
    return false;
  }

  /// <summary>
  /// Another way to call _g3598.
  /// </summary>
  public Copyright_LorriVik_g3216 _g3600(string name, int genericCount)
  {
    return _g3598(name, genericCount);
  }

  /// <summary>
  /// Returns the stored parts of a delegate; when it is not found, every output is empty or false.
  /// </summary>
  public bool Copyright_LorriVik_g3601(string name, int genericCount, out string typeParameters, out bool returnsValue, out string parameterList, out string declaration, out string argumentList)
  {
    Copyright_LorriVik_g3216 delegateInfo = _g3598(name, genericCount);
    if (delegateInfo != null)
    {
      typeParameters = delegateInfo._g3217;
      returnsValue = delegateInfo.Copyright_LorriVik_g416;
      parameterList = delegateInfo._g3218;
      declaration = delegateInfo._g3220;
      argumentList = delegateInfo._g3219;
      return true;
    }
    typeParameters = "";
    returnsValue = false;
    parameterList = "";
    declaration = "";
    argumentList = "";
    return false;
  }

  /// <summary>
  /// Looks up the member; firstFlag selects which flag of its _g3490 record is returned. An unknown
  /// name gives false.
  /// </summary>
  public bool _g3602(string name)
  {
    bool firstFlag, secondFlag;
    _g3514 member = Copyright_LorriVik_g2536(name, out firstFlag, out secondFlag);
    if (member != null)
    {
      if (firstFlag)
      {
        return member._g3490.Copyright_LorriVik_g3556;
      }
      return member._g3490.Copyright_LorriVik_g2866;
    }
    return false;
  }

  /// <summary>
  /// The shared instance used by callers.
  /// </summary>
  public static readonly _g3567 _g3238 = new _g3567();

  /// <summary>
  /// Wraps a kind in a class, so a missing lookup can come back as null and _g3249 can map it to
  /// None.
  /// </summary>
  private class KindEntry
  {
    public readonly Copyright_LorriVik_g411 Kind;

    public KindEntry(Copyright_LorriVik_g411 kind)
    {
      Kind = kind;
    }
  }
}
