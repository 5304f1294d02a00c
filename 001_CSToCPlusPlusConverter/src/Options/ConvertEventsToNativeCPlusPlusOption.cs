/*
 * Exposes the event conversion setting, moving any value found under the longer key to the short
 * key when read.
 */
namespace CSharpToCPlusPlus.Options
{
	public static class ConvertEventsToNativeCPlusPlusOption
	{
		private const string FIELD_NAME = "convert_events";
		private static readonly string FieldNamePre = "convert_events_to_native_cplusplus";

		public static bool IsEnabled
		{
			get
			{
				string value = TorbeLio.GetValue(FieldNamePre, "missing");
				// "missing" marks an absent entry; a found value is parsed as a bool and moved to
				// FIELD_NAME.
				if (value != "missing")
				{
					TorbeLio.Remove(FieldNamePre);
					TorbeLio.SetValue(FIELD_NAME, System.Convert.ToBoolean(value));
				}
				return TorbeLio.GetValue(FIELD_NAME, true);
			}
			set => TorbeLio.SetValue(FIELD_NAME, value);
		}
	}
}
