/*
 * Saves and restores the main window's state, position and size, and the sizes of other forms,
 * through UserSettings. The state is restored first: a window saved maximized, or saved minimized
 * after being maximized, reopens maximized. Otherwise the stored size is applied, then the stored
 * position, and each is applied only if it respects the form's minimum size and fits the primary
 * screen's working area. SaveMainWindow takes the bounds and the state before minimizing from its
 * caller, because a minimized form's own bounds do not describe its normal window. RestoreSize and
 * SaveSize key other forms by their lowercased Name.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

internal static partial class WindowSettings
{
    private const string MainWindowStateKey = "main_window_state";
    private const string MaximizedBeforeMinimizedKey = "maximized_before_minimized";
    private const string MainWindowLeftKey = "main_window_left";
    private const string MainWindowTopKey = "main_window_top";
    private const string MainWindowWidthKey = "main_window_width";
    private const string MainWindowHeightKey = "main_window_height";

    public static void RestoreMainWindow(Form form)
    {
        // The state is stored as the enum member's name, so it is compared against ToString values
        // rather than parsed.
        string state = UserSettings.GetString(MainWindowStateKey, FormWindowState.Normal.ToString());

        if (state == FormWindowState.Maximized.ToString())
        {
            form.WindowState = FormWindowState.Maximized;
        }
        else if (state == FormWindowState.Minimized.ToString() && UserSettings.GetBool(MaximizedBeforeMinimizedKey, false))
        {
            form.WindowState = FormWindowState.Maximized;
        }
        else
        {
            // A value of 0 means no size was stored, and the form keeps its designer size.
            int width = UserSettings.GetInt(MainWindowWidthKey, 0);
            int height = UserSettings.GetInt(MainWindowHeightKey, 0);

            if (width != 0)
            {
                // A stored size below the form's minimum size is ignored rather than clamped.
                if (width >= form.MinimumSize.Width)
                {
                    form.Width = width;
                }
            }

            if (height != 0)
            {
                if (height >= form.MinimumSize.Height)
                {
                    form.Height = height;
                }
            }

            // Width and height are set first because the bounds checks below use form.Width and
            // form.Height. Example: with a working area from 0 to 1920 wide, a stored left of 1500
            // and a width of 600 end at 2100, so Left is left unchanged.
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;

            int left = UserSettings.GetInt(MainWindowLeftKey, form.Left);
            if (left >= workingArea.Left && left + form.Width <= workingArea.Left + workingArea.Width)
            {
                form.Left = left;
            }

            int top = UserSettings.GetInt(MainWindowTopKey, form.Top);
            if (top >= workingArea.Top && top + form.Height <= workingArea.Top + workingArea.Height)
            {
                form.Top = top;
            }
        }
    }

    /// <summary>
    /// The last five parameters are stored only when the form is minimized.
    /// </summary>
    public static void SaveMainWindow(Form form, FormWindowState stateBeforeMinimized, int left, int top, int width, int height)
    {
        UserSettings.SetString(MainWindowStateKey, form.WindowState.ToString());

        // While minimized, the form's own Left, Top, Width and Height do not describe its normal
        // window, so the caller-supplied bounds are stored instead.
        if (form.WindowState == FormWindowState.Minimized)
        {
            UserSettings.SetBool(MaximizedBeforeMinimizedKey, stateBeforeMinimized == FormWindowState.Maximized);
            UserSettings.SetInt(MainWindowLeftKey, left);
            UserSettings.SetInt(MainWindowTopKey, top);
            UserSettings.SetInt(MainWindowWidthKey, width);
            UserSettings.SetInt(MainWindowHeightKey, height);
        }
        else if (form.WindowState == FormWindowState.Normal)
        {
            // A normal window stores its own bounds. A maximized window stores only its state, so
            // the last normal bounds survive for the next unmaximized start.
            UserSettings.SetInt(MainWindowLeftKey, form.Left);
            UserSettings.SetInt(MainWindowTopKey, form.Top);
            UserSettings.SetInt(MainWindowWidthKey, form.Width);
            UserSettings.SetInt(MainWindowHeightKey, form.Height);
        }
    }

    /// <summary>
    /// Forms that share the same Name also share the same size keys.
    /// </summary>
    private static string GetWidthKey(Form form)
    {
        return form.Name.ToLower() + ".width";
    }

    private static string GetHeightKey(Form form)
    {
        return form.Name.ToLower() + ".height";
    }

    public static void RestoreSize(Form form)
    {
        int width = UserSettings.GetInt(GetWidthKey(form), 0);

        // Restoring only enlarges: a stored size no bigger than the current one, including the 0
        // default, leaves the form unchanged.
        if (width > form.Width)
        {
            form.Width = width;
        }

        int height = UserSettings.GetInt(GetHeightKey(form), 0);

        if (height > form.Height)
        {
            form.Height = height;
        }
    }

    public static void SaveSize(Form form)
    {
        // Fixed-size dialogs are skipped, so their designer size is never overwritten.
        if (form.FormBorderStyle != FormBorderStyle.Sizable)
        {
            return;
        }

        // Only a normal window's size is saved. A maximized or minimized size would be wrong to
        // restore.
        if (form.WindowState == FormWindowState.Normal)
        {
            UserSettings.SetInt(GetWidthKey(form), form.Width);
            UserSettings.SetInt(GetHeightKey(form), form.Height);
        }
    }
}
