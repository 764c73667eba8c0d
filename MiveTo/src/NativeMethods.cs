using System.Runtime.InteropServices;
using System.Text;

namespace MiveTo
{
    public class NativeMethods
    {
        private const int SPI_GETOEMINFO = 258;

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        private static extern int SystemParametersInfo(int uiAction, int uiParam, StringBuilder pvParam, int fWinIni);

        /// <summary>
        /// The device maker's description of the device, or "" when it has none.
        /// </summary>
        public static string GetOEMInfo()
        {
            StringBuilder oemInfo = new StringBuilder(256);
            if (SystemParametersInfo(SPI_GETOEMINFO, oemInfo.Capacity, oemInfo, 0) == 0)
                return "";
            return oemInfo.ToString();
        }
    }
}
