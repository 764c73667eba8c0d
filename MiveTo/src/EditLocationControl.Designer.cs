namespace MiveTo
{
    partial class EditLocationControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLocationControl));
            this.label1 = new System.Windows.Forms.Label();
            this.LocationTypeTitle = new System.Windows.Forms.Label();
            this.LocationTypeCtrl = new System.Windows.Forms.ComboBox();
            this.ULDNrTitle = new System.Windows.Forms.Label();
            this.CompartmentCtrl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MaxBagsCtrl = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.BaggageTypeCtrl = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ClassesCtrl = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.DestinationCtrl = new System.Windows.Forms.TextBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.BaggageSubtypeCtrl = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.CommentCtrl = new System.Windows.Forms.TextBox();
            this.ULDNrCtrl = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // LocationTypeTitle
            // 
            resources.ApplyResources(this.LocationTypeTitle, "LocationTypeTitle");
            this.LocationTypeTitle.Name = "LocationTypeTitle";
            // 
            // LocationTypeCtrl
            // 
            resources.ApplyResources(this.LocationTypeCtrl, "LocationTypeCtrl");
            this.LocationTypeCtrl.Name = "LocationTypeCtrl";
            // 
            // ULDNrTitle
            // 
            resources.ApplyResources(this.ULDNrTitle, "ULDNrTitle");
            this.ULDNrTitle.Name = "ULDNrTitle";
            // 
            // CompartmentCtrl
            // 
            resources.ApplyResources(this.CompartmentCtrl, "CompartmentCtrl");
            this.CompartmentCtrl.Name = "CompartmentCtrl";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // MaxBagsCtrl
            // 
            resources.ApplyResources(this.MaxBagsCtrl, "MaxBagsCtrl");
            this.MaxBagsCtrl.Name = "MaxBagsCtrl";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // BaggageTypeCtrl
            // 
            resources.ApplyResources(this.BaggageTypeCtrl, "BaggageTypeCtrl");
            this.BaggageTypeCtrl.Name = "BaggageTypeCtrl";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ClassesCtrl
            // 
            resources.ApplyResources(this.ClassesCtrl, "ClassesCtrl");
            this.ClassesCtrl.Name = "ClassesCtrl";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // DestinationCtrl
            // 
            resources.ApplyResources(this.DestinationCtrl, "DestinationCtrl");
            this.DestinationCtrl.Name = "DestinationCtrl";
            // 
            // OkButton
            // 
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ResultCtrl
            // 
            this.ResultCtrl.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
            this.ResultCtrl.Name = "ResultCtrl";
            // 
            // BaggageSubtypeCtrl
            // 
            this.BaggageSubtypeCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.BaggageSubtypeCtrl, "BaggageSubtypeCtrl");
            this.BaggageSubtypeCtrl.Name = "BaggageSubtypeCtrl";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // CommentCtrl
            // 
            resources.ApplyResources(this.CommentCtrl, "CommentCtrl");
            this.CommentCtrl.Name = "CommentCtrl";
            // 
            // ULDNrCtrl
            // 
            this.ULDNrCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.ULDNrCtrl, "ULDNrCtrl");
            this.ULDNrCtrl.Name = "ULDNrCtrl";
            // 
            // EditLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ULDNrCtrl);
            this.Controls.Add(this.CommentCtrl);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.BaggageSubtypeCtrl);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.ResultCtrl);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.DestinationCtrl);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ClassesCtrl);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.BaggageTypeCtrl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MaxBagsCtrl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.CompartmentCtrl);
            this.Controls.Add(this.ULDNrTitle);
            this.Controls.Add(this.LocationTypeCtrl);
            this.Controls.Add(this.LocationTypeTitle);
            this.Controls.Add(this.label1);
            this.Name = "EditLocationControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LocationTypeTitle;
        private System.Windows.Forms.ComboBox LocationTypeCtrl;
        private System.Windows.Forms.Label ULDNrTitle;
        private System.Windows.Forms.TextBox CompartmentCtrl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MaxBagsCtrl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox BaggageTypeCtrl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox ClassesCtrl;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox DestinationCtrl;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label ResultCtrl;
        private System.Windows.Forms.ComboBox BaggageSubtypeCtrl;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox CommentCtrl;
        private System.Windows.Forms.ComboBox ULDNrCtrl;
    }
}
