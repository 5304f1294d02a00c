/// <summary>
/// Kinds of indexed type: arrays, generic or non-generic types with indexers, or none.
/// </summary>
internal enum IndexedTypeKind { ArrayObjectType, GenericTypeWithIndexer, NonGenericTypeWithIndexer, None }
