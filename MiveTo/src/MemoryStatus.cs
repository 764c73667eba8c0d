/*
 * Fills the device's native memory status structure through the coredll GlobalMemoryStatus call
 * and returns it as a value.
 */
using System.Runtime.InteropServices;

namespace MiveTo
{
	public class MemoryStatus
	{
		[DllImport("coredll.dll")]
		private static extern void GlobalMemoryStatus(out MEMORYSTATUS lpBuffer);

		public struct MEMORYSTATUS 
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			public uint dwTotalPhys;
			public uint dwAvailPhys;
			public uint dwTotalPageFile;
			public uint dwAvailPageFile;
			public uint dwTotalVirtual;
			public uint dwAvailVirtual;
		}
			
		public static MEMORYSTATUS GetGlobalMemoryStatus() 
		{
			MEMORYSTATUS mstat = new MEMORYSTATUS();
			// dwLength is set to the structure's size before the call: 32 bytes for its eight uint
			// fields.
			mstat.dwLength = (uint) Marshal.SizeOf(mstat);
			GlobalMemoryStatus(out mstat);
			return mstat;
		}
	}
}
