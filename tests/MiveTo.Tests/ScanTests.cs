/*
 * Drives the running form the way a user would. Helpers switch screens, scan location or tag text,
 * and read named controls on the UI thread. The tests then check the screen's colours, labels and
 * lists. Where a scan reaches the server, they wait for the message queue to empty and read the
 * server's stored bag.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MiveTo.Tests
{
    [Collection("App")]
    public class ScanTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void AScannedBagIsLoadedAndReachesTheServer()
        {
            app.ToLocations("KL1234");
            app.ScanLocation("AKE23456KL");
            // The count is read before the scan, so the test holds whatever bags earlier tests
            // left at this location.
            int loaded = app.Service.BagsLoadedInCurrentLocation;
            Assert.Equal(loaded + "/40", app.Find<Label>("BagsLoadedOnLocation").Text);

            Assert.Equal("Tag 74123404 loaded", app.ScanTag("74123404"));
            Assert.Equal(Color.Green, app.Screen.BackColor);
            Assert.Equal(loaded + 1 + "/40", app.Find<Label>("BagsLoadedOnLocation").Text);
            // The newest tag is at the top of the list.
            Assert.Equal("74123404", app.Ui(() => app.Find<ListBox>("LastLoadedListCtrl").Items[0]));
            app.WaitFor(() => app.Service.MsgQueueCount == 0);
            BELVERIXBagData stored = app.ServerBag(1, "0074123404");
            Assert.Equal(BagStateEnum.Loaded, stored.State);
            // The scanned location AKE23456KL has id 2, so the server stores the bag there.
            // ScannedBy is the user the fixture logged in with.
            Assert.Equal(2, stored.LocationId);
            Assert.Equal("anna", stored.ScannedBy);
        }

        [Fact]
        public void AFailedScanShowsWhyInRed()
        {
            app.ToLocations("KL1234");
            app.ScanLocation("AKE23456KL");
            // 74123401 is not a transfer bag, and this location takes only transfer bags.
            Assert.Equal("Only transfer bags allowed at this location", app.ScanTag("74123401"));
            Assert.Equal(Color.Red, app.Screen.BackColor);
            Assert.True(app.Ui(() => app.Find<PictureBox>("ResultImage").Visible));
        }

        [Fact]
        public void ScanningAUldNumberSwitchesTheLoadLocation()
        {
            app.ToLocations("KL1234");
            app.ScanLocation("AKE23456KL");
            // A ULD number scanned on the tag screen is taken as a location, not as a tag, and
            // location id 1 becomes current.
            Assert.Equal("New load location selected", app.ScanTag("AKE12345KL"));
            Assert.Equal(1, app.Service.CurrentLoadLocation.Id);
            Assert.StartsWith("AKE12345KL", app.Find<TextBox>("LocationHeader").Text);
        }

        [Fact]
        public void MovingALoadedBagAsksFirst()
        {
            app.Activate("KL1001", ScannerService.FlightModeEnum.Load);
            app.Click("LoadBulkButton");
            app.WaitFor(() => app.Screen is ScanBagsControl);
            app.Scan("74200103");
            // Answering no leaves the bag at location 6.
            Assert.Equal("Bag is already loaded at another location. Move it here?", app.AnswerDialog(false));
            Assert.Equal(6, app.Ui(() => app.Service.Bags.Single(b => b.TagNr == "0074200103").LocationId));
            app.Scan("74200103");
            app.AnswerDialog(true);
            // The bulk screen has no location selected, so after a confirmed move the bag's
            // LocationId is null, here and on the server.
            app.WaitFor(() => app.Service.Bags.Single(b => b.TagNr == "0074200103").LocationId == null);
            app.WaitFor(() => app.Service.MsgQueueCount == 0);
            Assert.Null(app.ServerBag(2, "0074200103").LocationId);
        }

        [Fact]
        public void MovingAnUnloadedArrivalBagAsksFirst()
        {
            app.Activate("KL0643", ScannerService.FlightModeEnum.Unload);
            app.ScanLocation("Mixed area");
            app.Scan("74064305");
            // The location chosen by the name "Mixed area" has id 9, and the bag ends there once
            // the move is confirmed.
            Assert.Equal("Bag is already unloaded at another location. Move it here?", app.AnswerDialog(true));
            app.WaitFor(() => app.Service.Bags.Single(b => b.TagNr == "0074064305").LocationId == 9);
            app.WaitFor(() => app.Service.MsgQueueCount == 0);
            Assert.Equal(9, app.ServerBag(4, "0074064305").LocationId);
        }

        [Fact]
        public void TheBagsListFiltersByTag()
        {
            app.Activate("KL1234", ScannerService.FlightModeEnum.Load);
            app.Menu("Bags");
            app.WaitFor(() => app.Screen is BagsListControl);
            DataGrid grid = app.Find<DataGrid>("bagsGrid");
            System.Func<int> rows = () => app.Ui(() => ((System.Collections.IList)grid.DataSource).Count);
            TextBox search = app.Find<TextBox>("searchBox");
            Assert.Equal(9, rows());
            // A part of a tag number filters too: "412340" is in all nine tags, while "4123407"
            // matches one.
            app.Ui(() => { search.Focus(); search.Text = "412340"; });
            Assert.Equal(9, rows());
            app.Ui(() => search.Text = "4123407");
            Assert.Equal(1, rows());
            // The user goes on typing in the box, and the grid only shows the bags.
            Assert.True(app.Ui(() => search.Focused && grid.ReadOnly));
            // A bag's location is shown as ULD, destination and type joined by slashes.
            Assert.Equal("AKE12345KL/LHR/Mixed", app.Ui(() => ((BELVERIXBagData)((System.Collections.IList)grid.DataSource)[0]).Location));
            app.Click("clrButton");
            Assert.Equal(9, rows());
            // From no rows back to all: the grid lists them again, and the program goes on.
            app.Ui(() => search.Text = "99999");
            Assert.Equal(0, rows());
            app.Click("clrButton");
            Assert.Equal(9, rows());
            Assert.True(app.ProgramThread.IsAlive);
        }
    }
}
