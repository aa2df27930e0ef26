/*
 * Loads encryption keys through the System Information page. A valid key replaces the installed
 * one, and the old key is kept beside it as pGinaKey.old.dll. The chosen file is gone afterwards,
 * and the stored user name is re-encrypted but still reads back. Files that are no key library
 * leave everything as it was.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ConfigApp.Tests
{
    public class LoadKeyTests
    {
        static readonly string Installed = Path.Combine(App.InstallDir, "pGinaKey.dll");

        static string Choose(string source)
        {
            // A fresh folder per call lets copies with the same file name exist side by side.
            string chosen = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "pGinaKey.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(chosen));
            File.Copy(source, chosen);
            return chosen;
        }

        static readonly Func<FormMain, bool> LoadKey = App.Press("System Information", "Encryption Key", "Load Key");

        [Fact]
        public void LoadKeyInstallsTheChosenKeyAndReencryptsTheUserName()
        {
            byte[] firstKey = File.ReadAllBytes(Installed);
            string chosen = Choose(Path.Combine(Application.StartupPath, "otherkey", "pGinaKey.dll"));
            byte[] secondKey = File.ReadAllBytes(chosen);
            pGina.Settings.SetEncryptedString("lastSuccessfulUsername", "alice");
            // The raw registry bytes, kept to show that the loaded key changes what is stored.
            object stored = App.Settings.GetValue("lastSuccessfulUsername");

            App.Run(LoadKey, App.ChooseFile(chosen), App.Answer("The encryption key was loaded.", "OK"));

            Assert.Equal(firstKey, File.ReadAllBytes(Path.Combine(App.InstallDir, "pGinaKey.old.dll")));
            Assert.Equal(secondKey, File.ReadAllBytes(Installed));
            Assert.False(File.Exists(chosen));
            // The plain text is the same under the new key: the stored value differs but decrypts
            // to the same name.
            Assert.NotEqual(stored, App.Settings.GetValue("lastSuccessfulUsername"));
            Assert.Equal("alice", pGina.Settings.GetEncryptedString("lastSuccessfulUsername"));
        }

        [Fact]
        public void AFileThatIsNoKeyLibraryChangesNothing()
        {
            byte[] key = File.ReadAllBytes(Installed);
            pGina.Settings.SetEncryptedString("lastSuccessfulUsername", "bob");
            object stored = App.Settings.GetValue("lastSuccessfulUsername");
            string text = Choose(Path.Combine(Application.StartupPath, "docs", "About.txt"));
            // A real library that is still no key, unlike the text file, which is no library at
            // all.
            string noKey = Choose(Path.Combine(Application.StartupPath, "pGinaCrypt.dll"));

            App.Run(LoadKey, App.ChooseFile(text), App.Answer("The encryption key could not be loaded.", "OK"),
                LoadKey, App.ChooseFile(noKey), App.Answer("The encryption key could not be loaded.", "OK"));

            Assert.Equal(key, File.ReadAllBytes(Installed));
            // Rejected files are left where they were.
            Assert.True(File.Exists(text) && File.Exists(noKey));
            Assert.Equal(stored, App.Settings.GetValue("lastSuccessfulUsername"));
        }
    }
}
