using MiveTo.PlatformInterface;

namespace MiveTo
{
    /// <summary>
    /// A screen that takes the scans of the barcode reader while it is shown.
    /// </summary>
    public interface IBarcodeHandler
    {
        void BarcodeRead(object sender, BarcodeReadEventArgs bre);
    }
}
