/*
 * Changes server data through a separate service client with its own session token, then watches
 * the running program catch up. It also checks that a scan the server refuses fatally ends up in
 * the bad folder after a single call.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace MiveTo.Tests
{
    [Collection("App")]
    public class ServerExchangeTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void ALocationTheServerDeletesLeavesTheListByTheNextPoll()
        {
            app.Activate("KL1001", ScannerService.FlightModeEnum.Load);
            string token;
            ScannerServiceClient server = app.ServerClient(out token);
            // Creates a ULD location on flight 2, then reads it back to learn the id the server
            // gave it.
            server.UpdateLocationByFlightId(ref token, new BELVERIXLocationData { LocationType = LocationTypeEnum.ULD, LocationTypeSpecified = true, ULDNr = "AKE90001KL", Destination = "CDG" }, 2);
            BELVERIXLocationData location = server.GetLocationsByFlightId(ref token, 2, 0).Single(l => l.ULDNr == "AKE90001KL");
            app.WaitFor(() => app.Service.Locations.Any(l => l.Id == location.Id), 25000);
            location.IsDeleted = true;
            // The matching Specified flag must be set, or the serializer leaves IsDeleted out of
            // the update.
            location.IsDeletedSpecified = true;
            server.UpdateLocationByFlightId(ref token, location, 2);
            // Waits until a later poll drops the location from the program's list, for up to 25
            // seconds.
            app.WaitFor(() => !app.Service.Locations.Any(l => l.Id == location.Id), 25000);
        }

        [Fact]
        public void AScanTheServerFailsFatallyMovesToTheBadFolder()
        {
            // KL1001 loads all tags; the server knows no flight 999 and answers Server.Exception.
            app.Activate("KL1001", ScannerService.FlightModeEnum.Load);
            app.WaitFor(() => app.Service.MsgQueueCount == 0, 25000);
            string bad = Path.Combine(app.DataDir, "bad");
            string[] before = Directory.GetFiles(bad);
            // The scan is accepted locally because it was checked against local flight data. The
            // failure comes only when the queued message reaches the server.
            Assert.Equal(ScannerService.ProcessTageResultEnum.OkToLoad, app.ProcessTags(null, () => app.Service.ActiveFlightData.Id = 999, false, "4299201")[0]);
            app.WaitFor(() => app.Service.MsgQueueCount == 0 && Directory.GetFiles(bad).Length > before.Length, 25000);
            Assert.Contains("0004299201", File.ReadAllText(Directory.GetFiles(bad).Except(before).Single()));
            // No numbered queue file is left in the data folder.
            Assert.Empty(Directory.GetFiles(app.DataDir, "*.xml"));
            // At once, without retries.
            Assert.Single(File.ReadAllLines(Path.Combine(app.DataDir, "belverix.txt")), line => line.Contains("Calling UpdateBagByFlightId(0004299201,999)"));
        }
    }
}
