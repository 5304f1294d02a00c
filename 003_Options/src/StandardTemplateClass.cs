/*
 * Turns off nullable annotations; the enum lists None, the default, plus nine template kinds.
 */
#nullable disable

internal enum StandardTemplateClass
{
    None,
    STLVector,
    STLMap,
    STLUnorderedMap,
    STLLinkedList,
    STLStack,
    STLQueue,
    STLDeque,
    STLSet,
    STLUnorderedSet
}
