/*
 * Checks, through the shared AppFixture, app behaviour that goes on beside the user's own actions:
 * status labels, polling of server changes, forced logouts, queuing while the host is unreachable,
 * and the files written to the data folder. Server state is read or changed through a separate
 * ScannerServiceClient whose token is threaded through each call by ref.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MiveTo.Tests
{
    /// <summary>
    /// xUnit runs classes with the same collection name one at a time, never in parallel, which the
    /// single shared app instance needs.
    /// </summary>
    [Collection("App")]
    public class BackgroundTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void AboutShowsVersionsHostUserAndDevice()
        {
            app.LoginAs("anna");
            app.Menu("About");
            app.WaitFor(() => app.Screen is AboutControl);
            Assert.Equal("Version: 1.0.0.0 Server: 1.0.1.2", app.Find<Label>("VersionCtrl").Text);
            Assert.Equal("Host=" + app.HostUrl, app.Find<Label>("host").Text);
            Assert.Equal("Online=True User=anna", app.Find<Label>("onlineStatus").Text);
            Assert.StartsWith("MiveTo stand-in device", app.Find<Label>("PlatformCtrl").Text);
            Assert.Matches("^Id=[0-9A-F]{40}$", app.Find<Label>("DeviceIdCtrl").Text);
            Assert.Matches(@"^Mem p=\d+\.\d/\d+\.\d", app.Find<Label>("MemoryStatusCtrl").Text);
        }

        [Fact]
        public void ChangesOnTheServerReachTheListsByDeltaPolls()
        {
            app.Activate("KL1234", ScannerService.FlightModeEnum.Load);
            string token;
            ScannerServiceClient server = app.ServerClient(out token);
            // The token goes by ref because the call may hand back a new one, and the same
            // variable then feeds the update calls below.
            BELVERIXBagData bag = server.GetBagsByFlightId(ref token, 1, 0).Single(b => b.TagNr == "0074123409");
            bag.State = BagStateEnum.LoadAllowed;
            server.UpdateBagByFlightId(ref token, bag, 1);
            BELVERIXLocationData location = server.GetLocationsByFlightId(ref token, 1, 0).Single(l => l.Id == 1);
            location.Comment = "changed elsewhere";
            server.UpdateLocationByFlightId(ref token, location, 1);
            // No user action follows the server edits, so both values can reach the local lists
            // only through the app's own polling, hence the longer wait.
            app.WaitFor(() => app.Service.Bags.Single(b => b.TagNr == "0074123409").State == BagStateEnum.LoadAllowed
                && app.Service.Locations.Single(l => l.Id == 1).Comment == "changed elsewhere", 25000);
        }

        [Fact]
        public void AnExpiredSessionAsksForLoginAgain()
        {
            app.Activate("KL1234", ScannerService.FlightModeEnum.Load);
            // After the token is changed on the UI thread, the app's next server call must fail
            // and bring back the login list, logged out.
            app.Ui(() => app.Service.SecurityToken = "expired");
            app.WaitFor(() => app.Screen is LoginListControl, 25000);
            Assert.False(app.Service.IsLoggedIn);
        }

        [Fact]
        public void AnUpdateTheUserMayNotMakeShowsTheServersMessage()
        {
            string token;
            ScannerServiceClient server = app.ServerClient(out token);
            // LocationTypeSpecified must be true, or XmlSerializer leaves the optional
            // LocationType out of the request; the missing compartment later makes the app ask for
            // a load zone.
            server.UpdateLocationByFlightId(ref token, new BELVERIXLocationData { LocationType = LocationTypeEnum.BagTag, LocationTypeSpecified = true, Destination = "CDG", Comment = "no zone yet" }, 2);
            app.LoginAs("bert");
            app.ToLocations("KL1001");
            Assert.Null(app.Ui(() => app.Find<ListBox>("LoadLocationCtrl").ContextMenu));
            app.WaitFor(() => app.Service.Locations.Any(l => l.Comment == "no zone yet"), 25000);
            app.SelectLocation(l => l.Comment == "no zone yet");
            app.WaitFor(() => app.Screen is EnterLoadZoneControl);
            app.Ui(() => app.Find<TextBox>("ScanInputBox").Text = "7");
            app.Click("OKButton");
            // The refused update must show a dialog starting with the server's fault code and a
            // colon, after which the session is dropped.
            Assert.StartsWith("Client.NotAuthorized:", app.AnswerDialog(true));
            Assert.False(app.Service.IsLoggedIn);
        }

        [Fact]
        public void UpdatesQueueWhileTheServerIsAwayAndTheStatusLineShowsIt()
        {
            app.Activate("KL1001", ScannerService.FlightModeEnum.Load);
            app.Click("LoadBulkButton");
            app.WaitFor(() => app.Screen is ScanBagsControl);
            app.WaitFor(() => app.StatusLine.ForeColor == Color.LimeGreen && app.StatusLine.Text == "0");
            // A local port where the test expects no server makes sending fail, yet the scan must
            // still be confirmed locally.
            app.Ui(() => app.Service.HostUrl = "https://localhost:9/");
            Assert.Equal("Tag 4299001 loaded", app.ScanTag("4299001"));
            app.WaitFor(() => app.StatusLine.ForeColor == Color.Red && app.StatusLine.Text == "1");
            Assert.Single(Directory.GetFiles(app.DataDir, "*.xml"));
            app.Ui(() => app.Service.HostUrl = app.HostUrl);
            app.WaitFor(() => app.StatusLine.ForeColor == Color.LimeGreen && app.StatusLine.Text == "0", 25000);
            // The scanned "4299001" reaches the server padded with leading zeros to the ten-digit
            // "0004299001".
            Assert.Equal(BagStateEnum.Loaded, app.ServerBag(2, "0004299001").State);
            app.WaitFor(() => app.Service.Bags.Single(b => b.TagNr == "0004299001").Id != 0);
        }

        [Fact]
        public void SettingsComeFromTheTemplateAndTheLogIsWritten()
        {
            app.LoginAs("anna");
            string config = File.ReadAllText(Path.Combine(app.DataDir, "MiveTo.exe.config"));
            Assert.Contains("<add key=\"Platform\" value=\"MiveTo.ConsolePlatform.ConsoleBarcodePlatform, ConsolePlatform\" />", config);
            Assert.Contains("<add key=\"HostUrl\" value=\"" + app.HostUrl + "\" />", config);
            Assert.Equal(app.HostUrl, app.Service.HostUrl);
            Assert.Equal(5, app.Service.QMax);
            string log = File.ReadAllText(Path.Combine(app.DataDir, "belverix.txt"));
            // The log is CSV with a quoted STime,Message header and must hold no SNTP Client
            // entry.
            Assert.StartsWith("\"STime\",\"Message\"", log);
            Assert.DoesNotContain("SNTP Client", log);
        }
    }
}
