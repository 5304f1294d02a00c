/*
 * Collects the DotNet libraries loaded from file paths and drives their two-pass reading.
 * Libraries enter through TryAddLibrary, directly or via AddLibrary and AddReference. ProcessAll
 * then reads every library's types before any library's members, so the member pass starts with
 * all type tables filled.
 */
using System.Collections.Generic;

namespace LorriVik {
	internal class LibraryCollection {
		
		private readonly List<DotNetLibrary> libraries = new List<DotNetLibrary>();
		
		/// <summary>
		/// Returns false when the file cannot be loaded; a library that List.Contains already
		/// reports is not added again but still counts as success.
		/// </summary>
		public bool TryAddLibrary(string path, bool mapToCSharpNamespaces) {
			
			DotNetLibrary library = new DotNetLibrary(path, mapToCSharpNamespaces, out var loaded);
			if (loaded && library != null) {
				if (!libraries.Contains(library)) {
					libraries.Add(library);
				}
				
				return true;
			} else {
				return false;
			}
		}
		
		public List<DotNetLibrary> Libraries => libraries;

		/// <summary>
		/// Compares by Name, unlike the Contains check in TryAddLibrary.
		/// </summary>
		public bool ContainsLibrary(DotNetLibrary library) {

			foreach (DotNetLibrary existing in libraries) {
				if (existing.Name == library.Name) {
					return true;
				}
			}

			return false;
		}

		public bool AddLibrary(string path, bool mapToCSharpNamespaces) {
			
			if (TryAddLibrary(path, mapToCSharpNamespaces)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// A missing file sets fileExists to false and records no error; only a failed load of an
		/// existing file adds a ReferenceError, and only when errors is not null.
		/// </summary>
		public void AddReference(string path, string referenceName, List<ReferenceError> errors, out bool fileExists, bool mapToCSharpNamespaces = false) {
			
			if (System.IO.File.Exists(path)) {
				fileExists = true;
				
				if (!TryAddLibrary(path, mapToCSharpNamespaces)) {
					ReferenceError error = new ReferenceError(referenceName, "", false);
					if (errors != null) {
						errors.Add(error);
					}
				}
			} else {
				fileExists = false;
			}
		}
		
		public void ProcessAll() {
			
			// Any exception stops processing and is passed on to the caller.
			try {
				if (libraries == null || libraries.Count == 0) {
					return;
				}
				
				foreach (DotNetLibrary library in libraries) {
					library.ReadTypes();
				}
				
				foreach (DotNetLibrary library in libraries) {
					library.ReadMembers();
				}
			} catch (System.Exception) {
				throw;
			}
		}
	}
}
