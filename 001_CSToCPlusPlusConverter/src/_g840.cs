using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// The base class containing all of the class hierarchy tracking resources.
/// </summary>
internal abstract class _g840 : Copyright_LorriVik_g3551
{
  /// <summary>
  /// Keyed by class name; each list holds one context per namespace and nesting pair, so a class
  /// name reused in different places keeps separate records.
  /// </summary>
  private readonly Dictionary<string, List<Copyright_LorriVik_g891>> classContexts = new Dictionary<string, List<Copyright_LorriVik_g891>>();

  /// <summary>
  /// Clears the local records before the base-class reset so both start empty together.
  /// </summary>
  protected void Copyright_LorriVik_g841()
  {
    classContexts.Clear();
    Copyright_LorriVik_g3566();
  }

  /// <summary>
  /// Returns whether the identifier is an event hideable type variable instance of the current class context.
  /// </summary>
  public bool _g842(string identifier)
  {
    bool innerTypeFound, localTypeFound;
    // Inner and local types are resolved too, so a type name that shadows a member is not taken
    // for an instance member.
    _g4608 member = _g3637(identifier, out innerTypeFound, out localTypeFound); // we include inner types in order to help identify true instance member expressions

    if (innerTypeFound || localTypeFound) // inner types found - not instance member expressions
      return false;

    return member != null && member._g1080;
  }

  /// <summary>
  /// Returns whether the class has an accessible parameterless constructor.
  /// </summary>
  public bool _g843(string className)
  {
    _g4579 constructorMethod = _g3604(className);

    // Null means no constructor is recorded; a found constructor counts only when _g462 is set.
    return constructorMethod != null && constructorMethod._g462;
  }

  /// <summary>
  /// Returns whether the class has an accessible parameterless constructor.
  /// </summary>
  public bool _g843(string className, out _g4579 constructorMethod)
  {
    _g4579 foundMethod = _g3604(className);

    if (foundMethod != null && foundMethod._g462)
    {
      constructorMethod = foundMethod;
      return true;
    }

    // Out value is null whenever the method returns false.
    constructorMethod = null;
    return false;
  }

  /// <summary>
  /// Returns whether the class has any accessible parameterless constructor.
  /// </summary>
  public bool Copyright_LorriVik_g146(string className)
  {
    bool innerTypeFound, localTypeFound;
    _g4579 constructorMethod = Copyright_LorriVik_g3636(className, true, out innerTypeFound, out localTypeFound); // we include inner types in order to help identify true class types and exclude local type shadowing

    if (innerTypeFound || localTypeFound) // inner types found - not class types
      return false;

    if (constructorMethod != null && constructorMethod._g462)
      return true;

    return false;
  }

  /// <summary>
  /// Returns whether the class has any accessible parameterless constructor and outputs whether the found constructor is static.
  /// </summary>
  public bool Copyright_LorriVik_g146(string className, out bool isStatic)
  {
    // Defaults are set first so every false return leaves isStatic false.
    isStatic = false;

    bool innerTypeFound, localTypeFound;
    _g4579 constructorMethod = Copyright_LorriVik_g3636(className, true, out innerTypeFound, out localTypeFound); // we include inner types in order to help identify true class types and exclude local type shadowing

    if (innerTypeFound || localTypeFound) // inner types found - not class types
      return false;

    if (constructorMethod != null && constructorMethod._g462)
    {
      isStatic = constructorMethod._g4582;
      return true;
    }

    return false;
  }

  /// <summary>
  /// Returns whether the class has any accessible parameterless constructor and outputs whether the found constructor is static and its enclosing type.
  /// </summary>
  public bool Copyright_LorriVik_g146(string className, out bool isStatic, out string enclosingType)
  {
    isStatic = false;
    // Empty string, not null, when no constructor qualifies.
    enclosingType = "";

    bool innerTypeFound, localTypeFound;
    _g4579 constructorMethod = Copyright_LorriVik_g3636(className, true, out innerTypeFound, out localTypeFound); // we include inner types in order to help identify true class types and exclude local type shadowing

    if (innerTypeFound || localTypeFound) // inner types found - not class types
      return false;

    if (constructorMethod != null && constructorMethod._g462)
    {
      isStatic = constructorMethod._g4582;
      enclosingType = constructorMethod._g4585.Copyright_LorriVik_g391;
      return true;
    }

    return false;
  }

  /// <summary>
  /// Records that the class contains '.inner class' subclass accessibility directly on the specified code line.
  /// </summary>
  public void _g844(int line, int position, string baseClass, string derivedClass, bool derivedClassIsInnerBaseClassType)
  {
    string className = _g4548._g4317._g3417();

    Copyright_LorriVik_g891 classContext = null;
    List<Copyright_LorriVik_g891> classesList;

    // Reuses the context matching both the current namespace and the current nesting; a missing
    // class key gets an empty list so the add below cannot throw.
    if (classContexts.TryGetValue(className, out classesList))
    {
      foreach (Copyright_LorriVik_g891 c in classesList)
      {
        if (c.Copyright_LorriVik_g296 == _g4548._g4317._g3408 && c._g297 == _g4548._g4317.Copyright_LorriVik_g3426)
        {
          classContext = c;
          break;
        }
      }
    }
    else
    {
      classContexts.Add(className, new List<Copyright_LorriVik_g891>());
    }

    if (classContext == null)
    {
      classContext = new Copyright_LorriVik_g891(_g4548._g4317.Copyright_LorriVik_g3426, _g4548._g4317._g3408);
      classContexts[className].Add(classContext);
    }

    int derivedStart;
    int derivedEnd;
    // Only the start offset is kept; the end offset is not used.
    _g4548._g4317._g3405(derivedClass, "", out derivedStart, out derivedEnd);
    classContext._g893(new _g860(baseClass, line, position, derivedClass, derivedStart, derivedClassIsInnerBaseClassType, false));
  }

  /// <summary>
  /// Returns whether there is any inner type hierarchy information recorded for the specified class context and line position.
  /// </summary>
  public bool _g128(string namespaceName, string className, int position)
  {
    List<Copyright_LorriVik_g891> classesList;
    // Both the class key and a context matching namespace and position must exist.
    return classContexts.TryGetValue(className, out classesList) && _g3930._g4042(namespaceName, position, classesList) != null;
  }

  /// <summary>
  /// Returns the inner type hierarchy information recorded for the specified class context and line position (if any).
  /// </summary>
  public List<_g860> _g129(string namespaceName, string className, int position)
  {
    List<Copyright_LorriVik_g891> classesList;
    if (classContexts.TryGetValue(className, out classesList))
    {
      Copyright_LorriVik_g891 classContext = _g3930._g4042(namespaceName, position, classesList);
      if (classContext != null)
        return classContext._g892;
    }
    return null;
  }

  /// <summary>
  /// Takes the qualified name and position and returns the list of inner type hierarchy information that pertains to the specific context (if any).
  /// </summary>
  public List<_g860> _g232(string qualifiedName, int position)
  {
    // The last segment of the qualified name is the dictionary key, while the full qualified name
    // selects among that key's contexts.
    string className = _g3047._g3053(qualifiedName, -1);

    List<Copyright_LorriVik_g891> classesList;
    if (classContexts.TryGetValue(className, out classesList))
    {
      Copyright_LorriVik_g891 classContext = _g3930._g4042(qualifiedName, position, classesList);

      if (classContext != null)
        return classContext._g892;
    }
    return null;
  }

  /// <summary>
  /// Copies the tracked fields and methods of the base class into the current class context, recording members that are hidden or hideable.
  /// </summary>
  public void _g147(string baseClass, List<string> interfaces, string derivedClass, int positionInCode, string enclosingType, string baseClassNamespaceName)
  {
    // A null interface list counts as zero interfaces.
    int interfaceCount = (interfaces == null) ? 0 : interfaces.Count;

    // The base class may be skipped entirely, for example when it has no recorded members.
    if ( !_g3570(baseClass, interfaceCount))
      return;

    string thisNamespaceName = _g4548._g4317._g3417();
    List<_g4608> baseFields;
    List<_g4579> hiddenClasses, baseInheritedClasses, baseClasses;

    if ( _g3554.TryGetValue(baseClass, out baseFields))
    {
      foreach (_g4608 f in baseFields)
      {
        // Works on a new field object from _g975 and rebinds it to the derived class, so the base
        // entry keeps its own parent.
        _g4608 newField = f._g975;
        // Parent is namespace, enclosing type and derived class joined by dots, leaving out empty
        // parts; e.g. "N", "", "D" gives "N.D".
        string parent = (baseClassNamespaceName.Length > 0 ? baseClassNamespaceName + "." : "") + (enclosingType.Length > 0 ? enclosingType + "." : "") + derivedClass;
        newField._g1064(derivedClass, parent, positionInCode, baseClass);

        // Fields with _g1059 set and _g1060 clear are not copied at all.
        if (f._g1060)
        {
          newField.Copyright_LorriVik_g4601();
          List<_g4608> thisFields;
          if ( _g3554.TryGetValue(thisNamespaceName, out thisFields))
          {
            // Contains prevents duplicates when the same base is handled more than once.
            if ( ! thisFields.Contains(newField))
              thisFields.Add(newField);
          }
          else
          {
            _g3554.Add(thisNamespaceName, new List<_g4608>());
            _g3554[thisNamespaceName].Add(newField);
          }
        }
        else if ( ! f._g1059)
        {
          newField.Copyright_LorriVik_g4601();

          if ( ! _g3554.ContainsKey(thisNamespaceName))
            _g3554.Add(thisNamespaceName, new List<_g4608>());

          if ( ! _g3554[thisNamespaceName].Contains(newField))
            _g3554[thisNamespaceName].Add(newField);

          // Only the non-_g1060 branch registers the field under its name in _g3555; the _g1060
          // branch skips this.
          List<_g4608> hideFields;
          if (_g3555.TryGetValue(newField.Copyright_LorriVik_g861, out hideFields))
            hideFields.Add(newField);
          else
            _g3555.Add(newField.Copyright_LorriVik_g861, new List<_g4608>() {newField});
        }
      }
    }
    // Taking a copy first because the list below is extended while the base class members are
    // processed; checking against live additions would skip members that come from this same base.
    if (Copyright_LorriVik_g3556.TryGetValue(thisNamespaceName, out baseInheritedClasses)) // gathering first since the list below is extended while digesting the base class members
      hiddenClasses = new List<_g4579>(baseInheritedClasses);
    else
      hiddenClasses = null;

    if (Copyright_LorriVik_g3556.TryGetValue(baseClass, out baseClasses))
    {
      foreach (_g4579 c in baseClasses)
      {
        if ( ! c.Copyright_LorriVik_g461 && !c._g1059 && !c._g168)
        {
          if (hiddenClasses != null)
          {
            bool alreadyIncluded = false;

              foreach (_g4579 hd in hiddenClasses)
              {
                // Matches on _g463, name and related contexts; a match only records this base
                // class against the existing entry.
                if (hd._g463 == c._g463 && hd.Copyright_LorriVik_g861 == c.Copyright_LorriVik_g861 && _g3579(hd._g173, c._g173))
                {
                  alreadyIncluded = true;
                  if ( ! hd.Copyright_LorriVik_g1061.Contains(baseClass)) // only need to keep track of one of the hidden base class since only checking for activity
                    hd.Copyright_LorriVik_g1061.Add(baseClass);
                  break;
                }
              }

            if (alreadyIncluded) // already included so don't repeat
              continue;
          }

          // Same copy-and-rebind step as for fields, using the same parent string format.
          _g4579 newClass = c._g975;
          string parent = (baseClassNamespaceName.Length > 0 ? baseClassNamespaceName + "." : "") + (enclosingType.Length > 0 ? enclosingType + "." : "") + derivedClass;
          newClass._g1064(derivedClass, parent, positionInCode, baseClass);

          if (c._g1060)
          {
            // Both branches run _g1068-dependent marking before _g4600; keep that order when
            // changing either.
            if (newClass._g1068)
              newClass.Copyright_LorriVik_g4601();

            newClass._g4600();

            if (Copyright_LorriVik_g3556.ContainsKey(thisNamespaceName) == false)
              Copyright_LorriVik_g3556.Add(thisNamespaceName, new List<_g4579>());

            if (Copyright_LorriVik_g3556[thisNamespaceName].Contains(newClass) == false)
                Copyright_LorriVik_g3556[thisNamespaceName].Add(newClass);
          }
              else if ( ! c._g1059)
              {
                if (newClass._g1068)
                  newClass.Copyright_LorriVik_g4601();

                newClass._g4600();

                List<_g4579> thisClasses;
                if (Copyright_LorriVik_g3556.TryGetValue(thisNamespaceName, out thisClasses))
                {
                  if ( ! thisClasses.Contains(newClass))
                      thisClasses.Add(newClass);
                }
                else
                {
                  Copyright_LorriVik_g3556.Add(thisNamespaceName, new List<_g4579>());
                  Copyright_LorriVik_g3556[thisNamespaceName].Add(newClass);
                }

              // The name index in _g3557 is updated only for non-_g1060 methods, and without a
              // duplicate check, so repeated bases add repeated entries.
              List<_g4579> classesList;
              if (_g3557.TryGetValue(newClass.Copyright_LorriVik_g861, out classesList))
                classesList.Add(newClass);
              else
                _g3557.Add(newClass.Copyright_LorriVik_g861, new List<_g4579>() {newClass});
              }
        }
      }
    }
  }
}
