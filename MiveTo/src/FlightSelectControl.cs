/*
 * Lets the user pick one of today's flights and activate it for loading or unloading. The list box
 * is bound to a filtered view over ScannerService.Current.TodaysFlights. FilterList decides which
 * flights show from the arrival/departure combo and the search text, and each change to either
 * reassigns the predicate. Load and Unload both go through ActivateFlight, which disables input
 * and passes the selected flight and a mode to ScannerService. ActivateFlightCompleted re-enables
 * input and sends "SelectFlightComplete", or "MustLogin" on an authentication fault.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiveTo
{
    public partial class FlightSelectControl : UserControl
    {
        private BindingListView<BELVERIXFlightData> list;

        public FlightSelectControl()
        {
            InitializeComponent();

			// With index -1, FilterList would keep both arrivals and departures; index 0 starts
			// the list with departures only.
			ADSelection.SelectedIndex = 0;

            // Set up a BindingListView that we can filter based on search
            // criteria in the user interface.
            list = new BindingListView<BELVERIXFlightData>(
				"FlightsList",
				ScannerService.Current.TodaysFlights,
				null);
            list.FilterPredicate = new Func<BELVERIXFlightData, bool>(FilterList);
			FlightCtrl.DataSource = list;

			// When the arrival/departure selection is changed ...
			ADSelection.SelectedIndexChanged += 
				new EventHandler(ADSelection_SelectedIndexChanged);

			// When a new flight is clicked ...
			FlightCtrl.SelectedIndexChanged +=
				new EventHandler(FlightCtrl_SelectedIndexChanged);

            searchImage.Image = Properties.Resources.Blue_magnifier;
        }

		private void ADSelection_SelectedIndexChanged(
			object sender, 
			EventArgs e)
		{
			// The same method is reassigned so the view is filtered again against the new
			// arrival/departure choice.
			list.FilterPredicate = new Func<BELVERIXFlightData, bool>(FilterList);
		}

		private void FlightCtrl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (FlightCtrl.SelectedIndex >= 0)
			{
				EnableButtons(true);
				BELVERIXFlightData flight = FlightCtrl.SelectedItem as BELVERIXFlightData;
				// Only departures offer Load; for an arrival the Load button is hidden and only
				// Unload remains.
				if (flight != null)
					LoadButton.Visible = (!flight.IsArrival);
			}
			else
			{
				EnableButtons(false);
			}
		}

		private void UnloadButton_Click(object sender, EventArgs e)
		{
			ActivateFlight(ScannerService.FlightModeEnum.Unload);
		}

		private void LoadButton_Click(object sender, EventArgs e)
		{
			ActivateFlight(ScannerService.FlightModeEnum.Load);
		}

		private void ActivateFlight(ScannerService.FlightModeEnum flightMode)
		{
			try
			{
				EnableInput(false);
				BELVERIXFlightData flight = FlightCtrl.SelectedItem as BELVERIXFlightData;
				// Thrown only to reach the general catch below, which restores input and shows
				// "System error".
				if (flight == null) throw new Exception("No flight selected");

				ResultCtrl.Text = "Activating...";
				ScannerService.Current.ActivateFlight(
					flight, 
					flightMode, 
					new ActivateFlightCompleted(ActivateFlightCompleted));
			}
			catch (ScannerServiceException exc)
			{
				// A ScannerServiceException's message is shown to the user as is, while any other
				// failure shows a fixed text.
				EnableInput(true);
				ResultCtrl.Text = exc.Message;
				return;
			}
			catch (System.Exception)
			{
				EnableInput(true);
				ResultCtrl.Text = "System error";
			}
		}

		private void EnableInput(bool bEnable)
		{
			Cursor.Current = (bEnable) ? Cursors.Default : Cursors.WaitCursor;
			FlightCtrl.Enabled = bEnable;
			EnableButtons(bEnable);
		}

		private void EnableButtons(bool bEnable)
		{
			LoadButton.Enabled = bEnable;
			UnloadButton.Enabled = bEnable;
		}

		private void ActivateFlightCompleted(object sender, Exception exception)
		{
			EnableInput(true);
			ResultCtrl.Text = "";
			if (exception == null)
			{
				MessageHandler.SendMessage(this, "SelectFlightComplete");
			}
			else if (exception is Microsoft.Tools.ServiceModel.CFFaultException)
			{
				CFFaultExceptionEx cfEx = new CFFaultExceptionEx((Microsoft.Tools.ServiceModel.CFFaultException)exception);

				// An authentication fault asks for a new login instead of showing the fault
				// reason.
				if (cfEx.FaultCode.Name == "Client.Authentication")
				{
					MessageHandler.SendMessage(this, "MustLogin");
				}
				else
				{
					// there's an error
					ResultCtrl.Text = cfEx.Reason;
					return;
				}
			}
			else
			{
				ResultCtrl.Text = exception.Message;
				return;
			}
		}

		private void clrButton_Click(object sender, EventArgs e)
		{
			searchBox.Text = "";
            list.FilterPredicate = new Func<BELVERIXFlightData, bool>(FilterList);
		}

		private void searchBox_TextChanged(object sender, EventArgs e)
		{
            list.FilterPredicate = new Func<BELVERIXFlightData, bool>(FilterList);
        }

        /// <summary>
        /// Returns true when the flight should be listed. Index 0 hides arrivals, index 1 hides
        /// departures, and any other index hides neither. The search text matches anywhere in
        /// "flight/date/destination", ignoring case. For example, searching "12" keeps flight AB123
        /// whatever its date and destination, and an empty search keeps every flight that passed
        /// the first test.
        /// </summary>
        private bool FilterList(BELVERIXFlightData item)
        {
            // Apply the Arrival vs Departure filter
            if ((ADSelection.SelectedIndex == 0 && item.IsArrival) ||
                (ADSelection.SelectedIndex == 1 && !item.IsArrival))
            {
                return false;
            }

            // Hide flights that don't match the search filter
            if (string.IsNullOrEmpty(searchBox.Text))
            {
                return true;
            }

            // A flight matches simply if you enter a substring of what might be
            // displayed as the flight row.  
            return string.Format("{0}/{1}/{2}",
                item.Flight,
                AirlineDateTimeConverter.ToAirlineDate(item.DeptDate),
                item.Destination).IndexOf(searchBox.Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
