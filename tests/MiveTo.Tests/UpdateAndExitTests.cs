/*
 * Runs the update check, download and install through the UI, and ends with the program exiting.
 * xUnit orders collections by name, so this collection runs after "App". The test first corrupts
 * the served package to show that a SHA-256 mismatch blocks installing and asks for a new
 * download. It then restores the package, downloads it and installs it. Installing closes the form
 * and stops the platform, and the taskbar is shown again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MiveTo.Tests
{
    /// <summary>Runs last (collections run by name): the program exits at its end.</summary>
    [Collection("Z, the program exits")]
    public class UpdateAndExitTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void AnUpdateIsDownloadedThenInstallingExitsTheProgramUnlessThePackageDoesNotMatchTheList()
        {
            app.LoginAs("anna");
            app.Menu("Check for updates");
            app.WaitFor(() => app.Screen is CheckForUpdatesControl);
            Assert.Equal("Update available!", app.Find<Label>("ResultCtrl").Text);
            Assert.Equal("Download version 1.0.1.0", app.Find<Button>("updateButton").Text);
            string served = Path.Combine(AppFixture.Root, "stubs/server/MiveToSetup.cab");
            byte[] package = File.ReadAllBytes(served);
            try
            {
                // Appending text to the served package makes its hash differ from the update list.
                // finally restores the original bytes even if an assert fails.
                File.AppendAllText(served, "changed on the way");
                app.Click("updateButton");
                app.WaitFor(() => app.Find<Button>("updateButton").Text == "Install now");
                app.Click("updateButton");
                Assert.Equal("The downloaded file does not match the SHA-256 in the update list, press the button to download it again.", app.Find<Label>("ResultCtrl").Text);
                Assert.Equal("Download version 1.0.1.0", app.Find<Button>("updateButton").Text);
            }
            finally
            {
                File.WriteAllBytes(served, package);
            }
            app.Click("updateButton");
            app.WaitFor(() => app.Find<Button>("updateButton").Text == "Install now");
            // The download lands in the user's documents folder, and its bytes must equal the
            // restored package.
            string downloaded = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Soltetia", "BELVERIX", "MiveToSetup.cab");
            Assert.Equal(package, File.ReadAllBytes(downloaded));

            MainForm form = app.Form;
            Button install = app.Find<Button>("updateButton");
            // The click is posted to the UI thread with BeginInvoke. The test thread stays free to
            // wait up to 20 seconds for the program thread to end.
            form.BeginInvoke((Action)(() => install.PerformClick()));
            Assert.True(app.ProgramThread.Join(20000));
            Assert.True(form.IsDisposed);
            Assert.False(form.Platform.IsStarted);
            using (RegistryKey shell = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Shell"))
                Assert.Equal(0, shell.GetValue("HideTaskBar"));
        }
    }
}
