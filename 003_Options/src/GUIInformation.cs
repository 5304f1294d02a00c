/*
 * Maps option-page titles to the forms that show them, and searches those forms for text. The
 * string constants are the titles, CreateForm turns a title into a new form instance, and
 * MenuFormNames lists the titles offered as pages. GetControlsWithText builds each listed form in
 * turn and checks its title. It then walks the form's labels, check boxes, radio buttons, group
 * boxes, list view headers and tab pages through ContainerContainsText, reporting each match as a
 * GroupProperties. ResetButtonEnabled answers false for four titles and true for any other string.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// One search hit: the title of the matching page and, when the text was found on or inside a tab
/// page, that tab's index. A value of -1 means the match was on the form's title or outside any tab
/// control.
/// </summary>
internal class GroupProperties
{
    public readonly string GroupName;
    public readonly int TabIndex;

    public GroupProperties(string groupName, int tabIndex)
    {
        GroupName = groupName;
        TabIndex = tabIndex;
    }
}

internal static class

    GUIInformation

    {
    /// <summary>
    /// Each constant is both a key that CreateForm switches on and the GroupName that
    /// GetControlsWithText reports. A constant with no case in CreateForm makes it return null.
    /// </summary>
    public const string StringFindsAndReplacesFormText = 

        "Custom String Replacements"

        ;
    public const string CodeFormattingFormText = 

        "Code Formatting Options"

        ;
    public const string ConversionMessageOptionsFormText = 

        "Conversion Message Options"

        ;
    public const string FileEncodingOptionsFormText = 

        "File Encoding Options"

        ;
    public const string DiagnosticOptionsFormText = 

        "Diagnostic Options"

        ;
    public const string SnippetSyntaxColoringFormText = 

        "Snippet Syntax Coloring"

        ;
    public const string FontOptionsFormText = 

        "Snippet Fonts"

        ;
    public const string TypeAndMemberNamingOptionsFormText = 

        "Type and Member Replacements"

        ;
    public const string NamingConventionsOptionsFormText = "Naming Conventions";
    public const string PackageAndFileOptionsFormText = 

        "Package and File Options"

        ;
    public const string DotNetClassLibraryOptionsFormText = 

        ".NET to Java Class Library Options"

        ;
    public const string JavaClassLibraryOptionsFormText = 

        "Java Class Library to .NET Options"

        ;
    public const string AccessorMutatorMethodConversionOptionsFormText = 

        "Accessor and Mutator Method Conversion"

        ;
    public const string LibraryFreeFunctionReplacementsFormText = 

        "Library Free Function Replacements"

        ;
    public const string HeaderFileOptionsFormText = 

        "Header File Options"

        ;
    public const string SystemHeaderDirectoryFormText = 

        "System Headers"

        ;
    public const string CPPStructsToConvertOptionsFormText = 

        "C++ Types to Convert to C# Structs"

        ;
    public const string CPPStructsToConvertAsStructuresOptionsFormText = 

        "C++ Types to Convert to VB Structures"

        ;
    public const string CPPValueTypesOptionsFormText = 

        "Additional Stack Allocation Types"

        ;
    /// <summary>
    /// Has the same value as HeaderFileOptionsFormText, so passing it to CreateForm reaches the
    /// HeaderFileOptionsForm case.
    /// </summary>
    public const string CSharpHeaderFileOptionsFormText = "Header File Options";
    public const string StandardLibraryOptionsFormText = 

        "Standard Library Options"

        ;
    public const string PropertyConversionOptionsFormText = 

        "Property Conversion Options"

        ;
    public const string CSharpRegionOptionsFormText = 

        "Preprocessor #region Options"

        ;
    public const string VisualBasicRegionOptionsFormText = 

        "Preprocessor #Region Options"

        ;
    public const string ProjectGroupsOptionsFormText = 

        "Project Conversion Groups"

        ;
    public const string DefaultReferencesFormText = "Default Shared Assemblies";
    public const string GlobalUsingStatementsFormText = 

        "Assumed Imported Namespaces for Snippets"

        ;
    public const string ProjectOptionsFormText = 

        "Project Conversion Options"

        ;
    public const string UnconvertedTypesFormText = "Omit Types from Conversion";
    public const string MiscellaneousOptionsFormText = 

        "Miscellaneous Options"

        ;
    public const string AdditionsAndOmissionsFormText = 

        "Additions and Omissions"

        ;
    public const string EnhancementOptionsFormText = 

        "Enhancement Options"

        ;
    public const string VisualBasicNamespaceOptionsFormText = 

        "Microsoft.VisualBasic Namespace Options"

        ;

    /// <summary>
    /// Returns a new form for a known title, which the caller must dispose, or null for any other
    /// text. Null is also returned for titles that have constants but no case here, such as the
    /// class library and region options. Only the naming and code formatting forms receive
    /// tabIndex, whose default is -1.
    /// </summary>
    public static Form

        CreateForm
        (string text, int tabIndex = -1)
    {
        switch (text)
        {
                case DiagnosticOptionsFormText:

            return new 

                DiagnosticOptionsForm

                ();

                case SnippetSyntaxColoringFormText:

            return new SyntaxOptionsForm();

                case FontOptionsFormText:

            return new 

                FontOptionsForm

                ();

                case StringFindsAndReplacesFormText:

            return new FindsAndReplacesForm();

                case TypeAndMemberNamingOptionsFormText:

            return new TypeAndMemberNamingOptionsForm();

                case NamingConventionsOptionsFormText:

            return new NamingOptionsForm(tabIndex);

                case CodeFormattingFormText:

            return new CodeFormattingOptionsForm(tabIndex);

                case ConversionMessageOptionsFormText:

            return new MessageOptionsForm();

                case FileEncodingOptionsFormText:

            return new FileEncodingOptionsForm(false);

                case LibraryFreeFunctionReplacementsFormText:

            return new LibraryFreeFunctionMappingsForm();

                case HeaderFileOptionsFormText:

            return new HeaderFileOptionsForm();

                case SystemHeaderDirectoryFormText:

            return new SystemHeadersForm();

                case PackageAndFileOptionsFormText:

            return new ProjectsAndFilesForm();

                case MiscellaneousOptionsFormText:

            return new MiscellaneousOptionsForm();

                case AdditionsAndOmissionsFormText:

            return new CustomConversionsForm();

            default:

            return null;
        }
    }

    /// <summary>
    /// Returns at most one entry per menu page whose title or controls contain text, in
    /// MenuFormNames order. Every page is constructed and disposed on each call, so the cost grows
    /// with the number and size of the pages.
    /// </summary>
    public static System.Collections.Generic.List<GroupProperties>

        GetControlsWithText

    (string text)
    {
        System.Collections.Generic.List<GroupProperties> groupMatches = new System.Collections.Generic.List<GroupProperties>();

        // Every name in MenuFormNames has a case in CreateForm, so form is never null here. A name
        // added to the list without a case would make form.Text throw.
        foreach (string formText in MenuFormNames)
        {
            using (Form form = 

                CreateForm

                (formText))
            {
                // A title match is checked first and records -1, since the whole page matches
                // rather than one tab.
                if (

                    DorbevoStringHelper

                    .IndexOf(form.Text, text) > -1)
                {
                    groupMatches.Add(new GroupProperties(formText, -1));
                }
                    else
                    {
                        int tabIndex;

                        if (ContainerContainsText(text, form, out tabIndex))
                        {
                            groupMatches.Add(
                                new GroupProperties(formText, tabIndex));
                        }
                    }
            }
        }

        return groupMatches;
    }

    /// <summary>
    /// Searches the child controls of container depth first, in Controls order, and stops at the
    /// first match. tabIndex stays -1 unless the match lies inside a TabControl; it then holds the
    /// index of the tab page on the path to the match. Text boxes and other controls of unlisted
    /// kinds are searched only for their children, never for their own text.
    /// </summary>
    private static bool ContainerContainsText(
            string findText, Control container, out int tabIndex)
    {
        tabIndex = -1;

        foreach (Control control in container.Controls)
        {
            if (control is Label || control is CheckBox || control is RadioButton || 

                control is GroupBox)

                {
                string controlText = control.Text;
                // Stays null unless a mnemonic marker is found, in which case it holds the text
                // with that marker removed.
                string controlTextSansMnemonic = null;

                // Removes the first '&' that is not followed by another '&'. For "Match &case", i
                // reaches 6, the next character is 'c', and the text becomes "Match case". A
                // trailing '&' is removed too, because i + 1 reaches the length.
                for (int i = 0; i < controlText.Length; i++)
                {
                    if (controlText[i] == '&')
                    {
                        if (i + 1 >= controlText.Length || controlText[i + 1] != '&')
                        {
                            if (i == 0)
                            {
                                controlTextSansMnemonic = controlText.Substring(i + 1);
                            }
                            else
                            {
                                controlTextSansMnemonic = controlText.Substring(
                                    0, i) + controlText.Substring(i + 1);
                            }

                            break;
                        }
                    }
                }

                if (controlTextSansMnemonic == null)
                {
                    controlTextSansMnemonic = controlText;
                }

                // Collapses any doubled ampersand still left in the text to one, as the control
                // displays it.
                controlTextSansMnemonic = controlTextSansMnemonic.Replace("&&", "&");

                // A group box whose own caption does not match is searched inside, and the tab
                // index found there, if any, is passed out through tabIndex.
                if (

                    DorbevoStringHelper

                    .IndexOf(controlTextSansMnemonic, findText) > -1)
                {
                    return true;
                }
                    else if (control is GroupBox &&

                        ContainerContainsText(findText, control, out tabIndex))
                    {
                    return true;
                }
            }
                else if (control is ListView)
                {
                // List views match on their column header text only, not on their items.
                foreach (ColumnHeader header in ((ListView)control).Columns)
                {
                    if (

                        DorbevoStringHelper

                        .IndexOf(header.Text, findText) > -1)
                    {
                        return true;
                    }
                }
            }
                else if (control is TabControl)
                {
                TabControl tabControl = (TabControl)control;

                // Each tab page's caption is tried before its contents. A match inside a page
                // reports that page's index i, and any deeper tab index returned in innerTabIndex
                // is dropped.
                for (int i = 0; i < tabControl.TabPages.Count; i++)
                {
                    if (
                        DorbevoStringHelper.IndexOf(
                            tabControl.TabPages[i].Text, findText) > -1)
                    {
                        tabIndex = i;

                        return true;
                    }
                        else
                        {
                        int innerTabIndex;

                        if (ContainerContainsText(findText, tabControl.TabPages[i], out innerTabIndex))
                        {
                            tabIndex = i;

                            return true;
                        }
                    }
                }
            }
                else if (control.HasChildren)
                {
                // Panels and other containers are searched through, and tabIndex is passed out
                // from the nested search.
                if (ContainerContainsText(findText, control, out tabIndex))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A new list is built on each read, so callers may change it freely; its order sets the order
    /// of GetControlsWithText results.
    /// </summary>
    public static System.Collections.Generic.List<string>

        MenuFormNames

    {
        get
        {
            return new System.Collections.Generic.List<string>()
            {
                CodeFormattingFormText, LibraryFreeFunctionReplacementsFormText,
                                TypeAndMemberNamingOptionsFormText,
                                StringFindsAndReplacesFormText,
                                ConversionMessageOptionsFormText,
                                FileEncodingOptionsFormText, HeaderFileOptionsFormText,
                                SystemHeaderDirectoryFormText,
                                PackageAndFileOptionsFormText,
                                AdditionsAndOmissionsFormText, NamingConventionsOptionsFormText,
                                DiagnosticOptionsFormText,
                                SnippetSyntaxColoringFormText, FontOptionsFormText,
                                MiscellaneousOptionsFormText
            };
        }
    }

    /// <summary>
    /// Returns false for the file encoding, diagnostic, package and file, and system header pages.
    /// It returns true for every other name, including names that match no page.
    /// </summary>
    public static bool ResetButtonEnabled(string menuFormName)
    {
        if (menuFormName == FileEncodingOptionsFormText ||
                    
                    menuFormName == 

                        DiagnosticOptionsFormText || menuFormName == 

                        PackageAndFileOptionsFormText || menuFormName == 

                    SystemHeaderDirectoryFormText)

                {
            return false;
        }

        return true;
    }
}
