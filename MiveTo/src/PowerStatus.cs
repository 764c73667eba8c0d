using System.Runtime.InteropServices;

namespace MiveTo
{
    /// <summary>
    /// The native SYSTEM_POWER_STATUS_EX layout that GetSystemPowerStatusEx fills; a percentage
    /// of 255 means unknown.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEM_POWER_STATUS_EX
    {
        public byte ACLineStatus;
        public byte BatteryFlag;
        public byte BatteryLifePercent;
        public byte Reserved1;
        public uint BatteryLifeTime;
        public uint BatteryFullLifeTime;
        public byte Reserved2;
        public byte BackupBatteryFlag;
        public byte BackupBatteryLifePercent;
        public byte Reserved3;
        public uint BackupBatteryLifeTime;
        public uint BackupBatteryFullLifeTime;
    }

    public class PowerStatus
    {
        [DllImport("coredll.dll")]
        private static extern int GetSystemPowerStatusEx(out SYSTEM_POWER_STATUS_EX pstatus, bool fUpdate);

        /// <summary>
        /// With update set, the battery driver is read again instead of its cached values.
        /// </summary>
        public static SYSTEM_POWER_STATUS_EX GetPowerStatusEx(bool update)
        {
            SYSTEM_POWER_STATUS_EX status;
            GetSystemPowerStatusEx(out status, update);
            return status;
        }
    }
}
