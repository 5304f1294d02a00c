/*
 * Keeps the extra stack allocation types in one options string. The getter parses that string anew
 * on each read into a new list, so changes to a returned list are not stored. To replace the list,
 * call clearAdditionalStackAllocationTypes, then call addAdditionalStackAllocationType once per
 * type, in the order the types should be read back.
 */
using System.Collections.Generic;

namespace Java2Cplus
{
	/// <summary>
	/// A type whose variables and parameters are allocated on the stack, with how they are passed.
	/// </summary>
	internal sealed class CPlusConversionStackAllocationTypeItem
	{
		/// <summary>
		/// The type as written in the entry, taken up to its first '|'.
		/// </summary>
		public readonly string FullyQualifiedType;
		public readonly bool ConstParameters;
		public readonly bool ReferenceParameters;
		public readonly bool ReferenceVariablesIfPossible;

		public CPlusConversionStackAllocationTypeItem(string fullyQualifiedType, bool constParameters, bool referenceParameters, bool referenceVariablesIfPossible)
		{
			FullyQualifiedType = fullyQualifiedType;
			ConstParameters = constParameters;
			ReferenceParameters = referenceParameters;
			ReferenceVariablesIfPossible = referenceVariablesIfPossible;
		}
	}

	/// <summary>
	/// The additional stack allocation types, kept in the options file as "type|const|ref|refvar"
	/// entries separated by ';'.
	/// </summary>
	internal static class CPlusConversionOptions
	{
		private const string AdditionalStackAllocationTypesKey = "additional_stack_allocation_types";

		/// <summary>
		/// The same label in two capitalizations, with title case for a column header.
		/// </summary>
		public static string getConstParametersText(bool columnHeader) => columnHeader ? "Value Parameters are 'const'" : "Value parameters are 'const'";

		public static List<CPlusConversionStackAllocationTypeItem> AdditionalStackAllocationTypes
		{
			get
			{
				List<CPlusConversionStackAllocationTypeItem> items = new List<CPlusConversionStackAllocationTypeItem>();
				// Splitting on ';' with RemoveEmptyEntries turns an absent or empty setting into
				// an empty list.
				foreach (string entry in WelvaRex.GetString(AdditionalStackAllocationTypesKey, "").Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
				{
					string[] fields = entry.Split('|');
					// Only the text "1" counts as true. For "std::string|1|0|1" the item gets
					// const parameters and reference variables, but no reference parameters.
					items.Add(new CPlusConversionStackAllocationTypeItem(fields[0], fields[1] == "1", fields[2] == "1", fields[3] == "1"));
				}
				return items;
			}
		}

		public static void clearAdditionalStackAllocationTypes() => WelvaRex.SetString(AdditionalStackAllocationTypesKey, "");

		public static void addAdditionalStackAllocationType(string fullyQualifiedType, bool constParameters, bool referenceParameters, bool referenceVariablesIfPossible)
		{
			// Writes each flag as "1" or "0", the form the getter reads back.
			string entry = fullyQualifiedType + "|" + (constParameters ? "1" : "0") + "|" + (referenceParameters ? "1" : "0") + "|" + (referenceVariablesIfPossible ? "1" : "0");
			string entries = WelvaRex.GetString(AdditionalStackAllocationTypesKey, "");
			// The first entry gets no leading ';': on empty text the entry stands alone, and after
			// that each entry is appended as ";" plus the entry.
			WelvaRex.SetString(AdditionalStackAllocationTypesKey, entries.Length == 0 ? entry : entries + ";" + entry);
		}
	}
}
