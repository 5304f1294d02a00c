using System;
using System.Collections.Generic;

/// <summary>
/// This class generates Java functional interface definitions so that Lambda expressions can have a compatible interface for their implementation.
/// In Java, Lambda expressions can only be assigned to functional interfaces, which define a single method signature. One interface is generated
/// for each number of parameters of the cached "Action" and "Func" declarations.
/// </summary>
internal static class FunctionalInterfaceGenerator
{
    /// <summary>
    /// Lists keep first-seen order, so the generated interfaces appear in the order their parameter
    /// counts were first added; the Contains checks keep each count once.
    /// </summary>
    private static readonly List<int> ActionDeclarations = new List<int>();
    private static readonly List<int> FuncDeclarations = new List<int>();

    /// <summary>
    /// This method caches the number of parameters of a declared "Action", if it wasn't already cached. The cached Actions are converted
    /// into interface definitions by InterfaceDefinitions.
    /// </summary>
    /// <param name="numberOfParameters"> The number of input parameters of the declared "Action". </param>
    public static void AddActionDeclaration(int numberOfParameters)
    {
        if (!ActionDeclarations.Contains(numberOfParameters))
            ActionDeclarations.Add(numberOfParameters);
    }

    /// <summary>
    /// This method caches the number of type arguments of a declared "Func", including its return type, if it wasn't already cached. The cached
    /// Funcs are converted into interface definitions by InterfaceDefinitions.
    /// </summary>
    /// <param name="numberOfParameters"> The number of type arguments of the declared "Func". </param>
    public static void AddFuncDeclaration(int numberOfParameters)
    {
        if (!FuncDeclarations.Contains(numberOfParameters))
            FuncDeclarations.Add(numberOfParameters);
    }

    /// <summary>
    /// This method clears the cached "Action" and "Func" declarations.
    /// </summary>
    public static void ClearDeclarations()
    {
        ActionDeclarations.Clear();
        FuncDeclarations.Clear();
    }

    /// <summary>
    /// A sample "Action" converted into a Java functional interface would look like:
    /// <code>
    /// public interface Action3Param&lt;T1, T2, T3&gt;
    /// {
    ///     void invoke(T1 t1, T2 t2, T3 t3);
    /// }
    /// </code>
    /// </summary>
    /// <param name="numberOfParameters"> The number of input parameters to the interface method. </param>
    /// <returns> The name of the interface that will be generated.  </returns>
    public static string GetActionInterfaceName(int numberOfParameters)
    {
        // With 0 parameters this yields "Action0Param", which InterfaceDefinitions emits without
        // type parameters and with an empty invoke().
        return "Action" + numberOfParameters + "Param";
    }

    /// <summary>
    /// A sample "Func" converted into a Java functional interface would look like:
    /// <code>
    /// public interface Func2Param&lt;T1, T2, TResult&gt;
    /// {
    ///     TResult invoke(T1 t1, T2 t2);
    /// }
    /// </code>
    /// </summary>
    /// <param name="numberOfParameters"> The number of type arguments, including the return type. </param>
    /// <returns> The name of the interface that will be generated. </returns>
    public static string GetFuncInterfaceName(int numberOfParameters)
    {
        // The count includes the return type, so 3 gives "Func2Param" (two inputs plus TResult); 1
        // gives "Func0Param".
        if (numberOfParameters > 0)
            return "Func" + (numberOfParameters - 1).ToString() + "Param";
        else
            return "Func";
    }

    /// <summary>
    /// This property returns the code of the Java functional interface definitions for the cached "Action" and "Func" declarations.
    /// </summary>
    /// <returns> The List of Strings that represent the Java functional interface definitions. </returns>
    public static List<string> InterfaceDefinitions
    {
        get
        {
            // Every definition begins with this package line, so each string is a complete Java
            // file on its own.
            string interfaceDefStart = "package " + App.HelperClassPackageName + ";\r\n";

            List<string> interfaceDefinitions = new List<string>();

            foreach (int numberOfParams in ActionDeclarations)
            {
                string actionInterfaceDef = interfaceDefStart;

                if (Options.Instance.UseFunctionalInterfaceAnnotation)
                    actionInterfaceDef += "\r\n@FunctionalInterface";

                actionInterfaceDef += "\r\npublic interface " + GetActionInterfaceName(numberOfParams);

                if (numberOfParams > 0)
                {
                    actionInterfaceDef += "<";
                    
                    // A single parameter uses the unnumbered name "T" here, and the invoke
                    // parameter below must match it as "T t".
                    if (numberOfParams == 1)
                        actionInterfaceDef += "T";
                    else
                    {
                        for (int i = 1; i <= numberOfParams; i++)
                        {
                            if (i > 1)
                                actionInterfaceDef += ", ";

                            actionInterfaceDef += "T" + i;
                        }
                    }

                    actionInterfaceDef += ">";
                }

                actionInterfaceDef += "\r\n{";
                actionInterfaceDef += "\r\n\tvoid invoke(";

                // With 0 parameters the loop does not run, so invoke takes no arguments.
                if (numberOfParams == 1)
                    actionInterfaceDef += "T t";
                else
                {
                    for (int i = 1; i <= numberOfParams; i++)
                    {
                        if (i > 1)
                            actionInterfaceDef += ", ";

                        actionInterfaceDef += "T" + i + " t" + i;
                    }
                }

                actionInterfaceDef += ");";
                actionInterfaceDef += "\r\n}";

                interfaceDefinitions.Add(actionInterfaceDef);
            }

            foreach (int numberOfParams in FuncDeclarations)
            {
                string funcInterfaceDef = interfaceDefStart;

                if (Options.Instance.UseFunctionalInterfaceAnnotation)
                    funcInterfaceDef += "\r\n@FunctionalInterface";

                funcInterfaceDef += "\r\npublic interface " + GetFuncInterfaceName(numberOfParams) + "<";

                // The first count-1 type arguments are inputs and the last is TResult, e.g. 4
                // gives <T1, T2, T3, TResult>.
                if (numberOfParams == 1)
                    funcInterfaceDef += "TResult";
                else if (numberOfParams == 2)
                    funcInterfaceDef += "T, TResult";
                else
                {
                    for (int i = 1; i <= numberOfParams; i++)
                    {
                        if (i > 1)
                            funcInterfaceDef += ", ";

                        if (i < numberOfParams)
                            funcInterfaceDef += "T" + i;
                        else
                            funcInterfaceDef += "TResult";
                    }
                }

                funcInterfaceDef += ">";
                funcInterfaceDef += "\r\n{";
                funcInterfaceDef += "\r\n\tTResult invoke(";

                // Inputs run to numberOfParams - 1 because the last type argument is the return
                // type; counts 1 and below give an empty parameter list.
                if (numberOfParams == 2)
                    funcInterfaceDef += "T t";
                else if (numberOfParams > 2)
                {
                    for (int i = 1; i < numberOfParams; i++)
                    {
                        if (i > 1)
                            funcInterfaceDef += ", ";

                        funcInterfaceDef += "T" + i + " t" + i;
                    }
                }

                funcInterfaceDef += ");";
                funcInterfaceDef += "\r\n}";

                interfaceDefinitions.Add(funcInterfaceDef);
            }

            return interfaceDefinitions;
        }
    }
}
