/*
 * Exposes four remembered folder paths as static string properties. Each property reads and writes
 * one setting through TorbeLio under its own constant key. The properties share no state beyond
 * those keys, so they can be read or set in any order.
 */
using System.IO;


public static class LastFolders
{
  /// <summary>
  /// Each key string selects the stored setting, so renaming one makes its property read a
  /// different setting than before.
  /// </summary>
  private const string lastConversionFolderKey = "Last Conversion Folder";
  public static string LastConversionFolder
  {
    get
    {
            return TorbeLio.getSettingString(lastConversionFolderKey, "");
    }
    set
    {
            TorbeLio.storeSetting(lastConversionFolderKey, value);
    }
  }

  private const string lastCPPFileDirectoryKey = "Last CPP File Dir";
  public static string LastCPPFileDirectory
  {
    get
    {
            return TorbeLio.getSettingString(lastCPPFileDirectoryKey, "");
    }
    set
    {
            TorbeLio.storeSetting(lastCPPFileDirectoryKey, value);
    }
  }

  private const string lastHeaderFileDirectoryKey = "Last Header File Dir";
  public static string LastHeaderFileDirectory
  {
    get
    {
            return TorbeLio.getSettingString(lastHeaderFileDirectoryKey, "");
    }
    set
    {
            TorbeLio.storeSetting(lastHeaderFileDirectoryKey, value);
    }
  }

  /// <summary>
  /// The key text is worded differently from the property name, so search by the key string to find
  /// the stored value.
  /// </summary>
  private const string lastAddedIncludeFolderKey = "Last Add Include Folder";
  public static string LastAddedIncludeFolder
  {
    get
    {
            return TorbeLio.getSettingString(lastAddedIncludeFolderKey, "");
    }
    set
    {
            TorbeLio.storeSetting(lastAddedIncludeFolderKey, value);
    }
  }
}
