using System.Windows.Forms;

using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.IO.Compression;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace CSharpToCPlus
{
	internal static class HelperClassesCSharpToCPlus
	{
		public static string EventSimulationClassName
		{
			get
			{
				return "DorbevoEvent";
			}
		}

		public static string EventSimulationClassFileName
		{
			get
			{
				return "dorbevoevent.h";
			}
		}

		#region Public Methods
		#region EventSimulationClassText
		/// <summary>
		/// In the emitted class, adding a name that already exists keeps the first handler, and
		/// removing an unknown name does nothing. Unnamed handlers cannot be removed. listeners()
		/// returns a new vector holding the named handlers first, in the map's unspecified order,
		/// then the unnamed ones in the order they were added.
		/// </summary>
		public static string EventSimulationClassText
		{
			get
			{
				return @"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" LorriVik, Inc.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to convert C# events to C++.
//----------------------------------------------------------------------------------------
#include <string>
#include <unordered_map>
#include <vector>
#include <functional>

template<typename T>
class " + EventSimulationClassName + @" final
{
private:
	std::unordered_map<std::wstring, T> namedListeners;
public:
	void addListener(const std::wstring &methodName, T namedEventHandlerMethod)
	{
		if (namedListeners.find(methodName) == namedListeners.end())
			namedListeners[methodName] = namedEventHandlerMethod;
	}
	void removeListener(const std::wstring &methodName)
	{
		if (namedListeners.find(methodName) != namedListeners.end())
			namedListeners.erase(methodName);
	}

private:
	std::vector<T> anonymousListeners;
public:
	void addListener(T unnamedEventHandlerMethod)
	{
		anonymousListeners.push_back(unnamedEventHandlerMethod);
	}

	std::vector<T> listeners()
	{
		std::vector<T> allListeners;
		for (auto listener : namedListeners)
		{
			allListeners.push_back(listener.second);
		}
		allListeners.insert(allListeners.end(), anonymousListeners.begin(), anonymousListeners.end());
		return allListeners;
	}
};";
			}
		}
		#endregion

		#endregion
	}
}
