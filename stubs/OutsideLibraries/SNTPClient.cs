// Stand-in for the SNTP client library the program syncs the device clock with: a real SNTP
// query (RFC 4330) over UDP port 123 that works out the clock's offset. Unlike on the device,
// it never sets this machine's clock; the offset is only reported.
using System;
using System.Net;
using System.Net.Sockets;

namespace InternetTime
{
    public class SNTPClient
    {
        private const int PacketLength = 48;
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly string host;
        private byte[] data = new byte[PacketLength];
        private DateTime destinationTime;

        public SNTPClient(string host)
        {
            this.host = host;
        }

        /// <summary>Local clock offset from the server's clock, valid after Connect.</summary>
        public TimeSpan LocalClockOffset { get; private set; }

        public void Connect(int timeoutMs, bool updateSystemTime)
        {
            using (UdpClient client = new UdpClient())
            {
                client.Client.ReceiveTimeout = timeoutMs;
                client.Connect(host, 123);
                byte[] request = new byte[PacketLength];
                request[0] = 0x1B; // leap indicator 0, version 3, mode 3 (client)
                DateTime transmitTime = DateTime.UtcNow;
                WriteTimestamp(request, 40, transmitTime);
                client.Send(request, request.Length);
                IPEndPoint remote = null;
                data = client.Receive(ref remote);
                destinationTime = DateTime.UtcNow;
            }
            if (!IsResponseValid()) return;
            // offset = ((T2 - T1) + (T3 - T4)) / 2
            DateTime originate = ReadTimestamp(24), receive = ReadTimestamp(32), transmit = ReadTimestamp(40);
            LocalClockOffset = TimeSpan.FromTicks(((receive - originate) + (transmit - destinationTime)).Ticks / 2);
        }

        /// <summary>A server reply (mode 4) of full length, from a synchronized server.</summary>
        public bool IsResponseValid()
        {
            return data.Length >= PacketLength && (data[0] & 0x7) == 4 && data[1] != 0;
        }

        private DateTime ReadTimestamp(int offset)
        {
            ulong seconds = 0, fraction = 0;
            for (int i = 0; i < 4; i++)
            {
                seconds = (seconds << 8) | data[offset + i];
                fraction = (fraction << 8) | data[offset + 4 + i];
            }
            return Epoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)((fraction * TimeSpan.TicksPerSecond) >> 32));
        }

        private static void WriteTimestamp(byte[] packet, int offset, DateTime time)
        {
            long ticks = (time - Epoch).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            ulong fraction = ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
            for (int i = 3; i >= 0; i--)
            {
                packet[offset + i] = (byte)seconds;
                packet[offset + 4 + i] = (byte)fraction;
                seconds >>= 8;
                fraction >>= 8;
            }
        }
    }
}
