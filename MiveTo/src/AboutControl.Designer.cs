namespace MiveTo
{
    partial class AboutControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.VersionCtrl = new System.Windows.Forms.Label();
            this.batteryLevelCtrl = new System.Windows.Forms.Label();
            this.onlineStatus = new System.Windows.Forms.Label();
            this.host = new System.Windows.Forms.Label();
            this.PlatformCtrl = new System.Windows.Forms.Label();
            this.DeviceNameCtrl = new System.Windows.Forms.Label();
            this.DeviceIdCtrl = new System.Windows.Forms.Label();
            this.MemoryStatusCtrl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // VersionCtrl
            // 
            resources.ApplyResources(this.VersionCtrl, "VersionCtrl");
            this.VersionCtrl.Name = "VersionCtrl";
            // 
            // batteryLevelCtrl
            // 
            resources.ApplyResources(this.batteryLevelCtrl, "batteryLevelCtrl");
            this.batteryLevelCtrl.Name = "batteryLevelCtrl";
            // 
            // onlineStatus
            // 
            resources.ApplyResources(this.onlineStatus, "onlineStatus");
            this.onlineStatus.Name = "onlineStatus";
            // 
            // host
            // 
            resources.ApplyResources(this.host, "host");
            this.host.Name = "host";
            // 
            // PlatformCtrl
            // 
            resources.ApplyResources(this.PlatformCtrl, "PlatformCtrl");
            this.PlatformCtrl.Name = "PlatformCtrl";
            // 
            // DeviceNameCtrl
            // 
            resources.ApplyResources(this.DeviceNameCtrl, "DeviceNameCtrl");
            this.DeviceNameCtrl.Name = "DeviceNameCtrl";
            // 
            // DeviceIdCtrl
            // 
            resources.ApplyResources(this.DeviceIdCtrl, "DeviceIdCtrl");
            this.DeviceIdCtrl.Name = "DeviceIdCtrl";
            // 
            // MemoryStatusCtrl
            // 
            resources.ApplyResources(this.MemoryStatusCtrl, "MemoryStatusCtrl");
            this.MemoryStatusCtrl.Name = "MemoryStatusCtrl";
            // 
            // AboutControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.MemoryStatusCtrl);
            this.Controls.Add(this.DeviceIdCtrl);
            this.Controls.Add(this.DeviceNameCtrl);
            this.Controls.Add(this.PlatformCtrl);
            this.Controls.Add(this.host);
            this.Controls.Add(this.onlineStatus);
            this.Controls.Add(this.batteryLevelCtrl);
            this.Controls.Add(this.VersionCtrl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "AboutControl";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label VersionCtrl;
        private System.Windows.Forms.Label batteryLevelCtrl;
        private System.Windows.Forms.Label onlineStatus;
        private System.Windows.Forms.Label host;
        private System.Windows.Forms.Label PlatformCtrl;
        private System.Windows.Forms.Label DeviceNameCtrl;
        private System.Windows.Forms.Label DeviceIdCtrl;
        private System.Windows.Forms.Label MemoryStatusCtrl;
    }
}
