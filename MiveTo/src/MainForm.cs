/*
 * Hosts the application's screens and routes between them. Each screen is described by a factory.
 * Navigate pushes the current screen's factory when history is kept, and ShowScreen unloads and
 * disposes the old screen before building the new one, so Back rebuilds a screen rather than
 * restoring it. Messages from screens and the service arrive in HandleMessage and choose the next
 * screen. Barcode reads go to the current screen when it implements IBarcodeHandler, and service
 * property changes refresh the status line and bindings. Current is the instance that other
 * classes, such as CheckForUpdatesControl, use to exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MiveTo.PlatformInterface;

namespace MiveTo
{
    /// <summary>
    /// The main window: one screen at a time above a status line, led from screen to screen by
    /// the messages that screens and ScannerService send.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Set in the constructor, so it refers to the most recently created MainForm.
        /// </summary>
        public static MainForm Current { get; private set; }

        public IPlatform Platform { get; private set; }

        private readonly LineStatusControl statusLine = new LineStatusControl();
        /// <summary>
        /// Holds factories, not screen instances: screens are disposed when left, and Back calls
        /// the stored factory to build a fresh one.
        /// </summary>
        private readonly Stack<Func<UserControl>> history = new Stack<Func<UserControl>>();
        /// <summary>
        /// Factory of the screen shown now, which Navigate pushes onto history when history is
        /// kept; it is null until the first screen is shown.
        /// </summary>
        private Func<UserControl> currentFactory;
        private UserControl currentScreen;

        public MainForm()
        {
            Current = this;
            SysLog.Initialize(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Soltetia\BELVERIX"));
            // The platform class is named by the Platform configuration value and created through
            // its parameterless constructor. GetType with true throws when the name cannot be
            // resolved, so an empty or wrong setting stops construction.
            Platform = (IPlatform)Activator.CreateInstance(Type.GetType(MobileConfiguration.Current.GetValue("Platform", ""), true));

            Text = "MiveTo";
            ClientSize = new Size(240, 288);
            BackColor = SystemColors.Window;
            statusLine.Dock = DockStyle.Bottom;
            statusLine.Height = 20;
            statusLine.BackColor = Color.Black;
            Controls.Add(statusLine);

            MenuItem menu = new MenuItem("Menu");
            menu.MenuItems.Add("Back", delegate { GoBack(); });
            // Bags, About and Check for updates keep history, so Back returns to the screen they
            // were opened from.
            menu.MenuItems.Add("Bags", delegate { Navigate(() => new BagsListControl(), true); });
            menu.MenuItems.Add("About", delegate { Navigate(() => new AboutControl(), true); });
            menu.MenuItems.Add("Check for updates", delegate { Navigate(() => new CheckForUpdatesControl(), true); });
            menu.MenuItems.Add("Log out", delegate { LogOut(); });
            menu.MenuItems.Add("Exit", delegate { ExitApp(); });
            Menu = new MainMenu(new MenuItem[] { menu });
        }

        /// <summary>
        /// Handlers are attached before the reader starts and before Connect, so no read or
        /// connection change is missed. The login screen comes last, once the status line is up to
        /// date.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Platform.BarcodeRead += Platform_BarcodeRead;
            Platform.StartBarcodeReader();
            ScannerService.Current.PropertyChanged += ScannerService_PropertyChanged;
            ScannerService.Current.Connect(this);
            UpdateStatus();
            ShowLogin();
        }

        public void ExitApp()
        {
            Platform.StopBarcodeReader();
            Close();
        }

        /// <summary>
        /// Where each message leads; runs on the UI thread (MessageHandler posts it here).
        /// </summary>
        public void HandleMessage(object sender, string message, object parameter)
        {
            try
            {
                ScannerService service = ScannerService.Current;
                switch (message)
                {
                    // LoginComplete and MustLogin clear history, so Back cannot lead to screens
                    // from the previous session.
                    case "LoginComplete":
                        Navigate(() => new FlightSelectControl(), false);
                        break;
                    case "MustLogin":
                        ShowLogin();
                        break;
                    case "ShowErrorMessage":
                        ConfirmScanDialog.ShowDialog((string)parameter, MessageBoxButtons.OK);
                        break;
                    case "SelectFlightComplete":
                        if (service.FlightMode == ScannerService.FlightModeEnum.Load)
                            Navigate(() => new ScanTypeSelectorControl(), true);
                        else
                            Navigate(() => new SelectLoadLocationControl(), true);
                        break;
                    case "ScanTypeSelectorComplete":
                        // Bulk scanning clears CurrentLoadLocation before the scan screen is
                        // built.
                        if ((string)parameter == "bulk")
                        {
                            service.CurrentLoadLocation = null;
                            Navigate(() => new ScanBagsControl(), true);
                        }
                        else
                        {
                            Navigate(() => new SelectLoadLocationControl(), true);
                        }
                        break;
                    case "SelectLoadLocationComplete":
                        if ((string)parameter == "askzone")
                            Navigate(() => new EnterLoadZoneControl(), true);
                        else if ((string)parameter == "askuld")
                        {
                            // The location is copied now, so a factory that Back runs again builds
                            // the editor for the same location even if CurrentLoadLocation has
                            // changed since.
                            BELVERIXLocationData location = service.CurrentLoadLocation;
                            Navigate(() => new EditLocationControl(location), true);
                        }
                        else
                            Navigate(() => new ScanBagsControl(), true);
                        break;
                    case "EnterLoadZoneComplete":
                        Navigate(() => new ScanBagsControl(), true);
                        break;
                    case "AddOrEditLoadLocation":
                        // parameter is captured by the factory; when it is not a
                        // BELVERIXLocationData, the editor gets null.
                        Navigate(() => new EditLocationControl(parameter as BELVERIXLocationData), true);
                        break;
                    case "CloseDialog":
                        // Returns to the previous screen without the CanGoBack check that GoBack
                        // makes; the closing screen is dropped rather than pushed.
                        if (history.Count > 0)
                            ShowScreen(history.Pop());
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failing screen constructor or cast is logged and shown to the user instead of
                // being propagated.
                SysLog.Write(string.Format("HandleMessage({0}) exception: {1}", message, ex.Message));
                ConfirmScanDialog.ShowDialog(ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// A session the server no longer knows cannot be ended there; the login screen comes
        /// all the same, and the next login replaces it.
        /// </summary>
        private void LogOut()
        {
            try
            {
                ScannerService.Current.Logout();
            }
            catch (Exception ex)
            {
                SysLog.Write(string.Format("Logout exception: {0}", ex.Message));
            }
            ShowLogin();
        }

        private void ShowLogin()
        {
            Navigate(() => new LoginListControl(), false);
        }

        /// <summary>
        /// Shows a new screen; with keepHistory, Back returns to the one shown now.
        /// </summary>
        private void Navigate(Func<UserControl> factory, bool keepHistory)
        {
            // With keepHistory false, history is cleared and the new screen becomes the root. With
            // true, the current factory is pushed, except on the very first screen, when there is
            // none.
            if (!keepHistory)
                history.Clear();
            else if (currentFactory != null)
                history.Push(currentFactory);
            ShowScreen(factory);
        }

        private void GoBack()
        {
            NavigationAwareControl screen = currentScreen as NavigationAwareControl;
            // A screen that is not a NavigationAwareControl never blocks Back; with an empty
            // history, Back does nothing.
            if (history.Count > 0 && (screen == null || screen.CanGoBack))
                ShowScreen(history.Pop());
        }

        private void ShowScreen(Func<UserControl> factory)
        {
            if (currentScreen != null)
            {
                // Removed while its controls are still bound: Mono's DataGrid fails when it
                // loses focus after its data source is gone.
                Controls.Remove(currentScreen);
                // OnUnload runs after removal but before Dispose, so a screen can finish its work
                // first; CheckForUpdatesControl waits there for its download to stop.
                IScreen leaving = currentScreen as IScreen;
                if (leaving != null)
                    leaving.OnUnload();
                currentScreen.Dispose();
                currentScreen = null;
            }
            currentFactory = factory;
            // currentFactory is set before the factory runs, so the next Navigate pushes this
            // screen's factory.
            currentScreen = factory();
            currentScreen.Dock = DockStyle.Fill;
            Controls.Add(currentScreen);
            // Brought to the front so that it docks last and fills the area left above the
            // bottom-docked status line.
            currentScreen.BringToFront();
            IScreen shown = currentScreen as IScreen;
            if (shown != null)
                shown.OnLoad();
        }

        private void Platform_BarcodeRead(object sender, BarcodeReadEventArgs e)
        {
            // BeginInvoke moves the handling onto the UI thread, whatever thread raised the event.
            // The current screen is looked up when the delegate runs, so each read goes to the
            // screen shown at that moment. Afterwards every binding of that screen is read again,
            // because a handler may change any data source.
            BeginInvoke((Action)delegate
            {
                IBarcodeHandler handler = currentScreen as IBarcodeHandler;
                if (handler != null)
                {
                    handler.BarcodeRead(sender, e);
                    RefreshBindings(currentScreen, null);
                }
            });
        }

        private void ScannerService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only bindings whose data source is ScannerService.Current are read again here.
            UpdateStatus();
            if (currentScreen != null)
                RefreshBindings(currentScreen, ScannerService.Current);
        }

        /// <summary>
        /// Reads again the bound values of a screen's controls, of one data source or of all
        /// (null). Mono's simple bindings follow only XxxChanged events, not PropertyChanged.
        /// </summary>
        private static void RefreshBindings(Control parent, object dataSource)
        {
            // Walks all descendants depth first, because bound controls can sit inside nested
            // containers.
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    if (dataSource == null || binding.DataSource == dataSource)
                        binding.ReadValue();
                }
                RefreshBindings(control, dataSource);
            }
        }

        /// <summary>
        /// The status line: the dot green while connected, the number of queued updates and the
        /// battery; the title: the active flight and the user.
        /// </summary>
        private void UpdateStatus()
        {
            ScannerService service = ScannerService.Current;
            statusLine.ForeColor = service.IsConnected ? Color.LimeGreen : Color.Red;
            statusLine.Text = service.MsgQueueCount.ToString();
            // A BatteryLifePercent above 100, such as 255 for unknown, becomes null.
            byte battery = PowerStatus.GetPowerStatusEx(false).BatteryLifePercent;
            statusLine.BatteryLevel = battery <= 100 ? battery : (int?)null;
            // A null or empty flight and user leave trailing spaces that TrimEnd removes; with
            // both empty, the title is "MiveTo".
            Text = string.Format("MiveTo {0} {1}", service.ActiveFlight, service.CurrentUser).TrimEnd();
        }
    }
}
