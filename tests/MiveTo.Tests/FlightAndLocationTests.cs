/*
 * Walks the flight and location screens through the shared AppFixture: filtering the flight list,
 * activating a flight for load or unload, picking a load location by selection, by scan or as free
 * loading, completing a location that lacks a ULD number or compartment, and creating a new one.
 * Where the app should save something, the tests read it back from the server through their own
 * client.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MiveTo.Tests
{
    [Collection("App")]
    public class FlightAndLocationTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void FlightListFiltersAndLoadActivatesTheFlight()
        {
            app.LoginAs("anna");
            app.WaitFor(() => app.Find<ListBox>("FlightCtrl").Items.Count > 0);
            ComboBox kind = app.Find<ComboBox>("ADSelection");
            ListBox flights = app.Find<ListBox>("FlightCtrl");
            // Reads the shown flights on the UI thread and sorts them, so the asserts depend only
            // on which flights the filter keeps, not on list order.
            System.Func<string[]> shown = () => app.Ui(() => flights.Items.Cast<BELVERIXFlightData>().Select(f => f.Flight).OrderBy(f => f).ToArray());
            app.Ui(() => kind.SelectedIndex = 0);
            Assert.Equal(new[] { "HV5678", "KL1001", "KL1234", "KL1777" }, shown());
            app.Ui(() => kind.SelectedIndex = 1);
            Assert.Equal(new[] { "KL0643" }, shown());
            // Selector index 2 combined with the lower-case search text "lhr" must narrow the list
            // to KL1234 alone.
            app.Ui(() => { kind.SelectedIndex = 2; app.Find<TextBox>("searchBox").Text = "lhr"; });
            Assert.Equal(new[] { "KL1234" }, shown());

            app.Activate("KL1234", ScannerService.FlightModeEnum.Load);
            Assert.IsType<ScanTypeSelectorControl>(app.Screen);
            Assert.Equal("KL1234", app.Service.ActiveFlightData.Flight);
            Assert.Equal(ScannerService.FlightModeEnum.Load, app.Service.FlightMode);
            // After activation the lists must hold this flight's 4 locations and 9 bags.
            Assert.Equal(4, app.Ui(() => app.Service.Locations.Count));
            Assert.Equal(9, app.Ui(() => app.Service.Bags.Count));
            Assert.Equal("CREW,RUSH,PRIO", app.Service.ActiveFlightData.BaggageSubTypesData.Single().Types);
        }

        [Fact]
        public void UnloadOfAnArrivalGoesStraightToItsUnloadLocations()
        {
            // Unloading an arrival skips the scan type selector and goes straight to the location
            // list, labelled for unloading.
            app.Activate("KL0643", ScannerService.FlightModeEnum.Unload);
            Assert.IsType<SelectLoadLocationControl>(app.Screen);
            Assert.Equal("Select unload location:", app.Find<Label>("label1").Text);
        }

        [Fact]
        public void UldLoadingPicksALocationBySelectionOrByScan()
        {
            app.ToLocations("KL1234");
            // Here the list has a context menu; its second item opens a new location in a later
            // test.
            Assert.NotNull(app.Ui(() => app.Find<ListBox>("LoadLocationCtrl").ContextMenu));
            app.SelectLocation(l => l.Id == 1);
            app.WaitFor(() => app.Screen is ScanBagsControl);
            Assert.Equal("AKE12345KL", app.Service.CurrentLoadLocation.ULDNr);

            app.Menu("Back");
            // The lower-case scan must still find location 2, whose ULD number is stored
            // upper-case.
            app.ScanLocation("ake23456kl");
            Assert.Equal(2, app.Service.CurrentLoadLocation.Id);
            Assert.StartsWith("AKE23456KL", app.Find<TextBox>("LocationHeader").Text);
        }

        [Fact]
        public void BulkLoadingAndAFlightWithoutLocationsLoadFreely()
        {
            app.Activate("KL1234", ScannerService.FlightModeEnum.Load);
            app.Click("LoadBulkButton");
            app.WaitFor(() => app.Screen is ScanBagsControl);
            Assert.Null(app.Service.CurrentLoadLocation);
            Assert.Equal("Free loading", app.Find<TextBox>("LocationHeader").Text);

            app.ToLocations("HV5678");
            // HV5678 offers no locations, so the load button itself is labelled for free loading
            // and leads to scanning without a current location.
            Assert.Equal("Free loading", app.Find<Button>("LoadButton").Text);
            app.Click("LoadButton");
            app.WaitFor(() => app.Screen is ScanBagsControl);
            Assert.Null(app.Service.CurrentLoadLocation);
        }

        [Fact]
        public void AUldWithoutNumberAsksForItAndNewLocationsReachTheServer()
        {
            app.ToLocations("KL1001");
            app.SelectLocation(l => l.Id == 5);
            app.WaitFor(() => app.Screen is EditLocationControl);
            app.Scan("AKE77777KL");
            app.WaitFor(() => app.Find<ComboBox>("ULDNrCtrl").Text == "AKE77777KL");
            app.Click("OkButton");
            app.WaitFor(() => app.Screen is SelectLoadLocationControl);
            string token;
            ScannerServiceClient server = app.ServerClient(out token);
            Assert.Equal("AKE77777KL", server.GetLocationsByFlightId(ref token, 2, 0).Single(l => l.Id == 5).ULDNr);

            ListBox locations = app.Find<ListBox>("LoadLocationCtrl");
            app.Ui(() => locations.ContextMenu.MenuItems[1].PerformClick());
            app.WaitFor(() => app.Screen is EditLocationControl);
            app.Ui(() =>
            {
                app.Find<ComboBox>("LocationTypeCtrl").SelectedItem = "ULD";
                app.Find<ComboBox>("BaggageTypeCtrl").SelectedItem = "Transfer";
                app.Find<TextBox>("MaxBagsCtrl").Text = "12x";
            });
            // The scanned number arrives lower-case and must be found on the server upper-case as
            // AKN11111KL.
            app.Scan("akn11111kl");
            // A max count that is no number is refused, and the user may correct it.
            app.Click("OkButton");
            Assert.StartsWith("System error", app.Find<Label>("ResultCtrl").Text);
            Assert.True(app.Ui(() => app.Screen is EditLocationControl && app.Screen.Enabled));
            app.Ui(() => app.Find<TextBox>("MaxBagsCtrl").Text = "12");
            app.Click("OkButton");
            app.WaitFor(() => app.Screen is SelectLoadLocationControl);
            // The created location must reach the server with the chosen type, baggage type and a
            // MaxCount of 12 as a short.
            BELVERIXLocationData created = server.GetLocationsByFlightId(ref token, 2, 0).Single(l => l.ULDNr == "AKN11111KL");
            Assert.Equal(LocationTypeEnum.ULD, created.LocationType);
            Assert.Equal(BaggageTypeEnum.Transfer, created.BaggageType);
            Assert.Equal((short)12, created.MaxCount);
            app.WaitFor(() => app.Service.Locations.Any(l => l.ULDNr == "AKN11111KL"));
        }

        [Fact]
        public void ALocationWithoutCompartmentAsksForTheLoadZone()
        {
            app.ToLocations("KL1234");
            app.SelectLocation(l => l.Id == 4);
            app.WaitFor(() => app.Screen is EnterLoadZoneControl);
            // The zone is typed with spaces around it; the server must receive the trimmed "31R".
            app.Ui(() => app.Find<TextBox>("ScanInputBox").Text = " 31R ");
            app.Click("OKButton");
            app.WaitFor(() => app.Screen is ScanBagsControl);
            string token;
            Assert.Equal("31R", app.ServerClient(out token).GetLocationsByFlightId(ref token, 1, 0).Single(l => l.Id == 4).CompartmentNr);
        }
    }
}
