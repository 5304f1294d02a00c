/*
 * Extends the library tables with operators, kept per type name and in a global name set that
 * IsOperator checks. HasOperator searches only the list stored under the exact typeName and
 * accepts an entry that is equal or matches by NamesMatch.
 */
using System.Collections.Generic;

namespace LorriVik {
	internal abstract class LibraryWithOperatorsBase : LibraryBase {
		
		private readonly Dictionary<string, List<string>> operatorsByType = new Dictionary<string, List<string>>();
		private readonly HashSet<string> operatorNames = new HashSet<string>();
		
		protected LibraryWithOperatorsBase(string assemblyName) : base(assemblyName) {
		}
		
		protected LibraryWithOperatorsBase(string path, bool mapToCSharpNamespaces, out bool loaded) : base(path, mapToCSharpNamespaces, out loaded) {
		}

		/// <summary>
		/// Duplicates in a type's list are not filtered, and every name also goes into the global
		/// set.
		/// </summary>
		public void AddOperator(string operatorName, string typeName) {
			if (operatorsByType.TryGetValue(typeName, out var names)) {
				names.Add(operatorName);
			} else {
				operatorsByType.Add(typeName, new List<string> { operatorName });
			}
			operatorNames.Add(operatorName);
		}

		public bool IsOperator(string operatorName) {
			return operatorNames.Contains(operatorName);
		}
		
		public bool HasOperator(string operatorName, string typeName) {
			
			if (operatorsByType.TryGetValue(typeName, out var opForms)) {
				foreach (string op in opForms) {
					if (operatorName == op) {
						return true;
					}
					if (NameMatching.NamesMatch(operatorName, op)) {
						return true;
					}
				}
			}
			
			return false;
		}
	}
}
