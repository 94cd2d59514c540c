/*
 * Declares the kernel32 imports and Win32 constants used to open a storage device with CreateFile,
 * send it control codes through DeviceIoControl and release the handle with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal partial class NativeVolume
        {
            private const int IoctlStorageQueryProperty = 2954240;

            private const int IoctlStorageGetMediaSerialNumber = 2952208;

            /// <summary>
            /// GenericRead and GenericWrite are single-bit access flags that can be OR-ed into
            /// desiredAccess.
            /// </summary>
            private const uint GenericRead = 2147483648u;

            private const uint GenericWrite = 1073741824u;

            private const int FileShareRead = 1;

            private const int FileShareWrite = 2;

            private const int OpenExisting = 3;

            /// <summary>
            /// CreateFile signals failure by returning a handle equal to this value.
            /// </summary>
            private const int InvalidHandleValue = -1;

            private const int DeviceQueryFlag = 1;

            [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
            private static extern IntPtr CreateFile(string fileName, uint desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flagsAndAttributes, IntPtr templateFile);

            [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
            private static extern bool CloseHandle(IntPtr handle);
            
            /// <summary>
            /// Only this import sets the last Win32 error, so a DeviceIoControl failure can be read
            /// through Marshal.GetLastWin32Error while a CreateFile failure cannot.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
            internal static extern bool DeviceIoControl(IntPtr device, uint controlCode, IntPtr inBuffer, uint inBufferSize, [Out] IntPtr outBuffer, uint outBufferSize, ref uint bytesReturned, IntPtr overlapped);
        }
    }
}
