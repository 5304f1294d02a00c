/*
 * Names the options pages by their display titles, builds the form for a title, and searches those
 * forms for a term. Search builds each page in SearchablePages, matches the form's title first,
 * then walks its controls through ContainsText for captions, ListView column headers and tab page
 * titles. Each hit records the page title and, when the match lies inside a TabControl, the index
 * of that tab page. The forms are created only to be inspected and are disposed right away without
 * being shown. SupportsDefaults names the pages that have no defaults.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// One search hit: the page title to pass to CreateOptionsForm, and the tab index, or -1 when no
/// particular tab applies.
/// </summary>
internal sealed class OptionsSearchResult
{
    public readonly string PageName;
    public readonly int TabIndex;

    public OptionsSearchResult(string pageName, int tabIndex)
    {
        PageName = pageName;
        TabIndex = tabIndex;
    }
}

/// <summary>
/// The title constants also serve as the case labels in CreateOptionsForm, so a title's text must
/// match exactly to build its form.
/// </summary>
internal static class OptionsPages
{
    public const string CustomStringReplacements = "Custom String Replacements";
    public const string WhiteSpaceFormattingOptions = "White Space Formatting Options";
    public const string ConversionMessageOptions = "Conversion Message Options";
    public const string FileEncodingOptions = "File Encoding Options";
    public const string DiagnosticOptions = "Diagnostic Options";
    public const string SnippetSyntaxColoring = "Snippet Syntax Coloring";
    public const string SnippetFonts = "Snippet Fonts";
    public const string TypeAndMemberReplacements = "Type and Member Replacements";
    public const string NamingConventions = "Naming Conventions";
    public const string PackageAndFileOptions = "Package and File Options";
    public const string DotNetToJavaClassLibraryOptions = ".NET to Java Class Library Options";
    public const string JavaClassLibraryToDotNetOptions = "Java Class Library to .NET Options";
    public const string AccessorAndMutatorMethodConversion = "Accessor and Mutator Method Conversion";
    public const string LibraryFreeFunctionReplacements = "Library Free Function Replacements";
    public const string HeaderFileOptions = "Header File Options";
    public const string SystemHeaders = "System Headers";
    public const string TypesToConvertToStructs = "C++ Types to Convert to C# Structs";
    public const string AdditionalStackAllocationTypes = "Additional Stack Allocation Types";
    /// <summary>
    /// Has the same text as HeaderFileOptions, so either constant selects the header file form.
    /// </summary>
    public const string HeaderFileOptionsAlias = "Header File Options";
    public const string MemoryManagement = "Memory Management";
    public const string StandardLibraryOptions = "Standard Library Options";
    public const string VbSyntaxOptions = "VB Syntax Options";
    public const string PropertyConversionOptions = "Property Conversion Options";
    public const string PreprocessorRegionOptions = "Preprocessor #region Options";
    public const string ProjectConversionGroups = "Project Conversion Groups";
    public const string DefaultSharedAssemblies = "Default Shared Assemblies";
    public const string AssumedImportedNamespacesForSnippets = "Assumed Imported Namespaces for Snippets";
    public const string IgnoredAssemblies = "Ignored Assemblies for Project or Folder Conversion";
    public const string ProjectConversionOptions = "Project Conversion Options";
    public const string OmitTypesFromConversion = "Omit Types from Conversion";
    public const string MiscellaneousOptions = "Miscellaneous Options";
    public const string AdditionsAndOmissions = "Additions and Omissions";
    public const string EnhancementOptions = "Enhancement Options";
    public const string VisualBasicNamespaceOptions = "Microsoft.VisualBasic Namespace Options";

    /// <summary>
    /// Returns null for any title without a case below. tabIndex reaches only the naming
    /// conventions and white space forms.
    /// </summary>
    public static Form CreateOptionsForm(string pageName, int tabIndex = -1)
    {
        switch (pageName)
        {
            case DiagnosticOptions:
            {
                return new DiagnosticOptionsForm();
            }
            case SnippetSyntaxColoring:
            {
                return new SnippetSyntaxColoringForm();
            }
            case SnippetFonts:
            {
                return new SnippetFontsForm();
            }
            case CustomStringReplacements:
            {
                return new CustomStringReplacementsForm();
            }
            case TypeAndMemberReplacements:
            {
                return new TypeAndMemberReplacementsForm();
            }
            case NamingConventions:
            {
                return new NamingConventionsForm(tabIndex);
            }
            case WhiteSpaceFormattingOptions:
            {
                return new WhiteSpaceFormattingOptionsForm(tabIndex);
            }
            case ConversionMessageOptions:
            {
                return new ConversionMessageOptionsForm();
            }
            case FileEncodingOptions:
            {
                return new FileEncodingOptionsForm(false);
            }
            case LibraryFreeFunctionReplacements:
            {
                return new LibraryFreeFunctionReplacementsForm();
            }
            case HeaderFileOptions:
            {
                return new HeaderFileOptionsForm();
            }
            case SystemHeaders:
            {
                return new SystemHeadersForm();
            }
            case MiscellaneousOptions:
            {
                return new MiscellaneousOptionsForm();
            }
            case AdditionsAndOmissions:
            {
                return new AdditionsAndOmissionsForm();
            }
            case TypesToConvertToStructs:
            {
                return new StructTypesForm();
            }
        }

        return null;
    }

    public static IReadOnlyList<OptionsSearchResult> Search(string term)
    {
        List<OptionsSearchResult> results = new List<OptionsSearchResult>();

        // Each page in SearchablePages has a case in CreateOptionsForm, so the form here is not
        // null.
        foreach (string pageName in SearchablePages)
        {
            // The using block disposes each form once it has been inspected, so only the titles
            // and indexes outlive the search.
            using (Form form = CreateOptionsForm(pageName, -1))
            {
                // A match in the title reports the whole page with tab -1 and skips the control
                // walk.
                if (TextHelper.IndexOfIgnoreCase(form.Text, term) > -1)
                {
                    results.Add(new OptionsSearchResult(pageName, -1));
                    continue;
                }

                int tabIndex;
                if (ContainsText(term, form, out tabIndex))
                {
                    results.Add(new OptionsSearchResult(pageName, tabIndex));
                }
            }
        }

        return results;
    }

    /// <summary>
    /// Depth-first walk that stops at the first match. tabIndex stays -1 unless the match lies on a
    /// TabControl page, or a nested call set it.
    /// </summary>
    private static bool ContainsText(string term, Control parent, out int tabIndex)
    {
        tabIndex = -1;

        foreach (Control control in parent.Controls)
        {
            // Caption-bearing controls. Their text may contain ampersands that mark a keyboard
            // shortcut, so those are stripped before comparing.
            if (control is Label || control is CheckBox || control is RadioButton || control is GroupBox)
            {
                string text = control.Text;
                string caption = null;

                // Removes the first single ampersand, the shortcut marker: "&Match case" becomes
                // "Match case". An ampersand followed by another is skipped here.
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '&')
                    {
                        if (i + 1 >= text.Length || text[i + 1] != '&')
                        {
                            if (i == 0)
                            {
                                caption = text.Substring(i + 1);
                                break;
                            }

                            caption = text.Substring(0, i) + text.Substring(i + 1);
                            break;
                        }
                    }
                }

                // Text with no single ampersand is compared as it stands.
                if (caption == null)
                {
                    caption = text;
                }

                // Doubled ampersands display as one literal ampersand, so they are collapsed to
                // match what the user sees.
                caption = caption.Replace("&&", "&");

                if (TextHelper.IndexOfIgnoreCase(caption, term) > -1)
                {
                    return true;
                }

                // Only a GroupBox is searched inside. The children of labels, check boxes and
                // radio buttons are not walked.
                if (control is GroupBox)
                {
                    if (ContainsText(term, control, out tabIndex))
                    {
                        return true;
                    }
                }
            }
            else if (control is ListView)
            {
                // Only the column headers are searched, not the list's items.
                foreach (ColumnHeader column in ((ListView) control).Columns)
                {
                    if (TextHelper.IndexOfIgnoreCase(column.Text, term) > -1)
                    {
                        return true;
                    }
                }
            }
            else if (control is TabControl)
            {
                TabControl tabControl = (TabControl) control;

                // Each page's title is checked before its contents. Either match reports this
                // page's index, and any tab index found deeper inside is discarded.
                for (int pageIndex = 0; pageIndex < tabControl.TabPages.Count; pageIndex++)
                {
                    if (TextHelper.IndexOfIgnoreCase(tabControl.TabPages[pageIndex].Text, term) > -1)
                    {
                        tabIndex = pageIndex;
                        return true;
                    }

                    int nestedTabIndex;
                    if (ContainsText(term, tabControl.TabPages[pageIndex], out nestedTabIndex))
                    {
                        tabIndex = pageIndex;
                        return true;
                    }
                }
            }
            else if (control.HasChildren && ContainsText(term, control, out tabIndex))
            {
                // Other containers, such as panels, are walked, and they pass on any tab index
                // found inside them.
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a new list on each call. Its order sets the order of Search's results.
    /// </summary>
    public static IReadOnlyList<string> SearchablePages
    {
        get
        {
            return new List<string>()
            {
                WhiteSpaceFormattingOptions,
                LibraryFreeFunctionReplacements,
                TypeAndMemberReplacements,
                CustomStringReplacements,
                ConversionMessageOptions,
                FileEncodingOptions,
                HeaderFileOptions,
                SystemHeaders,
                TypesToConvertToStructs,
                AdditionsAndOmissions,
                NamingConventions,
                DiagnosticOptions,
                SnippetSyntaxColoring,
                SnippetFonts,
                MiscellaneousOptions
            };
        }
    }

    /// <summary>
    /// File encoding, diagnostic and system header pages have no defaults. Every other title,
    /// including unknown ones, returns true.
    /// </summary>
    public static bool SupportsDefaults(string pageName)
    {
        if (pageName == FileEncodingOptions || pageName == DiagnosticOptions || pageName == SystemHeaders)
        {
            return false;
        }

        return true;
    }
}
