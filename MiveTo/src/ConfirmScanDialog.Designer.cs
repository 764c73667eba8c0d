namespace MiveTo
{
    partial class ConfirmScanDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.confirmTextCtrl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(144, 110);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(72, 20);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "Yes";
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(144, 148);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(72, 20);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "No";
            // 
            // confirmTextCtrl
            // 
            this.confirmTextCtrl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.confirmTextCtrl.ForeColor = System.Drawing.Color.White;
            this.confirmTextCtrl.Location = new System.Drawing.Point(3, 12);
            this.confirmTextCtrl.Name = "confirmTextCtrl";
            this.confirmTextCtrl.Size = new System.Drawing.Size(221, 82);
            this.confirmTextCtrl.Text = "?:";
            // 
            // ConfirmScanDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkOrange;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.confirmTextCtrl);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Menu = this.mainMenu1;
            this.Name = "ConfirmScanDialog";
            this.Text = "Attention ";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label confirmTextCtrl;
    }
}
