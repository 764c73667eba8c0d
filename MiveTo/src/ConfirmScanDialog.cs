/*
 * Shows a message in a modal form with two buttons whose DialogResult values the designer fixes as
 * OK and Cancel. The static ShowDialog helpers build the form, show it and dispose it, and the
 * second constructor recolours the form and relabels the buttons for a MessageBoxButtons value.
 * Whatever the labels say, callers get back only OK or Cancel, so a "Yes" or "Retry" press reads
 * as DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;
using MiveTo.Properties;

namespace MiveTo
{
    public partial class ConfirmScanDialog : Form
    {
        public static DialogResult ShowDialog(string msg)
        {
            // The result of ShowDialog is taken as the return value before the using block
            // disposes the form.
            using (ConfirmScanDialog dlg = new ConfirmScanDialog(msg))
                return dlg.ShowDialog();
        }

        public static DialogResult ShowDialog(string msg, MessageBoxButtons buttons)
        {
            // Uses the designer's own DarkOrange background and white text, so only the button
            // labels differ from the one-argument form.
            return ShowDialog(msg, buttons, Color.DarkOrange, Color.White);
        }

        public static DialogResult ShowDialog(string msg, MessageBoxButtons buttons, Color background, Color foreground)
        {
            using (ConfirmScanDialog dlg = new ConfirmScanDialog(msg, buttons, background, foreground))
                return dlg.ShowDialog();
        }

        public ConfirmScanDialog(string msg)
        {
            InitializeComponent();
            // Keeps the designer's "Yes"/"No" labels and colours; only the message text changes.
            confirmTextCtrl.Text = msg;
        }

        public ConfirmScanDialog(string msg, MessageBoxButtons buttons, Color background, Color foreground)
        {
            InitializeComponent();
            this.BackColor = background;
            confirmTextCtrl.BackColor = background;
            confirmTextCtrl.ForeColor = foreground;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    OKButton.Text = Resources.strOkButton;
                    // MessageBoxButtons.OK hides the second button, leaving one button that
                    // returns DialogResult.OK.
                    CancelButton.Visible = false;
                    break;
                case MessageBoxButtons.OKCancel:
                    OKButton.Text = Resources.strOkButton;
                    CancelButton.Text = Resources.strCancelButton;
                    break;
                case MessageBoxButtons.RetryCancel:
                    OKButton.Text = Resources.strRetryButton;
                    CancelButton.Text = Resources.strCancelButton;
                    break;
                case MessageBoxButtons.YesNo:
                    OKButton.Text = Resources.strYesButton;
                    CancelButton.Text = Resources.strNoButton;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    OKButton.Text = Resources.strYesButton;
                    CancelButton.Text = Resources.strNoButton;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    OKButton.Text = Resources.strAbortButton;
                    CancelButton.Text = Resources.strRetryButton;
                    break;
            }
            confirmTextCtrl.Text = msg;
        }

        private void passwordCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
