/*
 * Restarts the application by asking Windows CE to launch the executable at a given time through
 * CeRunAppAtTime, then ending the current process.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace MiveTo
{
	public class RestartApplication
	{
		/// <summary>
		/// A class rather than a struct, so the instance is passed by reference and
		/// FileTimeToSystemTime can fill its fields in place.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SystemTime
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}

		[DllImport("CoreDLL.dll")]
		public static extern int CeRunAppAtTime(string application,
			SystemTime startTime);

		[DllImport("CoreDLL.dll")]
		public static extern int FileTimeToSystemTime(ref long lpFileTime,
			SystemTime lpSystemTime);

		[DllImport("CoreDLL.dll")]
		public static extern int FileTimeToLocalFileTime(ref long lpFileTime,
			ref long lpLocalFileTime);

		public static void RunAppAtTime(string applicationEvent, DateTime startTime)
		{
			long desiredTime = startTime.ToFileTime();
			long localTime = 0;
			SystemTime sysTime = new SystemTime();

			// ToFileTime yields UTC, so the file time is converted to local time before it is
			// split into the SystemTime fields.
			FileTimeToLocalFileTime(ref desiredTime, ref localTime);
			FileTimeToSystemTime(ref localTime, sysTime);
			CeRunAppAtTime(applicationEvent, sysTime);
		}
		public static void RunAppAtTime(string applicationEvent, TimeSpan timeDisplacement)
		{
			DateTime startTime = DateTime.Now + timeDisplacement;
			RunAppAtTime(applicationEvent, startTime);
		}

        public static void Restart() 
        {
            string applicationEvent = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            RestartApplication.RunAppAtTime(applicationEvent, new System.TimeSpan(0, 0, 11));
            // The launch is scheduled 11 seconds ahead first, because nothing in this process runs
            // after Kill.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
