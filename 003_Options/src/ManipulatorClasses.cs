/// <summary>
/// Keeps a registry mapping each call name to the classes that provide it, and rewrites lines so
/// uses of that name are qualified with the providing class and namespace. Register adds a
/// class/namespace pair, skipping exact duplicates. Clear empties the registry, and
/// ConversionLifecycle.Reset calls it for every conversion. Convert leaves a use alone when the
/// code model knows it as a member of a user class. Otherwise it picks a provider through FindClass
/// and never qualifies a call inside the provider's own class.
/// </summary>
internal static class ManipulatorClasses
{
	public static void Clear()
	{
		manipulatorClasses.Clear();
	}

	public static void Register(string className, string callName, string namespaceName)
	{
		if (manipulatorClasses.ContainsKey(callName))
		{
			foreach (ManipulatorClasses.ManipulatorClass info in manipulatorClasses[callName])
			{
				if (info.Matches(className, namespaceName))
				{
					return;
				}
			}
		}
		else
		{
			manipulatorClasses.Add(callName, new System.Collections.Generic.List<ManipulatorClasses.ManipulatorClass>());
		}
		manipulatorClasses[callName].Add(new ManipulatorClasses.ManipulatorClass(className, namespaceName));
	}

	public static void Convert(ref string line, bool inDeclaration, string namespacePrefix, string currentClass)
	{
		// Every registered name is tried against the line, so one line can receive several
		// rewrites. Only a name's first occurrence is used for the member check.
		foreach (string sCallWithDot in manipulatorClasses.Keys)
		{
			int callPos = StringHelper.IndexOfOutsideStrings(line, sCallWithDot, 0, false, true);
			if (callPos != -1)
			{
				// The C++ method might be a C++ member method of a pointer to the given class,
				// a method of the given class directly, or a static method of the given class.

				string sPointerName;
				int iDotPos;
				// For "p.hex", the word before the dot is combined with the call and looked up as
				// a class member. If found, the call is left as written. The word is kept for the
				// namespace and alias lookup in FindClass.
				if (Identifiers.IsPrecededByDot(line, callPos, out iDotPos))
				{
					sPointerName = Identifiers.GetWordBefore(line, iDotPos - 1);
					if (CodeModel.Instance.IsClassMember(sPointerName + "." + sCallWithDot))
					{
						// This is a C++ class member method, so no need to convert it to the C# class.
						continue;
					}
				}
				else
				{
					sPointerName = "";
					if (CodeModel.Instance.IsClassMember(sCallWithDot))
					{
						// This is a C++ class member method, so no need to convert it to the C# class.
						continue;
					}
				}

				ManipulatorClasses.ManipulatorClass info = FindClass(sCallWithDot, ProjectSettings.Instance.RootNamespace,
					namespacePrefix, sPointerName, out bool bNamespace);
				if (info != null && info.ClassName != currentClass)
				{
					string sNamespace = info.NamespaceName;
					string sClass = info.ClassName;
					// "hex" --> "ClassName.hex"
					line = StringHelper.ReplaceWholeWord(line, sCallWithDot, sClass + "." + sCallWithDot, true, true);
					line = StringHelper.ReplaceWholeWord(line, sClass + "." + sCallWithDot + "(", sCallWithDot + "(", true, true);
					// On a Java import line, the class prefix is removed again so the import keeps
					// its name as written.
					if (App.UsesJavaSyntax && StringHelper.StartsWithWord(line, 0, JavaKeywords.Import, true, true, true))
					{
						line = StringHelper.ReplaceWholeWord(line, sClass + "." + sCallWithDot, sCallWithDot, false, true);
					}
					if (sNamespace.Length > 0)
					{
						if (bNamespace)
						{
							// "std::hex" --> "NamespaceName.ClassName.hex"
							line = StringHelper.ReplaceWholeWord(line, sPointerName + "::" + sCallWithDot, sNamespace + "." + sClass + "." + sCallWithDot, true, true);
						}
						else
						{
							// "littleendian" --> "NamespaceName.ClassName.littleendian"
							line = StringHelper.ReplaceWholeWord(line, sNamespace + "::" + sCallWithDot, sNamespace + "." + sClass + "." + sCallWithDot, true, true);
						}
						// "NamespaceName.ClassName::littleendian" --> "NamespaceName.ClassName.littleendian"
						line = StringHelper.ReplaceWholeWord(line, sNamespace + "." + sClass + "." + sCallWithDot + "(", sNamespace + "." + sCallWithDot + "(", true, true);
					}
					// Any remaining Class::name is turned into Class.name, outside string literals
					// only.
					line = StringHelper.ReplaceWholeWordOutsideStrings(line, sClass + "::" + sCallWithDot, sClass + "." + sCallWithDot, true, false, true);
				}
			}
		}
	}

	/// <summary>
	/// Search order: first a provider whose namespace equals namespacePrefix + "." + rootNamespace,
	/// or rootNamespace alone when there is no prefix. Next, when a named object was found, a
	/// provider whose namespace is that name or one of its class's aliases. Failing both, the first
	/// provider with no namespace or with namespace equal to namespacePrefix; otherwise null.
	/// callName must already be registered; Convert only passes registered keys.
	/// </summary>
	private static ManipulatorClasses.ManipulatorClass FindClass(string callName, string rootNamespace, string namespacePrefix, string pointerName, out bool matchedByAlias)
	{
		matchedByAlias = false;

		string sFullFunctionName;
		if (namespacePrefix.Length > 0)
		{
			sFullFunctionName = namespacePrefix + "." + rootNamespace;
		}
		else
		{
			sFullFunctionName = rootNamespace;
		}

		foreach (ManipulatorClasses.ManipulatorClass classInfo in manipulatorClasses[callName])
		{
			if (classInfo.NamespaceName == sFullFunctionName)
			{
				return classInfo;
			}
			if (pointerName.Length > 0 && classInfo.NamespaceName.Length > 0)
			{
				if (classInfo.NamespaceName == pointerName)
				{
					return classInfo;
				}
				ClassInfo pointerClass;
				if (CodeModel.Instance.TryGetClass(pointerName, out pointerClass))
				{
					if (pointerClass.Aliases != null)
					{
						foreach (TypeAlias kvp in pointerClass.Aliases)
						{
							if (classInfo.NamespaceName == kvp.Name || classInfo.NamespaceName == kvp.QualifiedName || classInfo.NamespaceName == kvp.OriginalName)
							{
								// This tells Convert to rewrite pointerName::call rather than
								// namespace::call.
								matchedByAlias = true;
								return classInfo;
							}

						}
					}
				}
			}
		}

		foreach (ManipulatorClasses.ManipulatorClass classInfo in manipulatorClasses[callName])
		{
			if (classInfo.NamespaceName.Length == 0 || classInfo.NamespaceName == namespacePrefix)
			{
				return classInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Each list keeps registration order, so an earlier provider wins whenever FindClass finds
	/// several matches.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ManipulatorClasses.ManipulatorClass>> manipulatorClasses =
		new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ManipulatorClasses.ManipulatorClass>>();

	private class ManipulatorClass
	{
		public readonly string ClassName, NamespaceName;

		public ManipulatorClass(string className, string namespaceName)
		{
			this.ClassName = className;
			this.NamespaceName = namespaceName;
		}

		/// <summary>
		/// Exact, case-sensitive comparison of both names; this is what lets Register skip
		/// duplicates.
		/// </summary>
		public bool Matches(string className, string namespaceName)
		{
			return this.ClassName == className && this.NamespaceName == namespaceName;
		}
	}
}
