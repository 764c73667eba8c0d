using System;

#if DESIGN
using MiveTo.PlatformInterface;
#else
using System.Windows.Forms;
#endif

namespace MiveTo
{
    public partial class EditLocationControl : UserControl, IBarcodeHandler
    {
        bool IsArrival;
        BELVERIXLocationData locationData;

        public EditLocationControl(BELVERIXLocationData item)
        {
            IsArrival = ScannerService.Current.ActiveFlightData.IsArrival;

            locationData = item == null ?
            new BELVERIXLocationData()
            {
                LocationType = IsArrival ? LocationTypeEnum.ULD : LocationTypeEnum.BagTag,
                LocationTypeSpecified = true,
                ULDNr = "",
                Classes = "",
                CompartmentNr = "",
                Destination = "",
                BaggageType = BaggageTypeEnum.None,
                BaggageTypeSpecified = true,
                BaggageSubType = "",
            } : item;
            InitializeComponent();

            ULDNrCtrl.SelectedIndexChanged += ULDNrCtrl_SelectedIndexChanged;
            LoadData();
        }

        void ULDNrCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            BaggageTypeEnum b = BaggageTypeEnum.None;
            try
            {
                if (ULDNrCtrl.SelectedIndex >= 0)
                {
                    b = ((LocationAndBaggageType)ULDNrCtrl.SelectedItem).BaggageType;
                    BaggageTypeCtrl.SelectedIndex = (int)b;
                }
            }
            catch(Exception)
            {}
        }

        private void LoadData()
        {
            if (IsArrival)
            {
                LocationTypeCtrl.Visible = false;
                LocationTypeTitle.Visible = false;
                ULDNrTitle.Text = MiveTo.Properties.Resources.strLocation;
                ULDNrCtrl.DisplayMember = "Name";
                ULDNrCtrl.Items.Clear();
                string[] strings = ScannerService.Current.ArrivalUnloadLocations.Split(',');
                foreach (string s in strings)
                {
                    string[] x = s.Split('/');
                    BaggageTypeEnum b = BaggageTypeEnum.None;
                    if (x.Length > 1)
                    {
                        int t = "MTSX".IndexOf(x[1].ToUpper()) + 1;
                        b = (BaggageTypeEnum)t;
                    }
                    ULDNrCtrl.Items.Add(new LocationAndBaggageType { Name = x[0], BaggageType = b });
                }
            }

            if (locationData.ULDNr == null)
            {
                locationData.ULDNr = "";
            }
            if (locationData.CompartmentNr == null)
            {
                locationData.CompartmentNr = "";
            }
            if (locationData.Destination == null)
            {
                locationData.Destination = "";
            }
            if (locationData.Classes == null)
            {
                locationData.Classes = "";
            }
            if (locationData.BaggageSubType == null)
            {
                locationData.BaggageSubType = "";
            }
            if (locationData.Comment == null)
            {
                locationData.Comment = "";
            }

            ULDNrCtrl.DataBindings.Add("Text", locationData, "ULDNr");
            CompartmentCtrl.DataBindings.Add("Text", locationData, "CompartmentNr");
            DestinationCtrl.DataBindings.Add("Text", locationData, "Destination");
            ClassesCtrl.DataBindings.Add("Text", locationData, "Classes");

            MaxBagsCtrl.Text = locationData.MaxCount != null ? locationData.MaxCount.Value.ToString() : "";

            {
                foreach (System.Reflection.FieldInfo f in typeof(LocationTypeEnum).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                {
                    LocationTypeEnum i = (LocationTypeEnum)f.GetValue(null);
                    LocationTypeCtrl.Items.Add(i.ToString());
                    if (locationData.LocationTypeSpecified && locationData.LocationType == i)
                    {
                        LocationTypeCtrl.SelectedIndex = LocationTypeCtrl.Items.Count - 1;
                    }
                }
            }

            {
                foreach (System.Reflection.FieldInfo f in typeof(BaggageTypeEnum).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                {
                    BaggageTypeEnum i = (BaggageTypeEnum)f.GetValue(null);
                    BaggageTypeCtrl.Items.Add(i.ToString());
                    if (locationData.BaggageTypeSpecified && locationData.BaggageType == i)
                    {
                        BaggageTypeCtrl.SelectedIndex = BaggageTypeCtrl.Items.Count - 1;
                    }
                }
            }

            {
                bool bEditAllowed = true;

                try
                {
                    BELVERIXBaggageSubTypeData[] subTypeData = ScannerService.Current.ActiveFlightData.BaggageSubTypesData;
                    BaggageSubtypeCtrl.Items.Clear();
                    BaggageSubtypeCtrl.Items.Add("");
                    if (subTypeData != null)
                    {
                        foreach (BELVERIXBaggageSubTypeData t in subTypeData)
                        {
                            foreach (string s in t.Types.Split(','))
                            {
                                string s2 = s.Trim();
                                if (s2.Length > 0)
                                {
                                    BaggageSubtypeCtrl.Items.Add(s2);
                                }
                            }
                            bEditAllowed = t.IsEditable;
                        }
                    }
                    if (BaggageSubtypeCtrl.Items.Count <= 1)
                    {
                        bEditAllowed = true;
                    }
                }
                catch (ScannerServiceException sex)
                {
                    ResultCtrl.Text = sex.Message;
                }
                catch (Exception ex)
                {
                    ResultCtrl.Text = string.Format("System error:\r\n{0}", ex.Message);
                }
                BaggageSubtypeCtrl.DropDownStyle = bEditAllowed ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                BaggageSubtypeCtrl.DataBindings.Add("Text", locationData, "BaggageSubType");

                CommentCtrl.DataBindings.Add("Text", locationData, "Comment");
            }
        }

        private void FormatStringToNullableShort(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(short?))
            {
                return;
            }
            if (string.IsNullOrEmpty(e.Value as string))
            {
                e.Value = new short?();
                return;
            }
            e.Value = new short?(short.Parse((string)e.Value));
        }

        private void FormatNullableShortToString(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(string))
            {
                return;
            }
            if (e.Value is short?)
            {
                e.Value = ((short?)e.Value).HasValue ? ((short?)e.Value).Value.ToString() : "";
                return;
            }
            e.Value = "";
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                ResultCtrl.Text = "Sending update...";

                if (LocationTypeCtrl.SelectedIndex >= 0)
                {
                    locationData.LocationType = (LocationTypeEnum)(Enum.Parse(typeof(LocationTypeEnum), LocationTypeCtrl.SelectedItem as string, true));
                    locationData.LocationTypeSpecified = true;
                }

                if (BaggageTypeCtrl.SelectedIndex >= 0)
                {
                    locationData.BaggageType = (BaggageTypeEnum)(Enum.Parse(typeof(BaggageTypeEnum), BaggageTypeCtrl.SelectedItem as string, true));
                    locationData.BaggageTypeSpecified = true;
                }

                if (string.IsNullOrEmpty(MaxBagsCtrl.Text))
                {
                    locationData.MaxCount = new short?();
                }
                else
                {
                    try
                    {
                        locationData.MaxCount = new short?(short.Parse(MaxBagsCtrl.Text));
                    }
                    catch (Exception ex)
                    {
                        ResultCtrl.Text = string.Format("System error:\r\n{0}", ex.Message);
                        return;
                    }
                }
                locationData.MaxCountSpecified = true;

                if (!IsArrival)
                {
                    locationData.ULDNr = locationData.ULDNr.ToUpper();
                }
                locationData.Destination = locationData.Destination.ToUpper();
                locationData.Classes = locationData.Classes.ToUpper();
                locationData.CompartmentNr = locationData.CompartmentNr.ToUpper();

                EnableInput(false);
                ScannerService.Current.ProcessLocationUpdate(locationData, UpdateLocationCompleted);
            }
            catch (ScannerServiceException sex)
            {
                ResultCtrl.Text = sex.Message;
                EnableInput(true);
            }
            catch (Exception ex)
            {
                ResultCtrl.Text = string.Format("System error:\r\n{0}", ex.Message);
                EnableInput(true);
            }
        }

        private void UpdateLocationCompleted(object sender, Exception exception)
        {
            EnableInput(true);

            ResultCtrl.Text = "";

            if (exception == null)
            {
                MessageHandler.SendMessage(this, "CloseDialog");
            }
            else if (exception is Microsoft.Tools.ServiceModel.CFFaultException)
            {
                CFFaultExceptionEx ex = new CFFaultExceptionEx((Microsoft.Tools.ServiceModel.CFFaultException)exception);

                if (ex.FaultCode.Name == "Client.Authentication")
                {
                    MessageHandler.SendMessage(this, "MustLogin");
                }
                else
                {
                    ResultCtrl.Text = ex.Reason;
                }
            }
            else
            {
                ResultCtrl.Text = exception.Message;
            }
        }

        private void EnableInput(bool bEnable)
        {
            Cursor.Current = bEnable ? Cursors.Default : Cursors.WaitCursor;
            this.Enabled = bEnable;
        }

        #region IBarcodeHandler Members

        public void BarcodeRead(object sender, MiveTo.PlatformInterface.BarcodeReadEventArgs bre)
        {
            locationData.ULDNr = bre.strDataBuffer;
        }

        #endregion

        public class LocationAndBaggageType
        {
            public string Name { get; set; }
            public BaggageTypeEnum BaggageType { get; set; }
        }
    }
}
