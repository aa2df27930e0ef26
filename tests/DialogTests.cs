/*
 * Drives dialogs in the running app. An image chosen in the chooser is previewed, dropped on
 * Cancel, and kept on Done and then saved on OK. The macro and log level lists show their help
 * files and close with Done.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ConfigApp.Tests
{
    public class DialogTests
    {
        [Fact]
        public void AnImageChosenThroughImageChooserIsPreviewedAndSaved()
        {
            // The option's filter leaves a .gif out of the file dialog's list: Mono's dialog draws no
            // thumbnail of it, so closing the dialog cannot hang on one.
            string image = Path.Combine(App.InstallDir, "tile.gif");
            // A blank 8 by 8 bitmap is enough, because the test checks only the path and that a
            // preview image loaded.
            new Bitmap(8, 8).Save(image, ImageFormat.Gif);
            // The chooser opens on the stored path even when its file is gone.
            string gone = Path.Combine(App.InstallDir, "gone.png");
            App.Settings.SetValue("TileImage", gone);
            // Controls[1] is the row's text box, as pGinaStringOption lays out its rows.
            Func<FormMain, TextBox> path = form => (TextBox)App.Row(form, "General", "Logon image").Controls[1];
            Func<FormMain, bool> open = App.Press("General", "Logon image", "Choose Image");
            Func<FormMain, bool> browse = form =>
            {
                App.Click(App.Dialog("ImageChooser"), "Browse");
                return true;
            };

            // The first pass picks the file and cancels, so the row must keep the old path. The
            // second pass picks it again and presses Done and then OK, which saves it.
            App.RunUntilExit(
                open, App.Shown("ImageChooser"), browse, App.ChooseFile(image),
                form =>
                {
                    PictureBox preview = App.Find<PictureBox>(App.Dialog("ImageChooser"), p => true);
                    Assert.Equal(image, preview.ImageLocation);
                    // Returning false retries this step on the next tick until the preview holds
                    // an image.
                    if (preview.Image == null)
                        return false;
                    App.Click(App.Dialog("ImageChooser"), "Cancel");
                    return true;
                },
                form => App.Dialog("ImageChooser") == null && path(form).Text == gone,
                open, App.Shown("ImageChooser"), browse, App.ChooseFile(image),
                form =>
                {
                    // Unlike the Cancel pass, this pass must leave the chosen path in the row's
                    // text box.
                    App.Click(App.Dialog("ImageChooser"), "Done");
                    return true;
                },
                form =>
                {
                    Assert.Equal(image, path(form).Text);
                    // OK saves every option and ends the app, which lets RunUntilExit return.
                    App.Click(form, "OK");
                    return true;
                });
            // Checked after the run, once Save has written the row through the shared settings.
            Assert.Equal(image, App.Settings.GetValue("TileImage"));
        }

        [Fact]
        public void TheMacroAndLogLevelListsShowTheirTextAndCloseWithDone()
        {
            // Turns on the option the Message row depends on, so that row and its Macros button
            // are enabled.
            App.Settings.SetValue("ShowMotd", 1, RegistryValueKind.DWord);
            // Builds a step that compares a list's text box with its help file under docs,
            // trimming both, and then closes the list with Done.
            Func<string, string, Func<FormMain, bool>> readAndClose = (dialog, file) => form =>
            {
                Form list = App.Dialog(dialog);
                Assert.Equal(File.ReadAllText(Path.Combine(Application.StartupPath, "docs", file)).Trim(),
                    App.Find<RichTextBox>(list, t => true).Text.Trim());
                App.Click(list, "Done");
                return true;
            };
            App.Run(
                App.Press("General", "Message", "Macros"),
                App.Shown("MacroList"),
                readAndClose("MacroList", "Macros.txt"),
                App.Gone("MacroList"),
                App.Press("Logging", "Log level", "Log Levels"),
                App.Shown("LogLevelList"),
                readAndClose("LogLevelList", "Log Levels.txt"),
                App.Gone("LogLevelList"));
        }
    }
}
