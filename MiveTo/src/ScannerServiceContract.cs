//------------------------------------------------------------------------------
// The scanner service contract: the messages of IScannerService and the data they carry,
// in the form of a generated proxy (XmlSerializer, SOAP 1.1 document/wrapped).
//------------------------------------------------------------------------------

namespace MiveTo {
    using System.Xml.Serialization;

    public interface IScannerService {
    }

    [XmlRoot(ElementName="Login", Namespace="http://tempuri.org/")]
    public partial class LoginRequest {
        /// <summary>
        /// XmlSerializer turns each field name into an XML element name, so casing such as userName
        /// is part of the message, and renaming a field changes what the service receives. The
        /// fields are placed in the namespace given by XmlRoot, because they name no namespace of
        /// their own.
        /// </summary>
        public string DeviceName;
        public string Version;
        public string userName;
        public string Password;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object when reading;
        /// the other constructor fills every field for sending.
        /// </summary>
        public LoginRequest() {
        }

        public LoginRequest(string DeviceName, string Version, string userName, string Password) {
            this.DeviceName = DeviceName;
            this.Version = Version;
            this.userName = userName;
            this.Password = Password;
        }
    }

    [XmlRoot(ElementName="LoginResponse", Namespace="http://tempuri.org/")]
    public partial class LoginResponse {
        /// <summary>
        /// Carries the login result as one string and, unlike most responses below, has no
        /// SecurityToken element.
        /// </summary>
        public string LoginResult;
    }

    [XmlRoot(ElementName="Logout", Namespace="http://tempuri.org/")]
    public partial class LogoutRequest {
        /// <summary>
        /// Logout sends only the token, and its response class has no members, so nothing is read
        /// from the reply.
        /// </summary>
        public string SecurityToken;

        public LogoutRequest() {
        }

        public LogoutRequest(string SecurityToken) {
            this.SecurityToken = SecurityToken;
        }
    }

    [XmlRoot(ElementName="LogoutResponse", Namespace="http://tempuri.org/")]
    public partial class LogoutResponse {
    }

    [XmlRoot(ElementName="GetTodaysFlights", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsRequest {
        public string SecurityToken;

        public GetTodaysFlightsRequest() {
        }

        public GetTodaysFlightsRequest(string SecurityToken) {
            this.SecurityToken = SecurityToken;
        }
    }

    [XmlRoot(ElementName="GetTodaysFlightsResponse", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsResponse {
        /// <summary>
        /// Written as a GetTodaysFlightsResult element that wraps one BELVERIXFlightData element
        /// per item. When the element is absent, the field stays null rather than becoming an empty
        /// array.
        /// </summary>
        public BELVERIXFlightData[] GetTodaysFlightsResult;
        /// <summary>
        /// Most responses carry a SecurityToken string beside the result; LoginResponse,
        /// LogoutResponse and GetAllowedUsersResponse do not.
        /// </summary>
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetBags", Namespace="http://tempuri.org/")]
    public partial class GetBagsRequest {
        public string SecurityToken;
        /// <summary>
        /// flight and DeptDate together identify the flight here, where the ByFlightId requests use
        /// flightId instead. DeptDate is written as an xs:dateTime, time of day included.
        /// </summary>
        public string flight;
        public System.DateTime DeptDate;
        /// <summary>
        /// Spelled UpdateId here and in GetLocationsByFlightIdRequest, but updateId in
        /// GetBagsByFlightIdRequest and GetSettingsRequest; each class must keep its own casing,
        /// since it becomes the element name.
        /// </summary>
        public long UpdateId;

        public GetBagsRequest() {
        }

        public GetBagsRequest(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            this.SecurityToken = SecurityToken;
            this.flight = flight;
            this.DeptDate = DeptDate;
            this.UpdateId = UpdateId;
        }
    }

    [XmlRoot(ElementName="GetBagsResponse", Namespace="http://tempuri.org/")]
    public partial class GetBagsResponse {
        public BELVERIXBagData[] GetBagsResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="UpdateBag", Namespace="http://tempuri.org/")]
    public partial class UpdateBagRequest {
        public string SecurityToken;
        /// <summary>
        /// The bag is written in full as a nested bag element, except for members whose
        /// XxxSpecified flag is false, which are left out.
        /// </summary>
        public BELVERIXBagData bag;
        public string flight;
        public System.DateTime DeptDate;

        public UpdateBagRequest() {
        }

        public UpdateBagRequest(string SecurityToken, BELVERIXBagData bag, string flight, System.DateTime DeptDate) {
            this.SecurityToken = SecurityToken;
            this.bag = bag;
            this.flight = flight;
            this.DeptDate = DeptDate;
        }
    }

    [XmlRoot(ElementName="UpdateBagResponse", Namespace="http://tempuri.org/")]
    public partial class UpdateBagResponse {
        /// <summary>
        /// UpdateBagResult is a separate BELVERIXBagData object, read from the reply.
        /// </summary>
        public BELVERIXBagData UpdateBagResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetAllowedUsers", Namespace="http://tempuri.org/")]
    public partial class GetAllowedUsersRequest {
        /// <summary>
        /// Sent without a token, so the request carries only DeviceName and Version.
        /// </summary>
        public string DeviceName;
        public string Version;

        public GetAllowedUsersRequest() {
        }

        public GetAllowedUsersRequest(string DeviceName, string Version) {
            this.DeviceName = DeviceName;
            this.Version = Version;
        }
    }

    [XmlRoot(ElementName="GetAllowedUsersResponse", Namespace="http://tempuri.org/")]
    public partial class GetAllowedUsersResponse {
        /// <summary>
        /// Users come back as a plain string array, with each item in its own string element inside
        /// GetAllowedUsersResult.
        /// </summary>
        public string[] GetAllowedUsersResult;
    }

    [XmlRoot(ElementName="GetLocations", Namespace="http://tempuri.org/")]
    public partial class GetLocationsRequest {
        public string SecurityToken;
        public string flight;
        public System.DateTime DeptDate;
        /// <summary>
        /// Same fields as GetBagsRequest; only the root element name differs.
        /// </summary>
        public long UpdateId;

        public GetLocationsRequest() {
        }

        public GetLocationsRequest(string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            this.SecurityToken = SecurityToken;
            this.flight = flight;
            this.DeptDate = DeptDate;
            this.UpdateId = UpdateId;
        }
    }

    [XmlRoot(ElementName="GetLocationsResponse", Namespace="http://tempuri.org/")]
    public partial class GetLocationsResponse {
        public BELVERIXLocationData[] GetLocationsResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="UpdateLocation", Namespace="http://tempuri.org/")]
    public partial class UpdateLocationRequest {
        public string SecurityToken;
        /// <summary>
        /// location is sent in full, and UpdateLocationResponse brings back only a token, with no
        /// location.
        /// </summary>
        public BELVERIXLocationData location;
        public string flight;
        public System.DateTime DeptDate;

        public UpdateLocationRequest() {
        }

        public UpdateLocationRequest(string SecurityToken, BELVERIXLocationData location, string flight, System.DateTime DeptDate) {
            this.SecurityToken = SecurityToken;
            this.location = location;
            this.flight = flight;
            this.DeptDate = DeptDate;
        }
    }

    [XmlRoot(ElementName="UpdateLocationResponse", Namespace="http://tempuri.org/")]
    public partial class UpdateLocationResponse {
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetSecuritySettings", Namespace="http://tempuri.org/")]
    public partial class GetSecuritySettingsRequest {
        public string SecurityToken;

        public GetSecuritySettingsRequest() {
        }

        public GetSecuritySettingsRequest(string SecurityToken) {
            this.SecurityToken = SecurityToken;
        }
    }

    [XmlRoot(ElementName="GetSecuritySettingsResponse", Namespace="http://tempuri.org/")]
    public partial class GetSecuritySettingsResponse {
        /// <summary>
        /// Security settings arrive as pairs of a string key and a boolean value.
        /// </summary>
        public KeyValuePairOfstringboolean[] GetSecuritySettingsResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetFlightReport", Namespace="http://tempuri.org/")]
    public partial class GetFlightReportRequest {
        public string SecurityToken;
        /// <summary>
        /// reportName and parameter are passed through as plain strings, and the report comes back
        /// as one string in GetFlightReportResult.
        /// </summary>
        public string reportName;
        public string flight;
        public System.DateTime DeptDate;
        public string parameter;

        public GetFlightReportRequest() {
        }

        public GetFlightReportRequest(string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter) {
            this.SecurityToken = SecurityToken;
            this.reportName = reportName;
            this.flight = flight;
            this.DeptDate = DeptDate;
            this.parameter = parameter;
        }
    }

    [XmlRoot(ElementName="GetFlightReportResponse", Namespace="http://tempuri.org/")]
    public partial class GetFlightReportResponse {
        public string GetFlightReportResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetTodaysFlightsByType", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsByTypeRequest {
        public string SecurityToken;
        /// <summary>
        /// Because IsNullable is true, a null FlightType is written as an element marked xsi:nil
        /// instead of being left out; a value is written as the enum member's name.
        /// </summary>
        [XmlElement(IsNullable=true)] public BELVERIXFlightTypeEnum? FlightType;

        public GetTodaysFlightsByTypeRequest() {
        }

        public GetTodaysFlightsByTypeRequest(string SecurityToken, BELVERIXFlightTypeEnum? FlightType) {
            this.SecurityToken = SecurityToken;
            this.FlightType = FlightType;
        }
    }

    [XmlRoot(ElementName="GetTodaysFlightsByTypeResponse", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsByTypeResponse {
        public BELVERIXFlightData[] GetTodaysFlightsByTypeResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetBagsByFlightId", Namespace="http://tempuri.org/")]
    public partial class GetBagsByFlightIdRequest {
        public string SecurityToken;
        /// <summary>
        /// Identifies the flight by an int flightId instead of by flight and DeptDate.
        /// </summary>
        public int flightId;
        public long updateId;

        public GetBagsByFlightIdRequest() {
        }

        public GetBagsByFlightIdRequest(string SecurityToken, int flightId, long updateId) {
            this.SecurityToken = SecurityToken;
            this.flightId = flightId;
            this.updateId = updateId;
        }
    }

    [XmlRoot(ElementName="GetBagsByFlightIdResponse", Namespace="http://tempuri.org/")]
    public partial class GetBagsByFlightIdResponse {
        public BELVERIXBagData[] GetBagsByFlightIdResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="UpdateBagByFlightId", Namespace="http://tempuri.org/")]
    public partial class UpdateBagByFlightIdRequest {
        public string SecurityToken;
        /// <summary>
        /// Same bag payload as UpdateBagRequest, with the flight identified by flightId.
        /// </summary>
        public BELVERIXBagData bag;
        public int flightId;

        public UpdateBagByFlightIdRequest() {
        }

        public UpdateBagByFlightIdRequest(string SecurityToken, BELVERIXBagData bag, int flightId) {
            this.SecurityToken = SecurityToken;
            this.bag = bag;
            this.flightId = flightId;
        }
    }

    [XmlRoot(ElementName="UpdateBagByFlightIdResponse", Namespace="http://tempuri.org/")]
    public partial class UpdateBagByFlightIdResponse {
        public BELVERIXBagData UpdateBagByFlightIdResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetLocationsByFlightId", Namespace="http://tempuri.org/")]
    public partial class GetLocationsByFlightIdRequest {
        public string SecurityToken;
        public int flightId;
        public long UpdateId;

        public GetLocationsByFlightIdRequest() {
        }

        public GetLocationsByFlightIdRequest(string SecurityToken, int flightId, long UpdateId) {
            this.SecurityToken = SecurityToken;
            this.flightId = flightId;
            this.UpdateId = UpdateId;
        }
    }

    [XmlRoot(ElementName="GetLocationsByFlightIdResponse", Namespace="http://tempuri.org/")]
    public partial class GetLocationsByFlightIdResponse {
        public BELVERIXLocationData[] GetLocationsByFlightIdResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="UpdateLocationByFlightId", Namespace="http://tempuri.org/")]
    public partial class UpdateLocationByFlightIdRequest {
        public string SecurityToken;
        public BELVERIXLocationData location;
        public int flightId;

        public UpdateLocationByFlightIdRequest() {
        }

        public UpdateLocationByFlightIdRequest(string SecurityToken, BELVERIXLocationData location, int flightId) {
            this.SecurityToken = SecurityToken;
            this.location = location;
            this.flightId = flightId;
        }
    }

    [XmlRoot(ElementName="UpdateLocationByFlightIdResponse", Namespace="http://tempuri.org/")]
    public partial class UpdateLocationByFlightIdResponse {
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetSettings", Namespace="http://tempuri.org/")]
    public partial class GetSettingsRequest {
        public string SecurityToken;
        /// <summary>
        /// Besides the token, updateId is the only value sent; the settings come back as Name and
        /// Value string pairs.
        /// </summary>
        public long updateId;

        public GetSettingsRequest() {
        }

        public GetSettingsRequest(string SecurityToken, long updateId) {
            this.SecurityToken = SecurityToken;
            this.updateId = updateId;
        }
    }

    [XmlRoot(ElementName="GetSettingsResponse", Namespace="http://tempuri.org/")]
    public partial class GetSettingsResponse {
        public BELVERIXSettingData[] GetSettingsResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetBaggageSubTypes", Namespace="http://tempuri.org/")]
    public partial class GetBaggageSubTypesRequest {
        public string SecurityToken;
        /// <summary>
        /// airlineCode is the only value sent besides the token; each item returned carries
        /// Airline, Types as a single string, and IsEditable.
        /// </summary>
        public string airlineCode;

        public GetBaggageSubTypesRequest() {
        }

        public GetBaggageSubTypesRequest(string SecurityToken, string airlineCode) {
            this.SecurityToken = SecurityToken;
            this.airlineCode = airlineCode;
        }
    }

    [XmlRoot(ElementName="GetBaggageSubTypesResponse", Namespace="http://tempuri.org/")]
    public partial class GetBaggageSubTypesResponse {
        public BELVERIXBaggageSubTypeData[] GetBaggageSubTypesResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="GetTodaysFlightsFromULD", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsFromULDRequest {
        public string SecurityToken;
        /// <summary>
        /// Combines a nullable FlightType, written as in GetTodaysFlightsByTypeRequest, with a ULD
        /// number string; a null ULDNr is left out of the message.
        /// </summary>
        [XmlElement(IsNullable=true)] public BELVERIXFlightTypeEnum? FlightType;
        public string ULDNr;

        public GetTodaysFlightsFromULDRequest() {
        }

        public GetTodaysFlightsFromULDRequest(string SecurityToken, BELVERIXFlightTypeEnum? FlightType, string ULDNr) {
            this.SecurityToken = SecurityToken;
            this.FlightType = FlightType;
            this.ULDNr = ULDNr;
        }
    }

    [XmlRoot(ElementName="GetTodaysFlightsFromULDResponse", Namespace="http://tempuri.org/")]
    public partial class GetTodaysFlightsFromULDResponse {
        public BELVERIXFlightData[] GetTodaysFlightsFromULDResult;
        public string SecurityToken;
    }

    [XmlRoot(ElementName="DeleteLocation", Namespace="http://tempuri.org/")]
    public partial class DeleteLocationRequest {
        public string SecurityToken;
        public BELVERIXLocationData location;
        /// <summary>
        /// UnloadBags is a plain bool with no Specified flag, so it is always written and false is
        /// sent explicitly.
        /// </summary>
        public bool UnloadBags;

        public DeleteLocationRequest() {
        }

        public DeleteLocationRequest(string SecurityToken, BELVERIXLocationData location, bool UnloadBags) {
            this.SecurityToken = SecurityToken;
            this.location = location;
            this.UnloadBags = UnloadBags;
        }
    }

    [XmlRoot(ElementName="DeleteLocationResponse", Namespace="http://tempuri.org/")]
    public partial class DeleteLocationResponse {
        public string SecurityToken;
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BELVERIXFlightData {
        /// <summary>
        /// Every setter stores the value and then calls RaisePropertyChanged with the property
        /// name, without checking whether the value changed. Each assignment therefore raises it,
        /// including the ones XmlSerializer makes while reading.
        /// </summary>
        private int idField;
        private string flightField;
        private System.DateTime deptDateField;
        private string originField;
        private string destinationField;
        private bool isArrivalField;
        /// <summary>
        /// State and LoadingMode are written as the names of their enum members. This class has no
        /// Specified flags, so all of its members are always written.
        /// </summary>
        private FlightStateEnum stateField;
        private FlightLoadingModeEnum loadingModeField;

        public int Id {
            get { return this.idField; }
            set { this.idField = value; this.RaisePropertyChanged("Id"); }
        }

        public string Flight {
            get { return this.flightField; }
            set { this.flightField = value; this.RaisePropertyChanged("Flight"); }
        }

        public System.DateTime DeptDate {
            get { return this.deptDateField; }
            set { this.deptDateField = value; this.RaisePropertyChanged("DeptDate"); }
        }

        public string Origin {
            get { return this.originField; }
            set { this.originField = value; this.RaisePropertyChanged("Origin"); }
        }

        public string Destination {
            get { return this.destinationField; }
            set { this.destinationField = value; this.RaisePropertyChanged("Destination"); }
        }

        public bool IsArrival {
            get { return this.isArrivalField; }
            set { this.isArrivalField = value; this.RaisePropertyChanged("IsArrival"); }
        }

        public FlightStateEnum State {
            get { return this.stateField; }
            set { this.stateField = value; this.RaisePropertyChanged("State"); }
        }

        public FlightLoadingModeEnum LoadingMode {
            get { return this.loadingModeField; }
            set { this.loadingModeField = value; this.RaisePropertyChanged("LoadingMode"); }
        }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BELVERIXBagData {
        private int idField;
        private int flightIdField;
        private string tagNrField;
        private BagStateEnum stateField;
        private int? locationIdField;
        private string loadDataField;
        /// <summary>
        /// Members without a Specified flag, such as TagNr, Destination, BaggageSource and
        /// ScannedBy, are always written, except that string members are left out while null.
        /// </summary>
        private string destinationField;
        private string lastOnwardField;
        private string baggageClassField;
        private string exceptionDataField;
        private BaggageSourceEnum baggageSourceField;
        private bool? fromSafeCityField;
        private bool securityCheckedField;
        private string scannerIdField;
        private System.DateTime scanTimeField;
        private string scannedByField;
        private long updateVersionField;
        private bool isDeletedField;

        public int Id {
            get { return this.idField; }
            set { this.idField = value; this.RaisePropertyChanged("Id"); }
        }

        /// <summary>
        /// XmlSerializer checks each XxxSpecified partner: when it is false the element is left out
        /// on writing, and when the element is present on reading the flag is set to true. These
        /// flags are auto-properties that start false and that no setter touches, so an assigned Id
        /// is not sent until IdSpecified is also set.
        /// </summary>
        [XmlIgnore]
        public bool IdSpecified { get; set; }

        public int FlightId {
            get { return this.flightIdField; }
            set { this.flightIdField = value; this.RaisePropertyChanged("FlightId"); }
        }

        [XmlIgnore]
        public bool FlightIdSpecified { get; set; }

        public string TagNr {
            get { return this.tagNrField; }
            set { this.tagNrField = value; this.RaisePropertyChanged("TagNr"); }
        }

        public BagStateEnum State {
            get { return this.stateField; }
            set { this.stateField = value; this.RaisePropertyChanged("State"); }
        }

        [XmlIgnore]
        public bool StateSpecified { get; set; }

        /// <summary>
        /// LocationId has both IsNullable and a Specified flag. With LocationIdSpecified false
        /// nothing is written; with it true, a null value is written as xsi:nil.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public int? LocationId {
            get { return this.locationIdField; }
            set { this.locationIdField = value; this.RaisePropertyChanged("LocationId"); }
        }

        [XmlIgnore]
        public bool LocationIdSpecified { get; set; }

        public string LoadData {
            get { return this.loadDataField; }
            set { this.loadDataField = value; this.RaisePropertyChanged("LoadData"); }
        }

        public string Destination {
            get { return this.destinationField; }
            set { this.destinationField = value; this.RaisePropertyChanged("Destination"); }
        }

        public string LastOnward {
            get { return this.lastOnwardField; }
            set { this.lastOnwardField = value; this.RaisePropertyChanged("LastOnward"); }
        }

        public string BaggageClass {
            get { return this.baggageClassField; }
            set { this.baggageClassField = value; this.RaisePropertyChanged("BaggageClass"); }
        }

        public string ExceptionData {
            get { return this.exceptionDataField; }
            set { this.exceptionDataField = value; this.RaisePropertyChanged("ExceptionData"); }
        }

        public BaggageSourceEnum BaggageSource {
            get { return this.baggageSourceField; }
            set { this.baggageSourceField = value; this.RaisePropertyChanged("BaggageSource"); }
        }

        /// <summary>
        /// FromSafeCity has no Specified flag, so it is always written, with a null value written
        /// as xsi:nil.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public bool? FromSafeCity {
            get { return this.fromSafeCityField; }
            set { this.fromSafeCityField = value; this.RaisePropertyChanged("FromSafeCity"); }
        }

        public bool SecurityChecked {
            get { return this.securityCheckedField; }
            set { this.securityCheckedField = value; this.RaisePropertyChanged("SecurityChecked"); }
        }

        [XmlIgnore]
        public bool SecurityCheckedSpecified { get; set; }

        public string ScannerId {
            get { return this.scannerIdField; }
            set { this.scannerIdField = value; this.RaisePropertyChanged("ScannerId"); }
        }

        /// <summary>
        /// ScanTime is written only when ScanTimeSpecified is true; until then its default of
        /// DateTime.MinValue is not sent.
        /// </summary>
        public System.DateTime ScanTime {
            get { return this.scanTimeField; }
            set { this.scanTimeField = value; this.RaisePropertyChanged("ScanTime"); }
        }

        [XmlIgnore]
        public bool ScanTimeSpecified { get; set; }

        public string ScannedBy {
            get { return this.scannedByField; }
            set { this.scannedByField = value; this.RaisePropertyChanged("ScannedBy"); }
        }

        public long UpdateVersion {
            get { return this.updateVersionField; }
            set { this.updateVersionField = value; this.RaisePropertyChanged("UpdateVersion"); }
        }

        [XmlIgnore]
        public bool UpdateVersionSpecified { get; set; }

        public bool IsDeleted {
            get { return this.isDeletedField; }
            set { this.isDeletedField = value; this.RaisePropertyChanged("IsDeleted"); }
        }

        [XmlIgnore]
        public bool IsDeletedSpecified { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BELVERIXLocationData {
        /// <summary>
        /// Uses the same Specified scheme as BELVERIXBagData, except that Id has no flag and is
        /// always written, so a new location is sent with whatever Id it holds, 0 by default.
        /// </summary>
        private int idField;
        private LocationTypeEnum locationTypeField;
        private string uLDNrField;
        private string compartmentNrField;
        private string destinationField;
        private string classesField;
        private BaggageTypeEnum baggageTypeField;
        private string baggageSubTypeField;
        /// <summary>
        /// MaxCount is a short? and MaxWeight an int?. Each is written only when its Specified flag
        /// is set, and then as xsi:nil when null.
        /// </summary>
        private short? maxCountField;
        private int? maxWeightField;
        /// <summary>
        /// State is a plain int here, whereas the flight and bag State members are enums.
        /// </summary>
        private int stateField;
        private string commentField;
        private long updateVersionField;
        private bool isDeletedField;

        public int Id {
            get { return this.idField; }
            set { this.idField = value; this.RaisePropertyChanged("Id"); }
        }

        public LocationTypeEnum LocationType {
            get { return this.locationTypeField; }
            set { this.locationTypeField = value; this.RaisePropertyChanged("LocationType"); }
        }

        [XmlIgnore]
        public bool LocationTypeSpecified { get; set; }

        public string ULDNr {
            get { return this.uLDNrField; }
            set { this.uLDNrField = value; this.RaisePropertyChanged("ULDNr"); }
        }

        public string CompartmentNr {
            get { return this.compartmentNrField; }
            set { this.compartmentNrField = value; this.RaisePropertyChanged("CompartmentNr"); }
        }

        public string Destination {
            get { return this.destinationField; }
            set { this.destinationField = value; this.RaisePropertyChanged("Destination"); }
        }

        public string Classes {
            get { return this.classesField; }
            set { this.classesField = value; this.RaisePropertyChanged("Classes"); }
        }

        public BaggageTypeEnum BaggageType {
            get { return this.baggageTypeField; }
            set { this.baggageTypeField = value; this.RaisePropertyChanged("BaggageType"); }
        }

        [XmlIgnore]
        public bool BaggageTypeSpecified { get; set; }

        public string BaggageSubType {
            get { return this.baggageSubTypeField; }
            set { this.baggageSubTypeField = value; this.RaisePropertyChanged("BaggageSubType"); }
        }

        [XmlElement(IsNullable=true)]
        public short? MaxCount {
            get { return this.maxCountField; }
            set { this.maxCountField = value; this.RaisePropertyChanged("MaxCount"); }
        }

        [XmlIgnore]
        public bool MaxCountSpecified { get; set; }

        [XmlElement(IsNullable=true)]
        public int? MaxWeight {
            get { return this.maxWeightField; }
            set { this.maxWeightField = value; this.RaisePropertyChanged("MaxWeight"); }
        }

        [XmlIgnore]
        public bool MaxWeightSpecified { get; set; }

        public int State {
            get { return this.stateField; }
            set { this.stateField = value; this.RaisePropertyChanged("State"); }
        }

        [XmlIgnore]
        public bool StateSpecified { get; set; }

        public string Comment {
            get { return this.commentField; }
            set { this.commentField = value; this.RaisePropertyChanged("Comment"); }
        }

        public long UpdateVersion {
            get { return this.updateVersionField; }
            set { this.updateVersionField = value; this.RaisePropertyChanged("UpdateVersion"); }
        }

        [XmlIgnore]
        public bool UpdateVersionSpecified { get; set; }

        public bool IsDeleted {
            get { return this.isDeletedField; }
            set { this.isDeletedField = value; this.RaisePropertyChanged("IsDeleted"); }
        }

        [XmlIgnore]
        public bool IsDeletedSpecified { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BELVERIXSettingData {
        /// <summary>
        /// The setters of these three classes raise no change notification, unlike those of the
        /// classes above.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BELVERIXBaggageSubTypeData {
        public string Airline { get; set; }
        public string Types { get; set; }
        public bool IsEditable { get; set; }
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public partial class KeyValuePairOfstringboolean {
        /// <summary>
        /// The lowercase names key and value are the element names of each pair.
        /// </summary>
        public string key { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// Enum members are written by name, so a member's spelling, such as ExtaSecure below, is the
    /// value the service receives. The numbering from 0 in declaration order is never sent.
    /// </summary>
    [XmlType(Namespace="http://tempuri.org/")]
    public enum BELVERIXFlightTypeEnum {
        Departure,
        Arrival
    }

    /// <summary>
    /// None is member 0, so it is the value of an unset FlightStateEnum field.
    /// </summary>
    [XmlType(Namespace="http://tempuri.org/")]
    public enum FlightStateEnum {
        None,
        Open,
        ReadyToClose,
        Closed,
        Departed
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public enum FlightLoadingModeEnum {
        None,
        LoadAll,
        ExtaSecure
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public enum BagStateEnum {
        None,
        LoadAllowed,
        Loaded,
        RequestUnload,
        Unloaded
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public enum BaggageSourceEnum {
        None,
        Transfer
    }

    [XmlType(Namespace="http://tempuri.org/")]
    public enum BaggageTypeEnum {
        None,
        Mixed,
        Terminating,
        ShortConnection,
        Transfer
    }

    /// <summary>
    /// BagTag is member 0, so a new BELVERIXLocationData starts as BagTag, and its LocationType is
    /// sent only once LocationTypeSpecified is set.
    /// </summary>
    [XmlType(Namespace="http://tempuri.org/")]
    public enum LocationTypeEnum {
        BagTag,
        ULD
    }
}
