using System.Windows.Forms;
namespace MiveTo
{
    partial class LoginControl
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox PasswordCtrl;
        private Label label2;
        private TextBox UserNameCtrl;
        private Label label1;
        private Button LoginButton;
        private Label ResultCtrl;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginControl));
            this.PasswordCtrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.UserNameCtrl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LoginButton = new System.Windows.Forms.Button();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PasswordCtrl
            // 
            resources.ApplyResources(this.PasswordCtrl, "PasswordCtrl");
            this.PasswordCtrl.Name = "PasswordCtrl";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // UserNameCtrl
            // 
            resources.ApplyResources(this.UserNameCtrl, "UserNameCtrl");
            this.UserNameCtrl.Name = "UserNameCtrl";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // LoginButton
            // 
            resources.ApplyResources(this.LoginButton, "LoginButton");
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // ResultCtrl
            // 
            resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
            this.ResultCtrl.ForeColor = System.Drawing.Color.Red;
            this.ResultCtrl.Name = "ResultCtrl";
            // 
            // LoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ResultCtrl);
            this.Controls.Add(this.LoginButton);
            this.Controls.Add(this.PasswordCtrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.UserNameCtrl);
            this.Controls.Add(this.label1);
            this.Name = "LoginControl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
