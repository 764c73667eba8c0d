using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MiveTo
{
    /// <summary>
    /// Plays a WAV file held in memory, such as an embedded alert.
    /// </summary>
    public class Sound
    {
        private const int SND_ASYNC = 0x0001;
        private const int SND_MEMORY = 0x0004;

        [DllImport("coredll.dll")]
        private static extern int PlaySound(byte[] szSound, IntPtr hMod, int flags);

        private readonly byte[] soundBytes;

        public Sound(Stream stream)
        {
            soundBytes = new byte[stream.Length];
            stream.Read(soundBytes, 0, soundBytes.Length);
        }

        public void Play()
        {
            PlaySound(soundBytes, IntPtr.Zero, SND_ASYNC | SND_MEMORY);
        }
    }
}
