/*
 * Deletes and recreates the history files in the Default profile folder of Chrome, under the local
 * application data folder, and switches recording off or on by marking those files read-only or
 * normal. Clear empties the folder's history files and leaves empty History, Visited Links and
 * Archived History files behind, which Disable and Enable then expect to exist. IsEnabled reads
 * the state back from History alone.
 */
namespace ChromeHistoryDisabler;

public static class GoogleChromeHistory
{
    /// <summary>
    /// Rebuilt on each access, and only the Default profile folder is covered.
    /// </summary>
    public static string ChromeFolder
    {
        get
        {
            var appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            return System.IO.Path.Combine(appDataPath, @"Google\Chrome\User Data\Default");
        }
    }

    public static void Clear()
    {
        // Only top-level files are scanned. A name matches if it is exactly Visited Links or
        // contains History with matching case, so History-journal is deleted as well as History.
        foreach (var file in System.IO.Directory.GetFiles(ChromeFolder))
        {
            if (System.IO.Path.GetFileName(file) == "Visited Links")
            {
                System.IO.File.Delete(file);
            }
            else if (System.IO.Path.GetFileName(file) == "Archived History")
            {
                System.IO.File.Delete(file);
            }
            else if (System.IO.Path.GetFileName(file).Contains("History"))
            {
                System.IO.File.Delete(file);
            }
        }

        // Missing files are recreated empty so that Disable and Enable can follow Clear, since
        // SetAttributes throws FileNotFoundException on an absent file.
        if (!System.IO.File.Exists(System.IO.Path.Combine(ChromeFolder, "History")))
        {
            System.IO.File.CreateText(System.IO.Path.Combine(ChromeFolder, "History")).Close();
        }

        if (!System.IO.File.Exists(System.IO.Path.Combine(ChromeFolder, "Visited Links")))
        {
            System.IO.File.CreateText(System.IO.Path.Combine(ChromeFolder, "Visited Links")).Close();
        }

        if (!System.IO.File.Exists(System.IO.Path.Combine(ChromeFolder, "Archived History")))
        {
            System.IO.File.CreateText(System.IO.Path.Combine(ChromeFolder, "Archived History")).Close();
        }
    }

    public static void Disable()
    {
        // SetAttributes replaces the whole attribute set, so any other attributes on the file are
        // dropped, and Enable's Normal clears them all.
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "History"), System.IO.FileAttributes.ReadOnly);
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "Visited Links"), System.IO.FileAttributes.ReadOnly);
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "Archived History"), System.IO.FileAttributes.ReadOnly);
    }

    public static void Enable()
    {
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "History"), System.IO.FileAttributes.Normal);
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "Visited Links"), System.IO.FileAttributes.Normal);
        System.IO.File.SetAttributes(System.IO.Path.Combine(ChromeFolder, "Archived History"), System.IO.FileAttributes.Normal);
    }

    public static bool IsEnabled
    {
        get
        {
            // Only History is checked, and the other two files are assumed to share its state.
            var history = new System.IO.FileInfo(System.IO.Path.Combine(ChromeFolder, "History"));
            return !history.IsReadOnly;
        }
    }
}
