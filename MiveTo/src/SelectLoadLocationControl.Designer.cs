namespace MiveTo
{
    partial class SelectLoadLocationControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLoadLocationControl));
            this.LoadLocationCtrl = new System.Windows.Forms.ListBox();
            this.LoadButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LoadLocationCtrl
            // 
            resources.ApplyResources(this.LoadLocationCtrl, "LoadLocationCtrl");
            this.LoadLocationCtrl.Name = "LoadLocationCtrl";
            // 
            // LoadButton
            // 
            resources.ApplyResources(this.LoadButton, "LoadButton");
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.Click += new System.EventHandler(this.LoadButton_Click);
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
            // SelectLoadLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ResultCtrl);
            this.Controls.Add(this.LoadLocationCtrl);
            this.Controls.Add(this.LoadButton);
            this.Controls.Add(this.label1);
            this.Name = "SelectLoadLocationControl";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox LoadLocationCtrl;
        private System.Windows.Forms.Button LoadButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label ResultCtrl;
    }
}
