/*
 * Keeps a handheld scanner's local view of today's flights, the active flight's locations and its
 * bags in step with a SOAP scanner service, and turns scanned tag numbers into bag state changes
 * that are sent back to the server. Current builds the single instance from configuration, and
 * Connect must then run: it stores the UI control, creates the persistent outgoing queue and
 * starts the background thread. That thread takes ScannerWorkItem objects from a prioritized
 * queue, runs them, and requeues each one after the delay its DoWork returns. Work items call the
 * server on the worker thread and apply results to the bound lists on the control's thread through
 * Invoke. ProcessTag checks a scan, changes the bag in place and writes it to the persistent
 * queue, which SendUpdatesToServerWorkItem drains one bag at a time.
 */
using System;
using System.Net;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Microsoft.Tools.ServiceModel;
using MiveTo.PlatformInterface;
using System.Linq;

namespace MiveTo
{
    /// <summary>
    /// One shared instance is reached through Current; property change events raised from the
    /// worker thread are posted to the UI control's thread by NotifyPropertyChanged.
    /// </summary>
    public class ScannerService : INotifyPropertyChanged {
        #region Fields

        /// <summary>
        /// Set in Current from HostUrl with its handler path swapped for "wwwservice/", and a
        /// configured "HostBaseUpdateUrl" value replaces it.
        /// </summary>
        public string HostBaseUpdateUrl;
        /// <summary>
        /// Default endpoint for every client built by GetScannerServiceClient; Current replaces it
        /// with the "HostUrl" configuration value when that value passes Uri.TryCreate.
        /// </summary>
        public string HostUrl = "https://scannerserver.example:8733/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/";
        /// <summary>
        /// Current overwrites this with the platform's persistent storage path; Connect passes it
        /// to the PersistentMessageQueue as its root directory.
        /// </summary>
        public string QueueRootDir = "/Application Data/Soltetia/BELVERIX";
        /// <summary>
        /// Passed to the PersistentMessageQueue as its second argument, and ProcessTag refuses
        /// scans while that queue's CanQueue is false; Current clamps it to at least 1.
        /// </summary>
        public int QMax = 5;
        /// <summary>
        /// SNTP host handed to the SyncSystemTimeWorkItem that Connect queues.
        /// </summary>
        public string TimeServer = "timeserver.example";
        /// <summary>
        /// Counts consecutive non-fatal faults while sending the bag at the top of the outgoing
        /// queue; a successful send resets it to 0.
        /// </summary>
        private int SendUpdatesRetryCount;
        /// <summary>
        /// With 5, the sixth consecutive non-fatal fault raises the count to 6, which is more than
        /// 5, so that bag is moved to the bad queue.
        /// </summary>
        private int MaxSendUpdatesRetryCount = 5;

        /// <summary>
        /// Send and open timeouts are applied to every binding; Current can replace both from
        /// "SendTimeout" and "OpenTimeout" strings read with TimeSpan.Parse.
        /// </summary>
        private TimeSpan DefaultSendTimeout = TimeSpan.FromSeconds(20);
        private TimeSpan DefaultOpenTimeout = TimeSpan.FromSeconds(20);


        #endregion

        #region Singleton Accessor

        /// <summary>
        /// Created on the first read of Current and never replaced afterwards.
        /// </summary>
        private static ScannerService _Current;
        public static ScannerService Current
        {
            get
            {
                // Every configuration value is read once, here. MainForm.Current.Platform and
                // MobileConfiguration must therefore be usable before anything reads Current.
                if (_Current == null) {
                    _Current = new ScannerService();

                    _Current.QueueRootDir = MainForm.Current.Platform.PersistentStoragePath;

                    Uri temp;
                    // With UriKind.RelativeOrAbsolute a relative string also passes this check, so
                    // the test rejects only strings that Uri cannot parse at all.
                    if (Uri.TryCreate(MobileConfiguration.Current.GetValue("HostUrl", _Current.HostUrl), UriKind.RelativeOrAbsolute, out temp)) {
                        _Current.HostUrl = MobileConfiguration.Current.GetValue("HostUrl", _Current.HostUrl);
                    }
                    // string.Replace leaves the URL unchanged when it lacks that path segment, so
                    // a custom HostUrl without it yields an update URL equal to HostUrl unless
                    // "HostBaseUpdateUrl" is configured.
                    _Current.HostBaseUpdateUrl = _Current.HostUrl.Replace("Soltetia.BELVERIX.MessageHandler/ScannerService/", "wwwservice/");
                    _Current.HostBaseUpdateUrl = MobileConfiguration.Current.GetValue("HostBaseUpdateUrl", _Current.HostBaseUpdateUrl);

                    _Current.TimeServer = MobileConfiguration.Current.GetValue("TimeServer", _Current.TimeServer);
                    // A non-numeric "QMax" makes int.Parse throw out of this getter; _Current is
                    // already assigned, so the next read returns the instance with the remaining
                    // settings left at their defaults.
                    _Current.QMax = int.Parse(MobileConfiguration.Current.GetValue("QMax", _Current.QMax.ToString()));
                    // A configured "0" or "-3" becomes 1.
                    if (_Current.QMax < 1) _Current.QMax = 1;
                    // The default string is TimeSpan's own ToString, "00:00:20" for 20 seconds, so
                    // a configured value must use the same TimeSpan.Parse format.
                    _Current.DefaultSendTimeout = TimeSpan.Parse(MobileConfiguration.Current.GetValue("SendTimeout", _Current.DefaultSendTimeout.ToString()));
                    _Current.DefaultOpenTimeout = TimeSpan.Parse(MobileConfiguration.Current.GetValue("OpenTimeout", _Current.DefaultOpenTimeout.ToString()));
                }

                return _Current;
            }
        }

        #endregion

        #region Properties, Status, Security
        private object LockObj = new object();

        /// <summary>
        /// An empty token means logged out, as IsLoggedIn reads it. Service calls take it by ref,
        /// so each reply can replace it. Logout clears it, and so do authentication and
        /// authorization faults.
        /// </summary>
        public string SecurityToken = "";

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set
            {
                // Raises a notification on every assignment, even one that does not change the
                // text; the list update methods clear it on each successful refresh.
                _Message = value;
                NotifyPropertyChanged("Message");
            }
        }

        private BELVERIXLocationData _CurrentLoadLocation;
        public BELVERIXLocationData CurrentLoadLocation
        {
            get { return _CurrentLoadLocation; }
            set
            {
                // BagsLoadedInCurrentLocation is derived from this location, so both notifications
                // are raised together.
                if (value != _CurrentLoadLocation) {
                    _CurrentLoadLocation = value;
                    NotifyPropertyChanged("CurrentLoadLocation");
                    NotifyPropertyChanged("BagsLoadedInCurrentLocation");
                }
            }
        }

        private bool _IsConnected;
        /// <summary>
        /// Work items set this to true after any reply from the server, faults included, and to
        /// false after any other exception, such as a timeout or a network error.
        /// </summary>
        public bool IsConnected
        {
            get { return _IsConnected; }
            set
            {
                if (value != _IsConnected) {
                    _IsConnected = value;
                    NotifyPropertyChanged("IsConnected");
                }
            }

        }

        /// <summary>
        /// Derived only from SecurityToken; the polling work items test it and do nothing while it
        /// is false.
        /// </summary>
        public bool IsLoggedIn
        {
            get { return !string.IsNullOrEmpty(SecurityToken); }
        }

        private string _CurrentUser = "";
        public string CurrentUser
        {
            get { return _CurrentUser; }
            protected set
            {
                if (value != _CurrentUser) {
                    _CurrentUser = value;
                    NotifyPropertyChanged("CurrentUser");
                }
            }
        }

        /// <summary>
        /// Flags from the server's security settings, replaced as a whole on each login.
        /// </summary>
        private Dictionary<string, bool> InternalSecuritySettings = new Dictionary<string, bool>();

        /// <summary>
        /// Clears the old flags and loads the new set. Passing null leaves every flag reading
        /// false. Dictionary.Add throws if the server sends the same key twice.
        /// </summary>
        protected void UpdateSecuritySettings(KeyValuePairOfstringboolean[] settings)
        {
            InternalSecuritySettings.Clear();
            if (settings != null) {
                foreach (var keypair in settings) {
                    InternalSecuritySettings.Add(keypair.key, keypair.value);
                }
            }
            // IsEditLocationsAllowed is computed from the dictionary, so bound views must re-read
            // it.
            NotifyPropertyChanged("IsEditLocationsAllowed");
        }

        public bool IsEditLocationsAllowed
        {
            get
            {
                // TryGetValue sets the out value to false when the key is missing, so a missing
                // flag means not allowed.
                bool IsAllowed = false;
                InternalSecuritySettings.TryGetValue("IsEditLocationsAllowed", out IsAllowed);
                return IsAllowed;
            }
        }

        /// <summary>
        /// Builds a label of flight, airline-format departure date and the other airport: the
        /// Origin for arrivals and the Destination otherwise. It is empty while no flight is
        /// active.
        /// </summary>
        public string ActiveFlight
        {
            get 
            {
                if (ActiveFlightData == null)
                    return "";
                else {
                    string destOrOrigin = ActiveFlightData.IsArrival ? ActiveFlightData.Origin : ActiveFlightData.Destination;
                    return string.Format("{0}/{1}/{2}", ActiveFlightData.Flight, AirlineDateTimeConverter.ToAirlineDate(ActiveFlightData.DeptDate), destOrOrigin);
                }
            }
           }

        private BELVERIXFlightData _ActiveFlightData;
        public BELVERIXFlightData ActiveFlightData
        {
            get { return _ActiveFlightData; }
            protected set
            {
                // ActiveFlight is computed from this value, so both notifications are raised.
                if (_ActiveFlightData != value) {
                    _ActiveFlightData = value;
                    NotifyPropertyChanged("ActiveFlightData");
                    NotifyPropertyChanged("ActiveFlight");
                }
            }
        }

        /// <summary>
        /// Chooses the branch ProcessTag takes; with None, ProcessTag throws
        /// ScannerServiceException.
        /// </summary>
        public enum FlightModeEnum
        {
            None,
            Load,
            Unload
        }

        private FlightModeEnum _FlightMode;
        public FlightModeEnum FlightMode
        {
            get { return _FlightMode; }
            protected set
            {
                if (value != _FlightMode) {
                    _FlightMode = value;
                    NotifyPropertyChanged("FlightMode");
                }
            }
        }

        /// <summary>
        /// Filled by UpdateServerSettings. A name the server sends more than once keeps all its
        /// values, and the NameValueCollection indexer returns them joined with commas.
        /// </summary>
        public NameValueCollection ServerSettings = new NameValueCollection();

        /// <summary>
        /// Replaces the server settings and resets every cache built from them. BaggageSubtypes is
        /// set to null so CheckBaggageSubType parses the rules again, and _ServerVersion and
        /// _AirportCode are set to null so their getters read them again. Passing null leaves the
        /// settings empty.
        /// </summary>
        protected void UpdateServerSettings(BELVERIXSettingData[] settings)
        {
            ServerSettings.Clear();
            if (BaggageSubtypes != null) {
                BaggageSubtypes.Clear();
                BaggageSubtypes = null;
            }
            if (settings != null) {
                foreach (var val in settings) {
                    ServerSettings.Add(val.Name, val.Value);
                }
            }
            _ServerVersion = null;
            NotifyPropertyChanged("ServerVersion");
            _AirportCode = null;
            NotifyPropertyChanged("AirportCode");
            NotifyPropertyChanged("ArrivalUnloadLocations");
        }

        private string _AirportCode;
        public string AirportCode
        {
            get
            {
                // Cached until UpdateServerSettings resets it; a server without "AirportCode"
                // gives "XXX".
                if (_AirportCode == null) {
                    string sc = ServerSettings["AirportCode"];
                    _AirportCode = (sc == null) ? "XXX" : sc;
                }
                return _AirportCode;
            }
        }

        private Version _ServerVersion;
        public Version ServerVersion
        {
            get
            {
                if (_ServerVersion == null) {
                    string sv = ServerSettings["_Version"];
                    _ServerVersion = new Version(sv == null ? "1.0.0.0" : sv);
                }
                return _ServerVersion;
                
            }
        }
    
        /// <summary>
        /// Set in Connect from the executing assembly's version and sent with Login and
        /// GetAllowedUsers.
        /// </summary>
        public string Version { get; protected set; }

        public string DeviceName { get; protected set; }

        public string DeviceId { get; protected set; }

        /// <summary>
        /// Joins id, host name and OEM info with '|'. Before Connect, DeviceId and DeviceName are
        /// null and string.Format writes them as empty strings.
        /// </summary>
        public string DeviceInfo
        {
            get { return string.Format("{0}|{1}|{2}", DeviceId, DeviceName, NativeMethods.GetOEMInfo()); }
        }

        /// <summary>
        /// One parsed subtype rule: an airline prefix (null when the rule applies to all airlines),
        /// a prefix matched against a location's baggage subtype, and the exception code a bag must
        /// carry.
        /// </summary>
        private class BaggageSubtypeToExtensionData {
            public string Airline { get; set; }
            public string SubtypeMatch { get; set; }
            public string ExceptionData { get; set; }
        }


        /// <summary>
        /// Raw rule text in the form airline:subtype=code,subtype=code with rules separated by '|';
        /// CheckBaggageSubType parses it. It is empty when the server does not send it.
        /// </summary>
        public string BaggageSubtypeToExceptionData
        {
            get
            {
                string SubRule = ServerSettings["BaggageSubtypeToExceptionData"];

                return SubRule != null ? SubRule : "";
            }
        }

        /// <summary>
        /// Null means the rules have not been parsed since the last settings change;
        /// CheckBaggageSubType fills it on demand.
        /// </summary>
        private List<BaggageSubtypeToExtensionData> BaggageSubtypes ;

        public string ArrivalUnloadLocations
        {
            get
            {
                string SubRule = ServerSettings["ArrivalUnloadLocations"];

                return SubRule != null ? SubRule : "";
            }
        }

        /// <summary>
        /// Stamped by UpdateBagsList on each merge, whether the merge is a full load or an
        /// incremental one.
        /// </summary>
        DateTime _LastBagsListUpdate = DateTime.MinValue;
        public DateTime LastBagsListUpdate
        {
            get { return _LastBagsListUpdate; }
            set { 
                _LastBagsListUpdate = value;
                NotifyPropertyChanged("LastBagsListUpdate");
            }
        }

        #endregion

        #region Service Methods

        /// <summary>
        /// Builds a new client for each call: SOAP 1.1 text in UTF-8 over HTTPS, with no client
        /// certificate and the configured timeouts. Work items create their own client every time
        /// they run.
        /// </summary>
        private ScannerServiceClient GetScannerServiceClient()
        {
            CustomBinding binding = new CustomBinding();
            binding.Elements.Add(new System.ServiceModel.Channels.TextMessageEncodingBindingElement(System.ServiceModel.Channels.MessageVersion.Soap11, System.Text.Encoding.UTF8));
            System.ServiceModel.Channels.HttpsTransportBindingElement ht = new System.ServiceModel.Channels.HttpsTransportBindingElement();
            ht.RequireClientCertificate = false;
            // Both limits are kept equal at 1,000,000 bytes, so a reply larger than that, such as
            // a very large bag list, fails the call and lands in the work item's general exception
            // handler.
            ht.MaxReceivedMessageSize = 1000000;
            ht.MaxBufferSize = 1000000;
            binding.Elements.Add(ht);
            binding.SendTimeout = DefaultSendTimeout;
            binding.OpenTimeout = DefaultOpenTimeout;
            EndpointAddress address = new EndpointAddress(HostUrl);

            ScannerServiceClient clnt = new ScannerServiceClient(binding, address);
            return clnt;
        }

        /// <summary>
        /// Runs later on the worker thread at High priority; the callback receives the user list or
        /// the exception on the UI thread.
        /// </summary>
        public void GetAllowedUsers(GetAllowedUsersCompleted callback)
        {
            WorkItems.Queue(WorkPriorities.High, new GetAllowedUsersWorkItem(this, callback));
        }

        /// <summary>
        /// Login happens on the worker thread. On success, LoginWorkItem also loads the settings
        /// and starts the flight and send pollers.
        /// </summary>
        public void Login(string UserName, string Password, LoginCompleted callback)
        {
            WorkItems.Queue(WorkPriorities.High, new LoginWorkItem(this, UserName, Password, callback));
        }

        /// <summary>
        /// Unlike the other service methods, this runs on the caller's thread. If clnt.Logout
        /// throws, the exception propagates and the token and user stay set.
        /// </summary>
        public void Logout()
        {
            if (!string.IsNullOrEmpty(SecurityToken)) {
                ScannerServiceClient clnt = GetScannerServiceClient();
                clnt.Logout(SecurityToken);
                SecurityToken = "";
                CurrentUser = "";
            }
        }

        /// <summary>
        /// Needs Connect first, because parent is used for callbacks. Reselecting the same flight
        /// only changes the mode. Selecting another flight needs a connection and queues
        /// AssignFlightWorkItem, which reloads settings, locations and bags.
        /// </summary>
        public void ActivateFlight(BELVERIXFlightData flightdata, FlightModeEnum mode, ActivateFlightCompleted callback)
        {
            if (parent == null)
            {
                throw new ScannerServiceException(Properties.Resources.strNotInitialized);
            }

            if (flightdata == null) {
                throw new ScannerServiceException(Properties.Resources.strSpecifyFlight);
            }

            // Equals decides whether the flight counts as already active; for a new flight the
            // state changes only after AssignFlightWorkItem finishes.
            if (!flightdata.Equals(_ActiveFlightData)) {
                if (!IsConnected) {
                    throw new ScannerServiceException(Properties.Resources.strNotConnected);
                }

                WorkItems.Queue(WorkPriorities.AssignFlight, 
                        new AssignFlightWorkItem(this, flightdata, mode, callback));

            } else {
                FlightMode = mode;
                if (callback != null) {
                    // BeginInvoke posts the callback, so ActivateFlight returns before the
                    // callback runs even when it is called on the UI thread; a null exception
                    // signals success.
                    parent.BeginInvoke((System.Action) delegate()
                    {
                        callback(this,null);
                    });
                }
            }
        }

        #endregion

        #region Bags and Location Lists

        /// <summary>
        /// Merges server bag records into Bags on the UI thread and returns the highest
        /// UpdateVersion in the batch, 0 for an empty batch. For example, versions 5, 9 and 7
        /// return 9, and the pollers then ask for changes after 9.
        /// </summary>
        private long UpdateBagsList(BELVERIXBagData[] bags, bool clear)
        {
            long UpdateSeqNr = 0;
            LastBagsListUpdate = DateTime.Now;
            IsConnected = true;
            Message = "";

            if (clear)
                Bags.Clear();

            // A full reload of more than 10 bags suspends list events and ends with one
            // ResetBindings call, so 200 bags cause one reset instead of 200 add events; smaller
            // batches raise one event per item.
            if (clear && bags.Length > 10)  // Optimize for Large Updates
            {
                Bags.RaiseListChangedEvents = false;
            }
            foreach (BELVERIXBagData bag in bags)
            {
                if (bag.UpdateVersion > UpdateSeqNr)
                {
                    UpdateSeqNr = bag.UpdateVersion;
                }

                if (!clear)
                {
                    // A stored bag with a server Id matches by Id. A bag with Id 0, created by
                    // ProcessTag under LoadAll, matches by tag number. This is how the server's
                    // reply gives a locally created bag its Id: for example, stored Id 0 with tag
                    // 0001234567 and a reply with Id 42 and the same tag becomes Id 42.
                    BELVERIXBagData storedBag = Bags.Where(delegate(BELVERIXBagData thisBag)
                    {
                        if (thisBag.Id != 0 && thisBag.Id == bag.Id)
                            return true;
                        if (thisBag.Id == 0 && thisBag.TagNr == bag.TagNr)
                            return true;
                        return false;
                    }).FirstOrDefault();

                    if (storedBag != null)
                    {
                        // The Id is copied before the deletion check, although a deleted bag is
                        // removed from the list right after.
                        storedBag.Id = bag.Id;
                        storedBag.IdSpecified = true;
                        // The deleted flag counts only when IsDeletedSpecified is also set; an
                        // unspecified flag is treated as not deleted.
                        if (!bag.IsDeletedSpecified || !bag.IsDeleted) 
                        {
                            storedBag.LoadData = bag.LoadData;
                            storedBag.State = bag.State;
                            storedBag.StateSpecified = bag.StateSpecified;
                            storedBag.TagNr = bag.TagNr;
                            if (bag.LocationIdSpecified)
                            {
                                // RaiseLocationChanged fires only on a real change of location,
                                // and an update that leaves LocationId unspecified keeps the
                                // stored location.
                                if (storedBag.LocationId != bag.LocationId)
                                {
                                    storedBag.LocationId = bag.LocationId;
                                    storedBag.LocationIdSpecified = true;
                                    storedBag.RaiseLocationChanged();
                                }
                            }
                            if (bag.UpdateVersionSpecified)
                            {
                                storedBag.UpdateVersion = bag.UpdateVersion;
                                storedBag.UpdateVersionSpecified = true;
                            }
                            storedBag.Destination = bag.Destination;
                            storedBag.BaggageClass = bag.BaggageClass;
 
                        } else {

                           Bags.Remove(storedBag);
                        }
                    }
                    else 
                    {
                        // A deleted bag the list does not hold is ignored rather than added.
                        if (!bag.IsDeletedSpecified || !bag.IsDeleted)
                        {
                           Bags.Add(bag);
                        }
                    }
                } else {
                    if (!bag.IsDeletedSpecified || !bag.IsDeleted)
                    {
                        Bags.Add(bag);
                    }
                }
            }
            if (clear && bags.Length > 10)
            {
                Bags.RaiseListChangedEvents = true;
                Bags.ResetBindings();
            }

            // The bag counters are computed from Bags, so views bound to them must re-read them
            // after every merge.
            NotifyPropertyChanged("BagsTotal");
            NotifyPropertyChanged("BagsLoaded");
            NotifyPropertyChanged("BagsToLoad");
            NotifyPropertyChanged("BagsToUnload");
            NotifyPropertyChanged("BagsLoadedInCurrentLocation");
            return UpdateSeqNr;
        }

        /// <summary>
        /// Applies the same merge rules as UpdateBagsList to locations, matching only by Id, and
        /// returns the highest UpdateVersion seen as the next watermark.
        /// </summary>
        private long UpdateLocationsList(BELVERIXLocationData[] locations, bool clear)
        {
            long UpdateSeqNr = 0;
            IsConnected = true;
            Message = "";

            if (clear)
                Locations.Clear();

            if (clear && locations.Length > 10)  // Optimize for Large Updates
            {
                Locations.RaiseListChangedEvents = false;
            }

            foreach (BELVERIXLocationData newLocation in locations)
            {
                if (newLocation.UpdateVersion > UpdateSeqNr)
                {
                    UpdateSeqNr = newLocation.UpdateVersion;
                }

                if (!clear)
                {
                    BELVERIXLocationData storedLocation = Locations.Where(delegate(BELVERIXLocationData thisLocation)
                    {
                        return thisLocation.Id == newLocation.Id;
                    }).FirstOrDefault();
                    
                    if (storedLocation != null)
                    {
                        if (!newLocation.IsDeletedSpecified || !newLocation.IsDeleted) 
                        {
                            storedLocation.BaggageSubType = newLocation.BaggageSubType;
                            storedLocation.BaggageType = newLocation.BaggageType;
                            storedLocation.BaggageTypeSpecified = newLocation.BaggageTypeSpecified;
                            storedLocation.Classes = newLocation.Classes;
                            storedLocation.Comment = newLocation.Comment;
                            storedLocation.CompartmentNr = newLocation.CompartmentNr;
                            storedLocation.Destination = newLocation.Destination;
                            storedLocation.LocationTypeSpecified = newLocation.LocationTypeSpecified;
                            storedLocation.LocationType = newLocation.LocationType;
                            storedLocation.MaxCount = newLocation.MaxCount;
                            storedLocation.MaxWeight = newLocation.MaxWeight;
                            storedLocation.MaxCountSpecified = newLocation.MaxCountSpecified;
                            storedLocation.MaxWeightSpecified = newLocation.MaxWeightSpecified;
                            storedLocation.State = newLocation.State;
                            storedLocation.StateSpecified = newLocation.StateSpecified;
                            storedLocation.ULDNr = newLocation.ULDNr;
                            // The stored version moves only when the server says it is specified,
                            // so a record without a version keeps the older one.
                            if (newLocation.UpdateVersionSpecified)
                            {
                                storedLocation.UpdateVersion = newLocation.UpdateVersion;
                            }
                        } else {

                            Locations.Remove(storedLocation);
                        }
                   } else {
                        if (!newLocation.IsDeletedSpecified || !newLocation.IsDeleted)
                        {
                           Locations.Add(newLocation);
                        }  
                    }
                } else {
                    if (!newLocation.IsDeletedSpecified || !newLocation.IsDeleted)
                    {
                        Locations.Add(newLocation);
                    }                
                }
            }
            if (clear && locations.Length > 10)
            {
                Locations.RaiseListChangedEvents = true;
                Locations.ResetBindings();
            }

            return UpdateSeqNr;
        }


        #endregion

        #region Todays Flights List

        public BindingList<BELVERIXFlightData> TodaysFlights
        {
            get { return _TodaysFlights; }
        }

        public TypedBindingList<BELVERIXBagData> Bags
        {
            get { return _Bags; }
        }

        public TypedBindingList<BELVERIXLocationData> Locations
        {
            get { return _Locations; }
        }

        /// <summary>
        /// Rebuilds the flight list with events suspended and one reset at the end; the callers
        /// here always pass clear as true. If the active flight's Id reappears, ActiveFlightData is
        /// replaced by the fresh record. If it is missing, the flight is marked Closed locally, and
        /// ProcessTag then returns FlightClosed.
        /// </summary>
        private void UpdateTodaysFlightList(BELVERIXFlightData[] flights, bool clear)
        {
            IsConnected = true;
            Message = "";
            TodaysFlights.RaiseListChangedEvents = false;

            if (clear)
                TodaysFlights.Clear();

            bool activeFlightFound = false;
            foreach (BELVERIXFlightData flight in flights)
            {
                TodaysFlights.Add(flight);
                if (ActiveFlightData != null && ActiveFlightData.Id == flight.Id)
                {
                    ActiveFlightData = flight;
                    activeFlightFound = true;
                }
            }
            if (ActiveFlightData != null && !activeFlightFound)
            {
                ActiveFlightData.State = FlightStateEnum.Closed;
            }
            TodaysFlights.RaiseListChangedEvents = true;
            TodaysFlights.ResetBindings();
        }

        #endregion

        #region Connection Management

        /// <summary>
        /// Order matters here. parent is stored first because every work item calls Invoke on it.
        /// The device identity and version that Login sends are set next. pMsgQueue is created
        /// before the worker starts, because the first SendUpdatesToServerWorkItem reads it. A null
        /// parent is rejected.
        /// </summary>
        public void Connect(Control parent)
        {
            if (parent == null)
                throw new NullReferenceException();

            this.parent = parent;
            DeviceName = Dns.GetHostName();
            DeviceId = DeviceID.GetDeviceIDString("BRSScanner");
            Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            pMsgQueue = new PersistentMessageQueue<BELVERIXBagData>(QueueRootDir, QMax);

            IsRunning = true;
            worker = new System.Threading.Thread(WorkerThread);
            // A background thread does not keep the process alive when the UI exits.
            worker.IsBackground = true;
            worker.Start();
            // Time sync, the flight list poller and the outgoing sender are started at once. The
            // flight and send items do nothing until a login sets SecurityToken, and they keep
            // rescheduling themselves.
            WorkItems.Queue(WorkPriorities.High, new SyncSystemTimeWorkItem(this, TimeServer));
            WorkItems.Queue(WorkPriorities.TodaysFlight, new GetTodaysFlightsWorkItem(this));
            WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem(this));
        }

        /// <summary>
        /// The bag is stored in the persistent queue first and only then is a sender queued, so a
        /// scan survives a failed or interrupted send.
        /// </summary>
        private void WriteUpdateToServerQueue(BELVERIXBagData bag)
        {
            pMsgQueue.QueueObject(bag);
            WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem(this));
            NotifyPropertyChanged("MsgQueueCount");
        }

        #endregion

        #region Background Thread

        /// <summary>
        /// Priority levels 0 to 4 for WorkItems; Count sizes the PriorityQueue with one level per
        /// constant.
        /// </summary>
        public class WorkPriorities
        {
            public const int AssignFlight = 0;
            public const int High = 1;
            public const int GetUpdates = 2;
            public const int TodaysFlight = 3;
            public const int SendUpdates = 4;
            public const int Count = 5;
        }

        /// <summary>
        /// Repeats while IsRunning is true. A false return from Dequeue only sends the loop back to
        /// check IsRunning. A non-zero value from DoWork requeues the same instance at the same
        /// priority with that delay, so items such as the pollers keep their state between runs.
        /// </summary>
        private void WorkerThread()
        {
            while (IsRunning)
            {
                int Priority;
                int delay;
                ScannerWorkItem work;
                if (WorkItems.Dequeue(1000, out work, out Priority))
                {
                    // Dequeuing a null item ends the thread.
                    if (work == null)
                    {
                        return;
                    }

                    delay = 0;
                    try
                    {
                        delay = work.DoWork();
                    }
                    catch (Exception e)
                    {
                        // An exception that escapes DoWork is logged, and RescheduleAfterException
                        // decides the retry delay; the base value 0 drops the item.
                        SysLog.Write(string.Format("{0}.DoWork() exception: {1}",work.GetType().ToString(),e.Message));
                        delay = work.RescheduleAfterException;
                    }
                    if (delay != 0)
                    {
                        WorkItems.Queue(Priority, work, work.SingleInstance, delay);
                    }
                }
            }
        }

        /// <summary>
        /// Base for all background jobs. DoWork returns the delay before the next run, or 0 to
        /// finish. By default an item is not rescheduled after an escaped exception and is queued
        /// with SingleInstance true.
        /// </summary>
        private abstract class ScannerWorkItem
        {
            protected readonly ScannerService scannerService;
            public abstract int DoWork();

            public ScannerWorkItem(ScannerService parent)
            {
                this.scannerService = parent;
            }

            public virtual int RescheduleAfterException { get { return 0; } }
            public virtual bool SingleInstance { get { return true; } }

            /// <summary>
            /// Compared with ServerVersion to choose behaviour for older servers; see
            /// IsFatalCFFaultException and GetTodaysFlightsWorkItem.
            /// </summary>
            protected static Version serverNonfatalExceptionsVersion = new Version("1.0.1.2");
            protected static Version serverGetTodaysFlightsByTypeVersion = new Version("1.0.1.0");

            /// <summary>
            /// Returns true for the two fault codes it handles. Both clear the token, so the
            /// polling items fall idle until a new login, and both mark the service connected
            /// because the server did answer. An authentication fault asks the UI to show the
            /// login; an authorization fault shows the code and reason.
            /// </summary>
            public bool HandleStandardCFFaultExceptionEx(CFFaultExceptionEx faultex)
            {
                if (faultex.FaultCode.Name == "Client.Authentication")
                {
					scannerService.SecurityToken = "";
					scannerService.IsConnected = true;
					MessageHandler.SendMessage(this, "MustLogin");
					return true;
                }
                else if (faultex.FaultCode.Name == "Client.NotAuthorized")
                {
					scannerService.SecurityToken = "";
					scannerService.IsConnected = true;
					MessageHandler.SendMessage(this, "ShowErrorMessage", string.Format("{0}:{1}", faultex.FaultCode.Name, faultex.Reason));
					return true;
                }

                return false;
            }

            public bool IsFatalCFFaultException(CFFaultExceptionEx faultex)
            {
                if (faultex.FaultCode.Name == "Server.Exception" && scannerService.ServerVersion < serverNonfatalExceptionsVersion)
                {
                    return false;
                }
                else if (faultex.FaultCode.Name == "Server.NonfatalException")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Logs in, then loads security and server settings. A fault in either settings call clears
        /// those settings without failing the login. Queuing the flight and send items afterwards
        /// makes them run with the new token.
        /// </summary>
        private class LoginWorkItem : ScannerWorkItem
		{
			private readonly LoginCompleted callback;
		    private readonly string user;
			private readonly string password;

			public LoginWorkItem(ScannerService parent, string user, string password, LoginCompleted cb)
				: base(parent)
			{
				this.callback = cb;
				this.user = user;
				this.password = password;
			}

			public override int DoWork()
			{
				Exception exc = null;
				try
				{
					ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
					// On success, the token, the user and the connected state are all set before
					// the settings calls that need the token.
					scannerService.SecurityToken = clnt.Login(scannerService.DeviceInfo, scannerService.Version, user, password);
					scannerService.CurrentUser = user;
					scannerService.IsConnected = true;

					try
					{
						scannerService.UpdateSecuritySettings(clnt.GetSecuritySettings(ref scannerService.SecurityToken));
					}
					catch (CFFaultException)
					{
						scannerService.UpdateSecuritySettings(null);
					}

					try
					{
						scannerService.UpdateServerSettings(clnt.GetSettings(ref scannerService.SecurityToken, 0));
					}
					catch (CFFaultException)
					{
						scannerService.UpdateServerSettings(null);
					}

					scannerService.WorkItems.Queue(WorkPriorities.TodaysFlight, new GetTodaysFlightsWorkItem(scannerService));
					scannerService.WorkItems.Queue(WorkPriorities.SendUpdates, new SendUpdatesToServerWorkItem(scannerService));

				}
				catch (CFFaultException faultex)
				{
					scannerService.IsConnected = true;
					exc = faultex;
				}
				catch (Exception e)
				{
					// Logs only when the service goes from connected to disconnected, so repeated
					// failures while offline add one log line, not one per attempt.
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("LoginWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
					exc = e;
				}

				if (callback != null)
				{
					// Invoke blocks the worker until the UI callback returns. Exceptions thrown by
					// the callback are swallowed so that they cannot reach WorkerThread. A null
					// exc means success.
					scannerService.parent.Invoke((System.Action)delegate()
                    {
						try {
                            callback(this, exc);
						} catch (System.Exception) {
							
						}
                    });
				}
				// Login runs once; a failed attempt is not retried automatically.
				return 0;
			}
		}

        /// <summary>
        /// Needs no token. Faults reach the callback wrapped as CFFaultExceptionEx, while a
        /// connection failure reaches it as the original exception with a null result.
        /// </summary>
        private class GetAllowedUsersWorkItem : ScannerWorkItem
		{
			private readonly GetAllowedUsersCompleted callback;

			public GetAllowedUsersWorkItem(ScannerService parent, GetAllowedUsersCompleted cb)
				: base(parent)
			{
				this.callback = cb;
			}

			public override int DoWork()
			{
				string[] result = null;
				Exception exc = null;
				try
				{
					ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
					result = clnt.GetAllowedUsers(scannerService.DeviceInfo, scannerService.Version);
					scannerService.IsConnected = true;
				}
				catch (CFFaultException faultex)
				{
					scannerService.IsConnected = true;
					exc = new CFFaultExceptionEx(faultex);
				}
				catch (Exception e)
				{
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("GetAllowedUsersWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
					exc = e;
				}

				if (callback != null)
				{
					scannerService.parent.Invoke((System.Action)delegate()
                    {
						try {
                            callback(this, result, exc);
						} catch (System.Exception) {
							
						}
                    });
				}
				return 0;
			}
		}

        /// <summary>
        /// Fetches settings, all locations, all bags and the baggage subtypes for the new flight on
        /// the worker thread. It then applies them in one Invoke, so the UI switches flights in a
        /// single step.
        /// </summary>
        private class AssignFlightWorkItem : ScannerWorkItem
		{
			private readonly BELVERIXFlightData actflightdata;
			private readonly FlightModeEnum mode;
            private readonly ActivateFlightCompleted callback;
 
			public AssignFlightWorkItem(ScannerService parent,  BELVERIXFlightData flightdata, FlightModeEnum mode, ActivateFlightCompleted cb)
				: base(parent)
			{
                this.actflightdata = flightdata;
                this.mode = mode;
				this.callback = cb;
			}

			public override int DoWork()
			{

				Exception exc = null;
				try
				{
					ScannerServiceClient clnt = scannerService.GetScannerServiceClient();

					// Get Current Setting Flag Status
					BELVERIXSettingData[] settings = clnt.GetSettings(ref scannerService.SecurityToken, 0);

					// Get All Locations for the flight
					BELVERIXLocationData[] locations = clnt.GetLocationsByFlightId(ref scannerService.SecurityToken, actflightdata.Id, 0);

					// Get All Current Bag Data
					BELVERIXBagData[] bags = clnt.GetBagsByFlightId(ref scannerService.SecurityToken, actflightdata.Id, 0);

                    // Subtypes are fetched per carrier, taken from the flight number by
                    // AirlineDateTimeConverter.Carrier.
                    BELVERIXBaggageSubTypeData[] BaggageSubTypesData = clnt.GetBaggageSubTypes(ref scannerService.SecurityToken, AirlineDateTimeConverter.Carrier(actflightdata.Flight));

					scannerService.IsConnected = true;
					// ActiveFlightData and the settings are set before the lists are rebuilt. The
					// merge and the location checks that follow then see the new flight and a
					// reset subtype cache.
					scannerService.parent.Invoke((System.Action) delegate() {
                        actflightdata.BaggageSubTypesData = BaggageSubTypesData;
						scannerService.ActiveFlightData = actflightdata;
						scannerService.FlightMode = mode;
						scannerService.UpdateServerSettings(settings);
						// Passing clear as true replaces both lists. The returned watermarks seed
						// the pollers; a flight with no bags yields 0, so the bag poller keeps
						// doing full reloads until some bag has a version.
						long lastUpdate1 = scannerService.UpdateLocationsList(locations,true);
						long lastUpdate2 = scannerService.UpdateBagsList(bags, true);
						// Each poller is queued with true and a delay of 10000, and from then on
						// it reschedules itself through its own DoWork return value.
						scannerService.WorkItems.Queue(WorkPriorities.GetUpdates, new UpdateLocationsFromServerWorkItem(scannerService, lastUpdate1), true, 10000);
						scannerService.WorkItems.Queue(WorkPriorities.GetUpdates, new UpdateBagsFromServerWorkItem(scannerService, lastUpdate2), true, 10000);
					});

				}
				catch (CFFaultException faultex)
				{
					// Authentication faults are handled as usual; the callback still receives the
					// raw fault, and the active flight stays unchanged.
					CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);
                    HandleStandardCFFaultExceptionEx(faultexnew);
					exc = faultex;
				}
				catch (Exception e)
				{
					exc = e;
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("AssignFlightWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
				}

				if (callback != null)
				{
					scannerService.parent.Invoke((System.Action)delegate()
                    {
						try {
                            callback(this, exc);
						} catch (System.Exception) {
							
						}
                    });
				}
				return 0;
			}
		}

        private class GetTodaysFlightsWorkItem : ScannerWorkItem
		{

			public GetTodaysFlightsWorkItem(ScannerService parent)
				: base(parent)
			{

			}

			public override int DoWork()
			{
				try
				{
					if (scannerService.IsLoggedIn)
					{
						ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
                        BELVERIXFlightData[] flights = scannerService.ServerVersion < serverGetTodaysFlightsByTypeVersion ?
                                clnt.GetTodaysFlights(ref scannerService.SecurityToken) :
                                clnt.GetTodaysFlightsByType(ref scannerService.SecurityToken, null);             	
						scannerService.IsConnected = true;
						scannerService.parent.Invoke((System.Action)delegate()
						{
							scannerService.UpdateTodaysFlightList(flights, true);
						});
					}
				}
				catch (CFFaultException faultex)
				{
					CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);

					// Faults other than authentication and authorization are shown to the user;
					// the item still reschedules.
					if (!HandleStandardCFFaultExceptionEx(faultexnew))
					{
						MessageHandler.SendMessage(this, "ShowErrorMessage", string.Format("{0}:{1}", faultexnew.FaultCode.Name, faultexnew.Reason));
					}
				}
				catch (Exception e)
				{
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("GetTodaysFlightsWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
				}
				// Every outcome is caught inside DoWork, so this poller never stops.
				return 30000;
			}
		}

        /// <summary>
        /// Sends one edited location for the active flight. The flight Id is captured when the item
        /// is built, so switching flights before it runs still targets the original flight.
        /// </summary>
        private class SendUpdateLocationWorkItem : ScannerWorkItem
		{
			private readonly BELVERIXLocationData actlocationdata;
            private readonly SendUpdateLocationCompleted callback;
            private readonly int FlightId;

			public SendUpdateLocationWorkItem(ScannerService parent, BELVERIXLocationData locationdata, SendUpdateLocationCompleted cb)
				: base(parent)
			{
                // Throws in the constructor, so ProcessLocationUpdate fails at once on its
                // caller's thread when no flight is active.
                if (parent.ActiveFlightData == null)
                {
                    throw new ScannerServiceException(Properties.Resources.strNoFlight);
                }

                this.actlocationdata = locationdata;
				this.callback = cb;
				FlightId = scannerService.ActiveFlightData.Id;
			}

			public override int DoWork()
			{
				Exception exc = null;
				try
				{
					SysLog.Write(string.Format("Calling UpdateLocationByFlightId({0},{1})",actlocationdata.ToString(),FlightId));

                    ScannerServiceClient clnt = scannerService.GetScannerServiceClient();

                    clnt.UpdateLocationByFlightId(ref scannerService.SecurityToken, actlocationdata,FlightId);

                    SysLog.Write(string.Format("Completed UpdateLocationByFlightId({0},{1})",actlocationdata.ToString(),FlightId));
					scannerService.IsConnected = true;
					
                    // After a successful update, the location poller type is handed to
                    // ReQueueDelayedItems with false, so the queue deals with that poller instead
                    // of leaving it to wait out its full delay.
                    scannerService.WorkItems.ReQueueDelayedItems( typeof(UpdateLocationsFromServerWorkItem),false);
				}
				catch (CFFaultException faultex)
				{
					// On a fault, authentication faults are handled as usual and the raw fault
					// goes to the callback; the update is not retried.
					CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);
					HandleStandardCFFaultExceptionEx(faultexnew);
					exc = faultex;
				}
				catch (Exception e)
				{
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("SendUpdateLocationWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
					exc = e;
				}

                if (callback != null)
                {
                    scannerService.parent.Invoke((System.Action)delegate()
                    {
						try {
                            callback(this, exc);
						} catch (System.Exception) {
							
						}
                    });
                }
				return 0;



			}
		}

        /// <summary>
        /// Polls location changes after its own watermark every 10000. The watermark lives in this
        /// instance, which WorkerThread requeues itself. While the service is logged out or has no
        /// active flight, it only waits.
        /// </summary>
        private class UpdateLocationsFromServerWorkItem : ScannerWorkItem
		{
			private long lastUpdateSeqNr;

			public UpdateLocationsFromServerWorkItem(ScannerService parent, long lastUpdateSeqNr)
				: base(parent)
			{
				this.lastUpdateSeqNr = lastUpdateSeqNr;
			}

			public override int DoWork()
			{
				try {
					if (scannerService.IsLoggedIn && scannerService.ActiveFlightData != null) {
						ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
						BELVERIXLocationData[] locations = clnt.GetLocationsByFlightId(ref scannerService.SecurityToken, scannerService.ActiveFlightData.Id, lastUpdateSeqNr);					
                        BELVERIXBaggageSubTypeData[] BaggageSubTypesData = clnt.GetBaggageSubTypes(ref scannerService.SecurityToken, AirlineDateTimeConverter.Carrier(scannerService.ActiveFlightData.Flight));					
						scannerService.IsConnected = true;
						// A watermark of 0 means nothing has been loaded yet, so that batch
						// replaces the whole list instead of being merged.
						bool clearList = lastUpdateSeqNr == 0;
						foreach (BELVERIXLocationData location in locations) {
							// The watermark moves before the UI merge. For example, with watermark
							// 9 and versions 10 and 12 returned, the next request asks for changes
							// after 12.
							if (location.UpdateVersion > lastUpdateSeqNr) {
								lastUpdateSeqNr = location.UpdateVersion;
							}
						}
						scannerService.parent.Invoke((System.Action)delegate() {
                            // Subtype data is replaced on each poll as well, on the flight object
                            // active when the delegate runs.
                            scannerService.ActiveFlightData.BaggageSubTypesData = BaggageSubTypesData;
							scannerService.UpdateLocationsList(locations, clearList);
						});
					}
				}
				catch (CFFaultException faultex)
				{
					CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);
					HandleStandardCFFaultExceptionEx(faultexnew);
				}
				catch (Exception e)
				{
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("UpdateLocationsFromServerWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
				}
                return 10000;
		}

			/// <summary>
			/// An exception that escapes DoWork still retries after 10000 instead of dropping the
			/// poller.
			/// </summary>
			public override int RescheduleAfterException
			{
				get { return 10000; }
			}


		}

        /// <summary>
        /// Bag counterpart of UpdateLocationsFromServerWorkItem, with the same watermark, clearing
        /// and retry rules.
        /// </summary>
        private class UpdateBagsFromServerWorkItem : ScannerWorkItem
		{
			private long lastUpdateSeqNr;

			public UpdateBagsFromServerWorkItem(ScannerService parent, long lastUpdateSeqNr)
				: base(parent)
			{
				this.lastUpdateSeqNr = lastUpdateSeqNr;
			}

			public override int DoWork()
			{
				try {
					if (scannerService.IsLoggedIn && scannerService.ActiveFlightData != null) {
						ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
						BELVERIXBagData[] bags = clnt.GetBagsByFlightId(ref scannerService.SecurityToken, scannerService.ActiveFlightData.Id, lastUpdateSeqNr);
						scannerService.IsConnected = true;
						
						bool clearList = lastUpdateSeqNr == 0;
						foreach (BELVERIXBagData bag in bags)
						{
							if (bag.UpdateVersion > lastUpdateSeqNr)
							{
								lastUpdateSeqNr = bag.UpdateVersion;
							}
						}

						scannerService.parent.Invoke((System.Action)delegate() {
							scannerService.UpdateBagsList(bags, clearList);
						});
					}
				}
				catch (CFFaultException faultex)
				{
					CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);
					HandleStandardCFFaultExceptionEx(faultexnew);
				}
				catch (Exception e)
				{
					if (scannerService.IsConnected) {
						SysLog.Write(string.Format("UpdateBagFromServerWorkItem Exception: {0}",e.Message));
					}
					scannerService.IsConnected = false;
				}
				return 10000;
			}

			public override int RescheduleAfterException
			{
				get { return 10000; }
			}
		}

        /// <summary>
        /// Drains the persistent outgoing queue one bag at a time, in order. Each bag is read,
        /// sent, and only removed after the server accepts it. Network failures leave it in place,
        /// and only fatal faults or exhausted retries move it aside.
        /// </summary>
        private class SendUpdatesToServerWorkItem : ScannerWorkItem
		{
			public SendUpdatesToServerWorkItem(ScannerService parent)
				: base(parent)
			{

			}

			public override int DoWork()
            {
                BELVERIXBagData bag = null;
                // The loop keeps running only while WorkItems.HighPriorityCount(SendUpdates) is 0
                // and the queue is not empty; once other work is pending, it stops and returns
                // 5000, leaving the remaining bags for the next run.
                while (scannerService.WorkItems.HighPriorityCount(WorkPriorities.SendUpdates) == 0 && (bag = scannerService.pMsgQueue.GetObjectFromTopOfQueue()) != null)
                {
                    try
                    {
                        if (scannerService.IsLoggedIn)
                        {
                            BELVERIXBagData[] updateList = new BELVERIXBagData[1];

                            SysLog.Write(string.Format("Calling UpdateBagByFlightId({0},{1})",bag.TagNr,bag.FlightId));
                            ScannerServiceClient clnt = scannerService.GetScannerServiceClient();
                            // The server's copy of the bag is merged without clearing the list,
                            // which matches it by Id, or by tag for bags with Id 0, and applies
                            // the server's version and Id.
                            updateList[0] = clnt.UpdateBagByFlightId(ref scannerService.SecurityToken, bag,bag.FlightId);
                            SysLog.Write(string.Format("Completed UpdateBagByFlightId({0},{1})",bag.TagNr,bag.FlightId));
                            scannerService.SendUpdatesRetryCount = 0;
                            scannerService.IsConnected = true;
                            // Removal comes only after a successful call, so a crash or failure
                            // before this leaves the bag at the top to be sent again.
                            scannerService.pMsgQueue.RemoveObjectFromTopOfQueue();
                            scannerService.parent.Invoke((System.Action)delegate()
                            {
                                scannerService.UpdateBagsList(updateList, false);
                            });
                            scannerService.NotifyPropertyChanged("MsgQueueCount");
                        }
                        else
                        {
                            // Not Currently Logged in, wait and recheck
                            return 10000;
                        }

                    }
                    catch (CFFaultException faultex)
                    {
                        CFFaultExceptionEx faultexnew = new CFFaultExceptionEx(faultex);
                        SysLog.Write(string.Format("SendUpdatesToServerWorkItem.DoWork() fault: {0} retry:{1}",faultexnew.ToString(),scannerService.SendUpdatesRetryCount));

                        // An authentication or authorization fault keeps the bag queued and waits
                        // 10000 for a new login.
                        if (HandleStandardCFFaultExceptionEx(faultexnew))
                        {
                            return 10000;
                        }
                        // A fatal fault discards the bag at once; a non-fatal one is retried after
                        // 3000 until the retry count passes MaxSendUpdatesRetryCount. A moved bag
                        // no longer blocks the bags behind it.
                        if (IsFatalCFFaultException(faultexnew) || ++scannerService.SendUpdatesRetryCount > scannerService.MaxSendUpdatesRetryCount)
                        {
                            scannerService.pMsgQueue.MoveFromTopOfQueueToBad();
                            scannerService.NotifyPropertyChanged("MsgQueueCount");
                            return 10000;
                        }
                        return 3000;
                    }
                    catch (Exception e)
                    {
                        // Connection failures keep the bag and do not count as retries; sending
                        // resumes after 10000.
                        if (scannerService.IsConnected)
                        {
                            SysLog.Write(string.Format("SendUpdatesToServerWorkItem Exception: {0}",e.Message));
                        }
                        scannerService.IsConnected = false;
                        return 10000;
                    }
                }
                // Reached when the queue is empty or other work is pending; checks again after
                // 5000, so the sender runs for as long as the thread does.
                return 5000;

			}
			public override int RescheduleAfterException
			{
				get { return 10000; }
			}
		}

		/// <summary>
		/// Queries the configured SNTP server every 600000, whether or not the query succeeds.
		/// </summary>
		private class SyncSystemTimeWorkItem : ScannerWorkItem
		{
            private readonly string ntpServer;

			public SyncSystemTimeWorkItem(ScannerService parent, string ntpServer)
				: base(parent)
			{
                this.ntpServer = ntpServer;
			}

			public override int DoWork()
			{
				try {
				InternetTime.SNTPClient port = new InternetTime.SNTPClient(ntpServer);

					port.Connect(5000,true);

					if (!port.IsResponseValid())
					{
						// An invalid response is only logged; the item keeps its schedule.
						SysLog.Write("SNTP Client time not valide");
					}
				}
				catch (Exception e)
				{
					SysLog.Write(string.Format("SNTP Client exception: {0}",e.Message));
				}
				return 600000;
			}

			public override int RescheduleAfterException
			{
				get { return 600000; }
			}
		}

		#endregion

		#region PropertyChanged Event

		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Off the UI thread, the notification is re-posted through BeginInvoke and raised there,
        /// because the recursive call then sees InvokeRequired false. The worker does not wait for
        /// the handlers. Before Connect, parent is null and the event fires on the calling thread.
        /// </summary>
        private void NotifyPropertyChanged(string prop)
		{
			PropertyChangedEventHandler eh = PropertyChanged;

			if (eh != null)
			{
				if (parent != null && parent.InvokeRequired)
				{
					parent.BeginInvoke(new PropertyChangedDelegate(NotifyPropertyChanged), prop);
				}
				else
				{
					eh(this, new PropertyChangedEventArgs(prop));
				}
			}
		}

		/// <summary>
		/// Matches NotifyPropertyChanged so that the method can be passed to BeginInvoke.
		/// </summary>
		public delegate void PropertyChangedDelegate(string prop);

		#endregion

		#region Scanner Service Functions

		/// <summary>
		/// Queued at High priority with false as its single-instance flag and no delay; the
		/// constructor throws at once if no flight is active.
		/// </summary>
		public void ProcessLocationUpdate(BELVERIXLocationData location, SendUpdateLocationCompleted callback)
		{
			WorkItems.Queue(WorkPriorities.High, new SendUpdateLocationWorkItem(this, location, callback), false, 0);
		}

		/// <summary>
		/// Results of ProcessTag. The Confirm values ask the caller to repeat the same scan with
		/// confirmed set to true.
		/// </summary>
		public enum ProcessTageResultEnum 
		{
			OkToLoad,
			OkMovedLocation,
			OkToUnload,
			InvalidTagNumber,
			TagNotFound,
			NoFlight,
			FlightClosed,
			FlightNotOpen,
			TagDeleted,
			BagMustBeOffloaded,
			TagNotAllowed,
			OnlyTransferAllowed,
			TransferNotAllowed,
			ToManyBagsForLocation,
			BagAlreadyLoaded,
			BagAlreadyUnloaded,
			UnloadNotRequested,
			ConfirmMoveLocation,
			TagClassNotAllowed,
			TooManyQueued,
			TagNotAllowedAtLocation,
			ConfirmSecurityCheck,
			ConfirmMoveUnloadLocation
		};

        private static Regex UldPattern = new Regex("[A-Z]{3}[0-9]{4,5}[A-Z0-9]{2,3}");
        private static Regex BulkPattern = new Regex("[A-Za-z0-9]{0,5}");

		/// <summary>
		/// Validates a scanned tag and applies it to the active flight. The checks run in a fixed
		/// order: tag syntax, flight state, queue capacity, then bag lookup. The rest depends on
		/// FlightMode. On success, the bag in Bags is changed in place and queued for the server,
		/// so pMsgQueue from Connect must exist.
		/// </summary>
		public ProcessTageResultEnum ProcessTag(string TagNr, bool confirmed)
		{
			// Only 1 to 10 digits are accepted; shorter tags are left-padded, so "12345" becomes
			// "0000012345", matching the form stored in Bags.
			if (TagNr.Length > 10 || TagNr.Length < 1) {
				return ProcessTageResultEnum.InvalidTagNumber;
			}

			foreach (char c in TagNr) {
				if (!Char.IsDigit(c)) {
					return ProcessTageResultEnum.InvalidTagNumber;
				}
			}

			if (TagNr.Length < 10) {
				TagNr = TagNr.PadLeft(10, '0');
			}

			if (ActiveFlightData == null) {
				return ProcessTageResultEnum.NoFlight;
			}

			// Closed or Departed gives FlightClosed; any other state except Open and ReadyToClose
			// gives FlightNotOpen.
			if (ActiveFlightData.State == FlightStateEnum.Closed 
				|| ActiveFlightData.State == FlightStateEnum.Departed) {
				return ProcessTageResultEnum.FlightClosed;
			}

			if (ActiveFlightData.State != FlightStateEnum.Open
				&& ActiveFlightData.State != FlightStateEnum.ReadyToClose) {
				return ProcessTageResultEnum.FlightNotOpen;
			}

			// Checked before anything changes, so a full outgoing queue rejects the scan and
			// leaves every bag untouched.
			if (!pMsgQueue.CanQueue)
			{
				return ProcessTageResultEnum.TooManyQueued;
			}

			BELVERIXBagData foundBag = Bags.Where(delegate(BELVERIXBagData b)
				                         {
					                         return b.TagNr == TagNr;
				                         }).FirstOrDefault();

			if (foundBag == null)
			{
				// An unknown tag is accepted only in LoadAll mode. It becomes a new bag with Id 0
				// that is not yet in Bags; it is added after queuing, and the server reply later
				// supplies its Id.
				if (ActiveFlightData.LoadingMode != FlightLoadingModeEnum.LoadAll)
				{
					return ProcessTageResultEnum.TagNotFound;
				}

				foundBag = new BELVERIXBagData {
					                      State = BagStateEnum.None,
					                      FlightId = ActiveFlightData.Id,
					                      FlightIdSpecified = true,
					                      TagNr = TagNr
				                      };

			}
			if (FlightMode == FlightModeEnum.Load)
			{
				var Result = ProcessTageResultEnum.OkToLoad;

				if (foundBag.IsDeleted)
				{
					return ProcessTageResultEnum.TagDeleted;
				}

				// In None and ExtaSecure modes, only bags the server marked LoadAllowed, or that
				// are already Loaded, may be loaded; a bag in RequestUnload state gets
				// BagMustBeOffloaded instead.
				if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.None || ActiveFlightData.LoadingMode == FlightLoadingModeEnum.ExtaSecure)
				{
					if (foundBag.State != BagStateEnum.LoadAllowed && foundBag.State != BagStateEnum.Loaded)
					{
                        if (foundBag.State == BagStateEnum.RequestUnload)
                        {
                            return ProcessTageResultEnum.BagMustBeOffloaded;
                        } else
                        {
						    return ProcessTageResultEnum.TagNotAllowed;
                        }
					}
				}
				if (CurrentLoadLocation != null)
				{
					// OkToLoad from BagAllowedForLocation only means every location rule passed.
					ProcessTageResultEnum TagResult = BagAllowedForLocation(foundBag, CurrentLoadLocation);
					if (TagResult != ProcessTageResultEnum.OkToLoad) {
						return TagResult;
					}
				}
				// A bag that is already loaded at the same place, meaning both without a location
				// or with equal Ids (a null LocationId compares as 0), is rejected. For example,
				// loaded at 7 and scanned at 9: without confirmation the result is
				// ConfirmMoveLocation, and with it the bag moves to 9 and OkMovedLocation is
				// returned.
				if (foundBag.State == BagStateEnum.Loaded)
				{
					if (CurrentLoadLocation == null && foundBag.LocationId == null || CurrentLoadLocation != null && CurrentLoadLocation.Id == (foundBag.LocationId ?? 0))
					{
						return ProcessTageResultEnum.BagAlreadyLoaded;
					}

					if (!confirmed)
					{
						return ProcessTageResultEnum.ConfirmMoveLocation;
					}

					Result = ProcessTageResultEnum.OkMovedLocation;

				}

				// In ExtaSecure mode, a transfer bag not yet loaded and not known to come from a
				// safe city (null counts as false) needs confirmation, and is then flagged as
				// security checked.
				if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.ExtaSecure)
				{
					if (foundBag.BaggageSource == BaggageSourceEnum.Transfer)
					{
						if (foundBag.State != BagStateEnum.Loaded && !(foundBag.FromSafeCity ?? false))
						{
							if (!confirmed)
							{
								return ProcessTageResultEnum.ConfirmSecurityCheck;
							}

							foundBag.SecurityChecked = true;
							foundBag.SecurityCheckedSpecified = true;
						}
					}
				}

				foundBag.State = BagStateEnum.Loaded;
				foundBag.StateSpecified = true;

                // With no current location, the bag is loaded without one; LocationIdSpecified is
                // still set, so the server receives the null.
                if (CurrentLoadLocation == null)
                {
                    foundBag.LocationId = null;
                }
                else
                {
                    foundBag.LocationId = CurrentLoadLocation.Id;
                }

				foundBag.LocationIdSpecified = true;
				foundBag.ScannerId = DeviceName;
				foundBag.ScanTime = DateTime.Now;
				foundBag.ScanTimeSpecified = true;
				foundBag.ScannedBy  = ScannerService.Current.CurrentUser;

				WriteUpdateToServerQueue(foundBag);

				// A bag created above (Id 0) is not yet in Bags; one created by an earlier scan
				// is. Known bags are refreshed from the server reply.
				if (foundBag.Id == 0 && !Bags.Contains(foundBag)) // Add if was not in the list, otherwise list should update with queue response
				{
					Bags.Add(foundBag);
				}

				// Raised after the list add, so the bag's location listeners fire whether or not
				// it was just added.
				foundBag.RaiseLocationChanged();

				NotifyPropertyChanged("BagsToLoad");
				NotifyPropertyChanged("BagsLoaded");

				return Result;

			}
			else if (FlightMode == FlightModeEnum.Unload)
			{
				if (foundBag.IsDeleted)
				{
					return ProcessTageResultEnum.TagDeleted;
				}

				// An already unloaded bag on an arrival may move to another unload location after
				// confirmation, as in load mode. On a departure, any rescan of an unloaded bag
				// returns BagAlreadyUnloaded.
				if (foundBag.State == BagStateEnum.Unloaded)
				{
					if (ActiveFlightData.IsArrival)
					{
						if (CurrentLoadLocation == null && foundBag.LocationId == null || CurrentLoadLocation != null && CurrentLoadLocation.Id == (foundBag.LocationId ?? 0))
						{
							return ProcessTageResultEnum.BagAlreadyUnloaded;

						}
						if (!confirmed)
						{
							return ProcessTageResultEnum.ConfirmMoveUnloadLocation;
						}
					} else {
						return ProcessTageResultEnum.BagAlreadyUnloaded;
					}
				}

				// On departures in LoadingMode None, only bags the server flagged RequestUnload
				// may be unloaded; arrivals and other modes skip this check.
				if (ActiveFlightData.LoadingMode == FlightLoadingModeEnum.None && !ActiveFlightData.IsArrival
					&& foundBag.State != BagStateEnum.RequestUnload)
				{
					return ProcessTageResultEnum.UnloadNotRequested;
				}

				if (CurrentLoadLocation != null)
				{
					// The location rules are shared with loading, including the MaxCount test,
					// which counts Loaded bags at the current location.
					ProcessTageResultEnum TagResult = BagAllowedForLocation(foundBag, CurrentLoadLocation);
					if (TagResult != ProcessTageResultEnum.OkToLoad) {
						return TagResult;
					}
					foundBag.LocationId = CurrentLoadLocation.Id;
					foundBag.LocationIdSpecified = true;
				}
				else
				{
					foundBag.LocationId = null;
					foundBag.LocationIdSpecified = true;
				}

				foundBag.State = BagStateEnum.Unloaded;
				foundBag.StateSpecified = true;
                // Load data is cleared when the bag leaves the aircraft.
                foundBag.LoadData = "";
				foundBag.ScannerId = DeviceName;
				foundBag.ScanTime = DateTime.Now;
				foundBag.ScanTimeSpecified = true;
				foundBag.ScannedBy  = ScannerService.Current.CurrentUser;

				WriteUpdateToServerQueue(foundBag);

				if (foundBag.Id == 0 && !Bags.Contains(foundBag)) // Add if was not in the same list, otherwise list should update with queue response
				{
					Bags.Add(foundBag);
				}

				foundBag.RaiseLocationChanged();

				NotifyPropertyChanged("BagsLoaded");
				NotifyPropertyChanged("BagsToUnload");

				return ProcessTageResultEnum.OkToUnload;
			}
			else
			{
				// Reached while FlightMode is None, for example when ActivateFlight has not yet
				// set a mode.
				throw new ScannerServiceException(Properties.Resources.strUnkFlightMode);
			}
		}

		/// <summary>
		/// Applies the location's rules in order and returns the first failure. Transfer locations
		/// need a bag with LastOnward, and Terminating locations reject such bags. Then come the
		/// subtype rules, the classes test and the count limit; OkToLoad means all passed.
		/// </summary>
		private ProcessTageResultEnum  BagAllowedForLocation(BELVERIXBagData bag, BELVERIXLocationData loc)
		{
			if (loc.BaggageType == BaggageTypeEnum.Transfer && string.IsNullOrEmpty(bag.LastOnward))
			{
				return ProcessTageResultEnum.OnlyTransferAllowed;
			}

			if (loc.BaggageType == BaggageTypeEnum.Terminating && !string.IsNullOrEmpty(bag.LastOnward))
			{
				return ProcessTageResultEnum.TransferNotAllowed;
			}

			if (!string.IsNullOrEmpty(loc.BaggageSubType) && !CheckBaggageSubType(loc.BaggageSubType, bag))
			{
				return ProcessTageResultEnum.TagNotAllowedAtLocation;
			}

			if (!string.IsNullOrEmpty(loc.Classes))
			{
				// The class test is a case-insensitive substring test. For example, Classes "CY"
				// admits class "y" and "CY", while a bag with no class is rejected whenever the
				// location lists classes.
				if (string.IsNullOrEmpty(bag.BaggageClass) || loc.Classes.IndexOf(bag.BaggageClass, StringComparison.CurrentCultureIgnoreCase) < 0) 
				{
					return ProcessTageResultEnum.TagClassNotAllowed;
				}
			}

			if (loc.MaxCount != null)
			{
                // The count comes from CurrentLoadLocation, which ProcessTag always passes as loc.
                // With MaxCount 20 and 20 bags already loaded there, the next bag gets
                // ToManyBagsForLocation.
                if (BagsLoadedInCurrentLocation >= loc.MaxCount.Value)
				{
					return ProcessTageResultEnum.ToManyBagsForLocation;
				}
			}

			return ProcessTageResultEnum.OkToLoad;
		}

        /// <summary>
        /// Parses the subtype rules once per settings change, then lets the first rule that matches
        /// both airline and subtype decide. The bag passes only if one of its comma-separated
        /// exception codes equals that rule's code. With no matching rule, the bag passes.
        /// ActiveFlightData must be set, as ProcessTag ensures.
        /// </summary>
        private bool CheckBaggageSubType(string BaggageSubType, BELVERIXBagData bag)
        {
            if (BaggageSubtypes == null)
            {
                BaggageSubtypes = new List<BaggageSubtypeToExtensionData>();
                var subtypeSettings = BaggageSubtypeToExceptionData;
                if (!string.IsNullOrEmpty(subtypeSettings))
                {
                    // For example, "K1:P=A1,Q=B2|R=C3" yields (K1,P,A1), (K1,Q,B2) and
                    // (null,R,C3). Entries that do not split into exactly two parts on '=' are
                    // skipped, and only the first two ':' parts of a rule are read.
                    string[] PerAirlineRules = subtypeSettings.Split('|');
                    foreach (string Rule in PerAirlineRules)
                    {
                        string[] RuleParts = Rule.Split(':');
                        string RuleAirline = RuleParts.Length == 1 ? null : RuleParts[0];
                        foreach (string SubTypeData in (RuleParts.Length == 1 ? RuleParts[0] : RuleParts[1]).Split(','))
                        {
                            string[] SubTypeParts = SubTypeData.Split('=');
                            if (SubTypeParts.Length == 2)
                            {
                                BaggageSubtypes.Add(new BaggageSubtypeToExtensionData
                                    {
                                        Airline = RuleAirline,
                                        SubtypeMatch = SubTypeParts[0],
                                        ExceptionData = SubTypeParts[1]
                                    });
                            }
                        }

                    }
                    SysLog.Write(string.Format("Loaded {0} baggage subtypes from: {1}", BaggageSubtypes.Count, subtypeSettings));
                }
            }

            foreach(var SubType in BaggageSubtypes)
            {
                // StartsWith matching means a rule with an empty subtype, such as "=A1", applies
                // to every subtype. For example, location subtype "PRIO" with rule (null,P,A1)
                // passes a bag with "X9,A1" and rejects one with only "X9".
                if ((SubType.Airline == null || ActiveFlightData.Flight.StartsWith(SubType.Airline, StringComparison.InvariantCultureIgnoreCase))
                    && BaggageSubType.StartsWith(SubType.SubtypeMatch, StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (string Exception in (bag.ExceptionData ?? "").Split(','))
                    {
                        if (Exception.Equals(SubType.ExceptionData, StringComparison.InvariantCultureIgnoreCase))
                            return true;
                    }                                
                    return false;

                } 
            }            
                            
            return true;
        }

		#endregion

		#region Toplevel Properties

		/// <summary>
		/// Each counter scans the whole Bags list on every read; UpdateBagsList and ProcessTag
		/// raise their notifications.
		/// </summary>
		public int BagsToLoad
		{
			get { return Bags.Count(b => b.State == BagStateEnum.LoadAllowed); }
		}

		public int BagsLoaded
		{
			get { return Bags.Count(b => b.State == BagStateEnum.Loaded); }
		}

		public int BagsTotal
		{
			get { return Bags.Count(b => b.State == BagStateEnum.Loaded || b.State == BagStateEnum.LoadAllowed); }
		}

		/// <summary>
		/// On arrivals, bags still LoadAllowed or Loaded and not deleted are waiting to come off;
		/// on departures, only bags flagged RequestUnload are.
		/// </summary>
		public int BagsToUnload
		{
			get
			{
				if (ActiveFlightData != null && ActiveFlightData.IsArrival) {
					return Bags.Count(b => (b.State == BagStateEnum.LoadAllowed || b.State == BagStateEnum.Loaded) && b.IsDeleted == false);
				} 
				return Bags.Count(b => b.State == BagStateEnum.RequestUnload);
			}
		}

        /// <summary>
        /// With no current location, this counts loaded bags without a location; otherwise it
        /// counts loaded bags whose LocationId equals the location's Id. BagAllowedForLocation uses
        /// this count for MaxCount.
        /// </summary>
        public int BagsLoadedInCurrentLocation
        {
            get
            {
                int LoadedCount = 0;
                foreach (var bag in Bags)
                {
                    if (bag.State == BagStateEnum.Loaded && ((CurrentLoadLocation == null && (bag.LocationId == null)) || (CurrentLoadLocation != null && CurrentLoadLocation.Id == bag.LocationId)))
                        LoadedCount++;
                }
                return LoadedCount;
            }
        }

        /// <summary>
        /// Reads the persistent queue created in Connect, so it cannot be read before Connect.
        /// </summary>
        public int MsgQueueCount
        {
            get
            {
                return pMsgQueue.Count;
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// The control whose thread receives callbacks, list changes and property notifications.
        /// ActivateFlight treats null as not initialized.
        /// </summary>
        private Control parent;
		private bool IsRunning;
		private System.Threading.Thread worker;
		/// <summary>
		/// One level for each WorkPriorities constant, WorkPriorities.Count in all.
		/// </summary>
		private PriorityQueue<ScannerWorkItem> WorkItems = new PriorityQueue<ScannerWorkItem>(WorkPriorities.Count);
		/// <summary>
		/// Persistent outbox of scanned bags, written by ProcessTag and drained by
		/// SendUpdatesToServerWorkItem.
		/// </summary>
		private PersistentMessageQueue<BELVERIXBagData> pMsgQueue;
		private BindingList<BELVERIXFlightData> _TodaysFlights = new BindingList<BELVERIXFlightData>();
		private TypedBindingList<BELVERIXBagData> _Bags = new TypedBindingList<BELVERIXBagData>("BagsList");
		private TypedBindingList<BELVERIXLocationData> _Locations = new TypedBindingList<BELVERIXLocationData>("LocationsList");
		#endregion
    }
}
