namespace MiveTo
{
    partial class EnterLoadZoneControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterLoadZoneControl));
            this.ScanInputBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ScanInputBox
            // 
            resources.ApplyResources(this.ScanInputBox, "ScanInputBox");
            this.ScanInputBox.Name = "ScanInputBox";
            this.ScanInputBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScanInputBox_KeyDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ResultCtrl
            // 
            resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
            this.ResultCtrl.ForeColor = System.Drawing.Color.Red;
            this.ResultCtrl.Name = "ResultCtrl";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // EnterLoadZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ResultCtrl);
            this.Controls.Add(this.ScanInputBox);
            this.Controls.Add(this.label1);
            this.Name = "EnterLoadZoneControl";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox ScanInputBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label ResultCtrl;
        private System.Windows.Forms.Button OKButton;
    }
}
