/*
 * Classifies an XML type element string for C# generation by asking eTypeCategory.Instance first
 * and falling back to eDoubleTypeCategory.Instance. The methods are static and independent, so no
 * call order is needed.
 */
using System;

internal static class XMLtoCsTargetTypeDecider
{
    public static eTargetTypeCategory GetTypeCategory(string rTypeElement)
    {
        // None means the first category set does not recognize the element, so only then is the
        // second set asked.
        eTargetTypeCategory typeCategory = eTypeCategory.Instance.GetTypeCategory(rTypeElement);

        if (typeCategory == eTargetTypeCategory.None)
            return eDoubleTypeCategory.Instance.GetTypeCategory(rTypeElement);
        else
            return typeCategory;
    }

    public static bool IsReferenceType(string rTypeElement)
    {
        switch (TypeElementHelper.GetCategory(rTypeElement))
        {
            case eTargetTypeCategory.None:
                // With no helper category, a nullable element counts as a non-reference type
                // before either set is asked.
                if (TypeElementHelper.IsNullable(rTypeElement))
                    return false;
                
                if (eTypeCategory.Instance.IsReferenceType(rTypeElement))
                    return true;

                if (eDoubleTypeCategory.Instance.IsReferenceType(rTypeElement))
                    return true;

                return false;

            // Only these two categories are reference types here; any other category reaches the
            // false below.
            case eTargetTypeCategory.String:
            case eTargetTypeCategory.Object:
                return true;
        }

        return false;
    }

    public static bool IsValueTypeInitializedToNullWithANullableType(string rTypeElement, int varyingValue)
    {
        // A true from either set is enough; the second set is asked only when the first says
        // false.
        if (eTypeCategory.Instance.IsValueTypeInitializedToNull(rTypeElement, varyingValue))
            return true;

        if (eDoubleTypeCategory.Instance.IsValueTypeInitializedToNullWithANullableType(rTypeElement, varyingValue))
            return true;

        return false;
    }

    public static bool IsClass(string rTypeElement)
    {
        if (eTypeCategory.Instance.IsClass(rTypeElement))
            return true;

        if (eDoubleTypeCategory.Instance.IsClass(rTypeElement))
            return true;

        return false;
    }
}
