/*
 * Exercises the settings window in the running app. OK writes each option with its registry type
 * and exits. An integer that is out of range or not a number keeps the window open and marks its
 * row until fixed. Integer rows filter keys and step with Up and Down within their range. A check
 * box enables its dependent row. Cancel and Close ask first and save nothing. The service buttons
 * swap their enabled state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ConfigApp.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Controls[1] of a row is its text box; Controls[0] is the label.
        /// </summary>
        static TextBox Box(FormMain form, string category, string description)
        {
            return (TextBox)App.Row(form, category, description).Controls[1];
        }

        [Fact]
        public void OkSavesEveryOptionAndExits()
        {
            App.RunUntilExit(form =>
            {
                // The first check box found on the General page is the option written as ShowMotd
                // below.
                App.Find<CheckBox>(App.Page(form, "General"), c => true).Checked = true;
                Box(form, "General", "Message").Text = "Hello";
                // Typed as text, yet saved as a DWORD, as the value kind check below shows.
                Box(form, "Logging", "Log level").Text = "3";
                App.Click(form, "OK");
                return true;
            });
            RegistryKey settings = App.Settings;
            Assert.Equal(RegistryValueKind.DWord, settings.GetValueKind("ShowMotd"));
            Assert.Equal(1, settings.GetValue("ShowMotd"));
            Assert.Equal(RegistryValueKind.String, settings.GetValueKind("Motd"));
            Assert.Equal("Hello", settings.GetValue("Motd"));
            Assert.Equal(RegistryValueKind.DWord, settings.GetValueKind("LogLevel"));
            Assert.Equal(3, settings.GetValue("LogLevel"));
        }

        [Fact]
        public void AWrongIntegerKeepsTheWindowOpenAndIsHighlightedUntilFixed()
        {
            // Stored as 2 so the final checks can tell that the rejected entries were never
            // written.
            App.Settings.SetValue("LogLevel", 2, RegistryValueKind.DWord);
            App.RunUntilExit(
                form =>
                {
                    Assert.Equal("2", Box(form, "Logging", "Log level").Text);
                    Box(form, "Logging", "Log level").Text = "9";
                    // 9 is outside 0 to 4, so OK shows a message box instead of saving.
                    App.Click(form, "OK");
                    return true;
                },
                App.Answer("LogLevel must be in the range of 0..4!", "OK"),
                form =>
                {
                    Assert.True(App.Page(form, "Logging").Visible);
                    // While the entry is wrong, the row's back colour differs from the page's.
                    Assert.NotEqual(App.Page(form, "Logging").BackColor, App.Row(form, "Logging", "Log level").BackColor);
                    Box(form, "Logging", "Log level").Text = "x";
                    App.Click(form, "OK");
                    return true;
                },
                App.Answer("LogLevel must be a valid integer!", "OK"),
                form =>
                {
                    // Neither rejected entry reached the registry.
                    Assert.Equal(2, App.Settings.GetValue("LogLevel"));
                    Control row = App.Row(form, "Logging", "Log level");
                    Color page = App.Page(form, "Logging").BackColor;
                    ((TextBox)row.Controls[1]).Text = "4";
                    App.Click(form, "OK");
                    // Checked right after the click: the row's colour is back to the page's once
                    // the value is valid.
                    Assert.Equal(page, row.BackColor);
                    return true;
                });
            Assert.Equal(4, App.Settings.GetValue("LogLevel"));
        }

        [Fact]
        public void IntegerRowsTakeDigitsAndStepWithinTheirRange()
        {
            App.Run(form =>
            {
                TextBox box = Box(form, "Logging", "Log level");
                // Key returns Handled, so a letter is swallowed while digits and backspace pass
                // through.
                Assert.True(Key(box, 'a'));
                Assert.False(Key(box, '7'));
                Assert.False(Key(box, '\b'));

                box.Text = "3";
                // Up adds one, so 3 becomes 4, and a second Up stays at 4, the top of the range.
                // Down from 1 gives 0 and then stays at 0.
                Key(box, Keys.Up);
                Assert.Equal("4", box.Text);
                Key(box, Keys.Up);
                Assert.Equal("4", box.Text);
                box.Text = "1";
                Key(box, Keys.Down);
                Assert.Equal("0", box.Text);
                Key(box, Keys.Down);
                Assert.Equal("0", box.Text);
                return true;
            });
        }

        static bool Key(TextBox box, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            // OnKeyPress is protected, so it is invoked through reflection, which raises the box's
            // KeyPress handlers as if the key were typed.
            typeof(Control).GetMethod("OnKeyPress", App.Instance).Invoke(box, new object[] { e });
            return e.Handled;
        }

        static void Key(TextBox box, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", App.Instance).Invoke(box, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void ABooleanEnablesTheRowsThatDependOnIt()
        {
            // Stored unchecked so the Message row starts disabled.
            App.Settings.SetValue("ShowMotd", 0, RegistryValueKind.DWord);
            App.Run(form =>
            {
                CheckBox show = App.Find<CheckBox>(App.Page(form, "General"), c => true);
                Control message = App.Row(form, "General", "Message");
                Assert.False(message.Enabled);
                show.Checked = true;
                Assert.True(message.Enabled);
                show.Checked = false;
                Assert.False(message.Enabled);
                return true;
            });
        }

        [Fact]
        public void CancelAndCloseAskFirstAndSaveNothing()
        {
            App.Settings.SetValue("Motd", "Before");
            App.RunUntilExit(
                form =>
                {
                    Box(form, "General", "Message").Text = "After";
                    App.Click(form, "Cancel");
                    return true;
                },
                App.Answer("are you sure you want to exit?", "No"),
                form =>
                {
                    Assert.True(form.Visible);
                    // Closing the window asks the same question as Cancel.
                    form.Close();
                    return true;
                },
                App.Answer("are you sure you want to exit?", "No"),
                form =>
                {
                    Assert.True(form.Visible);
                    App.Click(form, "Cancel");
                    return true;
                },
                App.Answer("are you sure you want to exit?", "Yes"));
            // Yes ends the app without saving, so the edited text never reaches the registry.
            Assert.Equal("Before", App.Settings.GetValue("Motd"));
        }

        [Fact]
        public void StartAndStopServiceShowTheNewStatus()
        {
            // Builds a step that finds the row by its status text and checks two buttons: Start,
            // Controls[1], must be enabled only when stopped, and Stop, Controls[2], only when
            // running.
            Func<string, Func<FormMain, bool>> shows = status => form =>
            {
                InnerFlowPanel service = App.Row(form, "System Information", "Service Status: " + status);
                Assert.Equal(status == "Stopped", service.Controls[1].Enabled);
                Assert.Equal(status == "Running", service.Controls[2].Enabled);
                return true;
            };
            // A plain Form appears while the service changes state, and it must close before the
            // new status is read.
            App.Run(App.Press("System Information", "Service Status", "Start"), App.Shown("Form"), App.Gone("Form"), shows("Running"),
                App.Press("System Information", "Service Status", "Stop"), App.Shown("Form"), App.Gone("Form"), shows("Stopped"));
        }
    }
}
