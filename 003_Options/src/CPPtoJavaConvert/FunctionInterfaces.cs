/*
 * Collects the parameter counts of the functional interfaces that converted Java code needs, and
 * renders each one as a standalone Java interface source in the helper class package.
 * Void-returning shapes are recorded with AddInterfaceWithCodeLines and value-returning shapes
 * with AddInterfaceOtherCode. Both lists are static and deduplicated, and they keep their entries
 * until ResetInterfacesToAdd clears them. InterfacesToAdd builds one string per recorded count,
 * void shapes first. It names each interface with the same public helpers that other code can
 * call, so references and declarations agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CPPtoJavaConvert
{
    static class FunctionInterfaces
    {
        /// <summary>
        /// Records that a void interface with LineCount parameters is needed. A count that is
        /// already present is ignored, so each interface is emitted only once.
        /// </summary>
        public static void AddInterfaceWithCodeLines(int LineCount)
        {
            if (!iInterfacesToAdd_WithCodeLines.Contains(LineCount))
                iInterfacesToAdd_WithCodeLines.Add(LineCount);
        }

        public static void AddInterfaceOtherCode(int LineCount)
        {
            if (!iInterfacesToAdd_OtherCode.Contains(LineCount))
                iInterfacesToAdd_OtherCode.Add(LineCount);
        }

        /// <summary>
        /// Both lists are static and outlive a single conversion, so without this call the next
        /// conversion would emit the previous one's interfaces again.
        /// </summary>
        public static void ResetInterfacesToAdd()
        {
            iInterfacesToAdd_WithCodeLines.Clear();
            iInterfacesToAdd_OtherCode.Clear();
        }

        public static string GetActionInterfaceName(int LineCount)
        {
            return "Action" + LineCount.ToString() + "Param";
        }

        /// <summary>
        /// LineCount includes the result type, so the name counts only the inputs: 1 gives
        /// Func0Param, 3 gives Func2Param, and 0 gives Func.
        /// </summary>
        public static string GetFuncInterfaceName(int LineCount)
        {
            if (LineCount > 0)
                return "Func" + (LineCount - 1).ToString() + "Param";
            return "Func";
        }

        /// <summary>
        /// Each string is a complete compilation unit that starts with its own package line,
        /// because Java needs each public interface in a separate file.
        /// </summary>
        public static List<string> InterfacesToAdd
        {
            get
            {
                string Package = "package " + App.HelperClassPackageName + ";\r\n";

                //code lines
                List<string> List = new List<string>();
                foreach (int LineCount in iInterfacesToAdd_WithCodeLines)
                {
                    string OneClass = Package;
                    if (Options.Current.AddFunctionalInterfaceAnnotation)
                        OneClass += "\r\n@FunctionalInterface";

                    OneClass += "\r\npublic interface " + GetActionInterfaceName(LineCount);
                    // Zero parameters gives a non-generic interface with void invoke(). One
                    // parameter uses T, and more use T1 to Tn. For example, 3 gives
                    // Action3Param<T1, T2, T3> with invoke(T1 t1, T2 t2, T3 t3).
                    if (LineCount > 0)
                    {
                        OneClass += "<";
                        if (LineCount == 1)
                            OneClass += "T";
                        else
                            for (int i = 1; i <= LineCount; i++)
                            {
                                if (i > 1)
                                    OneClass += ", ";
                                OneClass = OneClass + "T" + i;
                            }
                        OneClass += ">";
                    }
                    OneClass += "\r\n{";
                    OneClass += "\r\n\tvoid invoke(";
                    if (LineCount == 1)
                        OneClass += "T t";
                    else
                        for (int i = 1; i <= LineCount; i++)
                        {
                            if (i > 1)
                                OneClass += ", ";
                            OneClass = OneClass + "T" + i + " t" + i;
                        }
                    OneClass += ");";
                    OneClass += "\r\n}";
                    List.Add(OneClass);
                }

                //not code lines
                foreach (int LineCount in iInterfacesToAdd_OtherCode)
                {
                    string OneClass = Package;
                    if (Options.Current.AddFunctionalInterfaceAnnotation)
                        OneClass += "\r\n@FunctionalInterface";

                    // The last type parameter is always the result. 1 gives Func0Param<TResult>
                    // with TResult invoke(), 2 gives Func1Param<T, TResult> with invoke(T t), and
                    // 3 gives Func2Param<T1, T2, TResult> with invoke(T1 t1, T2 t2).
                    OneClass = OneClass + "\r\npublic interface " + GetFuncInterfaceName(LineCount) + "<";
                    if (LineCount == 1)
                        OneClass += "TResult";
                    else if (LineCount == 2)
                        OneClass += "T, TResult";
                    else
                        for (int i = 1; i <= LineCount; i++)
                        {
                            if (i > 1)
                                OneClass += ", ";
                            if (i < LineCount)
                                OneClass = OneClass + "T" + i;
                            else
                                OneClass += "TResult";
                        }
                    OneClass += ">";
                    OneClass += "\r\n{";
                    OneClass += "\r\n\tTResult invoke(";
                    // Parameters stop one short of LineCount because the final type parameter is
                    // the return type, so a count of 1 leaves invoke with no parameters.
                    if (LineCount == 2)
                        OneClass += "T t";
                    else if (LineCount > 2)
                        for (int i = 1; i < LineCount; i++)
                        {
                            if (i > 1)
                                OneClass += ", ";
                            OneClass = OneClass + "T" + i + " t" + i;
                        }
                    OneClass += ");";
                    OneClass += "\r\n}";
                    List.Add(OneClass);
                }

                return List;
            }
        }

        private static readonly List<int> iInterfacesToAdd_WithCodeLines = new List<int>();
        private static readonly List<int> iInterfacesToAdd_OtherCode = new List<int>();
    }
}
