// Stand-in for the handheld's platform and its barcode reader: while the reader is started,
// each line typed on the program's standard input is raised as one scan.
using System;
using System.IO;
using System.Threading;
using MiveTo.PlatformInterface;

namespace MiveTo.ConsolePlatform
{
    public class ConsoleBarcodePlatform : IPlatform
    {
        private Thread reader;

        public event EventHandler<BarcodeReadEventArgs> BarcodeRead;

        public string PersistentStoragePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Soltetia", "BELVERIX"); }
        }

        public bool IsStarted { get; private set; }

        public void StartBarcodeReader()
        {
            IsStarted = true;
            if (reader != null) return;
            reader = new Thread(ReadLines) { IsBackground = true, Name = "ConsoleBarcodeReader" };
            reader.Start();
        }

        public void StopBarcodeReader()
        {
            IsStarted = false;
        }

        // The trigger: lines are read whenever they come, so there is nothing to start or stop.
        public void StartScan()
        {
        }

        public void StopScan()
        {
        }

        private void ReadLines()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                EventHandler<BarcodeReadEventArgs> handler = BarcodeRead;
                if (IsStarted && handler != null && line.Length > 0)
                    handler(this, new BarcodeReadEventArgs(line, 0, 0));
            }
        }
    }
}
