namespace MiveTo
{
    partial class LoginListControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginListControl));
            this.PasswordPanel = new System.Windows.Forms.Panel();
            this.OtherUserButton = new System.Windows.Forms.Button();
            this.ResultCtrl = new System.Windows.Forms.Label();
            this.headerLabel = new System.Windows.Forms.Label();
            this.LoginButton = new System.Windows.Forms.Button();
            this.UserNameCtrl = new System.Windows.Forms.TextBox();
            this.PasswordCtrl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.UserNamesPanel = new System.Windows.Forms.Panel();
            this.SelectUserTitle = new System.Windows.Forms.Label();
            this.UserListView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList();
            this.PasswordPanel.SuspendLayout();
            this.UserNamesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PasswordPanel
            // 
            resources.ApplyResources(this.PasswordPanel, "PasswordPanel");
            this.PasswordPanel.Controls.Add(this.OtherUserButton);
            this.PasswordPanel.Controls.Add(this.ResultCtrl);
            this.PasswordPanel.Controls.Add(this.headerLabel);
            this.PasswordPanel.Controls.Add(this.LoginButton);
            this.PasswordPanel.Controls.Add(this.UserNameCtrl);
            this.PasswordPanel.Controls.Add(this.PasswordCtrl);
            this.PasswordPanel.Controls.Add(this.label1);
            this.PasswordPanel.Controls.Add(this.label2);
            this.PasswordPanel.Name = "PasswordPanel";
            // 
            // OtherUserButton
            // 
            resources.ApplyResources(this.OtherUserButton, "OtherUserButton");
            this.OtherUserButton.Name = "OtherUserButton";
            this.OtherUserButton.Click += new System.EventHandler(this.OtherUserButton_Click);
            // 
            // ResultCtrl
            // 
            resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
            this.ResultCtrl.ForeColor = System.Drawing.Color.Red;
            this.ResultCtrl.Name = "ResultCtrl";
            // 
            // headerLabel
            // 
            resources.ApplyResources(this.headerLabel, "headerLabel");
            this.headerLabel.Name = "headerLabel";
            // 
            // LoginButton
            // 
            resources.ApplyResources(this.LoginButton, "LoginButton");
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // UserNameCtrl
            // 
            resources.ApplyResources(this.UserNameCtrl, "UserNameCtrl");
            this.UserNameCtrl.Name = "UserNameCtrl";
            // 
            // PasswordCtrl
            // 
            resources.ApplyResources(this.PasswordCtrl, "PasswordCtrl");
            this.PasswordCtrl.Name = "PasswordCtrl";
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
            // UserNamesPanel
            // 
            resources.ApplyResources(this.UserNamesPanel, "UserNamesPanel");
            this.UserNamesPanel.Controls.Add(this.SelectUserTitle);
            this.UserNamesPanel.Controls.Add(this.UserListView);
            this.UserNamesPanel.Name = "UserNamesPanel";
            // 
            // SelectUserTitle
            // 
            resources.ApplyResources(this.SelectUserTitle, "SelectUserTitle");
            this.SelectUserTitle.Name = "SelectUserTitle";
            // 
            // UserListView
            // 
            this.UserListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            resources.ApplyResources(this.UserListView, "UserListView");
            this.UserListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.UserListView.LargeImageList = this.imageList;
            this.UserListView.Name = "UserListView";
            // 
            // imageList
            // 
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.Images.Clear();
            this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));

            // 
            // LoginListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.UserNamesPanel);
            this.Controls.Add(this.PasswordPanel);
            this.Name = "LoginListControl";
            this.PasswordPanel.ResumeLayout(false);
            this.UserNamesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PasswordPanel;
        private System.Windows.Forms.Button LoginButton;
        private System.Windows.Forms.TextBox PasswordCtrl;
        private System.Windows.Forms.TextBox UserNameCtrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Button OtherUserButton;
        private System.Windows.Forms.Label ResultCtrl;
        private System.Windows.Forms.Panel UserNamesPanel;
        private System.Windows.Forms.Label SelectUserTitle;
        private System.Windows.Forms.ListView UserListView;
        private System.Windows.Forms.ImageList imageList;
    }
}
