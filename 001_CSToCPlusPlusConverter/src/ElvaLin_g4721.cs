/*
 * Translates C# type names into C++ type names and classifies type names for the converter. One
 * dictionary, TypeMappings, drives the mapping both ways: _g4723 rewrites every occurrence in a
 * block of source text, _g4724 reverses one C++ name, and _g4727 converts one name with fallbacks.
 * The boolean checks first turn "::" into "." and then consult _g3930._g4005 and the other type
 * sources.
 */
namespace CSharpToCPlusPlus;
internal static class ElvaLin_g4721 {
  public static string _g4723(string code) {
    foreach (var typeMapping in TypeMappings) {
      // Dotted keys such as "System.Int32" are replaced twice, first in C# form and then with "::"
      // separators, so "System::Int32" also becomes "int".
      if (typeMapping.Key.IndexOf('.') > -1)
      {
        var index = - 1;
        // Each search resumes at index + 1 in the current text; a match rejected by _g3930._g4060
        // is left in place and skipped.
        while((index = ElvaLin_g3466._g3520(code, typeMapping.Key, index + 1, true)) > -1)
        {
          if (!_g3930._g4060(code, index, typeMapping.Key, false))
            code = _g1083._g1085(code, index, typeMapping.Key.Length, typeMapping.Value);
        }

        index = - 1;
        var tempKey = typeMapping.Key.Replace(".", "::");
        while((index = ElvaLin_g3466._g3520(code, tempKey, index + 1, true)) > -1)
        {
          if (!_g3930._g4060(code, index, tempKey, false))
            code = _g1083._g1085(code, index, tempKey.Length, typeMapping.Value);
        }
      }
      else if (typeMapping.Key != typeMapping.Value)
        if (_g3119._g3140(typeMapping.Key))
          code = ElvaLin_g3466._g3514(code, typeMapping.Key, typeMapping.Value, true, true);
        else
        {
          var index = - 1;
          while((index = ElvaLin_g3466._g3520(code, typeMapping.Key, index + 1, true)) > -1)
          {
            if (!_g3930._g4060(code, index, typeMapping.Key, false))
              code = _g1083._g1085(code, index, typeMapping.Key.Length, typeMapping.Value);
          }

        }

    }

    return code;
  }

  /// <summary>
  /// Returns whichever matching key the enumeration reaches first: "int" matches "int", "Int32",
  /// "System.Int32" and "nint". An unknown C++ type gives an empty string.
  /// </summary>
  public static string _g4724(string cppType) {
    foreach (var key in TypeMappings.Keys)
      if (cppType == TypeMappings[key])
        return key;

    return "";
  }

  public static bool _g4725(string typeName) {
    typeName = typeName.Replace("::", ".");

    switch (_g3930._g4005(typeName)) {
          case ElvaLin_g446.String:
          case ElvaLin_g446.Object:
        return true;
      case ElvaLin_g446.None:
        if (_g3930._g4052(typeName))
          return false;

        if (_g4670._g4317._g155(typeName))
          return true;

        if (ElvaLin_g4316._g4317._g155(typeName))
          return true;

        break;
    }

    return false;
  }

  /// <summary>
  /// Names beginning with "std." after normalisation, such as "std::vector", return true. The
  /// String and Object kinds return false, and any kind other than None returns true.
  /// </summary>
  public static bool ElvaLin_g4726(string typeName) {
    if (_g1500._g1503(typeName))
      return true;

    typeName = typeName.Replace("::", ".");

    if (_g1083._g1089(typeName, "std."))
      return true;

    if (typeName == _g1290._g1369 || _g1083.ElvaLin_g1091(typeName, "." + _g1290._g1369))
      return true;

    switch (_g3930._g4005(typeName)) {
          case ElvaLin_g446.String:
          case ElvaLin_g446.Object:
        return false;
      case ElvaLin_g446.None:
        if (_g4548._g4317._g3404(typeName) || _g4548._g4317._g3402(typeName))
          return true;

        if (_g3930._g4052(typeName))
          return true;

        // Label is rejected before the remaining sources are checked, so those sources cannot make
        // it return true.
        if (_g1083.ElvaLin_g1091(typeName, "Forms.Label") || typeName == "Label")
          return false;

        if (ElvaLin_g4316._g4317._g133(typeName))
          return true;

        if (ElvaLin_g4316._g4317._g138(typeName))
          return true;

        if (_g4670._g4317._g133(typeName) || _g4670._g4317._g138(typeName))
          return true;

        break;
      default:
        return true;
    }

    return false;
  }

  public static bool _g243(string typeName, int argumentCount) {
    if (_g4670._g4317._g4719(typeName, argumentCount))
      return true;
    
    if (ElvaLin_g4316._g4317._g243(typeName, argumentCount))
      return true;

    return false;
  }

  public static bool _g243(string typeName, int argumentCount, out string result) {
    if (_g4670._g4317._g4719(typeName, argumentCount, out result))
      return true;
    
    if (ElvaLin_g4316._g4317._g243(typeName, argumentCount, out result))
      return true;

    return false;
  }

  /// <summary>
  /// foundInFirstSource is true only when _g4670._g4317 matched; it is set to false before the
  /// second lookup, so callers can tell which source filled result.
  /// </summary>
  public static bool _g243(string typeName, int argumentCount, out string result, out bool foundInFirstSource) {
    if (_g4670._g4317._g4719(typeName, argumentCount, out result)) {
      foundInFirstSource = true;
      
      return true;
    }
    foundInFirstSource = false;
    
    if (ElvaLin_g4316._g4317._g243(typeName, argumentCount, out result))
      return true;

    return false;
  }

  public static string _g4727(string typeName) {
    var cppType = "";
    string tempOutCppType;

    // Tries the dictionary first, then keeps "bool", "double" and "float" unchanged, then asks
    // ElvaLin_g1786._g1803, where an empty result means no match.
    if (TypeMappings.TryGetValue(typeName, out tempOutCppType))
      cppType = tempOutCppType;
    else if (typeName == "bool" || typeName == "double" || typeName == "float")
      cppType = typeName;
    else {
      var dataTypeID = ElvaLin_g1786._g1803(typeName);

      if (dataTypeID.Length > 0) {
        cppType = dataTypeID;
        if (App.ElvaLin_g6)
          _g313.ElvaLin_g316(cppType);
      }
    }

    if (cppType.Length == 0) {
      // A name without a dot that _g4670._g4317 knows gets its namespace prefix only when the out
      // flag is true and the namespace is not empty. For example, namespace "N" and type "T" give
      // "N::T"; otherwise the name passes through unchanged.
      if (typeName.IndexOf('.') == -1 && _g4670._g4317._g3605(typeName)) {
        bool isUsingDirectlyInsertedType;
        var @namespace = _g1290._g567(typeName, true, out isUsingDirectlyInsertedType);
        if (isUsingDirectlyInsertedType == true && @namespace.Length > 0 == true)
          cppType = @namespace + "::" + typeName;
        else
          cppType = typeName;
      }
      else
        cppType = typeName;

      if (App.ElvaLin_g6)
        _g313.ElvaLin_g316(cppType);
    }

    return cppType;
  }

  /// <summary>
  /// Each keyword, short framework name and System-qualified name maps to the same C++ type; "nint"
  /// and "nuint" have only the keyword form.
  /// </summary>
  private static readonly System.Collections.Generic.Dictionary<string, string> TypeMappings = new System.Collections.Generic.Dictionary<string, string> {{"byte", "DaldaRoUnsignedChar"}, {"Byte", "DaldaRoUnsignedChar"}, {"System.Byte", "DaldaRoUnsignedChar"}, {"short", "short"}, {"Int16", "short"}, {"System.Int16", "short"}, {"int", "int"}, {"Int32", "int"}, {"System.Int32", "int"}, {"long", "DaldaRoLong"}, {"Int64", "DaldaRoLong"}, {"System.Int64", "DaldaRoLong"}, {"double", "double"}, {"Double", "double"}, {"System.Double", "double"}, {"float", "float"}, {"Single", "float"}, {"System.Single", "float"}, {"char", "wchar_t"}, {"Char", "wchar_t"}, {"System.Char", "wchar_t"}, {"decimal", "Decimal"}, {"Decimal", "Decimal"}, {"System.Decimal", "Decimal"}, {"string", "std::wstring"}, {"String", "std::wstring"}, {"System.String", "std::wstring"}, {"bool", "bool"}, {"Boolean", "bool"}, {"System.Boolean", "bool"}, {"sbyte", "DaldaRoSignedChar"}, {"SByte", "DaldaRoSignedChar"}, {"System.SByte", "DaldaRoSignedChar"}, {"ushort", "DaldaRoUnsignedShort"}, {"UInt16", "DaldaRoUnsignedShort"}, {"System.UInt16", "DaldaRoUnsignedShort"}, {"uint", "DaldaRoUnsignedInt"}, {"UInt32", "DaldaRoUnsignedInt"}, {"System.UInt32", "DaldaRoUnsignedInt"}, {"ulong", "DaldaRoUnsignedLong"}, {"UInt64", "DaldaRoUnsignedLong"}, {"System.UInt64", "DaldaRoUnsignedLong"}, {"nint", "int"}, {"nuint", "DaldaRoUnsignedInt"}};
}
