/*
 * Ends scan-type selection by sending "ScanTypeSelectorComplete" through MessageHandler, with
 * "uld" or "bulk" as its argument depending on which of the two buttons was pressed.
 */
using System;
using System.Windows.Forms;

namespace MiveTo
{
    public partial class ScanTypeSelectorControl : UserControl
    {
        #region Constructor
        public ScanTypeSelectorControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Events


        private void LoadUldButton_Click(object sender, EventArgs e)
        {
            MessageHandler.SendMessage(this, "ScanTypeSelectorComplete",
                "uld");
        }

        private void LoadBulkButton_Click(object sender, EventArgs e)
        {
            MessageHandler.SendMessage(this, "ScanTypeSelectorComplete",
                "bulk");
        }

        #endregion


    }
}
