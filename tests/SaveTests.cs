using System.IO;
using System.Threading;
using Xunit;

public class SaveTests : GameTest
{
    private static string Backups { get { return Path.Combine(DataPath, "Backups"); } }
    private static ES3Settings Settings { get { return new ES3Settings("SaveFile.es3"); } }

    // Job 10: timestamped backups (10 kept), one pre-update backup, delete all
    [Fact]
    public void BackupsAreCappedAndDeleted()
    {
        ES3.Save("level", 4, "SaveFile.es3");
        // The sleep gives each backup its own timestamped name. Of 12 backups, only the newest 10
        // are kept.
        for (int i = 0; i < 12; i++) { SaveBackupManager.CreateBackup(); Thread.Sleep(5); }
        Assert.Equal(10, Directory.GetFiles(Backups, "SaveFile_*.es3").Length);

        SaveBackupManager.CreatePreUpdateBackup();
        ES3.Save("level", 5, "SaveFile.es3");
        // The second pre-update backup leaves the first in place: it still holds level 4 while the
        // save holds 5.
        SaveBackupManager.CreatePreUpdateBackup();
        Assert.Equal(4, ES3.Load<int>("level", "preUpdateBackup.es3"));

        SaveBackupManager.DeleteAllBackups();
        Assert.Empty(Directory.GetFiles(Backups));
    }

    // A save with a level out of range comes back from the newest valid backup
    [Fact]
    public void BadLevelRestoredFromNewestValidBackup()
    {
        Directory.CreateDirectory(Backups);
        ES3.Save("level", 7, Path.Combine(Backups, "SaveFile_older.es3"));
        // The sleeps give the backups distinct write times. The newest backup has level 0 and is
        // passed over, so 8 is restored rather than 7.
        Thread.Sleep(20);
        ES3.Save("level", 8, Path.Combine(Backups, "SaveFile_newer.es3"));
        Thread.Sleep(20);
        ES3.Save("level", 0, Path.Combine(Backups, "SaveFile_newest_bad.es3"));
        ES3.Save("level", 0, "SaveFile.es3");

        SaveRecoveryManager.CheckSaveIntegrity(Settings);

        Assert.Equal(8, ES3.Load<int>("level", "SaveFile.es3"));
    }

    // A corrupt save with no backup is reset to the defaults, and the game starts from them
    [Fact]
    public void CorruptSaveWithoutBackupResets()
    {
        File.WriteAllText(Path.Combine(DataPath, "SaveFile.es3"), "{ broken");

        Managers();

        Assert.Equal(1, Player.GetPlayerLevel());
        Assert.Equal(3, Player.GetPlayerCoins());
        Assert.Equal(25, Player.GetTimerDuration());
        Assert.Equal(120f, ES3.Load<float>("travelInterval", "SaveFile.es3"));
    }

    // SafeLoad gives the default for a missing key and for a value of the wrong type
    [Fact]
    public void SafeLoadFallsBackToDefault()
    {
        ES3.Save("name", "Ithya", "SaveFile.es3");
        Assert.Equal(9, SaveUtils.SafeLoad("missing", 9, Settings));
        // A string stored under "name" and read as an int falls back to the default 9.
        Assert.Equal(9, SaveUtils.SafeLoad("name", 9, Settings));
        Assert.Equal("Ithya", SaveUtils.SafeLoad("name", "", Settings));
    }
}
