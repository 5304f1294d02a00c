/*
 * Forwards three read-only values from MonoCecilBridge unchanged: the .NET Core flag,
 * GACRootUsedForSystemAssembly and the .NET Core assembly map. Each read queries the bridge again.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class MonoCecilIntermediary
{
    public static bool ConvertingDotNetCoreCode
    {
        get
        {
            return MonoCecilBridge.ConvertingDotNetCoreCode;
        }
    }

    public static string GACRootUsedForSystemAssembly
    {
        get
        {
            return MonoCecilBridge.GACRootUsedForSystemAssembly;
        }
    }

    public static Dictionary<string, string> AllNetCoreAssembliesForMonoCecil
    {
        get
        {
            return MonoCecilBridge.AllNetCoreAssembliesForMonoCecil;
        }
    }
}
