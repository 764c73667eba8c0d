/*
 * Soft-resets the device by sending a HAL control code, built by CTL_CODE, through KernelIoControl
 * with no input buffer and a 256-byte output buffer.
 */
using System.Runtime.InteropServices;
using System;

namespace MiveTo
{
    public class RestartDevice
    {
        // Defines. These must match the definitions in pkfuncs.h
        private const uint FILE_DEVICE_HAL = 0x101;
        private const uint METHOD_BUFFERED = 0;
        private const uint FILE_ANY_ACCESS = 0;

        // PInvoke. KernelIoControl
        [DllImport("coredll.dll")]
        private static extern bool KernelIoControl(
            int IoControlCode,
            IntPtr InputBuffer,
            int InputBufferSize,
            byte[] OutputBuffer,
            int OutputBufferSize,
            ref int BytesReturned);

        private static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access)
        {
            // Packs the device type into bits 16 and up, the access at bit 14, the function at bit
            // 2 and the method into the lowest two bits; for 0x101, 15, 0 and 0 this gives
            // 0x0101003C.
            return ((DeviceType << 16) | (Access << 14) | (Function << 2) | Method);
        }

        //soft reset - note: sometimes (i.e. ip change) full reset may be needed
        public static void softReset()
        {
            byte[] outBuff = new byte[256];
            int outBuffSz = outBuff.Length;
            int outBytesRead = 0;

            int ioctl = (int)CTL_CODE(FILE_DEVICE_HAL, 15, METHOD_BUFFERED, FILE_ANY_ACCESS);
            
            KernelIoControl(ioctl, IntPtr.Zero, 0, outBuff, outBuffSz, ref outBytesRead);	
        }
    }
}
