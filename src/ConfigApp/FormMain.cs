/*
 * Builds a settings dialog with a category tree on the left and one category page at a time on the
 * right; each page is a hidden GroupBox holding a top-down FlowLayoutPanel. On load it initialises
 * Locale, adds an About page, lets pGinaOptionInfo.LoadSettings add option controls through
 * AddOption, and wires boolean options to the options that depend on them. It then builds a System
 * Information page with the install path, version, OS, service controls and key loading. OK saves
 * every option in pGinaOptions and exits, while Cancel or closing asks first. IsExiting is the
 * shared flag that lets Application.Exit close the form without a second prompt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using pGinaCommon;

namespace ConfigApp
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Option objects keyed by RegValueName; Add throws ArgumentException on a duplicate name.
        /// A Hashtable does not enumerate in insertion order, and that affects both the dependency
        /// wiring and the save order in buttonOk_Click.
        /// </summary>
        private Hashtable pGinaOptions = new Hashtable();        
        /// <summary>
        /// Set before each deliberate exit (load failure, successful save, confirmed cancel) so
        /// FormMain_FormClosing lets the close through without asking again.
        /// </summary>
        private bool IsExiting;
        /// <summary>
        /// Created in FormMain_Load; the service buttons and serviceControlDialog use it, so they
        /// only work after that part of the load has run.
        /// </summary>
        private ServiceController pGinaSrvCS;
        /// <summary>
        /// Read once on load; shown on the System Information page and opened by browse_Click.
        /// </summary>
        private string InstallPath;

        public FormMain()
        {
            InitializeComponent();
        }
                
        /// <summary>
        /// Tags the option with its category, puts its BoundControl on that category's page
        /// (creating the page on first use) and registers it for dependency wiring and saving.
        /// </summary>
        public void AddOption(string category, pGinaOptionInfo info)
        {
            info.Category = category;
            AddCategory(category, info.BoundControl);
            pGinaOptions.Add(info.RegValueName, info);
        }

        /// <summary>
        /// Pages are found by tree node key, which equals the category text. The node's Tag holds
        /// the GroupBox, and the box's Controls[0] is the FlowLayoutPanel that receives the
        /// controls. Later calls with the same category only append to that panel, so controls
        /// appear in the order they were added.
        /// </summary>
        private void AddCategory(string category, Control control)
        {
            if (!treeView.Nodes.ContainsKey(category))
            {
                treeView.Nodes.Add(category, category);

                GroupBox box = new GroupBox();
                box.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                box.AutoSize = true;
                box.Location = new Point(0, 0);
                // All pages share position (0,0) and the panel's size, stacked on top of each
                // other; only Visible decides which one shows.
                box.Size = panel.Size;
                box.FlatStyle = FlatStyle.System;
                box.TabStop = false;
                box.Text = category;
                // Hidden until ShowCategory makes it the shown page.
                box.Visible = false;
                panel.Controls.Add(box);
                // The Tag link is how AddCategory, ShowCategory and serviceControlDialog find a
                // page from its node.
                treeView.Nodes[category].Tag = box;

                FlowLayoutPanel flowPanel = new FlowLayoutPanel();
                flowPanel.FlowDirection = FlowDirection.TopDown;
                flowPanel.WrapContents = false;
                flowPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                flowPanel.Dock = DockStyle.Fill;
                flowPanel.AutoScroll = true;
                box.Controls.Add(flowPanel);
            }

            FlowLayoutPanel panelContainer = (FlowLayoutPanel) ((GroupBox) treeView.Nodes[category].Tag).Controls[0];
            panelContainer.Controls.Add(control);
        }

        /// <summary>
        /// Any exception during setup shows its message and exits with IsExiting set, so no
        /// unsaved-settings prompt appears. This includes a failed file read, a bad dependency or a
        /// missing registry key or value.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();

            InstallPath = pGina.Settings.GetString("");

            try
            {
                // Locale must be ready first, because every category name and label below comes
                // from Locale.GetText.
                Locale.Init();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                IsExiting = true;
                Application.Exit();
                return;
            }

            try
            {
                //  Add the About Form
                WrappingLabel about = new WrappingLabel();
                // About.txt is read from docs beside the executable; if it is missing, the catch
                // below ends the app.
                about.Text = File.ReadAllText(Application.StartupPath + @"\docs\About.txt");
                AddCategory(Locale.GetText("About"), about);
                about = null;
                // Add each of our configurable options
                pGinaOptionInfo.LoadSettings(this);

                // See if any ui elements require other settings to be enabled                
                foreach (DictionaryEntry entry in pGinaOptions)
                {
                    pGinaOptionInfo info = entry.Value as pGinaOptionInfo;
                    if (info.DependsOn != "")
                    {
                        // An option with a non-empty DependsOn is handed to the boolean option it
                        // names. Naming an unknown or non-boolean option aborts the load with the
                        // message below.
                        if (pGinaOptions.ContainsKey(info.DependsOn) &&
                            pGinaOptions[info.DependsOn] is pGinaBooleanOption)
                        {
                            ((pGinaBooleanOption) pGinaOptions[info.DependsOn]).AddDependent(info);
                        }
                        else
                        {
                            throw new Exception(String.Format("Option {0} depends on invalid option {1}!",
                                info.RegValueName, info.DependsOn));
                        }
                    }
                }

                //  Setup system information
                pGinaSrvCS = new ServiceController("pGinaSrvCS");
                // The status is captured once here; later changes reach the label only through
                // serviceControlDialog.
                string pGinaServiceStatus = Locale.GetText("Service Status") + ": " + pGinaSrvCS.Status;
                
                InnerFlowPanel sysinfo = new InnerFlowPanel();
                WrappingLabel pathLabel = new WrappingLabel();
                pathLabel.Text = Locale.GetText("Installation Path") + ": " + InstallPath;
                Button pathButton = new Button();
                pathButton.Text = Locale.GetText("Browse");
                pathButton.Click += new EventHandler(browse_Click);
                sysinfo.Controls.Add(pathLabel);
                sysinfo.Controls.Add(pathButton);
                // The System Information page gets its rows in this order: path (0), version (1),
                // OS (2), service status (3), encryption key (4). serviceControlDialog finds the
                // status row by index 3, so inserting a row before it breaks that lookup.
                AddCategory(Locale.GetText("System Information"), sysinfo);

                WrappingLabel versionLabel = new WrappingLabel();
                sysinfo = new InnerFlowPanel();
                Button versionButton = new Button();
                // Hidden placeholder, so this row has the same label-and-button shape as the
                // others.
                versionButton.Visible = false;
                versionButton.Text = "null";

                RegistryKey unInstKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\pGina");
                // A missing uninstall key or DisplayVersion value throws here, and the catch ends
                // the app.
                versionLabel.Text = Locale.GetText("pGina Version") + ": " + unInstKey.GetValue("DisplayVersion").ToString();
                unInstKey.Close();
                sysinfo.Controls.Add(versionLabel);
                sysinfo.Controls.Add(versionButton);
                AddCategory(Locale.GetText("System Information"), sysinfo);

                WrappingLabel osLabel = new WrappingLabel();
                sysinfo = new InnerFlowPanel();
                Button osButton = new Button();
                osButton.Visible = false;
                osButton.Text = "null";

                OperatingSystem os = System.Environment.OSVersion;
                string osName = "Windows ";
                
                // ToString(2) keeps major.minor. For example, 6.1.7601 gives "6.1" and "Windows
                // 7"; any other version leaves the name as "Windows " followed only by the
                // architecture.
                switch(os.Version.ToString(2))
                {
                    case "6.0":
                        osName += "Vista"; 
                        break;
                    case "6.1":
                        osName += "7"; 
                        break;
                }
                unInstKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\pGina");
                osLabel.Text = Locale.GetText("Operating System") + ": " + osName + " (" +
                    unInstKey.GetValue("windowsArchitecture").ToString() + ")";
                unInstKey.Close();
                sysinfo.Controls.Add(osLabel);
                sysinfo.Controls.Add(osButton);
                AddCategory(Locale.GetText("System Information"), sysinfo);
                
                sysinfo = new InnerFlowPanel();
                WrappingLabel statusLabel = new WrappingLabel();
                statusLabel.Text = pGinaServiceStatus;

                Button startSC = new Button();
                startSC.Text = Locale.GetText("Start Service");
                startSC.Click += new EventHandler(startService_Click);
                Button stopSC = new Button();
                stopSC.Text = Locale.GetText("Stop Service");
                stopSC.Click += new EventHandler(stopService_Click);

                // States other than Stopped and Running, such as the pending ones, leave both
                // buttons enabled.
                if (pGinaSrvCS.Status == ServiceControllerStatus.Stopped)
                {
                    stopSC.Enabled = false;
                }
                else if (pGinaSrvCS.Status == ServiceControllerStatus.Running)
                {
                    startSC.Enabled = false;
                }

                sysinfo.Controls.Add(statusLabel);
                sysinfo.Controls.Add(startSC);
                sysinfo.Controls.Add(stopSC);                
                AddCategory(Locale.GetText("System Information"), sysinfo);

                sysinfo = new InnerFlowPanel();
                WrappingLabel keyLabel = new WrappingLabel();
                keyLabel.Text = Locale.GetText("Encryption Key");
                Button LoadKey = new Button();
                LoadKey.Text = Locale.GetText("Load Key");
                LoadKey.Click += new EventHandler(loadKey_Click);

                sysinfo.Controls.Add(keyLabel);
                sysinfo.Controls.Add(LoadKey);
                AddCategory(Locale.GetText("System Information"), sysinfo);

                // Every page starts hidden, so the About page is shown explicitly.
                ShowCategory(Locale.GetText("About"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                IsExiting = true;
                Application.Exit();
                return;
            }
            
            buttonCancel.Text = Locale.GetText("Cancel");
            buttonOk.Text = Locale.GetText("OK");

            this.ResumeLayout(true);
             
            // Take focus - Bring to top
            TopMost = true;
            this.Focus() ;
            this.BringToFront();
            // Cleared right away, so the dialog comes to the front once without staying above
            // other windows.
            TopMost = false;
        }

        /// <summary>
        /// Replaces pGinaKey.dll in the install folder with a file the user picks, keeping the
        /// previous key as pGinaKey.old.dll, and re-encrypts the stored last username with the new
        /// key. The chosen file is accepted only if it loads as a library and exports
        /// EncryptionKey. Choosing the installed key itself does nothing.
        /// </summary>
        private void loadKey_Click(object sender, EventArgs e)
        {
            IntPtr lib = IntPtr.Zero;
            IntPtr proc = IntPtr.Zero;

            // let a user load their own encryption keys
            OpenFileDialog keyDialog = new OpenFileDialog();
            keyDialog.Multiselect = false;
            keyDialog.Filter = "pGina Encryption Key (pGinaKey.dll)|pGinaKey.dll";
            keyDialog.InitialDirectory = pGina.Settings.GetString("");
            if (keyDialog.ShowDialog() == DialogResult.OK)
            {
                // validate 
                string installDir = pGina.Settings.GetString("");
                string currKey = installDir + @"\pGinaKey.dll";
                string backupKey = installDir + @"\pGinaKey.old.dll";

                if (keyDialog.FileName != currKey)
                {
                    if (File.Exists(keyDialog.FileName))
                        lib = NativeMethods.LoadLibrary(keyDialog.FileName);
                    if (lib != IntPtr.Zero)
                    {
                        // The library is only probed for the export and is freed again before any
                        // file is moved.
                        proc = NativeMethods.GetProcAddress(lib, "EncryptionKey");
                        if (proc != IntPtr.Zero)
                        {
                            NativeMethods.FreeLibrary(lib);
                            // decrypt values with current key
                            string username = pGina.Settings.GetEncryptedString("lastSuccessfulUsername");
                            // Encryption is released before the key files are moved and loaded
                            // again in finally.
                            pGina.Settings.ReleaseEncryption();

                            try
                            {
                                if (File.Exists(backupKey))
                                {
                                    FileInfo pkBak = new FileInfo(backupKey);
                                    // File.Delete throws on a read-only file, and an earlier run
                                    // of this method marks the backup read-only.
                                    pkBak.IsReadOnly = false;
                                    File.Delete(backupKey);
                                }

                                // Order matters: the old key moves to the backup name first, then
                                // the chosen file moves into its place. The chosen file is moved,
                                // not copied, so it no longer exists where the user picked it.
                                if (File.Exists(currKey)) File.Move(currKey, backupKey);
                                File.Move(keyDialog.FileName, currKey);

                                // Both key files are left read-only and hidden.
                                if (File.Exists(currKey))
                                {
                                    FileInfo pkCurr = new FileInfo(currKey);
                                    pkCurr.Attributes |= FileAttributes.ReadOnly;
                                    pkCurr.Attributes |= FileAttributes.Hidden;
                                }
                                if (File.Exists(backupKey))
                                {
                                    FileInfo pkBak = new FileInfo(backupKey);
                                    pkBak.Attributes |= FileAttributes.ReadOnly;
                                    pkBak.Attributes |= FileAttributes.Hidden;
                                }
                                MessageBox.Show(Locale.GetText("Encryption Key Succ"));

                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(Locale.GetText("Encryption Key Fail") + " - " + ex.Message);
                            }
                            finally
                            {
                                // load current key
                                pGina.Settings.LoadEncryption();
                                // If no username was read, the stored entry is set to an empty
                                // string instead of being re-encrypted.
                                if (username != null)
                                {
                                    // encrypt them
                                    pGina.Settings.SetEncryptedString("lastSuccessfulUsername", username);
                                }
                                else
                                {
                                    // remove the old entries
                                    pGina.Settings.SetString("lastSuccessfulUsername", "");
                                }
                            }
	                    }
                        else
                        {
                            if (lib != IntPtr.Zero) NativeMethods.FreeLibrary(lib);
                            MessageBox.Show(Locale.GetText("Encryption Key Fail"));
                        }
                    }
                    else
                    {
                        MessageBox.Show(Locale.GetText("Encryption Key Fail"));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the installation folder through the shell's default handler for a path.
        /// </summary>
        private void browse_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(InstallPath);
        }

        private void stopService_Click(object sender, EventArgs e)
        {
            serviceControlDialog(ServiceControllerStatus.Stopped);
        }

        private void startService_Click(object sender, EventArgs e)
        {
            serviceControlDialog(ServiceControllerStatus.Running);
        }

        /// <summary>
        /// Shows a modal progress popup while a worker thread starts or stops pGinaSrvCS and polls
        /// its status once a second. After a one-second pause the loop runs up to 21 times, so the
        /// wait lasts about 22 seconds at most. Reaching the target state updates the System
        /// Information status row and fills the bar. The worker closes the popup in every case, and
        /// any exception is shown once the dialog returns.
        /// </summary>
        private void serviceControlDialog(ServiceControllerStatus status)
        {           
            Form popup = new Form();
            popup.Width = 350;
            popup.Height = 75;
            popup.MinimizeBox = false;
            popup.MaximizeBox = false;
            popup.ShowInTaskbar = false;
            popup.FormBorderStyle = FormBorderStyle.FixedSingle;
            popup.ControlBox = false;
            popup.SizeGripStyle = SizeGripStyle.Hide;
            popup.StartPosition = FormStartPosition.CenterParent;

            Label label = new Label();
            label.Left = 25;
            label.Top = 10;
            
            if(status == ServiceControllerStatus.Running) 
            {
                label.Text = Locale.GetText("Starting Service");
            }
            else 
            {
                label.Text = Locale.GetText("Stopping Service");
            }
            
            ProgressBar pb = new ProgressBar();
            pb.Width = 300;
            // Label height plus 10 puts the bar just under the label.
            pb.Top = label.Height + 10;
            pb.Left = 25;
            pb.Maximum = 100;
            pb.Minimum = 0;            
            popup.Controls.Add(label);
            popup.Controls.Add(pb);

            // Written by the worker and read only after Join, so the UI thread sees its final
            // value.
            Exception error = null;
            Thread action = new Thread(() =>
                {
                    try
                    {
                        if(status == ServiceControllerStatus.Running) 
                        {
                            pGinaSrvCS.Start();                                
                        }
                        else 
                        {
                            pGinaSrvCS.Stop();
                        }

                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        pGinaSrvCS.Refresh();

                        for (int i = 0; i <= 20; i++ )
                        {
                            // Invoke runs the delegate on the UI thread and blocks the worker
                            // until it finishes. Each pass adds 5, so after 20 of the 21 passes
                            // the bar is at its Maximum of 100.
                            popup.Invoke((MethodInvoker) delegate { pb.Increment(5); });
                            Thread.Sleep(TimeSpan.FromSeconds(1));
                            pGinaSrvCS.Refresh();
                            if(pGinaSrvCS.Status == status) 
                            {
                                // The controls belong to the UI thread, so they change there.
                                popup.Invoke((MethodInvoker) delegate
                                {
                                    // Controls[3] is the status row built in FormMain_Load; its
                                    // Controls 0, 1 and 2 are the status label and the Start and
                                    // Stop buttons.
                                    InnerFlowPanel flow = (InnerFlowPanel) ((GroupBox) treeView.Nodes[Locale.GetText("System Information")].Tag).Controls[0].Controls[3];
                                    flow.Controls[0].Text = Locale.GetText("Service Status") + ": " + pGinaSrvCS.Status;

                                    if (status == ServiceControllerStatus.Running) 
                                    {
                                        flow.Controls[1].Enabled = false;
                                        flow.Controls[2].Enabled = true;
                                    }
                                    else 
                                    {
                                        flow.Controls[1].Enabled = true;
                                        flow.Controls[2].Enabled = false;
                                    }

                                    // Fills the bar on success even when fewer than 20 steps have
                                    // passed.
                                    pb.Value = 100;
                                });
                                // Leaves the full bar in view for a moment before finally closes
                                // the popup.
                                Thread.Sleep(TimeSpan.FromSeconds(1));
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Start and Stop throw when the service cannot take the command, e.g. while
                        // it is pending.
                        error = ex;
                    }
                    finally
                    {
                        // The popup has no close box, so it closes here also when the command fails
                        // or the service does not reach the state in time.
                        popup.Invoke((MethodInvoker) delegate { popup.Close(); });
                    }
                });
                // Started once the popup is up, so the worker can always reach it through Invoke.
                popup.Shown += delegate { action.Start(); };
                popup.ShowDialog();
                // Waits for the worker to leave its finally block, which still invokes on the
                // popup, before the popup is disposed.
                action.Join();
                popup.Dispose();
                if (error != null)
                    MessageBox.Show(error.Message);
        }

        /// <summary>
        /// Saves options one by one. The first save that throws highlights that option, switches to
        /// its category page and stops, leaving the form open. Options saved before it stay saved,
        /// and since Hashtable order is arbitrary, which ones those are cannot be predicted.
        /// Unhighlight clears a mark left by an earlier failed attempt.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            bool success = true;
            
            foreach (DictionaryEntry entry in pGinaOptions)
            {
                pGinaOptionInfo info = entry.Value as pGinaOptionInfo;

                try
                {
                    info.Save();
                }
                catch (Exception ex)
                {
                    info.Highlight();
                    // Selecting the node hides the page shown now, as a click on it would.
                    treeView.SelectedNode = treeView.Nodes[info.Category];
                    MessageBox.Show(ex.Message + "\r\n\r\nNOTICE: Some settings may have already been saved!",
                        "Error saving setting");
                    success = false;
                    break;
                }
                info.Unhighlight();
            }

            if (success)
            {
                IsExiting = true;
                Application.Exit();
            }
        }

        /// <summary>
        /// ShouldExit sets IsExiting, so the FormClosing raised by Application.Exit does not ask a
        /// second time.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (ShouldExit())
                Application.Exit();
        }

        /// <summary>
        /// Any close not already decided asks for confirmation, and answering No cancels it.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!IsExiting)
            {
                e.Cancel = !ShouldExit();
            }
        }

        /// <summary>
        /// Returns false on No without changing state. On Yes it sets IsExiting first, so later
        /// closing events pass.
        /// </summary>
        private bool ShouldExit()
        {
            if (MessageBox.Show(
                "Your settings have not been saved, are you sure you want to exit?",
                "Exit?", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }

            IsExiting = true;
            return true;
        }

        /// <summary>
        /// The page currently visible; null until the first ShowCategory call.
        /// </summary>
        private GroupBox shownGroupBox;
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (shownGroupBox != null)
            {
                // The node is found through the box's Text, which AddCategory set to the same
                // string used as the node key.
                this.treeView.Nodes[shownGroupBox.Text].BackColor = SystemColors.Window;
                this.treeView.Nodes[shownGroupBox.Text].ForeColor = SystemColors.WindowText;
                shownGroupBox.Visible = false;
            }

            ShowCategory(e.Node.Text);
        }

        /// <summary>
        /// The category must already have a node, or the lookup yields null and this throws. It
        /// does not hide the current page; treeView_AfterSelect does that before calling it.
        /// </summary>
        private void ShowCategory(string category)
        {
            treeView.Nodes[category].BackColor = SystemColors.Highlight;
            treeView.Nodes[category].ForeColor = SystemColors.HighlightText;
            shownGroupBox = (GroupBox)treeView.Nodes[category].Tag;
            shownGroupBox.Visible = true;
        }

    }
}
