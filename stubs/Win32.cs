// Stand-in for the Windows shell and kernel calls (shell32, kernel32) that DigiSave's FormMain,
// FormProgress and Logger make. Mono on Linux has no such API: this file gives the called members
// only, computing real values (free space of the path's file system, message text of an error code).
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DigiSave
{
    public static class Win32
    {
        private static int lastError;
        private static int notifyCount;

        [StructLayout(LayoutKind.Sequential)]
        public struct SHChangeNotifyEntry
        {
            public IntPtr pIdl;
            public bool Recursively;
        }

        public enum SHCNF : uint
        {
            TYPE = 0xFF,
        }

        [Flags]
        public enum SHCNE : uint
        {
            MEDIAINSERTED = 0x20,
            MEDIAREMOVED = 0x40,
        }

        public static class ERROR
        {
            public const int PATH_NOT_FOUND = 3;
            public const int DISK_FULL = 112;
        }

        public static class FORMAT_MESSAGE
        {
            public const uint FROM_SYSMEM = 0x1000;
        }

        /// <summary>
        /// シェル通知の登録（このホストはメディアの通知を送らないので、登録番号だけを返す）
        /// </summary>
        public static uint SHChangeNotifyRegister(IntPtr hWnd, SHCNF sources, SHCNE events, uint msg, int entries, ref SHChangeNotifyEntry entry)
        {
            // Unlike the Windows shell, which then posts msg to hWnd on each matching media event,
            // this stub never notifies anyone; it only returns 1, 2, 3 and so on.
            return (uint)Interlocked.Increment(ref notifyCount);
        }

        public static bool SHChangeNotifyUnregister(uint id)
        {
            return id != 0;
        }

        /// <summary>
        /// パスのあるファイルシステムの空き容量と全容量
        /// </summary>
        public static bool GetDiskFreeSpaceEx(string path, out ulong freeBytesAvailable, out ulong totalBytes, out ulong totalFreeBytes)
        {
            freeBytesAvailable = totalBytes = totalFreeBytes = 0;
            try
            {
                if (!Directory.Exists(path))
                {
                    lastError = ERROR.PATH_NOT_FOUND;
                    return false;
                }
                DriveInfo di = new DriveInfo(Path.GetFullPath(path));
                freeBytesAvailable = (ulong)di.AvailableFreeSpace;
                totalBytes = (ulong)di.TotalSize;
                totalFreeBytes = (ulong)di.TotalFreeSpace;
                return true;
            }
            catch (Exception)
            {
                lastError = ERROR.PATH_NOT_FOUND;
                return false;
            }
        }

        public static int GetLastError()
        {
            // Windows keeps the last error per thread; here one static value is shared by all
            // threads, and only GetDiskFreeSpaceEx sets it.
            return lastError;
        }

        /// <summary>
        /// HRESULT_FROM_WIN32
        /// </summary>
        public static int HresultFromWin32(int error)
        {
            return error <= 0 ? error : unchecked((int)(((uint)error & 0xFFFF) | 0x80070000));
        }

        /// <summary>
        /// エラーコード（Win32 または HRESULT）のメッセージ文字列を書き込み、その文字数を返す
        /// </summary>
        public static uint FormatMessageW(uint flags, IntPtr source, uint messageId, uint languageId, StringBuilder buffer, uint size, IntPtr arguments)
        {
            int code = (messageId & 0xFFFF0000) == 0x80070000 ? (int)(messageId & 0xFFFF) : (int)messageId;
            string text = new Win32Exception(code).Message;
            if (text.Length >= size)
            {
                text = text.Substring(0, (int)size - 1);
            }
            buffer.Clear().Append(text);
            return (uint)text.Length;
        }

        public static ushort GetUserDefaultLangID()
        {
            return (ushort)(CultureInfo.CurrentUICulture.LCID & 0xFFFF);
        }
    }
}
