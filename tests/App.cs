using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigApp.Tests
{
    /// <summary>
    /// Starts the app as Program.Main does, on a registry and an install folder of the tests' own,
    /// and plays steps on it from a timer. A step returns false to be tried again on the next
    /// tick; once the steps are done, or one fails, the open windows are closed.
    /// </summary>
    static class App
    {
        public const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Instance;

        public static readonly string InstallDir = Path.Combine(Path.GetTempPath(), "configapp-tests-" + Guid.NewGuid());

        static App()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(InstallDir, "registry"));
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            // A control touched from a thread other than its own then throws, as under a debugger.
            Control.CheckForIllegalCrossThreadCalls = true;
            Directory.CreateDirectory(InstallDir);
            foreach (string name in new[] { "pGinaCrypt.dll", "pGinaKey.dll" })
                File.Copy(Path.Combine(Application.StartupPath, name), Path.Combine(InstallDir, name));
            Settings.SetValue("", InstallDir);
            RegistryKey uninstall = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\pGina");
            uninstall.SetValue("DisplayVersion", "1.2.3");
            uninstall.SetValue("windowsArchitecture", "x64");
        }

        public static RegistryKey Settings
        {
            get { return Registry.LocalMachine.CreateSubKey(@"Software\pGina"); }
        }

        public static void Run(params Func<FormMain, bool>[] steps)
        {
            Run(false, steps);
        }

        /// <summary>
        /// Plays the steps, then waits for the app to end by itself.
        /// </summary>
        public static void RunUntilExit(params Func<FormMain, bool>[] steps)
        {
            Run(true, steps);
        }

        static void Run(bool untilExit, Func<FormMain, bool>[] steps)
        {
            int next = 0;
            bool posted = false;
            ExceptionDispatchInfo failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // Mono fires no tick of a timer while its Tick runs, so each step runs from a message
            // of its own, and a step that shows a modal window lets the later steps run in it.
            Control invoker = new Control();
            IntPtr handle = invoker.Handle;
            MethodInvoker play = delegate
            {
                posted = false;
                FormMain form = Application.OpenForms.OfType<FormMain>().FirstOrDefault();
                if (failure == null && DateTime.Now > deadline)
                    failure = ExceptionDispatchInfo.Capture(new TimeoutException("Step " + next + " of " + steps.Length + " did not end"));
                if (failure != null || (next == steps.Length && !untilExit))
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (top is FormMain)
                    {
                        typeof(FormMain).GetField("IsExiting", Instance).SetValue(top, true);
                        Application.Exit();
                    }
                    else if (top != null)
                        top.Close();
                    return;
                }
                if (next == steps.Length)
                    return;
                int step = next++;
                try
                {
                    if (!steps[step](form))
                        next = step;
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
            };
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                if (!posted)
                {
                    posted = true;
                    invoker.BeginInvoke(play);
                }
            };
            timer.Start();
            // A window that blocks its own message loop stops the steps: end the run instead.
            System.Threading.Timer watchdog = new System.Threading.Timer(delegate
            {
                Console.WriteLine("The app hung at step " + next + " of " + steps.Length);
                Environment.Exit(1);
            }, null, 90000, -1);
            Program.Main();
            watchdog.Dispose();
            timer.Dispose();
            invoker.Dispose();
            foreach (Form left in Application.OpenForms.Cast<Form>().ToArray())
                left.Dispose();
            if (failure != null)
                failure.Throw();
            Assert.Equal(steps.Length, next);
        }

        public static Form Dialog(string typeName)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typeName);
        }

        /// <summary>
        /// A step that shows a category's page and presses a button of the row that Row finds.
        /// </summary>
        public static Func<FormMain, bool> Press(string category, string row, string button)
        {
            return form =>
            {
                form.treeView.SelectedNode = form.treeView.Nodes[category];
                Click(Row(form, category, row), button);
                return true;
            };
        }

        /// <summary>
        /// Steps that wait for a window of that type to be open, or closed.
        /// </summary>
        public static Func<FormMain, bool> Shown(string typeName)
        {
            return form => Dialog(typeName) != null;
        }

        public static Func<FormMain, bool> Gone(string typeName)
        {
            return form => Dialog(typeName) == null;
        }

        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Instance);
                if (field != null)
                    return field.GetValue(owner);
            }
        }

        /// <summary>
        /// A step that waits for a message box, checks that it holds text and presses button.
        /// </summary>
        public static Func<FormMain, bool> Answer(string text, string button)
        {
            return form =>
            {
                Form box = Dialog("MessageBoxForm");
                if (box == null)
                    return false;
                Assert.Contains(text, (string)Field(box, "msgbox_text"));
                Click(box, button);
                return true;
            };
        }

        /// <summary>
        /// A step that waits for the open file dialog and opens path in it.
        /// </summary>
        public static Func<FormMain, bool> ChooseFile(string path)
        {
            return form =>
            {
                Form dialog = Dialog("DialogForm");
                if (dialog == null)
                    return false;
                object fileDialog = Field(dialog, "owner");
                ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = path;
                ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
                return true;
            };
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                T found = child as T;
                if (found == null || !match(found))
                    found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void Click(Control root, string text)
        {
            Find<Button>(root, b => b.Text.Replace("&", "") == text).PerformClick();
        }

        public static GroupBox Page(FormMain form, string category)
        {
            return (GroupBox)form.treeView.Nodes[category].Tag;
        }

        /// <summary>
        /// The row of a page whose first control reads text.
        /// </summary>
        public static InnerFlowPanel Row(FormMain form, string category, string text)
        {
            return Find<InnerFlowPanel>(Page(form, category), r => r.Controls[0].Text.StartsWith(text));
        }
    }
}
