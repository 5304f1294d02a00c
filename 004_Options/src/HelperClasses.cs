/*
 * Supplies the names and the Python source text of the support classes the converter can add to
 * its output: a do-nothing disposable base, holders for C# ref and out arguments, and a class of
 * TryParse replacements. Each text is built from its matching name property, so the emitted
 * definition follows the class name. The lines of every text are joined with a bare carriage
 * return, not a carriage return and line feed.
 */
namespace CSharpToPython;
internal static class HelperClasses {
public static string DisposableInterfaceClassName {
  get {
    return "Disposable";
  }
}
public static string DisposableInterfaceClassText {
  get {
    // The emitted dispose method does nothing: its body is only pass.
    return "class " + DisposableInterfaceClassName + ":\r    def dispose(self):\r        pass";
  }
}
public static string RefObjectClassName {
  get {
    return "RefObject";
  }
}
public static string RefArgValueFieldName {
  get {
    return "arg_value";
  }
}
/// <summary>
/// The holder keeps the value passed to its constructor in the field named by RefArgValueFieldName,
/// so converted code reads and writes that field in place of the C# ref argument.
/// </summary>
public static string RefObjectText {
  get {
    return
"# ----------------------------------------------------------------------------------------\r" +
"# Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Ridgeline Devworks, Inc.\r" +
"# This class can be used by anyone provided that the copyright notice remains intact.\r" +
"#\r" +
"# This class is used to replicate the ability to have 'ref' parameters in Python.\r" +
"# ----------------------------------------------------------------------------------------\r" +
"class " + RefObjectClassName + ":\r" +
"    def __init__(self, ref_arg):\r" +
"        self." + RefArgValueFieldName + " = ref_arg";
  }
}
/// <summary>
/// Same text as RefArgValueFieldName, so ref and out holders expose their value under one field
/// name.
/// </summary>
public static string OutArgValueFieldName {
  get {
    return "arg_value";
  }
}
public static string OutObjectClassName {
  get {
    return "OutObject";
  }
}
/// <summary>
/// Unlike the ref holder, this one takes no argument and starts its field at None.
/// </summary>
public static string OutObjectText {
  get {
    return
"# ----------------------------------------------------------------------------------------\r" +
"# Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Ridgeline Devworks, Inc.\r" +
"# This class can be used by anyone provided that the copyright notice remains intact.\r" +
"#\r" +
"# This class is used to replicate the ability to have 'out' parameters in Python.\r" +
"# ----------------------------------------------------------------------------------------\r" +
"class " + OutObjectClassName + ":\r" +
"    def __init__(self):\r" +
"        self." + OutArgValueFieldName + " = None";
  }
}
public static string TryParseHelperClassName {
  get {
    return "TryParseHelper";
  }
}
/// <summary>
/// Each method writes result.arg_value with the field name spelled out, not taken from
/// OutArgValueFieldName, and returns True. If the conversion raises, it returns False and leaves
/// result untouched. The bool variant accepts only 'true' or 'false' after stripping and lowering,
/// so ' TRUE ' gives True and 'yes' gives False.
/// </summary>
public static string TryParseHelperText {
  get {
    return
"# ----------------------------------------------------------------------------------------\r" +
"# Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Ridgeline Devworks, Inc.\r" +
"# This class can be used by anyone provided that the copyright notice remains intact.\r" +
"#\r" +
"# This class is used to convert some of the .NET TryParse methods to Python.\r" +
"# ----------------------------------------------------------------------------------------\r" +
"class " + TryParseHelperClassName + ":\r" +
"    @staticmethod\r" +
"    def try_parse_int(s, result):\r" +
"        try:\r" +
"            result.arg_value = int(s)\r" +
"            return True\r" +
"        except:\r" +
"            return False\r" +
"\r" +
"    @staticmethod\r" +
"    def try_parse_float(s, result):\r" +
"        try:\r" +
"            result.arg_value = float(s)\r" +
"            return True\r" +
"        except:\r" +
"            return False\r" +
"\r" +
"    @staticmethod\r" +
"    def try_parse_bool(s, result):\r" +
"        try:\r" +
"            text = s.strip().lower()\r" +
"            if text != 'true' and text != 'false':\r" +
"                return False\r" +
"            result.arg_value = text == 'true'\r" +
"            return True\r" +
"        except:\r" +
"            return False";
  }
}
}
