/*
 * Reads strings stored as a compressed length prefix followed by UTF-16 little-endian bytes,
 * keeping StringHeap's caching.
 */
namespace Mono.Cecil.Metadata {
	sealed class UserStringHeap : StringHeap {

		public UserStringHeap (byte [] data)
			: base(data)
		{
		}

		protected override string ReadStringAt (uint index)
		{
			int offset = (int)index;
			// Clearing the low bit keeps the byte count even: prefix 7 gives 6 bytes, three chars.
			var length = (int)(Mixin.ReadCompressedUInt32 (data, ref offset) & ~1UL);
			if (length < 1 || length > data.Length - offset)
				return string.Empty;

			char [] chars = new char [length / 2];

			for (int i = offset, j = 0; i < offset + length; i += 2)
				chars [j++] = (char) (data [i] | (data [i + 1] << 8));

			return new string (chars);
		}
	}
}
