using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MiveTo
{
    partial class FlightSelectControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		private Button UnloadButton;
		private Button LoadButton;
		private Label ResultCtrl;
		private ListBox FlightCtrl;
		private System.Windows.Forms.Button clrButton;
		private System.Windows.Forms.TextBox searchBox;
		private System.Windows.Forms.PictureBox searchImage;
        private ComboBox ADSelection;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlightSelectControl));
            this.UnloadButton = new System.Windows.Forms.Button();
            this.LoadButton = new System.Windows.Forms.Button();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.FlightCtrl = new System.Windows.Forms.ListBox();
            this.clrButton = new System.Windows.Forms.Button();
            this.searchBox = new System.Windows.Forms.TextBox();
            this.searchImage = new System.Windows.Forms.PictureBox();
            this.ADSelection = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // UnloadButton
            // 
            resources.ApplyResources(this.UnloadButton, "UnloadButton");
            this.UnloadButton.Name = "UnloadButton";
            this.UnloadButton.Click += new System.EventHandler(this.UnloadButton_Click);
            // 
            // LoadButton
            // 
            resources.ApplyResources(this.LoadButton, "LoadButton");
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // ResultCtrl
            // 
            resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
            this.ResultCtrl.ForeColor = System.Drawing.Color.Red;
            this.ResultCtrl.Name = "ResultCtrl";
            // 
            // FlightCtrl
            // 
            resources.ApplyResources(this.FlightCtrl, "FlightCtrl");
            this.FlightCtrl.Name = "FlightCtrl";
            // 
            // clrButton
            // 
            resources.ApplyResources(this.clrButton, "clrButton");
            this.clrButton.Name = "clrButton";
            this.clrButton.Click += new System.EventHandler(this.clrButton_Click);
            // 
            // searchBox
            // 
            resources.ApplyResources(this.searchBox, "searchBox");
            this.searchBox.Name = "searchBox";
            this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
            // 
            // searchImage
            // 
            resources.ApplyResources(this.searchImage, "searchImage");
            this.searchImage.Name = "searchImage";
            // 
            // ADSelection
            // 
            resources.ApplyResources(this.ADSelection, "ADSelection");
            this.ADSelection.Items.Add(resources.GetString("ADSelection.Items"));
            this.ADSelection.Items.Add(resources.GetString("ADSelection.Items1"));
            this.ADSelection.Items.Add(resources.GetString("ADSelection.Items2"));
            this.ADSelection.Name = "ADSelection";
            // 
            // FlightSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ADSelection);
            this.Controls.Add(this.searchImage);
            this.Controls.Add(this.clrButton);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.FlightCtrl);
            this.Controls.Add(this.ResultCtrl);
            this.Controls.Add(this.UnloadButton);
            this.Controls.Add(this.LoadButton);
            this.Name = "FlightSelectControl";
            this.ResumeLayout(false);

        }

		#endregion
	}
}
