using System;

namespace MiveTo
{
    /// <summary>
    /// Screens and ScannerService's worker thread tell the main window what happened; the message
    /// is posted to the main window's UI thread.
    /// </summary>
    public static class MessageHandler
    {
        public static void SendMessage(object sender, string message)
        {
            SendMessage(sender, message, null);
        }

        public static void SendMessage(object sender, string message, object parameter)
        {
            MainForm form = MainForm.Current;
            form.BeginInvoke((Action)delegate { form.HandleMessage(sender, message, parameter); });
        }
    }
}
