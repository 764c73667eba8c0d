using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace MiveTo
{
    /// <summary>
    /// What the screens need of the contract's data beyond the generated proxy: change
    /// notification for bound controls, and the texts that lists and headers show.
    /// </summary>
    public partial class BELVERIXFlightData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set by ScannerService when the flight is activated; not sent on the wire.
        /// </summary>
        [XmlIgnore]
        public BELVERIXBaggageSubTypeData[] BaggageSubTypesData { get; set; }

        public override string ToString()
        {
            return string.Format("{0}/{1}/{2}", Flight, AirlineDateTimeConverter.ToAirlineDate(DeptDate), Destination);
        }
    }

    public partial class BELVERIXBagData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The bag's location as the location list names it; null when it has none.
        /// </summary>
        [XmlIgnore]
        public string Location
        {
            get
            {
                BELVERIXLocationData location = LocationId == null ? null
                    : ScannerService.Current.Locations.FirstOrDefault(l => l.Id == LocationId.Value);
                return location == null ? null : location.ToString();
            }
        }

        public void RaiseLocationChanged()
        {
            RaisePropertyChanged("Location");
        }
    }

    public partial class BELVERIXLocationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// ULD number or compartment, then destination, classes and baggage type where set,
        /// e.g. "AKE12345KL/AMS/Y/Transfer".
        /// </summary>
        public override string ToString()
        {
            string name = LocationType == LocationTypeEnum.ULD && !string.IsNullOrEmpty(ULDNr) ? ULDNr : CompartmentNr;
            string type = BaggageType == BaggageTypeEnum.None ? null : BaggageType.ToString();
            return string.Join("/", new[] { name, Destination, Classes, type, BaggageSubType }.Where(s => !string.IsNullOrEmpty(s)).ToArray());
        }
    }
}
