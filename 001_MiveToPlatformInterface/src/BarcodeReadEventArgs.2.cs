using System;

namespace MiveTo.PlatformInterface
{
  public partial class BarcodeReadEventArgs : EventArgs
  {
    /// <summary>
    /// Stores values as given; a null buffer is kept without any check.
    /// </summary>
    public BarcodeReadEventArgs(string buffer, int Symbology, int SymbologyDetail)
    {
      strDataBuffer = buffer;
      // Parameters share member names, so "this." selects the member.
      this.Symbology = Symbology;
      this.SymbologyDetail = SymbologyDetail;
    }
  }
}
