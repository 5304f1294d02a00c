global using NoteKind = ConversionNote;

global using NoteInfo = MessageItem;
