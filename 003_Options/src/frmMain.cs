/*
 * Runs the converter's main window and holds the program entry point. Main settles the license
 * edition and stores the command-line arguments, then runs this form. Tab 0 converts a project,
 * solution or folder and lists past conversions. Tab 1 converts pasted or loaded code between two
 * RichTextBox panes divided by a splitter. Menu and toolbar enabling is rebuilt on each tab switch
 * by TopPreferenceChanged or PanesPreferenceChanged, and on each text change by
 * EnableSourceCodePaneControl and EnableTargetCodePaneControl. The shared flags
 * MainSettings.isConverting and MainSettings.hide_UI, the latter set for command-line runs, gate
 * most handlers and all saving of window state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Threading;

internal class frmMain : BaseForm
{
	/// <summary>
	/// Setting key under which the source pane's pixel width is written on closing;
	/// adjustLayoutForTab reads it back the first time the snippet tab is laid out.
	/// </summary>
	private const string SOURCEPANE_WIDTH_SETTING = "Source Pane Width";
	/// <summary>
	/// Smallest width in pixels for the source pane and for the target pane beside it.
	/// tabMain_Resize clamps to it, and the designer gives it to the splitter's MinSize and
	/// MinExtra.
	/// </summary>
	private const int SOURCEPANE_MINIMUM_WIDTH = 50;
	/// <summary>
	/// Source pane width as a share of the snippet tab's client width, so the split keeps its
	/// proportion on resize. For example, a 300 px pane in a 900 px tab gives 0.333; after the tab
	/// grows to 1200 px the pane is set to 400 px.
	/// </summary>
	private double sourcePaneWidthFraction;
	/// <summary>
	/// Last state other than Minimized, saved on closing so that a window closed while minimized
	/// reopens normal or maximized.
	/// </summary>
	private FormWindowState windowState;
	/// <summary>
	/// Left, top, width and height are captured in OnResize only while the state is Normal, so
	/// closing a maximized window still saves its normal bounds.
	/// </summary>
	private int left;
	private int top;
	private int width;
	private int height;
	/// <summary>
	/// Created in OnLoad. load_lsvHistory detaches it while it refills the list and reattaches it
	/// afterwards.
	/// </summary>
	private ListViewColumnSorter lvsColumnSorter;
	/// <summary>
	/// Stays null until OnLoad runs, which is why adjustLayoutForTab checks it before use.
	/// </summary>
	private ListViewColumnResizer historyColumnResizer;
	/// <summary>
	/// Each finder is bound to one pane; showFindDialog and mnuFindAgain_Click pick one by which
	/// pane has focus.
	/// </summary>
	private readonly TextFinder sourceFinder;
	private readonly TextFinder targetFinder;
	/// <summary>
	/// Set in OnShown. Until then, OnResize and tab changes skip adjustLayoutForTab, and OnLoad
	/// calls it once itself.
	/// </summary>
	private bool isMainFormShown;
	/// <summary>
	/// Static so that Main can store the arguments before the form exists; OnLoad reads them to run
	/// a command-line conversion.
	/// </summary>
	private static string[] commandLineArgs;
	/// <summary>
	/// Set by setLastProject and by a history double-click, and cleared by resetLastProject; all
	/// three only act for Standard and Premium editions.
	/// </summary>
	private string lastProjectPath;
	/// <summary>
	/// Folder opened by the view-target link and passed to the messages display. It is set by
	/// setLastFolder and by a history double-click.
	/// </summary>
	private string lastFolderPath;
	/// <summary>
	/// Key for the index of the tab selected at closing, read and written through lastMainTab.
	/// </summary>
	private const string LAST_MAIN_TAB_SETTING = "Last main tab";
	/// <summary>
	/// Stays false until the first snippet-tab layout. From then on, the stored fraction decides
	/// the pane width instead of the saved pixel width.
	/// </summary>
	private bool haveSourcePaneWidthFraction;

	/// <summary>
	/// Owns the context menus, tooltip and tray icon created with it in InitializeComponent, and is
	/// disposed in Dispose.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TabControl tabMain;
	private System.Windows.Forms.TabPage tabAggregate;
	private System.Windows.Forms.TabPage tabSnippet;
	private System.Windows.Forms.LinkLabel linkViewTargetFolder;
	private System.Windows.Forms.LinkLabel linkConversionMessages;
	private System.Windows.Forms.LinkLabel linkCompare;
	private System.Windows.Forms.LinkLabel linkLaunchConvertedProject;
	private System.Windows.Forms.ContextMenuStrip ctxHistory;
	private System.Windows.Forms.ToolStripMenuItem mnuLaunchProject;
	private System.Windows.Forms.ToolStripMenuItem mnuViewDestinationFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuCompareConvertedCodeToOriginalCode;
	private System.Windows.Forms.ToolStripMenuItem mnuConversionMessages;
	private System.Windows.Forms.ToolStripMenuItem mnuDeleteFromList;
	private System.Windows.Forms.ToolStripMenuItem mnuClearEntireList;
	private System.Windows.Forms.Label lblConversionHistory;
	private System.Windows.Forms.ListView lsvHistory;
	private System.Windows.Forms.ColumnHeader columnAggregateSource;
	private System.Windows.Forms.ColumnHeader columnAggregateTarget;
	private System.Windows.Forms.ColumnHeader columnAggregateDate;
	private System.Windows.Forms.ColumnHeader columnAggregateMessages;
	private System.Windows.Forms.RadioButton optConvertFolderFiles;
	private System.Windows.Forms.RadioButton optConvertProject;
	private System.Windows.Forms.TextBox txtProjectSource;
	private System.Windows.Forms.Button cmdProjectBrowse;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Label lblPass;
	private System.Windows.Forms.Button cmdConvert;
	private System.Windows.Forms.TextBox txtFolderSource;
	private System.Windows.Forms.TextBox txtTarget;
	private System.Windows.Forms.Label lblFile;
	private System.Windows.Forms.Label lblProgress;
	private System.Windows.Forms.Button cmdTargetBrowse;
	private System.Windows.Forms.ProgressBar prgProgress;
	private System.Windows.Forms.Label lblSource;
	private System.Windows.Forms.Label lblTarget;
	private System.Windows.Forms.ToolTip toolTip1;
	private System.Windows.Forms.ContextMenuStrip ctxSourceRightClickMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceInsertFile;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvertFromClipboard;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
	private System.Windows.Forms.ToolStripMenuItem mnuCancelConversion;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCopyAll;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceClear;
	private System.Windows.Forms.ToolStripSeparator mnuSeparatorBeforeSamples;
	private System.Windows.Forms.ToolStripMenuItem mnuSamples;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollConvertedCodeToSamePosition;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCut;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuSourcePaste;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceUndo;
	private System.Windows.Forms.ContextMenuStrip ctxTargetRightClickMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetCopyAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetClear;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetCopySelected;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollOriginalCodeToSamePosition;
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuFile;
	private System.Windows.Forms.ToolStripMenuItem mnuSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
	private System.Windows.Forms.ToolStripMenuItem mnuExit;
	private System.Windows.Forms.ToolStripMenuItem mnuEdit;
	private System.Windows.Forms.ToolStripMenuItem mnuCut;
	private System.Windows.Forms.ToolStripMenuItem mnuCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuPaste;
	private System.Windows.Forms.ToolStripMenuItem mnuUndo;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
	private System.Windows.Forms.ToolStripMenuItem mnuClear;
	private System.Windows.Forms.ToolStripMenuItem mnuCopyAllConvertedCodeViaMainMenu;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
	private System.Windows.Forms.ToolStripMenuItem mnuInsertFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	private System.Windows.Forms.ToolStripMenuItem mnuFind;
	private System.Windows.Forms.ToolStripMenuItem mnuFindAgain;
	private System.Windows.Forms.ToolStripMenuItem mnuOptionsHeader;
	private System.Windows.Forms.ToolStripMenuItem mnuConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertProject;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertSnippet;
	private System.Windows.Forms.ToolStripMenuItem mnuQuickFolderConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertGroup;
	private System.Windows.Forms.ToolStripMenuItem mnuMainMenuTests;
	private System.Windows.Forms.ToolStripMenuItem mnuHelp;
	private System.Windows.Forms.ToolStripMenuItem mnuHelpContents;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
	private System.Windows.Forms.ToolStripMenuItem mnuUpdates;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
	private System.Windows.Forms.ToolStripMenuItem mnuWebSite;
	private System.Windows.Forms.ToolStripMenuItem mnuContactSupport;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
	private System.Windows.Forms.ToolStripMenuItem mnuAbout;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton tbConvert;
	private System.Windows.Forms.ToolStripButton tbCancel;
	private System.Windows.Forms.ToolStripButton tbPaste;
	private System.Windows.Forms.ToolStripButton tbInsertFile;
	private System.Windows.Forms.ToolStripButton tbCopyAllConvertedCode;
	private System.Windows.Forms.ToolStripButton tbClear;
	private System.Windows.Forms.ToolStripButton tbSave;
	private System.Windows.Forms.ToolStripButton tbFind;
	private System.Windows.Forms.ToolStripDropDownButton tbOptionsDropDown;
	private System.Windows.Forms.ToolStripButton tbHelp;
	private System.Windows.Forms.ToolStripButton tbNewBuild;
	private System.Windows.Forms.ToolStripSeparator tbSeparator2;
	private System.Windows.Forms.ToolStripLabel tbOutputLabel;
	private System.Windows.Forms.ToolStripComboBox cboOutputStructure;
	private System.Windows.Forms.ToolStripButton tbPurchase;
	private System.Windows.Forms.ToolStripMenuItem mnuUnlockPremiumEdition;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFont;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuLicenseAgreement;
	private System.Windows.Forms.Panel panSnippet;
	private System.Windows.Forms.Button cmdInsertFile;
	private System.Windows.Forms.Button cmdSaveSnippet;
	private System.Windows.Forms.Button cmdConvertSnippet;
	private System.Windows.Forms.RichTextBox txtTargetCode;
	private System.Windows.Forms.Splitter splitter1;
	private System.Windows.Forms.RichTextBox txtSourceCode;
	private System.Windows.Forms.Button cmdCopyAll;
	private System.Windows.Forms.Button cmdClearSource;
	private System.Windows.Forms.ToolStripMenuItem mnuRepeatConversion;
	private System.Windows.Forms.ToolStripMenuItem mnuPurchase;
	private System.Windows.Forms.Button cmdClearTarget;
	private System.Windows.Forms.ToolStripMenuItem mnuExportOptions;
	private System.Windows.Forms.ToolStripMenuItem mnuImportOptions;
	private System.Windows.Forms.Button cmdFolderBrowse;
	private System.Windows.Forms.ToolStripMenuItem mnuBackupAndResetOptionsToDefault;
	private System.Windows.Forms.NotifyIcon notifyIcon1;
	private System.Windows.Forms.ToolStripMenuItem mnuCopyrights;
	private System.Windows.Forms.ToolStripMenuItem mnuTests2;
	private System.Windows.Forms.ToolStripMenuItem mnuTests1;
	private System.Windows.Forms.ToolStripMenuItem mnuTests3;

	/// <summary>
	/// Result of radioButtonChoice: ProjectOrSolutionSource when the project radio is checked,
	/// FolderSource otherwise.
	/// </summary>
	private enum ConversionSourceType
	{
		ProjectOrSolutionSource,
		FolderSource
	}
	private enum PanesPresentationType
	{
		Aggregate,
		Snippet
	}

	/// <summary>
	/// The registration in MainSettings, the edition-specific wiring, the menu setup and the splash
	/// dialog all happen here, before OnLoad.
	/// </summary>
	public frmMain()
	{
		Logger.logMessage("+ main form constructor");

		InitializeComponent();

		// The instance is published in a static before the setup calls below, so code outside the
		// form can reach it through MainSettings.mainForm.
		MainSettings.mainForm = this;

		SetApplicationTitle();

		sourceFinder = new TextFinder(txtSourceCode, this);
		targetFinder = new TextFinder(txtTargetCode, this);

		// The first tab's caption depends on the edition; the doubled ampersand matches the
		// designer's caption for the same tab.
		if (App.isFolderOnlyEdition || App.hasQuickFolderConvert)
		{
			tabMain.TabPages[0].Text = "Folder Converter";
		}
		else
		{
			tabMain.TabPages[0].Text = "Project && Folder Converter";
		}

		mnuCompareConvertedCodeToOriginalCode.Click += new System.EventHandler(mnuCompareConvertedCodeToOriginalCode_Click);

		// Standard and Premium editions show three links in a row. The launch link goes at a
		// third, and the compare link at two thirds, of the summed lefts of the view and messages
		// links, minus 20. With designer lefts 12 and 771 the sum is 783, so launch = 261 - 20 =
		// 241 and compare = 1566 / 3 - 20 = 502.
		if (App.isStandardEdition || App.isPremiumEdition)
		{

			mnuLaunchProject.Click += new System.EventHandler(mnuLaunchProject_Click);

			linkLaunchConvertedProject.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLaunchConvertedProject_LinkClicked);

			linkLaunchConvertedProject.Left = (this.linkViewTargetFolder.Left + this.linkConversionMessages.Left) / 3 - 20;

			linkCompare.Left = 2 * (this.linkViewTargetFolder.Left + this.linkConversionMessages.Left) / 3 - 20;

		}
		else
		{
			// Other editions hide the launch link and centre the compare link: 783 / 2 - 30 = 361
			// with the designer positions.
			mnuLaunchProject.Visible = false;
			linkLaunchConvertedProject.Visible = false;
			linkCompare.Left = (this.linkViewTargetFolder.Left + this.linkConversionMessages.Left) / 2 - 30;
		}

		// Menus are built before SetUpChoices, whose call to optConvertProject_CheckedChanged2
		// sets the enabling of the convert menu items.
		SetUpMenus();
		SetUpChoices();

		mnuTests1.Visible = false;
		mnuTests2.Visible = false;
		mnuTests3.Visible = false;


		// Sample entries are added only when a UI is shown.
		if (! MainSettings.hide_UI)
		{
			AddAllSamples();
		}

		AboutDialog cpDialog = null;

		// In hide_UI mode the window starts minimized and no splash is created, so cpDialog stays
		// null. The same flag guards the Close call below.
		if (MainSettings.hide_UI)
		{
			WindowState = FormWindowState.Minimized;
		}
		else
		{
			// The splash is shown modelessly and refreshed so it paints at once; Application.Run
			// has not started yet, so no message loop would paint it.
			cpDialog = new AboutDialog(false);

			cpDialog.Show();
			cpDialog.Refresh();
		}

		// Applies the tab-0 enabling as the starting state; OnLoad may then switch to the tab
		// saved at last close.
		TopPreferenceChanged();


		// Only the source pane accepts drops; both handlers ignore drops while a conversion is
		// running.
		this.txtSourceCode.AllowDrop = true;
		this.txtSourceCode.DragDrop += frmMain_DragDrop;
		this.txtSourceCode.DragEnter += frmMain_DragEnter;

		// Blocks the UI thread for 1500 ms while the splash is up, before the tool collections are
		// initialized.
		System.Threading.Thread.Sleep(1500);


		TorbeLio.initializeToolCollections();

		// Guarded by the same flag as its creation, so Close is never called on the null dialog.
		if (!MainSettings.hide_UI)
		{
			cpDialog.Close();
		}

		Logger.logMessage("- main form constructor");
	}

	/// <summary>
	/// Adds a free-edition suffix to the title. It runs again whenever the edition flips through
	/// convertToFreeEdition or convertToPremiumDueToATrialLicense.
	/// </summary>
	private void SetApplicationTitle()
	{
		if (App.isFreeEdition)
		{
			this.Text = App.ProductName + " (Free Edition)";
		}
		else
		{
			this.Text = App.ProductName;
		}

	}

	/// <summary>
	/// Adds one entry for each integer 0 through 11 cast to Sample, so the menu always gets twelve
	/// entries.
	/// </summary>
	public void AddAllSamples()
	{
		for (int i = 0; i < 12; i++)
		{
			AddASample((Sample)i);
		}
	}

	/// <summary>
	/// Shared click handler for every options entry made in SetUpMenus, on both the Options menu
	/// and the toolbar drop-down. It does nothing during a conversion.
	/// </summary>
	private void OptionDialogMenuItem_Click(object sender, System.EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		// SetUpMenus appends "..." to each dialog name, so trimming the trailing dots gets back
		// the name that OptionDialogs expects.
		string menuText = ((ToolStripItem)sender).Text.TrimEnd('.');

		using (Form findForm = OptionDialogs.getDialogForm(menuText, -1))
		{
			// A null form means no dialog matched the name. Only an OK result leads to
			// reconversion and saving.
			if (findForm != null && findForm.ShowDialog(this) == DialogResult.OK)
			{
				bool optionsChanged = false;
				changeFromProductMenu(menuText, ref optionsChanged);
			}
		}
	}

	/// <summary>
	/// The ref flag lets a caller pass several dialog names in turn and still reconvert the snippet
	/// at most once. Settings and options are saved on every call, whichever branch runs.
	/// </summary>
	private void changeFromProductMenu(string menuText, ref bool optionsChanged)
	{

		// Reconverts only when the dialog affects conversion and both panes already hold text, so
		// an empty snippet tab is left alone.
		if (OptionDialogs.affectsConversion(menuText) && sourceCodeText.Length > 0 && targetCodeText.Length > 0)
		{
			// the options might affect the snippet that is already converted

			if (!optionsChanged)
			{
				SnippetConversion.convert("", "", false);
				optionsChanged = true;
			}

		}
		else if (App.hasProjectConversion && !App.isEnterpriseEdition && !App.isLabsEdition && menuText == "Project Conversion Groups")
		{
			SetUpGroupMenuItems();
		}

		saveUserSettings();
		saveOptions();
	}

	/// <summary>
	/// An empty path means the file dialog was cancelled. The chosen folder is remembered before
	/// the overwrite question, so it is kept even when the import is declined.
	/// </summary>
	private void importOptions()
	{
		string fullPath = MainSettings.getOpenFileName("Import from " + App.ProductName + " Options File", "", ".opt", UserPreferences.lastOptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);

		if (fullPath.Length > 0)
		{
			UserPreferences.lastOptionsFolder = Path.GetDirectoryName(fullPath);

			if (Notification.askYesNo(this, "The existing options will be overwritten - continue?", true))
			{
				bool wrongFormat;
				TorbeLio.importOptionsFrom(fullPath, out wrongFormat);
				// The format problem is reported through the out flag after the import call, not
				// by an exception.
				if (wrongFormat)
				{
					Notification.notifyOfError("The file selected is not in the format expected for " + App.ProductName + " options.");
				}
			}
		}
	}

	/// <summary>
	/// Failures are reported rather than thrown, and the folder is remembered even when the save
	/// failed.
	/// </summary>
	private void exportOptions()
	{
		string fullPath = MainSettings.getSaveFileName("Save " + App.ProductName + " Options", "", "", UserPreferences.lastOptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);

		if (fullPath.Length > 0)
		{
			try
			{
				TorbeLio.saveOptionsTo(fullPath);
			}
			catch (Exception ex)
			{
				Notification.notifyOfError(App.ProductName + " could not save the options file. Error: " + ex.Message + ".");
			}

			UserPreferences.lastOptionsFolder = Path.GetDirectoryName(fullPath);
		}
	}

	/// <summary>
	/// Called from changeFromProductMenu and OnFormClosing. Errors become a notification, so
	/// closing goes on even if the save fails.
	/// </summary>
	private static void saveOptions()
	{
		try
		{
			TorbeLio.saveOptionsTo("");
		}
		catch (Exception ex)
		{
			Notification.notifyOfError(App.ProductName + " could not save the options file. Error: " + ex.Message + ".");
		}
	}

	/// <summary>
	/// Same pattern as saveOptions, for the user settings file.
	/// </summary>
	private static void saveUserSettings()
	{
		try
		{
			TorbeLio.saveUserSettings();
		}
		catch (Exception ex)
		{
			Notification.notifyOfError(App.ProductName + " could not save the user settings file. Error: " + ex.Message + ".");
		}
	}

	/// <summary>
	/// Each dialog name from OptionDialogs gets two items, one on the Options menu and one on the
	/// toolbar drop-down, both handled by OptionDialogMenuItem_Click. Find, export, import and
	/// reset are then added in pairs after a separator. Export, import and reset also appear on the
	/// File menu, so each handler can be reached from three places.
	/// </summary>
	private void SetUpMenus()
	{
		foreach (string dialogName in OptionDialogs.dialogNames)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(dialogName + "...");
			mnuOptionsHeader.DropDownItems.Add(menuItem);
			menuItem.Click += new System.EventHandler(OptionDialogMenuItem_Click);

			ToolStripMenuItem buttonItem = new ToolStripMenuItem(dialogName + "...");
			tbOptionsDropDown.DropDownItems.Add(buttonItem);
			buttonItem.Click += new System.EventHandler(OptionDialogMenuItem_Click);
		}

		mnuOptionsHeader.DropDownItems.Add(new ToolStripSeparator());
		ToolStripMenuItem findMenuItem = new ToolStripMenuItem("&Find in Option Dialogs...");
		mnuOptionsHeader.DropDownItems.Add(findMenuItem);
		findMenuItem.Click += new System.EventHandler(mnuFindInOptionDialogs_Click);

		tbOptionsDropDown.DropDownItems.Add(new ToolStripSeparator());
		ToolStripMenuItem findButtonItem = new ToolStripMenuItem("&Find in Option Dialogs...");
		tbOptionsDropDown.DropDownItems.Add(findButtonItem);
		findButtonItem.Click += new System.EventHandler(mnuFindInOptionDialogs_Click);

		ToolStripMenuItem exportMenuItem = new ToolStripMenuItem("&Export Options to XML File...");
		mnuOptionsHeader.DropDownItems.Add(exportMenuItem);
		exportMenuItem.Click += new System.EventHandler(mnuExportOptions_Click);

		ToolStripMenuItem exportButtonItem = new ToolStripMenuItem("&Export Options to XML File...");
		tbOptionsDropDown.DropDownItems.Add(exportButtonItem);
		exportButtonItem.Click += new System.EventHandler(mnuExportOptions_Click);

		ToolStripMenuItem importMenuItem = new ToolStripMenuItem("&Import Options from XML File...");
		mnuOptionsHeader.DropDownItems.Add(importMenuItem);
		importMenuItem.Click += new System.EventHandler(mnuImportOptions_Click);

		ToolStripMenuItem importButtonItem = new ToolStripMenuItem("&Import Options from XML File...");
		tbOptionsDropDown.DropDownItems.Add(importButtonItem);
		importButtonItem.Click += new System.EventHandler(mnuImportOptions_Click);

		ToolStripMenuItem resetMenuItem = new ToolStripMenuItem("&Backup && Reset Options to Default...");
		mnuOptionsHeader.DropDownItems.Add(resetMenuItem);
		resetMenuItem.Click += new System.EventHandler(mnuBackupAndResetOptionsToDefault_Click);

		ToolStripMenuItem resetButtonItem = new ToolStripMenuItem("&Backup && Reset Options to Default...");
		tbOptionsDropDown.DropDownItems.Add(resetButtonItem);
		resetButtonItem.Click += new System.EventHandler(mnuBackupAndResetOptionsToDefault_Click);

		if (App.isStandardEdition || App.isPremiumEdition)
		{
			mnuConvertProject.Text = "Convert &Project or Solution";
		}

		if (App.hasProjectConversion)
		{
			mnuCopyrights.Click += new System.EventHandler(mnuCopyrights_Click);
			mnuConvertProject.Click += new System.EventHandler(mnuConvertProject_Click);
		}

		if (!App.hasProjectConversion)
		{
			mnuCopyrights.Visible = false;
		}

		// Enterprise and Labs editions hide project and group conversion even with project
		// conversion. The same three-part test recurs in setFolderTabControls,
		// changeFromProductMenu and SetUpGroupMenuItems.
		if (!App.hasProjectConversion || App.isEnterpriseEdition || App.isLabsEdition)
		{
			mnuConvertProject.Visible = false;
			mnuConvertGroup.Visible = false;
		}

		// The output structure combo, its label and its separator are hidden in every edition.
		cboOutputStructure.Visible = false;
		tbOutputLabel.Visible = false;
		tbSeparator2.Visible = false;

		if (App.hasQuickFolderConvert)
		{
			mnuQuickFolderConvert.Click += new System.EventHandler(mnuQuickFolderConvert_Click);
		}

		setPurchaseVisibility();

		// Menu text and tooltips name the languages through App, so one form serves every language
		// pair.
		mnuSave.Text = "&Save " + App.targetLanguageName + " Output...";
		tbSave.ToolTipText = "Save " + App.targetLanguageName + " output";
		tbConvert.ToolTipText = "Convert " + App.sourceLanguageName + " code";

		mnuMainMenuTests.Visible = false;
		mnuQuickFolderConvert.Visible = false;

		mnuAbout.Text = "&About " + App.ProductName;
		tbNewBuild.Visible = App.hasDownloadableUpgrade;
	}

	/// <summary>
	/// The dialog's result is not checked; every name in chosenDialogs goes through
	/// changeFromProductMenu with one shared flag. The snippet is therefore reconverted at most
	/// once, and saving happens once per chosen dialog, or not at all when none is chosen.
	/// </summary>
	private void mnuFindInOptionDialogs_Click(object sender, System.EventArgs e)
	{
		using (FindOptionDialog findDialog = new FindOptionDialog())
		{
			findDialog.ShowDialog(this);

			bool optionsChanged = false;
			foreach (string dialogName in findDialog.chosenDialogs)
			{
				changeFromProductMenu(dialogName, ref optionsChanged);
			}
		}
	}

	/// <summary>
	/// Convert Group is enabled only when it has entries. When enable is false, only that item
	/// changes; the toolbar Convert and Clear buttons keep their state.
	/// </summary>
	private void setFolderTabControls(bool enable)
	{
		if (App.hasProjectConversion && !App.isEnterpriseEdition && !App.isLabsEdition)
		{
			if (enable)
			{
				mnuConvertGroup.Enabled = (mnuConvertGroup.DropDownItems.Count > 0);
			}
			else
			{
				mnuConvertGroup.Enabled = false;
			}
		}

		if (enable)
		{
			tbConvert.Enabled = true;
			tbClear.Enabled = true;
			mnuClear.Enabled = true;
		}
	}

	/// <summary>
	/// Target select-all, copy-all and save are disabled whatever enable is. selectedTabChanged
	/// calls EnableTargetCodePaneControl next, which turns them back on from the target text.
	/// </summary>
	private void setSnippetTabControls(bool enable)
	{
		tbPaste.Visible = enable;
		tbInsertFile.Visible = enable;
		tbCopyAllConvertedCode.Visible = enable;
		tbSave.Visible = enable;
		tbFind.Visible = enable;

		mnuInsertFile.Enabled = enable;

		mnuTargetSelectAll.Enabled = false;
		mnuCopyAllConvertedCodeViaMainMenu.Enabled = false;
		mnuSave.Enabled = false;

		mnuFind.Enabled = enable;
		// Find Again needs both the snippet tab and a search remembered by TextFinder.
		mnuFindAgain.Enabled = enable && TextFinder.haveSearchText;

		mnuCut.Enabled = enable;
		mnuCopy.Enabled = enable;
		mnuPaste.Enabled = enable;
		mnuUndo.Enabled = enable;
	}

	/// <summary>
	/// Applies the tab-0 state. With project conversion, optConvertProject_CheckedChanged2 chooses
	/// project or folder availability from the radio button and then calls defaultState, so
	/// returning to tab 0 empties the source and target boxes. Without project conversion, folder
	/// conversion is always available.
	/// </summary>
	public void TopPreferenceChanged()
	{
		if (App.hasProjectConversion)
		{
			snippetConversionAvailable = false;
			optConvertProject_CheckedChanged2();
			setSnippetTabControls(false);
			setFolderTabControls(true);
		}
		else
		{
			folderConversionAvailable = true;
			snippetConversionAvailable = false;
			setSnippetTabControls(false);
			setFolderTabControls(true);
		}
	}

	/// <summary>
	/// Applies the snippet-tab state: folder and project menu items off, snippet item on, snippet
	/// toolbar buttons shown.
	/// </summary>
	public void PanesPreferenceChanged()
	{
		folderConversionAvailable = false;
		snippetConversionAvailable = true;

		if (App.hasProjectConversion)
		{
			projectConversionAvailable = false;
		}

		setSnippetTabControls(true);
		setFolderTabControls(false);
	}

	/// <summary>
	/// Called from outside the form to swap Convert and Cancel during a project conversion; it has
	/// no effect without project conversion.
	/// </summary>
	public bool setConversionButtonEnabledInProjectForm
	{
		set
		{
			if (App.hasProjectConversion)
			{
				setConvertAndCancelEnabling(value);
				this.mnuConvertProject.Enabled = value;
			}
		}
	}

	/// <summary>
	/// Folder counterpart; it also toggles the quick folder item.
	/// </summary>
	public bool setConversionButtonEnabledInFolderForm
	{
		set
		{
			setConvertAndCancelEnabling(value);
			this.mnuConvertFolder.Enabled = value;
			this.mnuQuickFolderConvert.Enabled = value;
		}
	}

	/// <summary>
	/// Besides Convert and Cancel, it flips the context Cancel item and the wait cursor on the
	/// source pane. DoEvents pumps pending messages so the change is painted before the caller goes
	/// on.
	/// </summary>
	public bool setConversionButtonEnabledInSnippetForm
	{
		set
		{
			setConvertAndCancelEnabling(value);
			this.mnuConvertSnippet.Enabled = value;
			this.mnuSourceConvert.Enabled = value;
			this.mnuCancelConversion.Enabled = !value;
			this.txtSourceCode.UseWaitCursor = !value;
			Application.DoEvents();
		}
	}

	/// <summary>
	/// The toolbar Convert and Cancel buttons are always set to opposite states.
	/// </summary>
	private void setConvertAndCancelEnabling(bool enable)
	{
		tbConvert.Enabled = enable;
		tbCancel.Enabled = !enable;
	}

	/// <summary>
	/// Write-only. Enables the menu item and, only when the value is true, retitles the toolbar
	/// tooltips and the Clear menu text. Setting false leaves the captions alone, so whichever of
	/// the three availability setters was last set to true decides the captions.
	/// </summary>
	private bool projectConversionAvailable
	{
		set
		{
			if (App.hasProjectConversion)
			{
				mnuConvertProject.Enabled = value;
				if (value)
				{
					if (App.isStandardEdition || App.isPremiumEdition)
					{
						tbConvert.ToolTipText = "Convert project or solution";
					}
					else
					{
						tbConvert.ToolTipText = "Convert project";
					}
					tbClear.ToolTipText = "Clear source & target";
					// A menu item shows the doubled ampersand as a single one.
					mnuClear.Text = "Clear Source && Target";
				}
			}
		}
	}

	private bool snippetConversionAvailable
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

	private bool folderConversionAvailable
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
	/// Called after each find dialog; unlike setSnippetTabControls it does not check which tab is
	/// selected.
	/// </summary>
	public void updateFindAgainEnabling()
	{
		mnuFindAgain.Enabled = TextFinder.haveSearchText;
	}

	/// <summary>
	/// Selecting everything before Copy puts the whole converted text on the clipboard; the
	/// selection stays afterwards.
	/// </summary>
	private void copyAllConvertedCode()
	{
		this.txtTargetCode.SelectAll();
		this.txtTargetCode.Copy();
	}

	/// <summary>
	/// AddASample stores the enum name in Tag, and TryParse turns it back into the value; an
	/// unparseable tag is ignored.
	/// </summary>
	private void SampleMenuItem_Click(object sender, System.EventArgs e)
	{
		Sample whichSample;
		if (!Enum.TryParse<Sample>(((ToolStripItem)sender).Tag.ToString(), out whichSample))
		{
			return;
		}

		SnippetConversion.convertSample(true, whichSample);
	}

	private void AddASample(Sample whichSample)
	{
		// Add(text, image, handler) returns the new item, so its Tag is set in the same statement.
		mnuSamples.DropDownItems.Add(Samples.DisplayedName(whichSample), null, SampleMenuItem_Click).Tag = whichSample.ToString();
	}

	/// <summary>
	/// With project conversion, two radio buttons choose between the project row and the folder
	/// row, and lblSource is hidden. Without it, the radios and project row are hidden, and every
	/// control below moves up 24 px, for example txtFolderSource from y 46 to 22.
	/// </summary>
	private void SetUpChoices()
	{
		if (App.hasProjectConversion)
		{
			this.lblSource.Visible = false;

			// The designer does not wire this handler; it is attached only in editions with
			// project conversion.
			this.optConvertProject.CheckedChanged += new System.EventHandler(optConvertProject_CheckedChanged);

			if (App.isStandardEdition || App.isPremiumEdition)
			{
				optConvertProject.Text = App.sourceLanguageName + " &project/solution:";
			}
			else
			{
				optConvertProject.Text = App.sourceLanguageName + " &source project:";
			}
			optConvertFolderFiles.Text = App.sourceLanguageName + " &source folder:";
			lblTarget.Text = App.targetLanguageName + " &target folder:";

			// The designer already checks this radio, so setting it again raises no
			// CheckedChanged. The explicit call below applies the project state anyway.
			optConvertProject.Checked = true;

			optConvertProject_CheckedChanged2();

			showProgressControls(false);
		}
		else
		{
			optConvertFolderFiles.Visible = false;
			optConvertProject.Visible = false;

			txtProjectSource.Visible = false;
			cmdProjectBrowse.Visible = false;

			this.lblSource.Top -= 24;
			this.lblTarget.Top -= 24;
			this.txtFolderSource.Top -= 24;
			this.txtTarget.Top -= 24;
			this.cmdFolderBrowse.Top -= 24;
			this.cmdTargetBrowse.Top -= 24;
			this.cmdConvert.Top -= 24;
			this.cmdCancel.Top -= 24;
			this.lblPass.Top -= 24;
			this.lblFile.Top -= 24;
			this.lblProgress.Top -= 24;
			this.prgProgress.Top -= 24;

			lblSource.Text = App.sourceLanguageName + " &source folder:";
			lblTarget.Text = App.targetLanguageName + " &target folder:";

			showProgressControls(false);
		}
	}

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	private static void Main(string[] args)
	{
		// Visual styles must be enabled before any window is created. ThreadException sends
		// unhandled exceptions on the UI thread to the custom handler.
		System.Windows.Forms.Application.EnableVisualStyles();

		System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(new ThreadExceptionHandler().handleException);

		Logger.logMessage("+ Main method");
		try
		{
			// The finally block ends the busy state even when initializing the links throws.
			MainSettings.beginBusyState();
			ProductLinks.initializeUrls();
			ProductLinks.initializeSupportAddress();
		}
		finally
		{
			MainSettings.endBusyState();
		}

		try
		{
			string errors;
			// A false return means no valid license and so the free edition. Error text is
			// reported even when a license was found, and any exception also falls back to the
			// free edition.
			App.isFreeEdition = ! App.getLicenseInformation(out errors);

			if (errors.Length > 0)
			{
				Notification.notifyOfStartupError(Constants.licenseErrorText() + " (" + errors + "). " + Constants.contactText() + ".");
			}
		}
		catch
		{
			App.isFreeEdition = true;
		}

		commandLineArgs = args;

		// Any command-line argument hides the UI, but only for Standard and Premium editions or an
		// unsupported license version. Other editions stay visible, and OnLoad still processes the
		// arguments.
		if (!App.isSupportedLicenseVersion || App.isStandardEdition || App.isPremiumEdition)
		{
			MainSettings.hide_UI = commandLineArgs.Length != 0;
		}

		// Run blocks until the main form closes, so the closing log line is written at exit.
		System.Windows.Forms.Application.Run(new frmMain());

		Logger.logMessage("- Main method");
	}

	/// <summary>
	/// Only acts on the snippet tab (index 1) and only when no conversion is running.
	/// </summary>
	private void OpenAnyOpenFileDialog()
	{

		if (MainSettings.isConverting)
		{
			return;
		}

		if (tabMain.SelectedIndex != 1)
		{
			return;
		}

		string extensions = "";
		string[] splitExtensions = Options.general.SourceFileExtensions;
		// Puts "*" before each configured extension and joins them with ";". For example, entries
		// ".cpp" and ".h" give "*.cpp;*.h", used for both the filter's label and its pattern.
		for (int i = 0; i < splitExtensions.Length; i++)
		{
			extensions += "*" + splitExtensions[i];
			if (i < splitExtensions.Length - 1)
			{
				extensions += ";";
			}
		}
		string defaultExt = ".cpp";
		string initialDirectory = RecentFiles.lastFileFolder;
		string fullPath = MainSettings.getOpenFileName("Select a Code File to Convert", "Source Code Files (" + extensions + ")|" + extensions + "|All Files (*.*)|*.*", defaultExt, initialDirectory, "", this);

		if (fullPath.Length > 0)
		{
			// The path is checked again before reading, and the user is told when the file is not
			// found.
			if (!File.Exists(fullPath))
			{
				Notification.notify("The source code file selected does not exist.");
				return;
			}

			string fullPathNoName = Path.GetDirectoryName(fullPath);
			string shortFileName = Path.GetFileName(fullPath);
			string fileText;
			// The file text fills the source pane. Its folder becomes the next starting folder,
			// and its name and folder go to the conversion.
			FilesMethods.getFormattedTextForFile(fullPath, out fileText);
			this.txtSourceCode.Text = fileText;
			RecentFiles.lastFileFolder = fullPathNoName;
			SnippetConversion.convert(shortFileName, fullPathNoName, true);
		}

	}

	public void mnuGroupConvert_Clicked(object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// Tab 0 starts a project or folder conversion through the launcher, and tab 1 converts the
	/// snippet; other indexes do nothing.
	/// </summary>
	private void convertCurrentTab()
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		if (tabMain.SelectedIndex == 0)
		{
			openClosedConvertForm(false);
		}
		else if (tabMain.SelectedIndex == 1)
		{
			SnippetConversion.convert("", "", true);
		}
	}

	/// <summary>
	/// Write-only. True clears each link's visited colour before enabling it. The launch link is
	/// enabled only when the project radio is chosen. The compare link stays disabled for a path
	/// ending in .sln, compared without regard to case, even when enabling.
	/// </summary>
	public bool linkLabelsEnabled
	{
		set
		{
			if (value)
			{
				if (App.isStandardEdition || App.isPremiumEdition)
				{
					linkLaunchConvertedProject.LinkVisited = false;
				}
				linkCompare.LinkVisited = false;
				linkConversionMessages.LinkVisited = false;
				linkViewTargetFolder.LinkVisited = false;
			}

			if (App.isStandardEdition || App.isPremiumEdition)
			{
				if (radioButtonChoice == ConversionSourceType.ProjectOrSolutionSource)
				{
					linkLaunchConvertedProject.Enabled = value;
				}
				else
				{
					linkLaunchConvertedProject.Enabled = false;
				}

				if (StringUtils.endsWithNoCase(projectSource, ".sln"))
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
	/// Enabling is updated on every tab change; layout only after the form has been shown.
	/// </summary>
	private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		selectedTabChanged();
		if (isMainFormShown)
		{
			adjustLayoutForTab();
		}
	}

	/// <summary>
	/// On tab 1, enabling is rebuilt from the current pane text after PanesPreferenceChanged
	/// disabled the target items. The target call runs last, so its choice for the two scroll items
	/// wins.
	/// </summary>
	private void selectedTabChanged()
	{
		if (tabMain.SelectedIndex == 0)
		{
			TopPreferenceChanged();
		}
		else if (tabMain.SelectedIndex == 1)
		{
			PanesPreferenceChanged();
			EnableSourceCodePaneControl();
			EnableTargetCodePaneControl();
		}
	}

	/// <summary>
	/// Tab 0 empties the path boxes and disables the result links. Tab 1 empties both panes.
	/// Clearing the source pane raises TextChanged, which refreshes its controls; the target pane
	/// has no such handler, so its refresh is called here.
	/// </summary>
	public void defaultState()
	{
		if (tabMain.SelectedIndex == 0)
		{
			if (App.hasProjectConversion)
			{
				this.txtProjectSource.Text = "";
			}
			this.txtFolderSource.Text = "";
			this.txtTarget.Text = "";

			linkLabelsEnabled = false;
		}
		else if (tabMain.SelectedIndex == 1)
		{
			this.txtTargetCode.Clear();
			this.txtSourceCode.Clear();
			EnableTargetCodePaneControl();
		}
	}

	/// <summary>
	/// Guard against starting a second conversion while one is running.
	/// </summary>
	private void convertPasteCodeSnippet()
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		SnippetConversion.convert("", "", true);
	}

	/// <summary>
	/// Clamps the requested source pane width between 50 px and the tab width minus 50 px. With a
	/// 900 px client, a request of 880 becomes 850 and a request of 20 becomes 50. Nothing changes
	/// while the window is minimized.
	/// </summary>
	private void tabMain_Resize(int newSize)
	{
		if (this.WindowState != FormWindowState.Minimized)
		{
			if (newSize < SOURCEPANE_MINIMUM_WIDTH)
			{
				this.txtSourceCode.Width = SOURCEPANE_MINIMUM_WIDTH;
			}
			else if (newSize > tabSnippet.ClientSize.Width - SOURCEPANE_MINIMUM_WIDTH)
			{
				txtSourceCode.Width = tabSnippet.ClientSize.Width - SOURCEPANE_MINIMUM_WIDTH;
			}
			else
			{
				this.txtSourceCode.Width = newSize;
			}
		}

	}

	/// <summary>
	/// Stored through TorbeLio with default 0, so a first run opens on tab 0.
	/// </summary>
	private static int lastMainTab
	{
		get
		{
			return TorbeLio.getSetting_int(LAST_MAIN_TAB_SETTING, 0);
		}
		set
		{
			TorbeLio.changeSetting_int(LAST_MAIN_TAB_SETTING, value);
		}
	}

	/// <summary>
	/// The provisional-copy check runs even in hide_UI mode. That mode returns before any window
	/// state, pane width, tab or settings are written.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);

		App.handleProvisionalCopyExpiring();

		if (MainSettings.hide_UI)
		{
			return;
		}

		// Saves the fields tracked in OnResize rather than the current bounds, so a window closed
		// minimized or maximized keeps its normal placement.
		FormStates.saveState(this, windowState, left, top, width, height);

		TorbeLio.changeSetting_int(SOURCEPANE_WIDTH_SETTING, txtSourceCode.Width);

		lastMainTab = tabMain.SelectedIndex;

		saveUserSettings();
		saveOptions();
	}

	/// <summary>
	/// Builds the sorter and resizer, loads history and fonts, restores the last tab and window
	/// placement, then runs any command-line conversion and shows the start-up notices.
	/// </summary>
	protected override void OnLoad(System.EventArgs e)
	{

		base.OnLoad(e);

		Logger.logMessage("+ main form OnLoad");

		// Column index 2, the date column, is passed to the sorter in a list.
		lvsColumnSorter = new ListViewColumnSorter(lsvHistory, null, new List<int>() {2});

		historyColumnResizer = new ListViewColumnResizer(lsvHistory, this);


		if (! MainSettings.hide_UI)
		{
			load_lsvHistory();
		}

		// A null saved font keeps the designer's Consolas font.
		Font textFont = TextFontDialog.savedSourceFont;
		if (textFont != null)
		{
			this.txtSourceCode.Font = textFont;
		}

		Font targetTextFont = TextFontDialog.savedTargetFont;
		if (targetTextFont != null)
		{
			this.txtTargetCode.Font = targetTextFont;
		}

		this.columnAggregateSource.Text = "Original " + App.sourceLanguageName + " Source";
		this.columnAggregateTarget.Text = "Converted " + App.targetLanguageName + " Results";

		// Only a saved index above 0 and inside the tab count is restored. Setting SelectedIndex
		// also raises SelectedIndexChanged, but isMainFormShown is still false, so layout waits
		// for the adjustLayoutForTab call below.
		int chosenTabIndex = lastMainTab;
		if (chosenTabIndex > 0 && chosenTabIndex < tabMain.TabCount)
		{
			tabMain.SelectedIndex = chosenTabIndex;
			selectedTabChanged();
		}

		if (! MainSettings.hide_UI)
		{
			FormStates.restoreState(this);
			adjustLayoutForTab();
		}

		// Command-line conversion is refused in the free edition. With more than one argument, the
		// last one is checked for a settings file.
		if (commandLineArgs.Length != 0)
		{
			if (App.isFreeEdition)
			{
				Notification.notifyOfError("The Free Edition of " + App.ProductName + " does not support command line conversion.");
				return;
			}

			bool isOldOptFile = false;
			if (commandLineArgs.Length > 1)
			{
				// The argument is lower-cased first, so the extension match ignores case.
				if (StringUtils.endsWith(commandLineArgs[commandLineArgs.Length - 1].ToLower(), ".dat"))
				{
					Notification.notifyOfError("Command line conversion now only accepts the options file ('.opt' extension). You can generate this from the converter File menu in UI mode.");
					return;
				}
				else if (StringUtils.endsWith(commandLineArgs[commandLineArgs.Length - 1].ToLower(), ".opt"))
				{
					// A .opt path is made absolute and checked for existence. If it is not found
					// this is reported, and the launcher is still called below with isOldOptFile
					// set.
					isOldOptFile = true;
					string fileNameForOptFile = Path.GetFullPath(commandLineArgs[commandLineArgs.Length - 1].Trim());

					if (! TorbeLio.doesExist(fileNameForOptFile))
					{
						Notification.notifyOfError("The file " + fileNameForOptFile + " was not found.");
					}
				}
			}

			ConversionLauncher.handleCommandLineConversion(commandLineArgs, isOldOptFile);
		}

		// Start-up notices appear only with a UI. At most one of the nag screen, the subscription
		// warning and the license prompt appears; the newer-version notice may follow any of them.
		if (! MainSettings.hide_UI)
		{
			bool showedMessage = false;

			DateTime dbehaviorEndDate;
			dbehaviorEndDate = new DateTime();

			bool subscriptionExpiring = false;
			bool newVersionAvailable = false;

			// Choosing the nag branch skips both the subscription check and the version check.
			if (! Options.miscellaneous.NagOnEachLaunch && App.isNagScreenRequiredVersion)
			{
				showedMessage = true;
			}
			else
			{
				if (! App.isFreeEdition)
				{
					dbehaviorEndDate = App.LICENSE_SUBSCRIPTION_END_DATE;

					// A subscription counts as expiring when an end date is set (not MinValue) and
					// falls within the next 10 days, including one already passed.
					subscriptionExpiring = dbehaviorEndDate != DateTime.MinValue && DateTime.Now.AddDays(10) > dbehaviorEndDate;
				}

				if (! subscriptionExpiring && App.isNewerVersionAvailable)
				{
					newVersionAvailable = true;
				}
			}

			// The form is shown before the dialogs below so they have a visible owner.
			base.Show();

			if (showedMessage)
			{
				using (NagScreen cNagScreen = new NagScreen(true))
				{
					cNagScreen.ShowDialog(this);
				}
			}
			else if (subscriptionExpiring)
			{
				// Days counts whole days, dropping the fraction: 36 hours left gives 1 ("one day")
				// and 10 hours gives 0 ("today").
				int days = (dbehaviorEndDate - DateTime.Now).Days;
				if (days == 0)
				{
					Notification.notifyOfInformation("Your one-year subscription license for " + App.ProductName + " expires today.");
				}
				else if (days == 1)
				{
					Notification.notifyOfInformation("Your one-year subscription license for " + App.ProductName + " is expiring in one day.");
				}
				else
				{
					Notification.notifyOfInformation("Your one-year subscription license for " + App.ProductName + " is expiring in " + Convert.ToString(days) + " days.");
				}
			}
			else if (App.isFreeEdition)
			{
				using (EnterLicenseKey frmLKey = new EnterLicenseKey(true))
				{
					if (frmLKey.ShowDialog(this) == DialogResult.OK)
					{
						convertToPremiumDueToATrialLicense();
					}
				}
			}

			if (newVersionAvailable)
			{
				Notification.notifyOfInformation("A newer version of " + App.ProductName + " is available.");
			}

			// The language question is asked only once: haveRequestedLanguage is set whether or
			// not the dialog appeared or was accepted.
			if (! FilesMethods.haveRequestedLanguage)
			{
				if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName != "en")
				{
					using (LanguageDialog frmLanguage = new LanguageDialog(true))
					{
						if (frmLanguage.ShowDialog(this) == DialogResult.OK)
						{
							saveUserSettings();
						}
					}
				}
				FilesMethods.haveRequestedLanguage = true;
			}
		}

		Logger.logMessage("- main form OnLoad");

	}

	/// <summary>
	/// From here on, resize and tab-change events adjust the layout.
	/// </summary>
	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);
		isMainFormShown = true;
	}

	/// <summary>
	/// Entry point for converted text. With standardized line endings, CRLF is first replaced by
	/// LF; then one CRLF is appended before colour coding, so "a\r\nb" becomes "a\nb\r\n".
	/// </summary>
	public void setNewText(string newText)
	{
		if (Options.miscellaneous.StandardizeLineEndings)
		{
			newText = StringHelper.replaceAll(newText, "\r\n", "\n", true, false, true);
		}
		setColorCodedTargetText(newText + "\r\n");
		EnableTargetCodePaneControl();
	}

	private void linkLaunchConvertedProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
	}

	/// <summary>
	/// Compares the source (the project path when the project radio is chosen, else the folder box)
	/// with the target folder, both trimmed of surrounding spaces and trailing slashes, so "out/ "
	/// becomes "out".
	/// </summary>
	private void linkCompare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkCompare.LinkVisited = true;
		string fileName = "";
		string compareFolderPath = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');

		if (App.hasProjectConversion && radioButtonChoice == ConversionSourceType.ProjectOrSolutionSource)
		{
			fileName = projectSource;
		}
		else
		{
			fileName = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		}

		compareFolderPath = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');

		ConversionResults.compareFolders(fileName, compareFolderPath);
	}

	/// <summary>
	/// Opens the folder recorded by the last conversion or history double-click, not the current
	/// text box.
	/// </summary>
	private void linkViewTargetFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkViewTargetFolder.LinkVisited = true;
		MainSettings.showFileOrFolderInExplorer(lastFolderPath);
	}

	private void linkConversionMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkConversionMessages.LinkVisited = true;
		ConversionResults.displayMessages(lastFolderPath);
	}

	/// <summary>
	/// Each tab has its own help topic; other indexes show nothing.
	/// </summary>
	private void showHelpForCurrentTab()
	{
		if (tabMain.SelectedIndex == 0)
		{
			MainSettings.showHelp("folder-conversion");
		}
		else if (tabMain.SelectedIndex == 1)
		{
			MainSettings.showHelp("file-and-snippet-conversion");
		}
	}

	/// <summary>
	/// Sorts on the clicked column and saves column and direction, so load_lsvHistory can sort the
	/// same way. Rows are recoloured because the order changed.
	/// </summary>
	private void lsvHistory_ColumnClick(object sender, ColumnClickEventArgs e)
	{
		lvsColumnSorter.sortListView(e.Column, false, true);
		UserPreferences.lastSortedColumn = e.Column;
		UserPreferences.lastSortAscending = lvsColumnSorter.lastSortAscending;
		AlternateListViewColor(lsvHistory);
	}

	/// <summary>
	/// Sub-item 0 holds the source path and sub-item 1 the converted output. Both are copied into
	/// the path boxes, and the links are then enabled according to what exists on disk.
	/// </summary>
	private void lsvHistory_DoubleClick(object sender, System.EventArgs e)
	{
		string origSrc = lsvHistory.SelectedItems[0].SubItems[0].Text;
		string srcToConvert = lsvHistory.SelectedItems[0].SubItems[1].Text;

		recordHistoryRelevantPropertiesForScanOption(origSrc, srcToConvert);

		if (App.isStandardEdition || App.isPremiumEdition)
		{
			resetLastProject();
		}

		lastFolderPath = "";
		linkLabelsEnabled = false;

		// Standard and Premium: an existing output file is treated as a project, setting
		// lastFolderPath to its directory; an existing folder selects the folder radio. If neither
		// exists, every link stays disabled by the linkLabelsEnabled call above.
		if (App.isStandardEdition || App.isPremiumEdition)
		{
			if (File.Exists(srcToConvert))
			{
				optConvertProject.Checked = true;
				lastProjectPath = srcToConvert;
				lastFolderPath = Path.GetDirectoryName(srcToConvert);
				linkLaunchConvertedProject.Enabled = true;
				linkViewTargetFolder.Enabled = true;
				linkCompare.Enabled = true;
				linkConversionMessages.Enabled = true;
			}
			else if (Directory.Exists(srcToConvert))
			{
				optConvertFolderFiles.Checked = true;
				lastFolderPath = srcToConvert;
				linkLaunchConvertedProject.Enabled = false;
				linkViewTargetFolder.Enabled = true;
				linkCompare.Enabled = true;
				linkConversionMessages.Enabled = true;
			}
		}
		else if (Directory.Exists(srcToConvert))
		{
			lastFolderPath = srcToConvert;
			linkViewTargetFolder.Enabled = true;
			linkCompare.Enabled = true;
			linkConversionMessages.Enabled = true;
		}
	}

	/// <summary>
	/// Each selected row is loaded into the path boxes and converted in turn. The loop stops at the
	/// next row once App.wasCancelClicked is set, and only a run over several rows ends with a
	/// summary notice.
	/// </summary>
	private void mnuRepeatConversion_Click(System.Object sender, System.EventArgs e)
	{
		bool multipleItemRepeat = lsvHistory.SelectedItems.Count > 1;

		foreach (ListViewItem currentItem in lsvHistory.SelectedItems)
		{
			if (App.wasCancelClicked)
			{
				return;
			}

			string origSrc = currentItem.SubItems[0].Text;
			string srcToConvert = currentItem.SubItems[1].Text;

			recordHistoryRelevantPropertiesForScanOption(origSrc, srcToConvert);

			openClosedConvertForm(multipleItemRepeat);
		}

		if (multipleItemRepeat)
		{
			Notification.notifyOfInformation("The repeat conversion of the selected items is complete.");
		}

	}

	/// <summary>
	/// True for paths ending in .sln, .csproj or .vbproj.
	/// </summary>
	private static bool isProjectOrSolutionPath(string path)
	{
		return StringHelper.endsWith(path, -1, ".sln", false, false, false) || StringHelper.endsWith(path, -1, ".csproj", false, false, false) || StringHelper.endsWith(path, -1, ".vbproj", false, false, false);
	}

	/// <summary>
	/// The first path goes to the project box when it ends in a project or solution extension and
	/// to the folder box otherwise. The second path becomes the target.
	/// </summary>
	private void recordHistoryRelevantPropertiesForScanOption(string hasOrigSrc, string srcToConvertInSameOpen)
	{
		if (App.hasProjectConversion)
		{
			if (isProjectOrSolutionPath(hasOrigSrc))
			{
				projectSource = hasOrigSrc;
			}
			else
			{
				folderSource = hasOrigSrc;
			}
		}
		else
		{
			folderSource = hasOrigSrc;
		}

		if (App.isStandardEdition || App.isPremiumEdition)
		{
			// Standard and Premium: a project or solution output path is cut at its last
			// backslash, so "out\App.sln" becomes "out". A path with no backslash leaves the
			// target box as it was.
			if (isProjectOrSolutionPath(srcToConvertInSameOpen))
			{
				int lastSlash = srcToConvertInSameOpen.LastIndexOf('\\');

				if (lastSlash > -1)
				{
					targetFolder = srcToConvertInSameOpen.Substring(0, lastSlash);
				}
			}
			else
			{
				targetFolder = srcToConvertInSameOpen;
			}
		}
		else
		{
			targetFolder = srcToConvertInSameOpen;
		}
	}

	/// <summary>
	/// Items that need one row are enabled only for exactly one selection. Launch also needs the
	/// output to end in .sln or the source project extension. Repeat, with a singular or plural
	/// caption, and Remove need at least one row; Clear needs a non-empty list.
	/// </summary>
	private void ctxHistory_Opening(object sender, CancelEventArgs e)
	{
		bool enable = lsvHistory.SelectedItems.Count == 1;

		mnuCompareConvertedCodeToOriginalCode.Enabled = enable;
		mnuViewDestinationFolder.Enabled = enable;
		mnuConversionMessages.Enabled = enable;

		if (App.isStandardEdition || App.isPremiumEdition)
		{
			if (enable)
			{
				string projectToConvert = lsvHistory.SelectedItems[0].SubItems[1].Text;
				mnuLaunchProject.Enabled = StringHelper.endsWith(projectToConvert, -1, ".sln", false, false, false) || StringHelper.endsWith(projectToConvert, -1, App.sourceProjectExtension, false, false, false);
			}
			else
			{
				mnuLaunchProject.Enabled = false;
			}
		}

		mnuRepeatConversion.Enabled = lsvHistory.SelectedItems.Count > 0;

		if (enable)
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

	private void mnuLaunchProject_Click(System.Object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// A solution or project output opens its containing folder; any other output path is opened as
	/// it is.
	/// </summary>
	private void mnuViewDestinationFolder_Click(System.Object sender, System.EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count == 1)
		{
			string firstName = lsvHistory.SelectedItems[0].SubItems[1].Text;
			if (App.isStandardEdition || App.isPremiumEdition)
			{
				if (StringHelper.endsWith(firstName, -1, ".sln", false, false, false) || StringHelper.endsWith(firstName, -1, App.sourceProjectExtension, false, false, false))
				{
					MainSettings.showFileOrFolderInExplorer(Path.GetDirectoryName(firstName));
				}
				else
				{
					MainSettings.showFileOrFolderInExplorer(firstName);
				}
			}
			else
			{
				MainSettings.showFileOrFolderInExplorer(firstName);
			}
		}
	}

	/// <summary>
	/// No selection check here; ctxHistory_Opening enables this item only when exactly one row is
	/// selected.
	/// </summary>
	private void mnuCompareConvertedCodeToOriginalCode_Click(System.Object sender, System.EventArgs e)
	{
		string source = lsvHistory.SelectedItems[0].SubItems[0].Text;
		string srcToConvert = lsvHistory.SelectedItems[0].SubItems[1].Text;

		ConversionResults.compareFolders(source, srcToConvert);
	}

	private void mnuConversionMessages_Click(System.Object sender, System.EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count == 1)
		{
			ConversionResults.displayMessages(lsvHistory.SelectedItems[0].SubItems[1].Text);
		}
	}

	/// <summary>
	/// Each selected row is removed from the stored collection by its source path, then the list is
	/// rebuilt from the store.
	/// </summary>
	private void mnuDeleteFromList_Click(System.Object sender, System.EventArgs e)
	{
		if (lsvHistory.SelectedItems.Count > 0)
		{
			foreach (object thisRow in lsvHistory.SelectedItems)
			{
				TorbeLio.deleteRowFromProjectCollection(((ListViewItem)thisRow).SubItems[0].Text);
			}
			load_lsvHistory();
		}
	}

	/// <summary>
	/// Rebuilds the list from TorbeLio.projectCollection, one row per stored string array. The
	/// sorter is detached while rows are added, and the finally block restores updates, sorter and
	/// busy state even if loading throws.
	/// </summary>
	public void load_lsvHistory()
	{
		try
		{
			MainSettings.beginBusyState();

			lsvHistory.BeginUpdate();
			lsvHistory.ListViewItemSorter = null;
			lsvHistory.Items.Clear();

			foreach (string[] storedRow in TorbeLio.projectCollection)
			{
				ListViewItem new_lvItem = new ListViewItem(storedRow);

				lsvHistory.Items.Add(new_lvItem);
			}
		}
		finally
		{
			lsvHistory.EndUpdate();
			lsvHistory.ListViewItemSorter = lvsColumnSorter;
			MainSettings.endBusyState();
		}

		// Re-sorting and striping are skipped for zero or one row.
		if (lsvHistory.Items.Count > 1)
		{
			lvsColumnSorter.sortListView(UserPreferences.lastSortedColumn, UserPreferences.lastSortAscending, false);
			AlternateListViewColor(lsvHistory);
		}
	}

	/// <summary>
	/// Clears the stored history and every remembered recent path, then shows the now empty list.
	/// </summary>
	private void mnuClearEntireList_Click(System.Object sender, System.EventArgs e)
	{
		TorbeLio.clearTheCollections();
		RecentFiles.lastFileFolder = "";
		RecentFiles.lastProject = "";
		RecentFiles.lastFolder = "";
		RecentFiles.lastTarget = "";
		load_lsvHistory();
	}

	/// <summary>
	/// Raised when the project radio is checked or unchecked; the folder radio changes with it
	/// because the two radios share a container.
	/// </summary>
	private void optConvertProject_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		if (App.hasProjectConversion)
		{
			optConvertProject_CheckedChanged2();
		}
	}

	private void cmdFolderBrowse_Click(object sender, EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		// Starting folder: the folder box if it exists, then the last source folder, then the last
		// project folder (project editions only), otherwise none.
		string initialDirectory;
		string quickLastSource = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		if (quickLastSource.Length > 0 && Directory.Exists(quickLastSource))
		{
			initialDirectory = quickLastSource;
		}
		else if (UserPreferences.lastSourceFolder.Length > 0 && Directory.Exists(UserPreferences.lastSourceFolder))
		{
			initialDirectory = UserPreferences.lastSourceFolder;
		}
		else if (App.hasProjectConversion && UserPreferences.lastProjectFolder.Length > 0 && Directory.Exists(UserPreferences.lastProjectFolder))
		{
			initialDirectory = UserPreferences.lastProjectFolder;
		}
		else
		{
			initialDirectory = "";
		}

		// A cancelled dialog returns an empty string and leaves the box unchanged.
		string selectedPath = MainSettings.getFolderName("Select the " + App.sourceLanguageName + " source folder", initialDirectory, false, this);

		if (selectedPath.Length > 0)
		{
			this.txtFolderSource.Text = selectedPath;
		}
	}

	private void cmdTargetBrowse_Click(object sender, EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		string quickLastTarget = txtTarget.Text.Trim().TrimEnd('\\', '/', ' ');

		// In project mode, only the dialog's wording differs by edition; the start folder comes
		// from the target box, then the last target folder.
		if (App.hasProjectConversion && optConvertProject.Checked)
		{
			string initialDirectory;
			if (quickLastTarget.Length > 0 && Directory.Exists(quickLastTarget))
			{
				initialDirectory = quickLastTarget;
			}
			else if (UserPreferences.lastTargetFolder.Length > 0 && Directory.Exists(UserPreferences.lastTargetFolder))
			{
				initialDirectory = UserPreferences.lastTargetFolder;
			}
			else
			{
				initialDirectory = "";
			}

			string description;
			if (App.isStandardEdition || App.isPremiumEdition)
			{
				description = "Select the location for the converted " + App.targetLanguageName + " project or solution";
			}
			else
			{
				description = "Select the location for the converted " + App.targetLanguageName + " project";
			}

			string selectedProjectPath = MainSettings.getFolderName(description, initialDirectory, true, this);

			if (selectedProjectPath.Length > 0)
			{
				txtTarget.Text = selectedProjectPath;
			}
			return;
		}

		// The hidden-radio test covers editions where SetUpChoices hid the radio buttons, so
		// folder mode applies there.
		if (optConvertFolderFiles.Checked || !optConvertFolderFiles.Visible)
		{
			string initialDirectory;
			if (quickLastTarget.Length > 0 && Directory.Exists(quickLastTarget))
			{
				initialDirectory = quickLastTarget;
			}
			else if (UserPreferences.lastTargetFolder.Length > 0 && Directory.Exists(UserPreferences.lastTargetFolder))
			{
				initialDirectory = UserPreferences.lastTargetFolder;
			}
			else
			{
				initialDirectory = "";
			}

			string selectedPath = MainSettings.getFolderName("Select the location for the converted " + App.targetLanguageName + " files", initialDirectory, true, this);

			if (selectedPath.Length > 0)
			{
				txtTarget.Text = selectedPath;
			}
		}
	}

	private void cmdConvert_Click(object sender, EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		openClosedConvertForm(false);
	}

	/// <summary>
	/// Single path into the launcher for the tab-0 button, the toolbar and history repeats.
	/// </summary>
	private void openClosedConvertForm(bool multipleItemRepeat = false)
	{
		ConversionLauncher.convertProjectOrFolder(multipleItemRepeat);
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		tasManager();
	}

	/// <summary>
	/// Returns the current radio button value choice
	/// </summary>
	private ConversionSourceType radioButtonChoice
	{
		get
		{
			if (! optConvertProject.Checked)
			{
				return ConversionSourceType.FolderSource;
			}
			return ConversionSourceType.ProjectOrSolutionSource;
		}
	}

	public void focusSourceCode()
	{
		txtSourceCode.Focus();
	}

	public void focusProjectSource()
	{
		txtProjectSource.Focus();
	}

	public void focusFolderSource()
	{
		txtFolderSource.Focus();
	}

	public void focusTarget()
	{
		txtTarget.Focus();
	}

	/// <summary>
	/// Empty in editions without project conversion. The setter checks the project radio before
	/// writing a non-empty path and does nothing in those editions.
	/// </summary>
	public string projectSource
	{
		get
		{
			if (App.hasProjectConversion)
			{
				return txtProjectSource.Text.Trim();
			}
			return "";
		}
		set
		{
			if (App.hasProjectConversion)
			{
				if (value.Length > 0)
				{
					optConvertProject.Checked = true;
				}
				txtProjectSource.Text = value;
			}
		}
	}

	/// <summary>
	/// The getter trims spaces and trailing slashes. The setter switches to the folder radio only
	/// when there are radios and the value is non-empty.
	/// </summary>
	public string folderSource
	{
		get
		{
			return txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
		}
		set
		{
			if (App.hasProjectConversion && value.Length > 0)
			{
				optConvertFolderFiles.Checked = true;
			}
			txtFolderSource.Text = value;
		}
	}

	/// <summary>
	/// Read trimmed like folderSource; written unchanged.
	/// </summary>
	public string targetFolder
	{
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
	/// Hiding also blanks the pass and file labels so old text is not shown at the next start.
	/// Refresh repaints at once, without waiting for the message loop.
	/// </summary>
	private void showProgressControls(bool show)
	{
		prgProgress.Visible = show;
		lblProgress.Visible = show;
		lblPass.Visible = show;
		lblFile.Visible = show;

		if (show)
		{
			lblProgress.Refresh();
		}
		else
		{
			lblPass.Text = "";
			lblPass.Refresh();
			lblFile.Text = "";
			lblFile.Refresh();
		}
	}

	/// <summary>
	/// Resets the bar to 0 out of maximum, swaps Convert for Cancel and pumps messages so the
	/// change shows before work begins.
	/// </summary>
	public void startProgress(int maximum)
	{
		showProgressControls(true);
		cmdConvert.Enabled = false;
		cmdCancel.Visible = true;
		prgProgress.Maximum = maximum;
		prgProgress.Minimum = 0;
		prgProgress.Value = 0;
		prgProgress.Refresh();
		Application.DoEvents();
	}

	public void endProgress()
	{
		showProgressControls(false);
		cmdConvert.Enabled = true;
		cmdCancel.Visible = false;
		Application.DoEvents();
	}

	public void setProgressMaximum(int maximum)
	{
		prgProgress.Maximum = maximum;
	}

	public void lblPass_updateStatus(string newText)
	{
		lblPass.Text = newText;
		lblPass.Refresh();
	}

	/// <summary>
	/// Long paths keep their tail after a "... " prefix. At a form width of 900 the limit is 104
	/// characters, so a 130-character path shows "... " and its last 104 characters.
	/// </summary>
	public void lblFile_updateFileName(string newText)
	{
		int maximumLength = widthLeftForPath;
		if (newText.Length > maximumLength)
		{
			this.lblFile.Text = "... " + newText.Substring(newText.Length - maximumLength);
		}
		else
		{
			this.lblFile.Text = newText;
		}

		this.lblFile.Refresh();
	}

	/// <summary>
	/// ProgressBar throws when Value is outside Minimum to Maximum; the exception is swallowed and
	/// the bar keeps its last value.
	/// </summary>
	public void prgProgress_updateValue(int newValue)
	{
		try
		{
			prgProgress.Value = newValue;
			prgProgress.Refresh();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Rough count of characters that fit beside the file label. Above 600 px it is (width - 220) /
	/// 6.5, truncated; from 301 to 600 it is (width - 220) / 7 with integer division, so 500 gives
	/// 40; otherwise 20. At the 890 px minimum form width it gives 103.
	/// </summary>
	private int widthLeftForPath
	{
		get
		{
			int answer;

			if (this.Width > 600)
			{
				answer = (int)((this.Width - 220) / 6.5);
			}
			else if (this.Width > 300)
			{
				answer = (this.Width - 220) / 7;
			}
			else
			{
				answer = 20;
			}

			return answer;
		}
	}

	/// <summary>
	/// Double-clicking an empty target box fills in a default: the source's folder plus " - " and
	/// the target language name. A project path uses its directory, a folder path is used as it is.
	/// </summary>
	private void txtTarget_DoubleClick(object sender, EventArgs e)
	{
		if (txtTarget.Text.Trim().TrimEnd('\\', '/', ' ').Length == 0)
		{
			if (App.hasProjectConversion && optConvertProject.Enabled && txtProjectSource.Text.Trim().Length > 0)
			{
				string projectPath = txtProjectSource.Text.Trim();
				if (StringHelper.endsWith(projectPath, -1, ".vbproj", false, false, false) || StringHelper.endsWith(projectPath, -1, ".csproj", false, false, false) || StringHelper.endsWith(projectPath, -1, ".sln", false, false, false))
				{
					if (File.Exists(projectPath))
					{
						txtTarget.Text = Path.GetDirectoryName(projectPath) + " - " + App.targetLanguageName;
					}
				}
				// The project branch returns even when nothing was filled in, so the folder branch
				// is not reached while the project box has text.
				return;
			}

			if (optConvertFolderFiles.Enabled && txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ').Length > 0)
			{
				string folderPath = txtFolderSource.Text.Trim().TrimEnd('\\', '/', ' ');
				if (Directory.Exists(folderPath))
				{
					txtTarget.Text = folderPath + " - " + App.targetLanguageName;
				}
			}
		}
	}

	/// <summary>
	/// Enables the chosen source row, sets project or folder availability to match, then calls
	/// defaultState, which empties the path boxes while tab 0 is selected.
	/// </summary>
	private void optConvertProject_CheckedChanged2()
	{
		if (App.hasProjectConversion)
		{
			bool isProject = this.optConvertProject.Checked;

			txtProjectSource.Enabled = isProject;
			cmdProjectBrowse.Enabled = isProject;

			txtFolderSource.Enabled = !isProject;
			cmdFolderBrowse.Enabled = !isProject;

			if (isProject)
			{
				projectConversionAvailable = true;
				folderConversionAvailable = false;
			}
			else
			{
				projectConversionAvailable = false;
				folderConversionAvailable = true;
			}

			defaultState();
		}
	}

	/// <summary>
	/// Leading U+FEFF byte-order marks are removed when reading. Writing non-empty text puts the
	/// caret at the start.
	/// </summary>
	public string sourceCodeText
	{
		get
		{
			return txtSourceCode.Text.TrimStart('\uFEFF');
		}
		set
		{
			txtSourceCode.Text = value;

			if (value.Length > 0)
			{
				txtSourceCode.SelectionStart = 0;
			}
		}
	}

	public string targetCodeText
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
	/// Text that is only whitespace counts as empty. Clear stays enabled while either pane has
	/// text. This method sets the two scroll items from the source pane;
	/// EnableTargetCodePaneControl then sets them from the target pane.
	/// </summary>
	private void EnableSourceCodePaneControl()
	{
		bool haveCode = this.txtSourceCode.Text.Trim().Length > 0;
		bool haveConverted = this.txtTargetCode.Text.Trim().Length > 0;

		tbConvert.Enabled = haveCode;
		mnuConvertSnippet.Enabled = haveCode;
		mnuSourceConvert.Enabled = haveCode;
		cmdConvertSnippet.Enabled = haveCode;
		mnuSourceSelectAll.Enabled = haveCode;
		mnuSourceCopyAll.Enabled = haveCode;
		mnuSourceClear.Enabled = haveCode;
		cmdClearSource.Enabled = haveCode;
		mnuClear.Enabled = haveCode || haveConverted;
		tbClear.Enabled = haveCode || haveConverted;
		mnuSourceFind.Enabled = haveCode;
		mnuScrollConvertedCodeToSamePosition.Enabled = haveCode;
		mnuScrollOriginalCodeToSamePosition.Enabled = haveCode;
		mnuSourceCopy.Enabled = haveCode;
		mnuSourceCut.Enabled = haveCode;
	}

	/// <summary>
	/// Every target-pane command follows whether the converted pane holds text other than
	/// whitespace.
	/// </summary>
	private void EnableTargetCodePaneControl()
	{
		bool haveConverted = this.txtTargetCode.Text.Trim().Length > 0;

		tbSave.Enabled = haveConverted;
		mnuSave.Enabled = haveConverted;
		mnuTargetSave.Enabled = haveConverted;
		cmdSaveSnippet.Enabled = haveConverted;
		mnuTargetCopyAll.Enabled = haveConverted;
		mnuTargetSelectAll.Enabled = haveConverted;
		tbCopyAllConvertedCode.Enabled = haveConverted;
		mnuCopyAllConvertedCodeViaMainMenu.Enabled = haveConverted;
		cmdCopyAll.Enabled = haveConverted;
		cmdClearTarget.Enabled = haveConverted;
		mnuTargetCopySelected.Enabled = haveConverted;
		mnuTargetClear.Enabled = haveConverted;
		mnuTargetFind.Enabled = haveConverted;
		mnuScrollOriginalCodeToSamePosition.Enabled = haveConverted;
		mnuScrollConvertedCodeToSamePosition.Enabled = haveConverted;
	}

	/// <summary>
	/// Only the Unicode text format is pasted, so rich formatting on the clipboard does not enter
	/// the source pane.
	/// </summary>
	private void pasteText()
	{
		var formatToObtain = DataFormats.GetFormat(DataFormats.UnicodeText);

		this.txtSourceCode.Paste(formatToObtain);
	}

	/// <summary>
	/// Searches the source pane when it has focus and the converted pane otherwise, including when
	/// neither has focus, as with a toolbar click.
	/// </summary>
	private void showFindDialog()
	{
		if (this.txtSourceCode.Focused)
		{
			sourceFinder.showFindDialog(TextPane.OriginalCode);
		}
		else
		{
			targetFinder.showFindDialog(TextPane.ConvertedCode);
		}

		updateFindAgainEnabling();
	}

	/// <summary>
	/// Both panes keep their selection visible (HideSelection is false), so the source selection is
	/// cleared when the target pane is entered.
	/// </summary>
	private void txtTargetCode_Enter(object sender, System.EventArgs e)
	{
		this.txtSourceCode.SelectionLength = 0;
	}

	private void mnuSourceConvert_Click(object sender, System.EventArgs e)
	{
		convertPasteCodeSnippet();
	}

	private void mnuSourceInsertFile_Click(object sender, System.EventArgs e)
	{
		OpenAnyOpenFileDialog();
	}

	/// <summary>
	/// Both panes are emptied, the clipboard is pasted into the source pane, and conversion starts
	/// only if the paste produced text.
	/// </summary>
	private void mnuSourceConvertFromClipboard_Click(object sender, System.EventArgs e)
	{
		this.txtTargetCode.Clear();
		EnableTargetCodePaneControl();
		this.txtSourceCode.Clear();
		pasteText();

		if (this.txtSourceCode.Text.Length > 0)
		{
			convertPasteCodeSnippet();
		}
	}

	private void mnuCancelConversion_Click(object sender, System.EventArgs e)
	{
		tasManager();
	}

	private void mnuSourceCopyAll_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Focus();
		this.txtSourceCode.SelectAll();
		this.txtSourceCode.Copy();
	}

	private void mnuSourceClear_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Clear();
		this.txtSourceCode.Focus();
	}

	private void mnuSourceFind_Click(object sender, System.EventArgs e)
	{
		sourceFinder.showFindDialog(TextPane.OriginalCode);
		updateFindAgainEnabling();
	}

	private void mnuScrollConvertedCodeToSamePosition_Click(object sender, System.EventArgs e)
	{
		MainSettings.scrollToSamePosition(txtSourceCode, txtTargetCode);
	}

	private void mnuSourceCut_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Cut();
	}

	private void mnuSourceCopy_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Copy();
	}

	private void mnuSourcePaste_Click(object sender, System.EventArgs e)
	{
		pasteText();
	}

	private void mnuSourceUndo_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Undo();
	}

	private void mnuTargetCopyAll_Click(object sender, System.EventArgs e)
	{
		copyAllConvertedCode();
	}

	private void mnuTargetClear_Click(object sender, System.EventArgs e)
	{
		this.txtTargetCode.Clear();
		EnableTargetCodePaneControl();
	}

	private void mnuTargetCopySelected_Click(object sender, System.EventArgs e)
	{
		this.txtTargetCode.Copy();
	}

	private void mnuTargetSave_Click(object sender, System.EventArgs e)
	{
		saveConvertedOutput();
	}

	private void saveConvertedOutput()
	{
		SnippetConversion.saveOutput("", this.txtTargetCode.Text);
	}

	private void mnuTargetFind_Click(object sender, System.EventArgs e)
	{
		targetFinder.showFindDialog(TextPane.ConvertedCode);
		updateFindAgainEnabling();
	}

	private void mnuScrollOriginalCodeToSamePosition_Click(object sender, System.EventArgs e)
	{
		MainSettings.scrollToSamePosition(txtTargetCode, txtSourceCode);
	}

	/// <summary>
	/// Cancels the tooltip once the source pane has text.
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
		exportOptions();
	}

	private void mnuImportOptions_Click(object sender, EventArgs e)
	{
		importOptions();
	}

	/// <summary>
	/// The current options must be saved to a file first; cancelling the save dialog stops the
	/// reset with a message.
	/// </summary>
	private void mnuBackupAndResetOptionsToDefault_Click(object sender, EventArgs e)
	{
		string fullPath = MainSettings.getSaveFileName("Save Existing " + App.ProductName + " Options", "", "", UserPreferences.lastOptionsFolder, App.ProductName.Replace('/', ' ') + ".opt", this);

		if (fullPath.Length == 0)
		{
			Notification.notify(this, "You must save your existing options before restoring the default settings.");
			return;
		}

		try
		{
			TorbeLio.backupAndResetOptions(fullPath);
		}
		catch (Exception ex)
		{
			Notification.notifyOfError(App.ProductName + " could not save the options file. Error: " + ex.Message + ".");
		}
	}

	/// <summary>
	/// A version that requires the nag screen comes first; otherwise licensed copies get the
	/// installer and the free edition gets the upgrade form.
	/// </summary>
	private void mnuUpdates_Click(object sender, System.EventArgs e)
	{
		if (App.isNagScreenRequiredVersion)
		{
			using (NagScreen nagScreen = new NagScreen(false))
			{
				nagScreen.ShowDialog(this);
			}
		}
		else if (! App.isFreeEdition)
		{
			using (InstallNewestVersionForm frmInstall = new InstallNewestVersionForm())
			{
				frmInstall.ShowDialog(this);
			}
		}
		else if (App.isFreeEdition)
		{
			using (FreeEditionUpgradeForm frmUpgrade = new FreeEditionUpgradeForm())
			{
				frmUpgrade.ShowDialog(this);
			}
		}
	}

	/// <summary>
	/// Asks App whether the converter is not responding; if the out flag comes back true, the user
	/// is told to end it with Task Manager.
	/// </summary>
	private void tasManager()
	{
		bool wasCancelled;
		App.checkIfNotResponding(out wasCancelled);
		if (wasCancelled)
		{
			Notification.notify("The converter is not responding - use the Task Manager to shut down the converter and contact " + App.CompanyName);
		}
	}

	/// <summary>
	/// One handler for the toolbar, matched by item reference. tbPurchase also has its own Click
	/// handler, and the options drop-down items have theirs.
	/// </summary>
	private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem == tbConvert)
		{
			convertCurrentTab();
		}
		else if (e.ClickedItem == tbCancel)
		{
			tasManager();
		}
		else if (e.ClickedItem == tbCopyAllConvertedCode)
		{
			copyAllConvertedCode();
		}
		else if (e.ClickedItem == tbHelp)
		{
			showHelpForCurrentTab();
		}
		else if (e.ClickedItem == tbClear)
		{
			defaultState();
		}
		else if (e.ClickedItem == tbPaste)
		{
			pasteText();
		}
		else if (e.ClickedItem == tbInsertFile)
		{
			OpenAnyOpenFileDialog();
		}
		else if (e.ClickedItem == tbSave)
		{
			saveConvertedOutput();
		}
		else if (e.ClickedItem == tbFind)
		{
			showFindDialog();
		}
		else if (e.ClickedItem == tbNewBuild)
		{
			// The new-build button follows the same order as mnuUpdates_Click, except that
			// licensed copies open the new-build web page.
			if (App.isNagScreenRequiredVersion)
			{
				using (NagScreen nagScreen = new NagScreen(false))
				{
					nagScreen.ShowDialog(this);
				}
			}
			else if (App.isFreeEdition)
			{
				using (FreeEditionUpgradeForm frmUpgrade = new FreeEditionUpgradeForm())
				{
					frmUpgrade.ShowDialog(this);
				}
			}
			else
			{
				MainSettings.openWebsite(ProductLinks.newBuildUrl);
			}
		}
	}

	private void mnuSave_Click(object sender, System.EventArgs e)
	{
		saveConvertedOutput();
	}

	private void mnuExit_Click(System.Object sender, System.EventArgs e)
	{
		Close();
	}

	private void mnuCut_Click(object sender, System.EventArgs e)
	{
		this.txtSourceCode.Cut();
	}

	/// <summary>
	/// Copies the source selection first, otherwise the target selection, and does nothing when
	/// neither pane has one.
	/// </summary>
	private void mnuCopy_Click(object sender, System.EventArgs e)
	{
		if (this.txtSourceCode.SelectionLength > 0)
		{
			this.txtSourceCode.Copy();
		}
		else if (this.txtTargetCode.SelectionLength > 0)
		{
			this.txtTargetCode.Copy();
		}
	}

	private void mnuPaste_Click(System.Object sender, System.EventArgs e)
	{
		pasteText();
	}

	private void mnuUndo_Click(System.Object sender, System.EventArgs e)
	{
		this.txtSourceCode.Undo();
	}

	private void mnuClear_Click(System.Object sender, System.EventArgs e)
	{
		defaultState();
	}

	private void mnuCopyAllConvertedCodeViaMainMenu_Click(System.Object sender, System.EventArgs e)
	{
		copyAllConvertedCode();
	}

	private void mnuInsertFile_Click(object sender, EventArgs e)
	{
		OpenAnyOpenFileDialog();
	}

	private void mnuFind_Click(System.Object sender, System.EventArgs e)
	{
		showFindDialog();
	}

	/// <summary>
	/// Repeats the search only in the pane that has focus; with neither focused it does nothing.
	/// </summary>
	private void mnuFindAgain_Click(System.Object sender, System.EventArgs e)
	{
		if (TextFinder.haveSearchText)
		{
			if (this.txtSourceCode.Focused)
			{
				sourceFinder.findNext();
			}
			else if (this.txtTargetCode.Focused)
			{
				targetFinder.findNext();
			}
		}
	}

	private void mnuConvertProject_Click(System.Object sender, System.EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}
	}

	private void mnuConvertFolder_Click(object sender, System.EventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		ConversionLauncher.convertProjectOrFolder(false);
	}

	private void mnuConvertSnippet_Click(object sender, System.EventArgs e)
	{
		convertPasteCodeSnippet();
	}

	private void mnuHelpContents_Click(System.Object sender, System.EventArgs e)
	{
		MainSettings.showHelp("");
	}

	private void mnuAbout_Click(System.Object sender, System.EventArgs e)
	{
		using (AboutDialog cpDialog = new AboutDialog(true))
		{
			cpDialog.ShowDialog(this);
		}
	}

	/// <summary>
	/// Passes true where cmdConvert passes false.
	/// </summary>
	private void mnuQuickFolderConvert_Click(object sender, System.EventArgs e)
	{
		ConversionLauncher.convertProjectOrFolder(true);
	}

	/// <summary>
	/// Fills the conversion group menu with the stored groups.
	/// </summary>
	public void SetUpGroupMenuItems()
	{
		// Rebuilds the group submenu from the stored groups on every call, all entries sharing one
		// handler, and disables it when there are none.
		if (App.hasProjectConversion && !App.isEnterpriseEdition && !App.isLabsEdition)
		{
			bool haveSome = false;
			mnuConvertGroup.DropDownItems.Clear();
			List<string> groups = TorbeLio.conversionGroups;
			for (int i = 0; i < groups.Count; i++)
			{
				mnuConvertGroup.DropDownItems.Add(groups[i], null, mnuGroupConvert_Clicked);
				haveSome = true;
			}
			mnuConvertGroup.Enabled = haveSome;
		}
	}

	private void mnuWebSite_Click(System.Object sender, System.EventArgs e)
	{
		MainSettings.openWebsite(ProductLinks.websiteUrl);
	}

	private void mnuContactSupport_Click(System.Object sender, System.EventArgs e)
	{
		// With UseShellExecute set, the shell opens the support address with its registered
		// handler instead of treating it as a program to run.
		System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ProductLinks.supportEmailUrl) {UseShellExecute = true});
	}

	private void tbPurchase_Click(System.Object sender, System.EventArgs e)
	{
		MainSettings.openWebsite(ProductLinks.purchaseUrl);
	}

	private void mnuPurchase_Click(System.Object sender, System.EventArgs e)
	{
		MainSettings.openWebsite(ProductLinks.purchaseUrl);
	}

	[System.Diagnostics.DebuggerHidden()]
	private void mnuUnlockPremiumEdition_Click(System.Object sender, System.EventArgs e)
	{
		using (EnterLicenseKey frmLKey = new EnterLicenseKey(false))
		{
			if (frmLKey.ShowDialog(this) == DialogResult.OK)
			{
				convertToPremiumDueToATrialLicense();
			}
		}
	}

	/// <summary>
	/// The purchase and unlock items are shown only in the free edition.
	/// </summary>
	private void setPurchaseVisibility()
	{
		tbPurchase.Visible = App.isFreeEdition;
		mnuPurchase.Visible = App.isFreeEdition;
		mnuUnlockPremiumEdition.Visible = App.isFreeEdition;
	}

	/// <summary>
	/// Stores the new split as a share of the tab width, for example 300 / 900 = 0.333, for
	/// adjustLayoutForTab to reuse.
	/// </summary>
	private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
	{
		sourcePaneWidthFraction = (double)(txtSourceCode.Width) / (double)(tabSnippet.ClientSize.Width);
	}

	/// <summary>
	/// The saved state ignores Minimized, and the saved bounds are taken only in Normal state;
	/// layout is adjusted only after the form has been shown.
	/// </summary>
	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);

		if (this.WindowState != FormWindowState.Minimized)
		{
			this.windowState = this.WindowState;
		}
		if (this.WindowState == FormWindowState.Normal)
		{
			this.left = this.Left;
			this.top = this.Top;
			this.width = this.Width;
			this.height = this.Height;
		}

		if (isMainFormShown)
		{
			adjustLayoutForTab();
			this.Invalidate();
		}
	}

	/// <summary>
	/// Tab 0 resizes the history columns. Tab 1 takes the pane width from the stored fraction, or
	/// on the first pass from the saved setting (defaulting to the current width), clamps it, then
	/// records the fraction of the clamped width. A saved 600 px on a 500 px tab becomes 450 px, a
	/// fraction of 0.9.
	/// </summary>
	private void adjustLayoutForTab()
	{
		if (!MainSettings.hide_UI && this.WindowState != FormWindowState.Minimized)
		{
			if (tabMain.SelectedIndex == 0)
			{
				if (historyColumnResizer != null)
				{
					historyColumnResizer.resizeColumns();
				}
			}
			else if (tabMain.SelectedIndex == 1)
			{
				int newSize;
				if (haveSourcePaneWidthFraction)
				{
					newSize = (int)(sourcePaneWidthFraction * tabSnippet.ClientSize.Width);
				}
				else
				{
					newSize = TorbeLio.getSetting_int(SOURCEPANE_WIDTH_SETTING, txtSourceCode.Width);
				}

				tabMain_Resize(newSize);

				if (!haveSourcePaneWidthFraction)
				{
					haveSourcePaneWidthFraction = true;
					sourcePaneWidthFraction = (double)(txtSourceCode.Width) / (double)(tabSnippet.ClientSize.Width);
				}
			}
		}
	}

	private void tabMain_Leave(System.Object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// Clears the remembered converted project path; in other editions nothing is stored, so
	/// nothing changes.
	/// </summary>
	public void resetLastProject()
	{
		if (App.isStandardEdition || App.isPremiumEdition)
		{
			this.lastProjectPath = "";
		}
	}

	/// <summary>
	/// Records the converted project and captions the launch link; conversion code calls it after a
	/// run.
	/// </summary>
	public void setLastProject(string projectPath, string projectPartDescription)
	{
		if (App.isStandardEdition || App.isPremiumEdition)
		{
			this.lastProjectPath = projectPath;
			this.linkLaunchConvertedProject.Text = projectPartDescription;
		}
	}

	public void setLastFolder(string folderPath)
	{
		this.lastFolderPath = folderPath;
	}

	private void mnuSourceFont_Click(object sender, System.EventArgs e)
	{
		chooseSourceFont();
	}

	/// <summary>
	/// A null result means the font dialog was cancelled. A new font is applied and saved for the
	/// next launch.
	/// </summary>
	private void chooseSourceFont()
	{
		Font newFont = TextFontDialog.chooseFont(txtSourceCode.Font, this);
		if (newFont != null && newFont != txtSourceCode.Font)
		{
			txtSourceCode.Font = newFont;
			TextFontDialog.saveSourceFont(newFont);
		}
	}

	private void mnuTargetFont_Click(object sender, System.EventArgs e)
	{
		chooseTargetFont();
	}

	/// <summary>
	/// Existing converted text is colour-coded again, so keyword and comment colours are laid down
	/// afresh with the new font.
	/// </summary>
	private void chooseTargetFont()
	{
		Font newFont = TextFontDialog.chooseFont(txtTargetCode.Font, this);
		if (newFont != null && newFont != txtTargetCode.Font)
		{
			txtTargetCode.Font = newFont;
			TextFontDialog.saveTargetFont(newFont);

			if (txtTargetCode.Text.Length > 0)
			{
				setColorCodedTargetText(txtTargetCode.Text);
			}
		}
	}

	/// <summary>
	/// Colours the converted pane with the target language's keywords and the shared keyword and
	/// comment colours.
	/// </summary>
	private void setColorCodedTargetText(string newText)
	{
		MainSettings.setColorCodedText(txtTargetCode, newText, CodeColors.keywordColor, CodeColors.commentColor, Keywords.targetKeywords, App.targetLanguageIdentifier);
	}

	private void mnuSourceSelectAll_Click(System.Object sender, System.EventArgs e)
	{
		this.txtSourceCode.SelectAll();
	}

	private void mnuTargetSelectAll_Click(System.Object sender, System.EventArgs e)
	{
		this.txtTargetCode.SelectAll();
	}

	/// <summary>
	/// DebuggerHidden keeps the debugger from stepping into these edition switches. Each flips the
	/// flag, then refreshes the purchase items and the title.
	/// </summary>
	[System.Diagnostics.DebuggerHidden()]
	public void convertToFreeEdition()
	{
		App.isFreeEdition = true;
		setPurchaseVisibility();
		SetApplicationTitle();
	}

	[System.Diagnostics.DebuggerHidden()]
	public void convertToPremiumDueToATrialLicense()
	{
		App.isFreeEdition = false;
		setPurchaseVisibility();
		SetApplicationTitle();
	}

	private void mnuLicenseAgreement_Click(System.Object sender, System.EventArgs e)
	{
		using (LicenseForm licenseForm = new LicenseForm(true))
		{
			licenseForm.ShowDialog(this);
		}
	}

	private void cmdInsertFile_Click(object sender, EventArgs e)
	{
		OpenAnyOpenFileDialog();
	}

	private void cmdConvertSnippet_Click(object sender, EventArgs e)
	{
		convertPasteCodeSnippet();
	}

	private void cmdSaveSnippet_Click(object sender, EventArgs e)
	{
		saveConvertedOutput();
	}

	private void cmdCopyAll_Click(object sender, EventArgs e)
	{
		copyAllConvertedCode();
	}

	private void cmdClearSource_Click(object sender, EventArgs e)
	{
		this.txtSourceCode.Clear();
		this.txtSourceCode.Focus();
	}

	private void cmdClearTarget_Click(object sender, EventArgs e)
	{
		this.txtTargetCode.Clear();
		EnableTargetCodePaneControl();
	}

	/// <summary>
	/// Re-enables the source-pane commands on every edit, paste or clear.
	/// </summary>
	private void txtSourceCode_TextChanged(object sender, EventArgs e)
	{
		EnableSourceCodePaneControl();
	}

	/// <summary>
	/// Accepts exactly one dropped path; more than one produces a message. A single path that is
	/// not an existing file, such as a folder, is ignored.
	/// </summary>
	private void frmMain_DragDrop(object sender, DragEventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
		if (droppedFiles.Length == 1)
		{
			string fullPath = Path.GetFullPath(droppedFiles[0]);
			if (File.Exists(fullPath))
			{
				string fileText;
				FilesMethods.getFormattedTextForFile(fullPath, out fileText);
				this.txtSourceCode.Text = fileText;

				string fullPathNoName = Path.GetDirectoryName(fullPath);
				string shortFileName = Path.GetFileName(fullPath);
				RecentFiles.lastFileFolder = fullPathNoName;
				SnippetConversion.convert(shortFileName, fullPathNoName, true);
			}
		}
		else
		{
			Notification.notify("Drag only single files at a time.");
		}
	}

	/// <summary>
	/// Shows the copy cursor only for file drops. During a conversion it returns without setting an
	/// effect.
	/// </summary>
	private void frmMain_DragEnter(object sender, DragEventArgs e)
	{
		if (MainSettings.isConverting)
		{
			return;
		}

		if (e.Data.GetDataPresent(DataFormats.FileDrop))
		{
			e.Effect = DragDropEffects.Copy;
		}
		else
		{
			e.Effect = DragDropEffects.None;
		}
	}

	/// <summary>
	/// Gives code outside the form access to the tray icon.
	/// </summary>
	public NotifyIcon trayIcon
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
	/// Even rows use the window colour and odd rows light blue. It runs after each sort, so the
	/// stripes follow the shown order, and BeginUpdate/EndUpdate avoids repainting row by row.
	/// </summary>
	private static void AlternateListViewColor(System.Windows.Forms.ListView lvView)
	{
		lvView.BeginUpdate();
		try
		{
			for (int i = 0; i < lvView.Items.Count; i++)
			{
				if (i % 2 == 0)
				{
					lvView.Items[i].BackColor = SystemColors.Window;
				}
				else
				{
					lvView.Items[i].BackColor = Color.LightBlue;
				}
			}
		}
		finally
		{
			lvView.EndUpdate();
		}
	}

	/// <summary>
	/// Disposes the container that owns the context menus, tooltip and tray icon, then the form's
	/// own controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
		this.tabMain = new System.Windows.Forms.TabControl();
		this.tabAggregate = new System.Windows.Forms.TabPage();
		this.optConvertFolderFiles = new System.Windows.Forms.RadioButton();
		this.optConvertProject = new System.Windows.Forms.RadioButton();
		this.txtProjectSource = new System.Windows.Forms.TextBox();
		this.cmdProjectBrowse = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.lblPass = new System.Windows.Forms.Label();
		this.cmdConvert = new System.Windows.Forms.Button();
		this.txtFolderSource = new System.Windows.Forms.TextBox();
		this.txtTarget = new System.Windows.Forms.TextBox();
		this.lblFile = new System.Windows.Forms.Label();
		this.lblProgress = new System.Windows.Forms.Label();
		this.cmdTargetBrowse = new System.Windows.Forms.Button();
		this.cmdFolderBrowse = new System.Windows.Forms.Button();
		this.prgProgress = new System.Windows.Forms.ProgressBar();
		this.lblSource = new System.Windows.Forms.Label();
		this.lblTarget = new System.Windows.Forms.Label();
		this.lblConversionHistory = new System.Windows.Forms.Label();
		this.lsvHistory = new System.Windows.Forms.ListView();
		this.columnAggregateSource = new System.Windows.Forms.ColumnHeader();
		this.columnAggregateTarget = new System.Windows.Forms.ColumnHeader();
		this.columnAggregateDate = new System.Windows.Forms.ColumnHeader();
		this.columnAggregateMessages = new System.Windows.Forms.ColumnHeader();
		this.ctxHistory = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuLaunchProject = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuViewDestinationFolder = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuRepeatConversion = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCompareConvertedCodeToOriginalCode = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConversionMessages = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuDeleteFromList = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuClearEntireList = new System.Windows.Forms.ToolStripMenuItem();
		this.linkLaunchConvertedProject = new System.Windows.Forms.LinkLabel();
		this.linkCompare = new System.Windows.Forms.LinkLabel();
		this.linkConversionMessages = new System.Windows.Forms.LinkLabel();
		this.linkViewTargetFolder = new System.Windows.Forms.LinkLabel();
		this.tabSnippet = new System.Windows.Forms.TabPage();
		this.cmdClearTarget = new System.Windows.Forms.Button();
		this.cmdClearSource = new System.Windows.Forms.Button();
		this.cmdCopyAll = new System.Windows.Forms.Button();
		this.cmdInsertFile = new System.Windows.Forms.Button();
		this.cmdSaveSnippet = new System.Windows.Forms.Button();
		this.cmdConvertSnippet = new System.Windows.Forms.Button();
		this.panSnippet = new System.Windows.Forms.Panel();
		this.txtTargetCode = new System.Windows.Forms.RichTextBox();
		this.ctxTargetRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuTargetSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetCopyAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTargetCopySelected = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetSave = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetFont = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuScrollOriginalCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
		this.splitter1 = new System.Windows.Forms.Splitter();
		this.txtSourceCode = new System.Windows.Forms.RichTextBox();
		this.ctxSourceRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuSourceConvert = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceInsertFile = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceConvertFromClipboard = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuCancelConversion = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceCopyAll = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSeparatorBeforeSamples = new System.Windows.Forms.ToolStripSeparator();
		this.mnuTests1 = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTests2 = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuTests3 = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSamples = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuScrollConvertedCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceFont = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuSourceCut = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceCopy = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourcePaste = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceUndo = new System.Windows.Forms.ToolStripMenuItem();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.menuStrip1 = new System.Windows.Forms.MenuStrip();
		this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuExportOptions = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuImportOptions = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuBackupAndResetOptionsToDefault = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopyAllConvertedCodeViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuInsertFile = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuOptionsHeader = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvert = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertProject = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertFolder = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertSnippet = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuQuickFolderConvert = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertGroup = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuMainMenuTests = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuPurchase = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUnlockPremiumEdition = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuUpdates = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuLicenseAgreement = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuWebSite = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuContactSupport = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCopyrights = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.tbConvert = new System.Windows.Forms.ToolStripButton();
		this.tbCancel = new System.Windows.Forms.ToolStripButton();
		this.tbPaste = new System.Windows.Forms.ToolStripButton();
		this.tbInsertFile = new System.Windows.Forms.ToolStripButton();
		this.tbCopyAllConvertedCode = new System.Windows.Forms.ToolStripButton();
		this.tbClear = new System.Windows.Forms.ToolStripButton();
		this.tbSave = new System.Windows.Forms.ToolStripButton();
		this.tbFind = new System.Windows.Forms.ToolStripButton();
		this.tbOptionsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
		this.tbHelp = new System.Windows.Forms.ToolStripButton();
		this.tbNewBuild = new System.Windows.Forms.ToolStripButton();
		this.tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.tbOutputLabel = new System.Windows.Forms.ToolStripLabel();
		this.cboOutputStructure = new System.Windows.Forms.ToolStripComboBox();
		this.tbPurchase = new System.Windows.Forms.ToolStripButton();
		this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
		this.tabMain.SuspendLayout();
		this.tabAggregate.SuspendLayout();
		this.ctxHistory.SuspendLayout();
		this.tabSnippet.SuspendLayout();
		this.panSnippet.SuspendLayout();
		this.ctxTargetRightClickMenu.SuspendLayout();
		this.ctxSourceRightClickMenu.SuspendLayout();
		this.menuStrip1.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.SuspendLayout();
		//
		// tabMain
		//
		this.tabMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabMain.Controls.Add(this.tabAggregate);
		this.tabMain.Controls.Add(this.tabSnippet);
		this.tabMain.Location = new System.Drawing.Point(12, 70);
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size(904, 494);
		this.tabMain.TabIndex = 0;
		this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
		//
		// tabAggregate
		//
		this.tabAggregate.BackColor = System.Drawing.SystemColors.Window;
		this.tabAggregate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabAggregate.Controls.Add(this.optConvertFolderFiles);
		this.tabAggregate.Controls.Add(this.optConvertProject);
		this.tabAggregate.Controls.Add(this.txtProjectSource);
		this.tabAggregate.Controls.Add(this.cmdProjectBrowse);
		this.tabAggregate.Controls.Add(this.cmdCancel);
		this.tabAggregate.Controls.Add(this.lblPass);
		this.tabAggregate.Controls.Add(this.cmdConvert);
		this.tabAggregate.Controls.Add(this.txtFolderSource);
		this.tabAggregate.Controls.Add(this.txtTarget);
		this.tabAggregate.Controls.Add(this.lblFile);
		this.tabAggregate.Controls.Add(this.lblProgress);
		this.tabAggregate.Controls.Add(this.cmdTargetBrowse);
		this.tabAggregate.Controls.Add(this.cmdFolderBrowse);
		this.tabAggregate.Controls.Add(this.prgProgress);
		this.tabAggregate.Controls.Add(this.lblSource);
		this.tabAggregate.Controls.Add(this.lblTarget);
		this.tabAggregate.Controls.Add(this.lblConversionHistory);
		this.tabAggregate.Controls.Add(this.lsvHistory);
		this.tabAggregate.Controls.Add(this.linkLaunchConvertedProject);
		this.tabAggregate.Controls.Add(this.linkCompare);
		this.tabAggregate.Controls.Add(this.linkConversionMessages);
		this.tabAggregate.Controls.Add(this.linkViewTargetFolder);
		this.tabAggregate.Location = new System.Drawing.Point(4, 32);
		this.tabAggregate.Name = "tabAggregate";
		this.tabAggregate.Size = new System.Drawing.Size(896, 458);
		this.tabAggregate.TabIndex = 0;
		this.tabAggregate.Text = "Project && Folder Converter";
		//
		// optConvertFolderFiles
		//
		this.optConvertFolderFiles.Location = new System.Drawing.Point(12, 46);
		this.optConvertFolderFiles.Name = "optConvertFolderFiles";
		this.optConvertFolderFiles.Size = new System.Drawing.Size(167, 24);
		this.optConvertFolderFiles.TabIndex = 3;
		this.optConvertFolderFiles.Text = "Folder:";
		this.optConvertFolderFiles.UseVisualStyleBackColor = true;
		//
		// optConvertProject
		//
		this.optConvertProject.Checked = true;
		this.optConvertProject.Location = new System.Drawing.Point(12, 12);
		this.optConvertProject.Name = "optConvertProject";
		this.optConvertProject.Size = new System.Drawing.Size(167, 24);
		this.optConvertProject.TabIndex = 0;
		this.optConvertProject.TabStop = true;
		this.optConvertProject.Text = "Project or solution:";
		this.optConvertProject.UseVisualStyleBackColor = true;
		//
		// txtProjectSource
		//
		this.txtProjectSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtProjectSource.Location = new System.Drawing.Point(185, 12);
		this.txtProjectSource.Name = "txtProjectSource";
		this.txtProjectSource.Size = new System.Drawing.Size(601, 27);
		this.txtProjectSource.TabIndex = 1;
		//
		// cmdProjectBrowse
		//
		this.cmdProjectBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.cmdProjectBrowse.BackColor = System.Drawing.SystemColors.Window;
		this.cmdProjectBrowse.Location = new System.Drawing.Point(794, 10);
		this.cmdProjectBrowse.Name = "cmdProjectBrowse";
		this.cmdProjectBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdProjectBrowse.TabIndex = 2;
		this.cmdProjectBrowse.Text = "&Browse...";
		this.toolTip1.SetToolTip(this.cmdProjectBrowse, "Search for a project or solution");
		this.cmdProjectBrowse.UseVisualStyleBackColor = false;
		//
		// cmdCancel
		//
		this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.cmdCancel.BackColor = System.Drawing.SystemColors.Window;
		this.cmdCancel.Location = new System.Drawing.Point(794, 146);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 15;
		this.cmdCancel.Text = "Cancel";
		this.toolTip1.SetToolTip(this.cmdCancel, "Cancel the current conversion");
		this.cmdCancel.UseVisualStyleBackColor = false;
		this.cmdCancel.Visible = false;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// lblPass
		//
		this.lblPass.Location = new System.Drawing.Point(12, 151);
		this.lblPass.Name = "lblPass";
		this.lblPass.Size = new System.Drawing.Size(122, 20);
		this.lblPass.TabIndex = 13;
		//
		// cmdConvert
		//
		this.cmdConvert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.cmdConvert.BackColor = System.Drawing.SystemColors.Window;
		this.cmdConvert.Location = new System.Drawing.Point(794, 112);
		this.cmdConvert.Name = "cmdConvert";
		this.cmdConvert.Size = new System.Drawing.Size(90, 32);
		this.cmdConvert.TabIndex = 12;
		this.cmdConvert.Text = "Con&vert";
		this.cmdConvert.UseVisualStyleBackColor = false;
		this.cmdConvert.Click += new System.EventHandler(this.cmdConvert_Click);
		//
		// txtFolderSource
		//
		this.txtFolderSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtFolderSource.Location = new System.Drawing.Point(185, 46);
		this.txtFolderSource.Name = "txtFolderSource";
		this.txtFolderSource.Size = new System.Drawing.Size(601, 27);
		this.txtFolderSource.TabIndex = 5;
		//
		// txtTarget
		//
		this.txtTarget.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtTarget.Location = new System.Drawing.Point(185, 80);
		this.txtTarget.Name = "txtTarget";
		this.txtTarget.Size = new System.Drawing.Size(601, 27);
		this.txtTarget.TabIndex = 8;
		this.txtTarget.DoubleClick += new System.EventHandler(this.txtTarget_DoubleClick);
		//
		// lblFile
		//
		this.lblFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lblFile.Location = new System.Drawing.Point(140, 151);
		this.lblFile.Name = "lblFile";
		this.lblFile.Size = new System.Drawing.Size(646, 20);
		this.lblFile.TabIndex = 14;
		this.lblFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		// lblProgress
		//
		this.lblProgress.Location = new System.Drawing.Point(12, 116);
		this.lblProgress.Name = "lblProgress";
		this.lblProgress.Size = new System.Drawing.Size(169, 20);
		this.lblProgress.TabIndex = 10;
		this.lblProgress.Text = "Progress:";
		//
		// cmdTargetBrowse
		//
		this.cmdTargetBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.cmdTargetBrowse.BackColor = System.Drawing.SystemColors.Window;
		this.cmdTargetBrowse.Location = new System.Drawing.Point(794, 78);
		this.cmdTargetBrowse.Name = "cmdTargetBrowse";
		this.cmdTargetBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdTargetBrowse.TabIndex = 9;
		this.cmdTargetBrowse.Text = "B&rowse...";
		this.toolTip1.SetToolTip(this.cmdTargetBrowse, "Search for an output folder");
		this.cmdTargetBrowse.UseVisualStyleBackColor = false;
		this.cmdTargetBrowse.Click += new System.EventHandler(this.cmdTargetBrowse_Click);
		//
		// cmdFolderBrowse
		//
		this.cmdFolderBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.cmdFolderBrowse.BackColor = System.Drawing.SystemColors.Window;
		this.cmdFolderBrowse.Location = new System.Drawing.Point(794, 44);
		this.cmdFolderBrowse.Name = "cmdFolderBrowse";
		this.cmdFolderBrowse.Size = new System.Drawing.Size(90, 32);
		this.cmdFolderBrowse.TabIndex = 6;
		this.cmdFolderBrowse.Text = "&Browse...";
		this.toolTip1.SetToolTip(this.cmdFolderBrowse, "Search for a folder to convert");
		this.cmdFolderBrowse.UseVisualStyleBackColor = false;
		this.cmdFolderBrowse.Click += new System.EventHandler(this.cmdFolderBrowse_Click);
		//
		// prgProgress
		//
		this.prgProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.prgProgress.Location = new System.Drawing.Point(185, 114);
		this.prgProgress.Name = "prgProgress";
		this.prgProgress.Size = new System.Drawing.Size(601, 27);
		this.prgProgress.TabIndex = 11;
		//
		// lblSource
		//
		this.lblSource.Location = new System.Drawing.Point(12, 48);
		this.lblSource.Name = "lblSource";
		this.lblSource.Size = new System.Drawing.Size(169, 20);
		this.lblSource.TabIndex = 4;
		this.lblSource.Text = "<source>";
		//
		// lblTarget
		//
		this.lblTarget.Location = new System.Drawing.Point(12, 82);
		this.lblTarget.Name = "lblTarget";
		this.lblTarget.Size = new System.Drawing.Size(169, 20);
		this.lblTarget.TabIndex = 7;
		this.lblTarget.Text = "<target>";
		//
		// lblConversionHistory
		//
		this.lblConversionHistory.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lblConversionHistory.Location = new System.Drawing.Point(12, 213);
		this.lblConversionHistory.Name = "lblConversionHistory";
		this.lblConversionHistory.Size = new System.Drawing.Size(203, 20);
		this.lblConversionHistory.TabIndex = 20;
		this.lblConversionHistory.Text = "Conversion history:";
		//
		// lsvHistory
		//
		this.lsvHistory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lsvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnAggregateSource, this.columnAggregateTarget, this.columnAggregateDate, this.columnAggregateMessages});
		this.lsvHistory.ContextMenuStrip = this.ctxHistory;
		this.lsvHistory.FullRowSelect = true;
		this.lsvHistory.Location = new System.Drawing.Point(12, 238);
		this.lsvHistory.Name = "lsvHistory";
		this.lsvHistory.Size = new System.Drawing.Size(869, 210);
		this.lsvHistory.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvHistory.TabIndex = 21;
		this.lsvHistory.UseCompatibleStateImageBehavior = false;
		this.lsvHistory.View = System.Windows.Forms.View.Details;
		this.lsvHistory.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lsvHistory_ColumnClick);
		this.lsvHistory.DoubleClick += new System.EventHandler(this.lsvHistory_DoubleClick);
		//
		// columnAggregateSource
		//
		this.columnAggregateSource.Text = "Source";
		this.columnAggregateSource.Width = 245;
		//
		// columnAggregateTarget
		//
		this.columnAggregateTarget.Text = "Destination";
		this.columnAggregateTarget.Width = 245;
		//
		// columnAggregateDate
		//
		this.columnAggregateDate.Text = "Date Converted";
		this.columnAggregateDate.Width = 120;
		//
		// columnAggregateMessages
		//
		this.columnAggregateMessages.Text = "Original Messages";
		this.columnAggregateMessages.Width = 220;
		//
		// ctxHistory
		//
		this.ctxHistory.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuLaunchProject, this.mnuViewDestinationFolder, this.mnuRepeatConversion, this.mnuCompareConvertedCodeToOriginalCode, this.mnuConversionMessages, this.mnuDeleteFromList, this.mnuClearEntireList});
		this.ctxHistory.Name = "contextMenuStrip1";
		this.ctxHistory.Size = new System.Drawing.Size(335, 172);
		this.ctxHistory.Opening += new System.ComponentModel.CancelEventHandler(this.ctxHistory_Opening);
		//
		// mnuLaunchProject
		//
		this.mnuLaunchProject.Name = "mnuLaunchProject";
		this.mnuLaunchProject.Size = new System.Drawing.Size(334, 24);
		this.mnuLaunchProject.Text = "&Launch Converted Project";
		//
		// mnuViewDestinationFolder
		//
		this.mnuViewDestinationFolder.Name = "mnuViewDestinationFolder";
		this.mnuViewDestinationFolder.Size = new System.Drawing.Size(334, 24);
		this.mnuViewDestinationFolder.Text = "&View Target Folder...";
		this.mnuViewDestinationFolder.Click += new System.EventHandler(this.mnuViewDestinationFolder_Click);
		//
		// mnuRepeatConversion
		//
		this.mnuRepeatConversion.Name = "mnuRepeatConversion";
		this.mnuRepeatConversion.Size = new System.Drawing.Size(334, 24);
		this.mnuRepeatConversion.Text = "&Repeat this Conversion";
		this.mnuRepeatConversion.Click += new System.EventHandler(this.mnuRepeatConversion_Click);
		//
		// mnuCompareConvertedCodeToOriginalCode
		//
		this.mnuCompareConvertedCodeToOriginalCode.Name = "mnuCompareConvertedCodeToOriginalCode";
		this.mnuCompareConvertedCodeToOriginalCode.Size = new System.Drawing.Size(334, 24);
		this.mnuCompareConvertedCodeToOriginalCode.Text = "&Compare Converted Code to Original...";
		//
		// mnuConversionMessages
		//
		this.mnuConversionMessages.Name = "mnuConversionMessages";
		this.mnuConversionMessages.Size = new System.Drawing.Size(334, 24);
		this.mnuConversionMessages.Text = "Remaining Conversion &Messages...";
		this.mnuConversionMessages.Click += new System.EventHandler(this.mnuConversionMessages_Click);
		//
		// mnuDeleteFromList
		//
		this.mnuDeleteFromList.Name = "mnuDeleteFromList";
		this.mnuDeleteFromList.Size = new System.Drawing.Size(334, 24);
		this.mnuDeleteFromList.Text = "Remove from this List";
		this.mnuDeleteFromList.Click += new System.EventHandler(this.mnuDeleteFromList_Click);
		//
		// mnuClearEntireList
		//
		this.mnuClearEntireList.Name = "mnuClearEntireList";
		this.mnuClearEntireList.Size = new System.Drawing.Size(334, 24);
		this.mnuClearEntireList.Text = "Clear Entire List";
		this.mnuClearEntireList.Click += new System.EventHandler(this.mnuClearEntireList_Click);
		//
		// linkLaunchConvertedProject
		//
		this.linkLaunchConvertedProject.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.linkLaunchConvertedProject.Enabled = false;
		this.linkLaunchConvertedProject.Location = new System.Drawing.Point(228, 185);
		this.linkLaunchConvertedProject.Name = "linkLaunchConvertedProject";
		this.linkLaunchConvertedProject.Size = new System.Drawing.Size(235, 20);
		this.linkLaunchConvertedProject.TabIndex = 17;
		this.linkLaunchConvertedProject.TabStop = true;
		this.linkLaunchConvertedProject.Text = "Launch converted project";
		//
		// linkCompare
		//
		this.linkCompare.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.linkCompare.Enabled = false;
		this.linkCompare.Location = new System.Drawing.Point(473, 185);
		this.linkCompare.Name = "linkCompare";
		this.linkCompare.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.linkCompare.Size = new System.Drawing.Size(290, 20);
		this.linkCompare.TabIndex = 18;
		this.linkCompare.TabStop = true;
		this.linkCompare.Text = "Compare converted code to original";
		this.linkCompare.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCompare_LinkClicked);
		//
		// linkConversionMessages
		//
		this.linkConversionMessages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.linkConversionMessages.Enabled = false;
		this.linkConversionMessages.Location = new System.Drawing.Point(771, 185);
		this.linkConversionMessages.Name = "linkConversionMessages";
		this.linkConversionMessages.Size = new System.Drawing.Size(112, 20);
		this.linkConversionMessages.TabIndex = 19;
		this.linkConversionMessages.TabStop = true;
		this.linkConversionMessages.Text = "Messages";
		this.linkConversionMessages.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.linkConversionMessages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkConversionMessages_LinkClicked);
		//
		// linkViewTargetFolder
		//
		this.linkViewTargetFolder.Enabled = false;
		this.linkViewTargetFolder.Location = new System.Drawing.Point(12, 185);
		this.linkViewTargetFolder.Name = "linkViewTargetFolder";
		this.linkViewTargetFolder.Size = new System.Drawing.Size(184, 20);
		this.linkViewTargetFolder.TabIndex = 16;
		this.linkViewTargetFolder.TabStop = true;
		this.linkViewTargetFolder.Text = "View target folder";
		this.linkViewTargetFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewTargetFolder_LinkClicked);
		//
		// tabSnippet
		//
		this.tabSnippet.BackColor = System.Drawing.SystemColors.Window;
		this.tabSnippet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabSnippet.Controls.Add(this.cmdClearTarget);
		this.tabSnippet.Controls.Add(this.cmdClearSource);
		this.tabSnippet.Controls.Add(this.cmdCopyAll);
		this.tabSnippet.Controls.Add(this.cmdInsertFile);
		this.tabSnippet.Controls.Add(this.cmdSaveSnippet);
		this.tabSnippet.Controls.Add(this.cmdConvertSnippet);
		this.tabSnippet.Controls.Add(this.panSnippet);
		this.tabSnippet.Location = new System.Drawing.Point(4, 32);
		this.tabSnippet.Name = "tabSnippet";
		this.tabSnippet.Size = new System.Drawing.Size(896, 458);
		this.tabSnippet.TabIndex = 1;
		this.tabSnippet.Text = "File && Snippet Converter";
		//
		// cmdClearTarget
		//
		this.cmdClearTarget.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdClearTarget.BackColor = System.Drawing.SystemColors.Window;
		this.cmdClearTarget.Location = new System.Drawing.Point(604, 418);
		this.cmdClearTarget.Name = "cmdClearTarget";
		this.cmdClearTarget.Size = new System.Drawing.Size(90, 32);
		this.cmdClearTarget.TabIndex = 6;
		this.cmdClearTarget.Text = "Clea&r";
		this.cmdClearTarget.UseVisualStyleBackColor = false;
		this.cmdClearTarget.Click += new System.EventHandler(this.cmdClearTarget_Click);
		//
		// cmdClearSource
		//
		this.cmdClearSource.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdClearSource.BackColor = System.Drawing.SystemColors.Window;
		this.cmdClearSource.Location = new System.Drawing.Point(9, 418);
		this.cmdClearSource.Name = "cmdClearSource";
		this.cmdClearSource.Size = new System.Drawing.Size(90, 32);
		this.cmdClearSource.TabIndex = 3;
		this.cmdClearSource.Text = "C&lear";
		this.cmdClearSource.UseVisualStyleBackColor = false;
		this.cmdClearSource.Click += new System.EventHandler(this.cmdClearSource_Click);
		//
		// cmdCopyAll
		//
		this.cmdCopyAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdCopyAll.BackColor = System.Drawing.SystemColors.Window;
		this.cmdCopyAll.Location = new System.Drawing.Point(699, 418);
		this.cmdCopyAll.Name = "cmdCopyAll";
		this.cmdCopyAll.Size = new System.Drawing.Size(90, 32);
		this.cmdCopyAll.TabIndex = 7;
		this.cmdCopyAll.Text = "Copy &All";
		this.toolTip1.SetToolTip(this.cmdCopyAll, "Copy the converted code to the clipboard");
		this.cmdCopyAll.UseVisualStyleBackColor = false;
		this.cmdCopyAll.Click += new System.EventHandler(this.cmdCopyAll_Click);
		//
		// cmdInsertFile
		//
		this.cmdInsertFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdInsertFile.BackColor = System.Drawing.SystemColors.Window;
		this.cmdInsertFile.Location = new System.Drawing.Point(104, 418);
		this.cmdInsertFile.Name = "cmdInsertFile";
		this.cmdInsertFile.Size = new System.Drawing.Size(110, 32);
		this.cmdInsertFile.TabIndex = 4;
		this.cmdInsertFile.Text = "&Insert File...";
		this.toolTip1.SetToolTip(this.cmdInsertFile, "Find a file to convert");
		this.cmdInsertFile.UseVisualStyleBackColor = false;
		this.cmdInsertFile.Click += new System.EventHandler(this.cmdInsertFile_Click);
		//
		// cmdSaveSnippet
		//
		this.cmdSaveSnippet.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdSaveSnippet.BackColor = System.Drawing.SystemColors.Window;
		this.cmdSaveSnippet.Location = new System.Drawing.Point(794, 418);
		this.cmdSaveSnippet.Name = "cmdSaveSnippet";
		this.cmdSaveSnippet.Size = new System.Drawing.Size(90, 32);
		this.cmdSaveSnippet.TabIndex = 8;
		this.cmdSaveSnippet.Text = "&Save...";
		this.toolTip1.SetToolTip(this.cmdSaveSnippet, "Save the converted code to a file");
		this.cmdSaveSnippet.UseVisualStyleBackColor = false;
		this.cmdSaveSnippet.Click += new System.EventHandler(this.cmdSaveSnippet_Click);
		//
		// cmdConvertSnippet
		//
		this.cmdConvertSnippet.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdConvertSnippet.BackColor = System.Drawing.SystemColors.Window;
		this.cmdConvertSnippet.Location = new System.Drawing.Point(219, 418);
		this.cmdConvertSnippet.Name = "cmdConvertSnippet";
		this.cmdConvertSnippet.Size = new System.Drawing.Size(90, 32);
		this.cmdConvertSnippet.TabIndex = 5;
		this.cmdConvertSnippet.Text = "Con&vert";
		this.cmdConvertSnippet.UseVisualStyleBackColor = false;
		this.cmdConvertSnippet.Click += new System.EventHandler(this.cmdConvertSnippet_Click);
		//
		// panSnippet
		//
		this.panSnippet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.panSnippet.Controls.Add(this.txtTargetCode);
		this.panSnippet.Controls.Add(this.splitter1);
		this.panSnippet.Controls.Add(this.txtSourceCode);
		this.panSnippet.Location = new System.Drawing.Point(0, 0);
		this.panSnippet.Name = "panSnippet";
		this.panSnippet.Size = new System.Drawing.Size(894, 409);
		this.panSnippet.TabIndex = 0;
		//
		// txtTargetCode
		//
		this.txtTargetCode.BackColor = System.Drawing.SystemColors.Window;
		this.txtTargetCode.ContextMenuStrip = this.ctxTargetRightClickMenu;
		this.txtTargetCode.DetectUrls = false;
		this.txtTargetCode.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtTargetCode.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtTargetCode.HideSelection = false;
		this.txtTargetCode.Location = new System.Drawing.Point(429, 0);
		this.txtTargetCode.MaxLength = 10000000;
		this.txtTargetCode.Name = "txtTargetCode";
		this.txtTargetCode.ReadOnly = true;
		this.txtTargetCode.Size = new System.Drawing.Size(465, 409);
		this.txtTargetCode.TabIndex = 2;
		this.txtTargetCode.Text = "";
		this.toolTip1.SetToolTip(this.txtTargetCode, "The converted output will appear here");
		this.txtTargetCode.WordWrap = false;
		this.txtTargetCode.Enter += new System.EventHandler(this.txtTargetCode_Enter);
		//
		// ctxTargetRightClickMenu
		//
		this.ctxTargetRightClickMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxTargetRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuTargetSelectAll, this.mnuTargetCopyAll, this.mnuTargetClear, this.mnuTargetCopySelected, this.toolStripSeparator2, this.mnuTargetSave, this.toolStripSeparator18, this.mnuTargetFont, this.toolStripSeparator3, this.mnuTargetFind, this.mnuScrollOriginalCodeToSamePosition});
		this.ctxTargetRightClickMenu.Name = "contextMenuStrip1";
		this.ctxTargetRightClickMenu.Size = new System.Drawing.Size(381, 230);
		//
		// mnuTargetSelectAll
		//
		this.mnuTargetSelectAll.Name = "mnuTargetSelectAll";
		this.mnuTargetSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
		this.mnuTargetSelectAll.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetSelectAll.Text = "Select All";
		this.mnuTargetSelectAll.Click += new System.EventHandler(this.mnuTargetSelectAll_Click);
		//
		// mnuTargetCopyAll
		//
		this.mnuTargetCopyAll.Image = (System.Drawing.Image)resources.GetObject("mnuTargetCopyAll.Image");
		this.mnuTargetCopyAll.Name = "mnuTargetCopyAll";
		this.mnuTargetCopyAll.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetCopyAll.Text = "Copy &All";
		this.mnuTargetCopyAll.Click += new System.EventHandler(this.mnuTargetCopyAll_Click);
		//
		// mnuTargetClear
		//
		this.mnuTargetClear.Image = (System.Drawing.Image)resources.GetObject("mnuTargetClear.Image");
		this.mnuTargetClear.Name = "mnuTargetClear";
		this.mnuTargetClear.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetClear.Text = "C&lear";
		this.mnuTargetClear.Click += new System.EventHandler(this.mnuTargetClear_Click);
		//
		// mnuTargetCopySelected
		//
		this.mnuTargetCopySelected.Name = "mnuTargetCopySelected";
		this.mnuTargetCopySelected.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
		this.mnuTargetCopySelected.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetCopySelected.Text = "&Copy Selected Text";
		this.mnuTargetCopySelected.Click += new System.EventHandler(this.mnuTargetCopySelected_Click);
		//
		// toolStripSeparator2
		//
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(377, 6);
		//
		// mnuTargetSave
		//
		this.mnuTargetSave.Image = (System.Drawing.Image)resources.GetObject("mnuTargetSave.Image");
		this.mnuTargetSave.Name = "mnuTargetSave";
		this.mnuTargetSave.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
		this.mnuTargetSave.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetSave.Text = "&Save...";
		this.mnuTargetSave.Click += new System.EventHandler(this.mnuTargetSave_Click);
		//
		// toolStripSeparator18
		//
		this.toolStripSeparator18.Name = "toolStripSeparator18";
		this.toolStripSeparator18.Size = new System.Drawing.Size(377, 6);
		//
		// mnuTargetFont
		//
		this.mnuTargetFont.Image = (System.Drawing.Image)resources.GetObject("mnuTargetFont.Image");
		this.mnuTargetFont.Name = "mnuTargetFont";
		this.mnuTargetFont.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
		this.mnuTargetFont.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetFont.Text = "F&ont...";
		this.mnuTargetFont.Click += new System.EventHandler(this.mnuTargetFont_Click);
		//
		// toolStripSeparator3
		//
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(377, 6);
		//
		// mnuTargetFind
		//
		this.mnuTargetFind.Image = (System.Drawing.Image)resources.GetObject("mnuTargetFind.Image");
		this.mnuTargetFind.Name = "mnuTargetFind";
		this.mnuTargetFind.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
		this.mnuTargetFind.Size = new System.Drawing.Size(380, 26);
		this.mnuTargetFind.Text = "&Find...";
		this.mnuTargetFind.Click += new System.EventHandler(this.mnuTargetFind_Click);
		//
		// mnuScrollOriginalCodeToSamePosition
		//
		this.mnuScrollOriginalCodeToSamePosition.Name = "mnuScrollOriginalCodeToSamePosition";
		this.mnuScrollOriginalCodeToSamePosition.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
		this.mnuScrollOriginalCodeToSamePosition.Size = new System.Drawing.Size(380, 26);
		this.mnuScrollOriginalCodeToSamePosition.Text = "Sc&roll Original Code to Same Position";
		this.mnuScrollOriginalCodeToSamePosition.Click += new System.EventHandler(this.mnuScrollOriginalCodeToSamePosition_Click);
		//
		// splitter1
		//
		this.splitter1.BackColor = System.Drawing.SystemColors.Control;
		this.splitter1.Location = new System.Drawing.Point(425, 0);
		this.splitter1.MinExtra = SOURCEPANE_MINIMUM_WIDTH;
		this.splitter1.MinSize = SOURCEPANE_MINIMUM_WIDTH;
		this.splitter1.Name = "splitter1";
		this.splitter1.Size = new System.Drawing.Size(4, 409);
		this.splitter1.TabIndex = 46;
		this.splitter1.TabStop = false;
		this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
		//
		// txtSourceCode
		//
		this.txtSourceCode.AcceptsTab = true;
		this.txtSourceCode.BackColor = System.Drawing.SystemColors.Window;
		this.txtSourceCode.ContextMenuStrip = this.ctxSourceRightClickMenu;
		this.txtSourceCode.DetectUrls = false;
		this.txtSourceCode.Dock = System.Windows.Forms.DockStyle.Left;
		this.txtSourceCode.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtSourceCode.HideSelection = false;
		this.txtSourceCode.Location = new System.Drawing.Point(0, 0);
		this.txtSourceCode.MaxLength = 10000000;
		this.txtSourceCode.Name = "txtSourceCode";
		this.txtSourceCode.Size = new System.Drawing.Size(425, 409);
		this.txtSourceCode.TabIndex = 1;
		this.txtSourceCode.Text = "";
		this.toolTip1.SetToolTip(this.txtSourceCode, "Enter code to convert here");
		this.txtSourceCode.WordWrap = false;
		this.txtSourceCode.TextChanged += new System.EventHandler(this.txtSourceCode_TextChanged);
		//
		// ctxSourceRightClickMenu
		//
		this.ctxSourceRightClickMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxSourceRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuSourceConvert, this.mnuSourceInsertFile, this.mnuSourceConvertFromClipboard, this.toolStripSeparator12, this.mnuCancelConversion, this.toolStripSeparator4, this.mnuSourceSelectAll, this.mnuSourceCopyAll, this.mnuSourceClear, this.mnuSeparatorBeforeSamples, this.mnuTests1, this.mnuTests2, this.mnuTests3, this.mnuSamples, this.toolStripSeparator14, this.mnuSourceFind, this.mnuScrollConvertedCodeToSamePosition, this.toolStripSeparator6, this.mnuSourceFont, this.toolStripSeparator16, this.mnuSourceCut, this.mnuSourceCopy, this.mnuSourcePaste, this.mnuSourceUndo});
		this.ctxSourceRightClickMenu.Name = "ctxSourceRightClickMenu";
		this.ctxSourceRightClickMenu.Size = new System.Drawing.Size(396, 508);
		//
		// mnuSourceConvert
		//
		this.mnuSourceConvert.Image = (System.Drawing.Image)resources.GetObject("mnuSourceConvert.Image");
		this.mnuSourceConvert.Name = "mnuSourceConvert";
		this.mnuSourceConvert.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
		this.mnuSourceConvert.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceConvert.Text = "Con&vert Snippet";
		this.mnuSourceConvert.Click += new System.EventHandler(this.mnuSourceConvert_Click);
		//
		// mnuSourceInsertFile
		//
		this.mnuSourceInsertFile.Image = (System.Drawing.Image)resources.GetObject("mnuSourceInsertFile.Image");
		this.mnuSourceInsertFile.Name = "mnuSourceInsertFile";
		this.mnuSourceInsertFile.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceInsertFile.Text = "&Insert && Convert File...";
		this.mnuSourceInsertFile.Click += new System.EventHandler(this.mnuSourceInsertFile_Click);
		//
		// mnuSourceConvertFromClipboard
		//
		this.mnuSourceConvertFromClipboard.Name = "mnuSourceConvertFromClipboard";
		this.mnuSourceConvertFromClipboard.ShortcutKeys = System.Windows.Forms.Keys.F5;
		this.mnuSourceConvertFromClipboard.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceConvertFromClipboard.Text = "Co&nvert from Clipboard";
		this.mnuSourceConvertFromClipboard.Click += new System.EventHandler(this.mnuSourceConvertFromClipboard_Click);
		//
		// toolStripSeparator12
		//
		this.toolStripSeparator12.Name = "toolStripSeparator12";
		this.toolStripSeparator12.Size = new System.Drawing.Size(392, 6);
		//
		// mnuCancelConversion
		//
		this.mnuCancelConversion.Enabled = false;
		this.mnuCancelConversion.Image = (System.Drawing.Image)resources.GetObject("mnuCancelConversion.Image");
		this.mnuCancelConversion.Name = "mnuCancelConversion";
		this.mnuCancelConversion.Size = new System.Drawing.Size(395, 26);
		this.mnuCancelConversion.Text = "Cancel the Conversion";
		this.mnuCancelConversion.Click += new System.EventHandler(this.mnuCancelConversion_Click);
		//
		// toolStripSeparator4
		//
		this.toolStripSeparator4.Name = "toolStripSeparator4";
		this.toolStripSeparator4.Size = new System.Drawing.Size(392, 6);
		//
		// mnuSourceSelectAll
		//
		this.mnuSourceSelectAll.Name = "mnuSourceSelectAll";
		this.mnuSourceSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
		this.mnuSourceSelectAll.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceSelectAll.Text = "Select All";
		this.mnuSourceSelectAll.Click += new System.EventHandler(this.mnuSourceSelectAll_Click);
		//
		// mnuSourceCopyAll
		//
		this.mnuSourceCopyAll.Name = "mnuSourceCopyAll";
		this.mnuSourceCopyAll.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCopyAll.Text = "Copy &All";
		this.mnuSourceCopyAll.Click += new System.EventHandler(this.mnuSourceCopyAll_Click);
		//
		// mnuSourceClear
		//
		this.mnuSourceClear.Image = (System.Drawing.Image)resources.GetObject("mnuSourceClear.Image");
		this.mnuSourceClear.Name = "mnuSourceClear";
		this.mnuSourceClear.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceClear.Text = "C&lear";
		this.mnuSourceClear.Click += new System.EventHandler(this.mnuSourceClear_Click);
		//
		// mnuSeparatorBeforeSamples
		//
		this.mnuSeparatorBeforeSamples.Name = "mnuSeparatorBeforeSamples";
		this.mnuSeparatorBeforeSamples.Size = new System.Drawing.Size(392, 6);
		//
		// mnuTests1
		//
		this.mnuTests1.Name = "mnuTests1";
		this.mnuTests1.Size = new System.Drawing.Size(395, 26);
		this.mnuTests1.Text = "Tests1";
		this.mnuTests1.Visible = false;
		//
		// mnuTests2
		//
		this.mnuTests2.Name = "mnuTests2";
		this.mnuTests2.Size = new System.Drawing.Size(395, 26);
		this.mnuTests2.Text = "Tests2";
		this.mnuTests2.Visible = false;
		//
		// mnuTests3
		//
		this.mnuTests3.Name = "mnuTests3";
		this.mnuTests3.Size = new System.Drawing.Size(395, 26);
		this.mnuTests3.Text = "Tests3";
		//
		// mnuSamples
		//
		this.mnuSamples.Name = "mnuSamples";
		this.mnuSamples.Size = new System.Drawing.Size(395, 26);
		this.mnuSamples.Text = "&Samples";
		//
		// toolStripSeparator14
		//
		this.toolStripSeparator14.Name = "toolStripSeparator14";
		this.toolStripSeparator14.Size = new System.Drawing.Size(392, 6);
		//
		// mnuSourceFind
		//
		this.mnuSourceFind.Image = (System.Drawing.Image)resources.GetObject("mnuSourceFind.Image");
		this.mnuSourceFind.Name = "mnuSourceFind";
		this.mnuSourceFind.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
		this.mnuSourceFind.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceFind.Text = "&Find...";
		this.mnuSourceFind.Click += new System.EventHandler(this.mnuSourceFind_Click);
		//
		// mnuScrollConvertedCodeToSamePosition
		//
		this.mnuScrollConvertedCodeToSamePosition.Name = "mnuScrollConvertedCodeToSamePosition";
		this.mnuScrollConvertedCodeToSamePosition.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
		this.mnuScrollConvertedCodeToSamePosition.Size = new System.Drawing.Size(395, 26);
		this.mnuScrollConvertedCodeToSamePosition.Text = "Sc&roll Converted Code to Same Position";
		this.mnuScrollConvertedCodeToSamePosition.Click += new System.EventHandler(this.mnuScrollConvertedCodeToSamePosition_Click);
		//
		// toolStripSeparator6
		//
		this.toolStripSeparator6.Name = "toolStripSeparator6";
		this.toolStripSeparator6.Size = new System.Drawing.Size(392, 6);
		//
		// mnuSourceFont
		//
		this.mnuSourceFont.Image = (System.Drawing.Image)resources.GetObject("mnuSourceFont.Image");
		this.mnuSourceFont.Name = "mnuSourceFont";
		this.mnuSourceFont.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
		this.mnuSourceFont.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceFont.Text = "F&ont...";
		this.mnuSourceFont.Click += new System.EventHandler(this.mnuSourceFont_Click);
		//
		// toolStripSeparator16
		//
		this.toolStripSeparator16.Name = "toolStripSeparator16";
		this.toolStripSeparator16.Size = new System.Drawing.Size(392, 6);
		//
		// mnuSourceCut
		//
		this.mnuSourceCut.Image = (System.Drawing.Image)resources.GetObject("mnuSourceCut.Image");
		this.mnuSourceCut.Name = "mnuSourceCut";
		this.mnuSourceCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
		this.mnuSourceCut.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCut.Text = "Cu&t";
		this.mnuSourceCut.Click += new System.EventHandler(this.mnuSourceCut_Click);
		//
		// mnuSourceCopy
		//
		this.mnuSourceCopy.Image = (System.Drawing.Image)resources.GetObject("mnuSourceCopy.Image");
		this.mnuSourceCopy.Name = "mnuSourceCopy";
		this.mnuSourceCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
		this.mnuSourceCopy.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceCopy.Text = "&Copy";
		this.mnuSourceCopy.Click += new System.EventHandler(this.mnuSourceCopy_Click);
		//
		// mnuSourcePaste
		//
		this.mnuSourcePaste.Image = (System.Drawing.Image)resources.GetObject("mnuSourcePaste.Image");
		this.mnuSourcePaste.Name = "mnuSourcePaste";
		this.mnuSourcePaste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
		this.mnuSourcePaste.Size = new System.Drawing.Size(395, 26);
		this.mnuSourcePaste.Text = "&Paste";
		this.mnuSourcePaste.Click += new System.EventHandler(this.mnuSourcePaste_Click);
		//
		// mnuSourceUndo
		//
		this.mnuSourceUndo.Name = "mnuSourceUndo";
		this.mnuSourceUndo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
		this.mnuSourceUndo.Size = new System.Drawing.Size(395, 26);
		this.mnuSourceUndo.Text = "&Undo";
		this.mnuSourceUndo.Click += new System.EventHandler(this.mnuSourceUndo_Click);
		//
		// toolTip1
		//
		this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
		//
		// menuStrip1
		//
		this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuFile, this.mnuEdit, this.mnuOptionsHeader, this.mnuConvert, this.mnuHelp});
		this.menuStrip1.Location = new System.Drawing.Point(0, 0);
		this.menuStrip1.Name = "menuStrip1";
		this.menuStrip1.Size = new System.Drawing.Size(927, 28);
		this.menuStrip1.TabIndex = 44;
		this.menuStrip1.Text = "menuStrip1";
		//
		// mnuFile
		//
		this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuSave, this.toolStripSeparator8, this.mnuExportOptions, this.mnuImportOptions, this.mnuBackupAndResetOptionsToDefault, this.toolStripSeparator15, this.mnuExit});
		this.mnuFile.Name = "toolStripMenuItem1";
		this.mnuFile.Size = new System.Drawing.Size(46, 24);
		this.mnuFile.Text = "&File";
		//
		// mnuSave
		//
		this.mnuSave.Image = (System.Drawing.Image)resources.GetObject("mnuSave.Image");
		this.mnuSave.Name = "mnuSave";
		this.mnuSave.Size = new System.Drawing.Size(332, 26);
		this.mnuSave.Text = "&Save Output...";
		this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
		//
		// toolStripSeparator8
		//
		this.toolStripSeparator8.Name = "toolStripSeparator8";
		this.toolStripSeparator8.Size = new System.Drawing.Size(329, 6);
		//
		// mnuExportOptions
		//
		this.mnuExportOptions.Name = "mnuExportOptions";
		this.mnuExportOptions.Size = new System.Drawing.Size(332, 26);
		this.mnuExportOptions.Text = "&Export Options to XML File...";
		this.mnuExportOptions.Click += new System.EventHandler(this.mnuExportOptions_Click);
		//
		// mnuImportOptions
		//
		this.mnuImportOptions.Name = "mnuImportOptions";
		this.mnuImportOptions.Size = new System.Drawing.Size(332, 26);
		this.mnuImportOptions.Text = "&Import Options from XML File...";
		this.mnuImportOptions.Click += new System.EventHandler(this.mnuImportOptions_Click);
		//
		// mnuBackupAndResetOptionsToDefault
		//
		this.mnuBackupAndResetOptionsToDefault.Name = "mnuBackupAndResetOptionsToDefault";
		this.mnuBackupAndResetOptionsToDefault.Size = new System.Drawing.Size(332, 26);
		this.mnuBackupAndResetOptionsToDefault.Text = "&Backup && Reset Options to Default...";
		this.mnuBackupAndResetOptionsToDefault.Click += new System.EventHandler(this.mnuBackupAndResetOptionsToDefault_Click);
		//
		// toolStripSeparator15
		//
		this.toolStripSeparator15.Name = "toolStripSeparator15";
		this.toolStripSeparator15.Size = new System.Drawing.Size(329, 6);
		//
		// mnuExit
		//
		this.mnuExit.Name = "mnuExit";
		this.mnuExit.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt;
		this.mnuExit.Size = new System.Drawing.Size(332, 26);
		this.mnuExit.Text = "E&xit";
		this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
		//
		// mnuEdit
		//
		this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCut, this.mnuCopy, this.mnuPaste, this.mnuUndo, this.toolStripSeparator9, this.mnuClear, this.mnuCopyAllConvertedCodeViaMainMenu, this.toolStripSeparator10, this.mnuInsertFile, this.toolStripSeparator5, this.mnuFind, this.mnuFindAgain});
		this.mnuEdit.Name = "toolStripMenuItem2";
		this.mnuEdit.Size = new System.Drawing.Size(49, 24);
		this.mnuEdit.Text = "&Edit";
		//
		// mnuCut
		//
		this.mnuCut.Image = (System.Drawing.Image)resources.GetObject("mnuCut.Image");
		this.mnuCut.Name = "mnuCut";
		this.mnuCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
		this.mnuCut.Size = new System.Drawing.Size(259, 26);
		this.mnuCut.Text = "Cu&t";
		this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
		//
		// mnuCopy
		//
		this.mnuCopy.Image = (System.Drawing.Image)resources.GetObject("mnuCopy.Image");
		this.mnuCopy.Name = "mnuCopy";
		this.mnuCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
		this.mnuCopy.Size = new System.Drawing.Size(259, 26);
		this.mnuCopy.Text = "&Copy";
		this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
		//
		// mnuPaste
		//
		this.mnuPaste.Image = (System.Drawing.Image)resources.GetObject("mnuPaste.Image");
		this.mnuPaste.Name = "mnuPaste";
		this.mnuPaste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
		this.mnuPaste.Size = new System.Drawing.Size(259, 26);
		this.mnuPaste.Text = "&Paste";
		this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
		//
		// mnuUndo
		//
		this.mnuUndo.Name = "mnuUndo";
		this.mnuUndo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
		this.mnuUndo.Size = new System.Drawing.Size(259, 26);
		this.mnuUndo.Text = "&Undo";
		this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
		//
		// toolStripSeparator9
		//
		this.toolStripSeparator9.Name = "toolStripSeparator9";
		this.toolStripSeparator9.Size = new System.Drawing.Size(256, 6);
		//
		// mnuClear
		//
		this.mnuClear.Image = (System.Drawing.Image)resources.GetObject("mnuClear.Image");
		this.mnuClear.Name = "mnuClear";
		this.mnuClear.Size = new System.Drawing.Size(259, 26);
		this.mnuClear.Text = "C&lear all Text";
		this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
		//
		// mnuCopyAllConvertedCodeViaMainMenu
		//
		this.mnuCopyAllConvertedCodeViaMainMenu.Image = (System.Drawing.Image)resources.GetObject("mnuCopyAllConvertedCodeViaMainMenu.Image");
		this.mnuCopyAllConvertedCodeViaMainMenu.Name = "mnuCopyAllConvertedCodeViaMainMenu";
		this.mnuCopyAllConvertedCodeViaMainMenu.Size = new System.Drawing.Size(259, 26);
		this.mnuCopyAllConvertedCodeViaMainMenu.Text = "Copy &All Converted Code";
		this.mnuCopyAllConvertedCodeViaMainMenu.Click += new System.EventHandler(this.mnuCopyAllConvertedCodeViaMainMenu_Click);
		//
		// toolStripSeparator10
		//
		this.toolStripSeparator10.Name = "toolStripSeparator10";
		this.toolStripSeparator10.Size = new System.Drawing.Size(256, 6);
		//
		// mnuInsertFile
		//
		this.mnuInsertFile.Image = (System.Drawing.Image)resources.GetObject("mnuInsertFile.Image");
		this.mnuInsertFile.Name = "mnuInsertFile";
		this.mnuInsertFile.Size = new System.Drawing.Size(259, 26);
		this.mnuInsertFile.Text = "&Insert && Convert File...";
		this.mnuInsertFile.Click += new System.EventHandler(this.mnuInsertFile_Click);
		//
		// toolStripSeparator5
		//
		this.toolStripSeparator5.Name = "toolStripSeparator5";
		this.toolStripSeparator5.Size = new System.Drawing.Size(256, 6);
		//
		// mnuFind
		//
		this.mnuFind.Image = (System.Drawing.Image)resources.GetObject("mnuFind.Image");
		this.mnuFind.Name = "mnuFind";
		this.mnuFind.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
		this.mnuFind.Size = new System.Drawing.Size(259, 26);
		this.mnuFind.Text = "&Find...";
		this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
		//
		// mnuFindAgain
		//
		this.mnuFindAgain.Name = "mnuFindAgain";
		this.mnuFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		this.mnuFindAgain.Size = new System.Drawing.Size(259, 26);
		this.mnuFindAgain.Text = "Find Again";
		this.mnuFindAgain.Click += new System.EventHandler(this.mnuFindAgain_Click);
		//
		// mnuOptionsHeader
		//
		this.mnuOptionsHeader.Name = "mnuOptionsHeader";
		this.mnuOptionsHeader.Size = new System.Drawing.Size(75, 24);
		this.mnuOptionsHeader.Text = "&Options";
		//
		// mnuConvert
		//
		this.mnuConvert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuConvertProject, this.mnuConvertFolder, this.mnuConvertSnippet, this.mnuQuickFolderConvert, this.mnuConvertGroup, this.mnuMainMenuTests});
		this.mnuConvert.Name = "toolStripMenuItem4";
		this.mnuConvert.Size = new System.Drawing.Size(74, 24);
		this.mnuConvert.Text = "&Convert";
		//
		// mnuConvertProject
		//
		this.mnuConvertProject.Name = "mnuConvertProject";
		this.mnuConvertProject.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
		this.mnuConvertProject.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertProject.Text = "Convert &Project";
		//
		// mnuConvertFolder
		//
		this.mnuConvertFolder.Name = "mnuConvertFolder";
		this.mnuConvertFolder.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
		this.mnuConvertFolder.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertFolder.Text = "Convert &Folder";
		this.mnuConvertFolder.Click += new System.EventHandler(this.mnuConvertFolder_Click);
		//
		// mnuConvertSnippet
		//
		this.mnuConvertSnippet.Name = "mnuConvertSnippet";
		this.mnuConvertSnippet.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
		this.mnuConvertSnippet.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertSnippet.Text = "Convert &Snippet";
		this.mnuConvertSnippet.Click += new System.EventHandler(this.mnuConvertSnippet_Click);
		//
		// mnuQuickFolderConvert
		//
		this.mnuQuickFolderConvert.Name = "mnuQuickFolderConvert";
		this.mnuQuickFolderConvert.ShortcutKeys = System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Alt;
		this.mnuQuickFolderConvert.Size = new System.Drawing.Size(279, 26);
		this.mnuQuickFolderConvert.Text = "Quick Folder Convert";
		this.mnuQuickFolderConvert.Visible = false;
		//
		// mnuConvertGroup
		//
		this.mnuConvertGroup.Name = "mnuConvertGroup";
		this.mnuConvertGroup.Size = new System.Drawing.Size(279, 26);
		this.mnuConvertGroup.Text = "Convert &Group";
		//
		// mnuMainMenuTests
		//
		this.mnuMainMenuTests.Name = "mnuMainMenuTests";
		this.mnuMainMenuTests.Size = new System.Drawing.Size(279, 26);
		this.mnuMainMenuTests.Text = "Tests";
		this.mnuMainMenuTests.Visible = false;
		//
		// mnuHelp
		//
		this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuHelpContents, this.toolStripSeparator7, this.mnuPurchase, this.mnuUnlockPremiumEdition, this.mnuUpdates, this.mnuLicenseAgreement, this.toolStripSeparator11, this.mnuWebSite, this.mnuContactSupport, this.mnuCopyrights, this.toolStripSeparator13, this.mnuAbout});
		this.mnuHelp.Name = "helpToolStripMenuItem";
		this.mnuHelp.Size = new System.Drawing.Size(55, 24);
		this.mnuHelp.Text = "&Help";
		//
		// mnuHelpContents
		//
		this.mnuHelpContents.Image = (System.Drawing.Image)resources.GetObject("mnuHelpContents.Image");
		this.mnuHelpContents.Name = "mnuHelpContents";
		this.mnuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
		this.mnuHelpContents.Size = new System.Drawing.Size(289, 26);
		this.mnuHelpContents.Text = "&Help";
		this.mnuHelpContents.Click += new System.EventHandler(this.mnuHelpContents_Click);
		//
		// toolStripSeparator7
		//
		this.toolStripSeparator7.Name = "toolStripSeparator7";
		this.toolStripSeparator7.Size = new System.Drawing.Size(286, 6);
		//
		// mnuPurchase
		//
		this.mnuPurchase.Image = (System.Drawing.Image)resources.GetObject("mnuPurchase.Image");
		this.mnuPurchase.Name = "mnuPurchase";
		this.mnuPurchase.Size = new System.Drawing.Size(289, 26);
		this.mnuPurchase.Text = "&Purchase the Premium Edition";
		this.mnuPurchase.Click += new System.EventHandler(this.mnuPurchase_Click);
		//
		// mnuUnlockPremiumEdition
		//
		this.mnuUnlockPremiumEdition.Image = (System.Drawing.Image)resources.GetObject("mnuUnlockPremiumEdition.Image");
		this.mnuUnlockPremiumEdition.Name = "mnuUnlockPremiumEdition";
		this.mnuUnlockPremiumEdition.Size = new System.Drawing.Size(289, 26);
		this.mnuUnlockPremiumEdition.Text = "&Unlock the Premium Edition...";
		this.mnuUnlockPremiumEdition.Click += new System.EventHandler(this.mnuUnlockPremiumEdition_Click);
		//
		// mnuUpdates
		//
		this.mnuUpdates.Image = (System.Drawing.Image)resources.GetObject("mnuUpdates.Image");
		this.mnuUpdates.Name = "mnuUpdates";
		this.mnuUpdates.Size = new System.Drawing.Size(289, 26);
		this.mnuUpdates.Text = "&Install the Newest Version...";
		this.mnuUpdates.Click += new System.EventHandler(this.mnuUpdates_Click);
		//
		// mnuLicenseAgreement
		//
		this.mnuLicenseAgreement.Name = "mnuLicenseAgreement";
		this.mnuLicenseAgreement.Size = new System.Drawing.Size(289, 26);
		this.mnuLicenseAgreement.Text = "&License Agreement";
		this.mnuLicenseAgreement.Click += new System.EventHandler(this.mnuLicenseAgreement_Click);
		//
		// toolStripSeparator11
		//
		this.toolStripSeparator11.Name = "toolStripSeparator11";
		this.toolStripSeparator11.Size = new System.Drawing.Size(286, 6);
		//
		// mnuWebSite
		//
		this.mnuWebSite.Name = "mnuWebSite";
		this.mnuWebSite.Size = new System.Drawing.Size(289, 26);
		this.mnuWebSite.Text = "Our &Web Site";
		this.mnuWebSite.Click += new System.EventHandler(this.mnuWebSite_Click);
		//
		// mnuContactSupport
		//
		this.mnuContactSupport.Name = "mnuContactSupport";
		this.mnuContactSupport.Size = new System.Drawing.Size(289, 26);
		this.mnuContactSupport.Text = "&Contact Support...";
		this.mnuContactSupport.Click += new System.EventHandler(this.mnuContactSupport_Click);
		//
		// mnuCopyrights
		//
		this.mnuCopyrights.Name = "mnuCopyrights";
		this.mnuCopyrights.Size = new System.Drawing.Size(289, 26);
		this.mnuCopyrights.Text = "Copyrights...";
		//
		// toolStripSeparator13
		//
		this.toolStripSeparator13.Name = "toolStripSeparator13";
		this.toolStripSeparator13.Size = new System.Drawing.Size(286, 6);
		//
		// mnuAbout
		//
		this.mnuAbout.Name = "mnuAbout";
		this.mnuAbout.Size = new System.Drawing.Size(289, 26);
		this.mnuAbout.Text = "&About";
		this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
		//
		// toolStrip1
		//
		this.toolStrip1.AllowMerge = false;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tbConvert, this.tbCancel, this.tbPaste, this.tbInsertFile, this.tbCopyAllConvertedCode, this.tbClear, this.tbSave, this.tbFind, this.tbOptionsDropDown, this.tbHelp, this.tbNewBuild, this.tbSeparator2, this.tbOutputLabel, this.cboOutputStructure, this.tbPurchase});
		this.toolStrip1.Location = new System.Drawing.Point(0, 28);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(927, 28);
		this.toolStrip1.TabIndex = 45;
		this.toolStrip1.Text = "toolStrip1";
		this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
		//
		// tbConvert
		//
		this.tbConvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbConvert.Image = (System.Drawing.Image)resources.GetObject("tbConvert.Image");
		this.tbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbConvert.Name = "tbConvert";
		this.tbConvert.Size = new System.Drawing.Size(29, 25);
		this.tbConvert.ToolTipText = "Convert code";
		//
		// tbCancel
		//
		this.tbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbCancel.Enabled = false;
		this.tbCancel.Image = (System.Drawing.Image)resources.GetObject("tbCancel.Image");
		this.tbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbCancel.Name = "tbCancel";
		this.tbCancel.Size = new System.Drawing.Size(29, 25);
		this.tbCancel.ToolTipText = "Cancel the conversion";
		//
		// tbPaste
		//
		this.tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbPaste.Image = (System.Drawing.Image)resources.GetObject("tbPaste.Image");
		this.tbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbPaste.Name = "tbPaste";
		this.tbPaste.Size = new System.Drawing.Size(29, 25);
		this.tbPaste.ToolTipText = "Paste code snippet";
		//
		// tbInsertFile
		//
		this.tbInsertFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbInsertFile.Image = (System.Drawing.Image)resources.GetObject("tbInsertFile.Image");
		this.tbInsertFile.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbInsertFile.Name = "tbInsertFile";
		this.tbInsertFile.Size = new System.Drawing.Size(29, 25);
		this.tbInsertFile.ToolTipText = "Insert file & convert";
		//
		// tbCopyAllConvertedCode
		//
		this.tbCopyAllConvertedCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbCopyAllConvertedCode.Image = (System.Drawing.Image)resources.GetObject("tbCopyAllConvertedCode.Image");
		this.tbCopyAllConvertedCode.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbCopyAllConvertedCode.Name = "tbCopyAllConvertedCode";
		this.tbCopyAllConvertedCode.Size = new System.Drawing.Size(29, 25);
		this.tbCopyAllConvertedCode.ToolTipText = "Copy all converted code";
		//
		// tbClear
		//
		this.tbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbClear.Image = (System.Drawing.Image)resources.GetObject("tbClear.Image");
		this.tbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbClear.Name = "tbClear";
		this.tbClear.Size = new System.Drawing.Size(29, 25);
		this.tbClear.ToolTipText = "Clear all text";
		//
		// tbSave
		//
		this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbSave.Image = (System.Drawing.Image)resources.GetObject("tbSave.Image");
		this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbSave.Name = "tbSave";
		this.tbSave.Size = new System.Drawing.Size(29, 25);
		this.tbSave.ToolTipText = "Save converted output";
		//
		// tbFind
		//
		this.tbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbFind.Image = (System.Drawing.Image)resources.GetObject("tbFind.Image");
		this.tbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbFind.Name = "tbFind";
		this.tbFind.Size = new System.Drawing.Size(29, 25);
		this.tbFind.ToolTipText = "Find";
		//
		// tbOptionsDropDown
		//
		this.tbOptionsDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbOptionsDropDown.Image = (System.Drawing.Image)resources.GetObject("tbOptionsDropDown.Image");
		this.tbOptionsDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbOptionsDropDown.Name = "tbOptionsDropDown";
		this.tbOptionsDropDown.Size = new System.Drawing.Size(34, 25);
		this.tbOptionsDropDown.ToolTipText = "Options";
		//
		// tbHelp
		//
		this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbHelp.Image = (System.Drawing.Image)resources.GetObject("tbHelp.Image");
		this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbHelp.Name = "tbHelp";
		this.tbHelp.Size = new System.Drawing.Size(29, 25);
		this.tbHelp.ToolTipText = "Help for the current tab";
		//
		// tbNewBuild
		//
		this.tbNewBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbNewBuild.Image = (System.Drawing.Image)resources.GetObject("tbNewBuild.Image");
		this.tbNewBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbNewBuild.Name = "tbNewBuild";
		this.tbNewBuild.Size = new System.Drawing.Size(29, 25);
		this.tbNewBuild.ToolTipText = "Install the newest version";
		//
		// tbSeparator2
		//
		this.tbSeparator2.Name = "tbSeparator2";
		this.tbSeparator2.Size = new System.Drawing.Size(6, 28);
		//
		// tbOutputLabel
		//
		this.tbOutputLabel.Name = "tbOutputLabel";
		this.tbOutputLabel.Size = new System.Drawing.Size(58, 25);
		this.tbOutputLabel.Text = "Output:";
		//
		// cboOutputStructure
		//
		this.cboOutputStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboOutputStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cboOutputStructure.Name = "cboOutputStructure";
		this.cboOutputStructure.Size = new System.Drawing.Size(250, 28);
		//
		// tbPurchase
		//
		this.tbPurchase.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.tbPurchase.AutoToolTip = false;
		this.tbPurchase.Image = (System.Drawing.Image)resources.GetObject("tbPurchase.Image");
		this.tbPurchase.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbPurchase.Name = "tbPurchase";
		this.tbPurchase.Size = new System.Drawing.Size(230, 25);
		this.tbPurchase.Text = "&Purchase the Premium Edition";
		this.tbPurchase.Click += new System.EventHandler(this.tbPurchase_Click);
		//
		// notifyIcon1
		//
		this.notifyIcon1.Text = "notifyIcon1";
		this.notifyIcon1.Visible = true;
		//
		// frmMain
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.ClientSize = new System.Drawing.Size(927, 575);
		this.Controls.Add(this.toolStrip1);
		this.Controls.Add(this.menuStrip1);
		this.Controls.Add(this.tabMain);
		this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		this.MinimumSize = new System.Drawing.Size(890, 576);
		this.Name = "frmMain";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.tabMain.ResumeLayout(false);
		this.tabAggregate.ResumeLayout(false);
		this.tabAggregate.PerformLayout();
		this.ctxHistory.ResumeLayout(false);
		this.tabSnippet.ResumeLayout(false);
		this.panSnippet.ResumeLayout(false);
		this.ctxTargetRightClickMenu.ResumeLayout(false);
		this.ctxSourceRightClickMenu.ResumeLayout(false);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
