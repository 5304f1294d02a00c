public static partial class GeneralConverter
{

    /// <summary>
    /// Rewrites C and C++ primitive type spellings in typeText into the target language's type
    /// names, in place through the ref parameter. The order of the replacements carries the logic:
    /// longer multi-word forms are replaced before the shorter words they contain, and the
    /// placeholders "templong" and "tempunsignedlong" hold 64-bit results out of reach of the later
    /// bare "long" and "unsigned" rules until the last two lines turn them into real names.
    /// </summary>
    private static void ConvertPrimitiveTypeNames(ref string typeText)
    {
        // Void pointers are handled only when the text contains an asterisk, so text without one
        // skips this block.
        if (typeText.IndexOf('*') > -1)
        {
            string objectTypeName;

            // Java targets get the capitalised "Object". C#, Python and script targets, and any
            // target not listed here, get "object".
            if (App.IsCSharpTarget || App.IsPythonTarget || App.IsScriptTarget)
            {
                objectTypeName = "object";
            }
            else if (App.IsJavaLikeTarget || App.IsJavaTarget)
            {
                objectTypeName = "Object";
            }
            else
            {
                objectTypeName = "object";
            }

            // The four spacing variants of a void pointer are all written back as the object name,
            // an asterisk and one trailing space. The forms with a space after the asterisk are
            // replaced before the bare "void*" form. In the other order, "void* x" would match
            // "void*" first and leave an extra space before the x.
            typeText = StringHelper.ReplaceWholeWord(typeText, Keywords.Void + "* ", objectTypeName + "* ", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, Keywords.Void + " * ", objectTypeName + "* ", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, Keywords.Void + " *", objectTypeName + "* ", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, Keywords.Void + "*", objectTypeName + "* ", true, true);
        }

        // The C-source check is computed once here and reused by every unqualified replacement
        // below that is gated on it.
        bool isCSource = SourceText.IsCSource("");
        // Both word orders of long double are mapped to the target's double name, because C allows
        // its type specifiers in any order.
        typeText = StringHelper.ReplaceWholeWord(typeText, "long double", TargetTypes.GetName(PrimitiveType.Double), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "double long", TargetTypes.GetName(PrimitiveType.Double), true, true);
        // The _Bool spelling becomes bool, which the non-C++ block near the end then maps to the
        // target's Boolean name.
        typeText = StringHelper.ReplaceWholeWord(typeText, "_Bool", "bool", true, true);
        // The qualified std::@byte becomes "unsigned char", which the char group below then maps
        // to the target's Byte name.
        typeText = StringHelper.ReplaceWholeWord(typeText, "std::@byte", "unsigned char", true, true);

        if (isCSource)
        {
            // Each whole-word "@byte" is found in turn, and only occurrences outside strings and
            // comments that TypeUsage confirms are type references are replaced. The next search
            // starts one past the last hit. The replacement text contains no "@byte", so the loop
            // cannot match its own output and ends.
            int index = -1;
            while ((index = StringHelper.IndexOfWholeWord(typeText, "@byte", index + 1, true)) > -1)
                if (!SourceText.IsInStringOrComment(typeText, index) && TypeUsage.IsTypeReference(typeText, index, "@byte", false))
                    typeText = StringHelper.ReplaceAt(typeText, index, "@byte".Length, "unsigned char");
        }
        // Every fixed-width, pointer-sized, max-width and fast integer name below contains an
        // underscore, so text without one skips this whole block.
        if (typeText.IndexOf('_') > -1)
        {
            // The 64-bit names map to the "templong" placeholder instead of a real name. This
            // stops the later bare "long" rule from turning them into Int.
            typeText = StringHelper.ReplaceWholeWord(typeText, "__int8", "signed char", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "__int16", "short", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "__int32", "int", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "__int64", "templong", true, true);

            // The qualified std:: names are handled only when the text contains a colon. They are
            // replaced before the bare names so that the std:: prefix is consumed together with
            // the name.
            if (typeText.IndexOf(':') > -1)
            {
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int8_t", "signed char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int16_t", "short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int32_t", "int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int64_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint8_t", "unsigned char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint16_t", "unsigned short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint32_t", "unsigned int", true, true);
                // Unsigned 64-bit names become the text "unsigned long long". The canonical-form
                // table below then resolves it according to PreservesUnsignedLongLong.
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint64_t", "unsigned long long", true, true);
            }
            if (isCSource)
            {
                // Unqualified fixed-width names are converted only for C source. In other sources
                // only the std:: qualified forms above are touched.
                typeText = StringHelper.ReplaceWholeWord(typeText, "int8_t", "signed char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int16_t", "short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int32_t", "int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int64_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint8_t", "unsigned char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint16_t", "unsigned short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint32_t", "unsigned int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint64_t", "unsigned long long", true, true);
            }

            // On .NET targets, pointer-sized integers map to IntPtr/UIntPtr. Other targets get a
            // 64-bit integer.
            if (App.IsDotNetTarget)
            {
                if (typeText.IndexOf(':') > -1)
                {
                    typeText = StringHelper.ReplaceWholeWord(typeText, "std::intptr_t", "System.IntPtr", true, true);
                    typeText = StringHelper.ReplaceWholeWord(typeText, "std::uintptr_t", "System.UIntPtr", true, true);
                }
                if (isCSource)
                {
                    typeText = StringHelper.ReplaceWholeWord(typeText, "intptr_t", "System.IntPtr", true, true);
                    typeText = StringHelper.ReplaceWholeWord(typeText, "uintptr_t", "System.UIntPtr", true, true);
                }
            }
            else
            {
                // Targets other than .NET have no pointer-sized type here. The signed form goes to
                // the 64-bit placeholder and the unsigned form to "unsigned long long", which is
                // resolved later.
                if (typeText.IndexOf(':') > -1)
                {
                    typeText = StringHelper.ReplaceWholeWord(typeText, "std::intptr_t", "templong", true, true);
                    typeText = StringHelper.ReplaceWholeWord(typeText, "std::uintptr_t", "unsigned long long", true, true);
                }
                if (isCSource)
                {
                    typeText = StringHelper.ReplaceWholeWord(typeText, "intptr_t", "templong", true, true);
                    typeText = StringHelper.ReplaceWholeWord(typeText, "uintptr_t", "unsigned long long", true, true);
                }
            }
            // The maximum-width integer names follow the same pattern: the std:: forms when a
            // colon is present, the bare forms only for C source.
            if (typeText.IndexOf(':') > -1)
            {
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::intmax_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uintmax_t", "unsigned long long", true, true);
            }
            if (isCSource)
            {
                typeText = StringHelper.ReplaceWholeWord(typeText, "intmax_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uintmax_t", "unsigned long long", true, true);
            }
            // The fast integer names map to the same widths as the fixed-width names of the same
            // size.
            if (typeText.IndexOf(':') > -1)
            {
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int_fast8_t", "signed char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int_fast16_t", "short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int_fast32_t", "int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::int_fast64_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint_fast8_t", "unsigned char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint_fast16_t", "unsigned short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint_fast32_t", "unsigned int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::uint_fast64_t", "unsigned long long", true, true);
            }
            if (isCSource)
            {
                typeText = StringHelper.ReplaceWholeWord(typeText, "int_fast8_t", "signed char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int_fast16_t", "short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int_fast32_t", "int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "int_fast64_t", "templong", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint_fast8_t", "unsigned char", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint_fast16_t", "unsigned short", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint_fast32_t", "unsigned int", true, true);
                typeText = StringHelper.ReplaceWholeWord(typeText, "uint_fast64_t", "unsigned long long", true, true);
            }
        }

        // Java and Python targets map size_t and std::size_t to the signed Int name. Every other
        // target maps them to UnsignedInt in the branch below.
        if (App.IsJavaTarget || App.IsPythonTarget)
        {
            if (typeText.IndexOf('_') > -1)
            {
                // The qualified std::size_t is replaced before bare size_t is scanned for.
                // Otherwise the scan could find the bare name inside the qualified one.
                typeText = StringHelper.ReplaceWholeWord(typeText, "std::size_t", TargetTypes.GetName(PrimitiveType.Int), true, true);
                if (isCSource)
                {
                    // For C source, bare size_t is replaced only where it is outside strings and
                    // comments and TypeUsage treats it as a type reference. The search is
                    // whole-word, so it does not stop inside ssize_t.
                    int index = -1;
                    while ((index = StringHelper.IndexOfWholeWord(typeText, "size_t", index + 1, true)) > -1)
                        if (!SourceText.IsInStringOrComment(typeText, index) && TypeUsage.IsTypeReference(typeText, index, "size_t", false))
                            typeText = StringHelper.ReplaceAt(typeText, index, "size_t".Length, TargetTypes.GetName(PrimitiveType.Int));
                }
                // Unlike bare size_t, ssize_t is replaced regardless of whether the source is C.
                typeText = StringHelper.ReplaceWholeWord(typeText, "ssize_t", TargetTypes.GetName(PrimitiveType.Int), true, true);
            }
        }
        else if (typeText.IndexOf('_') > -1)
        {
            // Non-Java, non-Python targets reach this branch only when the text contains an
            // underscore, since every name replaced in it contains one.
            typeText = StringHelper.ReplaceWholeWord(typeText, "std::size_t", TargetTypes.GetName(PrimitiveType.UnsignedInt), true, true);
            if (isCSource)
            {
                int index = -1;
                while ((index = StringHelper.IndexOfWholeWord(typeText, "size_t", index + 1, true)) > -1)
                    if (!SourceText.IsInStringOrComment(typeText, index) && TypeUsage.IsTypeReference(typeText, index, "size_t", false))
                        typeText = StringHelper.ReplaceAt(typeText, index, "size_t".Length, TargetTypes.GetName(PrimitiveType.UnsignedInt));
            }
            // ssize_t is mapped here to the signed int name, unlike size_t, in this branch.
            typeText = StringHelper.ReplaceWholeWord(typeText, "ssize_t", TargetTypes.GetName(PrimitiveType.Int), true, true);
        }

        // The signed and unsigned char forms are replaced before bare "char". In the other order,
        // "unsigned char" would become "unsigned" followed by the Char name and would never reach
        // the Byte name. char8_t maps to Byte, while the wide and 16-bit chars map to Char.
        typeText = StringHelper.ReplaceWholeWord(typeText, "u_char", TargetTypes.GetName(PrimitiveType.Byte), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned char", TargetTypes.GetName(PrimitiveType.Byte), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "char unsigned", TargetTypes.GetName(PrimitiveType.Byte), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed char", TargetTypes.GetName(PrimitiveType.SByte), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "char signed", TargetTypes.GetName(PrimitiveType.SByte), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "char", TargetTypes.GetName(PrimitiveType.Char), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "__wchar_t", TargetTypes.GetName(PrimitiveType.Char), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "wchar_t", TargetTypes.GetName(PrimitiveType.Char), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "char16_t", TargetTypes.GetName(PrimitiveType.Char), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "char8_t", TargetTypes.GetName(PrimitiveType.Byte), true, true);
        // The specifier words are reordered so that signed or unsigned comes first and "long long
        // int" has one spelling. The mapping table below then only needs canonical orders; for
        // example, "int long unsigned" becomes "unsigned long int".
        typeText = StringHelper.ReplaceWholeWord(typeText, "int long long", "long long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long int signed", "signed long long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long int unsigned", "unsigned long long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long unsigned", "unsigned long long", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int long unsigned", "unsigned long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long int unsigned", "unsigned long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long signed", "signed long long", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int long signed", "signed long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long int signed", "signed long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int signed", "signed int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long signed", "signed long", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "short signed", "signed short", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int unsigned", "unsigned int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long unsigned", "unsigned long", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "short unsigned", "unsigned short", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int long", "long int", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "int short", "short int", true, true);
        // The canonical forms are mapped longest first, so "signed long long int" is consumed
        // before "long long int" or "signed long" could match part of it. C long forms map to the
        // Int name, and only long long forms become the 64-bit placeholder.
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed long long int", "templong", true, true);
        // With PreservesUnsignedLongLong set, the placeholder shields the text from the later bare
        // "long" and "unsigned" rules until the last line resolves it. Otherwise the UnsignedLong
        // name is inserted at once, where those later rules can still match words inside it.
        if (App.PreservesUnsignedLongLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long long int", "tempunsignedlong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long long int", TargetTypes.GetName(PrimitiveType.UnsignedLong), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long int", "templong", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed long long", "templong", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed long int", TargetTypes.GetName(PrimitiveType.Int), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed short int", TargetTypes.GetName(PrimitiveType.Short), true, true);
        if (App.PreservesUnsignedLongLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long long", "tempunsignedlong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long long", TargetTypes.GetName(PrimitiveType.UnsignedLong), true, true);
        // When UnsignedAsLong is set, unsigned 32-bit forms are widened to the signed 64-bit
        // placeholder instead of UnsignedInt. The same switch is repeated for each shorter
        // unsigned spelling below.
        if (Options.TypeOptions.UnsignedAsLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long int", "templong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long int", TargetTypes.GetName(PrimitiveType.UnsignedInt), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned short int", TargetTypes.GetName(PrimitiveType.UnsignedShort), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed long", TargetTypes.GetName(PrimitiveType.Int), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed int", TargetTypes.GetName(PrimitiveType.Int), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed short", TargetTypes.GetName(PrimitiveType.Short), true, true);
        if (Options.TypeOptions.UnsignedAsLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long", "templong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned long", TargetTypes.GetName(PrimitiveType.UnsignedInt), true, true);
        if (Options.TypeOptions.UnsignedAsLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned int", "templong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned int", TargetTypes.GetName(PrimitiveType.UnsignedInt), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned short", TargetTypes.GetName(PrimitiveType.UnsignedShort), true, true);
        // Bare "long long" is replaced only after every longer form containing it has been
        // consumed above.
        typeText = StringHelper.ReplaceWholeWord(typeText, "long long", "templong", true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "long int", TargetTypes.GetName(PrimitiveType.Int), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "short int", TargetTypes.GetName(PrimitiveType.Short), true, true);
        // This rule catches leftovers such as "unsigned __int64", which the earlier fixed-width
        // rule turned into "unsigned templong". It must run before the bare "unsigned" rule, which
        // would otherwise split the pair.
        typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned templong", "tempunsignedlong", true, true);
        // Only a bare "long" still remains at this point, and it maps to Int. The placeholders are
        // whole words of their own, so they are not matched here.
        typeText = StringHelper.ReplaceWholeWord(typeText, "long", TargetTypes.GetName(PrimitiveType.Int), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "signed", TargetTypes.GetName(PrimitiveType.Int), true, true);

        // Bare "unsigned" is the last specifier handled. It goes to the 64-bit placeholder or to
        // UnsignedInt, following the same switch as above.
        if (Options.TypeOptions.UnsignedAsLong)
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned", "templong", true, true);
        else
            typeText = StringHelper.ReplaceWholeWord(typeText, "unsigned", TargetTypes.GetName(PrimitiveType.UnsignedInt), true, true);

        // Visual Basic targets have whole-word "int" and "short" still in the text rewritten to
        // Integer and Short.
        if (App.IsVisualBasicTarget)
        {
            typeText = StringHelper.ReplaceWholeWord(typeText, "int", "Integer", true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "short", "Short", true, true);
        }

        //  If not C++, don't convert since could not find an aggressive need to do so in C++.
        if (!App.IsCppTarget)
        {
            typeText = StringHelper.ReplaceWholeWord(typeText, "float", TargetTypes.GetName(PrimitiveType.Float), true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "double", TargetTypes.GetName(PrimitiveType.Double), true, true);
            typeText = StringHelper.ReplaceWholeWord(typeText, "bool", TargetTypes.GetName(PrimitiveType.Boolean), true, true);
        }

        // The placeholders are resolved last, so no earlier rule can rewrite their result. For
        // example, "long long x" becomes "templong x" and then the target's Long name followed by
        // x.
        typeText = StringHelper.ReplaceWholeWord(typeText, "templong", TargetTypes.GetName(PrimitiveType.Long), true, true);
        typeText = StringHelper.ReplaceWholeWord(typeText, "tempunsignedlong", TargetTypes.GetName(PrimitiveType.UnsignedLong), true, true);
    }
}
