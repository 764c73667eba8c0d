/*
 * Collects a user name and password, typed or read from a barcode, and logs in through
 * ScannerService.Current.Login. DoLogin disables the inputs and shows a validating message.
 * LoginCompleted re-enables them and either sends "LoginComplete" or turns the exception into text
 * in ResultCtrl. Back navigation is allowed only once the service reports a logged-in state.
 */
using System;
using System.Windows.Forms;
using System.ServiceModel;
using MiveTo.PlatformInterface;
using MiveTo.Properties;

namespace MiveTo
{
    public partial class LoginControl : UserControl, NavigationAwareControl, IBarcodeHandler
    {
        #region Constructor
        public LoginControl()
        {
            InitializeComponent();
            UserNameCtrl.KeyDown += new KeyEventHandler(Ctrl_KeyDown);
            PasswordCtrl.KeyDown += new KeyEventHandler(Ctrl_KeyDown);
        }
        #endregion

        #region Events

        /// <summary>
        /// Enter in either text box submits, the same as pressing the login button.
        /// </summary>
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

        #endregion

        #region Private Methods


        private void DoLogin()
        {
            EnableInput(false);
            ResultCtrl.Text = Resources.strValidating;
            // Credentials are passed as typed, and the outcome arrives through LoginCompleted
            // rather than as a return value.
            ScannerService.Current.Login(UserNameCtrl.Text, PasswordCtrl.Text,
                new LoginCompleted(LoginCompleted));
        }

        private void LoginCompleted(object sender, Exception exc)
        {
            EnableInput(true);
            if (exc == null)
            {
                MessageHandler.SendMessage(this, "LoginComplete");
            }
            else
            {
                // Exceptions are checked from most specific to least. An already wrapped fault
                // shows its reason, and a raw CF fault is wrapped first to read its reason. A
                // communication failure shows a connection message, and anything else is shown by
                // its type name.
                if (exc is CFFaultExceptionEx)
                {
                    ResultCtrl.Text = ((CFFaultExceptionEx)exc).Reason;
                }
                else if (exc is Microsoft.Tools.ServiceModel.CFFaultException)
                {
                    // Sort of surprised that this is required.  Given the way this example is
                    // setup, I would have suspected a CFFaultExceptionEx, but apparently not.
                    CFFaultExceptionEx cfEx = new CFFaultExceptionEx((Microsoft.Tools.ServiceModel.CFFaultException)exc);

                    ResultCtrl.Text = cfEx.Reason;
                }
                else if (exc is System.ServiceModel.CommunicationException)
                {
                    ResultCtrl.Text = Resources.strErrorConnecting; 
                }
                else
                {
                    ResultCtrl.Text = string.Format(Resources.fmtErrorConnecting, 
                        exc.GetType().ToString());
                }
            }
        }

        private void EnableInput(bool bEnable)
        {
            Cursor.Current = (bEnable) ? Cursors.Default : Cursors.WaitCursor;
            UserNameCtrl.Enabled = bEnable;
            PasswordCtrl.Enabled = bEnable;
            LoginButton.Enabled = bEnable;
        }

        #endregion

        #region NavigationAwareControl Members

        public bool CanGoBack
        {
            get
            {
                // Don't block the escape from logged in state.
                return ScannerService.Current.IsLoggedIn;
            }
        }

        #endregion

        #region IBarcodeHandler Members

        public void BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            try
            {
                // The button is disabled while a login is pending, so scans that arrive then are
                // ignored.
                if (LoginButton.Enabled)
                {
                    // If a single string is received in a barcode scan, assume that it
                    // is "username password"
                    int index = bre.strDataBuffer.IndexOf(' ');
                    // The first space splits the data, so "user1 pass1" gives user name "user1"
                    // and password "pass1". Data with no space, or starting with a space, becomes
                    // the whole user name with an empty password.
                    if (index > 0)
                    {
                        UserNameCtrl.Text = bre.strDataBuffer.Substring(0, index);
                        PasswordCtrl.Text = bre.strDataBuffer.Substring(index + 1);
                    }
                    else
                    {
                        UserNameCtrl.Text = bre.strDataBuffer;
                        PasswordCtrl.Text = "";
                    }
                    DoLogin();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
