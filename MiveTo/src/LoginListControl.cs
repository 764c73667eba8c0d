using System;

#if DESIGN
using MiveTo.PlatformInterface;
#else
using System.Windows.Forms;
#endif

namespace MiveTo
{
    public partial class LoginListControl : UserControl, NavigationAwareControl, IBarcodeHandler
    {
        public LoginListControl()
        {
            InitializeComponent();

            PasswordPanel.Visible = false;
            PasswordPanel.Left = 0;
            UserNamesPanel.Visible = true;

            PasswordCtrl.KeyDown += Ctrl_KeyDown;
            UserListView.ItemActivate += UserListView_ItemActivate;
            GetAllowedUsers();
        }

        private void GetAllowedUsers()
        {
            SelectUserTitle.Text = "Login - getting users...";
            ScannerService.Current.GetAllowedUsers(GetAllowedUsersCallback);
        }

        private void GetAllowedUsersCallback(object sender, string[] result, Exception ex)
        {
            if (ex == null)
            {
                if (result.Length > 0)
                {
                    SelectUserTitle.Text = "Login - select user";
                    foreach (string u in result)
                    {
                        UserListView.Items.Add(new ListViewItem { Text = u, ImageIndex = 0 });
                    }
                }
                else
                {
                    UserNameCtrl.Text = "";
                    OtherUserButton.Visible = false;

                    UserNamesPanel.Visible = false;
                    PasswordPanel.Visible = true;
                    UserNameCtrl.Focus();
                }
            }
            else
            {
                SelectUserTitle.Text = ex.Message;
                ScannerService.Current.GetAllowedUsers(GetAllowedUsersCallback);
            }
        }

        private void UserListView_ItemActivate(object sender, EventArgs e)
        {
            if (UserListView.SelectedIndices.Count > 0)
            {
                SelectedUser = UserListView.Items[UserListView.SelectedIndices[0]].Text;
                UserNameCtrl.Text = SelectedUser;
                UserNameCtrl.Enabled = false;
                OtherUserButton.Visible = true;

                UserNamesPanel.Visible = false;
                PasswordPanel.Visible = true;
                PasswordCtrl.Focus();
            }
        }

        private void Ctrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DoLogin();
            }
        }

        private void LoginButton_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        string SelectedUser;

        private void DoLogin()
        {
            SelectedUser = UserNameCtrl.Text;
            EnableInput(false);
            ResultCtrl.Text = "Validating...";
            ScannerService.Current.Login(SelectedUser, PasswordCtrl.Text, LoginCompleted);
        }

        private void LoginCompleted(object sender, Exception exc)
        {
            EnableInput(true);

            if (exc == null)
            {
                MessageHandler.SendMessage(this, "LoginComplete");
            }
            else if (exc is Microsoft.Tools.ServiceModel.CFFaultException)
            {
                CFFaultExceptionEx ex = new CFFaultExceptionEx((Microsoft.Tools.ServiceModel.CFFaultException)exc);
                ResultCtrl.Text = ex.Reason;
            }
            else if (exc is System.ServiceModel.CommunicationException)
            {
                ResultCtrl.Text = "Error connecting to server.";
            }
            else
            {
                ResultCtrl.Text = string.Format("Error connecting to server ({0}).", exc.GetType().ToString());
            }
        }

        private void EnableInput(bool bEnable)
        {
            Cursor.Current = bEnable ? Cursors.Default : Cursors.WaitCursor;

            OtherUserButton.Enabled = bEnable;
            PasswordCtrl.Enabled = bEnable;
            LoginButton.Enabled = bEnable;
        }

        private void OtherUserButton_Click(object sender, EventArgs e)
        {
            PasswordPanel.Visible = false;
            UserNamesPanel.Visible = true;
            UserListView.Focus();
        }

        #region NavigationAwareControl Members

        public bool CanGoBack
        {
            get
            {
                return ScannerService.Current.IsLoggedIn;
            }
        }

        #endregion

        #region IBarcodeHandler Members

        public void BarcodeRead(object sender, MiveTo.PlatformInterface.BarcodeReadEventArgs bre)
        {
            try
            {
                if (LoginButton.Enabled)
                {
                    int nSplit = bre.strDataBuffer.IndexOf(' ');

                    UserNameCtrl.Text = nSplit > 0 ? bre.strDataBuffer.Substring(0, nSplit) : bre.strDataBuffer;
                    PasswordCtrl.Text = nSplit > 0 ? bre.strDataBuffer.Substring(nSplit + 1) : "";

                    DoLogin();
                }
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
