/*
 * Holds method bodies whose declaring class was not found, in a static table shared across calls,
 * and writes them back out later. StoreOrphanedImplementation reads the method name and optional
 * namespace from a tag in a header line. It finds the class from the "Class.Method" text and
 * stores the collected body under the namespace-qualified class name. TryInsertImplementation
 * later meets a not-found tag naming class and method, inserts the matching stored body into the
 * line list and removes it from the table. Whatever is left is emitted as new class blocks by one
 * of the Insert methods, which then empty the table. It can also be appended to text, and Clear
 * resets it between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CPlusPlusToCSharpGUIConverter
{
	static class MethodImplementationTracker
	{
		public const string OrphanedImplementationTag = "Dorbevo Orphaned Method Implementation";
		public const string ImplementationNotFoundTag = "Dorbevo Method Implementation Not Found";

		/// <summary>
		/// Keys are class names, prefixed with the namespace and a dot when one was given. Each
		/// list keeps implementations in the order they were stored, and entries persist until
		/// Clear or an Insert method empties the table.
		/// </summary>
		private static readonly Dictionary<string, List<MethodImplementationTracker.MethodImplementation>> implementations = new Dictionary<string, List<MethodImplementationTracker.MethodImplementation>>();

		private class MethodImplementation
		{
			private readonly string methodName;
			private readonly List<string> implementationLines = new List<string>();

			public MethodImplementation(string name, List<string> lines)
			{
				methodName = name;
				// The caller's list is stored by reference, so later changes to it show here.
				implementationLines = lines;
			}

			/// <summary>
			/// Inserts each stored line after index and advances index, so it ends on the last
			/// inserted line. When the name differs, it returns false without touching lines.
			/// </summary>
			public bool TryInsert(string name, List<string> lines, ref int index)
			{
				if (methodName == name)
				{
					// The extra indent is decided once from the first stored line and applied to
					// every line, so at least one stored line is expected.
					bool indent = !_g3044.Copyright_LorriVik_g3046(implementationLines[0], ' ');
					foreach (string implementationLine in implementationLines)
					{
						++index;
						lines.Insert(index, (indent ? _g3764._g3773 : "") + implementationLine);
					}

					return true;
				}

				return false;
			}

			/// <summary>
			/// Works like TryInsert without the name check, placing prefix before every line.
			/// </summary>
			public void Insert(string prefix, List<string> lines, ref int index)
			{
				bool indent = !_g3044.Copyright_LorriVik_g3046(implementationLines[0], ' ');
				foreach (string implementationLine in implementationLines)
				{
					++index;
					lines.Insert(index, prefix + (indent ? _g3764._g3773 : "") + implementationLine);
				}
			}

			/// <summary>
			/// Every line gets a CRLF, prefix and one indent unit, whatever the first line's
			/// indent.
			/// </summary>
			public void AppendTo(ref string text, string prefix)
			{
				foreach (string implementationLine in implementationLines)
				{
					text = text + "\r\n" + prefix + _g3764._g3773 + implementationLine;
				}
			}
		}

		public static void Clear()
		{
			implementations.Clear();
		}

		public static bool HasImplementations
		{
			get { return implementations.Count > 0; }
		}

		/// <summary>
		/// Returns a new list, so callers can iterate it while the table is being changed.
		/// </summary>
		public static List<string> ClassNames
		{
			get
			{
				List<string> classNames = new List<string>();
				foreach (string className in implementations.Keys)
				{
					classNames.Add(className);
				}
				return classNames;
			}
		}

		/// <summary>
		/// Indexes the table directly, so className must be a current key, for example one taken
		/// from ClassNames. Implementations after the first are separated by an extra line break,
		/// and each is preceded by a comment built from _g374.MethodDeclarationNotFound.
		/// </summary>
		public static void AppendImplementations(ref string text, string className, string prefix)
		{
			bool first = true;
			foreach (MethodImplementationTracker.MethodImplementation implementation in implementations[className])
			{
				if (!first)
				{
					text = text + "\r\n";
				}

				string comment = "";
				Copyright_LorriVik_g2656._g2682(ref comment, _g374.MethodDeclarationNotFound);
				text = text + "\r\n" + comment;
				implementation.AppendTo(ref text, prefix);
				first = false;
			}
		}

		/// <summary>
		/// True only for the DeclspecProperty and MethodHeader categories when _g620._g640 accepts
		/// the name. With App._g17 set, it also reports MethodDeclarationNotFound.
		/// </summary>
		public static bool IsOrphanedMethodHeader(_g619 category, string name)
		{
			if (category == _g619.DeclspecProperty || category == _g619.MethodHeader)
			{
				if (_g620._g640(name, _g4014._g4015.Copyright_LorriVik_g2861))
				{
					if (App._g17)
					{
						Copyright_LorriVik_g2656._g2679(_g374.MethodDeclarationNotFound);
					}
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Acts only on a line carrying the comment marker and ImplementationNotFoundTag. The tag
		/// text reads ClassName-MethodName. On a match, the stored lines are inserted after index
		/// and true is returned.
		/// </summary>
		public static bool TryInsertImplementation(ref string line, List<string> lines, ref int index, out bool notFound)
		{
			notFound = false;
			if (Copyright_LorriVik_g3076._g3100(line, 0, _g138.Copyright_LorriVik_g141, true, true, true))
			{
				if (line.Contains(ImplementationNotFoundTag))
				{
					int tagIndex = _g3044._g3053(line, ImplementationNotFoundTag);

					string tagText = line.Substring(tagIndex + ImplementationNotFoundTag.Length);

					string comment;
					// _g138._g145 may shorten tagText and passes back comment text, which is put
					// back on the line when nothing is inserted.
					_g138._g145(ref tagText, out comment);

					// Only the first dash splits, so "Shape-Draw" gives class "Shape" and method
					// "Draw".
					int dash = tagText.IndexOf('-');
					if (dash > -1)
					{
						string className = tagText.Substring(0, dash);
						string methodName = tagText.Substring(dash + 1);
						// Once a dash is seen, the tag is cut from the line even if no stored
						// implementation matches.
						line = line.Substring(0, tagIndex);
						if (implementations.ContainsKey(className))
						{
							bool inserted = false;
							// The loop is index-based because the matched entry is removed, and
							// the break right after keeps that removal from disturbing the
							// iteration. A class key is dropped when its list empties.
							for (int implementationIndex = 0; implementationIndex < implementations[className].Count; ++implementationIndex)
							{
								if (implementations[className][implementationIndex].TryInsert(methodName, lines, ref index))
								{
									implementations[className].RemoveAt(implementationIndex);
									if (implementations[className].Count == 0)
									{
										implementations.Remove(className);
									}
									inserted = true;
									break;
								}
							}
							if (inserted)
							{
								return true;
							}
						}
					}
					// Set whenever the tag was present but nothing was inserted.
					notFound = true;
					if (comment.Length > 0)
					{
						line = line + " " + _g138.Copyright_LorriVik_g141 + comment;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// headerLine must contain OrphanedImplementationTag. A tag text of " Draw:Geo.Shapes"
		/// gives method "Draw" and namespace "Geo.Shapes", and for class Shape the key becomes
		/// "Geo.Shapes.Shape". The namespace is not trimmed here; the namespace inserters trim each
		/// part.
		/// </summary>
		public static bool StoreOrphanedImplementation(ref string line, ref string headerLine, List<string> lines, int lineIndex)
		{
			string methodName;

			int tagIndex = _g3044._g3053(headerLine, OrphanedImplementationTag);
			string tagText = headerLine.Substring(tagIndex + OrphanedImplementationTag.Length);
			string namespaceName;
			int colon = tagText.IndexOf(':');
			if (colon > -1)
			{
				methodName = tagText.Substring(0, colon).Trim();
				namespaceName = tagText.Substring(colon + 1);
			}
			else
			{
				methodName = tagText.Trim();
				namespaceName = "";
			}

			if (tagIndex == 0)
			{
				headerLine = "";
			}
			else
			{
				headerLine = headerLine.Substring(0, tagIndex);
			}

			// The class name is read backwards from just before the dot.
			int methodIndex = _g3044._g3053(line, "." + methodName);

			if (methodIndex > -1)
			{
				string className = Copyright_LorriVik_g2356._g2363(line, methodIndex - 1);

				if (className.Length > 0)
				{
					if (className.IndexOf('.') > -1)
					{
						//A property accessor: use the property name and the class in front of it.
						if (methodName == "get" || methodName == "set")
						{
							// For X.Prop.get, the method becomes Prop and the class X, found by
							// stepping back to the previous dot.
							methodIndex = line.LastIndexOf('.', methodIndex - 1);
							className = Copyright_LorriVik_g2356._g2363(line, methodIndex - 1);
							methodName = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(line, methodIndex + 1);
						}
					}

					string qualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + className;

					// Replaces "Class.Method" with the bare method name, so the stored line reads
					// as a member declaration.
					line = Copyright_LorriVik_g3076._g3118(line, className + "." + methodName, methodName, false, false, true);

					//A destructor becomes a close() or Dispose() method.
					if (_g3044.Copyright_LorriVik_g3046(methodName, '~'))
					{
						// The App flag that is set picks the replacement declaration; when none of
						// the checked flags is set, the '~' name is kept. methodName itself stays
						// unchanged, so the entry is stored under the '~' name.
						if (App.Copyright_LorriVik_g41 || App._g47)
						{
							line = Copyright_LorriVik_g3076._g3094(line) + Copyright_LorriVik_g1096._g1134 + " " + Copyright_LorriVik_g1096._g1153 + " close()";
						}
						else if (App._g42)
						{
							bool hasModifier = Copyright_LorriVik_g3076._g3100(line, 0, Copyright_LorriVik_g1096._g1152, true, true, true);
							line = Copyright_LorriVik_g3076._g3094(line) + Copyright_LorriVik_g1096._g1134 + " " + (hasModifier ? Copyright_LorriVik_g1096._g1152 + " " : "") + Copyright_LorriVik_g1096._g1153 + " Dispose()";
						}
						else if (App._g39)
						{
							// In the VB form, an existing Overridable modifier is carried over.
							bool isOverridable = Copyright_LorriVik_g3076._g3100(line, 0, "Overridable ", true, true, true);
							line = Copyright_LorriVik_g3076._g3094(line) + "Public " + (isOverridable ? "Overridable " : "") + "Sub Dispose()";
						}
					}

					List<string> implementationLines = new List<string>();
					// _g1045._g1058 fills implementationLines from lines starting at lineIndex and
					// receives line by reference.
					_g1045._g1058(ref line, lines, lineIndex, implementationLines);

					if (!implementations.ContainsKey(qualifiedClassName))
					{
						implementations.Add(qualifiedClassName, new List<MethodImplementationTracker.MethodImplementation>());
					}

					implementations[qualifiedClassName].Add(new MethodImplementationTracker.MethodImplementation(methodName, implementationLines));

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Emits one block per key: a blank line, a declaration line, and braces around the
		/// implementations inserted with no prefix. The key is used as-is, so a qualified key
		/// appears dotted. index ends on the last inserted line, and the table is emptied
		/// afterwards.
		/// </summary>
		public static void InsertFlatClasses(List<string> lines, ref int index)
		{
			foreach (string className in implementations.Keys)
			{
				++index;
				lines.Insert(index, "");
				++index;
				lines.Insert(index, Copyright_LorriVik_g1096._g1134 + " " + Copyright_LorriVik_g1096._g1103 + " " + className);
				++index;
				lines.Insert(index, "{");
				foreach (MethodImplementationTracker.MethodImplementation implementation in implementations[className])
				{
					implementation.Insert("", lines, ref index);
				}
				++index;
				lines.Insert(index, "}");
			}
			implementations.Clear();
		}

		/// <summary>
		/// Produces exactly the same lines as InsertFlatClasses and also empties the table.
		/// </summary>
		public static void InsertFlatClassBlocks(List<string> lines, ref int index)
		{
			foreach (string className in implementations.Keys)
			{
				++index;
				lines.Insert(index, "");
				++index;
				lines.Insert(index, Copyright_LorriVik_g1096._g1134 + " " + Copyright_LorriVik_g1096._g1103 + " " + className);
				++index;
				lines.Insert(index, "{");
				foreach (MethodImplementationTracker.MethodImplementation implementation in implementations[className])
				{
					implementation.Insert("", lines, ref index);
				}
				++index;
				lines.Insert(index, "}");
			}
			implementations.Clear();
		}

		/// <summary>
		/// Splits each key at its last dot into namespace and class, adds the class to classNames,
		/// and nests one namespace block per dotted part. "Geo.Shapes.Shape" gives "namespace Geo"
		/// with no tabs, then "namespace Shapes" one level in, then the class one indent unit
		/// deeper.
		/// </summary>
		public static void InsertClassesInNamespaces(List<string> lines, ref int index, HashSet<string> classNames)
		{
			foreach (string qualifiedName in implementations.Keys)
			{
				int lastDot = qualifiedName.LastIndexOf('.');

				string className;
				string namespaceName;
				if (lastDot > -1)
				{
					namespaceName = qualifiedName.Substring(0, lastDot).Trim();
					className = qualifiedName.Substring(lastDot + 1);
				}
				else
				{
					namespaceName = "";
					className = qualifiedName;
				}

				if (!classNames.Contains(className))
				{
					classNames.Add(className);
				}

				++index;
				lines.Insert(index, "");

				string[] closingLines = null;
				string indent = "";
				if (namespaceName.Length > 0)
				{
					string[] namespaceParts = namespaceName.Split('.');
					closingLines = new string[namespaceParts.Length];
					for (int partIndex = 0; partIndex < namespaceParts.Length; ++partIndex)
					{
						string tabs;
						if (partIndex > 0)
						{
							// The first part gets no tabs, and part i gets the tabs for depth i.
							tabs = Copyright_LorriVik_g3076._g3148(partIndex);
						}
						else
						{
							tabs = "";
						}
						++index;
						lines.Insert(index, tabs + "namespace " + namespaceParts[partIndex].Trim());
						++index;
						lines.Insert(index, tabs + "{");
						closingLines[partIndex] = tabs + "}";
						indent = tabs;
					}
				}

				string classIndent = indent.Length > 0 ? indent + _g3764._g3773 : "";
				++index;
				lines.Insert(index, classIndent + Copyright_LorriVik_g1096._g1134 + " " + Copyright_LorriVik_g1096._g1103 + " " + className);
				++index;
				lines.Insert(index, classIndent + "{");
				foreach (MethodImplementationTracker.MethodImplementation implementation in implementations[qualifiedName])
				{
					// Bodies get only the innermost namespace indent as prefix; any deeper indent
					// comes from Insert itself.
					implementation.Insert(indent, lines, ref index);
				}
				++index;
				lines.Insert(index, classIndent + "}");

				if (closingLines != null)
				{
					// Closing lines are written in reverse, so the innermost namespace closes
					// first.
					for (int closingIndex = closingLines.Length - 1; closingIndex >= 0; --closingIndex)
					{
						++index;
						lines.Insert(index, closingLines[closingIndex]);
					}
				}
			}
			implementations.Clear();
		}

		/// <summary>
		/// Uses the same layout as InsertClassesInNamespaces in VB syntax, with Namespace/End
		/// Namespace and Public Class/End Class lines in place of braces.
		/// </summary>
		public static void InsertVbClassesInNamespaces(List<string> lines, ref int index, HashSet<string> classNames)
		{
			foreach (string qualifiedName in implementations.Keys)
			{
				int lastDot = qualifiedName.LastIndexOf('.');

				string className;
				string namespaceName;
				if (lastDot > -1)
				{
					namespaceName = qualifiedName.Substring(0, lastDot).Trim();
					className = qualifiedName.Substring(lastDot + 1);
				}
				else
				{
					namespaceName = "";
					className = qualifiedName;
				}

				if (!classNames.Contains(className))
				{
					classNames.Add(className);
				}

				++index;
				lines.Insert(index, "");

				string[] closingLines = null;
				string indent = "";
				if (namespaceName.Length > 0)
				{
					string[] namespaceParts = namespaceName.Split('.');
					closingLines = new string[namespaceParts.Length];
					for (int partIndex = 0; partIndex < namespaceParts.Length; ++partIndex)
					{
						string tabs;
						if (partIndex > 0)
						{
							tabs = Copyright_LorriVik_g3076._g3148(partIndex);
						}
						else
						{
							tabs = "";
						}
						++index;
						lines.Insert(index, tabs + "Namespace " + namespaceParts[partIndex].Trim());
						closingLines[partIndex] = tabs + "End Namespace";
						indent = tabs;
					}
				}

				string classIndent = indent.Length > 0 ? indent + _g3764._g3773 : "";
				++index;
				lines.Insert(index, classIndent + "Public Class " + className);
				foreach (MethodImplementationTracker.MethodImplementation implementation in implementations[qualifiedName])
				{
					implementation.Insert(indent, lines, ref index);
				}
				++index;
				lines.Insert(index, classIndent + "End Class");

				if (closingLines != null)
				{
					for (int closingIndex = closingLines.Length - 1; closingIndex >= 0; --closingIndex)
					{
						++index;
						lines.Insert(index, closingLines[closingIndex]);
					}
				}
			}
			implementations.Clear();
		}
	}
}
