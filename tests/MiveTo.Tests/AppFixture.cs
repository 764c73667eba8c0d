using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Forms;
using MiveTo;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MiveTo.Tests.CollectionsByName", "MiveTo.Tests")]

namespace MiveTo.Tests
{
    /// <summary>
    /// The program as a user starts it (Program.Main on its own thread), in a fresh data folder,
    /// against the scanner server stand-in that tests/run.sh starts on MIVETO_TEST_PORT; scans
    /// come in as lines on standard input.
    /// </summary>
    public sealed class AppFixture
    {
        private static readonly Lazy<AppFixture> instance = new Lazy<AppFixture>(() => new AppFixture());
        public static AppFixture App { get { return instance.Value; } }

        public static readonly string Root = FindRoot();
        public readonly string DataDir;
        public readonly string HostUrl;
        public readonly Thread ProgramThread;
        private readonly BlockingCollection<string> scans = new BlockingCollection<string>();

        private AppFixture()
        {
            string home = Path.Combine(Path.GetTempPath(), "miveto-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            DataDir = Path.Combine(home, "Soltetia", "BELVERIX");
            Run("cert-sync", "--user --quiet \"" + Path.Combine(Root, "stubs/server/cert.pem") + "\"");

            int port = int.Parse(Environment.GetEnvironmentVariable("MIVETO_TEST_PORT"));
            HostUrl = string.Format("https://localhost:{0}/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/", port);
            Console.SetIn(new ScanReader(scans));
            MobileConfiguration.Current.SetValue("HostUrl", HostUrl);
            Exception programError = null;
            ProgramThread = new Thread(() =>
            {
                try { typeof(MainForm).Assembly.EntryPoint.Invoke(null, null); }
                catch (Exception e) { programError = e; }
            });
            ProgramThread.Start();
            Until(() => (MainForm.Current != null && MainForm.Current.IsHandleCreated) || programError != null, 60000);
            Assert.Null(programError);
            WaitFor(() => Screen is LoginListControl);
        }

        public MainForm Form { get { return MainForm.Current; } }

        public ScannerService Service { get { return ScannerService.Current; } }

        public LineStatusControl StatusLine
        {
            get { return Ui(() => Form.Controls.OfType<LineStatusControl>().Single()); }
        }

        /// <summary>The screen the main window shows now.</summary>
        public Control Screen
        {
            get { return Ui(() => Form.Controls.OfType<UserControl>().FirstOrDefault(c => !(c is LineStatusControl))); }
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>Reads the condition on the UI thread until it holds.</summary>
        public void WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            Until(() => Ui(condition), timeoutMs);
        }

        private static void Until(Func<bool> condition, int timeoutMs = 20000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.ElapsedMilliseconds < timeoutMs, "timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>A scan: one line on the barcode reader's input.</summary>
        public void Scan(string barcode)
        {
            scans.Add(barcode);
        }

        public T Find<T>(string name) where T : Control
        {
            return Ui(() => (T)Screen.Controls.Find(name, true).Single());
        }

        public void Click(string name)
        {
            Button button = Find<Button>(name);
            Ui(() => button.PerformClick());
        }

        public void Menu(string text)
        {
            Ui(() => Form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick());
        }

        /// <summary>Waits for the confirmation dialog and answers it; returns its text.</summary>
        public string AnswerDialog(bool ok)
        {
            ConfirmScanDialog dialog = null;
            WaitFor(() => (dialog = Application.OpenForms.OfType<ConfirmScanDialog>().FirstOrDefault()) != null);
            return Ui(() =>
            {
                string text = dialog.Controls.Find("confirmTextCtrl", false).Single().Text;
                ((Button)dialog.Controls.Find(ok ? "OKButton" : "CancelButton", false).Single()).PerformClick();
                return text;
            });
        }

        private static readonly Dictionary<string, string> Passwords = new Dictionary<string, string> { { "anna", "1234" }, { "bert", "5678" } };

        /// <summary>Logged in as the user (of the seed), on the flight list.</summary>
        public void LoginAs(string user)
        {
            // Back to the flight list, where the session's screens start.
            while (Service.IsLoggedIn && Service.CurrentUser == user && !(Screen is FlightSelectControl))
            {
                Control before = Screen;
                Menu("Back");
                if (Screen == before) break;
            }
            if (Service.IsLoggedIn && Service.CurrentUser == user && Screen is FlightSelectControl) return;
            if (Service.IsLoggedIn || !(Screen is LoginListControl)) Menu("Log out");
            WaitFor(() => Screen is LoginListControl && Find<Button>("LoginButton").Enabled);
            Scan(user + " " + Passwords[user]);
            WaitFor(() => Screen is FlightSelectControl);
        }

        /// <summary>Logged in (as anna unless someone is), activates the flight for loading or unloading.</summary>
        public void Activate(string flight, ScannerService.FlightModeEnum mode)
        {
            LoginAs(Service.IsLoggedIn && Service.CurrentUser == "bert" ? "bert" : "anna");
            WaitFor(() => Service.TodaysFlights.Count > 0);
            Ui(() => Find<ComboBox>("ADSelection").SelectedIndex = 2);
            ListBox flights = Find<ListBox>("FlightCtrl");
            Ui(() => flights.SelectedItem = flights.Items.Cast<BELVERIXFlightData>().Single(f => f.Flight == flight));
            Control before = Screen;
            Click(mode == ScannerService.FlightModeEnum.Load ? "LoadButton" : "UnloadButton");
            WaitFor(() => Screen != before);
        }

        /// <summary>The flight activated for ULD loading, on its location list.</summary>
        public void ToLocations(string flight)
        {
            Activate(flight, ScannerService.FlightModeEnum.Load);
            Click("LoadUldButton");
            WaitFor(() => Screen is SelectLoadLocationControl);
        }

        /// <summary>From the location list, the location selected in the list and chosen.</summary>
        public void SelectLocation(Func<BELVERIXLocationData, bool> which)
        {
            ListBox locations = Find<ListBox>("LoadLocationCtrl");
            Ui(() => locations.SelectedItem = Service.Locations.First(which));
            Click("LoadButton");
        }

        /// <summary>From the location list, a location chosen by scanning its ULD number.</summary>
        public void ScanLocation(string uldNr)
        {
            WaitFor(() => Screen is SelectLoadLocationControl);
            Scan(uldNr);
            WaitFor(() => Screen is ScanBagsControl);
        }

        /// <summary>Scans a tag on the scan screen and returns the result text.</summary>
        public string ScanTag(string tagNr)
        {
            Label result = Find<Label>("ResultCtrl");
            Ui(() => result.Text = "");
            Scan(tagNr);
            WaitFor(() => result.Text != "");
            return Ui(() => result.Text);
        }

        /// <summary>
        /// ProcessTag, as the scan screen calls it, for each tag at the location (null: free
        /// loading) after setup, in one call on the UI thread: no server refresh comes between.
        /// The active flight's State, LoadingMode, Flight and Id and the current location are put
        /// back afterwards.
        /// </summary>
        public ScannerService.ProcessTageResultEnum[] ProcessTags(BELVERIXLocationData at, Action setup, bool confirmed, params string[] tags)
        {
            return Ui(() =>
            {
                BELVERIXFlightData flight = Service.ActiveFlightData;
                BELVERIXLocationData location = Service.CurrentLoadLocation;
                FlightStateEnum state = flight.State;
                FlightLoadingModeEnum mode = flight.LoadingMode;
                string name = flight.Flight;
                int id = flight.Id;
                try
                {
                    if (setup != null) setup();
                    Service.CurrentLoadLocation = at;
                    return tags.Select(tag => Service.ProcessTag(tag, confirmed)).ToArray();
                }
                finally
                {
                    flight.State = state;
                    flight.LoadingMode = mode;
                    flight.Flight = name;
                    flight.Id = id;
                    Service.CurrentLoadLocation = location;
                }
            });
        }

        /// <summary>A client of the scanner server of its own, to see what reached it.</summary>
        public ScannerServiceClient ServerClient(out string token)
        {
            CustomBinding binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap11, System.Text.Encoding.UTF8), new HttpsTransportBindingElement());
            ScannerServiceClient client = new ScannerServiceClient(binding, new EndpointAddress(HostUrl));
            token = client.Login("tests", "1.0", "anna", "1234");
            return client;
        }

        public BELVERIXBagData ServerBag(int flightId, string tagNr)
        {
            string token;
            return ServerClient(out token).GetBagsByFlightId(ref token, flightId, 0).Single(b => b.TagNr == tagNr);
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "MiveTo.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static void Run(string file, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
                process.WaitForExit();
        }

        private class ScanReader : TextReader
        {
            private readonly BlockingCollection<string> lines;

            public ScanReader(BlockingCollection<string> lines)
            {
                this.lines = lines;
            }

            public override string ReadLine()
            {
                return lines.Take();
            }
        }
    }

    public class CollectionsByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
        }
    }
}
