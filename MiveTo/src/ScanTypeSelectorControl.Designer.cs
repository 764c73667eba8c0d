using System.Windows.Forms;
namespace MiveTo
{
    partial class ScanTypeSelectorControl
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanTypeSelectorControl));
            this.LoadUldButton = new System.Windows.Forms.Button();
            this.LoadBulkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LoadUldButton
            // 
            resources.ApplyResources(this.LoadUldButton, "LoadUldButton");
            this.LoadUldButton.Name = "LoadUldButton";
            this.LoadUldButton.Click += new System.EventHandler(this.LoadUldButton_Click);
            // 
            // LoadBulkButton
            // 
            resources.ApplyResources(this.LoadBulkButton, "LoadBulkButton");
            this.LoadBulkButton.Name = "LoadBulkButton";
            this.LoadBulkButton.Click += new System.EventHandler(this.LoadBulkButton_Click);
            // 
            // ScanTypeSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.LoadBulkButton);
            this.Controls.Add(this.LoadUldButton);
            this.Name = "ScanTypeSelectorControl";
            this.ResumeLayout(false);

        }

        #endregion
        private Button LoadUldButton;
        private Button LoadBulkButton;

    }
}
