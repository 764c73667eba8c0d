/*
 * Fills the labels with version, battery, connection, device and memory readings once, in the
 * constructor, and sends a "CloseDialog" message when OK is clicked. The texts are not refreshed
 * while the control stays open. A failure at any reading leaves that label and every later one as
 * InitializeComponent set them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MiveTo
{
    /// <summary>
    /// Contains the about box for the program.
    /// </summary>
    public partial class AboutControl : UserControl
    {
        public AboutControl()
        {
            InitializeComponent();
            // One try with an empty catch covers every reading, so an exception anywhere stops the
            // remaining labels silently and the control is still built.
            try
            {
                VersionCtrl.Text = string.Format("Version: {0} Server: {1}",Assembly.GetExecutingAssembly().GetName().Version.ToString(),ScannerService.Current.ServerVersion.ToString());
                SYSTEM_POWER_STATUS_EX bmsStatus = PowerStatus.GetPowerStatusEx(false);
                batteryLevelCtrl.Text = string.Format("Battery {0}% Backup {1}%",
                    bmsStatus.BatteryLifePercent,
                    bmsStatus.BackupBatteryLifePercent);
                host.Text = string.Format("Host={0}",ScannerService.Current.HostUrl);
                // The user name appears only when logged in; otherwise "User=" is followed by
                // nothing.
                onlineStatus.Text = string.Format("Online={0} User={1}",ScannerService.Current.IsConnected,ScannerService.Current.IsLoggedIn ? ScannerService.Current.CurrentUser : "");
                PlatformCtrl.Text = NativeMethods.GetOEMInfo();
                DeviceNameCtrl.Text = string.Format("Device name={0}",ScannerService.Current.DeviceName);
                DeviceIdCtrl.Text = string.Format("Id={0}",ScannerService.Current.DeviceId);
                MemoryStatus.MEMORYSTATUS memStatus = MemoryStatus.GetGlobalMemoryStatus();
                // Dividing by 1048576 (1024×1024) turns byte counts into megabytes, e.g. 33554432
                // shows as 32.0.
                MemoryStatusCtrl.Text = string.Format("Mem p={0:0.0}/{1:0.0} v={2:0.0}/{3:0.0}",
                    memStatus.dwAvailPhys/(float)1048576,
                    memStatus.dwTotalPhys/(float)1048576,
                    memStatus.dwAvailVirtual/(float)1048576,
                    memStatus.dwTotalVirtual/(float)1048576); 
            }
            catch (Exception)
            { }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            MessageHandler.SendMessage(this,"CloseDialog");
        }
    }
}
