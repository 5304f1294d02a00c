/*
 * Runs a conversion and opens the dialogs that show its results. ConvertSources gives the
 * converter progress callbacks bound to the main form. It then either converts on the calling
 * thread in silent mode, or runs the conversion as a task while pumping window messages until it
 * finishes, resetting Is_Converting either way. ViewMessageLogFile shows the remaining conversion
 * messages of translated files under a folder, and ViewCorrespondingLog uses Get_Project_Files to
 * pair original and translated files for a comparison selector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

internal static class SourceConverter
{
	private static ConvertNoGUI convert_no_GUI;
	public static void ConvertSources(ConvertNoGUI convert_NO_GUI)
	{
		// Set inside the guarded region's reach so the finally block clears it even if Convert or
		// the conversion throws.
		Program_State.Is_Converting = true;
		try
		{
			convert_no_GUI = convert_NO_GUI;
			// Progress<T> posts each report through the synchronization context current when it is
			// constructed, so when this runs on the UI thread the form's update methods run there,
			// not on the conversion task's thread.
			convert_no_GUI.Convert(new Progress<string>(Program_State.Main_Form.AppendOutput),
				new Progress<string>(Program_State.Main_Form.UpdateStatusText), new Progress<int>(Program_State.Main_Form.UpdateProgress),
				new Progress<int>(Program_State.Main_Form.SetProgressMaximum));

			if (Program_State.Is_Silent_Mode)
			{
				// Silent mode converts synchronously and returns; the finally block still clears
				// Is_Converting but skips CloseProgress.
				convert_no_GUI.ConvertBackground();

				return;
			}

			Program_State.Main_Form.SetProgress(convert_no_GUI.StatusProgressMaximum);

			Task conversion_Task = new Task(convert_no_GUI.ConvertBackground);
			conversion_Task.Start();

			// DoEvents lets the posted progress reports and repaints run while the task works; the
			// 10 ms sleep keeps the loop from spinning at full speed.
			while (!conversion_Task.IsCompleted)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			// GetResult rethrows a fault from the task as the original exception rather than
			// wrapped in an AggregateException.
			conversion_Task.GetAwaiter().GetResult();
		}
		finally
		{
			Program_State.Is_Converting = false;
			if (!Program_State.Is_Silent_Mode)
				Program_State.Main_Form.CloseProgress();
		}
	}

	public static void ViewMessageLogFile(string Hierarchy_Path)
	{
		if (Directory.Exists(Hierarchy_Path))
		{
			try
			{
				// Tracking stays suspended for the whole viewer session and is resumed in the
				// finally block, including after the early returns.
				Program_State.Suspend_Tracking();
				var Source_File_Paths = new List<string>();
				if (App.CppProject)
				{
					FileHelperMethods.Search_Directory(Hierarchy_Path, "*.h", Source_File_Paths);
					FileHelperMethods.Search_Directory(Hierarchy_Path, "*.cpp", Source_File_Paths);
				}
				else
					FileHelperMethods.Search_Directory(Hierarchy_Path, "*" + App.TargetFileExtension, Source_File_Paths);

				// The viewer reports whether any messages are left; if none, an information box is
				// shown instead of the dialog, and using disposes the viewer on both paths.
				using (var Conversion_Message_Viewer = new ConversionMessageViewer(Source_File_Paths, out bool No_Remaining_Messages))
				{
					if (No_Remaining_Messages)
					{
						Message_Box_Common.Display_Information(Program_State.Main_Form, "There are no remaining conversion messages for this item.");

						return;
					}

					Conversion_Message_Viewer.ShowDialog(Program_State.Main_Form);
					return;
				}
			}
			finally
			{
				Program_State.Resume_Tracking();
			}
		}

		// Reached only when the folder does not exist, since both paths inside the if return.
		Message_Box_Common.Display_Information("The path " + Hierarchy_Path + " was not found.");
	}

	public static void ViewCorrespondingLog(string File_Path, string Translated_Path)
	{
		// Only the final branch opens the comparison selector; the Coref and Python branches check
		// that the given paths exist and show a message naming one that is missing.
		if (App.CorefToCpp || App.CorefToCSharp)
		{
			if (File.Exists(File_Path))
			{
				string Java_File_Path = File_Path;
				if (File.Exists(Java_File_Path))
				{
					Path.GetDirectoryName(Java_File_Path);
					string CSharp_File_Path = Translated_Path;
					if (File.Exists(CSharp_File_Path))
					{
						Path.GetDirectoryName(CSharp_File_Path);

						return;
					}

					Message_Box_Common.Display_Information(Program_State.Main_Form, "The file " + CSharp_File_Path + " was not found.");
				}
				else
				{
					Message_Box_Common.Display_Information(Program_State.Main_Form, "The file " + Java_File_Path + " was not found.");
				}
			}
			else if (Directory.Exists(File_Path))
			{
				string Original_Path = File_Path;
				string Translated_Project_Path = Translated_Path;
				Get_Project_Files(Original_Path, Translated_Project_Path, out List<string> Original_Files, out List<string> _);
				_ = Original_Files.Count;
			}
		}
		else if (App.PythonToCSharp || App.PythonToCpp)
		{
			if (File.Exists(File_Path))
			{
				string Original_File_Path = File_Path;
				if (File.Exists(Original_File_Path))
				{
					Path.GetDirectoryName(Original_File_Path);
					string Translated_Directory = Translated_Path;
					if (!Directory.Exists(Translated_Directory))
					{
						Message_Box_Common.Display_Information(Program_State.Main_Form, "The path " + Translated_Directory + " was not found.");

						return;
					}
				}
				else
				{
					Message_Box_Common.Display_Information(Program_State.Main_Form, "The file " + Original_File_Path + " was not found.");
				}
			}
			else if (Directory.Exists(File_Path))
			{
				string Original_Path = File_Path;
				string Translated_Project_Path = Translated_Path;
				Get_Project_Files(Original_Path, Translated_Project_Path, out List<string> Original_Files, out List<string> _);
				_ = Original_Files.Count;
			}
		}
		else
		{
			string Original_Path = File_Path;
			string Translated_Path1 = Translated_Path;
			Get_Project_Files(Original_Path, Translated_Path1, out List<string> Original_Files, out List<string> Translated_Files);
			// An empty original list means Get_Project_Files has already shown why, so no selector
			// is opened.
			if (Original_Files.Count > 0)
			{
				using (var Comparison_Selector = new ConversionComparisonSelector(Original_Files, Translated_Files))
				{
					Comparison_Selector.ShowDialog(Program_State.Main_Form);
				}
			}
		}
	}

	/// <summary>
	/// Both out lists are always created, so callers can read Count; a missing path or an original
	/// folder without source files yields empty lists and one information message. Original files
	/// are found by the source extension, and translated files are searched only once at least one
	/// original exists.
	/// </summary>
	private static void Get_Project_Files(string Original_Path, string Translated_Path, out List<string> Original_Files, out List<string> Translated_Files)
	{
		Original_Files = new List<string>();
		Translated_Files = new List<string>();
		if (Directory.Exists(Original_Path))
		{
			if (Directory.Exists(Translated_Path))
			{
				FileHelperMethods.Search_Directory(Original_Path, "*" + App.SourceFileExtension, Original_Files);
				if (Original_Files.Count > 0)
				{
					// Translated files are matched by the target extensions (.h and .cpp for C++,
					// otherwise the target file extension) and the configured additional target
					// extension. Results accumulate in one list in that order.
					string[] Translated_Extensions = App.CppProject
						? new string[] { ".h", ".cpp", Options.File_Associations.Additional_Target_Extension }
						: new string[] { App.TargetFileExtension, Options.File_Associations.Additional_Target_Extension };
					// Each extension appends its matches to the same Translated_Files list.
					for (int Extension_Index = 0; Extension_Index < Translated_Extensions.Length; Extension_Index++)
					{
						FileHelperMethods.Search_Directory(Translated_Path, "*" + Translated_Extensions[Extension_Index], Translated_Files);
					}

					return;
				}

				Message_Box_Common.Display_Information(Program_State.Main_Form, "The path " + Original_Path + " did not contain any original source code files.");

				return;
			}

			Message_Box_Common.Display_Information(Program_State.Main_Form, "The path " + Translated_Path + " was not found.");

			return;
		}

		Message_Box_Common.Display_Information(Program_State.Main_Form, "The path " + Original_Path + " was not found.");
	}
}
