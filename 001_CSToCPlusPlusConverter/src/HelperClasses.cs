/*
 * Supplies the class name, header file name and full source text of a C++ class template that
 * stands in for C# events, so converted code can store and list event handlers. The text embeds
 * EventSimulationClassName, so renaming that property renames the generated class too. The header
 * file name is a separate value and has to be kept in step by hand.
 */
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static class HelperClasses
{
    public static string EventSimulationClassName { get { return "DorbevoEvent"; } }
    public static string EventSimulationClassFileName { get { return "dorbevoevent.h"; } }
    public static string EventSimulationClassText
    {
        get
        {
            // In the template, addListener with a name keeps the first handler registered under
            // that name and ignores later ones. removeListener only works on named handlers,
            // because anonymous ones sit in a vector with no key. listeners() returns a copy:
            // named handlers come first in unordered_map order, not insertion order, followed by
            // anonymous ones in the order they were added.
            return
                "// ----------------------------------------------------------------------------------------\r" +
                "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " LorriVik, Inc.\r" +
                "// This class can be used by anyone provided that the copyright notice remains intact.\r" +
                "//\r" +
                "// This class is used to convert C# events to C++.\r" +
                "// ----------------------------------------------------------------------------------------\r" +
                "#include <string>\r" +
                "#include <unordered_map>\r" +
                "#include <vector>\r" +
                "#include <functional>\r" +
                "\r" +
                "template<typename T>\r" +
                "class " + EventSimulationClassName + " final\r" +
                "{\r" +
                "private:\r" +
                "\tstd::unordered_map<std::wstring, T> namedListeners;\r" +
                "public:\r" +
                "\tvoid addListener(const std::wstring &methodName, T namedEventHandlerMethod)\r" +
                "\t{\r" +
                "\t\tif (namedListeners.find(methodName) == namedListeners.end())\r" +
                "\t\t\tnamedListeners[methodName] = namedEventHandlerMethod;\r" +
                "\t}\r" +
                "\tvoid removeListener(const std::wstring &methodName)\r" +
                "\t{\r" +
                "\t\tif (namedListeners.find(methodName) != namedListeners.end())\r" +
                "\t\t\tnamedListeners.erase(methodName);\r" +
                "\t}\r" +
                "\r" +
                "private:\r" +
                "\tstd::vector<T> anonymousListeners;\r" +
                "public:\r" +
                "\tvoid addListener(T unnamedEventHandlerMethod)\r" +
                "\t{\r" +
                "\t\tanonymousListeners.push_back(unnamedEventHandlerMethod);\r" +
                "\t}\r" +
                "\r" +
                "\tstd::vector<T> listeners()\r" +
                "\t{\r" +
                "\t\tstd::vector<T> allListeners;\r" +
                "\t\tfor (auto listener : namedListeners)\r" +
                "\t\t{\r" +
                "\t\t\tallListeners.push_back(listener.second);\r" +
                "\t\t}\r" +
                "\t\tallListeners.insert(allListeners.end(), anonymousListeners.begin(), anonymousListeners.end());\r" +
                "\t\treturn allListeners;\r" +
                "\t}\r" +
                "};";
        }
    }
}
