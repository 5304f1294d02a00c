/*
 * Exposes two C# output settings as static properties that read and write SettingsStore entries
 * under fixed keys, with each getter passing its own default. The multiline string choice is
 * stored by enum value and read back by name through a name-to-value table, with VerbatimString as
 * the fallback name.
 */
using System.Collections.Generic;

namespace Options
{
	public static class CSharpOutputOptions
	{
		private const string UseTargetTypedNewKey = "use_target_typed_new";
		public static bool UseTargetTypedNew
		{
			get
			{
				return SettingsStore.GetBool(UseTargetTypedNewKey, false);
			}
			set
			{
				SettingsStore.SetBool(UseTargetTypedNewKey, value);
			}
		}

		private static readonly Dictionary<string, MultilineStringConversionType> MultilineStringConversionNames = new Dictionary<string, MultilineStringConversionType>()
		{
			{ "VerbatimString", MultilineStringConversionType.VerbatimString },
			{ "RawStringLiteral", MultilineStringConversionType.RawStringLiteral }
		};
		private const string MultilineStringConversionKey = "multiline_string_conversion";
		public static MultilineStringConversionType MultilineStringConversion
		{
			get
			{
				return SettingsStore.GetEnum(MultilineStringConversionKey, "VerbatimString", MultilineStringConversionNames);
			}
			set
			{
				SettingsStore.SetEnum(MultilineStringConversionKey, value);
			}
		}
	}
}
