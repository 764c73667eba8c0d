/*
 * Appends timestamped lines to a CSV log file, belverix.txt in the folder given to Initialize,
 * with all access serialised by one lock. Write does nothing until Initialize has set the path.
 * Before each append it rotates the file through CheckFileSize, and it retries briefly when the
 * file is busy. Every failure inside the loop is caught, so Write does not pass logging errors to
 * its caller.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace MiveTo
{
    public static class SysLog
    {
        /// <summary>
        /// At 2,097,152 bytes the log moves to belverix.txt.bak. Only one backup is kept, so the two
        /// files hold about 4 MB at most.
        /// </summary>
        static long maxFileSize = 2 * 1024 * 1024;
        private static object lockObject = new object();

        private static string RootDir;                          // logPath
        private static string logPathName;


        public static void Initialize(string config)
        {
            lock (lockObject)
            {
                RootDir = config;
                if (!Directory.Exists(RootDir))
                {
                    Directory.CreateDirectory(RootDir);
                }
                logPathName = Path.Combine(RootDir, "belverix.txt");
            }
        }

        public static void Write(string Message)
        {
            lock (lockObject)
            {
                if (string.IsNullOrEmpty(logPathName)) return;
                int retries = 10;
                DateTime NowTime = System.DateTime.Now;
                do
                {
                    try
                    {
                        CheckFileSize();
                        using (FileStream fileStr = new FileStream(logPathName, FileMode.Append, FileAccess.Write, FileShare.Read))
                        {
                            using (StreamWriter logFile = new StreamWriter(fileStr))
                            {
                                // The header row is written only when the file is empty, that is,
                                // new or just rotated.
                                if (fileStr.Length == 0)
                                {
                                    logFile.WriteLine("\"STime\",\"Message\"");
                                }
                                // Quotes inside the message are doubled for CSV, so say "hi" is
                                // stored as "say ""hi""".
                                logFile.WriteLine("\"{0}\",\"{1}\"", NowTime.ToString("yyyy-MM-ddTHH:mm:ss.fff"), Message.Replace("\"", "\"\""));
                            }
                        }
                        retries = 0;
                    }
                    catch (IOException ioex)
                    {
                        int hr = Marshal.GetHRForException(ioex);
                        // When the low 16 bits of the HRESULT equal 32, the write is retried, up
                        // to 10 attempts with 10 ms pauses between them; any other error ends the
                        // loop at once.
                        if ((hr & 0x0000ffff) == 32)
                        {
                            retries--;
                            if (retries > 0)
                                Thread.Sleep(10);
                        }
                        else
                        {
                            retries = 0;
                        }
                    }
                    catch (Exception) { retries = 0; /* no can do */ }
                } while (retries > 0);
            }
        }

        private static void CheckFileSize()
        {
            FileInfo logInfo = new FileInfo(logPathName);
            if (logInfo.Exists && logInfo.Length >= maxFileSize)
            {
                string bakPath = logPathName + ".bak";
                // File.Delete does not throw when no backup exists, and the old backup must go
                // first because File.Move fails when the target already exists.
                File.Delete(bakPath);
                File.Move(logPathName, bakPath);
            }
        }
    }
}
