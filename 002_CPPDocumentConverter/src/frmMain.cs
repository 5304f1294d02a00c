/*
 * Runs the main window of a source-code converter and, through the static Main, starts the whole
 * program. The window has two panes chosen by tab buttons: a folder/project pane with source and
 * target paths, a progress area and a conversion-history list, and a snippet pane with an editable
 * original-code box beside a read-only converted-code box. The conversionType field records the
 * active pane, and most shared commands (convert, clear, help, layout) branch on it. The
 * conversion work is handed to FolderConversion and SnippetConversion, while public members such
 * as StartProgress, SetProgress, ShowFile and SetConvertedCode expose progress and result display
 * to other code. Main sets command-line mode when arguments are passed; the form then stays
 * minimized and OnLoad starts the command-line conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

internal partial class frmMain : BaseForm
{
    /// <summary>
    /// UserSettings key for the width of the original-code pane. OnFormClosing writes it, and
    /// RefreshPaneLayout reads it back once as the first splitter position for the snippet pane.
    /// </summary>
    private const string WIDTH_KEY = "source_pane_width";
    /// <summary>
    /// UserSettings key for the pane that was active at exit. LastMainTab stores 0 for the folder
    /// pane and 1 for the snippet pane.
    /// </summary>
    private const string TAB_KEY = "last_main_tab";

    /// <summary>
    /// Splitter position as a fraction of the snippet panel's client width, so the split keeps its
    /// proportion when the window is resized. For example, a splitter at 443 in a 910-pixel panel
    /// gives about 0.487; if the panel grows to 1210, RefreshPaneLayout places the splitter at
    /// about 589.
    /// </summary>
    private double _SourcePaneWidthPercentage;
    /// <summary>
    /// Last window state that was not Minimized. OnResize updates it and OnFormClosing saves it, so
    /// closing while minimized restores the earlier Normal or Maximized state.
    /// </summary>
    private FormWindowState WindowStateSetting;
    /// <summary>
    /// LeftSetting, TopSetting, WidthSetting and HeightSetting are captured in OnResize only while
    /// the state is Normal, so they keep the restored bounds even if the window is closed while
    /// maximized.
    /// </summary>
    private int LeftSetting;
    private int TopSetting;
    private int WidthSetting;
    private int HeightSetting;
    /// <summary>
    /// Active pane: Aggregate is the folder/project pane and Snippet the snippet pane.
    /// ActivateFolderTab and ActivateSnippetTab are the only places that set it.
    /// </summary>
    private ConversionTypes conversionType;
    /// <summary>
    /// Sorter for the history list, created in OnLoad. LoadHistory detaches it while filling the
    /// list and reattaches it afterwards.
    /// </summary>
    private ListViewSorter historySorter;
    /// <summary>
    /// Column sizing helper for the history list, created in OnLoad. RefreshPaneLayout checks it
    /// for null because layout can be requested before OnLoad has run.
    /// </summary>
    private ColumnResizer columnResizer;
    /// <summary>
    /// CodePane wrappers give each rich text box its own Find and FindAgain; they are built in the
    /// constructor after InitializeComponent has created the boxes.
    /// </summary>
    private readonly CodePane originalCodePane;
    private readonly CodePane convertedCodePane;
    /// <summary>
    /// Set once in OnShown. Before that, resize and tab clicks skip layout work, and
    /// HandleException includes the trace log in its dialog because the failure happened during
    /// startup.
    /// </summary>
    private static bool formShown;
    /// <summary>
    /// Arguments kept by Main so that OnLoad can run the command-line conversion after the form is
    /// built.
    /// </summary>
    private static string[] commandLineArgs;
    /// <summary>
    /// Path of the converted project or solution. It is set by SetLaunchProject or a history
    /// double-click and cleared by ClearLaunchPath, only when solutions are supported.
    /// </summary>
    private string launchPath;
    /// <summary>
    /// Folder used by the View Target Folder and Messages links. SetDestinationPath sets it after a
    /// conversion, and a history double-click sets it from the chosen row.
    /// </summary>
    private string destinationPath;
    /// <summary>
    /// False until the first snippet layout, which takes its splitter position from the saved
    /// width; after that the stored fraction is used.
    /// </summary>
    private bool sourcePaneWidthInitialized;

    private IContainer components;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem mnuLaunchProject;
    private ToolStripMenuItem mnuViewDestinationFolder;
    private ToolStripMenuItem mnuCompareConvertedCodeToOriginalCode;
    private ToolStripMenuItem mnuConversionMessages;
    private ToolStripMenuItem mnuDeleteFromList;
    private ToolStripMenuItem mnuClearEntireList;
    private ToolTip toolTip1;
    private ContextMenuStrip ctxSourceRightClickMenu;
    private ToolStripMenuItem mnuSourceConvert;
    private ToolStripMenuItem mnuSourceInsertFile;
    private ToolStripMenuItem mnuSourceConvertFromClipboard;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem mnuCancelConversion;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem mnuSourceCopyAll;
    private ToolStripMenuItem mnuSourceClear;
    private ToolStripSeparator mnuSeparatorBeforeSamples;
    private ToolStripMenuItem mnuSamples;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripMenuItem mnuSourceFind;
    private ToolStripMenuItem mnuScrollConvertedCodeToSamePosition;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem mnuSourceCut;
    private ToolStripMenuItem mnuSourceCopy;
    private ToolStripMenuItem mnuSourcePaste;
    private ToolStripMenuItem mnuSourceUndo;
    private ContextMenuStrip ctxTargetRightClickMenu;
    private ToolStripMenuItem mnuTargetCopyAll;
    private ToolStripMenuItem mnuTargetClear;
    private ToolStripMenuItem mnuTargetCopySelected;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mnuTargetSave;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem mnuTargetFind;
    private ToolStripMenuItem mnuScrollOriginalCodeToSamePosition;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem mnuSave;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripSeparator toolStripSeparator15;
    private ToolStripMenuItem mnuExit;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripMenuItem mnuCut;
    private ToolStripMenuItem mnuCopy;
    private ToolStripMenuItem mnuPaste;
    private ToolStripMenuItem mnuUndo;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripMenuItem mnuClear;
    private ToolStripMenuItem mnuCopyAllConvertedCodeViaMainMenu;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripMenuItem mnuInsertFile;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem mnuFind;
    private ToolStripMenuItem mnuFindAgain;
    private ToolStripMenuItem mnuOptionsHeader;
    private ToolStripMenuItem toolStripMenuItem4;
    private ToolStripMenuItem mnuConvertProject;
    private ToolStripMenuItem mnuConvertFolder;
    private ToolStripMenuItem mnuConvertSnippet;
    private ToolStripMenuItem mnuQuickFolderConvert;
    private ToolStripMenuItem mnuConvertGroup;
    private ToolStripMenuItem mnuMainMenuTests;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem mnuHelpContents;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem mnuUpdates;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripMenuItem mnuWebSite;
    private ToolStripMenuItem mnuContactSupport;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripMenuItem mnuAbout;
    private ToolStrip toolStrip1;
    private ToolStripButton tbConvert;
    private ToolStripButton tbCancel;
    private ToolStripButton tbPaste;
    private ToolStripButton tbInsertFile;
    private ToolStripButton tbCopyAllConvertedCode;
    private ToolStripButton tbClear;
    private ToolStripButton tbSave;
    private ToolStripButton tbFind;
    private ToolStripDropDownButton tbOptionsDropDown;
    private ToolStripButton tbHelp;
    private ToolStripButton tbNewBuild;
    private ToolStripSeparator tbSeparator2;
    private ToolStripLabel tbOutputLabel;
    private ToolStripComboBox cboOutputStructure;
    private ToolStripButton tbPurchase;
    private ToolStripMenuItem mnuUnlockPremiumEdition;
    private ToolStripMenuItem mnuSourceFont;
    private ToolStripSeparator toolStripSeparator16;
    private ToolStripSeparator toolStripSeparator18;
    private ToolStripMenuItem mnuTargetFont;
    private ToolStripMenuItem mnuSourceSelectAll;
    private ToolStripMenuItem mnuTargetSelectAll;
    private ToolStripMenuItem mnuLicenseAgreement;
    private ToolStripMenuItem mnuRepeatConversion;
    private ToolStripMenuItem mnuPurchase;
    private ToolStripMenuItem mnuExportOptions;
    private ToolStripMenuItem mnuImportOptions;
    private ToolStripMenuItem mnuBackupAndResetOptionsToDefault;
    private NotifyIcon notifyIcon1;
    private ToolStripMenuItem mnuCopyrights;
    private ToolStripMenuItem mnuTests2;
    private ToolStripMenuItem mnuTests1;
    private ToolStripMenuItem mnuTests3;
    private Panel panSnippet;
    private Panel panFolder;
    private RadioButton optConvertFolderFiles;
    private RadioButton optConvertProject;
    private TextBox txtProjectSource;
    private Button cmdProjectBrowse;
    private Button cmdCancel;
    private Label lblPass;
    private Button cmdConvert;
    private TextBox txtFolderSource;
    private TextBox txtTarget;
    private Label lblFile;
    private Label lblProgress;
    private Button cmdTargetBrowse;
    private Button cmdFolderBrowse;
    private ProgressBar prgProgress;
    private Label lblSource;
    private Label lblTarget;
    private Label lblConversionHistory;
    private ListView lsvHistory;
    private ColumnHeader colSource;
    private ColumnHeader colDestination;
    private ColumnHeader colDateConverted;
    private ColumnHeader colOriginalMessages;
    private LinkLabel linkLaunchConvertedProject;
    private LinkLabel linkCompare;
    private LinkLabel linkConversionMessages;
    private LinkLabel linkViewTargetFolder;
    private Button cmdSnippetConversion;
    private Button cmdFolderConversion;
    private SplitContainer splitContainer1;
    private RichTextBox txtSourceCode;
    private RichTextBox txtTargetCode;
    private Button cmdConvertSnippet;
    private Button cmdInsertFile;
    private Button cmdClearSource;
    private Button cmdCopyAll;
    private Button cmdClearTarget;
    private Button cmdSaveSnippet;

    public frmMain()
    {
        // Tracer entries mark entry and exit, so a trace written by HandleException shows whether
        // startup got past the constructor.
        Tracer.Write("+ main form constructor");
        InitializeComponent();

        // set the anchoring of the folder panel as needed for better control resizing
        panSnippet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        // Anchoring all four sides lets the panel stretch with the form. Together with the
        // right-anchored browse and convert buttons, the text boxes widen and the buttons stay
        // against the right edge.
        panFolder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        txtProjectSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        cmdProjectBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cmdConvert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        txtFolderSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        cmdTargetBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cmdFolderBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        prgProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        lblFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        linkCompare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        linkConversionMessages.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        // The history list is anchored on all sides, so it takes up any extra height and width the
        // folder panel gains.
        lsvHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

        // set the anchoring of the snippet panel as needed for better control resizing
        cmdConvertSnippet.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        cmdInsertFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        cmdClearSource.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        // The save, copy-all and clear buttons for converted code sit under the right pane and
        // move with the right edge; the buttons for the original code stay at the bottom left.
        cmdSaveSnippet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdCopyAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cmdClearTarget.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

        // Publishes this instance through Common.MainForm, which lets code outside the form reach
        // the window's public members.
        Common.MainForm = this;

        // The folder pane is made active before any other setup, so the calls below that branch on
        // conversionType (SelectFolderPane, and ClearAll through SetUpFolderPane) act on the
        // folder fields.
        ActivateFolderTab();
        UpdateTitle();
        // The panes wrap the rich text boxes, so they must be created after InitializeComponent;
        // FindInFocusedPane and the find handlers rely on both being non-null.
        originalCodePane = new CodePane(txtSourceCode, this);
        convertedCodePane = new CodePane(txtTargetCode, this);

        // Tab button text depends on the edition flags; "&&" shows a literal ampersand instead of
        // marking a mnemonic key.
        if (App.UseConverterTabNames || App.QuickFolderConvert)
        {
            cmdFolderConversion.Text = "Folder Converter";
            cmdSnippetConversion.Text = "Snippet Converter";
        }
        else
        {
            cmdFolderConversion.Text = "Projects && Folders";
            cmdSnippetConversion.Text = "Code Snippets";
        }

        mnuCompareConvertedCodeToOriginalCode.Click += mnuCompareConvertedCodeToOriginalCode_Click;

        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            mnuLaunchProject.Click += mnuLaunchProject_Click;
            // set up links if a project or solution was converted
            linkLaunchConvertedProject.LinkClicked += linkLaunchConvertedProject_LinkClicked;
            // The links are spread between View Target Folder and Messages. At the designer
            // positions 12 and 785 the sum is 797, so the launch link goes to 797/3-20 = 245 and
            // the compare link to 1594/3-20 = 511.
            linkLaunchConvertedProject.Left = (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3 - 20;
            linkCompare.Left = 2 * (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3 - 20;
        }
        else
        {
            mnuLaunchProject.Visible = false;
            linkLaunchConvertedProject.Visible = false;
            // With only the compare link between the two outer links, it is centred: 797/2-30 =
            // 368 at the designer positions.
            linkCompare.Left = (linkViewTargetFolder.Left + linkConversionMessages.Left) / 2 - 30;
            // Anchoring to the top only means the link moves by half of any width change, so it
            // stays centred between the outer links when the form is resized.
            linkCompare.Anchor = AnchorStyles.Top;
        }

        // SetUpMenus fills the Options menus from OptionDialogs and applies the edition flags to
        // the convert and purchase items.
        SetUpMenus();

        // Sets up either the project-and-folder layout or the folder-only layout, depending on
        // project support.
        SetUpFolderPane(); // set up folder conversion on the convert tab

        mnuTests1.Visible = false;
        mnuTests2.Visible = false;
        mnuTests3.Visible = false;

        // The sample snippets menu is only built when the window will be used interactively.
        if (!Common.CommandLineMode)
        {
            UpdateOtherStructureMenus();
        }

        frmSplash splash;
        if (Common.CommandLineMode)
        {
            // command line conversion mode
            splash = null;
            // In command-line mode no splash is shown and the window stays minimized while the
            // conversion runs.
            WindowState = FormWindowState.Minimized;
        }
        else
        {
            // main form in UI mode
            splash = new frmSplash(false);
            splash.Show();
            splash.Refresh();
        }

        // Applies folder-pane menu and toolbar states; OnLoad may later switch to the snippet pane
        // if that was the last pane used.
        SelectFolderPane();

        //Handle dropping a file into the source rich text box
        txtSourceCode.AllowDrop = true;
        // Dropping a file on the original-code box loads and converts it; see
        // txtSourceCode_DragDrop.
        txtSourceCode.DragDrop += txtSourceCode_DragDrop; //Handle file drop event
        txtSourceCode.DragEnter += txtSourceCode_DragEnter; //Handle file drag enter event

        // keep splash up for at least 1.5 seconds
        Thread.Sleep(1500);

        // The splash is null in command-line mode, so it is closed only when it was created.
        if (!Common.CommandLineMode)
        {
            splash.Close();
        }

        Tracer.Write("- main form constructor");
    }

    /// <summary>
    /// Title bar text: the product name, followed by "(Free Edition)" when the free edition is
    /// active.
    /// </summary>
    private void UpdateTitle()
    {
        // use "Free Edition" as product name suffix in title bar if free edition
        if (App.IsFreeEdition)
        {
            Text = App.ProductName + " (Free Edition)";
            return;
        }
        Text = App.ProductName;
    }

    /// <summary>
    /// Appends one sample menu item for each of the Sample values 0 through 10 without clearing
    /// mnuSamples first, so every call adds another set of eleven items.
    /// </summary>
    public void UpdateOtherStructureMenus()
    {
        // The loop casts the integers 0 to 10 to Sample, so the count must match the number of
        // samples that Samples.DisplayedName can name.
        for (int i = 0; i < 11; i++)
        {
            AddSampleMenuItem((Sample)i);
        }
    }

    /// <summary>
    /// Shared handler for every option-dialog item in the Options menu and the toolbar drop-down.
    /// It finds the dialog from the item's text.
    /// </summary>
    private void mnuConversionOptions_Click(object sender, EventArgs e)
    {
        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        // The dialog name is the item text without trailing dots, so an item created as "Name..."
        // opens the dialog called "Name". The text set up in SetUpMenus must therefore stay the
        // dialog name plus dots.
        string dialogName = ((ToolStripItem)sender).Text.TrimEnd('.');
        using (Form dialog = OptionDialogs.Create(dialogName, -1))
        {
            // Create can return null for a name it does not know; then nothing is shown and
            // nothing is saved.
            if (dialog != null && dialog.ShowDialog(this) == DialogResult.OK)
            {
                OnOptionsChanged(dialogName);
            }
        }
        // The reconvert check is outside the OK branch, so it runs however the dialog closed. It
        // only fires when the dialog affects snippets and both code panes already hold text.
        if (OptionDialogs.AffectsSnippets(dialogName) && OriginalCode.Length > 0 && ConvertedCode.Length > 0)
        {
            SnippetConversion.Convert("", "", false);
        }
    }

    /// <summary>
    /// The dialog name is not used; every option change saves both the user settings and the
    /// options file.
    /// </summary>
    private void OnOptionsChanged(string dialogName)
    {
        SaveUserSettings();
        SaveOptions();
    }

    /// <summary>
    /// Imports an options file chosen by the user. The options file format check happens in
    /// OptionsFile.Import, which reports a mismatch through invalidFormat.
    /// </summary>
    private void ImportOptions()
    {
        // The suggested file name is the product name with '/' replaced by a space, because '/'
        // cannot appear in a file name; a product name "A/B" suggests "A B.opt".
        string fileName = Common.ShowOpenFileDialog("Import from " + App.ProductName + " Options File", "", ".opt", LastUsed.OptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);
        if (fileName.Length > 0)
        {
            // The folder is remembered as soon as a file is chosen, even if the user then declines
            // to overwrite the current options.
            LastUsed.OptionsFolder = Path.GetDirectoryName(fileName);

            if (MsgBox.Confirm(this, "The existing options will be overwritten - continue?", true))
            {
                bool invalidFormat;
                OptionsFile.Import(fileName, out invalidFormat);

                if (invalidFormat)
                {
                    MsgBox.Error("The file selected is not in the format expected for " + App.ProductName + " options.");
                }
            }
        }
    }

    /// <summary>
    /// Saves the current options to a file chosen by the user. A save failure is reported in a
    /// message box instead of being thrown.
    /// </summary>
    private void ExportOptions()
    {
        string fileName = Common.ShowSaveFileDialog("Save " + App.ProductName + " Options", "", "", LastUsed.OptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);
        if (fileName.Length > 0)
        {
            try
            {
                OptionsFile.Save(fileName);
            }
            catch (Exception exception)
            {
                MsgBox.Error(App.ProductName + " could not save the options file. Error: " + exception.Message + ".");
            }
            // The chosen folder is remembered whether or not the save succeeded.
            LastUsed.OptionsFolder = Path.GetDirectoryName(fileName);
        }
    }

    /// <summary>
    /// Writes the options file to its default location. Errors become a message box, so callers
    /// such as OnFormClosing keep going.
    /// </summary>
    private static void SaveOptions()
    {
        try
        {
            OptionsFile.Save();
        }
        catch (Exception exception)
        {
            MsgBox.Error(App.ProductName + " could not save the options file. Error: " + exception.Message + ".");
        }
    }

    /// <summary>
    /// Writes the user settings (history, last tab, pane width and similar values) and reports
    /// failures in a message box instead of throwing.
    /// </summary>
    private static void SaveUserSettings()
    {
        try
        {
            UserSettings.Save();
        }
        catch (Exception exception)
        {
            MsgBox.Error(App.ProductName + " could not save the user settings file. Error: " + exception.Message + ".");
        }
    }

    /// <summary>
    /// Builds the Options menus and adjusts the convert, purchase and update items for the current
    /// edition. It must run only once, because every item here is appended to the menus.
    /// </summary>
    private void SetUpMenus()
    {
        // Each option dialog gets two items, one in the Options menu and one in the toolbar
        // drop-down. Both use the same text and handler, so the two menus always match.
        foreach (string dialogName in OptionDialogs.Names)
        {
            var mni = new ToolStripMenuItem(dialogName + "...");
            mnuOptionsHeader.DropDownItems.Add(mni);
            mni.Click += mnuConversionOptions_Click;
            var tbConversionOption = new ToolStripMenuItem(dialogName + "...");
            tbOptionsDropDown.DropDownItems.Add(tbConversionOption);
            tbConversionOption.Click += mnuConversionOptions_Click;
        }

        // Below the dialog list, each menu gets a separator and the Find, Export, Import and
        // Backup & Reset commands, again paired between the menu and the toolbar drop-down.
        mnuOptionsHeader.DropDownItems.Add(new ToolStripSeparator());
        var mniFind = new ToolStripMenuItem("&Find in Option Dialogs...");
        mnuOptionsHeader.DropDownItems.Add(mniFind);
        mniFind.Click += OptionsFind_Click;

        tbOptionsDropDown.DropDownItems.Add(new ToolStripSeparator());
        var tbFindOption = new ToolStripMenuItem("&Find in Option Dialogs...");
        tbOptionsDropDown.DropDownItems.Add(tbFindOption);
        tbFindOption.Click += OptionsFind_Click;

        var mniExport = new ToolStripMenuItem("&Export Options to File...");
        mnuOptionsHeader.DropDownItems.Add(mniExport);
        mniExport.Click += mnuExportOptions_Click;
        var tbExportOption = new ToolStripMenuItem("&Export Options to File...");
        tbOptionsDropDown.DropDownItems.Add(tbExportOption);
        tbExportOption.Click += mnuExportOptions_Click;

        var mniImport = new ToolStripMenuItem("&Import Options from File...");
        mnuOptionsHeader.DropDownItems.Add(mniImport);
        mniImport.Click += mnuImportOptions_Click;
        var tbImportOption = new ToolStripMenuItem("&Import Options from File...");
        tbOptionsDropDown.DropDownItems.Add(tbImportOption);
        tbImportOption.Click += mnuImportOptions_Click;

        var mniBackupAndReset = new ToolStripMenuItem("&Backup && Reset Options to Default...");
        mnuOptionsHeader.DropDownItems.Add(mniBackupAndReset);
        mniBackupAndReset.Click += mnuBackupAndResetOptionsToDefault_Click;
        var tbBackupAndResetOption = new ToolStripMenuItem("&Backup && Reset Options to Default...");
        tbOptionsDropDown.DropDownItems.Add(tbBackupAndResetOption);
        tbBackupAndResetOption.Click += mnuBackupAndResetOptionsToDefault_Click;

        // set up conversion menu items

        // Convert Project
        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            // With solution support the project item also covers solutions; the item is hidden
            // further down if projects are not supported at all.
            mnuConvertProject.Text = "Convert &Project or Solution";
        }

        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            mnuCopyrights.Click += mnuCopyrights_Click;
            mnuConvertProject.Click += mnuConvertProject_Click;
        }
        if (!App.SupportsProjects && !App.SupportsProjectsInTrial)
        {
            mnuCopyrights.Visible = false;
        }

        // Convert Folder
        if (!App.SupportsProjects && !App.SupportsProjectsInTrial || App.HideProjectMenus)
        {
            mnuConvertProject.Visible = false;
            mnuConvertGroup.Visible = false;
        }

        // Convert Snippet
        cboOutputStructure.Visible = false;
        tbOutputLabel.Visible = false;
        tbSeparator2.Visible = false;

        // The quick-convert handler is attached only when QuickFolderConvert is set. The item
        // itself is made invisible a few lines below, so it is reached only through its shortcut
        // key where the platform allows.
        if (App.QuickFolderConvert)
        {
            mnuQuickFolderConvert.Click += mnuQuickFolderConvert_Click;
        }

        UpdatePurchaseItems();

        // Save, convert and tooltip texts name the actual source and target languages.
        mnuSave.Text = "&Save " + App.TargetLanguage + " Output...";
        tbSave.ToolTipText = "Save " + App.TargetLanguage + " output";
        tbConvert.ToolTipText = "Convert " + App.SourceLanguage + " code";
        mnuMainMenuTests.Visible = false;
        mnuQuickFolderConvert.Visible = false;

        // The new-build toolbar button and the Install the Newest Version menu item share one
        // flag.
        bool showNewBuild = App.ShowNewBuildButton;
        tbNewBuild.Visible = showNewBuild;
        mnuUpdates.Enabled = showNewBuild;
    }

    /// <summary>
    /// Runs the options search dialog, then treats each dialog the user changed there as if it had
    /// been edited directly.
    /// </summary>
    private void OptionsFind_Click(object sender, EventArgs e)
    {
        using (var findForm = new frmFind())
        {
            findForm.ShowDialog(this);
            bool reconvert = false;
            // Settings are saved once for each changed dialog. The snippet reconversion is only
            // flagged inside the loop and runs at most once, after all saves.
            foreach (string dialogName in findForm.ChangedDialogs)
            {
                OnOptionsChanged(dialogName);
                if (OptionDialogs.AffectsSnippets(dialogName) && OriginalCode.Length > 0 && ConvertedCode.Length > 0)
                {
                    reconvert = true;
                }
            }
            if (reconvert)
            {
                SnippetConversion.Convert("", "", false);
            }
        }
    }

    /// <summary>
    /// Sets the convert menus for the active pane. When enabled, Convert Group is enabled only if
    /// it has sub-items.
    /// </summary>
    private void EnableConvertMenus(bool enabled)
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            if (!App.HideProjectMenus)
            {
                if (enabled)
                {
                    mnuConvertGroup.Enabled = mnuConvertGroup.DropDownItems.Count > 0;
                }
                else
                {
                    mnuConvertGroup.Enabled = false;
                }
            }
        }

        // When false, only the group menu changes; the toolbar Convert and Clear buttons keep
        // their current state, and UpdateSourceControls or EnableConvertButton set them later.
        if (enabled)
        {
            tbConvert.Enabled = true;
            tbClear.Enabled = true;
            mnuClear.Enabled = true;
        }
    }

    /// <summary>
    /// Shows or hides the snippet-only toolbar buttons and bottom buttons, and sets the matching
    /// Edit menu items.
    /// </summary>
    private void ShowSnippetControls(bool visible)
    {
        tbPaste.Visible = visible;
        tbInsertFile.Visible = visible;
        tbCopyAllConvertedCode.Visible = visible;
        tbSave.Visible = visible;
        tbFind.Visible = visible;
        mnuInsertFile.Enabled = visible;
        // The three items that need converted text are always disabled here. UpdateTargetControls
        // turns them back on from the converted pane's content; ShowCurrentPane calls it right
        // after SelectSnippetPane.
        mnuTargetSelectAll.Enabled = false;
        mnuCopyAllConvertedCodeViaMainMenu.Enabled = false;
        mnuSave.Enabled = false;
        mnuFind.Enabled = visible;
        // Find Again needs both the snippet pane and a search text already entered in one of the
        // code panes.
        mnuFindAgain.Enabled = visible && CodePane.HasFindText;
        mnuCut.Enabled = visible;
        mnuCopy.Enabled = visible;
        mnuPaste.Enabled = visible;
        mnuUndo.Enabled = visible;
        cmdClearSource.Visible = visible;
        cmdInsertFile.Visible = visible;
        cmdConvertSnippet.Visible = visible;
        cmdSaveSnippet.Visible = visible;
        cmdClearTarget.Visible = visible;
        cmdCopyAll.Visible = visible;
    }

    /// <summary>
    /// Switches menus and toolbar to the folder pane. With project support, the project/folder
    /// choice comes from the radio buttons through UpdateSourceType, which also calls ClearAll and
    /// empties the path boxes.
    /// </summary>
    public void SelectFolderPane()
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            SnippetMode = false;

            UpdateSourceType();
            ShowSnippetControls(false);
            EnableConvertMenus(true);
            return;
        }

        // Without project support the pane can only convert folders, so folder mode is forced.
        FolderMode = true;
        SnippetMode = false;
        ShowSnippetControls(false);
        EnableConvertMenus(true);
    }

    /// <summary>
    /// Switches menus and toolbar to the snippet pane. Convert menus are passed false here;
    /// UpdateSourceControls, called by ShowCurrentPane, then enables conversion from the original
    /// code box's content.
    /// </summary>
    public void SelectSnippetPane()
    {
        FolderMode = false;
        SnippetMode = true;

        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            ProjectMode = false;
        }

        ShowSnippetControls(true);
        EnableConvertMenus(false);
    }

    /// <summary>
    /// Write-only switch for project conversion controls; it does nothing when projects are not
    /// supported.
    /// </summary>
    public bool ProjectConversionEnabled
    {
        set
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                EnableConvertButton(value);
                mnuConvertProject.Enabled = value;
            }
        }
    }

    /// <summary>
    /// Write-only switch for the folder convert button and menus.
    /// </summary>
    public bool FolderConversionEnabled
    {
        set
        {
            EnableConvertButton(value);
            mnuConvertFolder.Enabled = value;
            mnuQuickFolderConvert.Enabled = value;
        }
    }

    /// <summary>
    /// Write-only switch used around snippet conversions: false means a conversion is running, so
    /// Cancel is enabled and the original-code box shows a wait cursor, and true reverses both.
    /// </summary>
    public bool SnippetConversionEnabled
    {
        set
        {
            EnableConvertButton(value);
            mnuConvertSnippet.Enabled = value;
            mnuSourceConvert.Enabled = value;
            mnuCancelConversion.Enabled = !value;
            txtSourceCode.UseWaitCursor = !value;
            Application.DoEvents(); // don't remove - need this to promptly process use of the red button cancel
        }
    }

    /// <summary>
    /// The toolbar Convert and Cancel buttons are always in opposite states.
    /// </summary>
    private void EnableConvertButton(bool enabled)
    {
        tbConvert.Enabled = enabled;
        tbCancel.Enabled = !enabled;
    }

    /// <summary>
    /// Write-only mode flag. Only true rewrites the toolbar tooltips and the Clear menu text for
    /// projects; false only disables the project menu item.
    /// </summary>
    private bool ProjectMode
    {
        set
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                mnuConvertProject.Enabled = value;

                if (value)
                {
                    if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
                    {
                        tbConvert.ToolTipText = "Convert project or solution";
                    }
                    else
                    {
                        tbConvert.ToolTipText = "Convert project";
                    }
                    tbClear.ToolTipText = "Clear source & target";
                    mnuClear.Text = "Clear Source && Target";
                }
            }
        }
    }

    /// <summary>
    /// Write-only mode flag. Only true rewrites the tooltips and Clear text, so whichever mode is
    /// set true last decides the labels.
    /// </summary>
    private bool SnippetMode
    {
        set
        {
            mnuConvertSnippet.Enabled = value;

            if (value)
            {
                tbConvert.ToolTipText = "Convert snippet";
                tbClear.ToolTipText = "Clear original & converted code";
                mnuClear.Text = "Clear Original && Converted Code";
            }
        }
    }

    /// <summary>
    /// Write-only mode flag for folder conversion; true also relabels the Convert and Clear
    /// commands for folders.
    /// </summary>
    private bool FolderMode
    {
        set
        {
            mnuConvertFolder.Enabled = value;
            mnuQuickFolderConvert.Enabled = value;

            if (value)
            {
                tbConvert.ToolTipText = "Convert folder";
                tbClear.ToolTipText = "Clear source & target folders";
                mnuClear.Text = "Clear Source && Target Folders";
            }
        }
    }

    /// <summary>
    /// Called after each Find so that F3 is enabled as soon as some search text exists.
    /// </summary>
    public void UpdateFindAgain()
    {
        mnuFindAgain.Enabled = CodePane.HasFindText;
    }

    /// <summary>
    /// Selects all converted text before copying, so the selection stays on the whole text
    /// afterwards.
    /// </summary>
    private void CopyAllConvertedCode()
    {
        txtTargetCode.SelectAll();
        txtTargetCode.Copy();
    }

    /// <summary>
    /// The menu item's Tag holds the Sample name written by AddSampleMenuItem; it is parsed back to
    /// the enum, and a Tag that does not parse is ignored.
    /// </summary>
    private void SampleMenuItem_Click(object sender, EventArgs e)
    {
        Sample sample;
        if (!Enum.TryParse<Sample>(((ToolStripItem)sender).Tag.ToString(), out sample))
        {
            return;
        }

        // copy sample to source rich text box
        SnippetConversion.LoadSample(true, sample);
    }

    /// <summary>
    /// The visible caption comes from Samples.DisplayedName, and the enum name is kept in Tag so
    /// the click handler can find the sample again.
    /// </summary>
    private void AddSampleMenuItem(Sample sample)
    {
        var mni = mnuSamples.DropDownItems.Add(Samples.DisplayedName(sample), null, SampleMenuItem_Click);

        mni.Tag = sample.ToString();
    }

    /// <summary>
    /// Sets up the folder pane for the edition. With project support it shows the project/folder
    /// radio buttons; without it, only folder paths are shown.
    /// </summary>
    private void SetUpFolderPane()
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            // set up ToolTip for project browse button
            if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
            {
                toolTip1.SetToolTip(cmdProjectBrowse, "Search for a project or solution");
            }
            else
            {
                toolTip1.SetToolTip(cmdProjectBrowse, "Search for a project");
            }
            // With project support the radio buttons label the two source rows, so the plain
            // source label is hidden.
            lblSource.Visible = false;

            // set source radio button and label text
            optConvertProject.CheckedChanged += optConvertProject_CheckedChanged;
            if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
            {
                optConvertProject.Text = App.SourceLanguage + " &project/solution";
            }
            else
            {
                optConvertProject.Text = App.SourceLanguage + " &source project";
            }
            optConvertFolderFiles.Text = App.SourceLanguage + " &source folder";
            lblTarget.Text = App.TargetLanguage + " &target folder";

            optConvertProject.Checked = true;

            // Called directly because the radio button may already be checked from the designer,
            // in which case setting Checked raises no CheckedChanged event.
            UpdateSourceType();

            ShowProgressControls(false);
            return;
        }

        // standard edition only converts folders

        optConvertFolderFiles.Visible = false;
        optConvertProject.Visible = false;
        txtProjectSource.Visible = false;
        cmdProjectBrowse.Visible = false;

        // adjust the positions of the controls that were anchored to top
        lblSource.Top -= 24;
        lblTarget.Top -= 24;
        txtFolderSource.Top -= 24;
        txtTarget.Top -= 24;
        cmdFolderBrowse.Top -= 24;
        cmdTargetBrowse.Top -= 24;
        cmdConvert.Top -= 24;
        cmdCancel.Top -= 24;
        lblPass.Top -= 24;
        lblFile.Top -= 24;
        lblProgress.Top -= 24;
        prgProgress.Top -= 24;

        lblSource.Text = App.SourceLanguage + " &source folder";
        lblTarget.Text = App.TargetLanguage + " &target folder";

        // The progress bar and labels stay hidden until StartProgress shows them.
        ShowProgressControls(false);
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        // Program entry point. It installs exception handlers, checks registration and the
        // framework, decides between command-line and UI mode, then runs the main window.
        Application.EnableVisualStyles();

        try
        {
            // The handlers are installed before any other startup work, so failures in
            // registration, the framework check or the form constructor also end up in
            // HandleException.
            Application.ThreadException += Application_ThreadException;
            // CatchException sends exceptions on the UI thread to Application.ThreadException
            // instead of letting them end the process directly.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Tracer.Write("+ Main method");

            try
            {
                // The wait cursor is shown during registration checks, and the finally block
                // restores it even if Validate throws.
                Common.BeginWaitCursor();
                Registration.Initialize();
                Registration.Validate();
            }
            finally
            {
                Common.EndWaitCursor();
            }

            string frameworkVersion;
            // An empty version string means the framework check passed; any other value is shown
            // with the warning and advice text, and startup continues anyway.
            App.CheckFramework(out frameworkVersion);
            if (frameworkVersion.Length > 0)
            {
                MsgBox.Warning(FrameworkCheck.WarningText() + " (" + frameworkVersion + "). " + FrameworkCheck.AdviceText() + ".");
            }

            // command line conversion mode is used when args parameter contains at least 1 file path
            commandLineArgs = args;
            // Any argument at all turns on command-line mode, which changes the constructor,
            // OnLoad, progress reporting and closing behaviour.
            Common.CommandLineMode = commandLineArgs.Length != 0;

            // Run blocks until the main window closes. An exception thrown while constructing the
            // form reaches the catch below.
            Application.Run(new frmMain());
        }
        catch (Exception exception)
        {
            HandleException(exception);
        }
    }

    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        HandleException(e.Exception);
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        HandleException(e.ExceptionObject as Exception);
    }

    /// <summary>
    /// Final error handler for all three exception paths. It reports the exception and then always
    /// calls Application.Exit.
    /// </summary>
    private static void HandleException(Exception e)
    {
        string traceMessage = Tracer.Log;

        // log the trace
        if (traceMessage.Length > 0)
        {
            // A non-empty trace is first written to trace.txt in the data folder. Before the
            // window has been shown, the trace is also passed to the dialog, because the user has
            // no other way to see how far startup got.
            WriteTraceFile(traceMessage, e);

            if (formShown)
            {
                MsgBox.ShowException(e, "");
            }
            else
            {
                MsgBox.ShowException(e, traceMessage);
            }
        }
        else
        {
            // show a dialog with the full exception
            MsgBox.ShowException(e, "");
        }

        Application.Exit();
    }

    /// <summary>
    /// Writes trace.txt to App.DataFolder. Any earlier file is deleted first, so the file only
    /// holds the latest run.
    /// </summary>
    private static void WriteTraceFile(string traceMessage, Exception e = null)
    {
        string fileName = App.DataFolder + Path.DirectorySeparatorChar.ToString() + "trace.txt";

        // delete previous file
        if (File.Exists(fileName))
        {
            File.Delete(fileName);
        }

        // With an exception, the file starts with "Exception:" and the message, followed by a
        // blank line and the trace.
        if (e != null)
        {
            // write trace with exception
            Utils.WriteAllText(fileName, "Exception:\n" + e.Message + "\n\n" + traceMessage, Encoding.UTF8);
            return;
        }

        // write trace without exception
        Utils.WriteAllText(fileName, traceMessage, Encoding.UTF8);
    }

    /// <summary>
    /// Lets the user pick a source file, loads its text into the original-code box (replacing what
    /// was there) and converts it at once, passing the file name and folder on to
    /// SnippetConversion.
    /// </summary>
    private void InsertFile()
    {
        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        // Insert File only applies to the snippet pane, so it does nothing on the folder pane.
        if (conversionType == ConversionTypes.Aggregate)
        {
            return;
        }

        string filter = "";
        string defaultExtension = "";
        string initialDirectory = "";

        // determine source code file filter
        string[] extensions = Options.Input.SourceFileExtensions;
        // Joins the configured extensions into a dialog filter; extensions ".cpp" and ".h" give
        // "*.cpp;*.h", and the full filter string becomes "Source Code Files
        // (*.cpp;*.h)|*.cpp;*.h|All Files (*.*)|*.*".
        for (int i = 0; i < extensions.Length; i++)
        {
            filter = filter + "*" + extensions[i];
            if (i < extensions.Length - 1)
            {
                filter += ";";
            }
        }

        defaultExtension = ".cpp";

        // determine initial source code directory
        initialDirectory = RecentPaths.CodeFolder;

        // show file open dialog
        string fileName = Common.ShowOpenFileDialog("Select a Code File to Convert", "Source Code Files (" + filter + ")|" + filter + "|All Files (*.*)|*.*", defaultExtension, initialDirectory, "", this);
        // An empty name means the dialog was cancelled.
        if (fileName.Length > 0)
        {
            // validate selection
            if (!File.Exists(fileName))
            {
                MsgBox.Exclamation("The source code file selected does not exist.");
                return;
            }

            string folder = Path.GetDirectoryName(fileName);
            string shortName = Path.GetFileName(fileName);

            string sourceCode;
            // Setting Text raises TextChanged, which refreshes the snippet button and menu states
            // before the conversion starts.
            Utils.ReadAllText(fileName, out sourceCode);
            txtSourceCode.Text = sourceCode;

            // save selection for next time
            RecentPaths.CodeFolder = folder;

            // The third argument is true for conversions the user starts, as in ConvertSnippet;
            // the automatic reconversions after option changes pass false.
            SnippetConversion.Convert(shortName, folder, true);
        }
    }

    public void Application_Idle(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Toolbar Convert: runs a folder or project conversion on the folder pane, or a snippet
    /// conversion on the snippet pane.
    /// </summary>
    private void ConvertCurrent()
    {
        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        if (conversionType == ConversionTypes.Aggregate)
        {
            ConvertFolder(false);
            return;
        }

        if (conversionType == ConversionTypes.Snippet)
        {
            SnippetConversion.Convert("", "", true);
        }
    }

    /// <summary>
    /// Write-only switch for the result links under the folder paths. True also resets their
    /// visited colour, so a new result does not look already opened.
    /// </summary>
    public bool ResultLinksEnabled
    {
        set
        {
            if (value)
            {
                if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
                {
                    linkLaunchConvertedProject.LinkVisited = false;
                }
                linkCompare.LinkVisited = false;
                linkConversionMessages.LinkVisited = false;
                linkViewTargetFolder.LinkVisited = false;
            }

            if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
            {
                // Launch is only possible when the source is a project or solution; for a folder
                // source it stays disabled even when value is true.
                if (SourceType == SourceTypes.ProjectOrSolutionSource)
                {
                    linkLaunchConvertedProject.Enabled = value;
                }
                else
                {
                    linkLaunchConvertedProject.Enabled = false;
                }

                // don't allow compare after conversion if a solution was converted
                if (TextUtils.EndsWithIgnoreCase(ProjectSource, ".sln"))
                {
                    linkCompare.Enabled = false;
                }
                else
                {
                    linkCompare.Enabled = value;
                }
            }
            else
            {
                linkCompare.Enabled = value;
            }

            linkConversionMessages.Enabled = value;
            linkViewTargetFolder.Enabled = value;
        }
    }

    /// <summary>
    /// Applies the active pane's menus and toolbar. For the snippet pane it also recomputes button
    /// states from the current text in both code boxes.
    /// </summary>
    private void ShowCurrentPane()
    {
        if (conversionType == ConversionTypes.Aggregate)
        {
            SelectFolderPane();
            return;
        }

        if (conversionType == ConversionTypes.Snippet)
        {
            SelectSnippetPane();
            UpdateSourceControls();
            UpdateTargetControls();
        }
    }

    /// <summary>
    /// Clears the inputs of the active pane only. On the folder pane, the result links are also
    /// disabled because they refer to the cleared paths.
    /// </summary>
    public void ClearAll()
    {
        if (conversionType == ConversionTypes.Aggregate)
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                txtProjectSource.Text = "";
            }
            txtFolderSource.Text = "";
            txtTarget.Text = "";
            ResultLinksEnabled = false;
            return;
        }

        if (conversionType == ConversionTypes.Snippet)
        {
            txtTargetCode.Clear();
            txtSourceCode.Clear();
            // The source box's TextChanged updates its own controls, but the converted box has no
            // such handler, so its controls are refreshed here.
            UpdateTargetControls();
        }
    }

    /// <summary>
    /// Converts the text in the original-code box; shared by the toolbar, menus and the Convert
    /// button under the pane.
    /// </summary>
    private void ConvertSnippet()
    {
        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        SnippetConversion.Convert("", "", true);
    }

    /// <summary>
    /// Last active pane stored in user settings: 0 for the folder pane, 1 for the snippet pane; 0
    /// is the default when nothing is stored.
    /// </summary>
    private static int LastMainTab
    {
        get
        {
            return UserSettings.GetInt(TAB_KEY, 0);
        }
        set
        {
            UserSettings.SetInt(TAB_KEY, value);
        }
    }

    /// <summary>
    /// Saves window placement, pane width, last pane, user settings and options on close. In
    /// command-line mode only App.OnExit runs.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        App.OnExit();

        if (Common.CommandLineMode)
        {
            // don't need any of the following when running in command line conversion mode
            return;
        }

        // Uses the bounds captured in OnResize rather than the current ones, so closing while
        // maximized or minimized still saves the Normal bounds.
        WindowPlacement.Save(this, WindowStateSetting, LeftSetting, TopSetting, WidthSetting, HeightSetting);

        // The source box fills the splitter's first panel, so its width is the splitter distance
        // that RefreshPaneLayout reads back on the next start.
        UserSettings.SetInt(WIDTH_KEY, txtSourceCode.Width);
        LastMainTab = (conversionType == ConversionTypes.Aggregate) ? 0 : 1;

        SaveUserSettings();
        SaveOptions();
    }

    /// <summary>
    /// Finishes startup after construction: history and fonts, the last pane, window placement,
    /// command-line conversion, and license and translation notices.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        Tracer.Write("+ main form OnLoad");

        // The history sorter is given column index 2, the Date Converted column, in its list
        // argument.
        historySorter = new ListViewSorter(lsvHistory, null, new List<int>() { 2 });
        columnResizer = new ColumnResizer(lsvHistory, this);

        // History is only loaded when the window will be shown; in command-line mode the list
        // stays empty.
        if (!Common.CommandLineMode)
        {
            LoadHistory();
        }

        // restore last saved fonts
        Font originalFont = Fonts.SnippetSourceFont;
        if (originalFont != null)
        {
            txtSourceCode.Font = originalFont;
        }

        Font convertedFont = Fonts.SnippetTargetFont;
        if (convertedFont != null)
        {
            txtTargetCode.Font = convertedFont;
        }

        colSource.Text = "Original " + App.SourceLanguage + " Source";
        colDestination.Text = "Converted " + App.TargetLanguage + " Results";

        // restore the last selected tab
        if (LastMainTab > 0)
        {
            ActivateSnippetTab();
            ShowCurrentPane();
        }

        if (!Common.CommandLineMode)
        {
            // restore main form location and size last used
            WindowPlacement.Restore(this);
            // Runs after the restore so that the splitter and history columns fit the restored
            // window size.
            RefreshPaneLayout();
        }

        // command line conversion is supported when at least one file is passed in as an argument
        if (commandLineArgs.Length != 0)
        {
            // command line conversion is not supported in the free edition
            if (App.IsFreeEdition)
            {
                MsgBox.Error("The Free Edition of " + App.ProductName + " does not support command line conversion.");
                return;
            }

            // validate options file if last
            bool useOptionsFile = false;
            // An options file is only accepted as the last of at least two arguments, so a single
            // argument is always treated as a conversion path. With arguments "src", "dst" and
            // "x.opt", the last one is loaded as options.
            if (commandLineArgs.Length > 1)
            {
                string lastArg = commandLineArgs[commandLineArgs.Length - 1];
                // The argument is lowercased before the extension tests, so ".DAT" and ".OPT" are
                // matched as well.
                if (TextUtils.EndsWith(lastArg.ToLower(), ".dat"))
                {
                    MsgBox.Error("Command line conversion now only accepts the options file ('.opt' extension). You can generate this from the converter File menu in UI mode.");
                    return;
                }
                if (TextUtils.EndsWith(lastArg.ToLower(), ".opt"))
                {
                    useOptionsFile = true;
                    string optionsPath = Path.GetFullPath(lastArg.Trim());
                    // When the options file cannot be loaded, an error is shown, but
                    // RunCommandLine is still called with useOptionsFile set.
                    if (!OptionsFile.Load(optionsPath))
                    {
                        MsgBox.Error("The file " + optionsPath + " was not found.");
                    }
                }
            }
            // continue with command line conversion
            FolderConversion.RunCommandLine(commandLineArgs, useOptionsFile);
        }

        // License checks and notices are only for interactive use.
        if (!Common.CommandLineMode)
        {
            // check license terms
            bool evalExpired = false;
            bool evalExpiring = false;
            int daysLeft = 0;
            bool newBuildAvailable = false;
            if (App.IsEvaluation)
            {
                // user must accept when first launched
                if (!UserSettings.TermsAccepted)
                {
                    evalExpired = true;
                }
            }
            else
            {
                // Only paid, non-perpetual licenses count down. TimeSpan.Days truncates, so an
                // expiry 3 days and 5 hours away gives 3, and a license that has already expired
                // gives a negative number and no notice.
                if (!App.IsFreeEdition && !Registration.IsPerpetual)
                {
                    daysLeft = (App.LicenseExpiry - DateTime.Now).Days;
                    if (daysLeft >= 0 && daysLeft < 10)
                    {
                        evalExpiring = true;
                    }
                }
                // The new-build notice is skipped when the expiry notice is shown, so at most one
                // of the two messages appears.
                if (!evalExpiring && App.NewBuildAvailable)
                {
                    newBuildAvailable = true;
                }
            }

            // The form is shown before any dialog so the dialogs have a visible owner window.
            Show();

            // report license status as needed
            if (evalExpired)
            {
                using (var termsForm = new frmTermsAndConditions(true))
                {
                    termsForm.ShowDialog(this);
                }
            }
            else if (evalExpiring)
            {
                if (daysLeft == 0)
                {
                    MsgBox.Information("Your license for " + App.ProductName + " expires today.");
                }
                else if (daysLeft == 1)
                {
                    MsgBox.Information("Your license for " + App.ProductName + " expires in one day.");
                }
                else if (daysLeft > 1)
                {
                    MsgBox.Information("Your license for " + App.ProductName + " expires in " + daysLeft.ToString() + " days.");
                }
            }
            if (newBuildAvailable)
            {
                MsgBox.Information("A newer version of " + App.ProductName + " is available.");
            }

            // ask once for help with translation
            if (!Utils.TranslationRequested)
            {
                if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName != "en")
                {
                    using (var translateForm = new frmTranslate(true))
                    {
                        if (translateForm.ShowDialog(this) == DialogResult.OK)
                        {
                            SaveUserSettings();
                        }
                    }
                }
                Utils.TranslationRequested = true;
            }
        }

        Tracer.Write("- main form OnLoad");
    }

    /// <summary>
    /// Marks the window as shown. From then on resizing triggers layout and HandleException no
    /// longer includes the trace in its dialog.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        formShown = true;
    }

    /// <summary>
    /// Displays a conversion result with syntax colours and updates the save and copy controls for
    /// it.
    /// </summary>
    public void SetConvertedCode(string code)
    {
        if (Options.Output.LineFeedsOnly)
        {
            // With the line-feed-only output option, CRLF pairs become LF. The single line break
            // added afterwards is always CRLF.
            code = StringUtils.Replace(code, "\r\n", "\n", true, false, true);
        }

        ShowConvertedCode(code + "\r\n");

        UpdateTargetControls();
    }

    private void linkLaunchConvertedProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
    }

    private void linkCompare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // compare converted target folder with original source

        // mark as visited
        linkCompare.LinkVisited = true;

        // Trailing slashes, backslashes and spaces are trimmed, so " dir\ " becomes "dir". The
        // folder text box is used here whichever source type is selected.
        string source = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
        string target = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');
        ConversionResults.Compare(source, target);
    }

    /// <summary>
    /// Opens the folder stored in destinationPath, which SetDestinationPath or a history
    /// double-click provides.
    /// </summary>
    private void linkViewTargetFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // mark as visited
        linkViewTargetFolder.LinkVisited = true;

        // invoke windows folder view
        Common.OpenFolder(destinationPath);
    }

    /// <summary>
    /// Shows the conversion messages for destinationPath.
    /// </summary>
    private void linkConversionMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // mark as visited
        linkConversionMessages.LinkVisited = true;

        // show conversion messages
        ConversionResults.ShowMessages(destinationPath);
    }

    /// <summary>
    /// Opens the help topic that matches the active pane.
    /// </summary>
    private void ShowHelpForCurrentPane()
    {
        if (conversionType == ConversionTypes.Aggregate)
        {
            Common.ShowHelp("folder-conversion");
            return;
        }

        if (conversionType == ConversionTypes.Snippet)
        {
            Common.ShowHelp("file-and-snippet-conversion");
        }
    }

    /// <summary>
    /// Sorts the history by the clicked column, saves the column and direction for the next
    /// LoadHistory, and restripes the rows after the reorder.
    /// </summary>
    private void lsvHistory_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        // save the sort/last-clicked column
        historySorter.Sort(e.Column, false, true);
        LastUsed.HistorySortColumn = e.Column;
        LastUsed.HistorySortAscending = historySorter.Ascending;

        ZebraRows(lsvHistory);
    }

    /// <summary>
    /// Loads the double-clicked history row's source and target into the folder pane and enables
    /// the result links that fit its destination. Column 0 is the source and column 1 the
    /// destination.
    /// </summary>
    private void lsvHistory_DoubleClick(object sender, EventArgs e)
    {
        string sourceNode = lsvHistory.SelectedItems[0].SubItems[0].Text;
        string destinationNode = lsvHistory.SelectedItems[0].SubItems[1].Text;

        LoadHistoryPaths(sourceNode, destinationNode);

        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            ClearLaunchPath();
        }

        // Link state is reset first, so a destination that no longer exists leaves every result
        // link disabled.
        destinationPath = "";
        ResultLinksEnabled = false;

        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            // A destination that is a file is treated as a converted project or solution: it
            // becomes the launch path, and its folder becomes the destination folder.
            if (File.Exists(destinationNode))
            {
                optConvertProject.Checked = true;
                launchPath = destinationNode;
                destinationPath = Path.GetDirectoryName(destinationNode);
                linkLaunchConvertedProject.Enabled = true;
                linkViewTargetFolder.Enabled = true;
                linkCompare.Enabled = true;
                linkConversionMessages.Enabled = true;
                return;
            }
            if (Directory.Exists(destinationNode))
            {
                optConvertFolderFiles.Checked = true;
                destinationPath = destinationNode;
                linkLaunchConvertedProject.Enabled = false;
                linkViewTargetFolder.Enabled = true;
                linkCompare.Enabled = true;
                linkConversionMessages.Enabled = true;
                return;
            }
        }
        else if (Directory.Exists(destinationNode))
        {
            destinationPath = destinationNode;
            linkViewTargetFolder.Enabled = true;
            linkCompare.Enabled = true;
            linkConversionMessages.Enabled = true;
        }
    }

    /// <summary>
    /// Reruns the conversion for every selected history row in turn, stopping early when a cancel
    /// has been requested.
    /// </summary>
    private void mnuRepeatConversion_Click(object sender, EventArgs e)
    {
        // support repeat conversion for one or more selected rows

        bool moreThanOneSelected = lsvHistory.SelectedItems.Count > 1;

        foreach (ListViewItem item in lsvHistory.SelectedItems)
        {
            if (App.CancelRequested)
            {
                // stop the conversion per user request
                return;
            }

            string sourceNode = item.SubItems[0].Text;
            string destinationNode = item.SubItems[1].Text;

            LoadHistoryPaths(sourceNode, destinationNode);

            ConvertFolder(moreThanOneSelected);
        }

        if (moreThanOneSelected)
        {
            MsgBox.Information("The repeat conversion of the selected items is complete.");
        }
    }

    /// <summary>
    /// Loads a history row's source and target into the folder pane. A source ending in ".sln",
    /// ".csproj" or ".vbproj" goes to the project box, and anything else to the folder box.
    /// </summary>
    private void LoadHistoryPaths(string source, string destination)
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            if (StringUtils.MatchesAt(source, -1, ".sln", false, false, false) || StringUtils.MatchesAt(source, -1, ".csproj", false, false, false) || StringUtils.MatchesAt(source, -1, ".vbproj", false, false, false))
            {
                ProjectSource = source;
            }
            else
            {
                FolderSource = source;
            }
        }
        else
        {
            FolderSource = source;
        }

        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            // remove the project or solution from the end of the destination path
            if (StringUtils.MatchesAt(destination, -1, ".sln", false, false, false) || StringUtils.MatchesAt(destination, -1, ".csproj", false, false, false) || StringUtils.MatchesAt(destination, -1, ".vbproj", false, false, false))
            {
                int position = destination.LastIndexOf('\\');
                if (position > -1)
                {
                    TargetFolder = destination.Substring(0, position);
                }
            }
            else
            {
                TargetFolder = destination;
            }
        }
        else
        {
            TargetFolder = destination;
        }
    }

    /// <summary>
    /// Enables the history menu items for the current selection: view, compare and messages need
    /// exactly one row, while repeat and remove need at least one.
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
    {
        bool singleItemIsSelected = lsvHistory.SelectedItems.Count == 1;

        mnuCompareConvertedCodeToOriginalCode.Enabled = singleItemIsSelected;
        mnuViewDestinationFolder.Enabled = singleItemIsSelected;
        mnuConversionMessages.Enabled = singleItemIsSelected;

        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            if (singleItemIsSelected)
            {
                string currentDestinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
                // Launch is only offered when the single selected destination ends in ".sln" or in
                // the target project extension.
                mnuLaunchProject.Enabled = StringUtils.MatchesAt(currentDestinationPath, -1, ".sln", false, false, false) || StringUtils.MatchesAt(currentDestinationPath, -1, App.ProjectExtension, false, false, false);
            }
            else
            {
                mnuLaunchProject.Enabled = false;
            }
        }
        mnuRepeatConversion.Enabled = lsvHistory.SelectedItems.Count > 0;
        if (singleItemIsSelected)
        {
            mnuRepeatConversion.Text = "&Repeat this Conversion";
        }
        else
        {
            mnuRepeatConversion.Text = "&Repeat these Conversions";
        }
        mnuDeleteFromList.Enabled = lsvHistory.SelectedItems.Count > 0;
        mnuClearEntireList.Enabled = lsvHistory.Items.Count > 0;
    }

    private void mnuLaunchProject_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A project or solution destination is opened with the file highlighted in its folder; any
    /// other destination is opened as a folder.
    /// </summary>
    private void mnuViewDestinationFolder_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count == 1)
        {
            string currentDestinationPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
            if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
            {
                // project or solution destination, open and highlight it in a windows folder view
                if (StringUtils.MatchesAt(currentDestinationPath, -1, ".sln", false, false, false) || StringUtils.MatchesAt(currentDestinationPath, -1, App.ProjectExtension, false, false, false))
                {
                    Common.OpenFolderAndSelect(currentDestinationPath);
                    return;
                }
                Common.OpenFolder(currentDestinationPath);
                return;
            }
            Common.OpenFolder(currentDestinationPath);
        }
    }

    /// <summary>
    /// Uses the first selected row; contextMenuStrip1_Opening enables this item only when exactly
    /// one row is selected.
    /// </summary>
    private void mnuCompareConvertedCodeToOriginalCode_Click(object sender, EventArgs e)
    {
        string sourceNode = lsvHistory.SelectedItems[0].SubItems[0].Text;
        string destinationNode = lsvHistory.SelectedItems[0].SubItems[1].Text;

        ConversionResults.Compare(sourceNode, destinationNode);
    }

    private void mnuConversionMessages_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count == 1)
        {
            ConversionResults.ShowMessages(lsvHistory.SelectedItems[0].SubItems[1].Text);
        }
    }

    /// <summary>
    /// Removes each selected row from the stored history by its source path (first column), then
    /// rebuilds the list from settings.
    /// </summary>
    private void mnuDeleteFromList_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count > 0)
        {
            foreach (ListViewItem item in lsvHistory.SelectedItems)
            {
                UserSettings.RemoveHistory(item.SubItems[0].Text);
            }

            LoadHistory();
        }
    }

    /// <summary>
    /// Rebuilds the history list from UserSettings.History, one row per stored string array.
    /// </summary>
    public void LoadHistory()
    {
        try
        {
            Common.BeginWaitCursor();

            // load the conversion history ListView
            lsvHistory.BeginUpdate();
            // The sorter is detached while the list is filled, so adding items does not re-sort
            // each time; the finally block reattaches it and ends the update even if filling
            // fails.
            lsvHistory.ListViewItemSorter = null;
            lsvHistory.Items.Clear();

            foreach (string[] historyRow in UserSettings.History)
            {
                var item = new ListViewItem(historyRow);
                lsvHistory.Items.Add(item);
            }
        }
        finally
        {
            lsvHistory.EndUpdate();
            lsvHistory.ListViewItemSorter = historySorter;
            Common.EndWaitCursor();
        }

        // initial sort
        if (lsvHistory.Items.Count > 1)
        {
            historySorter.Sort(LastUsed.HistorySortColumn, LastUsed.HistorySortAscending, false);
            ZebraRows(lsvHistory);
        }
    }

    /// <summary>
    /// Clears the history and the remembered code, project, solution and output paths, then reloads
    /// the now empty list.
    /// </summary>
    private void mnuClearEntireList_Click(object sender, EventArgs e)
    {
        UserSettings.ClearHistory();
        RecentPaths.CodeFolder = "";
        RecentPaths.ProjectFile = "";
        RecentPaths.SolutionFile = "";
        RecentPaths.OutputFolder = "";
        LoadHistory();
    }

    /// <summary>
    /// CheckedChanged fires both when the project radio is checked and when it is cleared, so any
    /// switch between project and folder source goes through UpdateSourceType.
    /// </summary>
    private void optConvertProject_CheckedChanged(object sender, EventArgs e)
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            UpdateSourceType();
        }
    }

    private void cmdFolderBrowse_Click(object sender, EventArgs e)
    {
        // Select original source folder to convert

        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        // The starting folder for the dialog is chosen in order: the folder already typed, if it
        // exists; then the last source folder; then, with project support, the last project
        // folder; otherwise none.
        string sourceFolder = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
        string initialDirectory;
        if (sourceFolder.Length > 0 && Directory.Exists(sourceFolder))
        {
            initialDirectory = sourceFolder;
        }
        else if (LastUsed.SourceFolder.Length > 0 && Directory.Exists(LastUsed.SourceFolder))
        {
            initialDirectory = LastUsed.SourceFolder;
        }
        else if ((App.SupportsProjects || App.SupportsProjectsInTrial) && LastUsed.ProjectFolder.Length > 0 && Directory.Exists(LastUsed.ProjectFolder))
        {
            initialDirectory = LastUsed.ProjectFolder;
        }
        else
        {
            initialDirectory = "";
        }
        string selectedFolder = Common.ShowFolderDialog("Select the " + App.SourceLanguage + " source folder", initialDirectory, false, this);
        if (selectedFolder.Length > 0)
        {
            txtFolderSource.Text = selectedFolder;
        }
    }

    private void cmdTargetBrowse_Click(object sender, EventArgs e)
    {
        // Select convert-to (target) folder

        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        // When the project radio is checked, the dialog talks about a project or solution location
        // and the method returns; otherwise the folder wording below is used.
        string targetFolder = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            // change default target path if selecting a project or solution as a source
            if (optConvertProject.Checked)
            {
                string initialDirectory;
                if (targetFolder.Length > 0 && Directory.Exists(targetFolder))
                {
                    initialDirectory = targetFolder;
                }
                else if (LastUsed.TargetFolder.Length > 0 && Directory.Exists(LastUsed.TargetFolder))
                {
                    initialDirectory = LastUsed.TargetFolder;
                }
                else
                {
                    initialDirectory = "";
                }
                string targetLabel;
                if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
                {
                    targetLabel = "Select the location for the converted " + App.TargetLanguage + " project or solution";
                }
                else
                {
                    targetLabel = "Select the location for the converted " + App.TargetLanguage + " project";
                }
                string selectedFolder = Common.ShowFolderDialog(targetLabel, initialDirectory, true, this);
                if (selectedFolder.Length > 0)
                {
                    txtTarget.Text = selectedFolder;
                }
                return;
            }
        }
        // In the folder-only layout the radio button is hidden and unchecked, so !Visible is what
        // lets that layout reach the folder dialog.
        if (optConvertFolderFiles.Checked || !optConvertFolderFiles.Visible)
        {
            string initialDirectory;
            if (targetFolder.Length > 0 && Directory.Exists(targetFolder))
            {
                initialDirectory = targetFolder;
            }
            else if (LastUsed.TargetFolder.Length > 0 && Directory.Exists(LastUsed.TargetFolder))
            {
                initialDirectory = LastUsed.TargetFolder;
            }
            else
            {
                initialDirectory = "";
            }
            string selectedFolder = Common.ShowFolderDialog("Select the location for the converted " + App.TargetLanguage + " files", initialDirectory, true, this);
            if (selectedFolder.Length > 0)
            {
                txtTarget.Text = selectedFolder;
            }
        }
    }

    private void cmdConvert_Click(object sender, EventArgs e)
    {
        if (Common.IsBusy)
        {
            // ignore re-entry and return immediately
            return;
        }

        ConvertFolder(false);
    }

    /// <summary>
    /// Passes the batch flag through; repeat conversions of several history rows pass true.
    /// </summary>
    private void ConvertFolder(bool batch = false)
    {
        FolderConversion.Convert(batch);
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // Cancel conversion
        CancelConversion();
    }

    /// <summary>
    /// Derived from the project radio button alone, so it reports FolderSource whenever that button
    /// is unchecked, including in the folder-only layout.
    /// </summary>
    private SourceTypes SourceType
    {
        get
        {
            if (!optConvertProject.Checked)
            {
                return SourceTypes.FolderSource;
            }
            return SourceTypes.ProjectOrSolutionSource;
        }
    }

    public void FocusSourceCode()
    {
        txtSourceCode.Focus();
    }

    public void FocusProjectSource()
    {
        txtProjectSource.Focus();
    }

    public void FocusFolderSource()
    {
        txtFolderSource.Focus();
    }

    public void FocusTarget()
    {
        txtTarget.Focus();
    }

    /// <summary>
    /// Text of the project box, or "" when projects are not supported; setting it has no effect in
    /// that case.
    /// </summary>
    public string ProjectSource
    {
        // source project or solution
        get
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                return txtProjectSource.Text.Trim();
            }
            return "";
        }
        set
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                // The radio is checked before the text is set, because checking it can run
                // UpdateSourceType and then ClearAll, which would wipe a path written earlier.
                if (value.Length > 0)
                {
                    // set source radio button
                    optConvertProject.Checked = true;
                }
                txtProjectSource.Text = value;
            }
        }
    }

    /// <summary>
    /// Folder box text without surrounding spaces or trailing separators, so "src\ " reads as
    /// "src".
    /// </summary>
    public string FolderSource
    {
        // source root folder path
        get
        {
            return txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
        }
        set
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                // Checking the folder radio clears the project radio, which runs UpdateSourceType
                // and ClearAll; the text is assigned afterwards so it survives.
                if (value.Length > 0)
                {
                    // set source radio button
                    optConvertFolderFiles.Checked = true;
                }
            }
            txtFolderSource.Text = value;
        }
    }

    /// <summary>
    /// Target folder text without trailing separators; LoadHistoryPaths sets it after the source so
    /// the source-type change does not clear it.
    /// </summary>
    public string TargetFolder
    {
        // target root folder path
        get
        {
            return txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');
        }
        set
        {
            txtTarget.Text = value;
        }
    }

    /// <summary>
    /// Shows or hides the progress bar and labels. Hiding also empties the pass and file labels so
    /// old text does not appear with the next run.
    /// </summary>
    private void ShowProgressControls(bool visible)
    {
        prgProgress.Visible = visible;
        lblProgress.Visible = visible;
        lblPass.Visible = visible;
        lblFile.Visible = visible;

        if (visible)
        {
            lblProgress.Refresh();
            return;
        }

        lblPass.Text = "";
        lblPass.Refresh();
        lblFile.Text = "";
        lblFile.Refresh();
    }

    /// <summary>
    /// Prepares the folder pane for a run: progress visible, Convert disabled, Cancel shown, and
    /// the bar reset to 0 of maximum.
    /// </summary>
    public void StartProgress(int maximum)
    {
        ShowProgressControls(true);

        // change buttons
        cmdConvert.Enabled = false;
        cmdCancel.Visible = true;

        // set up progress bar
        prgProgress.Maximum = maximum;
        prgProgress.Minimum = 0;
        prgProgress.Value = 0;
        prgProgress.Refresh();

        // Pumps pending messages so the changed controls repaint and the Cancel button can be
        // clicked while the work runs on this thread.
        Application.DoEvents();
    }

    public void EndProgress()
    {
        ShowProgressControls(false);

        // change buttons
        cmdConvert.Enabled = true;
        cmdCancel.Visible = false;

        Application.DoEvents();
    }

    /// <summary>
    /// Ignored in command-line mode, where progress goes to the console instead.
    /// </summary>
    public void SetProgressMaximum(int maximum)
    {
        if (!Common.CommandLineMode)
        {
            prgProgress.Maximum = maximum;
        }
    }

    /// <summary>
    /// Reports the current pass: in command-line mode "Pass 1" is printed as "Pass 1...", otherwise
    /// the label shows "Pass 1:".
    /// </summary>
    public void ShowPass(string pass)
    {
        if (Common.CommandLineMode)
        {
            Console.WriteLine(pass + "...");
            return;
        }

        lblPass.Text = pass + ":";
        lblPass.Refresh();
    }

    public void ShowFile(string fileName)
    {
        if (Common.CommandLineMode)
        {
            Console.WriteLine(fileName);
            return;
        }

        // Long paths keep their tail, where the file name is. At a form width of 900 the limit is
        // (900-220)/6.5 = 104 characters, so a 150-character path shows as "... " plus its last
        // 104 characters.
        int characters = StatusCharacterCount;
        if (fileName.Length > characters)
        {
            lblFile.Text = "... " + fileName.Substring(fileName.Length - characters);
        }
        else
        {
            lblFile.Text = fileName;
        }
        lblFile.Refresh();
    }

    /// <summary>
    /// Moves the progress bar in UI mode. A value outside the bar's range makes ProgressBar throw,
    /// and that is swallowed here so the conversion is not interrupted.
    /// </summary>
    public void SetProgress(int value)
    {
        try
        {
            if (!Common.CommandLineMode)
            {
                prgProgress.Value = value;
                prgProgress.Refresh();
            }
        }
        catch
        {
            // don't care if there is a problem
        }
    }

    /// <summary>
    /// Characters that fit in the file label for the current form width: width 900 gives 104, width
    /// 500 gives (500-220)/7 = 40, and 300 or less gives 20. The form's designer minimum width is
    /// 890.
    /// </summary>
    private int StatusCharacterCount
    {
        // compute the number of characters to show to fit the status message into the label
        get
        {
            int count;
            if (Width > 600)
            {
                count = (int)((Width - 220) / 6.5);
            }
            else if (Width > 300)
            {
                count = (Width - 220) / 7;
            }
            else
            {
                count = 20;
            }
            return count;
        }
    }

    /// <summary>
    /// Double-clicking an empty target box fills it from the source path with " - " and the target
    /// language added, but only when that source exists.
    /// </summary>
    private void txtTarget_DoubleClick(object sender, EventArgs e)
    {
        // autofill target folder

        if (txtTarget.Text.Trim().TrimEnd('\\', '/', ' ').Length == 0)
        {
            if (App.SupportsProjects || App.SupportsProjectsInTrial)
            {
                // A project or solution source gives its containing folder plus the suffix, so
                // "proj\App.sln" gives "proj - " followed by the target language. Once the project
                // box has text the method returns, even if nothing was filled in.
                if (optConvertProject.Enabled && txtProjectSource.Text.Trim().Length > 0)
                {
                    string source = txtProjectSource.Text.Trim();
                    if (StringUtils.MatchesAt(source, -1, ".vbproj", false, false, false) || StringUtils.MatchesAt(source, -1, ".csproj", false, false, false) || StringUtils.MatchesAt(source, -1, ".sln", false, false, false))
                    {
                        if (File.Exists(source))
                        {
                            txtTarget.Text = Path.GetDirectoryName(source) + " - " + App.TargetLanguage;
                        }
                    }
                    return;
                }
            }
            if (optConvertFolderFiles.Enabled && txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ').Length > 0)
            {
                // use the source folder as a base for the target folder
                string source = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
                if (Directory.Exists(source))
                {
                    txtTarget.Text = source + " - " + App.TargetLanguage;
                }
            }
        }
    }

    /// <summary>
    /// Enables the project row or the folder row to match the radio buttons, sets the matching mode
    /// labels and clears the folder pane.
    /// </summary>
    private void UpdateSourceType()
    {
        if (App.SupportsProjects || App.SupportsProjectsInTrial)
        {
            bool projectChecked = optConvertProject.Checked;

            // flip between source project text box and source folder textbox
            txtProjectSource.Enabled = projectChecked;
            cmdProjectBrowse.Enabled = projectChecked; // browse button
            txtFolderSource.Enabled = !projectChecked;
            cmdFolderBrowse.Enabled = !projectChecked; // browse button

            if (projectChecked)
            {
                ProjectMode = true;
                FolderMode = false;
            }
            else
            {
                ProjectMode = false;
                FolderMode = true;
            }
            // clear the output
            ClearAll();
        }
    }

    public string OriginalCode
    {
        get
        {
            // Byte order mark characters at the start of the box are removed, so text loaded with
            // a BOM reaches the converter without it.
            return txtSourceCode.Text.TrimStart('\uFEFF');
        }
        set
        {
            txtSourceCode.Text = value;
            // The caret is moved to the start only when there is text, which leaves the view at
            // the top of a newly loaded snippet.
            if (value.Length > 0)
            {
                txtSourceCode.SelectionStart = 0;
            }
        }
    }

    public string ConvertedCode
    {
        get
        {
            return txtTargetCode.Text;
        }
        set
        {
            txtTargetCode.Text = value;
        }
    }

    /// <summary>
    /// Recomputes snippet controls from the original code box on every text change. Whitespace-only
    /// text counts as empty.
    /// </summary>
    private void UpdateSourceControls()
    {
        // adjust control states based on whether original rich text control has text
        bool enabled = txtSourceCode.Text.Trim().Length > 0;
        bool targetEnabled = txtTargetCode.Text.Trim().Length > 0;
        tbConvert.Enabled = enabled;
        mnuConvertSnippet.Enabled = enabled;
        mnuSourceConvert.Enabled = enabled;
        cmdConvertSnippet.Enabled = enabled;
        mnuSourceSelectAll.Enabled = enabled;
        mnuSourceCopyAll.Enabled = enabled;
        mnuSourceClear.Enabled = enabled;
        cmdClearSource.Enabled = enabled;
        // Clear stays available while either box has text, so the converted code can still be
        // cleared after the source is emptied.
        mnuClear.Enabled = enabled | targetEnabled;
        tbClear.Enabled = enabled | targetEnabled;
        mnuSourceFind.Enabled = enabled;
        mnuScrollConvertedCodeToSamePosition.Enabled = enabled;
        mnuScrollOriginalCodeToSamePosition.Enabled = enabled;
        mnuSourceCopy.Enabled = enabled;
        mnuSourceCut.Enabled = enabled;
    }

    /// <summary>
    /// Enables the save, copy, clear, find and scroll commands only while the converted box has
    /// non-whitespace text.
    /// </summary>
    private void UpdateTargetControls()
    {
        // adjust control states based on whether converted rich text control has text
        bool enabled = txtTargetCode.Text.Trim().Length > 0;
        tbSave.Enabled = enabled;
        mnuSave.Enabled = enabled;
        mnuTargetSave.Enabled = enabled;
        cmdSaveSnippet.Enabled = enabled;
        mnuTargetCopyAll.Enabled = enabled;
        mnuTargetSelectAll.Enabled = enabled;
        tbCopyAllConvertedCode.Enabled = enabled;
        mnuCopyAllConvertedCodeViaMainMenu.Enabled = enabled;
        cmdCopyAll.Enabled = enabled;
        cmdClearTarget.Enabled = enabled;
        mnuTargetCopySelected.Enabled = enabled;
        mnuTargetClear.Enabled = enabled;
        mnuTargetFind.Enabled = enabled;
        mnuScrollOriginalCodeToSamePosition.Enabled = enabled;
        mnuScrollConvertedCodeToSamePosition.Enabled = enabled;
    }

    /// <summary>
    /// Pastes the clipboard as Unicode text, so any formatting from the clipboard is not pasted
    /// into the code box.
    /// </summary>
    private void PasteSource()
    {
        DataFormats.Format format = DataFormats.GetFormat(DataFormats.UnicodeText);
        txtSourceCode.Paste(format);
    }

    /// <summary>
    /// Finds in the original pane when it has focus and in the converted pane otherwise, then
    /// updates Find Again.
    /// </summary>
    private void FindInFocusedPane()
    {
        if (txtSourceCode.Focused)
        {
            originalCodePane.Find(CodePaneKind.OriginalCode);
        }
        else
        {
            convertedCodePane.Find(CodePaneKind.ConvertedCode);
        }

        UpdateFindAgain();
    }

    /// <summary>
    /// Clears any selection in the original box when the converted box gets focus. mnuCopy_Click
    /// copies a source selection first, so without this the Copy command would keep copying the old
    /// source selection.
    /// </summary>
    private void txtTargetCode_Enter(object sender, EventArgs e)
    {
        txtSourceCode.SelectionLength = 0;
    }

    private void mnuSourceConvert_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void mnuSourceInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    /// <summary>
    /// Replaces both panes with the clipboard text and converts it; nothing is converted if the
    /// paste left the original box empty.
    /// </summary>
    private void mnuSourceConvertFromClipboard_Click(object sender, EventArgs e)
    {
        // clear previous results
        txtTargetCode.Clear();
        UpdateTargetControls();

        // clear original source
        txtSourceCode.Clear();

        // paste clipboard to original code area
        PasteSource();

        // do the conversion if the text is found
        if (txtSourceCode.Text.Length > 0)
        {
            ConvertSnippet();
        }
    }

    private void mnuCancelConversion_Click(object sender, EventArgs e)
    {
        CancelConversion();
    }

    private void mnuSourceCopyAll_Click(object sender, EventArgs e)
    {
        // Focus is given first so the select-all is visible in the box while it is copied.
        txtSourceCode.Focus();
        txtSourceCode.SelectAll();
        txtSourceCode.Copy();
    }

    private void mnuSourceClear_Click(object sender, EventArgs e)
    {
        txtSourceCode.Clear();
        txtSourceCode.Focus();
    }

    private void mnuSourceFind_Click(object sender, EventArgs e)
    {
        originalCodePane.Find(CodePaneKind.OriginalCode);
        UpdateFindAgain();
    }

    private void mnuScrollConvertedCodeToSamePosition_Click(object sender, EventArgs e)
    {
        // Passes the original box first and the converted box second; the reverse command below
        // swaps the order.
        Common.ScrollToSamePosition(txtSourceCode, txtTargetCode);
    }

    private void mnuSourceCut_Click(object sender, EventArgs e)
    {
        txtSourceCode.Cut();
    }

    private void mnuSourceCopy_Click(object sender, EventArgs e)
    {
        txtSourceCode.Copy();
    }

    private void mnuSourcePaste_Click(object sender, EventArgs e)
    {
        PasteSource();
    }

    private void mnuSourceUndo_Click(object sender, EventArgs e)
    {
        txtSourceCode.Undo();
    }

    private void mnuTargetCopyAll_Click(object sender, EventArgs e)
    {
        CopyAllConvertedCode();
    }

    private void mnuTargetClear_Click(object sender, EventArgs e)
    {
        // The converted box has no TextChanged handler, so its controls are updated explicitly
        // after clearing.
        txtTargetCode.Clear();
        UpdateTargetControls();
    }

    private void mnuTargetCopySelected_Click(object sender, EventArgs e)
    {
        txtTargetCode.Copy();
    }

    private void mnuTargetSave_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    /// <summary>
    /// Hands the full converted text to SnippetConversion.Save, with an empty first argument.
    /// </summary>
    private void SaveOutput()
    {
        SnippetConversion.Save("", txtTargetCode.Text);
    }

    private void mnuTargetFind_Click(object sender, EventArgs e)
    {
        convertedCodePane.Find(CodePaneKind.ConvertedCode);
        UpdateFindAgain();
    }

    private void mnuScrollOriginalCodeToSamePosition_Click(object sender, EventArgs e)
    {
        Common.ScrollToSamePosition(txtTargetCode, txtSourceCode);
    }

    /// <summary>
    /// Every tooltip of toolTip1 is suppressed while the original code box contains text.
    /// </summary>
    private void toolTip1_Popup(object sender, PopupEventArgs e)
    {
        if (txtSourceCode.Text.Length > 0)
        {
            e.Cancel = true;
        }
    }

    private void mnuExportOptions_Click(object sender, EventArgs e)
    {
        ExportOptions();
    }

    private void mnuImportOptions_Click(object sender, EventArgs e)
    {
        ImportOptions();
    }

    /// <summary>
    /// Requires the current options to be saved to a file before resetting; cancelling the save
    /// dialog shows a warning and leaves the options unchanged.
    /// </summary>
    private void mnuBackupAndResetOptionsToDefault_Click(object sender, EventArgs e)
    {
        string fileName = Common.ShowSaveFileDialog("Save Existing " + App.ProductName + " Options", "", "", LastUsed.OptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);
        if (fileName.Length == 0)
        {
            MsgBox.Exclamation(this, "You must save your existing options before restoring the default settings.");
            return;
        }

        try
        {
            OptionsFile.BackupAndReset(fileName);
        }
        catch (Exception exception)
        {
            MsgBox.Error(App.ProductName + " could not save the options file. Error: " + exception.Message + ".");
        }
    }

    private void mnuUpdates_Click(object sender, EventArgs e)
    {
        InstallNewestVersion();
    }

    /// <summary>
    /// In the evaluation edition this shows the terms dialog; otherwise it opens the download page
    /// and exits the program.
    /// </summary>
    private void InstallNewestVersion()
    {
        if (App.IsEvaluation)
        {
            using (var termsForm = new frmTermsAndConditions(false))
            {
                termsForm.ShowDialog(this);
            }
        }
        else
        {
            Common.OpenUrl(Registration.DownloadUrl);
            Application.Exit();
        }
    }

    /// <summary>
    /// Asks App to cancel the current conversion; if it reports that the conversion is hung, the
    /// user is told to end the process.
    /// </summary>
    private void CancelConversion()
    {
        bool isHung;
        App.CancelConversion(out isHung);
        if (isHung)
        {
            MsgBox.Exclamation("The converter is not responding - use the Task Manager to shut down the converter and contact " + App.CompanyName);
        }
    }

    /// <summary>
    /// Dispatches toolbar clicks by reference to the matching command. The options drop-down opens
    /// its own menu, and the purchase button has its own Click handler.
    /// </summary>
    private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        // toolbar option clicked
        if (ReferenceEquals(e.ClickedItem, tbConvert))
        {
            ConvertCurrent();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbCancel))
        {
            CancelConversion();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbCopyAllConvertedCode))
        {
            CopyAllConvertedCode();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbHelp))
        {
            ShowHelpForCurrentPane();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbClear))
        {
            ClearAll();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbPaste))
        {
            PasteSource();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbInsertFile))
        {
            InsertFile();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbSave))
        {
            SaveOutput();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbFind))
        {
            FindInFocusedPane();
            return;
        }
        if (ReferenceEquals(e.ClickedItem, tbNewBuild))
        {
            InstallNewestVersion();
        }
    }

    private void mnuSave_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    private void mnuExit_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void mnuCut_Click(object sender, EventArgs e)
    {
        txtSourceCode.Cut();
    }

    /// <summary>
    /// Copies the original box's selection if it has one, otherwise the converted box's selection;
    /// with neither selected, nothing is copied.
    /// </summary>
    private void mnuCopy_Click(object sender, EventArgs e)
    {
        // copy text from source or target text box
        if (txtSourceCode.SelectionLength > 0)
        {
            txtSourceCode.Copy();
            return;
        }
        if (txtTargetCode.SelectionLength > 0)
        {
            txtTargetCode.Copy();
        }
    }

    private void mnuPaste_Click(object sender, EventArgs e)
    {
        PasteSource();
    }

    private void mnuUndo_Click(object sender, EventArgs e)
    {
        txtSourceCode.Undo();
    }

    private void mnuClear_Click(object sender, EventArgs e)
    {
        ClearAll();
    }

    private void mnuCopyAllConvertedCodeViaMainMenu_Click(object sender, EventArgs e)
    {
        CopyAllConvertedCode();
    }

    private void mnuInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    private void mnuFind_Click(object sender, EventArgs e)
    {
        FindInFocusedPane();
    }

    /// <summary>
    /// Find Again works only in the code box that has focus; with neither focused it does nothing.
    /// </summary>
    private void mnuFindAgain_Click(object sender, EventArgs e)
    {
        // only look for a find again if there is text to find
        if (CodePane.HasFindText)
        {
            if (txtSourceCode.Focused)
            {
                originalCodePane.FindAgain();
                return;
            }
            if (txtTargetCode.Focused)
            {
                convertedCodePane.FindAgain();
            }
        }
    }

    private void mnuConvertProject_Click(object sender, EventArgs e)
    {
        if (Common.IsBusy)
        {
            return;
        }
    }

    private void mnuConvertFolder_Click(object sender, EventArgs e)
    {
        if (Common.IsBusy)
        {
            return;
        }

        FolderConversion.Convert(false);
    }

    private void mnuConvertSnippet_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void mnuHelpContents_Click(object sender, EventArgs e)
    {
        Common.ShowHelp("");
    }

    private void mnuAbout_Click(object sender, EventArgs e)
    {
        using (var splash = new frmSplash(true))
        {
            splash.ShowDialog(this);
        }
    }

    /// <summary>
    /// Runs the folder conversion with the batch flag set to true.
    /// </summary>
    private void mnuQuickFolderConvert_Click(object sender, EventArgs e)
    {
        FolderConversion.Convert(true);
    }

    private void mnuWebSite_Click(object sender, EventArgs e)
    {
        Common.OpenUrl(Registration.WebSiteUrl);
    }

    private void mnuContactSupport_Click(object sender, EventArgs e)
    {
        Common.OpenUrl(Registration.SupportAddress);
    }

    private void tbPurchase_Click(object sender, EventArgs e)
    {
        Common.OpenUrl(Registration.PurchaseUrl);
    }

    private void mnuPurchase_Click(object sender, EventArgs e)
    {
        Common.OpenUrl(Registration.PurchaseUrl);
    }

    [DebuggerHidden]
    private void mnuUnlockPremiumEdition_Click(object sender, EventArgs e)
    {
        // Only an OK result from the license dialog switches the window to the premium edition.
        using (var licenseForm = new frmLicense(false))
        {
            if (licenseForm.ShowDialog(this) == DialogResult.OK)
            {
                SelectPremiumEdition();
            }
        }
    }

    /// <summary>
    /// The purchase button and the purchase and unlock menu items are shown only in the free
    /// edition.
    /// </summary>
    private void UpdatePurchaseItems()
    {
        tbPurchase.Visible = App.IsFreeEdition;
        mnuPurchase.Visible = App.IsFreeEdition;
        mnuUnlockPremiumEdition.Visible = App.IsFreeEdition;
    }

    /// <summary>
    /// Records the new split as a fraction of the panel width, so later resizes keep the user's
    /// proportion.
    /// </summary>
    private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
    {
        _SourcePaneWidthPercentage = (double)splitContainer1.SplitterDistance / panSnippet.ClientSize.Width;
    }

    /// <summary>
    /// Keeps the placement fields up to date for OnFormClosing and re-lays out the active pane once
    /// the window has been shown.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);

        // Minimized is never stored, so the saved state is always Normal or Maximized.
        if (WindowState != FormWindowState.Minimized)
        {
            WindowStateSetting = WindowState;
        }

        if (WindowState == FormWindowState.Normal)
        {
            LeftSetting = Left;
            TopSetting = Top;
            WidthSetting = Width;
            HeightSetting = Height;
        }

        if (formShown)
        {
            RefreshPaneLayout();
            Invalidate();
        }
    }

    /// <summary>
    /// Fits the active pane to the window: history columns on the folder pane, or the splitter on
    /// the snippet pane. Nothing is done in command-line mode or while minimized.
    /// </summary>
    private void RefreshPaneLayout()
    {
        if (!Common.CommandLineMode && WindowState != FormWindowState.Minimized)
        {
            if (conversionType == ConversionTypes.Aggregate)
            {
                if (columnResizer != null)
                {
                    columnResizer.ResizeColumns();
                    return;
                }
            }
            else if (conversionType == ConversionTypes.Snippet)
            {
                int splitterPosition;
                if (sourcePaneWidthInitialized)
                {
                    splitterPosition = (int)(_SourcePaneWidthPercentage * panSnippet.ClientSize.Width);
                }
                else
                {
                    splitterPosition = UserSettings.GetInt(WIDTH_KEY, txtSourceCode.Width);
                }
                // The splitter is kept at least 50 pixels from each side: in a 910-pixel panel a
                // saved 900 becomes 860, and 30 becomes 50.
                if (splitterPosition < 50)
                {
                    splitContainer1.SplitterDistance = 50;
                }
                else if (splitterPosition > panSnippet.ClientSize.Width - 50)
                {
                    splitContainer1.SplitterDistance = panSnippet.ClientSize.Width - 50;
                }
                else
                {
                    splitContainer1.SplitterDistance = splitterPosition;
                }

                // first time only
                if (!sourcePaneWidthInitialized)
                {
                    sourcePaneWidthInitialized = true;
                    _SourcePaneWidthPercentage = (double)splitContainer1.SplitterDistance / panSnippet.ClientSize.Width;
                }
            }
        }
    }

    private void toolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Forgets the launch path; this only applies where solutions are supported.
    /// </summary>
    public void ClearLaunchPath()
    {
        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            launchPath = "";
        }
    }

    /// <summary>
    /// Stores the converted project path for the launch link and shows linkText on the link.
    /// </summary>
    public void SetLaunchProject(string path, string linkText)
    {
        if (App.SupportsSolutions || App.SupportsSolutionsInTrial)
        {
            launchPath = path;
            linkLaunchConvertedProject.Text = linkText;
        }
    }

    /// <summary>
    /// Sets the folder used by the View Target Folder and Messages links.
    /// </summary>
    public void SetDestinationPath(string path)
    {
        destinationPath = path;
    }

    private void mnuSourceFont_Click(object sender, EventArgs e)
    {
        // set source font
        ChooseSourceFont();
    }

    /// <summary>
    /// Changes and saves the original pane's font only when the chooser returns a different Font
    /// object; null or the same object means no change.
    /// </summary>
    private void ChooseSourceFont()
    {
        Font newFont = Fonts.Choose(txtSourceCode.Font, this);
        if (newFont != null && !ReferenceEquals(newFont, txtSourceCode.Font))
        {
            txtSourceCode.Font = newFont;

            // save the user's updated selection
            Fonts.SaveSnippetSourceFont(newFont);
        }
    }

    private void mnuTargetFont_Click(object sender, EventArgs e)
    {
        // set target font
        ChooseTargetFont();
    }

    private void ChooseTargetFont()
    {
        // Same rule as ChooseSourceFont, for the converted pane.
        Font newFont = Fonts.Choose(txtTargetCode.Font, this);
        if (newFont != null && !ReferenceEquals(newFont, txtTargetCode.Font))
        {
            txtTargetCode.Font = newFont;

            // save the user's updated selection
            Fonts.SaveSnippetTargetFont(newFont);

            // also style the currently loaded converted text with the selection
            if (txtTargetCode.Text.Length > 0)
            {
                // The text is rendered again because coloured rich text keeps its old formatting,
                // so the existing output would otherwise keep the old font.
                ShowConvertedCode(txtTargetCode.Text);
            }
        }
    }

    /// <summary>
    /// Loads code into the converted pane as rich text, using the keyword and comment colours for
    /// the target syntax.
    /// </summary>
    private void ShowConvertedCode(string code)
    {
        Common.SetRichText(txtTargetCode, code, SyntaxColors.KeywordColor, SyntaxColors.CommentColor, CodeStyle.Default, App.TargetSyntax);
    }

    private void mnuSourceSelectAll_Click(object sender, EventArgs e)
    {
        // select all source code
        txtSourceCode.SelectAll();
    }

    private void mnuTargetSelectAll_Click(object sender, EventArgs e)
    {
        // select all target code
        txtTargetCode.SelectAll();
    }

    [DebuggerHidden]
    public void SelectFreeEdition()
    {
        // Switches the app to the free edition and updates the purchase items and the title to
        // match.
        App.SetFreeEdition(true);
        UpdatePurchaseItems();
        UpdateTitle();
    }

    [DebuggerHidden]
    private void SelectPremiumEdition()
    {
        // Switches the app to the premium edition and updates the purchase items and the title to
        // match.
        App.SetFreeEdition(false);
        UpdatePurchaseItems();
        UpdateTitle();
    }

    private void mnuLicenseAgreement_Click(object sender, EventArgs e)
    {
        using (var agreementForm = new frmLicenseAgreement(true))
        {
            agreementForm.ShowDialog(this);
        }
    }

    private void cmdInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    private void cmdConvertSnippet_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void cmdSaveSnippet_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    private void cmdCopyAll_Click(object sender, EventArgs e)
    {
        CopyAllConvertedCode();
    }

    private void cmdClearSource_Click(object sender, EventArgs e)
    {
        // Clearing raises TextChanged, which disables the source-dependent commands again.
        txtSourceCode.Clear();
        txtSourceCode.Focus();
    }

    private void cmdClearTarget_Click(object sender, EventArgs e)
    {
        txtTargetCode.Clear();
        UpdateTargetControls();
    }

    private void txtSourceCode_TextChanged(object sender, EventArgs e)
    {
        UpdateSourceControls();
    }

    /// <summary>
    /// Loads a single dropped file into the original box and converts it, as Insert File does. More
    /// than one file is refused with a message, and a dropped directory does nothing.
    /// </summary>
    private void txtSourceCode_DragDrop(object sender, DragEventArgs e)
    {
        if (Common.IsBusy)
        {
            return;
        }

        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
        if (files.Length == 1)
        {
            string path = Path.GetFullPath(files[0]);
            if (File.Exists(path))
            {
                string text;
                Utils.ReadAllText(path, out text);
                txtSourceCode.Text = text;
                string folder = Path.GetDirectoryName(path);
                string fileName = Path.GetFileName(path);
                RecentPaths.CodeFolder = folder;
                SnippetConversion.Convert(fileName, folder, true);
            }
        }
        else
        {
            MsgBox.Exclamation("Drag only single files at a time.");
        }
    }

    private void txtSourceCode_DragEnter(object sender, DragEventArgs e)
    {
        if (Common.IsBusy)
        {
            return;
        }

        // Only file drops are accepted, and shown as a copy; any other data gets no drop effect.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Copy;
            return;
        }
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Exposes the notification-area icon to other code.
    /// </summary>
    public NotifyIcon TrayIcon
    {
        get
        {
            return notifyIcon1;
        }
    }

    private void mnuCopyrights_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Alternates row colours by position: even indexes use the window colour and odd ones light
    /// steel blue, so rows 0 and 2 are plain and 1 and 3 are tinted. It must run again after every
    /// sort.
    /// </summary>
    private static void ZebraRows(ListView listView)
    {
        listView.BeginUpdate();
        try
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (i % 2 == 0)
                {
                    listView.Items[i].BackColor = SystemColors.Window;
                }
                else
                {
                    listView.Items[i].BackColor = Color.LightSteelBlue;
                }
            }
        }
        finally
        {
            listView.EndUpdate();
        }
    }

    /// <summary>
    /// Switches to the folder pane. Layout is only refreshed after the window is shown, when real
    /// sizes are known.
    /// </summary>
    private void cmdFolderConversion_Click(object sender, EventArgs e)
    {
        ActivateFolderTab();
        ShowCurrentPane();
        if (formShown)
        {
            RefreshPaneLayout();
        }
    }

    /// <summary>
    /// Switches to the snippet pane; ShowCurrentPane recomputes its controls from both code boxes.
    /// </summary>
    private void cmdSnippetConversion_Click(object sender, EventArgs e)
    {
        ActivateSnippetTab();
        ShowCurrentPane();
        if (formShown)
        {
            RefreshPaneLayout();
        }
    }

    /// <summary>
    /// Makes the folder pane the active one: sets conversionType, shows only that panel and colours
    /// the tab buttons to match.
    /// </summary>
    private void ActivateFolderTab()
    {
        conversionType = ConversionTypes.Aggregate;
        panSnippet.Visible = false;
        panFolder.Visible = true;
        cmdFolderConversion.BackColor = Common.ActiveTabColor;
        cmdSnippetConversion.BackColor = Common.InactiveTabColor;
    }

    /// <summary>
    /// Makes the snippet pane the active one in the same way, the mirror image of
    /// ActivateFolderTab.
    /// </summary>
    private void ActivateSnippetTab()
    {
        conversionType = ConversionTypes.Snippet;
        panSnippet.Visible = true;
        panFolder.Visible = false;
        cmdSnippetConversion.BackColor = Common.ActiveTabColor;
        cmdFolderConversion.BackColor = Common.InactiveTabColor;
    }

    /// <summary>
    /// Disposes the components container, which owns the context menus, tooltip and notification
    /// icon created with it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls, menus and toolbar and wires the designer event handlers.
    /// Handlers that depend on the edition are attached later, in the constructor and SetUpMenus.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
        contextMenuStrip1 = new ContextMenuStrip(components);
        mnuLaunchProject = new ToolStripMenuItem();
        mnuViewDestinationFolder = new ToolStripMenuItem();
        mnuRepeatConversion = new ToolStripMenuItem();
        mnuCompareConvertedCodeToOriginalCode = new ToolStripMenuItem();
        mnuConversionMessages = new ToolStripMenuItem();
        mnuDeleteFromList = new ToolStripMenuItem();
        mnuClearEntireList = new ToolStripMenuItem();
        ctxTargetRightClickMenu = new ContextMenuStrip(components);
        mnuTargetSelectAll = new ToolStripMenuItem();
        mnuTargetCopyAll = new ToolStripMenuItem();
        mnuTargetClear = new ToolStripMenuItem();
        mnuTargetCopySelected = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        mnuTargetSave = new ToolStripMenuItem();
        toolStripSeparator18 = new ToolStripSeparator();
        mnuTargetFont = new ToolStripMenuItem();
        toolStripSeparator3 = new ToolStripSeparator();
        mnuTargetFind = new ToolStripMenuItem();
        mnuScrollOriginalCodeToSamePosition = new ToolStripMenuItem();
        ctxSourceRightClickMenu = new ContextMenuStrip(components);
        mnuSourceConvert = new ToolStripMenuItem();
        mnuSourceInsertFile = new ToolStripMenuItem();
        mnuSourceConvertFromClipboard = new ToolStripMenuItem();
        toolStripSeparator12 = new ToolStripSeparator();
        mnuCancelConversion = new ToolStripMenuItem();
        toolStripSeparator4 = new ToolStripSeparator();
        mnuSourceSelectAll = new ToolStripMenuItem();
        mnuSourceCopyAll = new ToolStripMenuItem();
        mnuSourceClear = new ToolStripMenuItem();
        mnuSeparatorBeforeSamples = new ToolStripSeparator();
        mnuTests1 = new ToolStripMenuItem();
        mnuTests2 = new ToolStripMenuItem();
        mnuTests3 = new ToolStripMenuItem();
        mnuSamples = new ToolStripMenuItem();
        toolStripSeparator14 = new ToolStripSeparator();
        mnuSourceFind = new ToolStripMenuItem();
        mnuScrollConvertedCodeToSamePosition = new ToolStripMenuItem();
        toolStripSeparator6 = new ToolStripSeparator();
        mnuSourceFont = new ToolStripMenuItem();
        toolStripSeparator16 = new ToolStripSeparator();
        mnuSourceCut = new ToolStripMenuItem();
        mnuSourceCopy = new ToolStripMenuItem();
        mnuSourcePaste = new ToolStripMenuItem();
        mnuSourceUndo = new ToolStripMenuItem();
        toolTip1 = new ToolTip(components);
        menuStrip1 = new MenuStrip();
        toolStripMenuItem1 = new ToolStripMenuItem();
        mnuSave = new ToolStripMenuItem();
        toolStripSeparator8 = new ToolStripSeparator();
        mnuExportOptions = new ToolStripMenuItem();
        mnuImportOptions = new ToolStripMenuItem();
        mnuBackupAndResetOptionsToDefault = new ToolStripMenuItem();
        toolStripSeparator15 = new ToolStripSeparator();
        mnuExit = new ToolStripMenuItem();
        toolStripMenuItem2 = new ToolStripMenuItem();
        mnuCut = new ToolStripMenuItem();
        mnuCopy = new ToolStripMenuItem();
        mnuPaste = new ToolStripMenuItem();
        mnuUndo = new ToolStripMenuItem();
        toolStripSeparator9 = new ToolStripSeparator();
        mnuClear = new ToolStripMenuItem();
        mnuCopyAllConvertedCodeViaMainMenu = new ToolStripMenuItem();
        toolStripSeparator10 = new ToolStripSeparator();
        mnuInsertFile = new ToolStripMenuItem();
        toolStripSeparator5 = new ToolStripSeparator();
        mnuFind = new ToolStripMenuItem();
        mnuFindAgain = new ToolStripMenuItem();
        mnuOptionsHeader = new ToolStripMenuItem();
        toolStripMenuItem4 = new ToolStripMenuItem();
        mnuConvertProject = new ToolStripMenuItem();
        mnuConvertFolder = new ToolStripMenuItem();
        mnuConvertSnippet = new ToolStripMenuItem();
        mnuQuickFolderConvert = new ToolStripMenuItem();
        mnuConvertGroup = new ToolStripMenuItem();
        mnuMainMenuTests = new ToolStripMenuItem();
        helpToolStripMenuItem = new ToolStripMenuItem();
        mnuHelpContents = new ToolStripMenuItem();
        toolStripSeparator7 = new ToolStripSeparator();
        mnuPurchase = new ToolStripMenuItem();
        mnuUnlockPremiumEdition = new ToolStripMenuItem();
        mnuUpdates = new ToolStripMenuItem();
        mnuLicenseAgreement = new ToolStripMenuItem();
        toolStripSeparator11 = new ToolStripSeparator();
        mnuWebSite = new ToolStripMenuItem();
        mnuContactSupport = new ToolStripMenuItem();
        mnuCopyrights = new ToolStripMenuItem();
        toolStripSeparator13 = new ToolStripSeparator();
        mnuAbout = new ToolStripMenuItem();
        toolStrip1 = new ToolStrip();
        tbConvert = new ToolStripButton();
        tbCancel = new ToolStripButton();
        tbPaste = new ToolStripButton();
        tbInsertFile = new ToolStripButton();
        tbCopyAllConvertedCode = new ToolStripButton();
        tbClear = new ToolStripButton();
        tbSave = new ToolStripButton();
        tbFind = new ToolStripButton();
        tbOptionsDropDown = new ToolStripDropDownButton();
        tbHelp = new ToolStripButton();
        tbNewBuild = new ToolStripButton();
        tbSeparator2 = new ToolStripSeparator();
        tbOutputLabel = new ToolStripLabel();
        cboOutputStructure = new ToolStripComboBox();
        tbPurchase = new ToolStripButton();
        notifyIcon1 = new NotifyIcon(components);
        panSnippet = new Panel();
        splitContainer1 = new SplitContainer();
        txtSourceCode = new RichTextBox();
        txtTargetCode = new RichTextBox();
        panFolder = new Panel();
        optConvertFolderFiles = new RadioButton();
        optConvertProject = new RadioButton();
        txtProjectSource = new TextBox();
        cmdProjectBrowse = new Button();
        cmdCancel = new Button();
        lblPass = new Label();
        cmdConvert = new Button();
        txtFolderSource = new TextBox();
        txtTarget = new TextBox();
        lblFile = new Label();
        lblProgress = new Label();
        cmdTargetBrowse = new Button();
        cmdFolderBrowse = new Button();
        prgProgress = new ProgressBar();
        lblSource = new Label();
        lblTarget = new Label();
        lblConversionHistory = new Label();
        lsvHistory = new ListView();
        colSource = new ColumnHeader();
        colDestination = new ColumnHeader();
        colDateConverted = new ColumnHeader();
        colOriginalMessages = new ColumnHeader();
        linkLaunchConvertedProject = new LinkLabel();
        linkCompare = new LinkLabel();
        linkConversionMessages = new LinkLabel();
        linkViewTargetFolder = new LinkLabel();
        cmdSnippetConversion = new Button();
        cmdFolderConversion = new Button();
        cmdConvertSnippet = new Button();
        cmdInsertFile = new Button();
        cmdClearSource = new Button();
        cmdCopyAll = new Button();
        cmdClearTarget = new Button();
        cmdSaveSnippet = new Button();
        contextMenuStrip1.SuspendLayout();
        ctxTargetRightClickMenu.SuspendLayout();
        ctxSourceRightClickMenu.SuspendLayout();
        menuStrip1.SuspendLayout();
        toolStrip1.SuspendLayout();
        panSnippet.SuspendLayout();
        ((ISupportInitialize)splitContainer1).BeginInit();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        panFolder.SuspendLayout();
        SuspendLayout();
        //
        // contextMenuStrip1
        //
        contextMenuStrip1.ImageScalingSize = new Size(20, 20);
        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { mnuLaunchProject, mnuViewDestinationFolder, mnuRepeatConversion, mnuCompareConvertedCodeToOriginalCode, mnuConversionMessages, mnuDeleteFromList, mnuClearEntireList });
        contextMenuStrip1.Name = "contextMenuStrip1";
        contextMenuStrip1.Size = new Size(335, 172);
        contextMenuStrip1.Opening += contextMenuStrip1_Opening;
        //
        // mnuLaunchProject
        //
        mnuLaunchProject.Name = "mnuLaunchProject";
        mnuLaunchProject.Size = new Size(334, 24);
        mnuLaunchProject.Text = "&Launch Converted Project";
        //
        // mnuViewDestinationFolder
        //
        mnuViewDestinationFolder.Name = "mnuViewDestinationFolder";
        mnuViewDestinationFolder.Size = new Size(334, 24);
        mnuViewDestinationFolder.Text = "&View Target Folder...";
        mnuViewDestinationFolder.Click += mnuViewDestinationFolder_Click;
        //
        // mnuRepeatConversion
        //
        mnuRepeatConversion.Name = "mnuRepeatConversion";
        mnuRepeatConversion.Size = new Size(334, 24);
        mnuRepeatConversion.Text = "&Repeat this Conversion";
        mnuRepeatConversion.Click += mnuRepeatConversion_Click;
        //
        // mnuCompareConvertedCodeToOriginalCode
        //
        mnuCompareConvertedCodeToOriginalCode.Name = "mnuCompareConvertedCodeToOriginalCode";
        mnuCompareConvertedCodeToOriginalCode.Size = new Size(334, 24);
        mnuCompareConvertedCodeToOriginalCode.Text = "&Compare Converted Code to Original...";
        //
        // mnuConversionMessages
        //
        mnuConversionMessages.Name = "mnuConversionMessages";
        mnuConversionMessages.Size = new Size(334, 24);
        mnuConversionMessages.Text = "Remaining Conversion &Messages...";
        mnuConversionMessages.Click += mnuConversionMessages_Click;
        //
        // mnuDeleteFromList
        //
        mnuDeleteFromList.Name = "mnuDeleteFromList";
        mnuDeleteFromList.Size = new Size(334, 24);
        mnuDeleteFromList.Text = "Remove from this List";
        mnuDeleteFromList.Click += mnuDeleteFromList_Click;
        //
        // mnuClearEntireList
        //
        mnuClearEntireList.Name = "mnuClearEntireList";
        mnuClearEntireList.Size = new Size(334, 24);
        mnuClearEntireList.Text = "Clear Entire List";
        mnuClearEntireList.Click += mnuClearEntireList_Click;
        //
        // ctxTargetRightClickMenu
        //
        ctxTargetRightClickMenu.ImageScalingSize = new Size(20, 20);
        ctxTargetRightClickMenu.Items.AddRange(new ToolStripItem[] { mnuTargetSelectAll, mnuTargetCopyAll, mnuTargetClear, mnuTargetCopySelected, toolStripSeparator2, mnuTargetSave, toolStripSeparator18, mnuTargetFont, toolStripSeparator3, mnuTargetFind, mnuScrollOriginalCodeToSamePosition });
        ctxTargetRightClickMenu.Name = "contextMenuStrip1";
        ctxTargetRightClickMenu.Size = new Size(381, 230);
        //
        // mnuTargetSelectAll
        //
        mnuTargetSelectAll.Name = "mnuTargetSelectAll";
        mnuTargetSelectAll.ShortcutKeys = Keys.A | Keys.Control;
        mnuTargetSelectAll.Size = new Size(380, 26);
        mnuTargetSelectAll.Text = "Select All";
        mnuTargetSelectAll.Click += mnuTargetSelectAll_Click;
        //
        // mnuTargetCopyAll
        //
        mnuTargetCopyAll.Image = (Image)resources.GetObject("mnuTargetCopyAll.Image");
        mnuTargetCopyAll.Name = "mnuTargetCopyAll";
        mnuTargetCopyAll.Size = new Size(380, 26);
        mnuTargetCopyAll.Text = "Copy &All";
        mnuTargetCopyAll.Click += mnuTargetCopyAll_Click;
        //
        // mnuTargetClear
        //
        mnuTargetClear.Image = (Image)resources.GetObject("mnuTargetClear.Image");
        mnuTargetClear.Name = "mnuTargetClear";
        mnuTargetClear.Size = new Size(380, 26);
        mnuTargetClear.Text = "C&lear";
        mnuTargetClear.Click += mnuTargetClear_Click;
        //
        // mnuTargetCopySelected
        //
        mnuTargetCopySelected.Name = "mnuTargetCopySelected";
        mnuTargetCopySelected.ShortcutKeys = Keys.C | Keys.Control;
        mnuTargetCopySelected.Size = new Size(380, 26);
        mnuTargetCopySelected.Text = "&Copy Selected Text";
        mnuTargetCopySelected.Click += mnuTargetCopySelected_Click;
        //
        // toolStripSeparator2
        //
        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(377, 6);
        //
        // mnuTargetSave
        //
        mnuTargetSave.Image = (Image)resources.GetObject("mnuTargetSave.Image");
        mnuTargetSave.Name = "mnuTargetSave";
        mnuTargetSave.ShortcutKeys = Keys.S | Keys.Control;
        mnuTargetSave.Size = new Size(380, 26);
        mnuTargetSave.Text = "&Save...";
        mnuTargetSave.Click += mnuTargetSave_Click;
        //
        // toolStripSeparator18
        //
        toolStripSeparator18.Name = "toolStripSeparator18";
        toolStripSeparator18.Size = new Size(377, 6);
        //
        // mnuTargetFont
        //
        mnuTargetFont.Name = "mnuTargetFont";
        mnuTargetFont.ShortcutKeys = Keys.O | Keys.Control;
        mnuTargetFont.Size = new Size(380, 26);
        mnuTargetFont.Text = "F&ont...";
        mnuTargetFont.Click += mnuTargetFont_Click;
        //
        // toolStripSeparator3
        //
        toolStripSeparator3.Name = "toolStripSeparator3";
        toolStripSeparator3.Size = new Size(377, 6);
        //
        // mnuTargetFind
        //
        mnuTargetFind.Image = (Image)resources.GetObject("mnuTargetFind.Image");
        mnuTargetFind.Name = "mnuTargetFind";
        mnuTargetFind.ShortcutKeys = Keys.F | Keys.Control;
        mnuTargetFind.Size = new Size(380, 26);
        mnuTargetFind.Text = "&Find...";
        mnuTargetFind.Click += mnuTargetFind_Click;
        //
        // mnuScrollOriginalCodeToSamePosition
        //
        mnuScrollOriginalCodeToSamePosition.Name = "mnuScrollOriginalCodeToSamePosition";
        mnuScrollOriginalCodeToSamePosition.ShortcutKeys = Keys.P | Keys.Control;
        mnuScrollOriginalCodeToSamePosition.Size = new Size(380, 26);
        mnuScrollOriginalCodeToSamePosition.Text = "Sc&roll Original Code to Same Position";
        mnuScrollOriginalCodeToSamePosition.Click += mnuScrollOriginalCodeToSamePosition_Click;
        //
        // ctxSourceRightClickMenu
        //
        ctxSourceRightClickMenu.ImageScalingSize = new Size(20, 20);
        ctxSourceRightClickMenu.Items.AddRange(new ToolStripItem[] { mnuSourceConvert, mnuSourceInsertFile, mnuSourceConvertFromClipboard, toolStripSeparator12, mnuCancelConversion, toolStripSeparator4, mnuSourceSelectAll, mnuSourceCopyAll, mnuSourceClear, mnuSeparatorBeforeSamples, mnuTests1, mnuTests2, mnuTests3, mnuSamples, toolStripSeparator14, mnuSourceFind, mnuScrollConvertedCodeToSamePosition, toolStripSeparator6, mnuSourceFont, toolStripSeparator16, mnuSourceCut, mnuSourceCopy, mnuSourcePaste, mnuSourceUndo });
        ctxSourceRightClickMenu.Name = "ctxSourceRightClickMenu";
        ctxSourceRightClickMenu.Size = new Size(396, 508);
        //
        // mnuSourceConvert
        //
        mnuSourceConvert.Image = (Image)resources.GetObject("mnuSourceConvert.Image");
        mnuSourceConvert.Name = "mnuSourceConvert";
        mnuSourceConvert.ShortcutKeys = Keys.S | Keys.Control;
        mnuSourceConvert.Size = new Size(395, 26);
        mnuSourceConvert.Text = "Con&vert Snippet";
        mnuSourceConvert.Click += mnuSourceConvert_Click;
        //
        // mnuSourceInsertFile
        //
        mnuSourceInsertFile.Image = (Image)resources.GetObject("mnuSourceInsertFile.Image");
        mnuSourceInsertFile.Name = "mnuSourceInsertFile";
        mnuSourceInsertFile.Size = new Size(395, 26);
        mnuSourceInsertFile.Text = "&Insert && Convert File...";
        mnuSourceInsertFile.Click += mnuSourceInsertFile_Click;
        //
        // mnuSourceConvertFromClipboard
        //
        mnuSourceConvertFromClipboard.Name = "mnuSourceConvertFromClipboard";
        mnuSourceConvertFromClipboard.ShortcutKeys = Keys.F5;
        mnuSourceConvertFromClipboard.Size = new Size(395, 26);
        mnuSourceConvertFromClipboard.Text = "Co&nvert from Clipboard";
        mnuSourceConvertFromClipboard.Click += mnuSourceConvertFromClipboard_Click;
        //
        // toolStripSeparator12
        //
        toolStripSeparator12.Name = "toolStripSeparator12";
        toolStripSeparator12.Size = new Size(392, 6);
        //
        // mnuCancelConversion
        //
        mnuCancelConversion.Enabled = false;
        mnuCancelConversion.Image = (Image)resources.GetObject("mnuCancelConversion.Image");
        mnuCancelConversion.Name = "mnuCancelConversion";
        mnuCancelConversion.Size = new Size(395, 26);
        mnuCancelConversion.Text = "Cancel the Conversion";
        mnuCancelConversion.Click += mnuCancelConversion_Click;
        //
        // toolStripSeparator4
        //
        toolStripSeparator4.Name = "toolStripSeparator4";
        toolStripSeparator4.Size = new Size(392, 6);
        //
        // mnuSourceSelectAll
        //
        mnuSourceSelectAll.Name = "mnuSourceSelectAll";
        mnuSourceSelectAll.ShortcutKeys = Keys.A | Keys.Control;
        mnuSourceSelectAll.Size = new Size(395, 26);
        mnuSourceSelectAll.Text = "Select All";
        mnuSourceSelectAll.Click += mnuSourceSelectAll_Click;
        //
        // mnuSourceCopyAll
        //
        mnuSourceCopyAll.Name = "mnuSourceCopyAll";
        mnuSourceCopyAll.Size = new Size(395, 26);
        mnuSourceCopyAll.Text = "Copy &All";
        mnuSourceCopyAll.Click += mnuSourceCopyAll_Click;
        //
        // mnuSourceClear
        //
        mnuSourceClear.Image = (Image)resources.GetObject("mnuSourceClear.Image");
        mnuSourceClear.Name = "mnuSourceClear";
        mnuSourceClear.Size = new Size(395, 26);
        mnuSourceClear.Text = "C&lear";
        mnuSourceClear.Click += mnuSourceClear_Click;
        //
        // mnuSeparatorBeforeSamples
        //
        mnuSeparatorBeforeSamples.Name = "mnuSeparatorBeforeSamples";
        mnuSeparatorBeforeSamples.Size = new Size(392, 6);
        //
        // mnuTests1
        //
        mnuTests1.Name = "mnuTests1";
        mnuTests1.Size = new Size(395, 26);
        mnuTests1.Text = "Tests1";
        mnuTests1.Visible = false;
        //
        // mnuTests2
        //
        mnuTests2.Name = "mnuTests2";
        mnuTests2.Size = new Size(395, 26);
        mnuTests2.Text = "Tests2";
        mnuTests2.Visible = false;
        //
        // mnuTests3
        //
        mnuTests3.Name = "mnuTests3";
        mnuTests3.Size = new Size(395, 26);
        mnuTests3.Text = "Tests3";
        //
        // mnuSamples
        //
        mnuSamples.Name = "mnuSamples";
        mnuSamples.Size = new Size(395, 26);
        mnuSamples.Text = "&Samples";
        //
        // toolStripSeparator14
        //
        toolStripSeparator14.Name = "toolStripSeparator14";
        toolStripSeparator14.Size = new Size(392, 6);
        //
        // mnuSourceFind
        //
        mnuSourceFind.Image = (Image)resources.GetObject("mnuSourceFind.Image");
        mnuSourceFind.Name = "mnuSourceFind";
        mnuSourceFind.ShortcutKeys = Keys.F | Keys.Control;
        mnuSourceFind.Size = new Size(395, 26);
        mnuSourceFind.Text = "&Find...";
        mnuSourceFind.Click += mnuSourceFind_Click;
        //
        // mnuScrollConvertedCodeToSamePosition
        //
        mnuScrollConvertedCodeToSamePosition.Name = "mnuScrollConvertedCodeToSamePosition";
        mnuScrollConvertedCodeToSamePosition.ShortcutKeys = Keys.P | Keys.Control;
        mnuScrollConvertedCodeToSamePosition.Size = new Size(395, 26);
        mnuScrollConvertedCodeToSamePosition.Text = "Sc&roll Converted Code to Same Position";
        mnuScrollConvertedCodeToSamePosition.Click += mnuScrollConvertedCodeToSamePosition_Click;
        //
        // toolStripSeparator6
        //
        toolStripSeparator6.Name = "toolStripSeparator6";
        toolStripSeparator6.Size = new Size(392, 6);
        //
        // mnuSourceFont
        //
        mnuSourceFont.Name = "mnuSourceFont";
        mnuSourceFont.ShortcutKeys = Keys.O | Keys.Control;
        mnuSourceFont.Size = new Size(395, 26);
        mnuSourceFont.Text = "F&ont...";
        mnuSourceFont.Click += mnuSourceFont_Click;
        //
        // toolStripSeparator16
        //
        toolStripSeparator16.Name = "toolStripSeparator16";
        toolStripSeparator16.Size = new Size(392, 6);
        //
        // mnuSourceCut
        //
        mnuSourceCut.Image = (Image)resources.GetObject("mnuSourceCut.Image");
        mnuSourceCut.Name = "mnuSourceCut";
        mnuSourceCut.ShortcutKeys = Keys.X | Keys.Control;
        mnuSourceCut.Size = new Size(395, 26);
        mnuSourceCut.Text = "Cu&t";
        mnuSourceCut.Click += mnuSourceCut_Click;
        //
        // mnuSourceCopy
        //
        mnuSourceCopy.Image = (Image)resources.GetObject("mnuSourceCopy.Image");
        mnuSourceCopy.Name = "mnuSourceCopy";
        mnuSourceCopy.ShortcutKeys = Keys.C | Keys.Control;
        mnuSourceCopy.Size = new Size(395, 26);
        mnuSourceCopy.Text = "&Copy";
        mnuSourceCopy.Click += mnuSourceCopy_Click;
        //
        // mnuSourcePaste
        //
        mnuSourcePaste.Image = (Image)resources.GetObject("mnuSourcePaste.Image");
        mnuSourcePaste.Name = "mnuSourcePaste";
        mnuSourcePaste.ShortcutKeys = Keys.V | Keys.Control;
        mnuSourcePaste.Size = new Size(395, 26);
        mnuSourcePaste.Text = "&Paste";
        mnuSourcePaste.Click += mnuSourcePaste_Click;
        //
        // mnuSourceUndo
        //
        mnuSourceUndo.Name = "mnuSourceUndo";
        mnuSourceUndo.ShortcutKeys = Keys.Z | Keys.Control;
        mnuSourceUndo.Size = new Size(395, 26);
        mnuSourceUndo.Text = "&Undo";
        mnuSourceUndo.Click += mnuSourceUndo_Click;
        //
        // toolTip1
        //
        toolTip1.Popup += toolTip1_Popup;
        //
        // menuStrip1
        //
        menuStrip1.BackColor = SystemColors.Control;
        menuStrip1.ImageScalingSize = new Size(20, 20);
        menuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2, mnuOptionsHeader, toolStripMenuItem4, helpToolStripMenuItem });
        menuStrip1.Location = new Point(0, 0);
        menuStrip1.Name = "menuStrip1";
        menuStrip1.Size = new Size(937, 30);
        menuStrip1.TabIndex = 44;
        menuStrip1.Text = "menuStrip1";
        //
        // toolStripMenuItem1
        //
        toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { mnuSave, toolStripSeparator8, mnuExportOptions, mnuImportOptions, mnuBackupAndResetOptionsToDefault, toolStripSeparator15, mnuExit });
        toolStripMenuItem1.Name = "toolStripMenuItem1";
        toolStripMenuItem1.Size = new Size(46, 26);
        toolStripMenuItem1.Text = "&File";
        //
        // mnuSave
        //
        mnuSave.Image = (Image)resources.GetObject("mnuSave.Image");
        mnuSave.Name = "mnuSave";
        mnuSave.Size = new Size(332, 26);
        mnuSave.Text = "&Save Output...";
        mnuSave.Click += mnuSave_Click;
        //
        // toolStripSeparator8
        //
        toolStripSeparator8.Name = "toolStripSeparator8";
        toolStripSeparator8.Size = new Size(329, 6);
        //
        // mnuExportOptions
        //
        mnuExportOptions.Name = "mnuExportOptions";
        mnuExportOptions.Size = new Size(332, 26);
        mnuExportOptions.Text = "&Export Options to File...";
        mnuExportOptions.Click += mnuExportOptions_Click;
        //
        // mnuImportOptions
        //
        mnuImportOptions.Name = "mnuImportOptions";
        mnuImportOptions.Size = new Size(332, 26);
        mnuImportOptions.Text = "&Import Options from File...";
        mnuImportOptions.Click += mnuImportOptions_Click;
        //
        // mnuBackupAndResetOptionsToDefault
        //
        mnuBackupAndResetOptionsToDefault.Name = "mnuBackupAndResetOptionsToDefault";
        mnuBackupAndResetOptionsToDefault.Size = new Size(332, 26);
        mnuBackupAndResetOptionsToDefault.Text = "&Backup && Reset Options to Default...";
        mnuBackupAndResetOptionsToDefault.Click += mnuBackupAndResetOptionsToDefault_Click;
        //
        // toolStripSeparator15
        //
        toolStripSeparator15.Name = "toolStripSeparator15";
        toolStripSeparator15.Size = new Size(329, 6);
        //
        // mnuExit
        //
        mnuExit.Name = "mnuExit";
        mnuExit.ShortcutKeys = Keys.F4 | Keys.Alt;
        mnuExit.Size = new Size(332, 26);
        mnuExit.Text = "E&xit";
        mnuExit.Click += mnuExit_Click;
        //
        // toolStripMenuItem2
        //
        toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] { mnuCut, mnuCopy, mnuPaste, mnuUndo, toolStripSeparator9, mnuClear, mnuCopyAllConvertedCodeViaMainMenu, toolStripSeparator10, mnuInsertFile, toolStripSeparator5, mnuFind, mnuFindAgain });
        toolStripMenuItem2.Name = "toolStripMenuItem2";
        toolStripMenuItem2.Size = new Size(49, 26);
        toolStripMenuItem2.Text = "&Edit";
        //
        // mnuCut
        //
        mnuCut.Image = (Image)resources.GetObject("mnuCut.Image");
        mnuCut.Name = "mnuCut";
        mnuCut.ShortcutKeys = Keys.X | Keys.Control;
        mnuCut.Size = new Size(259, 26);
        mnuCut.Text = "Cu&t";
        mnuCut.Click += mnuCut_Click;
        //
        // mnuCopy
        //
        mnuCopy.Image = (Image)resources.GetObject("mnuCopy.Image");
        mnuCopy.Name = "mnuCopy";
        mnuCopy.ShortcutKeys = Keys.C | Keys.Control;
        mnuCopy.Size = new Size(259, 26);
        mnuCopy.Text = "&Copy";
        mnuCopy.Click += mnuCopy_Click;
        //
        // mnuPaste
        //
        mnuPaste.Image = (Image)resources.GetObject("mnuPaste.Image");
        mnuPaste.Name = "mnuPaste";
        mnuPaste.ShortcutKeys = Keys.V | Keys.Control;
        mnuPaste.Size = new Size(259, 26);
        mnuPaste.Text = "&Paste";
        mnuPaste.Click += mnuPaste_Click;
        //
        // mnuUndo
        //
        mnuUndo.Name = "mnuUndo";
        mnuUndo.ShortcutKeys = Keys.Z | Keys.Control;
        mnuUndo.Size = new Size(259, 26);
        mnuUndo.Text = "&Undo";
        mnuUndo.Click += mnuUndo_Click;
        //
        // toolStripSeparator9
        //
        toolStripSeparator9.Name = "toolStripSeparator9";
        toolStripSeparator9.Size = new Size(256, 6);
        //
        // mnuClear
        //
        mnuClear.Image = (Image)resources.GetObject("mnuClear.Image");
        mnuClear.Name = "mnuClear";
        mnuClear.Size = new Size(259, 26);
        mnuClear.Text = "C&lear all Text";
        mnuClear.Click += mnuClear_Click;
        //
        // mnuCopyAllConvertedCodeViaMainMenu
        //
        mnuCopyAllConvertedCodeViaMainMenu.Image = (Image)resources.GetObject("mnuCopyAllConvertedCodeViaMainMenu.Image");
        mnuCopyAllConvertedCodeViaMainMenu.Name = "mnuCopyAllConvertedCodeViaMainMenu";
        mnuCopyAllConvertedCodeViaMainMenu.Size = new Size(259, 26);
        mnuCopyAllConvertedCodeViaMainMenu.Text = "Copy &All Converted Code";
        mnuCopyAllConvertedCodeViaMainMenu.Click += mnuCopyAllConvertedCodeViaMainMenu_Click;
        //
        // toolStripSeparator10
        //
        toolStripSeparator10.Name = "toolStripSeparator10";
        toolStripSeparator10.Size = new Size(256, 6);
        //
        // mnuInsertFile
        //
        mnuInsertFile.Image = (Image)resources.GetObject("mnuInsertFile.Image");
        mnuInsertFile.Name = "mnuInsertFile";
        mnuInsertFile.Size = new Size(259, 26);
        mnuInsertFile.Text = "&Insert && Convert File...";
        mnuInsertFile.Click += mnuInsertFile_Click;
        //
        // toolStripSeparator5
        //
        toolStripSeparator5.Name = "toolStripSeparator5";
        toolStripSeparator5.Size = new Size(256, 6);
        //
        // mnuFind
        //
        mnuFind.Image = (Image)resources.GetObject("mnuFind.Image");
        mnuFind.Name = "mnuFind";
        mnuFind.ShortcutKeys = Keys.F | Keys.Control;
        mnuFind.Size = new Size(259, 26);
        mnuFind.Text = "&Find...";
        mnuFind.Click += mnuFind_Click;
        //
        // mnuFindAgain
        //
        mnuFindAgain.Name = "mnuFindAgain";
        mnuFindAgain.ShortcutKeys = Keys.F3;
        mnuFindAgain.Size = new Size(259, 26);
        mnuFindAgain.Text = "Find Again";
        mnuFindAgain.Click += mnuFindAgain_Click;
        //
        // mnuOptionsHeader
        //
        mnuOptionsHeader.Name = "mnuOptionsHeader";
        mnuOptionsHeader.Size = new Size(75, 26);
        mnuOptionsHeader.Text = "&Options";
        //
        // toolStripMenuItem4
        //
        toolStripMenuItem4.DropDownItems.AddRange(new ToolStripItem[] { mnuConvertProject, mnuConvertFolder, mnuConvertSnippet, mnuQuickFolderConvert, mnuConvertGroup, mnuMainMenuTests });
        toolStripMenuItem4.Name = "toolStripMenuItem4";
        toolStripMenuItem4.Size = new Size(74, 26);
        toolStripMenuItem4.Text = "&Convert";
        //
        // mnuConvertProject
        //
        mnuConvertProject.Name = "mnuConvertProject";
        mnuConvertProject.ShortcutKeys = Keys.P | Keys.Control;
        mnuConvertProject.Size = new Size(279, 26);
        mnuConvertProject.Text = "Convert &Project";
        //
        // mnuConvertFolder
        //
        mnuConvertFolder.Name = "mnuConvertFolder";
        mnuConvertFolder.ShortcutKeys = Keys.F | Keys.Control;
        mnuConvertFolder.Size = new Size(279, 26);
        mnuConvertFolder.Text = "Convert &Folder";
        mnuConvertFolder.Click += mnuConvertFolder_Click;
        //
        // mnuConvertSnippet
        //
        mnuConvertSnippet.Name = "mnuConvertSnippet";
        mnuConvertSnippet.ShortcutKeys = Keys.S | Keys.Control;
        mnuConvertSnippet.Size = new Size(279, 26);
        mnuConvertSnippet.Text = "Convert &Snippet";
        mnuConvertSnippet.Click += mnuConvertSnippet_Click;
        //
        // mnuQuickFolderConvert
        //
        mnuQuickFolderConvert.Name = "mnuQuickFolderConvert";
        mnuQuickFolderConvert.ShortcutKeys = Keys.Q | Keys.Alt;
        mnuQuickFolderConvert.Size = new Size(279, 26);
        mnuQuickFolderConvert.Text = "Quick Folder Convert";
        mnuQuickFolderConvert.Visible = false;
        //
        // mnuConvertGroup
        //
        mnuConvertGroup.Name = "mnuConvertGroup";
        mnuConvertGroup.Size = new Size(279, 26);
        mnuConvertGroup.Text = "Convert &Group";
        //
        // mnuMainMenuTests
        //
        mnuMainMenuTests.Name = "mnuMainMenuTests";
        mnuMainMenuTests.Size = new Size(279, 26);
        mnuMainMenuTests.Text = "Tests";
        mnuMainMenuTests.Visible = false;
        //
        // helpToolStripMenuItem
        //
        helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuHelpContents, toolStripSeparator7, mnuPurchase, mnuUnlockPremiumEdition, mnuUpdates, mnuLicenseAgreement, toolStripSeparator11, mnuWebSite, mnuContactSupport, mnuCopyrights, toolStripSeparator13, mnuAbout });
        helpToolStripMenuItem.Name = "helpToolStripMenuItem";
        helpToolStripMenuItem.Size = new Size(55, 26);
        helpToolStripMenuItem.Text = "&Help";
        //
        // mnuHelpContents
        //
        mnuHelpContents.Image = (Image)resources.GetObject("mnuHelpContents.Image");
        mnuHelpContents.Name = "mnuHelpContents";
        mnuHelpContents.ShortcutKeys = Keys.F1;
        mnuHelpContents.Size = new Size(285, 26);
        mnuHelpContents.Text = "&Help...";
        mnuHelpContents.Click += mnuHelpContents_Click;
        //
        // toolStripSeparator7
        //
        toolStripSeparator7.Name = "toolStripSeparator7";
        toolStripSeparator7.Size = new Size(282, 6);
        //
        // mnuPurchase
        //
        mnuPurchase.Image = (Image)resources.GetObject("mnuPurchase.Image");
        mnuPurchase.Name = "mnuPurchase";
        mnuPurchase.Size = new Size(285, 26);
        mnuPurchase.Text = "&Purchase Premium License...";
        mnuPurchase.Click += mnuPurchase_Click;
        //
        // mnuUnlockPremiumEdition
        //
        mnuUnlockPremiumEdition.Image = (Image)resources.GetObject("mnuUnlockPremiumEdition.Image");
        mnuUnlockPremiumEdition.Name = "mnuUnlockPremiumEdition";
        mnuUnlockPremiumEdition.Size = new Size(285, 26);
        mnuUnlockPremiumEdition.Text = "&Unlock the Premium Edition...";
        mnuUnlockPremiumEdition.Click += mnuUnlockPremiumEdition_Click;
        //
        // mnuUpdates
        //
        mnuUpdates.Image = (Image)resources.GetObject("mnuUpdates.Image");
        mnuUpdates.Name = "mnuUpdates";
        mnuUpdates.Size = new Size(285, 26);
        mnuUpdates.Text = "&Install the Newest Version...";
        mnuUpdates.Click += mnuUpdates_Click;
        //
        // mnuLicenseAgreement
        //
        mnuLicenseAgreement.Name = "mnuLicenseAgreement";
        mnuLicenseAgreement.Size = new Size(285, 26);
        mnuLicenseAgreement.Text = "&License Agreement...";
        mnuLicenseAgreement.Click += mnuLicenseAgreement_Click;
        //
        // toolStripSeparator11
        //
        toolStripSeparator11.Name = "toolStripSeparator11";
        toolStripSeparator11.Size = new Size(282, 6);
        //
        // mnuWebSite
        //
        mnuWebSite.Name = "mnuWebSite";
        mnuWebSite.Size = new Size(285, 26);
        mnuWebSite.Text = "Our &Web Site...";
        mnuWebSite.Click += mnuWebSite_Click;
        //
        // mnuContactSupport
        //
        mnuContactSupport.Name = "mnuContactSupport";
        mnuContactSupport.Size = new Size(285, 26);
        mnuContactSupport.Text = "&Contact Support...";
        mnuContactSupport.Click += mnuContactSupport_Click;
        //
        // mnuCopyrights
        //
        mnuCopyrights.Name = "mnuCopyrights";
        mnuCopyrights.Size = new Size(285, 26);
        mnuCopyrights.Text = "Copyrights...";
        //
        // toolStripSeparator13
        //
        toolStripSeparator13.Name = "toolStripSeparator13";
        toolStripSeparator13.Size = new Size(282, 6);
        //
        // mnuAbout
        //
        mnuAbout.Name = "mnuAbout";
        mnuAbout.Size = new Size(285, 26);
        mnuAbout.Text = "&About...";
        mnuAbout.Click += mnuAbout_Click;
        //
        // toolStrip1
        //
        toolStrip1.AllowMerge = false;
        toolStrip1.BackColor = SystemColors.Control;
        toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip1.ImageScalingSize = new Size(20, 20);
        toolStrip1.Items.AddRange(new ToolStripItem[] { tbConvert, tbCancel, tbPaste, tbInsertFile, tbCopyAllConvertedCode, tbClear, tbSave, tbFind, tbOptionsDropDown, tbHelp, tbNewBuild, tbSeparator2, tbOutputLabel, cboOutputStructure, tbPurchase });
        toolStrip1.Location = new Point(0, 30);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new Size(937, 31);
        toolStrip1.TabIndex = 45;
        toolStrip1.Text = "toolStrip1";
        toolStrip1.ItemClicked += toolStrip1_ItemClicked;
        //
        // tbConvert
        //
        tbConvert.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbConvert.Image = (Image)resources.GetObject("tbConvert.Image");
        tbConvert.ImageTransparentColor = Color.Magenta;
        tbConvert.Name = "tbConvert";
        tbConvert.Size = new Size(29, 28);
        tbConvert.ToolTipText = "Convert code";
        //
        // tbCancel
        //
        tbCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbCancel.Enabled = false;
        tbCancel.Image = (Image)resources.GetObject("tbCancel.Image");
        tbCancel.ImageTransparentColor = Color.Magenta;
        tbCancel.Name = "tbCancel";
        tbCancel.Size = new Size(29, 28);
        tbCancel.ToolTipText = "Cancel the conversion";
        //
        // tbPaste
        //
        tbPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbPaste.Image = (Image)resources.GetObject("tbPaste.Image");
        tbPaste.ImageTransparentColor = Color.Magenta;
        tbPaste.Name = "tbPaste";
        tbPaste.Size = new Size(29, 28);
        tbPaste.ToolTipText = "Paste code snippet";
        //
        // tbInsertFile
        //
        tbInsertFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbInsertFile.Image = (Image)resources.GetObject("tbInsertFile.Image");
        tbInsertFile.ImageTransparentColor = Color.Magenta;
        tbInsertFile.Name = "tbInsertFile";
        tbInsertFile.Size = new Size(29, 28);
        tbInsertFile.ToolTipText = "Insert file & convert";
        //
        // tbCopyAllConvertedCode
        //
        tbCopyAllConvertedCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbCopyAllConvertedCode.Image = (Image)resources.GetObject("tbCopyAllConvertedCode.Image");
        tbCopyAllConvertedCode.ImageTransparentColor = Color.Magenta;
        tbCopyAllConvertedCode.Name = "tbCopyAllConvertedCode";
        tbCopyAllConvertedCode.Size = new Size(29, 28);
        tbCopyAllConvertedCode.ToolTipText = "Copy all converted code";
        //
        // tbClear
        //
        tbClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbClear.Image = (Image)resources.GetObject("tbClear.Image");
        tbClear.ImageTransparentColor = Color.Magenta;
        tbClear.Name = "tbClear";
        tbClear.Size = new Size(29, 28);
        tbClear.ToolTipText = "Clear all text";
        //
        // tbSave
        //
        tbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbSave.Image = (Image)resources.GetObject("tbSave.Image");
        tbSave.ImageTransparentColor = Color.Magenta;
        tbSave.Name = "tbSave";
        tbSave.Size = new Size(29, 28);
        tbSave.ToolTipText = "Save converted output";
        //
        // tbFind
        //
        tbFind.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbFind.Image = (Image)resources.GetObject("tbFind.Image");
        tbFind.ImageTransparentColor = Color.Magenta;
        tbFind.Name = "tbFind";
        tbFind.Size = new Size(29, 28);
        tbFind.ToolTipText = "Find";
        //
        // tbOptionsDropDown
        //
        tbOptionsDropDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbOptionsDropDown.Image = (Image)resources.GetObject("tbOptionsDropDown.Image");
        tbOptionsDropDown.ImageTransparentColor = Color.Magenta;
        tbOptionsDropDown.Name = "tbOptionsDropDown";
        tbOptionsDropDown.Size = new Size(34, 28);
        tbOptionsDropDown.ToolTipText = "Options";
        //
        // tbHelp
        //
        tbHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbHelp.Image = (Image)resources.GetObject("tbHelp.Image");
        tbHelp.ImageTransparentColor = Color.Magenta;
        tbHelp.Name = "tbHelp";
        tbHelp.Size = new Size(29, 28);
        tbHelp.ToolTipText = "Help for the current tab";
        //
        // tbNewBuild
        //
        tbNewBuild.DisplayStyle = ToolStripItemDisplayStyle.Image;
        tbNewBuild.Image = (Image)resources.GetObject("tbNewBuild.Image");
        tbNewBuild.ImageTransparentColor = Color.Magenta;
        tbNewBuild.Name = "tbNewBuild";
        tbNewBuild.Size = new Size(29, 28);
        tbNewBuild.ToolTipText = "Install the newest version";
        //
        // tbSeparator2
        //
        tbSeparator2.Name = "tbSeparator2";
        tbSeparator2.Size = new Size(6, 31);
        //
        // tbOutputLabel
        //
        tbOutputLabel.Name = "tbOutputLabel";
        tbOutputLabel.Size = new Size(55, 28);
        tbOutputLabel.Text = "Output";
        //
        // cboOutputStructure
        //
        cboOutputStructure.DropDownStyle = ComboBoxStyle.DropDownList;
        cboOutputStructure.FlatStyle = FlatStyle.System;
        cboOutputStructure.Name = "cboOutputStructure";
        cboOutputStructure.Size = new Size(250, 31);
        //
        // tbPurchase
        //
        tbPurchase.Alignment = ToolStripItemAlignment.Right;
        tbPurchase.AutoToolTip = false;
        tbPurchase.Image = (Image)resources.GetObject("tbPurchase.Image");
        tbPurchase.ImageTransparentColor = Color.Magenta;
        tbPurchase.Name = "tbPurchase";
        tbPurchase.Size = new Size(206, 28);
        tbPurchase.Text = "&Purchase Premium License";
        tbPurchase.Click += tbPurchase_Click;
        //
        // notifyIcon1
        //
        notifyIcon1.Text = "Contoso Labs";
        notifyIcon1.Visible = true;
        //
        // panSnippet
        //
        panSnippet.BackColor = SystemColors.Window;
        panSnippet.BorderStyle = BorderStyle.FixedSingle;
        panSnippet.Controls.Add(splitContainer1);
        panSnippet.Location = new Point(12, 107);
        panSnippet.Name = "panSnippet";
        panSnippet.Size = new Size(912, 431);
        panSnippet.TabIndex = 2;
        panSnippet.Visible = false;
        //
        // splitContainer1
        //
        splitContainer1.Dock = DockStyle.Fill;
        splitContainer1.Location = new Point(0, 0);
        splitContainer1.Name = "splitContainer1";
        splitContainer1.Panel1.Controls.Add(txtSourceCode);
        splitContainer1.Panel2.Controls.Add(txtTargetCode);
        splitContainer1.Size = new Size(910, 429);
        splitContainer1.SplitterDistance = 443;
        splitContainer1.TabIndex = 2;
        splitContainer1.SplitterMoved += splitContainer1_SplitterMoved;
        //
        // txtSourceCode
        //
        txtSourceCode.AcceptsTab = true;
        txtSourceCode.BorderStyle = BorderStyle.FixedSingle;
        txtSourceCode.ContextMenuStrip = ctxSourceRightClickMenu;
        txtSourceCode.DetectUrls = false;
        txtSourceCode.Dock = DockStyle.Fill;
        txtSourceCode.Font = new Font("Consolas", 10.2f);
        txtSourceCode.HideSelection = false;
        txtSourceCode.Location = new Point(0, 0);
        txtSourceCode.MaxLength = 10000000;
        txtSourceCode.Name = "txtSourceCode";
        txtSourceCode.Size = new Size(443, 429);
        txtSourceCode.TabIndex = 58;
        txtSourceCode.Text = "";
        txtSourceCode.WordWrap = false;
        txtSourceCode.TextChanged += txtSourceCode_TextChanged;
        //
        // txtTargetCode
        //
        txtTargetCode.BackColor = SystemColors.Window;
        txtTargetCode.BorderStyle = BorderStyle.FixedSingle;
        txtTargetCode.ContextMenuStrip = ctxTargetRightClickMenu;
        txtTargetCode.DetectUrls = false;
        txtTargetCode.Dock = DockStyle.Fill;
        txtTargetCode.Font = new Font("Consolas", 10.2f);
        txtTargetCode.HideSelection = false;
        txtTargetCode.Location = new Point(0, 0);
        txtTargetCode.MaxLength = 10000000;
        txtTargetCode.Name = "txtTargetCode";
        txtTargetCode.ReadOnly = true;
        txtTargetCode.Size = new Size(463, 429);
        txtTargetCode.TabIndex = 59;
        txtTargetCode.Text = "";
        txtTargetCode.WordWrap = false;
        txtTargetCode.Enter += txtTargetCode_Enter;
        //
        // panFolder
        //
        panFolder.BackColor = SystemColors.Window;
        panFolder.BorderStyle = BorderStyle.FixedSingle;
        panFolder.Controls.Add(optConvertFolderFiles);
        panFolder.Controls.Add(optConvertProject);
        panFolder.Controls.Add(txtProjectSource);
        panFolder.Controls.Add(cmdProjectBrowse);
        panFolder.Controls.Add(cmdCancel);
        panFolder.Controls.Add(lblPass);
        panFolder.Controls.Add(cmdConvert);
        panFolder.Controls.Add(txtFolderSource);
        panFolder.Controls.Add(txtTarget);
        panFolder.Controls.Add(lblFile);
        panFolder.Controls.Add(lblProgress);
        panFolder.Controls.Add(cmdTargetBrowse);
        panFolder.Controls.Add(cmdFolderBrowse);
        panFolder.Controls.Add(prgProgress);
        panFolder.Controls.Add(lblSource);
        panFolder.Controls.Add(lblTarget);
        panFolder.Controls.Add(lblConversionHistory);
        panFolder.Controls.Add(lsvHistory);
        panFolder.Controls.Add(linkLaunchConvertedProject);
        panFolder.Controls.Add(linkCompare);
        panFolder.Controls.Add(linkConversionMessages);
        panFolder.Controls.Add(linkViewTargetFolder);
        panFolder.Location = new Point(12, 107);
        panFolder.Name = "panFolder";
        panFolder.Size = new Size(912, 471);
        panFolder.TabIndex = 2;
        panFolder.Visible = false;
        //
        // optConvertFolderFiles
        //
        optConvertFolderFiles.Location = new Point(12, 46);
        optConvertFolderFiles.Name = "optConvertFolderFiles";
        optConvertFolderFiles.Size = new Size(167, 24);
        optConvertFolderFiles.TabIndex = 4;
        optConvertFolderFiles.Text = "Folder";
        optConvertFolderFiles.UseVisualStyleBackColor = true;
        //
        // optConvertProject
        //
        optConvertProject.Checked = true;
        optConvertProject.Location = new Point(12, 12);
        optConvertProject.Name = "optConvertProject";
        optConvertProject.Size = new Size(167, 24);
        optConvertProject.TabIndex = 0;
        optConvertProject.TabStop = true;
        optConvertProject.Text = "Project or solution";
        optConvertProject.UseVisualStyleBackColor = true;
        //
        // txtProjectSource
        //
        txtProjectSource.Location = new Point(185, 12);
        txtProjectSource.Name = "txtProjectSource";
        txtProjectSource.Size = new Size(607, 22);
        txtProjectSource.TabIndex = 1;
        //
        // cmdProjectBrowse
        //
        cmdProjectBrowse.Location = new Point(798, 10);
        cmdProjectBrowse.Name = "cmdProjectBrowse";
        cmdProjectBrowse.Size = new Size(100, 32);
        cmdProjectBrowse.TabIndex = 2;
        cmdProjectBrowse.Text = "&Browse...";
        cmdProjectBrowse.UseVisualStyleBackColor = true;
        //
        // cmdCancel
        //
        cmdCancel.Location = new Point(798, 146);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new Size(100, 32);
        cmdCancel.TabIndex = 15;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Visible = false;
        cmdCancel.Click += cmdCancel_Click;
        //
        // lblPass
        //
        lblPass.Location = new Point(12, 151);
        lblPass.Name = "lblPass";
        lblPass.Size = new Size(122, 20);
        lblPass.TabIndex = 13;
        //
        // cmdConvert
        //
        cmdConvert.Location = new Point(798, 112);
        cmdConvert.Name = "cmdConvert";
        cmdConvert.Size = new Size(100, 32);
        cmdConvert.TabIndex = 12;
        cmdConvert.Text = "Con&vert";
        cmdConvert.UseVisualStyleBackColor = true;
        cmdConvert.Click += cmdConvert_Click;
        //
        // txtFolderSource
        //
        txtFolderSource.Location = new Point(185, 46);
        txtFolderSource.Name = "txtFolderSource";
        txtFolderSource.Size = new Size(607, 22);
        txtFolderSource.TabIndex = 5;
        //
        // txtTarget
        //
        txtTarget.Location = new Point(185, 80);
        txtTarget.Name = "txtTarget";
        txtTarget.Size = new Size(607, 22);
        txtTarget.TabIndex = 8;
        txtTarget.DoubleClick += txtTarget_DoubleClick;
        //
        // lblFile
        //
        lblFile.Location = new Point(140, 151);
        lblFile.Name = "lblFile";
        lblFile.Size = new Size(652, 20);
        lblFile.TabIndex = 14;
        lblFile.TextAlign = ContentAlignment.TopRight;
        //
        // lblProgress
        //
        lblProgress.Location = new Point(12, 116);
        lblProgress.Name = "lblProgress";
        lblProgress.Size = new Size(169, 20);
        lblProgress.TabIndex = 10;
        lblProgress.Text = "Progress";
        //
        // cmdTargetBrowse
        //
        cmdTargetBrowse.Location = new Point(798, 78);
        cmdTargetBrowse.Name = "cmdTargetBrowse";
        cmdTargetBrowse.Size = new Size(100, 32);
        cmdTargetBrowse.TabIndex = 9;
        cmdTargetBrowse.Text = "B&rowse...";
        cmdTargetBrowse.UseVisualStyleBackColor = true;
        cmdTargetBrowse.Click += cmdTargetBrowse_Click;
        //
        // cmdFolderBrowse
        //
        cmdFolderBrowse.Location = new Point(798, 44);
        cmdFolderBrowse.Name = "cmdFolderBrowse";
        cmdFolderBrowse.Size = new Size(100, 32);
        cmdFolderBrowse.TabIndex = 6;
        cmdFolderBrowse.Text = "&Browse...";
        cmdFolderBrowse.UseVisualStyleBackColor = true;
        cmdFolderBrowse.Click += cmdFolderBrowse_Click;
        //
        // prgProgress
        //
        prgProgress.Location = new Point(185, 114);
        prgProgress.Name = "prgProgress";
        prgProgress.Size = new Size(607, 27);
        prgProgress.TabIndex = 11;
        //
        // lblSource
        //
        lblSource.Location = new Point(12, 48);
        lblSource.Name = "lblSource";
        lblSource.Size = new Size(169, 20);
        lblSource.TabIndex = 3;
        lblSource.Text = "<source>";
        //
        // lblTarget
        //
        lblTarget.Location = new Point(12, 82);
        lblTarget.Name = "lblTarget";
        lblTarget.Size = new Size(169, 20);
        lblTarget.TabIndex = 7;
        lblTarget.Text = "<target>";
        //
        // lblConversionHistory
        //
        lblConversionHistory.ForeColor = SystemColors.ControlText;
        lblConversionHistory.Location = new Point(12, 213);
        lblConversionHistory.Name = "lblConversionHistory";
        lblConversionHistory.Size = new Size(203, 20);
        lblConversionHistory.TabIndex = 20;
        lblConversionHistory.Text = "Conversion history";
        //
        // lsvHistory
        //
        lsvHistory.Columns.AddRange(new ColumnHeader[] { colSource, colDestination, colDateConverted, colOriginalMessages });
        lsvHistory.ContextMenuStrip = contextMenuStrip1;
        lsvHistory.FullRowSelect = true;
        lsvHistory.HideSelection = false;
        lsvHistory.Location = new Point(12, 238);
        lsvHistory.Name = "lsvHistory";
        lsvHistory.Size = new Size(886, 218);
        lsvHistory.Sorting = SortOrder.Ascending;
        lsvHistory.TabIndex = 21;
        lsvHistory.UseCompatibleStateImageBehavior = false;
        lsvHistory.View = View.Details;
        lsvHistory.ColumnClick += lsvHistory_ColumnClick;
        lsvHistory.DoubleClick += lsvHistory_DoubleClick;
        //
        // colSource
        //
        colSource.Text = "Source";
        colSource.Width = 245;
        //
        // colDestination
        //
        colDestination.Text = "Destination";
        colDestination.Width = 245;
        //
        // colDateConverted
        //
        colDateConverted.Text = "Date Converted";
        colDateConverted.Width = 125;
        //
        // colOriginalMessages
        //
        colOriginalMessages.Text = "Original Messages";
        colOriginalMessages.Width = 220;
        //
        // linkLaunchConvertedProject
        //
        linkLaunchConvertedProject.Enabled = false;
        linkLaunchConvertedProject.Location = new Point(228, 185);
        linkLaunchConvertedProject.Name = "linkLaunchConvertedProject";
        linkLaunchConvertedProject.Size = new Size(235, 20);
        linkLaunchConvertedProject.TabIndex = 17;
        linkLaunchConvertedProject.TabStop = true;
        linkLaunchConvertedProject.Text = "Launch converted project";
        //
        // linkCompare
        //
        linkCompare.Enabled = false;
        linkCompare.Location = new Point(473, 185);
        linkCompare.Name = "linkCompare";
        linkCompare.RightToLeft = RightToLeft.No;
        linkCompare.Size = new Size(290, 20);
        linkCompare.TabIndex = 18;
        linkCompare.TabStop = true;
        linkCompare.Text = "Compare converted code to original";
        linkCompare.LinkClicked += linkCompare_LinkClicked;
        //
        // linkConversionMessages
        //
        linkConversionMessages.Enabled = false;
        linkConversionMessages.Location = new Point(785, 185);
        linkConversionMessages.Name = "linkConversionMessages";
        linkConversionMessages.Size = new Size(112, 20);
        linkConversionMessages.TabIndex = 19;
        linkConversionMessages.TabStop = true;
        linkConversionMessages.Text = "Messages";
        linkConversionMessages.TextAlign = ContentAlignment.TopRight;
        linkConversionMessages.LinkClicked += linkConversionMessages_LinkClicked;
        //
        // linkViewTargetFolder
        //
        linkViewTargetFolder.Enabled = false;
        linkViewTargetFolder.Location = new Point(12, 185);
        linkViewTargetFolder.Name = "linkViewTargetFolder";
        linkViewTargetFolder.Size = new Size(184, 20);
        linkViewTargetFolder.TabIndex = 16;
        linkViewTargetFolder.TabStop = true;
        linkViewTargetFolder.Text = "View target folder";
        linkViewTargetFolder.LinkClicked += linkViewTargetFolder_LinkClicked;
        //
        // cmdSnippetConversion
        //
        cmdSnippetConversion.BackColor = SystemColors.Control;
        cmdSnippetConversion.FlatAppearance.BorderSize = 0;
        cmdSnippetConversion.FlatStyle = FlatStyle.Flat;
        cmdSnippetConversion.Location = new Point(168, 69);
        cmdSnippetConversion.Name = "cmdSnippetConversion";
        cmdSnippetConversion.Size = new Size(156, 35);
        cmdSnippetConversion.TabIndex = 1;
        cmdSnippetConversion.Text = "Snippet Converter";
        cmdSnippetConversion.UseVisualStyleBackColor = true;
        cmdSnippetConversion.Click += cmdSnippetConversion_Click;
        //
        // cmdFolderConversion
        //
        cmdFolderConversion.BackColor = SystemColors.Control;
        cmdFolderConversion.FlatAppearance.BorderSize = 0;
        cmdFolderConversion.FlatStyle = FlatStyle.Flat;
        cmdFolderConversion.Location = new Point(12, 69);
        cmdFolderConversion.Name = "cmdFolderConversion";
        cmdFolderConversion.Size = new Size(156, 35);
        cmdFolderConversion.TabIndex = 0;
        cmdFolderConversion.Text = "Folder Converter";
        cmdFolderConversion.UseVisualStyleBackColor = true;
        cmdFolderConversion.Click += cmdFolderConversion_Click;
        //
        // cmdConvertSnippet
        //
        cmdConvertSnippet.Location = new Point(14, 547);
        cmdConvertSnippet.Name = "cmdConvertSnippet";
        cmdConvertSnippet.Size = new Size(100, 32);
        cmdConvertSnippet.TabIndex = 4;
        cmdConvertSnippet.Text = "Con&vert";
        cmdConvertSnippet.UseVisualStyleBackColor = true;
        cmdConvertSnippet.Click += cmdConvertSnippet_Click;
        //
        // cmdInsertFile
        //
        cmdInsertFile.Location = new Point(120, 547);
        cmdInsertFile.Name = "cmdInsertFile";
        cmdInsertFile.Size = new Size(100, 32);
        cmdInsertFile.TabIndex = 5;
        cmdInsertFile.Text = "&Insert File...";
        cmdInsertFile.UseVisualStyleBackColor = true;
        cmdInsertFile.Click += cmdInsertFile_Click;
        //
        // cmdClearSource
        //
        cmdClearSource.Location = new Point(226, 547);
        cmdClearSource.Name = "cmdClearSource";
        cmdClearSource.Size = new Size(100, 32);
        cmdClearSource.TabIndex = 6;
        cmdClearSource.Text = "C&lear";
        cmdClearSource.UseVisualStyleBackColor = true;
        cmdClearSource.Click += cmdClearSource_Click;
        //
        // cmdCopyAll
        //
        cmdCopyAll.Location = new Point(567, 547);
        cmdCopyAll.Name = "cmdCopyAll";
        cmdCopyAll.Size = new Size(144, 32);
        cmdCopyAll.TabIndex = 7;
        cmdCopyAll.Text = "Select && Copy &All";
        cmdCopyAll.UseVisualStyleBackColor = true;
        cmdCopyAll.Click += cmdCopyAll_Click;
        //
        // cmdClearTarget
        //
        cmdClearTarget.Location = new Point(717, 547);
        cmdClearTarget.Name = "cmdClearTarget";
        cmdClearTarget.Size = new Size(100, 32);
        cmdClearTarget.TabIndex = 8;
        cmdClearTarget.Text = "Clea&r";
        cmdClearTarget.UseVisualStyleBackColor = true;
        cmdClearTarget.Click += cmdClearTarget_Click;
        //
        // cmdSaveSnippet
        //
        cmdSaveSnippet.Location = new Point(823, 547);
        cmdSaveSnippet.Name = "cmdSaveSnippet";
        cmdSaveSnippet.Size = new Size(100, 32);
        cmdSaveSnippet.TabIndex = 9;
        cmdSaveSnippet.Text = "&Save...";
        cmdSaveSnippet.UseVisualStyleBackColor = true;
        cmdSaveSnippet.Click += cmdSaveSnippet_Click;
        //
        // frmMain
        //
        AutoScaleDimensions = new SizeF(120f, 120f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(937, 590);
        Controls.Add(cmdSaveSnippet);
        Controls.Add(cmdClearTarget);
        Controls.Add(cmdCopyAll);
        Controls.Add(cmdClearSource);
        Controls.Add(cmdInsertFile);
        Controls.Add(cmdConvertSnippet);
        Controls.Add(panFolder);
        Controls.Add(panSnippet);
        Controls.Add(cmdSnippetConversion);
        Controls.Add(cmdFolderConversion);
        Controls.Add(toolStrip1);
        Controls.Add(menuStrip1);
        Icon = (Icon)resources.GetObject("$this.Icon");
        MinimumSize = new Size(890, 576);
        Name = "frmMain";
        StartPosition = FormStartPosition.CenterScreen;
        contextMenuStrip1.ResumeLayout(false);
        ctxTargetRightClickMenu.ResumeLayout(false);
        ctxSourceRightClickMenu.ResumeLayout(false);
        menuStrip1.ResumeLayout(false);
        menuStrip1.PerformLayout();
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        panSnippet.ResumeLayout(false);
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        ((ISupportInitialize)splitContainer1).EndInit();
        splitContainer1.ResumeLayout(false);
        panFolder.ResumeLayout(false);
        panFolder.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Active pane kinds stored in conversionType; LastMainTab maps Aggregate to 0 and Snippet to 1
    /// explicitly rather than by casting.
    /// </summary>
    private enum ConversionTypes
    {
        Aggregate = 0,
        Snippet = 1,
    }

    /// <summary>
    /// Kind of source on the folder pane, as reported by the SourceType property from the project
    /// radio button.
    /// </summary>
    private enum SourceTypes
    {
        ProjectOrSolutionSource = 0,
        FolderSource = 1,
    }
}
