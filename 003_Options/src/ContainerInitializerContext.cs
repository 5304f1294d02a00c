/*
 * Turns off nullable annotations; the enum below lists three container contexts, then None.
 */
#nullable disable

internal enum ContainerInitializerContext
{
    ArrayObjectType,
    ContainerObjectType,
    NonGenericTypeWithIndexer,
    None
}
