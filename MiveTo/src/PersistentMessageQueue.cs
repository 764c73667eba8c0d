/*
 * Keeps a first-in, first-out queue of T objects on disk, one XML file per message, so queued
 * messages survive a restart. The counters QFirst and QLast bound the live file numbers.
 * QueueObject writes at QLast, the head is read at QFirst, and removing the head or moving it to
 * the bad folder advances QFirst. Initialize rebuilds both counters from the file names, and every
 * counter change happens under one lock.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MiveTo.Properties;

namespace MiveTo
{
    public class PersistentMessageQueue<T>
    {      
        private object LockObj = new object();
        private ulong QFirst;
        private ulong QLast;
        private string QueueRootDir = "";
        private string QueueBadDir = "bad";
        private int QMax;
        private long Qbad;
        private XmlSerializer serializer = new XmlSerializer(typeof(T));

        public int Count
        {
            // Counts the messages from the head up to the next free slot; for QFirst 3 and QLast 6
            // this is 3.
            get { return (int)(QLast - QFirst); }
        }

        public bool CanQueue
        {
            get
            {
                lock (LockObj)
                {
                    // A maximum of zero or less means no limit.
                    if ((QMax <= 0) || ((QLast - QFirst) < (ulong)QMax))
                        return true;
                    else
                        return false;
                }
            }
        }

        public PersistentMessageQueue(string rootDir, int max)
        {
            QueueRootDir = rootDir;
            QueueBadDir = Path.Combine(rootDir, "bad");
            QMax = max;
            Initialize();
        }

        #region Private Methods

        private void Initialize()
        {
            lock (LockObj)
            {
                Directory.CreateDirectory(QueueRootDir);
                Directory.CreateDirectory(QueueBadDir);
                string[] files = Directory.GetFiles(QueueRootDir, "*.xml");
                // Starting QFirst at the largest value lets the first parsed number replace it.
                // Files 000003 to 000005 end up as QFirst 3 and QLast 6, while an empty directory
                // leaves both at zero.
                QFirst = ~0UL;
                QLast = 0;

                // Find first and last object in the queue by searching the
                // queue directory
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        try
                        {
                            // Files whose names are not numbers are skipped by the FormatException
                            // catch.
                            ulong n = ulong.Parse(Path.GetFileNameWithoutExtension(file));
                            if (n > QLast)
                                QLast = n;

                            if (n < QFirst)
                                QFirst = n;
                        }
                        catch (FormatException)
                        {
                        }
                    }
                }

                // Canonicalize an empty queue
                if (QFirst == ~0UL)
                {
                    QFirst = 0;
                    QLast = QFirst;
                }
                else
                {
                    // Point to the next one
                    ++QLast;
                }

                // Used to guarantee a unique file name for bad messages
                Qbad = DateTime.Now.Ticks;
            }
        }

        private string GetNextQueueFileName()
        {
            return GetQueueFileName(QLast);
        }

        private string GetQueueFileName(ulong qnum)
        {
            // Numbers are zero-padded to six digits, so message 7 is stored as 000007.xml; larger
            // numbers simply use more digits.
            return Path.Combine(QueueRootDir, string.Format("{0:000000}.xml", qnum));
        }

        private string GetBadFileName()
        {
            // Bad files are numbered from Qbad, which is seeded with the tick count at startup and
            // incremented on each move, so names stay distinct across runs.
            return Path.Combine(QueueBadDir, string.Format("{0:000000000}.xml", Qbad++));
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Put a new message into the queue
        /// </summary>
        public void QueueObject(T o)
        {
            lock (LockObj)
            {
				// Refuses a new message with ScannerServiceException once the queue holds QMax
				// items.
				if ((QMax > 0) && ((QLast - QFirst) >= (ulong)QMax))
				{
					throw new ScannerServiceException(
						Resources.strTooManyQueued);
                }

                using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(GetNextQueueFileName()))
                {
                    serializer.Serialize(xmlWriter, o);
                }
                // QLast advances only after the file is written, so a failed serialization leaves
                // the same slot for the next attempt.
                ++QLast;
            }
        }

        public T GetObjectFromTopOfQueue()
        {
            lock (LockObj)
            {
                // Reads the head without removing it; an empty queue returns default(T).
                if (QFirst < QLast)
                {
                    using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(GetQueueFileName(QFirst)))
                    {
                        return (T)serializer.Deserialize(xmlReader);
                    }
                }
            }
            return default(T);
        }

        public bool RemoveObjectFromTopOfQueue()
        {
            lock (LockObj)
            {
                if (QFirst < QLast)
                {
                    // The post-increment deletes the current head's file and then moves QFirst on
                    // to the next message.
                    File.Delete(GetQueueFileName(QFirst++));
                    return true;
                }
            }
            return false;
        }

        public bool MoveFromTopOfQueueToBad()
        {
            lock (LockObj)
            {
                if (QFirst < QLast)
                {
                    try
                    {
                        // QFirst advances before the move is attempted, so the head leaves the
                        // queue and true is returned even if the move throws.
                        File.Move(GetQueueFileName(QFirst++), GetBadFileName());
                    }
                    catch (Exception)
                    {
                    }

                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
