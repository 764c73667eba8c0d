/*
 * Takes a compartment number typed or scanned into the box, writes it onto the scanner service's
 * current load location, and starts an update whose result arrives through
 * UpdateLocationCompleted. The control stays disabled between the two. On completion it announces
 * "EnterLoadZoneComplete" on success or "MustLogin" for an authentication fault; for any other
 * failure it shows the fault reason or the error text in red.
 */
using System;
using System.Windows.Forms;
using Microsoft.Tools.ServiceModel;

namespace MiveTo
{
    public partial class EnterLoadZoneControl : UserControl
    {
        public EnterLoadZoneControl()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void ScanInputBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter from the scanner or keypad submits the input the same way as the OK button.
            if (e.KeyCode == Keys.Enter)
            {
                ProcessLoadZone();
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ProcessLoadZone();
        }

        #endregion

        /// <summary>
        /// Input stays disabled until UpdateLocationCompleted turns it back on, or until the send
        /// fails to start. Trimmed text is sent as is, even when empty.
        /// </summary>
        private void ProcessLoadZone()
        {
            string compartmentNr = ScanInputBox.Text.Trim();
            try
            {
                EnableInput(false);
                ScannerService.Current.CurrentLoadLocation.CompartmentNr = compartmentNr;
                ScannerService.Current.ProcessLocationUpdate(ScannerService.Current.CurrentLoadLocation, new SendUpdateLocationCompleted(UpdateLocationCompleted));
                // The box is cleared only after the update has started, so if starting it throws,
                // the operator keeps the text to correct it.
                ScanInputBox.Text = "";
                ResultCtrl.Text = "Sending update...";
            }
            catch (ScannerServiceException ex)
            {
                ResultCtrl.Text = ex.Message;
                EnableInput(true);
            }
            catch (Exception ex)
            {
                ResultCtrl.Text = String.Format("System error:\r\n{0}", ex.Message);
                EnableInput(true);
            }
        }

        private void EnableInput(bool bEnable)
        {
            Cursor.Current = bEnable ? Cursors.Default : Cursors.WaitCursor;
            // Disabling the whole control also disables its box and button, which blocks further
            // Enter presses and clicks until input is turned back on.
            this.Enabled = bEnable;
        }

        private void UpdateLocationCompleted(object sender, Exception exception)
        {
            EnableInput(true);
            ResultCtrl.Text = "";
            if (exception == null)
            {
                MessageHandler.SendMessage(this, "EnterLoadZoneComplete");
                return;
            }
            if (exception is CFFaultException)
            {
                CFFaultExceptionEx fault = new CFFaultExceptionEx((CFFaultException)exception);
                // Only the fault code name "Client.Authentication" leads to the login request; any
                // other fault shows its reason text.
                if (fault.FaultCode.Name == "Client.Authentication")
                {
                    MessageHandler.SendMessage(this, "MustLogin");
                    return;
                }
                ResultCtrl.Text = fault.Reason;
                return;
            }
            ResultCtrl.Text = exception.Message;
        }
    }
}
