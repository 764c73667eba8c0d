namespace MiveTo {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ScannerServiceClient : Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>, IScannerService {
        
        public ScannerServiceClient() : 
                this(ScannerServiceClient.CreateDefaultBinding(), ScannerServiceClient.EndpointAddress) {
        }
        
        public ScannerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
            this.addProtectionRequirements(binding);
        }
        
        // Original signature: LoginResponse Login(LoginRequest request)
        private LoginResponse Login(LoginRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/Login";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/LoginResponse";
            inv.ResponseIsWrapped = true;
             LoginResponse retValue = Invoke<LoginRequest, LoginResponse>(inv, request); 
            return retValue;
        }
        
        public string Login(string DeviceName, string Version, string userName, string Password) {
            LoginRequest inValue = new LoginRequest(DeviceName, Version, userName, Password);
            LoginResponse retVal = Login(inValue);
            return retVal.LoginResult;
        }
        
        // Original signature: LogoutResponse Logout(LogoutRequest request)
        private LogoutResponse Logout(LogoutRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/Logout";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/LogoutResponse";
            inv.ResponseIsWrapped = true;
            LogoutResponse retValue = Invoke<LogoutRequest, LogoutResponse>(inv, request); 
            return retValue;
        }
        
        public void Logout(string SecurityToken) {
            LogoutRequest inValue = new LogoutRequest(SecurityToken);
            Logout(inValue);
        }
        
        // Original signature: GetTodaysFlightsResponse GetTodaysFlights(GetTodaysFlightsRequest request)
        private GetTodaysFlightsResponse GetTodaysFlights(GetTodaysFlightsRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetTodaysFlights";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetTodaysFlightsResponse";
            inv.ResponseIsWrapped = true;
            GetTodaysFlightsResponse retValue = Invoke<GetTodaysFlightsRequest, GetTodaysFlightsResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXFlightData[] GetTodaysFlights(ref string SecurityToken) {
            GetTodaysFlightsRequest inValue = new GetTodaysFlightsRequest(SecurityToken);
            GetTodaysFlightsResponse retVal = GetTodaysFlights(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetTodaysFlightsResult;
        }
        
        // Original signature: GetBagsResponse GetBags(GetBagsRequest request)
        private GetBagsResponse GetBags(GetBagsRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetBags";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetBagsResponse";
            inv.ResponseIsWrapped = true;
            GetBagsResponse retValue = Invoke<GetBagsRequest, GetBagsResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXBagData[] GetBags(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            GetBagsRequest inValue = new GetBagsRequest(SecurityToken, flight, DeptDate, UpdateId);
            GetBagsResponse retVal = GetBags(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetBagsResult;
        }
        
        // Original signature: UpdateBagResponse UpdateBag(UpdateBagRequest request)
        private UpdateBagResponse UpdateBag(UpdateBagRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/UpdateBag";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/UpdateBagResponse";
            inv.ResponseIsWrapped = true;
            UpdateBagResponse retValue = Invoke<UpdateBagRequest, UpdateBagResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXBagData UpdateBag(ref string SecurityToken, BELVERIXBagData bag, string flight, System.DateTime DeptDate) {
            UpdateBagRequest inValue = new UpdateBagRequest(SecurityToken, bag, flight, DeptDate);
            UpdateBagResponse retVal = UpdateBag(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.UpdateBagResult;
        }
        
        // Original signature: GetAllowedUsersResponse GetAllowedUsers(GetAllowedUsersRequest request)
        private GetAllowedUsersResponse GetAllowedUsers(GetAllowedUsersRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetAllowedUsers";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetAllowedUsersResponse";
            inv.ResponseIsWrapped = true;
            GetAllowedUsersResponse retValue = Invoke<GetAllowedUsersRequest, GetAllowedUsersResponse>(inv, request); 
            return retValue;
        }
        
        public string[] GetAllowedUsers(string DeviceName, string Version) {
            GetAllowedUsersRequest inValue = new GetAllowedUsersRequest(DeviceName, Version);
            GetAllowedUsersResponse retVal = GetAllowedUsers(inValue);
            return retVal.GetAllowedUsersResult;
        }
        
        // Original signature: GetLocationsResponse GetLocations(GetLocationsRequest request)
        private GetLocationsResponse GetLocations(GetLocationsRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetLocations";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetLocationsResponse";
            inv.ResponseIsWrapped = true;
            GetLocationsResponse retValue = Invoke<GetLocationsRequest, GetLocationsResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXLocationData[] GetLocations(ref string SecurityToken, string flight, System.DateTime DeptDate, long UpdateId) {
            GetLocationsRequest inValue = new GetLocationsRequest(SecurityToken, flight, DeptDate, UpdateId);
            GetLocationsResponse retVal = GetLocations(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetLocationsResult;
        }
        
        // Original signature: UpdateLocationResponse UpdateLocation(UpdateLocationRequest request)
        private UpdateLocationResponse UpdateLocation(UpdateLocationRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/UpdateLocation";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/UpdateLocationResponse";
            inv.ResponseIsWrapped = true;
            UpdateLocationResponse retValue = Invoke<UpdateLocationRequest, UpdateLocationResponse>(inv, request); 
            return retValue;
        }
        
        public void UpdateLocation(ref string SecurityToken, BELVERIXLocationData location, string flight, System.DateTime DeptDate) {
            UpdateLocationRequest inValue = new UpdateLocationRequest(SecurityToken, location, flight, DeptDate);
            UpdateLocationResponse retVal = UpdateLocation(inValue);
            SecurityToken = retVal.SecurityToken;
        }
        
        // Original signature: GetSecuritySettingsResponse GetSecuritySettings(GetSecuritySettingsRequest request)
        private GetSecuritySettingsResponse GetSecuritySettings(GetSecuritySettingsRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetSecuritySettings";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetSecuritySettingsResponse";
            inv.ResponseIsWrapped = true;
            GetSecuritySettingsResponse retValue = Invoke<GetSecuritySettingsRequest, GetSecuritySettingsResponse>(inv, request); 
            return retValue;
        }
        
        public KeyValuePairOfstringboolean[] GetSecuritySettings(ref string SecurityToken) {
            GetSecuritySettingsRequest inValue = new GetSecuritySettingsRequest(SecurityToken);
            GetSecuritySettingsResponse retVal = GetSecuritySettings(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetSecuritySettingsResult;
        }
        
        // Original signature: GetFlightReportResponse GetFlightReport(GetFlightReportRequest request)
        private GetFlightReportResponse GetFlightReport(GetFlightReportRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetFlightReport";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetFlightReportResponse";
            inv.ResponseIsWrapped = true;
            GetFlightReportResponse retValue = Invoke<GetFlightReportRequest, GetFlightReportResponse>(inv, request); 
            return retValue;
        }
        
        public string GetFlightReport(ref string SecurityToken, string reportName, string flight, System.DateTime DeptDate, string parameter) {
            GetFlightReportRequest inValue = new GetFlightReportRequest(SecurityToken, reportName, flight, DeptDate, parameter);
            GetFlightReportResponse retVal = GetFlightReport(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetFlightReportResult;
        }
        
        // Original signature: GetTodaysFlightsByTypeResponse GetTodaysFlightsByType(GetTodaysFlightsByTypeRequest request)
        private GetTodaysFlightsByTypeResponse GetTodaysFlightsByType(GetTodaysFlightsByTypeRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetTodaysFlightsByType";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetTodaysFlightsByTypeResponse";
            inv.ResponseIsWrapped = true;
            GetTodaysFlightsByTypeResponse retValue = Invoke<GetTodaysFlightsByTypeRequest, GetTodaysFlightsByTypeResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXFlightData[] GetTodaysFlightsByType(ref string SecurityToken, BELVERIXFlightTypeEnum? FlightType) {
            GetTodaysFlightsByTypeRequest inValue = new GetTodaysFlightsByTypeRequest(SecurityToken, FlightType);
            GetTodaysFlightsByTypeResponse retVal = GetTodaysFlightsByType(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetTodaysFlightsByTypeResult;
        }
        
        // Original signature: GetBagsByFlightIdResponse GetBagsByFlightId(GetBagsByFlightIdRequest request)
        private GetBagsByFlightIdResponse GetBagsByFlightId(GetBagsByFlightIdRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetBagsByFlightId";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetBagsByFlightIdResponse";
            inv.ResponseIsWrapped = true;
            GetBagsByFlightIdResponse retValue = Invoke<GetBagsByFlightIdRequest, GetBagsByFlightIdResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXBagData[] GetBagsByFlightId(ref string SecurityToken, int flightId, long updateId) {
            GetBagsByFlightIdRequest inValue = new GetBagsByFlightIdRequest(SecurityToken, flightId, updateId);
            GetBagsByFlightIdResponse retVal = GetBagsByFlightId(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetBagsByFlightIdResult;
        }
        
        // Original signature: UpdateBagByFlightIdResponse UpdateBagByFlightId(UpdateBagByFlightIdRequest request)
        private UpdateBagByFlightIdResponse UpdateBagByFlightId(UpdateBagByFlightIdRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/UpdateBagByFlightId";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/UpdateBagByFlightIdResponse";
            inv.ResponseIsWrapped = true;
            UpdateBagByFlightIdResponse retValue = Invoke<UpdateBagByFlightIdRequest, UpdateBagByFlightIdResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXBagData UpdateBagByFlightId(ref string SecurityToken, BELVERIXBagData bag, int flightId) {
            UpdateBagByFlightIdRequest inValue = new UpdateBagByFlightIdRequest(SecurityToken, bag, flightId);
            UpdateBagByFlightIdResponse retVal = UpdateBagByFlightId(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.UpdateBagByFlightIdResult;
        }
        
        // Original signature: GetLocationsByFlightIdResponse GetLocationsByFlightId(GetLocationsByFlightIdRequest request)
        private GetLocationsByFlightIdResponse GetLocationsByFlightId(GetLocationsByFlightIdRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetLocationsByFlightId";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetLocationsByFlightIdResponse";
            inv.ResponseIsWrapped = true;
            GetLocationsByFlightIdResponse retValue = Invoke<GetLocationsByFlightIdRequest, GetLocationsByFlightIdResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXLocationData[] GetLocationsByFlightId(ref string SecurityToken, int flightId, long UpdateId) {
            GetLocationsByFlightIdRequest inValue = new GetLocationsByFlightIdRequest(SecurityToken, flightId, UpdateId);
            GetLocationsByFlightIdResponse retVal = GetLocationsByFlightId(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetLocationsByFlightIdResult;
        }
        
        // Original signature: UpdateLocationByFlightIdResponse UpdateLocationByFlightId(UpdateLocationByFlightIdRequest request)
        private UpdateLocationByFlightIdResponse UpdateLocationByFlightId(UpdateLocationByFlightIdRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/UpdateLocationByFlightId";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/UpdateLocationByFlightIdResponse";
            inv.ResponseIsWrapped = true;
            UpdateLocationByFlightIdResponse retValue = Invoke<UpdateLocationByFlightIdRequest, UpdateLocationByFlightIdResponse>(inv, request); 
            return retValue;
        }
        
        public void UpdateLocationByFlightId(ref string SecurityToken, BELVERIXLocationData location, int flightId) {
            UpdateLocationByFlightIdRequest inValue = new UpdateLocationByFlightIdRequest(SecurityToken, location, flightId);
            UpdateLocationByFlightIdResponse retVal = UpdateLocationByFlightId(inValue);
            SecurityToken = retVal.SecurityToken;
        }
        
        // Original signature: GetSettingsResponse GetSettings(GetSettingsRequest request)
        private GetSettingsResponse GetSettings(GetSettingsRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetSettings";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetSettingsResponse";
            inv.ResponseIsWrapped = true;
            GetSettingsResponse retValue = Invoke<GetSettingsRequest, GetSettingsResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXSettingData[] GetSettings(ref string SecurityToken, long updateId) {
            GetSettingsRequest inValue = new GetSettingsRequest(SecurityToken, updateId);
            GetSettingsResponse retVal = GetSettings(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetSettingsResult;
        }
        
        // Original signature: GetBaggageSubTypesResponse GetBaggageSubTypes(GetBaggageSubTypesRequest request)
        private GetBaggageSubTypesResponse GetBaggageSubTypes(GetBaggageSubTypesRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetBaggageSubTypes";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetBaggageSubTypesResponse";
            inv.ResponseIsWrapped = true;
            GetBaggageSubTypesResponse retValue = Invoke<GetBaggageSubTypesRequest, GetBaggageSubTypesResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXBaggageSubTypeData[] GetBaggageSubTypes(ref string SecurityToken, string airlineCode) {
            GetBaggageSubTypesRequest inValue = new GetBaggageSubTypesRequest(SecurityToken, airlineCode);
            GetBaggageSubTypesResponse retVal = GetBaggageSubTypes(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetBaggageSubTypesResult;
        }
        
        // Original signature: GetTodaysFlightsFromULDResponse GetTodaysFlightsFromULD(GetTodaysFlightsFromULDRequest request)
        private GetTodaysFlightsFromULDResponse GetTodaysFlightsFromULD(GetTodaysFlightsFromULDRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/GetTodaysFlightsFromULD";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/GetTodaysFlightsFromULDResponse";
            inv.ResponseIsWrapped = true;
            GetTodaysFlightsFromULDResponse retValue = Invoke<GetTodaysFlightsFromULDRequest, GetTodaysFlightsFromULDResponse>(inv, request); 
            return retValue;
        }
        
        public BELVERIXFlightData[] GetTodaysFlightsFromULD(ref string SecurityToken, BELVERIXFlightTypeEnum? FlightType, string ULDNr) {
            GetTodaysFlightsFromULDRequest inValue = new GetTodaysFlightsFromULDRequest(SecurityToken, FlightType, ULDNr);
            GetTodaysFlightsFromULDResponse retVal = GetTodaysFlightsFromULD(inValue);
            SecurityToken = retVal.SecurityToken;
            return retVal.GetTodaysFlightsFromULDResult;
        }
        
        // Original signature: DeleteLocationResponse DeleteLocation(DeleteLocationRequest request)
        private DeleteLocationResponse DeleteLocation(DeleteLocationRequest request) {
            Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo inv = new Microsoft.Tools.ServiceModel.CFClientBase<IScannerService>.CFInvokeInfo();
            inv.Action = "http://tempuri.org/IScannerService/DeleteLocation";
            inv.RequestIsWrapped = true;
            inv.ReplyAction = "http://tempuri.org/IScannerService/DeleteLocationResponse";
            inv.ResponseIsWrapped = true;
            DeleteLocationResponse retValue = Invoke<DeleteLocationRequest, DeleteLocationResponse>(inv, request); 
            return retValue;
        }
        
        public void DeleteLocation(ref string SecurityToken, BELVERIXLocationData location, bool UnloadBags) {
            DeleteLocationRequest inValue = new DeleteLocationRequest(SecurityToken, location, UnloadBags);
            DeleteLocationResponse retVal = DeleteLocation(inValue);
            SecurityToken = retVal.SecurityToken;
        }
        
        public static System.ServiceModel.Channels.Binding CreateDefaultBinding() {
            System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
            result.Elements.Add(new System.ServiceModel.Channels.TextMessageEncodingBindingElement(System.ServiceModel.Channels.MessageVersion.Soap11, System.Text.Encoding.UTF8));
            System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
            httpsBindingElement.RequireClientCertificate = false;
            result.Elements.Add(httpsBindingElement);
            return result;
        }
        
        public static System.ServiceModel.EndpointAddress EndpointAddress = new System.ServiceModel.EndpointAddress("https://baggage-server.example:8734/BaggageService/MessageHandler/ScannerService/");
        
        private void addProtectionRequirements(System.ServiceModel.Channels.Binding binding) {
            if ((IsSecureMessageBinding(binding) == false)) {
                return;
            }
            System.ServiceModel.Security.ChannelProtectionRequirements channelRequirements = new System.ServiceModel.Security.ChannelProtectionRequirements();
            ApplyProtection(@"http://tempuri.org/IScannerService/Login", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/Login", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/Logout", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/Logout", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlights", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlights", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBags", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBags", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBag", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBag", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetAllowedUsers", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetAllowedUsers", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetLocations", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetLocations", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocation", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocation", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetSecuritySettings", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetSecuritySettings", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetFlightReport", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetFlightReport", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsByType", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsByType", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsByFlightId", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsByFlightId", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagByFlightId", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagByFlightId", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsByFlightId", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsByFlightId", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationByFlightId", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationByFlightId", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetSettings", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetSettings", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBaggageSubTypes", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetBaggageSubTypes", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsFromULD", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsFromULD", channelRequirements.IncomingEncryptionParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/DeleteLocation", channelRequirements.IncomingSignatureParts, true);
            ApplyProtection(@"http://tempuri.org/IScannerService/DeleteLocation", channelRequirements.IncomingEncryptionParts, true);
            if ((binding.MessageVersion.Addressing == System.ServiceModel.Channels.AddressingVersion.None)) {
                ApplyProtection("*", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection("*", channelRequirements.OutgoingEncryptionParts, true);
            }
            else {
                ApplyProtection(@"http://tempuri.org/IScannerService/LoginResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/LoginResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/LogoutResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/LogoutResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetAllowedUsersResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetAllowedUsersResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetSecuritySettingsResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetSecuritySettingsResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetFlightReportResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetFlightReportResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsByTypeResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsByTypeResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsByFlightIdResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBagsByFlightIdResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagByFlightIdResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateBagByFlightIdResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsByFlightIdResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetLocationsByFlightIdResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationByFlightIdResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/UpdateLocationByFlightIdResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetSettingsResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetSettingsResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBaggageSubTypesResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetBaggageSubTypesResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsFromULDResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/GetTodaysFlightsFromULDResponse", channelRequirements.OutgoingEncryptionParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/DeleteLocationResponse", channelRequirements.OutgoingSignatureParts, true);
                ApplyProtection(@"http://tempuri.org/IScannerService/DeleteLocationResponse", channelRequirements.OutgoingEncryptionParts, true);
            }
            this.Parameters.Add(channelRequirements);
        }
    }
}
