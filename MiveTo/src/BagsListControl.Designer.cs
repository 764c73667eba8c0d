namespace MiveTo
{
    partial class BagsListControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BagsListControl));
            this.bagsGrid = new System.Windows.Forms.DataGrid();
            this.searchBox = new System.Windows.Forms.TextBox();
            this.clrButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bagsGrid
            // 
            resources.ApplyResources(this.bagsGrid, "bagsGrid");
            this.bagsGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.bagsGrid.Name = "bagsGrid";
            // 
            // searchBox
            // 
            resources.ApplyResources(this.searchBox, "searchBox");
            this.searchBox.Name = "searchBox";
            this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
            // 
            // clrButton
            // 
            resources.ApplyResources(this.clrButton, "clrButton");
            this.clrButton.Name = "clrButton";
            this.clrButton.Click += new System.EventHandler(this.clrButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BagsListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clrButton);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.bagsGrid);
            this.Name = "BagsListControl";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGrid bagsGrid;
        private System.Windows.Forms.TextBox searchBox;
        private System.Windows.Forms.Button clrButton;
        private System.Windows.Forms.Label label1;
    }
}
