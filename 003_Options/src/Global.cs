/*
 * Shared static helpers for the rest of the application. The class holds the main form reference
 * and a silent-mode flag, and together these decide where user output goes: the console in silent
 * mode, otherwise message boxes or a tray balloon owned by the main form when one is set. It reads
 * and saves four separate code fonts through TorbeLio setting keys, falling back to the default
 * constants below. It also wraps the font, file and folder dialogs, which return null or an empty
 * string on cancel, and it provides a few formatting helpers for RichTextBox and ListView
 * controls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal static class Global
{
	/// <summary>
	/// Default font values, passed as fallbacks to every TorbeLio font setting read and also used
	/// to build DefaultCodeFont.
	/// </summary>
	private const string CODE_FONT_DEFAULT_FONT_FAMILY_NAME = "Consolas";
	private const FontStyle CODE_FONT_DEFAULT_FONT_STYLE = FontStyle.Regular;
	private const float CODE_FONT_DEFAULT_FONT_SIZE = 10.2f;

	/// <summary>
	/// Each font is stored as three keys: family, style and size. The same key is used to read and
	/// to save a value, so renaming a key leaves values stored under the old name unread.
	/// </summary>
	private const string SETTING_EDITOR_FONT_FAMILY_NAME = "Snippet source font family name";
	private const string SETTING_EDITOR_FONT_STYLE = "Snippet source font style";
	private const string SETTING_EDITOR_FONT_SIZE = "Snippet source font size";

	private const string SETTING_OUTPUT_FONT_FAMILY_NAME = "Snippet target font family name";
	private const string SETTING_OUTPUT_FONT_STYLE = "Snippet target font style";
	private const string SETTING_OUTPUT_FONT_SIZE = "Snippet target font size";

	private const string SETTING_ORIGINAL_CODE_FONT_FAMILY_NAME = "Original code font family name";
	private const string SETTING_ORIGINAL_CODE_FONT_STYLE = "Original code font style";
	private const string SETTING_ORIGINAL_CODE_FONT_SIZE = "Original code font size";

	private const string SETTING_CONVERTED_CODE_FONT_FAMILY_NAME = "Converted code font family name";
	private const string SETTING_CONVERTED_CODE_FONT_STYLE = "Converted code font style";
	private const string SETTING_CONVERTED_CODE_FONT_SIZE = "Converted code font size";

	/// <summary>
	/// Win32 call that lets a process attach to an existing console so that Console.WriteLine
	/// output becomes visible.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("kernel32.dll")]
	private static extern bool AttachConsole(int dwProcessId);


	/// <summary>
	/// Stays null until assigned. The message helpers check it and show owner-less message boxes
	/// while it is null.
	/// </summary>
	private static frmMain mainForm;
	public static frmMain MainForm
	{
		get {
			return mainForm;
		}
		set {
			mainForm = value;
		}
	}

	private static bool silentMode = false;
	public static bool SilentMode
	{
		get {
			return silentMode;
		}
		set {
			// The check reads the old silentMode before the assignment below, so this branch runs
			// only on a true-to-false change with a form present. It restores the window and
			// replays the worker completion and progress handlers on it.
			if (silentMode && !value && mainForm != null) { // exit silent mode
				mainForm.WindowState = FormWindowState.Normal;
				mainForm.backgroundWorkerConvert_RunWorkerCompleted();
				mainForm.backgroundWorkerConvert_ProgressChanged();
				if (App.ThrowDeliberateException) {
					mainForm.backgroundWorkerConvert_DoWork();
				}
			}

			silentMode = value;

			if (silentMode) { // in case compiled as windows app but using console mode features
				// The value -1 asks Windows to attach to the parent process's console, so
				// silent-mode Console.WriteLine calls reach the launching console.
				AttachConsole(-1);
			}
		}
	}

	public static void ExitApp()
	{
		Application.Exit();
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Message(string message)
	{
		// With no main form set, the box is shown without an owner.
		if (mainForm == null) {
			MessageBox.Show(message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		else {
			MessageBox.Show(mainForm, message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Message(Form parentForm, string message)
	{
		MessageBox.Show(parentForm, message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	[System.Diagnostics.DebuggerHidden]
	public static bool Question(Form parentForm, string question, bool defaultToYes)
	{
		// The flag only picks the default button: Button1 (Yes) or Button2 (No). The result is
		// true only when the user answers Yes.
		if (defaultToYes) {
			return MessageBox.Show(parentForm, question, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}
		else {
			return MessageBox.Show(parentForm, question, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Warning(string message)
	{
		if (mainForm == null) {
			MessageBox.Show(message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		else {
			MessageBox.Show(mainForm, message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Warning(Form parentForm, string message)
	{
		MessageBox.Show(parentForm, message, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	[System.Diagnostics.DebuggerHidden]
	public static void Error(string message)
	{
		if (mainForm == null) {
			// Error boxes append " Application Error" to the product name in the caption.
			MessageBox.Show(message, App.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		else {
			MessageBox.Show(mainForm, message, App.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	public static void OutputMessage(string message)
	{
		// Silent mode sends text to the console instead of showing a modal box.
		if (Global.SilentMode) {
			Console.WriteLine(message);
		}
		else {
			Global.Message(message);
		}
	}

	public static void OutputNotification(string message)
	{
		if (Global.SilentMode) {
			Console.WriteLine(message);
		}
		else if (mainForm == null) {
			Global.Message(message);
		}
		else {
			// The icon is made visible before showing the tip. The 20000 ms value is the requested
			// balloon timeout.
			mainForm.notifyIcon.Icon = SystemIcons.Information;
			mainForm.notifyIcon.Visible = true;
			mainForm.notifyIcon.ShowBalloonTip(20000, App.ProductName, message, ToolTipIcon.Info);
		}
	}

	public static void SaveCursorLocation(RichTextBox sourceTextbox, RichTextBox destinationTextbox)
	{
		// Both boxes must be non-empty. This also keeps the division below from dividing by zero.
		if ((sourceTextbox.Text.Length > 0 && destinationTextbox.Text.Length > 0)) {
			double percentageLocationSource = ((double)sourceTextbox.SelectionStart) / ((double)sourceTextbox.Text.Length);
			// Maps the caret by relative position. For example, a source caret at 50 of 200
			// characters gives 0.25, and a destination of 81 characters gets floor(20.25) = 20.
			destinationTextbox.SelectionStart = (int)Math.Floor(percentageLocationSource * destinationTextbox.Text.Length);
			destinationTextbox.Focus();
			destinationTextbox.ScrollToCaret();
		}			
	}

	public static Font DefaultCodeFont
	{
		get {
			// Each access creates a new Font, so the caller owns and disposes it.
			return new Font(new FontFamily(CODE_FONT_DEFAULT_FONT_FAMILY_NAME), CODE_FONT_DEFAULT_FONT_SIZE, FontStyle.Regular);
		}
	}

	public static Font EditorFont
	{
		get {
			// A missing setting yields the default constants. Each call creates a new Font.
			string fontFamilyName = TorbeLio.GetSettingValue(SETTING_EDITOR_FONT_FAMILY_NAME, CODE_FONT_DEFAULT_FONT_FAMILY_NAME);
			FontStyle fontStyle = TorbeLio.GetSettingValue<FontStyle>(SETTING_EDITOR_FONT_STYLE, CODE_FONT_DEFAULT_FONT_STYLE);
			float fontSize = TorbeLio.GetSettingValue(SETTING_EDITOR_FONT_SIZE, CODE_FONT_DEFAULT_FONT_SIZE);

			try {
				// Building a font from a stored family name can throw, for example when that
				// family is not installed. The getter then returns null, so callers must handle
				// null.
				return new Font(new FontFamily(fontFamilyName), fontSize, fontStyle);
			}
			catch
			{ }

			return null;
		}
	}

	public static Font OutputFont
	{
		get {
			string fontFamilyName = TorbeLio.GetSettingValue(SETTING_OUTPUT_FONT_FAMILY_NAME, CODE_FONT_DEFAULT_FONT_FAMILY_NAME);
			FontStyle fontStyle = TorbeLio.GetSettingValue<FontStyle>(SETTING_OUTPUT_FONT_STYLE, CODE_FONT_DEFAULT_FONT_STYLE);
			float fontSize = TorbeLio.GetSettingValue(SETTING_OUTPUT_FONT_SIZE, CODE_FONT_DEFAULT_FONT_SIZE);

			try {
				return new Font(new FontFamily(fontFamilyName), fontSize, fontStyle);
			}
			catch
			{ }

			return null;
		}
	}

	public static Font OriginalCodeFont
	{
		get {
			string fontFamilyName = TorbeLio.GetSettingValue(SETTING_ORIGINAL_CODE_FONT_FAMILY_NAME, CODE_FONT_DEFAULT_FONT_FAMILY_NAME);
			FontStyle fontStyle = TorbeLio.GetSettingValue<FontStyle>(SETTING_ORIGINAL_CODE_FONT_STYLE, CODE_FONT_DEFAULT_FONT_STYLE);
			float fontSize = TorbeLio.GetSettingValue(SETTING_ORIGINAL_CODE_FONT_SIZE, CODE_FONT_DEFAULT_FONT_SIZE);

			try {
				return new Font(new FontFamily(fontFamilyName), fontSize, fontStyle);
			}
			catch
			{ }

			return null;
		}
	}

	public static Font ConvertedCodeFont
	{
		get {
			string fontFamilyName = TorbeLio.GetSettingValue(SETTING_CONVERTED_CODE_FONT_FAMILY_NAME, CODE_FONT_DEFAULT_FONT_FAMILY_NAME);
			FontStyle fontStyle = TorbeLio.GetSettingValue<FontStyle>(SETTING_CONVERTED_CODE_FONT_STYLE, CODE_FONT_DEFAULT_FONT_STYLE);
			float fontSize = TorbeLio.GetSettingValue(SETTING_CONVERTED_CODE_FONT_SIZE, CODE_FONT_DEFAULT_FONT_SIZE);

			try {
				return new Font(new FontFamily(fontFamilyName), fontSize, fontStyle);
			}
			catch
			{ }

			return null;
		}
	}

	public static void SaveEditorFont(Font font)
	{
		// Saves the family name, style and size under the same keys that EditorFont reads. The
		// font must be non-null.
		TorbeLio.SaveSettingValue(SETTING_EDITOR_FONT_FAMILY_NAME, font.FontFamily.Name);
		TorbeLio.SaveSettingValue<FontStyle>(SETTING_EDITOR_FONT_STYLE, font.Style);
		TorbeLio.SaveSettingValue(SETTING_EDITOR_FONT_SIZE, font.Size);
	}

	public static void SaveOutputFont(Font font)
	{
		TorbeLio.SaveSettingValue(SETTING_OUTPUT_FONT_FAMILY_NAME, font.FontFamily.Name);
		TorbeLio.SaveSettingValue<FontStyle>(SETTING_OUTPUT_FONT_STYLE, font.Style);
		TorbeLio.SaveSettingValue(SETTING_OUTPUT_FONT_SIZE, font.Size);
	}

	public static void SaveOriginalCodeFont(Font font)
	{
		TorbeLio.SaveSettingValue(SETTING_ORIGINAL_CODE_FONT_FAMILY_NAME, font.FontFamily.Name);
		TorbeLio.SaveSettingValue<FontStyle>(SETTING_ORIGINAL_CODE_FONT_STYLE, font.Style);
		TorbeLio.SaveSettingValue(SETTING_ORIGINAL_CODE_FONT_SIZE, font.Size);
	}

	public static void SaveConvertedCodeFont(Font font)
	{
		TorbeLio.SaveSettingValue(SETTING_CONVERTED_CODE_FONT_FAMILY_NAME, font.FontFamily.Name);
		TorbeLio.SaveSettingValue<FontStyle>(SETTING_CONVERTED_CODE_FONT_STYLE, font.Style);
		TorbeLio.SaveSettingValue(SETTING_CONVERTED_CODE_FONT_SIZE, font.Size);
	}

	public static Font ShowFontSelection(Font font, Form parentWindow)
	{
		using (FontDialog fontDialog = new FontDialog()) {
			// The passed font preselects the dialog. The remaining options restrict the choice to
			// existing non-vertical, non-vector fonts without colour or effects.
			fontDialog.Font = font;
			fontDialog.ShowEffects = false;
			fontDialog.ShowColor = false;
			fontDialog.AllowScriptChange = false;
			fontDialog.AllowVerticalFonts = false;
			fontDialog.AllowVectorFonts = false;
			fontDialog.FontMustExist = true;
			if (fontDialog.ShowDialog(parentWindow) == DialogResult.OK) {
				// Cancel falls through to return null.
				return fontDialog.Font;
			}
		}

		return null;
	}

	public static string ShowFileSave(string title, string filter, string extension, string initialDirectory, string initialFile, Form parentWindow)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog()) {
			saveFileDialog.Title = title;
			saveFileDialog.Filter = filter;
			// Accepts the extension with or without a leading dot, so ".cs" and "cs" both become
			// "cs". The extension, initialFile and initialDirectory must be non-null, since their
			// members are accessed directly.
			saveFileDialog.DefaultExt = extension.TrimStart('.');
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.AddExtension = true;

			if (initialFile.Length > 0) {
				saveFileDialog.FileName = initialFile;
			}
			// A directory that does not exist is ignored, leaving the dialog's default location.
			if (initialDirectory.Length > 0 && Directory.Exists(initialDirectory)) {
				saveFileDialog.InitialDirectory = initialDirectory;
			}

			// A null parent uses the owner-less ShowDialog overload. Either branch returns "" on
			// cancel.
			if (parentWindow == null && saveFileDialog.ShowDialog() == DialogResult.OK) {
				return saveFileDialog.FileName;
			}
			else if (parentWindow != null && saveFileDialog.ShowDialog(parentWindow) == DialogResult.OK) {
				return saveFileDialog.FileName;
			}
		}

		return "";
	}

	public static string ShowFileOpen(string title, string filter, string extension, string initialDirectory, string initialFile, Form parentWindow)
	{
		using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
			openFileDialog.Title = title;
			openFileDialog.Filter = filter;
			openFileDialog.DefaultExt = extension.TrimStart('.');
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.AddExtension = true;

			if (initialFile.Length > 0) {
				openFileDialog.FileName = initialFile;
			}
			if (initialDirectory.Length > 0 && Directory.Exists(initialDirectory)) {
				openFileDialog.InitialDirectory = initialDirectory;
			}

			if (openFileDialog.ShowDialog(parentWindow) == DialogResult.OK) {
				return openFileDialog.FileName;
			}

			// An empty string signals cancellation to callers.
			return "";
		}
	}

	public static string ShowFolderSelection(string description, string initialPath, bool showNewFolderButton, Form parentWindow)
	{
		using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()) {
			folderBrowserDialog.Description = description;
			folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;

			// Directory.Exists returns false for a null or missing path, which leaves SelectedPath
			// unset.
			if (Directory.Exists(initialPath)) {
				folderBrowserDialog.SelectedPath = initialPath;
			}

			if (folderBrowserDialog.ShowDialog(parentWindow) == DialogResult.OK) {
				return folderBrowserDialog.SelectedPath;
			}

			return "";
		}
	}

	public static void PopulateLicense(RichTextBox license, string username, string computerAndUser, string licenseType)
	{
		// The text is normalised to single "\r" line breaks so each break is one character, as it
		// is in the RichTextBox. This lets IndexOf offsets in this string line up with selection
		// positions in the control.
		string resourceLicense = EUAText.LicenseText(username, computerAndUser, licenseType).Replace("\r\n", "\r");
		string[] sectionTitles = EUAText.SectionTitles;

		license.Text = resourceLicense;
		foreach (string title in sectionTitles) {
			// Only the first ordinal occurrence of each section title is made bold.
			int start = resourceLicense.IndexOf(title, StringComparison.Ordinal);
			license.Select(start, title.Length);
			// Replaces the selected span's font with a bold copy of its current font.
			license.SelectionFont = new Font(license.SelectionFont, FontStyle.Bold);
		}

		license.DeselectAll();
		// Leaves the caret at the start of the text with nothing selected.
		license.SelectionStart = 0;
	}

	public static void ZebraStripeListViewItems(ListView listView)
	{
		// BeginUpdate suspends redrawing while colours change. The finally block guarantees
		// EndUpdate runs, so the list repaints even if the loop throws.
		listView.BeginUpdate();
		try {
			for (int i = 0; i < listView.Items.Count; i++) {
				// Even indexes (0, 2, 4 and so on) get the window colour, and odd indexes get
				// light blue.
				if (i % 2 == 0) {
					listView.Items[i].BackColor = SystemColors.Window;
				}
				else {
					listView.Items[i].BackColor = Color.LightBlue;
				}
			}
		}
		finally {
			listView.EndUpdate();
		}
	}

}
