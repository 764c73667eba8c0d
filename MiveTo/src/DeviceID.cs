using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MiveTo
{
    public class DeviceID
    {
        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID(byte[] appData, int cbApplictionData, int dwDeviceIDVersion, byte[] deviceIDOuput, ref int pcbDeviceIDOutput);

        /// <summary>
        /// The device's unique id for this application as a hex string: the same device gives
        /// other applications (other appData) other ids.
        /// </summary>
        public static string GetDeviceIDString(string appData)
        {
            byte[] appDataBytes = Encoding.ASCII.GetBytes(appData);
            byte[] deviceId = new byte[20];
            int length = deviceId.Length;
            if (GetDeviceUniqueID(appDataBytes, appDataBytes.Length, 1, deviceId, ref length) != 0)
                throw new ScannerServiceException("GetDeviceUniqueID failed");
            return BitConverter.ToString(deviceId, 0, length).Replace("-", "");
        }
    }
}
