/*
 * Checks the app at start: the category list and About page, and the System Information rows
 * filled from the tests' registry and install folder. It also checks switching pages and the
 * locale handling. A culture with no locale file falls back to English after a message. With no
 * locale folder, the app shows a message and ends.
 */
using System.Globalization;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ConfigApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnAboutWithCategoriesAndSystemInformation()
        {
            App.Run(form =>
            {
                // Categories are read by index, so their order is checked as well as their
                // presence.
                Assert.Equal(new[] { "About", "General", "Logging", "System Information" },
                    new[] { 0, 1, 2, 3 }.Select(i => form.treeView.Nodes[i].Text));
                GroupBox about = App.Page(form, "About");
                Assert.True(about.Visible);
                Assert.Equal(File.ReadAllText(Path.Combine(Application.StartupPath, "docs", "About.txt")),
                    App.Find<WrappingLabel>(about, l => true).Text);

                // Row matches by prefix, so the path and version must read back what App's setup
                // wrote to the registry.
                Assert.Equal("Browse", App.Row(form, "System Information", "Installation Path: " + App.InstallDir).Controls[1].Text);
                Assert.NotNull(App.Row(form, "System Information", "Version: 1.2.3"));
                // The registry holds x64 as the windows architecture, and the row ends by showing
                // it in parentheses.
                Assert.EndsWith("(x64)", App.Row(form, "System Information", "Operating System").Controls[0].Text);
                InnerFlowPanel service = App.Row(form, "System Information", "Service Status: Stopped");
                // The service starts stopped, so Start is enabled and Stop is not.
                Assert.True(service.Controls[1].Enabled);
                Assert.False(service.Controls[2].Enabled);
                Assert.Equal("Load Key", App.Row(form, "System Information", "Encryption Key").Controls[1].Text);
                return true;
            });
        }

        [Fact]
        public void ChoosingACategoryShowsItsPageAndHidesTheLastOne()
        {
            App.Run(form =>
            {
                form.treeView.SelectedNode = form.treeView.Nodes["General"];
                Assert.True(App.Page(form, "General").Visible);
                Assert.False(App.Page(form, "About").Visible);
                form.treeView.SelectedNode = form.treeView.Nodes["System Information"];
                Assert.True(App.Page(form, "System Information").Visible);
                Assert.False(App.Page(form, "General").Visible);
                return true;
            });
        }

        [Fact]
        public void ALanguageWithNoLocaleFileFallsBackToEnglish()
        {
            // A culture with no locale file triggers the English fallback message.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                App.Run(App.Answer("English options will be used instead", "OK"),
                    form => form != null && form.treeView.Nodes.ContainsKey("System Information"));
            }
            finally
            {
                // Restores the culture so later tests on this thread start from en-US again.
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            }
        }

        [Fact]
        public void WithNoLocaleFileTheAppSaysSoAndExits()
        {
            string locale = Path.Combine(Application.StartupPath, "locale");
            // Renaming the folder hides every locale file; the finally moves it back even if the
            // run fails.
            Directory.Move(locale, locale + ".off");
            try
            {
                App.RunUntilExit(App.Answer("Could not locate a language file", "OK"));
            }
            finally
            {
                Directory.Move(locale + ".off", locale);
            }
        }
    }
}
