/*
 * Holds each table's offset, row count and row size, indexed by table number, with Valid and
 * Sorted bitmasks.
 */
namespace Mono.Cecil.Metadata {
	struct TableInformation {
		public uint Offset;
		public uint Length;
		public uint RowSize;

		/// <summary>
		/// True once the row count exceeds 65535.
		/// </summary>
		public bool IsLarge { get { return Length > ushort.MaxValue; } }
	}

	sealed class TableHeap : Heap {
		public long Valid;
		public long Sorted;

		public TableInformation this [Table table] { get { return Tables [(byte) table]; } }

		public readonly TableInformation [] Tables = new TableInformation [0x3a];

		public TableHeap (byte [] data)
			: base(data)
		{
		}

		public bool HasTable (Table table)
		{
			// Table number n tests bit n, e.g. table 2 masks 4.
			return (Valid & (1L << (byte) table)) != 0;
		}
	}
}
