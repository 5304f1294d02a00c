/*
 * Checks whether an identifier or its proposed replacement clashes with names already tracked in
 * shared converter state, reporting the outcome through out parameters rather than return values.
 * The member checks first reset fail and reason, then test the replacement name if one is given,
 * or else the original identifier. Checks run in a fixed order and stop at the first match. Some
 * matches call a method on the found field or method to mark the clash there instead of failing. A
 * private helper compares a name, ignoring a leading '@', with the current name from shared state
 * and the outer names it yields.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class _g834 // special scenario check method holder
{
    /// <summary>
    /// Returns whether any of the flags is set or a method with the specified name exists in one of the related class contexts.
    /// </summary>
    public static bool Copyright_LorriVik_g836(string methodName, List<_g4502> contexts, bool option1, bool option2, bool option3)
    {
      // Any option set ends the check early without searching, so the set is only built when all
      // three are false.
      if (option1 || option2 || option3)
        return true;

      // The set removes duplicate entries that the call below may add more than once, so each one
      // is searched once.
      HashSet<_g474> namespaces = new HashSet<_g474>();
      _g4670._g4317._g3575(_g4548._g4317.Copyright_LorriVik_g3426, _g4548._g4317._g3408, namespaces);

      foreach (_g474 space in namespaces)
      {
        List<_g4579> methods = _g4670._g4317._g4707(space._g477, space.Copyright_LorriVik_g296);
        // A lookup can return null for an entry with nothing recorded, which is skipped rather
        // than treated as a match.
        if (methods != null)
        {
          foreach (_g4579 m in methods)
          {
            // The name must match and the method's own context must also pass against the given
            // contexts, so a same-named method elsewhere does not count.
            if (m.Copyright_LorriVik_g861 == methodName && _g4670._g4317._g3579(contexts, m._g173))
              return true;
          }
        }
      }

      return false;
    }

    private static bool IsEnclosingTypeName(string identifier)
    {
      // An empty current name means there is nothing to compare against, so no clash is reported.
      string className = _g4548._g4317._g3417();

      if (className.Length == 0)
        return false;

      string baseName;
      // The helper may output an empty base name, in which case this comparison is skipped.
      _g3060.Copyright_LorriVik_g3101(className, out baseName);
      if (baseName.Length > 0)
      {
        // Leading '@' is trimmed on both sides, so "@Foo" and "Foo" count as equal.
        if (identifier.TrimStart('@') == baseName.TrimStart('@'))
          return true;
      }

      List<string> outerClasses;
      // For each outer name, the derived base name is compared when it is non-empty, and otherwise
      // the raw outer name is compared.
      if (_g4670._g4317._g1652(_g4548._g4317.Copyright_LorriVik_g3426, out outerClasses))
      {
        foreach (string c in outerClasses)
        {
          string outerBaseName;
          _g3060.Copyright_LorriVik_g3101(c, out outerBaseName);
          if (outerBaseName.Length > 0)
          {
            if (identifier.TrimStart('@') == outerBaseName.TrimStart('@'))
              return true;
          }
          else if (identifier.TrimStart('@') == c.TrimStart('@'))
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns whether the identifier cannot be used as a variable name because it conflicts with conversion scenarios.
    /// </summary>
    public static void _g837(string identifier, string nameToReplace, out _g4669 reason, out bool fail)
    {
      // The reason output is never changed after this line, so callers only get the fail flag from
      // this method.
      fail = false;
      reason = _g4669.None;

      // An empty replacement means nothing is being renamed, so fail stays false.
      if (nameToReplace.Length > 0)
      {
        if (_g4670._g4317._g3589(nameToReplace))
        {
          fail = true;
          return;
        }
        // This is the only check that also uses the original identifier, alongside the
        // replacement.
        if (_g4670._g4317.Copyright_LorriVik_g3591(identifier, nameToReplace))
        {
          fail = true;
          return;
        }
        if (_g4670._g4317._g3595(nameToReplace))
        {
          fail = true;
          return;
        }
        if (_g4670._g4317._g3594(nameToReplace))
        {
          fail = true;
          return;
        }
      }
    }

    /// <summary>
    /// Returns whether the identifier cannot be used as a member name because it conflicts with conversion scenarios.
    /// </summary>
    public static void _g838(string identifier, string newName, bool isRenaming, bool option1, bool option2, bool option3, bool skipCheck, List<_g4502> contexts, out _g4669 reason, out bool fail)
    {
      reason = _g4669.None;
      fail = false;

      // Skipping returns before any lookup, with fail false and reason None.
      if (skipCheck)
        return;

      if (newName.Length > 0)
      {
        // The enclosing-name test only runs when the global flag is false.
        if (!App._g23 && IsEnclosingTypeName(newName))
        {
          fail = true;
          return;
        }

        // The not-renaming case fails when the original identifier matches this separate test.
        if (!isRenaming && Copyright_LorriVik_g1761._g1773(identifier))
        {
          fail = true;
          return;
        }

        _g4608 existingField;
        _g4579 existingMethod;
        // When a method is found here, only this branch runs, and the field and hiding-method
        // checks below are not reached even if the context test fails.
        if (_g4670._g4317.Copyright_LorriVik_g3606(newName, out existingMethod))
        {
          if (_g4670._g4317._g3579(contexts, existingMethod._g173))
          {
            if (isRenaming)
            {
              fail = true;
              return;
            }
            // With any option set, an unflagged method is marked for a later name change, which
            // counts as a pass. A method with any of the three flags set also leaves fail false.
            if (option1 || option2 || option3)
            {
              if (!existingMethod._g4580 && !existingMethod._g4313 && !existingMethod._g168)
              {
                // flag this conflicting member for the name change to be made later
                existingMethod._g4590(_g4669.MethodSameNameAsChangedMethodName, isRenaming);
                return;
              }
            }
            else
            {
              fail = true;
              return;
            }
          }
        }
        else
        {
          // When renaming, every field match fails. Otherwise a set option marks the field and
          // passes, and with no option the match fails.
          if (_g4670._g4317._g3595(newName, out existingField))
          {
            if (isRenaming)
            {
              fail = true;
              return;
            }

            if (option1 || option2 || option3)
            {
              existingField._g4590(_g4669.FieldSameNameAsClassMethod, isRenaming);
              return;
            }

            fail = true;
            return;
          }

          if (_g4670._g4317._g3594(newName, out existingField))
          {
            // Renaming only fails if the field lacks its flag. In every other case the field's
            // clash marker is cleared and the check passes.
            if (isRenaming && !existingField._g1059)
            {
              fail = true;
              return;
            }

            existingField._g4589();
            return;
          }

          // A hiding method whose name equals the original identifier is ignored, so an identifier
          // does not clash with itself.
          if (_g4670._g4317._g3607(newName, out existingMethod) && identifier != existingMethod.Copyright_LorriVik_g861 && _g4670._g4317._g3579(contexts, existingMethod._g173))
          {
            if (isRenaming)
            {
              fail = true;
              return;
            }
            if (option1 || option2 || option3)
            {
              if (!existingMethod._g4580 && !existingMethod._g4313 && !existingMethod._g168)
              {
                existingMethod._g4589(); // remove the hiding context name conflict since the hiding method can have its name changed
                return;
              }
            }
            else
            {
              fail = true;
              return;
            }
          }
        }
      }
      else
      {
        // Without a new name, clashes are reported only through reason, and fail stays false
        // throughout this branch.
        if (IsEnclosingTypeName(identifier))
        {
          reason = _g4669.MemberSameNameAsEnclosingType;
          return;
        }

        _g4608 notConvertedField;
        if (!App._g23 && _g4670._g4317._g3594(identifier, out notConvertedField))
        {
          notConvertedField._g4589();
          return;
        }

        _g4579 hidingMethod;
        if (_g4670._g4317._g3607(identifier, out hidingMethod) && _g4670._g4317._g3579(contexts, hidingMethod._g173))
        {
          // A flagged hiding method is cleared whatever the options are.
          if (hidingMethod._g1059)
          {
            hidingMethod._g4589();
            return;
          }
          if (option1 || option2 || option3)
          {
            if (!hidingMethod._g4580 && !hidingMethod._g4313 && !hidingMethod._g168)
            {
              hidingMethod._g4589();
              return;
            }
          }
          else
          {
            // With no options, a hiding method carrying any of the three flags sets a reason. An
            // unflagged one is cleared.
            if (hidingMethod._g4580 || hidingMethod._g4313 || hidingMethod._g168)
            {
              reason = _g4669.MethodSameNameAsChangedMethodName;
              return;
            }
            hidingMethod._g4589();
          }
        }
      }
    }

    /// <summary>
    /// Returns whether the class name cannot be used as a member name because it conflicts with conversion scenarios.
    /// </summary>
    public static void _g839(string identifier, string newName, bool isRenaming, out _g4669 reason, out bool fail)
    {
      reason = _g4669.None;
      fail = false;

      // These checks form one else-if chain, so only the first match decides the result. Three of
      // them are skipped when the global flag is set.
      if (newName.Length > 0)
      {
        if (!App._g23 && IsEnclosingTypeName(newName))
        {
          fail = true;
        }
        else if (_g4670._g4317._g3595(newName))
        {
          fail = true;
        }
        else if (!App._g23 && _g4670._g4317.Copyright_LorriVik_g3606(newName))
        {
          fail = true;
        }
        else
        {
          _g4608 notConvertedField;
          if (_g4670._g4317._g3594(newName, out notConvertedField))
          {
            // A matching field is cleared only when not renaming and its flag is set. Otherwise
            // the match fails.
            if (!isRenaming && notConvertedField._g1059)
            {
              notConvertedField._g4589();
            }
            else
              fail = true;
          }
          else if (!App._g23 && _g4670._g4317._g3607(newName))
          {
            fail = true;
          }
        }
      }
      else
      {
        // As in the member check, the original identifier can only yield a reason or a cleared
        // marker, never fail.
        if (IsEnclosingTypeName(identifier))
        {
          reason = _g4669.MemberSameNameAsEnclosingType;
          return;
        }

        _g4608 notConvertedField;
        if (_g4670._g4317._g3594(identifier, out notConvertedField))
        {
          notConvertedField._g4589();
        }
        else
        {
          _g4579 hexist;
          if (_g4670._g4317._g3607(identifier, out hexist))
          {
            // A method with any of the three flags set reports a reason and returns before its
            // marker can be cleared.
            if (hexist._g4580 || hexist._g4313 || hexist._g168)
            {
              reason = _g4669.FieldSameNameAsClassMethod;
              return;
            }
            hexist._g4589();
          }
        }
      }
    }
  }
