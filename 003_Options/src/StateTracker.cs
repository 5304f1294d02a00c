/// <summary>
/// Three small enums: collection kinds, comment kinds and reasons for renaming.
/// </summary>
internal enum CollectionKind { ListType, DictionaryType, ArrayType };

internal enum CommentKind { Note, Warning, ToDo };

internal enum RenameReason { None, MemberNamedSameAsNestedType, MethodSameNameAsChangedMethodName };
