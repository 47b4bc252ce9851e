/*
 * Drives a serial-port bootloader from a Windows Forms window: the user picks a COM port, a device
 * type and a device, then checks the device, loads a hex image and uploads it. Opening or closing
 * the port goes through the serial handler, whose StatusChanged event hands the port and current
 * device type to the RS485Bootloader and switches the controls on or off. The bootloader reports
 * back through four events: messages go to the Billboard text box, progress and byte counts go to
 * the status strip, and completion results pick which set of controls is enabled. Button clicks
 * and file drops do nothing until the port is reported open.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Principal;

using Net.Core.Communication.Serial.Sync;

using PH.Bootloader.RS485;
using PH.Bootloader.RS485.Communication;

namespace IntegratedBootloader
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set only in SyncComm_StatusChanged. It gates Button_Click and the drag handlers, and
        /// decides whether a device-type change is pushed to the bootloader.
        /// </summary>
        private bool isCommReady = false;

        private ISyncCommunicationPlus syncComm;

        /// <summary>
        /// Set in DeviceTypeOption_SelectedIndexChanged and handed to the bootloader each time the
        /// port opens.
        /// </summary>
        private DeviceType deviceType = null; // selected device type
        /// <summary>
        /// Set from the device-name combo box and passed to every bootloader call made from the
        /// buttons.
        /// </summary>
        private DeviceInformation targetDevice = null;  // selected device

        private RS485Bootloader bootloader;

        public Form1( )
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            this.InitializeComponent();

            // Lets the handlers below update controls without an exception if the bootloader or
            // port events are raised off the UI thread.
            Control.CheckForIllegalCrossThreadCalls = false;
            this.Text = this.Text + string.Format(" V{0}", Assembly.GetEntryAssembly( ).GetName( ).Version);
            // Must run before InitializeUI, because selecting index 0 there fires
            // ComOption_SelectedIndexChanged, which calls syncComm.Close on "OFF".
            this.InitializeCustom();
            this.InitializeUI();

            // Runs last because the device-type selection in InitializeUI calls ControlIdleUI.
            // This call disables those controls again until a port opens.
            this.ControlAllUI(false);
        }

        void Form1_Load(object sender, EventArgs e)
        {
            string userName = WindowsIdentity.GetCurrent( ).Name;
            string[] delimiter = { "\\" };
            // A name such as "HOST\operator" splits into two parts and greets "operator". A name
            // without a backslash is used whole.
            string[] nameParts = userName.Split(delimiter,StringSplitOptions.RemoveEmptyEntries);
            if(nameParts.Length >= 2) {
                Billboard.AppendText(string.Format("Welcome~ {0}\r\n", nameParts[1]));
            } else {
                Billboard.AppendText(string.Format("Welcome~ {0}\r\n", nameParts[0]));
            }
        }

        void InitializeCustom( )
        {
            syncComm = new SerialPortHandler( );
            syncComm.TxSilenceEnable = false;
            syncComm.StatusChanged += new CommStatusChangedEventHandler(SyncComm_StatusChanged);

            bootloader = new RS485Bootloader( );
            bootloader.MessageShown += new MessageShownEventHandler(Bootloader_MessageShown);
            bootloader.ProcedureProgressChanged += new ProcedureProgressChangedEventHandler(Bootloader_ProcedureProgressChanged);
            bootloader.UploadInformationChanged += new UploadInformationChangedEventHandler(Bootloader_UploadInformationChanged);
            bootloader.ProcedureCompleted += new ProcedureCompletedEventHandler(Bootloader_ProcedureCompleted);
        }

        void InitializeUI( )
        {
            this.ComOption.SelectedIndexChanged += new System.EventHandler(ComOption_SelectedIndexChanged);
            this.ComOption.DropDown += new System.EventHandler(ComOption_DropDown);
            this.ComOption.Items.Clear( );
            this.ComOption.Items.Add("OFF");
            // "OFF" is always index 0, followed by the ports found now; selecting index 0 closes
            // any open port.
            this.ComOption.Items.AddRange(SerialPort.GetPortNames( ));
            this.ComOption.SelectedIndex = 0;

            this.DeviceNameOption.SelectedIndexChanged += new System.EventHandler(this.DeviceNameOption_SelectedIndexChanged);
            this.DeviceTypeOption.SelectedIndexChanged += new System.EventHandler(this.DeviceTypeOption_SelectedIndexChanged);
            this.DeviceTypeOption.Items.AddRange(DeviceType.ListDeviceName.ToArray( ));
            // Selecting index 0 fires the device-type handler, which fills the device-name list
            // and sets targetDevice.
            this.DeviceTypeOption.SelectedIndex = 0;

            // All five buttons share one handler, which dispatches on the control's Name.
            this.CheckBTN.Click += new System.EventHandler(this.Button_Click);
            this.BrowserBTN.Click += new System.EventHandler(this.Button_Click);
            this.UploadBTN.Click += new System.EventHandler(this.Button_Click);
            this.AbortBTN.Click += new System.EventHandler(this.Button_Click);
            this.AppCodeBTN.Click += new System.EventHandler(this.Button_Click);

            this.HexFileText.DragEnter += new System.Windows.Forms.DragEventHandler(this.HexFileText_DragEnter);
            this.HexFileText.DragDrop += new System.Windows.Forms.DragEventHandler(this.HexFileText_DragDrop);
        }

        /// <summary>
        /// Leaves ComOption alone, so a port can still be chosen while everything else is disabled.
        /// </summary>
        void ControlAllUI(bool enable)
        {
            DeviceTypeOption.Enabled = enable;
            DeviceNameOption.Enabled = enable;
            CheckBTN.Enabled = enable;
            BrowserBTN.Enabled = enable;
            UploadBTN.Enabled = enable;
            AbortBTN.Enabled = enable;
            AppCodeBTN.Enabled = enable;
            CanAgentChecker.Enabled = enable;
        }

        /// <summary>
        /// Upload stays disabled in this state because no image has been accepted yet.
        /// </summary>
        void ControlIdleUI( )
        {
            DeviceTypeOption.Enabled = true;
            DeviceNameOption.Enabled = true;
            CheckBTN.Enabled = true;
            BrowserBTN.Enabled = true;
            UploadBTN.Enabled = false;
            AbortBTN.Enabled = false;
            AppCodeBTN.Enabled = true;
            CanAgentChecker.Enabled = true;
            ComOption.Enabled = true;
        }

        void ControlImageReadyUI( )
        {
            DeviceTypeOption.Enabled = true;
            DeviceNameOption.Enabled = true;
            CheckBTN.Enabled = true;
            BrowserBTN.Enabled = true;
            UploadBTN.Enabled = true;
            AbortBTN.Enabled = false;
            AppCodeBTN.Enabled = true;
            CanAgentChecker.Enabled = true;
            ComOption.Enabled = true;
        }

        /// <summary>
        /// Abort is the only action left enabled while a procedure runs.
        /// </summary>
        void ControlRunningUI( )
        {
            DeviceTypeOption.Enabled = false;
            DeviceNameOption.Enabled = false;
            CheckBTN.Enabled = false;
            BrowserBTN.Enabled = false;
            UploadBTN.Enabled = false;
            AbortBTN.Enabled = true;
            AppCodeBTN.Enabled = false;
            CanAgentChecker.Enabled = false;
            // Opening the port list would close the port under the running procedure.
            ComOption.Enabled = false;
        }

        /// <summary>
        /// UI event handler.
        /// </summary>
        void ComOption_SelectedIndexChanged(object sender, System.EventArgs e)
        {
                    string comName = (string)this.ComOption.SelectedItem;
                    // Close is called even when the port is not open; the message is only written
                    // when it was open.
                    if(comName.Equals("OFF")) {
                        if(syncComm.IsOpen) {
                            Billboard.AppendText("\r\nClosen communication port...\r\n");
                        }
                        syncComm.Close( );
                    } else {
                            Billboard.AppendText("\r\nOpen communication port...\r\n");
                            // Fixed at 115200 baud. Readiness is not set here but when the handler
                            // raises StatusChanged with Opened.
                            syncComm.Open(comName, 115200);
                    }
        }

        void ComOption_DropDown(object sender, System.EventArgs e)
        {
            // Clearing the items resets the selection, so setting index 0 raises
            // SelectedIndexChanged and closes an open port every time the list is dropped down.
            this.ComOption.Items.Clear( );
            this.ComOption.Items.Add("OFF");
            this.ComOption.Items.AddRange(SerialPort.GetPortNames( ));
            this.ComOption.SelectedIndex = 0;
        }

        void SyncComm_StatusChanged(SyncCommStatus status)
        {
            // Only Opened counts as ready; every other status is treated as closed.
            isCommReady = (status == SyncCommStatus.Opened);
            
            if(isCommReady) {
                // The port and the currently selected device type are given to the bootloader
                // again on every open.
                bootloader.AssignComPort(syncComm);
                bootloader.SetBootloaderType(deviceType);
            }
            Billboard.AppendText(string.Format("Communication port has been {0}.\r\n", isCommReady ? "opend" : "closed"));
            CommState.BackColor = isCommReady ? Color.Green : Color.Silver;
            if(isCommReady) {
                ControlIdleUI( );
            } else {
                // ControlAllUI leaves ComOption enabled so the user can reopen a port.
                ControlAllUI(false);
            }
        }

        void DeviceTypeOption_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Relies on the combo items being in the same order as DeviceType.ListDeviceName.
            deviceType = DeviceType.ParseByIndex(this.DeviceTypeOption.SelectedIndex);
            ControlIdleUI( );

            if(isCommReady) {
                bootloader.SetBootloaderType(deviceType);
                // A path parsed for the previous type no longer applies, so it is cleared.
                HexFileText.Text = string.Empty;
                Billboard.AppendText(string.Format("\r\n------------------------------------------------------------------------------------------------------------------ {0}↓\r\n", deviceType.Name));
            }

            string[] deviceList = DeviceInformation.GetNameList(deviceType);
            this.DeviceNameOption.Items.Clear( );
            this.DeviceNameOption.Items.AddRange(deviceList);
            // GetNameList must return at least one name, since index 0 is selected; this raises
            // DeviceNameOption_SelectedIndexChanged and updates targetDevice.
            this.DeviceNameOption.SelectedIndex = 0;

            // The CAN Agent check box and the App Code button share a spot in the layout. The
            // first is shown only for DSP types and the second only for PIC types.
            this.CanAgentChecker.Visible = deviceType.Equals(DeviceType.DSP_PSU) || deviceType.Equals(DeviceType.DSP_PFC);
            this.AppCodeBTN.Visible = deviceType.Equals(DeviceType.PIC_PSU) || deviceType.Equals(DeviceType.PIC_PFC);
        }

        void DeviceNameOption_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string deviceName = (string)DeviceNameOption.SelectedItem;
            targetDevice = DeviceInformation.ParseByName(deviceName);
        }

        void Button_Click(object sender, System.EventArgs e)
        {
            if(!isCommReady) {
                return;
            }
            Button button = sender as Button;
            string btnName = button.Name;

            // Dispatch compares designer control names, so renaming a button in the designer
            // silently disconnects it.
            if(btnName.Equals("CheckBTN")) {
                Billboard.AppendText("\r\n" + targetDevice.Name + " >>>>>>\r\n ");
                // The running state is set before the call. ProcedureCompleted later picks the
                // state to return to.
                ControlRunningUI( );

                bootloader.CheckDevice(targetDevice);
            } else if(btnName.Equals("BrowserBTN")) {
                OpenFileDialog openFileDlg = new OpenFileDialog( );     
                openFileDlg.Filter = "hex files (*.hex*)|*.hex*|All files (*.*)|*.*";  
                openFileDlg.FilterIndex = 1;
                openFileDlg.RestoreDirectory = true;

                if(openFileDlg.ShowDialog( ) == DialogResult.OK) {
                    HexFileText.Text = openFileDlg.FileName;
                    // Upload is not enabled here; it is enabled when ProcedureCompleted reports
                    // ImageFileReady.
                    bootloader.ParseHexToMemory(targetDevice, openFileDlg.FileName);
                }
                openFileDlg.Dispose( );
            } else if(btnName.Equals("UploadBTN")) {
                Billboard.AppendText("\r\n" + targetDevice.Name + " >>>>>>\r\n ");
                ControlRunningUI( );

                // A check box still ticked from a DSP type is ignored once it is hidden for other
                // types.
                bootloader.IsCanAgent = CanAgentChecker.Visible && CanAgentChecker.Checked;
                bootloader.Upload(targetDevice);
            } else if(btnName.Equals("AbortBTN")) {
                bootloader.Abort( );
            } else if(btnName.Equals("AppCodeBTN")) {
                Billboard.AppendText("\r\nCheck application code...\r\n");
                // The result comes back as a return value rather than through ProcedureCompleted,
                // so the enabled controls stay as they were.
                bool res = bootloader.CheckAppCode(targetDevice);
                Billboard.AppendText(res ? "Application code is ready\r\n" : "Application code is not ready!!\r\n");
            }
        }

        void HexFileText_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(!isCommReady) {
                  return;
            }
        	// Any file drop is accepted here; the extension is checked only on drop.
        	e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.All : DragDropEffects.None;
        }

        void HexFileText_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(!isCommReady) {
                  return;
            }
            // When several files are dropped, only the first is used.
            HexFileText.Text = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            if(File.Exists(HexFileText.Text)) {
                if(ValidFileExtension(HexFileText.Text)) {
                    bootloader.ParseHexToMemory(targetDevice, HexFileText.Text);
                } else {
                    HexFileText.Text = string.Empty;
                    Billboard.AppendText("\r\nParse image file...\r\n");
                    Billboard.AppendText("           Err: Image filename extension must be *.hex!!\r\n");
                }
            } else {
                Billboard.AppendText("\r\nParse image file...\r\n");
                Billboard.AppendText("           Err: Image file dose not exist!!\r\n");
            }
        }

        private bool ValidFileExtension(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            // The comparison is case-sensitive, so "IMAGE.HEX" is rejected while "image.hex"
            // passes.
            return extension.Equals(".hex");
        }

        void Bootloader_ProcedureProgressChanged(object sender, ProcedureType procType, int progressPercentage)
        {
        	// The bar keeps its default 0 to 100 range, so the bootloader must report values
        	// within it or the assignment throws.
        	this.UpdateProgress.Value = progressPercentage;
        	PercentageText.Text = string.Format("{0}%", progressPercentage);
        }
        void Bootloader_UploadInformationChanged(object sender, long current, long total)
        {
            // Shows the raw counts, for example "512/4096".
            UploadInfoText.Text = string.Format("{0}/{1}", current, total);
        }
        void Bootloader_ProcedureCompleted(object sender, ProcedureType procType, BootloadResult result)
        {
        	// Port open and close are already handled by SyncComm_StatusChanged, so these results
        	// change nothing here.
        	if(result == BootloadResult.SerialPortReady) { // open port
        	} else if(result == BootloadResult.SerialPortNotReady) { // close port
        	} else if(result == BootloadResult.DetectDevice) {
                // A detection during an upload's check step keeps the running state because the
                // upload continues. A standalone check returns to image-ready only if a path is
                // shown.
                if(procType == ProcedureType.UploadCheckDevice) {
                    this.ControlRunningUI( );
                } else {
                    if(!string.IsNullOrEmpty(HexFileText.Text)) {
                        this.ControlImageReadyUI( );
                    } else {
                        this.ControlIdleUI( );
                    }
                }
        	} else if(result == BootloadResult.DetectNothing ||
        	          result == BootloadResult.DetectFailed) {
                this.ControlIdleUI( );
        	} else if(result == BootloadResult.FlashErased) {
                // Flash erasure happens mid-upload, so the running state stays on.
                this.ControlRunningUI( );
            } else if(result == BootloadResult.ImageFileReady) {
                this.ControlImageReadyUI( );
            } else if(result == BootloadResult.MemoryAllocationReady) {

            } else if(result == BootloadResult.MemoryAllocationFailed ||
                      result == BootloadResult.ImageFileNotExist ||
                      result == BootloadResult.ImageFileNotAppCode ||
                      result == BootloadResult.ImageFileNotMatch) {
        	    // Clearing the path means a later detection returns to idle with Upload disabled.
        	    this.HexFileText.Text = string.Empty;
                this.ControlIdleUI( );
            } else if(result == BootloadResult.EraseFlashFailed ||
                      result == BootloadResult.Uploaded ||
                      result == BootloadResult.UploadFailed) {
        	    // The image is still parsed after an upload ends, fails, or an erase fails, so
        	    // Upload stays available for a retry.
        	    this.ControlImageReadyUI( );
        	}
        }

        void Bootloader_MessageShown(object sender, string message)
        {
        	// Messages are appended as they arrive, so they must carry their own line breaks.
        	this.Billboard.AppendText(message);
        }

    }
}
