/*
 * Lets the user choose a load or unload location from ScannerService.Current.Locations, either by
 * selecting it in the list and pressing LoadButton or by scanning a barcode equal to a location's
 * ULDNr. A chosen location is stored in ScannerService.Current.CurrentLoadLocation, and
 * "SelectLoadLocationComplete" is sent through MessageHandler with "askuld", "askzone" or an empty
 * string. OnLoad binds the list and subscribes to its ListChanged event, and OnUnload must undo
 * both so that no handler stays attached to the shared list. SetLoadButtonText switches the button
 * caption depending on whether the list is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using MiveTo;
using MiveTo.PlatformInterface;

namespace MiveTo
{
    public partial class SelectLoadLocationControl
        : UserControl, IBarcodeHandler, IScreen
    {
        /// <summary>
        /// Holds -1 until the first count has been seen. This forces the first SetLoadButtonText
        /// call to set the caption even when the list is empty.
        /// </summary>
        private int _LastCount = -1;

        public SelectLoadLocationControl()
        {
            this.InitializeComponent();

            // The constructor reads ActiveFlightData, so it must already be set when the screen is
            // created.
            if (ScannerService.Current.ActiveFlightData.IsArrival)
            {
                this.label1.Text = Properties.Resources.strSelectUnloadLocation;
            }

            if (ScannerService.Current.IsEditLocationsAllowed)
            {
                var cm = new ContextMenu();
                cm.MenuItems.Add(new MenuItem() { Text = Properties.Resources.strEdit });
                cm.MenuItems.Add(new MenuItem() { Text = Properties.Resources.strNew });

                // The handlers are attached by menu index, so the order of the two Add calls above
                // decides which command each item runs.
                cm.MenuItems[0].Click += EditLocationCmd_Click;
                cm.MenuItems[1].Click += AddLocationCmd_Click;

                this.LoadLocationCtrl.ContextMenu = cm;
            }
        }

        private void Locations_ListChanged(object sender, ListChangedEventArgs e)
        {
            SetLoadButtonText();
        }

        private void EditLocationCmd_Click(object sender, EventArgs e)
        {
            // The selection may be null when nothing is selected, and it is passed on to
            // "AddOrEditLoadLocation" unchanged.
            BELVERIXLocationData selLocation = this.LoadLocationCtrl.SelectedItem as BELVERIXLocationData;

            MessageHandler.SendMessage(this, "AddOrEditLoadLocation", selLocation);
        }

        #region Private Methods
        private void EnableButtons(bool bEnable)
        {
            this.LoadButton.Enabled = bEnable;
        }

        private void AddLocationCmd_Click(object sender, EventArgs e)
        {
            MessageHandler.SendMessage(this, "AddOrEditLoadLocation");
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty list follows the free loading path: CurrentLoadLocation is cleared and
                // the screen completes with an empty argument.
                if (this.LoadLocationCtrl.Items.Count > 0)
                {
                    var selLoc = this.LoadLocationCtrl.SelectedItem as BELVERIXLocationData;

                    if (selLoc == null)
                    {
                        throw new ScannerServiceException("No location selected");
                    }

                    this.ResultCtrl.Text = "";

                    ScannerService.Current.CurrentLoadLocation = selLoc;

                    // For a ULD location, an empty ULDNr sends "askuld". For any other type, an
                    // empty CompartmentNr sends "askzone". Otherwise the argument is empty.
                    if (selLoc.LocationType == LocationTypeEnum.ULD)
                    {
                        MessageHandler.SendMessage(this, "SelectLoadLocationComplete", string.IsNullOrEmpty(selLoc.ULDNr) ? "askuld" : "");
                    }
                    else
                    {
                        MessageHandler.SendMessage(this, "SelectLoadLocationComplete", string.IsNullOrEmpty(selLoc.CompartmentNr) ? "askzone" : "");
                    }
                }
                else
                {
                    ScannerService.Current.CurrentLoadLocation = null;

                    MessageHandler.SendMessage(this, "SelectLoadLocationComplete", "");
                }
            }
            catch (ScannerServiceException exc)
            {
                // ScannerServiceException messages are shown as they are, while any other
                // exception shows the generic "System error".
                this.EnableButtons(true);

                this.ResultCtrl.Text = exc.Message;
            }
            catch (Exception)
            {
                this.EnableButtons(true);

                this.ResultCtrl.Text = "System error";
            }
        }
        #endregion

        #region IBarcodeHandler Members
        public void BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // The scan is compared, ignoring case, only against non-empty ULDNr values, and the
            // first matching list item wins. Locations without a ULDNr cannot be chosen by
            // scanning.
            for (int i = 0; i < LoadLocationCtrl.Items.Count; i++)
            {
                BELVERIXLocationData loc = this.LoadLocationCtrl.Items[i] as BELVERIXLocationData;

                if (loc != null && !string.IsNullOrEmpty(loc.ULDNr))
                {
                    if (string.Equals(loc.ULDNr, bre.strDataBuffer, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.ResultCtrl.Text = "";

                        ScannerService.Current.CurrentLoadLocation = loc;

                        if (loc.LocationType == LocationTypeEnum.ULD)
                        {
                            MessageHandler.SendMessage(this, "SelectLoadLocationComplete", string.IsNullOrEmpty(loc.ULDNr) ? "askuld" : "");
                        }
                        else
                        {
                            MessageHandler.SendMessage(this, "SelectLoadLocationComplete", string.IsNullOrEmpty(loc.CompartmentNr) ? "askzone" : "");
                        }

                        return;
                    }
                }
            }

            // Reached only when no list item matched the scanned data. The current location is
            // left unchanged.
            this.ResultCtrl.Text = "Not valid!";
        }
        #endregion

        #region IScreen Members
        public void OnLoad()
        {
            this.LoadLocationCtrl.DataSource = ScannerService.Current.Locations;

            // The ListChanged handler keeps the button caption in step with additions and removals
            // made while the screen is shown.
            ScannerService.Current.Locations.ListChanged += Locations_ListChanged;
            SetLoadButtonText();
        }

        public void OnUnload()
        {
            this.LoadLocationCtrl.DataSource = null;
            ScannerService.Current.Locations.ListChanged -= Locations_ListChanged;
        }
        #endregion

        private void SetLoadButtonText() {
            string freeText = (ScannerService.Current.ActiveFlightData.IsArrival) ? Properties.Resources.strFreeUnloading : Properties.Resources.strFreeLoading;
            int count = ScannerService.Current.Locations.Count;
            if (this._LastCount != count) {
                // The caption changes only on the first call or when the list crosses between
                // empty and non-empty. For example, -1 to 3 sets the select-location text, 3 to 5
                // leaves it unchanged, and 5 to 0 sets the free text.
                bool wasEmpty = this._LastCount <= 0;
                bool isEmpty = count <= 0;
                if (this._LastCount == -1 || wasEmpty != isEmpty) {
                    this.LoadButton.Text = isEmpty ? freeText : Properties.Resources.strSelectLocation;
                }
                this._LastCount = count;
            }
        }

    }
}
