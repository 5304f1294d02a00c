/*
 * Maps identifiers to the naming conventions chosen in Settings and rewrites them in converted
 * code. Each convention property reads a Settings key through _namingConventions, and some getters
 * first move older keys to new ones when App.OperationLogOn is set. The Determine methods trim a
 * leading '@', run CleanNamespace with one of those conventions and may add a '_' prefix. They
 * report a change only when the result differs, and otherwise leave the out value empty.
 * CollectTypeNameForNamespaceNamingConventionIfItExists fills the shared _requiredNamespaceTypes
 * list, which PutQualifiedTypeNameIntoMemberAccessIfNeeded then walks to rename qualifiers in a
 * statement, so collection must come before the rewrite and Clear empties the list. Accessor names
 * for converted properties and renaming of project custom types across a block of code use the
 * same converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds one piece of mutable state, _requiredNamespaceTypes; every convention is read from
/// Settings on each access, so a changed setting takes effect on the next call.
/// </summary>
public static class NamingHelper
{
  /// <summary>
  /// List of qualified type names for the "Namespace" naming convention.
  /// Complete names must be listed first
  /// then shortened names which are sub-parts of the complete names.
  /// </summary>
  private static readonly List<string> _requiredNamespaceTypes = new List<string>();
  /// <summary>
  /// Maps the stored text of a setting to its NamingConvention value; each convention getter passes
  /// it to Settings._getEnum together with the name of a default member, and how a stored string
  /// outside these five keys is handled is up to that method.
  /// </summary>
  private static readonly Dictionary<string, NamingConvention> _namingConventions = new Dictionary<string, NamingConvention>()
  {
    {"LowerCamelCase", NamingConvention.LowerCamelCase},
    {"UpperCamelCase", NamingConvention.UpperCamelCase},
    {"SnakeCase", NamingConvention.SnakeCase},
    {"AllCaps", NamingConvention.AllCaps},
    {"None", NamingConvention.None}
  };


  // clears previous operation's collect types for namespace naming conventions
  public static void Clear()
  {
    // Without this, names collected earlier would still be rewritten by
    // PutQualifiedTypeNameIntoMemberAccessIfNeeded on later statements.
    _requiredNamespaceTypes.Clear();
  }

  /// <summary>
  /// Defaults to true only while App.OperationLogOn is set; the getter may write to Settings before
  /// it returns.
  /// </summary>
  public static bool UseLeadingUnderscoreForPrivateMethods
  {
    get // deal with outdated "underscores_for_private" key from an old version
    {
      // When the underscores_for_private key is present it is removed, and both the method and the
      // field flags become true if its integer value is 0 or more and false if it is negative,
      // with -1 used as the fallback.
      if (App.OperationLogOn && Settings.ContainsKey("underscores_for_private"))
      {
        int index = Settings._getInteger("underscores_for_private", -1);
        Settings.Remove("underscores_for_private");
        Settings.SetBool("use_leading_underscore_for_private_methods", index > -1);
        Settings.SetBool("use_leading_underscore_for_private_fields", index > -1);
      }
      return Settings._getBool("use_leading_underscore_for_private_methods", App.OperationLogOn);
    }
    set { Settings.SetBool("use_leading_underscore_for_private_methods", value); }
  }

  /// <summary>
  /// The same conversion sets both keys, so whichever of the two getters runs first removes the
  /// underscores_for_private key for the other.
  /// </summary>
  public static bool UseLeadingUnderscoreForPrivateFields
  {
    get // deal with outdated "underscores_for_private" key from an old version
    {
      if (App.OperationLogOn && Settings.ContainsKey("underscores_for_private"))
      {
        int index = Settings._getInteger("underscores_for_private", -1);
        Settings.Remove("underscores_for_private");
        Settings.SetBool("use_leading_underscore_for_private_methods", index > -1);
        Settings.SetBool("use_leading_underscore_for_private_fields", index > -1);
      }
      return Settings._getBool("use_leading_underscore_for_private_fields", App.OperationLogOn);
    }
    set { Settings.SetBool("use_leading_underscore_for_private_fields", value); }
  }

  /// <summary>
  /// Unlike the two flags above, defaults to false in every mode and has no older key to convert.
  /// </summary>
  public static bool UseLeadingUnderscoreForPrivateClassConstants
  {
    get { return Settings._getBool("use_leading_underscore_for_private_class_constants", false); }
    set { Settings.SetBool("use_leading_underscore_for_private_class_constants", value); }
  }

  /// <summary>
  /// Recursion splits at the first dot each time, so A.B.C leads to A, then B and C, then B.C, and
  /// last A.B.C itself; in Java mode no splitting happens and only the whole name is considered.
  /// </summary>
  public static void CollectTypeNameForNamespaceNamingConventionIfItExists(string providedType)
  {
    if (!App.OperationJavaLogOn && providedType.IndexOf('.') > -1)
    {
      int index = providedType.IndexOf('.');
      // Head and tail are collected before the whole name, so when the qualified name is placed
      // below, any of its parts that qualify are already in the list for it to go in front of.
      CollectTypeNameForNamespaceNamingConventionIfItExists(providedType.Substring(0, index)); // recursive call
      CollectTypeNameForNamespaceNamingConventionIfItExists(providedType.Substring(index + 1)); // recursive call
    }

    // Only names whose cleaned namespace form differs from the original are kept, and Contains
    // keeps each name at most once; the converted text is not stored, since the rewrite recomputes
    // it with CleanNamespaceName.
    if (!_requiredNamespaceTypes.Contains(providedType) && DetermineIdiomaticNamespaceName(providedType, out string providedTypeConverted))
    {
      // Going in front of the first entry that is a leading part of this name lets the rewrite,
      // which walks the list in order, handle the longer name before its parts. Example: with
      // [Foo, Bar] already collected, Foo.Bar starts with "Foo." and is inserted at index 0,
      // giving [Foo.Bar, Foo, Bar].
      if (providedType.IndexOf('.') > 0) //for qualified type names, put the qualified type name before its sub-parts
      {
        bool inserted = false;
        for (int i = 0; i < _requiredNamespaceTypes.Count; i++)
          if (providedType._startsWithWholeOrConsecutiveWordsIgnoreCase(_requiredNamespaceTypes[i] + "."))
          {
            inserted = true;
            _requiredNamespaceTypes.Insert(i, providedType);
            break;
          }
        // No collected entry is a leading part of this name, so it goes to the end of the list.
        if (!inserted)
          _requiredNamespaceTypes.Add(providedType);
      }
      else // simple type name
        _requiredNamespaceTypes.Add(providedType);
    }
  }

  // This method finds instances of required types that are accessed with simple member access,
  // and applies the namespace naming convention to them where they are used as qualifiers.
  public static void PutQualifiedTypeNameIntoMemberAccessIfNeeded(ref string statement)
  {
    // Under the None convention nothing is rewritten, and the scan over the statement is skipped
    // entirely.
    if (NamespaceNamingConvention != NamingConvention.None)
    {
      foreach (string requiredType in _requiredNamespaceTypes)
      {
        int index = -1;
        // Each search resumes one past the last hit. Replacements edit the statement in place, so
        // later hits are found in the edited text.
        while ((index = TextUtils.IndexOfWholeWord(statement, requiredType, index + 1, false, true)) > -1)
        {
          // Returns at once, keeping any replacements already made in this statement.
          if (App.ProcessUsingCustomRules) return;

          // A name reached through another qualifier is left alone, unless that qualifier is
          // "DorbevoGlobalScope".
          if (CodeScanner.DetermineScopeResolutionAtIndex(statement, index, out int scopeResolutionIndex))
          {
            if (CodeScanner.DetermineIdentifierBeforeDotOrArrow(statement, scopeResolutionIndex - 1) != "DorbevoGlobalScope")
              continue;
          }

          // A hit is rewritten only where it acts as a qualifier: either the statement as a whole
          // is a namespace or import declaration for the mode, or the name is followed directly by
          // '.', or by '::' in C++.
          bool isQualifiedTypeName = false;
          if (App.OperationVbLogOn)
          {
            // The keyword tests look only at the start of the statement, so every collected name
            // anywhere in a Namespace or Imports line counts as qualified.
            if (TextUtils.IsStartingAtIndex(statement, 0, "Namespace ", true, true, true) || TextUtils.IsStartingAtIndex(statement, 0, "Imports ", true, true, true))
              isQualifiedTypeName = true;
            else if (TextUtils.GetCharacterAtIndex(statement, index + requiredType.Length) == '.')
              isQualifiedTypeName = true;

            if (isQualifiedTypeName)
              statement = statement.Remove(index, requiredType.Length).Insert(index, CleanNamespaceName(requiredType));
          }
          else if (App.OperationCsLogOn)
          {
            // A statement starting with using counts only when it contains ';', so a using header
            // without a semicolon falls through to the '.' test.
            if (TextUtils.IsStartingAtIndex(statement, 0, "namespace ", true, true, true) || (statement._containsCharacter(';') && TextUtils.IsStartingAtIndex(statement, 0, "using ", true, true, true)))
              isQualifiedTypeName = true;
            else if (TextUtils.GetCharacterAtIndex(statement, index + requiredType.Length) == '.')
              isQualifiedTypeName = true;

            if (isQualifiedTypeName)
              statement = statement.Remove(index, requiredType.Length).Insert(index, CleanNamespaceName(requiredType));
          }
          else if (App.OperationCppLogOn)
          {
            // Same tests as C#, plus a name followed by '::' counts as qualified, since C++ writes
            // qualifiers with that separator.
            if (TextUtils.IsStartingAtIndex(statement, 0, "namespace ", true, true, true) || (statement._containsCharacter(';') && TextUtils.IsStartingAtIndex(statement, 0, "using ", true, true, true)))
              isQualifiedTypeName = true;
            else if (TextUtils.GetCharacterAtIndex(statement, index + requiredType.Length) == '.')
              isQualifiedTypeName = true;
            else if (TextUtils.IsStartingAtIndex(statement, index + requiredType.Length, "::", false, true, true))
              isQualifiedTypeName = true;

            if (isQualifiedTypeName)
              statement = statement.Remove(index, requiredType.Length).Insert(index, CleanNamespaceName(requiredType));
          }
          else if (App.OperationLogOn)
          {
            // In the remaining mode, statements beginning with class or from count as
            // declarations.
            if (TextUtils.IsStartingAtIndex(statement, 0, "class ", true, true, true) || TextUtils.IsStartingAtIndex(statement, 0, "from ", true, true, true))
              isQualifiedTypeName = true;
            else if (TextUtils.GetCharacterAtIndex(statement, index + requiredType.Length) == '.')
              isQualifiedTypeName = true;

            if (isQualifiedTypeName)
            {
              string replacement = CleanNamespaceName(requiredType);
              statement = statement.Remove(index, requiredType.Length).Insert(index, replacement);
              // Counts.Increment receives the replacement text, so the statistics are kept under
              // the new name.
              if (App.UpdateStatistics)
                Counts.Increment(replacement);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Defaults to None, so until the key is set no type name is collected and no qualifier is
  /// rewritten.
  /// </summary>
  public static NamingConvention NamespaceNamingConvention
  {
    get { return Settings._getEnum("namespace_idiomatic_naming", nameof(NamingConvention.None), _namingConventions); }
    set { Settings.SetEnum("namespace_idiomatic_naming", value); }
  }

  public static NamingConvention MethodNamingConvention
  {
    get { return Settings._getEnum("method_idiomatic_naming", nameof(NamingConvention.None), _namingConventions); }
    set { Settings.SetEnum("method_idiomatic_naming", value); }
  }

  /// <summary>
  /// The default depends on the mode, SnakeCase for Python and LowerCamelCase otherwise; a stored
  /// key overrides both.
  /// </summary>
  public static NamingConvention MethodNamingConventionConvertedFromProperty
  {
    get
    {
      if (App.OperationPythonLogOn)
        return Settings._getEnum("methods_converted_from_properties_idiomatic_naming", nameof(NamingConvention.SnakeCase), _namingConventions);
      else
        return Settings._getEnum("methods_converted_from_properties_idiomatic_naming", nameof(NamingConvention.LowerCamelCase), _namingConventions);
    }
    set { Settings.SetEnum("methods_converted_from_properties_idiomatic_naming", value); }
  }

  /// <summary>
  /// The underscore setting matters only for the two camel-case conventions; SnakeCase always
  /// yields get_ and AllCaps or None yield get.
  /// </summary>
  public static string GetMethodPrefixConvertedFromProperty
  {
    get
    {
      switch (MethodNamingConventionConvertedFromProperty)
      {
        case NamingConvention.LowerCamelCase:
          return UseUnderscoreForMethodConvertedFromProperty ? "get_" : "get";

        case NamingConvention.UpperCamelCase:
          return UseUnderscoreForMethodConvertedFromProperty ? "Get_" : "Get";

        case NamingConvention.SnakeCase:
          return "get_";

        default:
          return "get";
      }
    }
  }

  /// <summary>
  /// Chosen exactly like the getter prefix, with set in place of get.
  /// </summary>
  public static string SetMethodPrefixConvertedFromProperty
  {
    get
    {
      switch (MethodNamingConventionConvertedFromProperty)
      {
        case NamingConvention.LowerCamelCase:
          return UseUnderscoreForMethodConvertedFromProperty ? "set_" : "set";

        case NamingConvention.UpperCamelCase:
          return UseUnderscoreForMethodConvertedFromProperty ? "Set_" : "Set";

        case NamingConvention.SnakeCase:
          return "set_";

        default:
          return "set";
      }
    }
  }

  public static string GetAccessMethodNameFromGetterProperty(string name)
  {
    string cleanName;
    // DetermineWhetherPropertyNameMustChange reports no change for every name, so cleanName is the
    // name with any leading '@' removed.
    if (DetermineWhetherPropertyNameMustChange(name, out string converted))
      cleanName = converted.TrimStart('@');
    else
      cleanName = name.TrimStart('@');

    switch (MethodNamingConventionConvertedFromProperty)
    {
      case NamingConvention.LowerCamelCase:
        // A name read as boolean keeps or gains an is prefix instead of get. With underscores off,
        // isOpen is returned unchanged; with them on it fails the is_ test and becomes is_ plus
        // Substring(2), giving is_Open.
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName._capitalized();
        }

      // Upper camel case appends the name as it is after Get, so Count with underscores off
      // becomes GetCount.
      case NamingConvention.UpperCamelCase:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("Is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "Is" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("Get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "Get" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName;
        }

      // Snake case ignores the underscore setting because is_ and get_ already contain it: count
      // becomes get_count and is_open is returned as it is.
      case NamingConvention.SnakeCase:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("is_"))
            return cleanName;
          else
            return "is_" + cleanName.Substring(3);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("get_"))
            return cleanName;
          else
            return "get_" + cleanName;
        }

      // Under AllCaps or None the prefixes carry no underscore and the rest of the name keeps its
      // case.
      default:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("is"))
            return cleanName;
          else
            return "is" + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("get"))
            return cleanName;
          else
            return "get" + cleanName;
        }
    }
  }

  public static bool UseUnderscoreForMethodConvertedFromProperty
  {
    get { return Settings._getBool("use_underscore_for_method_converted_from_property", false); }
    set { Settings.SetBool("use_underscore_for_method_converted_from_property", value); }
  }

  /// <summary>
  /// Works like the getter builder, but a boolean is word is replaced by set rather than kept:
  /// isOpen gives setOpen under lower camel case with underscores off, and is_open gives set_open
  /// under snake case.
  /// </summary>
  public static string GetAccessMethodNameFromSetterProperty(string name)
  {
    string cleanName;
    if (DetermineWhetherPropertyNameMustChange(name, out string converted))
      cleanName = converted.TrimStart('@');
    else
      cleanName = name.TrimStart('@');

    switch (MethodNamingConventionConvertedFromProperty)
    {
      case NamingConvention.LowerCamelCase:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName._capitalized();
        }

      case NamingConvention.UpperCamelCase:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "")))
            return cleanName;
          else
            return "Set" + (UseUnderscoreForMethodConvertedFromProperty ? "_" : "") + cleanName;
        }

      case NamingConvention.SnakeCase:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set_"))
            return cleanName;
          else
            return "set_" + cleanName.Substring(3);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set_"))
            return cleanName;
          else
            return "set_" + cleanName;
        }

      default:
        if (AppearsToHaveBooleanLeadingIsWord(cleanName, MethodNamingConventionConvertedFromProperty))
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set"))
            return cleanName;
          else
            return "set" + cleanName.Substring(2);
        }
        else
        {
          if (cleanName._startsWithWholeOrConsecutiveWordsIgnoreCase("set"))
            return cleanName;
          else
            return "set" + cleanName;
        }
    }
  }

  /// <summary>
  /// Treats a name as boolean-like when it begins with the is word and the next character fits the
  /// convention: uppercase at index 2 for camel cases (isReady, IsReady), lowercase at index 3 for
  /// snake case (is_ready). The length tests come first, so indexing at 2 or 3 never goes past the
  /// end.
  /// </summary>
  private static bool AppearsToHaveBooleanLeadingIsWord(string name, NamingConvention convention)
  {
    switch (convention)
    {
      case NamingConvention.LowerCamelCase:
        return name.Length > 2 && char.IsUpper(name[2]) && name._startsWithWholeOrConsecutiveWordsIgnoreCase("is");
      case NamingConvention.UpperCamelCase:
        return name.Length > 2 && char.IsUpper(name[2]) && name._startsWithWholeOrConsecutiveWordsIgnoreCase("Is");
      case NamingConvention.SnakeCase:
        return name.Length > 3 && char.IsLower(name[3]) && name._startsWithWholeOrConsecutiveWordsIgnoreCase("is_");
      default:
        // For AllCaps and None, the prefix test is tried with both is and Is.
        return name.Length > 2 && char.IsUpper(name[2]) && (name._startsWithWholeOrConsecutiveWordsIgnoreCase("is") || name._startsWithWholeOrConsecutiveWordsIgnoreCase("Is"));
    }
  }

  /// <summary>
  /// Forced to None, with the setter ignored, whenever App.ProcessGeneralStructure is off.
  /// </summary>
  public static NamingConvention PropertyNamingConvention
  {
    get
    {
      if (!App.ProcessGeneralStructure)
        return NamingConvention.None;

      return Settings._getEnum("property_idiomatic_naming", nameof(NamingConvention.None), _namingConventions);
    }
    set
    {
      if (App.ProcessGeneralStructure)
        Settings.SetEnum("property_idiomatic_naming", value);
    }
  }

  public static NamingConvention FieldNamingConvention
  {
    get { return Settings._getEnum("field_idiomatic_naming", nameof(NamingConvention.None), _namingConventions); }
    set { Settings.SetEnum("field_idiomatic_naming", value); }
  }

  public static NamingConvention LocalVariableNamingConvention
  {
    get { return Settings._getEnum("local_idiomatic_naming", nameof(NamingConvention.None), _namingConventions); }
    set { Settings.SetEnum("local_idiomatic_naming", value); }
  }

  /// <summary>
  /// Defaults to AllCaps in the App.OperationLogOn mode and to None elsewhere. In that mode an
  /// all_caps_constants key, if present, is removed first and both the class and local constant
  /// keys are set from it: AllCaps when it reads true, which is also its default, and None
  /// otherwise.
  /// </summary>
  public static NamingConvention ClassConstantNamingConvention
  {
    get
    {
      if (App.OperationLogOn)
      {
        // deal with outdated "all_caps_constants" key from an old version
        if (Settings.ContainsKey("all_caps_constants"))
        {
          bool allCaps = Settings._getBool("all_caps_constants", true);
          Settings.Remove("all_caps_constants");
          Settings.SetEnum("class_constant_idiomatic_naming", allCaps ? NamingConvention.AllCaps : NamingConvention.None);
          Settings.SetEnum("local_constant_naming_convention", allCaps ? NamingConvention.AllCaps : NamingConvention.None);
        }
        return Settings._getEnum("class_constant_idiomatic_naming", nameof(NamingConvention.AllCaps), _namingConventions);
      }
      else
        return Settings._getEnum("class_constant_idiomatic_naming", nameof(NamingConvention.None), _namingConventions);
    }
    set { Settings.SetEnum("class_constant_idiomatic_naming", value); }
  }

  /// <summary>
  /// Shares that conversion, so reading either constant property first removes all_caps_constants
  /// for both.
  /// </summary>
  public static NamingConvention LocalConstantNamingConvention
  {
    get
    {
      if (App.OperationLogOn)
      {
        // deal with outdated "all_caps_constants" key from an old version
        if (Settings.ContainsKey("all_caps_constants"))
        {
          bool allCaps = Settings._getBool("all_caps_constants", true);
          Settings.Remove("all_caps_constants");
          Settings.SetEnum("class_constant_idiomatic_naming", allCaps ? NamingConvention.AllCaps : NamingConvention.None);
          Settings.SetEnum("local_constant_naming_convention", allCaps ? NamingConvention.AllCaps : NamingConvention.None);
        }
        return Settings._getEnum("local_constant_naming_convention", nameof(NamingConvention.AllCaps), _namingConventions);
      }
      else
        return Settings._getEnum("local_constant_naming_convention", nameof(NamingConvention.None), _namingConventions);
    }
    set { Settings.SetEnum("local_constant_naming_convention", value); }
  }

  /// <summary>
  /// Same pattern for enum items with their own older key, which affects only
  /// enum_value_idiomatic_naming.
  /// </summary>
  public static NamingConvention EnumItemNamingConvention
  {
    get
    {
      if (App.OperationLogOn)
      {
        // deal with outdated "all_caps_enum_item_names" key from an old version
        if (Settings.ContainsKey("all_caps_enum_item_names"))
        {
          bool allCaps = Settings._getBool("all_caps_enum_item_names", true);
          Settings.Remove("all_caps_enum_item_names");
          Settings.SetEnum("enum_value_idiomatic_naming", allCaps ? NamingConvention.AllCaps : NamingConvention.None);
        }
        return Settings._getEnum("enum_value_idiomatic_naming", nameof(NamingConvention.AllCaps), _namingConventions);
      }
      else
        return Settings._getEnum("enum_value_idiomatic_naming", nameof(NamingConvention.None), _namingConventions);
    }
    set { Settings.SetEnum("enum_value_idiomatic_naming", value); }
  }

  /// <summary>
  /// Also drives DetermineCleanedNameSuffix and, through it, the custom type renaming at the end of
  /// this class.
  /// </summary>
  public static NamingConvention TypeNamingConvention
  {
    get { return Settings._getEnum("type_idiomatic_naming", nameof(NamingConvention.None), _namingConventions); }
    set { Settings.SetEnum("type_idiomatic_naming", value); }
  }

  public static string NormalizeCase(string name)
  {
    // string.ToLower uses the current culture, so some letters can lower differently from one
    // culture to another.
    return name.ToLower();
  }

  /**
   * This method processes provided String representing NAMESPACEs, TYPEs and DELEGATEs to apply the Namespace naming convention.
   **/
  public static string CleanNamespaceName(string name)
  {
    // In C++ mode a name containing :: is split at both :: and '.', each part is cleaned, and the
    // parts are rejoined with ::, so my_ns::sub_ns becomes MyNs::SubNs under UpperCamelCase.
    // Without ::, the whole name goes to CleanNamespace, where only the upper camel case converter
    // treats '.' specially. Other modes split and rejoin on '.'.
    if (App.OperationCppLogOn)
    {
      if (name.IndexOf("::") > -1)
      {
        // Turning :: into '.' first lets one split handle both separators; as a result, any '.' in
        // the input also comes back as ::.
        name = name.Replace("::", ".");
        string[] provided_parts = TextUtils.SplitOn(name, '.', false);
        string cleanComplete = "";
        for (int i = 0; i < provided_parts.Length; i++)
        {
          if (i > 0) cleanComplete += "::";
          cleanComplete += CleanNamespace(provided_parts[i], NamespaceNamingConvention);
        }
        return cleanComplete;
      }
      else
        return CleanNamespace(name, NamespaceNamingConvention);
    }
    else
    {
      if (name.IndexOf('.') > -1) // Provided a complete name
      {
        string[] provided_parts = TextUtils.SplitOn(name, '.', false);
        string cleanComplete = "";
        for (int i = 0; i < provided_parts.Length; i++)
        {
          if (i > 0) cleanComplete += ".";
          cleanComplete += CleanNamespace(provided_parts[i], NamespaceNamingConvention);
        }
        return cleanComplete;
      }
      else
        return CleanNamespace(name, NamespaceNamingConvention);
    }
  }

  /// <summary>
  /// For None, and for any convention outside the four handled, the name is returned untouched and
  /// skips the reserved-word check. Every converter reads name[0], so an empty name throws
  /// IndexOutOfRangeException under any other convention.
  /// </summary>
  private static string CleanNamespace(string name, NamingConvention prefsConvention)
  {
    string cleanedName;

    switch (prefsConvention)
    {
      case NamingConvention.LowerCamelCase:
        cleanedName = ConvertNameToLowerCamelCase(name);
        break;

      case NamingConvention.UpperCamelCase:
        cleanedName = ConvertNameToUpperCamelCase(name);
        break;

      case NamingConvention.SnakeCase:
        cleanedName = ConvertNameToSnakeCase(name);
        break;

      case NamingConvention.AllCaps:
        cleanedName = ConvertNameToAllCaps(name);
        break;

      default:
        return name;
    }

    // The check runs on the converted text, so a name that only becomes a keyword after conversion
    // still gets the '@' escape.
    if (Lexer.IsReservedWord(cleanedName))
      return "@" + cleanedName;

    return cleanedName;
  }

  public static bool DetermineCleanedNameSuffix(string originalName, out string cleanedNameForSuffix)
  {
    // A change is reported only when the cleaned name differs after '@' is trimmed from both
    // sides. A result that differs only by an added '@' therefore counts as unchanged and leaves
    // the out value empty, while a changed result keeps its '@'.
    originalName = originalName.TrimStart('@');
    string cleanedName = CleanNamespace(originalName, TypeNamingConvention);

    // check if the name was changed
    if (cleanedName.TrimStart('@') != originalName)
    {
      cleanedNameForSuffix = cleanedName;
      return true;
    }
    else
    {
      cleanedNameForSuffix = "";
    }
    return false;
  }

  /// <summary>
  /// Returns the empty string when the name already fits the chosen convention, because the
  /// Determine methods set their out value to empty in that case; callers must read empty as no
  /// rename.
  /// </summary>
  public static string ApplyIdiomaticLocalName(string name, bool isConstant)
  {
    string cleanedName;
    if (isConstant)
      DetermineIdiomaticUnderscorelessVariableName(name, out cleanedName);
    else
      DetermineIdiomaticLocalVariableName(name, out cleanedName);
    return cleanedName;
  }

  public static string ApplyIdiomaticVariableName(string name, bool isStatic, bool AddLeadingUnderscoreIfEnabled)
  {
    string cleanedName;
    // Static names follow the class constant convention and its underscore flag, and non-static
    // ones the field convention.
    if (isStatic)
      DetermineIdiomaticStaticVariableName(name, AddLeadingUnderscoreIfEnabled, out cleanedName);
    else if (name != Lexer.LocalVariable && name != Lexer.LambdaParameter)
      DetermineIdiomaticFieldNameWithOptionalLeadingUnderscore(name, AddLeadingUnderscoreIfEnabled, out cleanedName);
    else
      cleanedName = "";
    return cleanedName;
  }

  /// <summary>
  /// Returns empty both for names kept as they are in the current mode and for names already in the
  /// method convention. Only the first mode check whose flag is set applies, since they form an
  /// else-if chain.
  /// </summary>
  public static string DetermineCleanedMethodName(string originalName, bool AddLeadingUnderscoreIfEnabled)
  {
    if (App.OperationJavaLogOn)
    {
      if (originalName == "finalize" || originalName == "close")
        return "";
    }
    else if (App.OperationCppCliLogOn)
    {
      if (originalName == "Finalize" || originalName == "Dispose")
        return "";
    }
    else if (App.OperationDotNetLogOn)
    {
      if (originalName == "Dispose")
        return "";
    }

    // The underscore for private methods is considered only when the caller passes
    // AddLeadingUnderscoreIfEnabled.
    if (DetermineIdiomaticNameWithMethodPrefixIfEnabled(originalName, AddLeadingUnderscoreIfEnabled, out string methodNameToApply))
      return methodNameToApply;
    return "";
  }

  /// <summary>
  /// Uses the same comparison as DetermineCleanedNameSuffix with EnumItemNamingConvention; for
  /// example maxValue under AllCaps becomes MAX_VALUE and the method returns true.
  /// </summary>
  public static bool ChangeIdiomaticEnumMemberName(string providedName, out string nameWithCase)
  {
    providedName = providedName.TrimStart('@');
    string cleanedName = CleanNamespace(providedName, EnumItemNamingConvention);

    // check if the name was changed
    if (cleanedName.TrimStart('@') != providedName)
    {
      nameWithCase = cleanedName;
      return true;
    }
    nameWithCase = "";
    return false;
  }

  public static bool DetermineWhetherPropertyNameMustChange(string name, out string newPropertyName)
  {
    // Reports no change for any name: the out value is empty and the result false, so both
    // property accessor builders start from the trimmed original name.
    newPropertyName = "";
    return false;
  }

  public static bool DetermineWhetherLocalDeclaredInCaseNameMustChange(string name, out string newLocalDeclaredInCaseName)
  {
    // Likewise reports no change for every name.
    newLocalDeclaredInCaseName = "";
    return false;
  }

  /// <summary>
  /// This method is used to determine and return the member variable (field) name
  /// based on the field naming convention and the "Use private field underscore" setting.
  /// </summary>
  /// <param name="name"> the provided variable name to have its case specified and provided with or without an underscore depending on settings</param>
  /// <param name="underscoreCleanName"> the changed variable name, or empty if the name is unchanged</param>
  /// <returns> whether or not the string variable passed was modified </returns>
  public static bool DetermineIdiomaticFieldNameWithOptionalLeadingUnderscore(string name, bool AddLeadingUnderscoreIfEnabled, out string underscoreCleanName)
  {
    name = name.TrimStart('@');
    string cleanedName = CleanNamespace(name, FieldNamingConvention);

    // The underscore is added only when the caller asks, the setting is on, and the cleaned name
    // has no '_' or '@'. Since every converter drops one leading '_', _count under LowerCamelCase
    // becomes count and then _count again, equal to the input, so the result is false with an
    // empty out value. A snake case result such as my_field already contains '_' and never gets
    // the prefix.
    if (AddLeadingUnderscoreIfEnabled && UseLeadingUnderscoreForPrivateFields && !cleanedName._containsAny('_') && !cleanedName._containsAny('@'))
      cleanedName = "_" + cleanedName;

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      underscoreCleanName = cleanedName;
      return true;
    }
    underscoreCleanName = "";
    return false;
  }  // end

  /// <summary>
  /// This method is used to determine and provide the member method name
  /// based on the method naming convention and the "Use private method underscore" setting.
  /// </summary>
  /// <param name="name"> the original method name to have its case modified depending on settings</param>
  /// <param name="underscoreCleanName"> the changed method name, or empty if the name is unchanged</param>
  /// <returns> whether or not the string variable passed was modified </returns>
  public static bool DetermineIdiomaticNameWithMethodPrefixIfEnabled(string name, bool AddLeadingUnderscoreIfEnabled, out string underscoreCleanName)
  {
    name = name.TrimStart('@');
    string cleanedName = CleanNamespace(name, MethodNamingConvention);

    // Same rule with the method convention and method flag; a reserved-word result carrying '@'
    // never gets the prefix.
    if (AddLeadingUnderscoreIfEnabled && UseLeadingUnderscoreForPrivateMethods && !cleanedName._containsAny('_') && !cleanedName._containsAny('@'))
      cleanedName = "_" + cleanedName;

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      underscoreCleanName = cleanedName;
      return true;
    }
    underscoreCleanName = "";
    return false;
  }  // end

  public static bool DetermineIdiomaticLocalVariableName(string name, out string determinedLocalVariableName)
  {
    name = name.TrimStart('@');
    // Locals have no underscore option.
    string cleanedName = CleanNamespace(name, LocalVariableNamingConvention);

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      determinedLocalVariableName = cleanedName;
      return true;
    }
    determinedLocalVariableName = "";
    return false;
  }

  public static bool DetermineIdiomaticNamespaceName(string name, out string determinedNamespaceName)
  {
    name = name.TrimStart('@');
    // True here is the test CollectTypeNameForNamespaceNamingConventionIfItExists uses to decide
    // whether a type name is collected.
    string cleanedName = CleanNamespace(name, NamespaceNamingConvention);

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      determinedNamespaceName = cleanedName;
      return true;
    }
    determinedNamespaceName = "";
    return false;
  }

  /// <summary>
  /// This method is used to determine and return the static member variable name
  /// based on the class constant naming convention and the "Use private class constant underscore" setting.
  /// </summary>
  /// <param name="name"> the provided variable name to have its case specified and provided with or without an underscore depending on settings</param>
  /// <param name="underscoreCleanName"> the changed variable name, or empty if the name is unchanged</param>
  /// <returns> whether or not the string variable passed was modified </returns>
  public static bool DetermineIdiomaticStaticVariableName(string name, bool AddLeadingUnderscoreIfEnabled, out string underscoreCleanName)
  {
    name = name.TrimStart('@');
    // Static variables follow ClassConstantNamingConvention, and the prefix depends on
    // UseLeadingUnderscoreForPrivateClassConstants rather than the field flag.
    string cleanedName = CleanNamespace(name, ClassConstantNamingConvention);

    if (AddLeadingUnderscoreIfEnabled && UseLeadingUnderscoreForPrivateClassConstants && !cleanedName._containsAny('_') && !cleanedName._containsAny('@'))
      cleanedName = "_" + cleanedName;

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      underscoreCleanName = cleanedName;
      return true;
    }
    underscoreCleanName = "";
    return false;
  }  // end DetermineIdiomaticStaticVariableName

  private static bool DetermineIdiomaticUnderscorelessVariableName(string name, out string underscorelessCleanName)
  {
    name = name.TrimStart('@');
    // Local constants follow LocalConstantNamingConvention and have no underscore option.
    string cleanedName = CleanNamespace(name, LocalConstantNamingConvention);

    // check if the name was changed
    if (cleanedName.TrimStart('@') != name)
    {
      underscorelessCleanName = cleanedName;
      return true;
    }
    underscorelessCleanName = "";
    return false;
  }  // DetermineIdiomaticUnderscorelessVariableName

  /// <summary>
  /// converts the provided string into Upper Camel Case (Pascal Case)<br/><br/>
  /// examples: OneThreeFiveSeven, TwoFourSixEight, ThreeFourFiveSixSeven, TwoAAZZ
  /// </summary>
  /// <param name="name"> string to be converted to Upper Camel Case </param>
  /// <returns> the provided string modified into Upper Camel Case </returns>
  private static string ConvertNameToUpperCamelCase(string name)
  {
    // Only one leading underscore is removed, and a lone _ is kept, so it reaches the length-1
    // case and comes back as _.
    if (name[0] == '_' && name.Length > 1)
      name = name.Substring(1);

    if (name.Length == 1)
      return name.ToUpper();

    // An all-uppercase name without underscores, such as URL, is kept as it is. One with
    // underscores is lowered first, so MAX_VALUE becomes max_value and then MaxValue.
    if (name == name.ToUpper())
    {
      if (name.IndexOf('_') == -1)
        return name;
      name = name.ToLower(); // process as normal name, _is_constant_name, _is_constant, is_constant_name, is_constant
    }

    string _new_name;
    if (CodeScanner.IsLetter(name[0]))
      _new_name = char.ToUpper(name[0]).ToString(); // capitalize first letter
    else
      _new_name = name[0].ToString(); // keep original character

    // An underscore followed by a letter is dropped and the letter uppercased, and a letter after
    // '.' is uppercased; any other underscore stays, so a_1 gives A_1 and myVar gives MyVar.
    for (int i = 1; i < name.Length; i++)
      if (name[i] == '_' && i + 1 < name.Length && CodeScanner.IsLetter(name[i + 1])) // skip underscores
      {
        _new_name += char.ToUpper(name[i + 1]).ToString();
        i++;
      }
      else if (name[i] == '.' && i + 1 < name.Length && CodeScanner.IsLetter(name[i + 1])) // capitalize after dots
      {
        _new_name += "." + char.ToUpper(name[i + 1]).ToString();
        i++;
      }
      else
        _new_name += name[i].ToString();// keep original character

    return _new_name;
  }  // end

  /// <summary>
  /// converts the provided string into Lower Camel Case<br/><br/>
  /// examples: oneThreeFiveSeven, twoFourSixEight, threeFourFiveSixSeven
  /// </summary>
  /// <param name="name"> string to be converted to Lower Camel Case </param>
  /// <returns> the provided string modified into Lower Camel Case </returns>
  private static string ConvertNameToLowerCamelCase(string name)
  {
    if (name[0] == '_' && name.Length > 1)
      name = name.Substring(1);

    if (name.Length == 1)
      return name.ToLower();

    if (name == name.ToUpper())
    {
      // Without underscores only the first character is lowered, so X1 becomes x1 and the rest
      // keeps its capitals.
      if (name.IndexOf('_') == -1)
        return char.ToLower(name[0]) + name.Substring(1);
      name = name.ToLower(); // process as normal name, _is_constant_name, _is_constant, is_constant_name, is_constant
    }

    string _new_name;
    if (CodeScanner.IsLetter(name[0]))
      _new_name = char.ToLower(name[0]).ToString(); // lowercase first letter
    else
      _new_name = name[0].ToString(); // keep original character

    // Unlike the upper camel case converter, '.' gets no special treatment here and the letter
    // after it keeps its case.
    for (int i = 1; i < name.Length; i++)
      if (name[i] == '_' && i + 1 < name.Length && CodeScanner.IsLetter(name[i + 1])) // skip underscores
      {
        _new_name += char.ToUpper(name[i + 1]).ToString();
        i++;
      }
      else
        _new_name += name[i].ToString();// keep original character

    return _new_name;
  }  // end

  /// <summary>
  /// converts the provided string into Lower Snake Case<br/><br/>
  /// examples: one_three_five_seven, two_four_six_eight, three_four_five_six_seven<br/><br/>
  /// </summary>
  /// <param name="name"> string to be converted to Lower Snake Case </param>
  /// <returns> the provided string modified into Lower Snake Case </returns>
  private static string ConvertNameToSnakeCase(string name)
  {
    if (name[0] == '_' && name.Length > 1)
      name = name.Substring(1);

    if (name.Length == 1)
      return name.ToLower();

    // Any all-uppercase name is simply lowered, so MAX_VALUE gives max_value and URL gives url.
    if (name == name.ToUpper())
    {
      return name.ToLower();
    }

    string _new_name;
    if (CodeScanner.IsLetter(name[0]))
      _new_name = char.ToLower(name[0]).ToString(); // lowercase first letter
    else
      _new_name = name[0].ToString(); // keep original character
    // These flags describe the previous character in the loop. An uppercase letter gets a '_' in
    // front only after a lowercase letter, so myFieldName becomes my_field_name, while a run of
    // capitals stays together, so getHTTP becomes get_http.
    bool lastWasUnderscore = false;
    bool lastWasLowercaseLetter = false;
    for (int i = 1; i < name.Length; i++)
    {
      if (CodeScanner.IsLetter(name[i]))
      {
        if (char.IsUpper(name[i]))
        {
          if (!lastWasUnderscore)
          {
            if (lastWasLowercaseLetter)
            {
              // separate words by underscores
              _new_name += "_";
            }
          }
          lastWasLowercaseLetter = false;
        }
        else
          lastWasLowercaseLetter = true;

        _new_name += char.ToLower(name[i]); // lowercase normally
        lastWasUnderscore = false;
      }
      else if (name[i] == '_')
      {
        // A copied '_' blocks a second underscore before the next capital, so my_Field stays
        // my_field rather than gaining a double underscore.
        _new_name += name[i].ToString(); // keep original character
        lastWasUnderscore = true;
        lastWasLowercaseLetter = false;
      }
      else
      {
        // Digits and other characters reset both flags, so a capital right after them gets no
        // underscore.
        _new_name += name[i].ToString(); // keep original character
        lastWasUnderscore = false;
        lastWasLowercaseLetter = false;
      }
    }
    return _new_name;
  }  // ConvertNameToSnakeCase

  /// <summary>
  /// converts the provided string into All Caps<br/><br/>
  /// examples: ONE_THREE_FIVE_SEVEN, TWO_FOUR_SIX_EIGHT, THREE_FOUR_FIVE_SIX_SEVEN
  /// </summary>
  /// <param name="name"> string to be converted to All Caps </param>
  /// <returns> the provided string modified into All Caps </returns>
  private static string ConvertNameToAllCaps(string name)
  {
    if (name[0] == '_' && name.Length > 1)
      name = name.Substring(1);

    string _new_name = "";
    for (int i = 0; i < name.Length; i++)
    {
      // A '_' goes before each uppercase letter whose predecessor is neither '_' nor uppercase. So
      // myFieldName gives MY_FIELD_NAME and v2Name gives V2_NAME, while HTTPServer, whose capitals
      // are consecutive, gives HTTPSERVER, and MAX_VALUE stays as it is.
      if (i > 0 && char.IsUpper(name[i]) && name[i - 1] != '_' && !char.IsUpper(name[i - 1])) // e.g In_Name
        _new_name = _new_name + "_"; // change to In_NAME

      if (CodeScanner.IsLetter(name[i]))
        _new_name += char.ToUpper(name[i]); // capitalize letter
      else
        _new_name += name[i].ToString(); // keep original character
    }
    return _new_name;
  }  // end

  /// <summary>
  /// will clean code based on preferences provided.
  /// </summary>
  public static void DetermineStaticConstantNamingConvention(ref string originalTestCode)
  {
    // Renames project custom types in the code: each type whose name TypeNamingConvention would
    // change is replaced wherever an occurrence matches that type's full name outside comments.
    // Under None nothing is renamed.
    if (TypeNamingConvention == NamingConvention.None)
      return;

    // Maps names already renamed in this pass, simple or with their qualifier, to their new text,
    // so later qualified hits can be turned back to the original spelling before they are compared
    // with a full name; for example ns.foo_bar maps to ns.FooBar under UpperCamelCase.
    Dictionary<string, string> encountered_custom_type_names = new Dictionary<string, string>();

    foreach (CustomTypeData customType in Project.CustomTypes.Types)
    {
      if (DetermineCleanedNameSuffix(customType.Name, out string convertedTypeName))
      {
        int i = -1;
        // Each search resumes one past the last hit, in the code as edited so far.
        while ((i = TextUtils.IndexOfWholeWord(originalTestCode, customType.Name, i + 1, false, true)) > -1)
        {
          if (App.ProcessUsingCustomRules)
            return; // error handler

          int index_after_name = i + customType.Name.Length;

          string check_name;
          int start_of_qualified_name, scope_resolution_separator_index;
          // When a qualifier precedes the name, check_name spans from the start of the identifier
          // just before the separator to the end of the name.
          if (CodeScanner.DetermineScopeResolutionAtIndex(originalTestCode, i, out scope_resolution_separator_index))
          {
            string scope_resolution_identifier = CodeScanner.DetermineIdentifierBeforeDotOrArrow(originalTestCode, scope_resolution_separator_index - 1);
            start_of_qualified_name = originalTestCode._lastIndexOf(scope_resolution_identifier, scope_resolution_separator_index);
            check_name = originalTestCode.Substring(start_of_qualified_name, index_after_name - start_of_qualified_name);

            // Each recorded new text is replaced by its original key, so a qualifier already
            // renamed in this pass still matches the original full name.
            foreach (string key in encountered_custom_type_names.Keys)
            {
              check_name = TextUtils.Replace(check_name, encountered_custom_type_names[key], key, false, true);
            }
          }
          else
          {
            start_of_qualified_name = i;
            check_name = customType.Name;
          }

          // Only the simple name at i is rewritten, and the qualifier before it is left as found.
          if (NameMatching.IsSameName(check_name, customType.FullName))
          {
            if (!NameMatching.IsInComment(originalTestCode, start_of_qualified_name, check_name, false))
            {
              originalTestCode = originalTestCode.Remove(i, customType.Name.Length).Insert(i, convertedTypeName);

              // For a qualified hit, the key is the qualified name and the value keeps the
              // qualifier and its dot: ns.foo_bar with Name foo_bar takes Substring(0, 10 - 8 +
              // 1), which is ns., and records ns.FooBar. An unqualified hit records the simple
              // name instead, once.
              if (check_name.Length > customType.Name.Length && check_name._endsWithWholeOrConsecutiveWordsIgnoreCase("." + customType.Name))
              {
                if (!encountered_custom_type_names.ContainsKey(check_name))
                {
                  string check_name_namespace = check_name.Substring(0, check_name.Length - ("." + customType.Name).Length + 1);
                  encountered_custom_type_names.Add(check_name, check_name_namespace + convertedTypeName);
                }
              }
              else if (!encountered_custom_type_names.ContainsKey(customType.Name))
                encountered_custom_type_names.Add(customType.Name, convertedTypeName);

              // Statistics are kept under the converted name, counted once for each replaced
              // occurrence.
              if (App.UpdateStatistics)
                Counts.Increment(convertedTypeName);
            }
          }
        }
      }
    }
  }
}
