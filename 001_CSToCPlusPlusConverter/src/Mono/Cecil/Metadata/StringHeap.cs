/*
 * Reads zero-terminated UTF-8 strings out of a byte array by offset, caching each non-empty result
 * by its offset so repeated reads skip the scan. Read handles the zero offset, the cache and
 * out-of-range offsets. It delegates decoding to the virtual ReadStringAt.
 */
using System.Collections.Generic;
using System.Text;

namespace Mono.Cecil.Metadata {
	class StringHeap : Heap {

		readonly Dictionary<uint, string> strings = new Dictionary<uint, string> ();

		public StringHeap (byte [] data)
			: base( data)
		{
		}

		public string Read (uint index)
		{
			// Offset 0 returns empty without touching the cache or data.
			if (index == 0)
				return string.Empty;

			string @string;
			if (strings.TryGetValue (index, out @string))
				return @string;

			// An offset past the last byte yields empty and is not cached.
			if (index > data.Length - 1)
				return string.Empty;

			@string = ReadStringAt (index);
			if (@string.Length > 0)
				strings.Add (index, @string);

			return @string;
		}

		protected virtual string ReadStringAt (uint index)
		{
			var length = 0;
			var start = (int) index;
			var position = start;

			// Bytes 'a','b',0 at offset 5 give length 2; reaching the end of data also stops the
			// scan.
			while (position < data.Length && data [position] != 0) {
				length++;
				position++;
			}

			return Encoding.UTF8.GetString (data, start, length);
		}
	}
}
