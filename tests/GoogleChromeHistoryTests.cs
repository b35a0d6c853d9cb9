/*
 * Tests of GoogleChromeHistory run against a throwaway profile. Each test instance gets its own
 * temporary directory, points XDG_DATA_HOME at it, creates the Chrome folder inside, and Dispose
 * deletes the whole tree. One test checks that Disable and Enable toggle read-only on the three
 * history files along with IsEnabled. The other checks what Clear empties, deletes and keeps.
 */
namespace ChromeHistoryDisabler.Tests;

/// <summary>
/// Each test gets a fresh profile folder: on Linux LocalApplicationData comes from XDG_DATA_HOME.
/// </summary>
public class GoogleChromeHistoryTests : System.IDisposable
{
    private static readonly string[] HistoryFiles = { "History", "Visited Links", "Archived History" };

    private readonly string dataHome = System.IO.Directory.CreateTempSubdirectory().FullName;

    public GoogleChromeHistoryTests()
    {
        // Set before the folder is created, so that folder lands under the temporary directory
        // rather than a real profile.
        System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.dataHome);
        System.IO.Directory.CreateDirectory(GoogleChromeHistory.ChromeFolder);
    }

    public void Dispose()
    {
        // Recursive, so every file a test wrote goes with the directory.
        System.IO.Directory.Delete(this.dataHome, true);
    }

    private static string PathOf(string name)
    {
        return System.IO.Path.Combine(GoogleChromeHistory.ChromeFolder, name);
    }

    [Xunit.Fact]
    public void DisableMakesTheHistoryFilesReadOnlyAndEnableMakesThemWritable()
    {
        foreach (var name in HistoryFiles)
        {
            // Empty contents suffice, since only the read-only attribute is checked.
            System.IO.File.WriteAllText(PathOf(name), "");
        }
        Xunit.Assert.True(GoogleChromeHistory.IsEnabled);

        GoogleChromeHistory.Disable();
        Xunit.Assert.All(HistoryFiles, name => Xunit.Assert.True(new System.IO.FileInfo(PathOf(name)).IsReadOnly));
        Xunit.Assert.False(GoogleChromeHistory.IsEnabled);

        GoogleChromeHistory.Enable();
        Xunit.Assert.All(HistoryFiles, name => Xunit.Assert.False(new System.IO.FileInfo(PathOf(name)).IsReadOnly));
        Xunit.Assert.True(GoogleChromeHistory.IsEnabled);
    }

    [Xunit.Fact]
    public void ClearEmptiesTheHistoryFilesAndLeavesOtherFiles()
    {
        System.IO.File.WriteAllText(PathOf("History"), "visits");
        System.IO.File.WriteAllText(PathOf("History-journal"), "journal");
        System.IO.File.WriteAllText(PathOf("Visited Links"), "links");
        System.IO.File.WriteAllText(PathOf("Bookmarks"), "bookmarks");

        GoogleChromeHistory.Clear();

        // Archived History was never written, so this passes only if Clear leaves that file
        // present and empty.
        Xunit.Assert.All(HistoryFiles, name => Xunit.Assert.Equal("", System.IO.File.ReadAllText(PathOf(name))));
        // The journal is expected to be removed, not emptied like the history files.
        Xunit.Assert.False(System.IO.File.Exists(PathOf("History-journal")));
        Xunit.Assert.Equal("bookmarks", System.IO.File.ReadAllText(PathOf("Bookmarks")));
    }
}
