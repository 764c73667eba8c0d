/*
 * Declares what a platform must supply: barcode reader and scan control, a storage path and a read
 * event.
 */
namespace MiveTo.PlatformInterface
{
	public interface IPlatform
	{
		  
		void   			StartBarcodeReader ();
		void   			StopBarcodeReader  ();
		string   PersistentStoragePath { get; }
		bool   IsStarted   {get;}
		void StartScan();
		    void StopScan();
		event System.EventHandler<BarcodeReadEventArgs> BarcodeRead;
		 }

}
