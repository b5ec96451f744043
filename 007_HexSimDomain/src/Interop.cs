/*
 * Moves files and directories to the Recycle Bin through the Windows shell, or deletes them
 * outright, and resolves short file names through kernel32. Recycle fills a shell file-operation
 * structure whose layout differs between 32-bit and 64-bit processes, picking the layout from the
 * pointer size at run time, and passes it to SHFileOperation. RemoveFile and RemoveDirectory
 * choose between a permanent .NET delete and Recycle. Failures from the shell call or an
 * undersized name buffer surface as HexSim exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace HexSimDomain
{

    #region recycling support

    public class Interop
    {
        #region from Shellapi.h
        /// <summary>
        /// Layout used by 32-bit processes: packed to one byte, with strings marshaled in the
        /// platform's default character set.
        /// </summary>
        [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1 )]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            [MarshalAs( UnmanagedType.U4 )]
            public int wFunc;
            public string pFrom;
            public string pTo;
            public short fFlags;
            [MarshalAs( UnmanagedType.Bool )]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        /// <summary>
        /// Shell operation codes; FO_DELETE has the same value, 3, as the int constant used by the
        /// 32-bit path.
        /// </summary>
        public enum FO_Func : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004,
        }

        /// <summary>
        /// Layout used by 64-bit processes: fields aligned to 8 bytes, with every string sent as a
        /// wide-character pointer.
        /// </summary>
        [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8 )]
        private struct SHFILEOPSTRUCT64
        {
            public IntPtr hwnd;
            public FO_Func wFunc;
            [MarshalAs( UnmanagedType.LPWStr )]
            public string pFrom;
            [MarshalAs( UnmanagedType.LPWStr )]
            public string pTo;
            public short fFlags;
            [MarshalAs( UnmanagedType.Bool )]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs( UnmanagedType.LPWStr )]
            public string lpszProgressTitle;
        }

        const int FO_DELETE = 3;
        /// <summary>
        /// FOF_ALLOWUNDO sends a delete to the Recycle Bin when possible, and FOF_NOCONFIRMATION
        /// suppresses the shell's confirmation dialog.
        /// </summary>
        const int FOF_NOCONFIRMATION = 0x0010;
        const int FOF_ALLOWUNDO = 0x0040;

        /// <summary>
        /// Two overloads of the same entry point, one per struct layout; Recycle calls the one that
        /// matches the process bitness.
        /// </summary>
        [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
        private static extern int SHFileOperation( ref SHFILEOPSTRUCT FileOp );

        [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
        private static extern int SHFileOperation( ref SHFILEOPSTRUCT64 FileOp );

        /// <summary>
        /// Returns the length of the short path it copied, or the buffer size needed when the
        /// buffer is too small, or zero on failure.
        /// </summary>
        [DllImport( "kernel32.dll", CharSet = CharSet.Auto )]
        [return: MarshalAs( UnmanagedType.U4 )]
        private static extern int GetShortPathName(
           [MarshalAs( UnmanagedType.LPTStr )] string longPath,
           [MarshalAs( UnmanagedType.LPTStr )] StringBuilder shortPath,
           int shortPathLength
        );

        #endregion from Shellapi.h

        #region wrapper methods

        public static string GetShortFileName( string longName )
        {
            // A missing file yields an empty string and the API is not called.
            if ( !File.Exists( longName ) ) return "";

            string longPath = Path.GetFullPath( longName );
            // The buffer holds twice the long path's length; a return value at or above the
            // capacity means the short path did not fit, which is raised as a fatal exception.
            StringBuilder shortPath = new StringBuilder( 2 * longPath.Length );
            int capacity = GetShortPathName( longPath, shortPath, shortPath.Capacity );
            if (shortPath.Capacity <= capacity)
            {
                string msg = "Buffer overrun at Interop.GetShortPathName call.  BufferCapacity=" + shortPath.Capacity + "  chars=" + capacity;
                throw new HexSimFatalException( msg );
            }
            // Only the last component of the short path is returned, without its directory.
            return Path.GetFileName( shortPath.ToString() );
        }

        public static void RemoveFile( string fullName, bool permanently )
        {
            if ( permanently )
                File.Delete( fullName );
            else
                Recycle( fullName );
        }

        public static void RemoveDirectory( string fullName, bool permanently, bool recursive )
        {
            // When recycling, the recursive argument is not consulted.
            if ( permanently )
                Directory.Delete( fullName, recursive );
            else
                Recycle( fullName );
        }

        public static void Recycle( string fullName )
        {
            // IntPtr is 8 bytes only in a 64-bit process, which selects the 8-byte-aligned layout.
            if ( IntPtr.Size == 8 ) // 64-bit process
            {
                SHFILEOPSTRUCT64 FileOp = new SHFILEOPSTRUCT64();
                FileOp.wFunc = Interop.FO_Func.FO_DELETE;
                // pFrom is a list of null-terminated paths ended by an extra null, so a single
                // path needs two trailing nulls.
                FileOp.pFrom = fullName + '\0' + '\0';
                // The combined flags are 0x40 | 0x10 = 0x50.
                FileOp.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION;
                FileOp.pTo = null;
                FileOp.hwnd = IntPtr.Zero;
                FileOp.lpszProgressTitle = "";
                FileOp.hNameMappings = IntPtr.Zero;
                int ret = SHFileOperation( ref FileOp );
                // Any nonzero return is raised as a HexSimException, with the code formatted in
                // hex.
                if ( ret != 0 )
                {
                    string msg = "Recycle method failed.\nSHFileOperation return value = " + String.Format( "0x{0:X}", ret );
                    throw new HexSimException( msg );
                }
            }
            else  // 32-bit process
            {
                // Makes the same request as the 64-bit branch, using the one-byte-packed struct
                // and the int constant for the delete code.
                SHFILEOPSTRUCT FileOp = new SHFILEOPSTRUCT();
                FileOp.wFunc = FO_DELETE;
                FileOp.pFrom = fullName + '\0' + '\0';
                FileOp.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION;
                FileOp.pTo = null;
                FileOp.hwnd = IntPtr.Zero;
                FileOp.lpszProgressTitle = "";
                FileOp.hNameMappings = IntPtr.Zero;
                int ret = SHFileOperation( ref FileOp );
                if ( ret != 0 )
                {
                    string msg = "Recycle method failed.\nSHFileOperation return value = " +String.Format("0x{0:X}", ret); 
                    throw new HexSimException( msg );
                }
            }
        }

        #endregion wrapper methods
    }
    #endregion recycling support


}
