/*
 * Converts a folder of source files in the original language into a target folder. After
 * validating input and resetting shared conversion state, it gathers source and dependency files
 * and runs a Folder_Conversion_Job through Thread_Handling. It then converts the project file,
 * optionally copies non-source files, copies dependencies and reports the outcome.
 * Convert_From_Command_Line sends two arguments either to that folder path or to a single-file
 * conversion. Static flags on frmMain, chiefly Testing, decide which messages, resets and UI
 * updates happen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

static class FolderConverter
{
   public static void Convert(string folderPath, string folderNamesConversion, bool restartAppAfterConversion, bool closeAppAfterConversion = false)
   {
   frmMain.Instance.WriteText("");
   // A call made while a conversion is running returns at once, leaving only the cleared output
   // text.
   if (frmMain.ConversionInProgress)
      return;
   if (folderPath.Length == 0)
   {
      // Each validation failure below turns Testing off before showing its notice and error text.
      if (frmMain.Testing)
         frmMain.Testing = false;
      Message.Notify("Select a folder for the " + App.OriginalLanguageName + " source files.");
      frmMain.Instance.WriteText_Error();
      return;
   }
   if (!Directory.Exists(folderPath))
   {
      if (frmMain.Testing)
         frmMain.Testing = false;
      Message.Notify("The " + App.OriginalLanguageName + " source folder specified was not found.");
      frmMain.Instance.WriteText_Error();
      return;
   }
   // A failed language check clears the text rather than showing an error.
   if (!frmMain.VerifyLanguageSelected(folderNamesConversion, folderPath))
   {
      frmMain.Instance.ClearText();
      return;
   }
   if (!frmMain.Testing)
      frmMain.Instance.Update_Disabled = false;
   if (!frmMain.Testing)
      frmMain.Options_ResetControls();
   // Returns above this point leave Update_Disabled and the option controls as they were; from
   // here on, the finally block restores them on every exit, including a thrown exception.
   try
   {
      frmMain.Instance.Color_Text_Indicator_Disabled = false;
      frmMain.Instance.WriteText(folderNamesConversion);
      // Captured before the reset and the file search, so the summary receives the tick count from
      // when the whole run began.
      int start = Environment.TickCount;
      // Shared converter and string state is cleared so a previous run does not carry into this
      // one.
      Common_Code_Conversion.Reset();
      Strings.Reset();
      // Recent folders are recorded only outside test runs.
      if (!frmMain.Testing)
      {
         RecentFolders.ConvertedFolder = folderNamesConversion;
         RecentFolders.OriginalFolder = folderPath;
      }
      List<string> sourceFilesPaths = new List<string>();
      // The pattern is "*" plus the original extension, so only files with that extension are
      // collected.
      Common_Code_Conversion_IO.Search_Folder_Files(folderPath, "*" + App.OriginalLanguageExtension, sourceFilesPaths);
      if (sourceFilesPaths.Count == 0)
      {
         if (frmMain.Testing)
            frmMain.Testing = false;
         Message.Notify("No " + App.OriginalLanguageName + " source files were found in the folder specified.");
         frmMain.Instance.WriteText_Error();
         return;
      }
      List<string> dependencyFilesToCopyPaths = new List<string>();
      Common_Code_Conversion_IO.Search_Folder_Dependency_Files_Recursively(folderPath, folderNamesConversion, folderPath, folderNamesConversion, dependencyFilesToCopyPaths);
      List<string> destinationPaths = new List<string>();
      // The list holds one null slot per source file, so with 12 sources the job can assign any
      // slot 0 to 11 by index.
      destinationPaths.AddRange(new string[sourceFilesPaths.Count]);  //ensure enough space for each initial thread to update its section
      // The job runs multithreaded unless SingleThreaded is set.
      Folder_Conversion_Job conversionJob = new Folder_Conversion_Job(sourceFilesPaths, folderPath, folderNamesConversion, destinationPaths, !ConversionSettings.SingleThreaded);
      Thread_Handling.Run(conversionJob);
      // The count is taken right after the job, before the project file and copy steps run.
      int initialConversionErrors = conversionJob.ConversionErrors;
      // On cancellation, the project file and copy steps are skipped; only the finally block still
      // runs.
      if (App.ConversionCancelled)
      {
         if (frmMain.Testing)
            Console.WriteLine("The folder conversion was cancelled.");
         else
            Message.INotify("The folder conversion was cancelled.");
         return;
      }
      int startIndex, endIndex, currentLineNumberInFile;
      // Error positions held in shared conversion state are handed to the project file conversion.
      Common_Code_Conversion.Get_Error_Indexes(out startIndex, out endIndex, out currentLineNumberInFile);
      Convert_Project_File.Convert(folderPath, folderNamesConversion, startIndex, endIndex, currentLineNumberInFile);
      if (Options.Current.CopyNonSourceFiles)
         Copy_Non_Source_Files(folderPath, folderNamesConversion, sourceFilesPaths);
      Common_Code_Conversion_IO.Copy_Dependency_Files(folderNamesConversion, dependencyFilesToCopyPaths);
      // No summary is shown when the app will restart or close.
      if (!restartAppAfterConversion && !closeAppAfterConversion)
         frmMain.Display_Conversion_Summary(start, initialConversionErrors);
      if (initialConversionErrors > 0)
      {
         if (App.IsConsoleApp)
            Message.Notify_Conversion_Errors();
         // A test run with errors that is not restarting prints the error statement and exits the
         // application.
         if (frmMain.Testing && !restartAppAfterConversion)
         {
            Console.WriteLine(Common_Code_Conversion.ConversionErrorsStatement);
            Application.Exit();
            return;
         }
         if (!closeAppAfterConversion)
         {
            if (!restartAppAfterConversion)
               frmMain.Instance.WriteText_Error_With_Link();
            frmMain.Instance.Color_Text_Indicator_Disabled = true;
         }
      }
      }
      finally
      {
         if (!frmMain.Testing)
            frmMain.Options_UnblockChanges();
         if (!frmMain.Testing)
            frmMain.Instance.Update_Disabled = true;
      }
   }

   /// <summary>
   /// Copies every file that is not in the source list to its matching path under the converted
   /// folder, creating directories as needed.
   /// </summary>
   static void Copy_Non_Source_Files(string folderPath, string folderNamesConversion, List<string> sourceFilesPaths)
   {
      List<string> allFilePaths = new List<string>();
      Common_Code_Conversion_IO.Search_Folder_Files(folderPath, "*.*", allFilePaths);
      for (int i = 0; i < allFilePaths.Count; i++)
      {
         string file = allFilePaths[i];

         if (!Common_Code_Conversion_IO.File_Is_Contained_In_List(sourceFilesPaths, file))
         {
            string fileInFolderNamesConvertedFolder = Functions_Path.Get_Converted_Path_Relative_To_Converted_Folder(file, folderPath, folderNamesConversion, false, true, true);

            // Files already present and identical at the destination are not copied again.
            if (Functions_Path.Files_Are_Identical(fileInFolderNamesConvertedFolder, allFilePaths[i]))
               continue;

            FileInfo fileInfo = new FileInfo(fileInFolderNamesConvertedFolder);
            fileInfo.Directory.Create();
            Common_Code_Conversion_IO.Copy_File(file, fileInFolderNamesConvertedFolder);
         }
      }
   }

   /// <summary>
   /// Acts only when exactly two arguments count; with hasExtraArgument the last one is ignored, so
   /// ["src","out","x"] counts as 2, and any other count does nothing.
   /// </summary>
   public static void Convert_From_Command_Line(string[] arguments, bool hasExtraArgument)
   {
      int argumentCount;
      if (hasExtraArgument)
         argumentCount = arguments.Length - 1;
      else
         argumentCount = arguments.Length;

      if (argumentCount == 2)
      {
         // A directory path takes precedence; a file path falls through to single-file conversion.
         if (Directory.Exists(arguments[0].Trim()))
         {
            string sourceFolder = Path.GetFullPath(arguments[0].Trim());
            string targetFolder = Path.GetFullPath(arguments[1].Trim());
            frmMain.Instance.Source_Folder_Text = sourceFolder;
            frmMain.Instance.Target_Folder_Text = targetFolder;
            Convert(sourceFolder, targetFolder, false, false);
            return;
         }
         if (File.Exists(arguments[0].Trim()))
         {
            string sourceFile = Path.GetFullPath(arguments[0].Trim());
            string targetFile = Path.GetFullPath(arguments[1].Trim());
            RecentFolders.FileFolder = Path.GetDirectoryName(sourceFile);
            string fileText;
            // The file text is loaded into the original code view, which Convert_And_Save then
            // reads back.
            Common_Code_Conversion_IO.Read_File(sourceFile, out fileText);
            frmMain.Instance.Original_Code_Text = fileText;
            File_Conversion.Set_File(Path.GetFileName(sourceFile), Path.GetDirectoryName(sourceFile), false);
            File_Conversion.Convert_And_Save(targetFile, frmMain.Instance.Original_Code_Text, frmMain.Instance.Converted_Code_Text, ConversionSettings.SingleThreaded);
         }
      }
   }
}
