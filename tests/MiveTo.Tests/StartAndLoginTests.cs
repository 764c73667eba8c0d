/*
 * Starts from the login screen and checks how the program begins and how users log in and out. The
 * program hides the taskbar while it runs. It lists the server's users, takes a scanned "user
 * password" string as a login and shows the server's reason when that fails. Logging out ends the
 * server session, so the old token stops working.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MiveTo.Tests
{
    [Collection("App")]
    public class StartAndLoginTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void StartShowsTheLoginScreenWithTheServersUsers()
        {
            Assert.True(app.Form.Platform.IsStarted);
            using (RegistryKey shell = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Shell"))
                Assert.Equal(1, shell.GetValue("HideTaskBar"));
            // Earlier tests may leave a user logged in, so logging out first brings up the login
            // screen.
            if (app.Service.IsLoggedIn) app.Menu("Log out");
            app.WaitFor(() => app.Screen is LoginListControl && app.Find<ListView>("UserListView").Items.Count > 0);
            Assert.Equal(new[] { "anna", "bert" }, app.Ui(() => app.Find<ListView>("UserListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
        }

        [Fact]
        public void WrongPasswordShowsTheServersReasonAndRightOneLogsIn()
        {
            if (app.Service.IsLoggedIn) app.Menu("Log out");
            app.WaitFor(() => app.Screen is LoginListControl && app.Find<ListView>("UserListView").Items.Count > 0);
            // The scanned text is a user name and a password separated by a space.
            app.Scan("bert wrong");
            app.WaitFor(() => app.Find<Label>("ResultCtrl").Text == "Wrong user name or password");
            Assert.False(app.Service.IsLoggedIn);
            app.Scan("bert 5678");
            app.WaitFor(() => app.Screen is FlightSelectControl);
            Assert.Equal("bert", app.Service.CurrentUser);
        }

        [Fact]
        public void LogOutEndsTheSessionOnTheServer()
        {
            app.LoginAs("anna");
            string token = app.Service.SecurityToken;
            app.Menu("Log out");
            app.WaitFor(() => app.Screen is LoginListControl);
            Assert.False(app.Service.IsLoggedIn);
            string other;
            ScannerServiceClient server = app.ServerClient(out other);
            // A second client presents the logged-out token and is refused with a
            // Client.Authentication fault.
            var fault = Assert.Throws<Microsoft.Tools.ServiceModel.CFFaultException>(() => server.GetSettings(ref token, 0));
            Assert.Equal("Client.Authentication", fault.FaultCode);
        }
    }
}
