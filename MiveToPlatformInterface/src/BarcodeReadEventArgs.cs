/*
 * Carries one barcode read to event handlers: the decoded text and two integer symbology codes,
 * copied unchanged from the constructor arguments.
 */
using System;

namespace MiveTo.PlatformInterface
{
    public partial class BarcodeReadEventArgs: System.EventArgs
    {
        public string strDataBuffer;
        public int Symbology;
        public int SymbologyDetail;

        /// <summary>
        /// Fields stay public and writable, so any handler can change them after construction.
        /// </summary>
        public BarcodeReadEventArgs(string buffer, int Symbology, int SymbologyDetail)
        {
            this.strDataBuffer = buffer;
            this.Symbology = Symbology;
            this.SymbologyDetail = SymbologyDetail;
        }
    }
}
