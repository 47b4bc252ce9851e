namespace IntegratedBootloader
{
    partial class Form1
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ComOption;
        private System.Windows.Forms.Panel CommState;
        private System.Windows.Forms.ComboBox DeviceNameOption;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox DeviceTypeOption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button CheckBTN;
        private System.Windows.Forms.Button UploadBTN;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox HexFileText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button AppCodeBTN;
        private System.Windows.Forms.Button BrowserBTN;
        private System.Windows.Forms.CheckBox CanAgentChecker;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel PercentageText;
        private System.Windows.Forms.ToolStripProgressBar UpdateProgress;
        private System.Windows.Forms.TextBox Billboard;
        private System.Windows.Forms.Button AbortBTN;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel UploadInfoText;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel1 = new System.Windows.Forms.Panel();
            this.AbortBTN = new System.Windows.Forms.Button();
            this.CanAgentChecker = new System.Windows.Forms.CheckBox();
            this.AppCodeBTN = new System.Windows.Forms.Button();
            this.BrowserBTN = new System.Windows.Forms.Button();
            this.UploadBTN = new System.Windows.Forms.Button();
            this.CheckBTN = new System.Windows.Forms.Button();
            this.DeviceNameOption = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DeviceTypeOption = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CommState = new System.Windows.Forms.Panel();
            this.ComOption = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Billboard = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.HexFileText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.UploadInfoText = new System.Windows.Forms.ToolStripStatusLabel();
            this.PercentageText = new System.Windows.Forms.ToolStripStatusLabel();
            this.UpdateProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel1.Controls.Add(this.AbortBTN);
            this.panel1.Controls.Add(this.CanAgentChecker);
            this.panel1.Controls.Add(this.AppCodeBTN);
            this.panel1.Controls.Add(this.BrowserBTN);
            this.panel1.Controls.Add(this.UploadBTN);
            this.panel1.Controls.Add(this.CheckBTN);
            this.panel1.Controls.Add(this.DeviceNameOption);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.DeviceTypeOption);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.CommState);
            this.panel1.Controls.Add(this.ComOption);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(747, 56);
            this.panel1.TabIndex = 0;
            // 
            // AbortBTN
            // 
            this.AbortBTN.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AbortBTN.ForeColor = System.Drawing.Color.Red;
            this.AbortBTN.Location = new System.Drawing.Point(577, 19);
            this.AbortBTN.Name = "AbortBTN";
            this.AbortBTN.Size = new System.Drawing.Size(66, 31);
            this.AbortBTN.TabIndex = 30;
            this.AbortBTN.Text = "Abort";
            this.AbortBTN.UseVisualStyleBackColor = true;
            // 
            // CanAgentChecker
            // 
            this.CanAgentChecker.AutoSize = true;
            this.CanAgentChecker.Enabled = false;
            this.CanAgentChecker.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CanAgentChecker.ForeColor = System.Drawing.Color.White;
            this.CanAgentChecker.Location = new System.Drawing.Point(649, 25);
            this.CanAgentChecker.Name = "CanAgentChecker";
            this.CanAgentChecker.Size = new System.Drawing.Size(94, 22);
            this.CanAgentChecker.TabIndex = 29;
            this.CanAgentChecker.Text = "CAN Agent";
            this.CanAgentChecker.UseVisualStyleBackColor = true;
            this.CanAgentChecker.Visible = false;
            // 
            // AppCodeBTN
            // 
            this.AppCodeBTN.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AppCodeBTN.ForeColor = System.Drawing.Color.Blue;
            this.AppCodeBTN.Location = new System.Drawing.Point(649, 19);
            this.AppCodeBTN.Name = "AppCodeBTN";
            this.AppCodeBTN.Size = new System.Drawing.Size(80, 31);
            this.AppCodeBTN.TabIndex = 28;
            this.AppCodeBTN.Text = "App Code";
            this.AppCodeBTN.UseVisualStyleBackColor = true;
            this.AppCodeBTN.Visible = false;
            // 
            // BrowserBTN
            // 
            this.BrowserBTN.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BrowserBTN.ForeColor = System.Drawing.Color.Blue;
            this.BrowserBTN.Location = new System.Drawing.Point(435, 19);
            this.BrowserBTN.Name = "BrowserBTN";
            this.BrowserBTN.Size = new System.Drawing.Size(66, 31);
            this.BrowserBTN.TabIndex = 27;
            this.BrowserBTN.Text = "Hex";
            this.BrowserBTN.UseVisualStyleBackColor = true;
            // 
            // UploadBTN
            // 
            this.UploadBTN.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadBTN.ForeColor = System.Drawing.Color.Blue;
            this.UploadBTN.Location = new System.Drawing.Point(506, 19);
            this.UploadBTN.Name = "UploadBTN";
            this.UploadBTN.Size = new System.Drawing.Size(66, 31);
            this.UploadBTN.TabIndex = 26;
            this.UploadBTN.Text = "Upload";
            this.UploadBTN.UseVisualStyleBackColor = true;
            // 
            // CheckBTN
            // 
            this.CheckBTN.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckBTN.ForeColor = System.Drawing.Color.Blue;
            this.CheckBTN.Location = new System.Drawing.Point(364, 19);
            this.CheckBTN.Name = "CheckBTN";
            this.CheckBTN.Size = new System.Drawing.Size(66, 31);
            this.CheckBTN.TabIndex = 24;
            this.CheckBTN.Text = "Check";
            this.CheckBTN.UseVisualStyleBackColor = true;
            // 
            // DeviceNameOption
            // 
            this.DeviceNameOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceNameOption.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceNameOption.FormattingEnabled = true;
            this.DeviceNameOption.Location = new System.Drawing.Point(215, 23);
            this.DeviceNameOption.Name = "DeviceNameOption";
            this.DeviceNameOption.Size = new System.Drawing.Size(130, 27);
            this.DeviceNameOption.TabIndex = 23;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(211, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 19);
            this.label3.TabIndex = 22;
            this.label3.Text = "Device Name";
            // 
            // DeviceTypeOption
            // 
            this.DeviceTypeOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceTypeOption.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceTypeOption.FormattingEnabled = true;
            this.DeviceTypeOption.Location = new System.Drawing.Point(112, 23);
            this.DeviceTypeOption.Name = "DeviceTypeOption";
            this.DeviceTypeOption.Size = new System.Drawing.Size(90, 27);
            this.DeviceTypeOption.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(108, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 19);
            this.label2.TabIndex = 20;
            this.label2.Text = "Device Type";
            // 
            // CommState
            // 
            this.CommState.BackColor = System.Drawing.Color.Silver;
            this.CommState.Location = new System.Drawing.Point(53, 11);
            this.CommState.Name = "CommState";
            this.CommState.Size = new System.Drawing.Size(42, 6);
            this.CommState.TabIndex = 18;
            // 
            // ComOption
            // 
            this.ComOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComOption.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComOption.FormattingEnabled = true;
            this.ComOption.Location = new System.Drawing.Point(8, 23);
            this.ComOption.Name = "ComOption";
            this.ComOption.Size = new System.Drawing.Size(90, 27);
            this.ComOption.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(4, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Comm";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel3.Controls.Add(this.Billboard);
            this.panel3.Location = new System.Drawing.Point(4, 100);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(747, 345);
            this.panel3.TabIndex = 2;
            // 
            // Billboard
            // 
            this.Billboard.BackColor = System.Drawing.SystemColors.ControlText;
            this.Billboard.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Billboard.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Billboard.ForeColor = System.Drawing.Color.Lime;
            this.Billboard.Location = new System.Drawing.Point(3, 3);
            this.Billboard.Multiline = true;
            this.Billboard.Name = "Billboard";
            this.Billboard.ReadOnly = true;
            this.Billboard.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Billboard.Size = new System.Drawing.Size(741, 339);
            this.Billboard.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.panel2.Controls.Add(this.HexFileText);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(4, 63);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(747, 34);
            this.panel2.TabIndex = 1;
            // 
            // HexFileText
            // 
            this.HexFileText.AllowDrop = true;
            this.HexFileText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HexFileText.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HexFileText.Location = new System.Drawing.Point(72, 6);
            this.HexFileText.Name = "HexFileText";
            this.HexFileText.ReadOnly = true;
            this.HexFileText.Size = new System.Drawing.Size(667, 23);
            this.HexFileText.TabIndex = 24;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(5, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 19);
            this.label4.TabIndex = 23;
            this.label4.Text = "Hex File";
            // 
            // statusStrip1
            // 
            this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.UploadInfoText,
            this.PercentageText,
            this.UpdateProgress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 449);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(755, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.Stretch = false;
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(480, 17);
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UploadInfoText
            // 
            this.UploadInfoText.AutoSize = false;
            this.UploadInfoText.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.UploadInfoText.Name = "UploadInfoText";
            this.UploadInfoText.Size = new System.Drawing.Size(100, 17);
            this.UploadInfoText.Text = "0/0";
            this.UploadInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PercentageText
            // 
            this.PercentageText.AutoSize = false;
            this.PercentageText.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PercentageText.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.PercentageText.Name = "PercentageText";
            this.PercentageText.Size = new System.Drawing.Size(44, 17);
            this.PercentageText.Spring = true;
            this.PercentageText.Text = "0%";
            this.PercentageText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UpdateProgress
            // 
            this.UpdateProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.UpdateProgress.AutoSize = false;
            this.UpdateProgress.Name = "UpdateProgress";
            this.UpdateProgress.Size = new System.Drawing.Size(114, 16);
            this.UpdateProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 471);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvbeDex EV Integrated Bootloader";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
