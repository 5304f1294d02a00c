/*
 * Adds membership queries over the reference set and the source file set kept by TypeLookupBase.
 * Each query walks a set's items in order and stops at the first item that answers yes. None of
 * these queries cache results. The Has... pairs search only one set, while TryGetMemberOwner and
 * IsKnownMember search both sets, in opposite orders.
 */
namespace CSharpToCPlusPlus;
public abstract class TypeLookup : TypeLookupBase
{
    internal bool ReferenceHasMethod(string methodName, int position)
    {
        foreach (var script in this.references.Items)
            if (script.HasMethod(methodName, position))
                return true;

        return false;
    }

    internal bool SourceHasMethod(string methodName, int position)
    {
        foreach (var script in this.sourceFiles.Items)
            if (script.HasMethod(methodName, position))
                return true;

        return false;
    }

    internal bool TryGetMemberOwner(string memberName, string identifier, out string owner)
    {
        // The owner is looked up by the type name that IdentifierParser derives, not by the raw
        // identifier. References are searched before source files, so the answer from a reference
        // wins.
        string identifierTypeName = IdentifierParser.GetTypeName(identifier);

        foreach (var script in this.references.Items)
        {
            if (script.TryGetMemberOwner(memberName, identifierTypeName, out owner))
                return true;
        }

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.TryGetMemberOwner(memberName, identifierTypeName, out owner))
                return true;
        }

        // On a miss, owner is set to an empty string, so callers still get a non-null value
        // alongside false.
        owner = "";
        return false;
    }

    internal bool IsKnownMember(string identifier)
    {
        // Unlike TryGetMemberOwner, source files are searched before references, and each item
        // receives both the raw identifier and its type name.
        string identifierTypeName = IdentifierParser.GetTypeName(identifier);

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsKnownMember(identifier, identifierTypeName))
                return true;
        }

        foreach (var script in this.references.Items)
        {
            if (script.IsKnownMember(identifier, identifierTypeName))
                return true;
        }

        return false;
    }

    internal bool ReferenceHasAttribute(string attributeName)
    {
        foreach (var script in this.references.Items)
        {
            if (script.HasAttribute(attributeName))
                return true;
        }

        return false;
    }

    internal bool SourceHasAttribute(string attributeName)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            if (script.HasAttribute(attributeName))
                return true;
        }

        return false;
    }
}
