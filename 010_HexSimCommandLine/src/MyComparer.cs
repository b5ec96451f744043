/*
 * Orders strings by calling the Windows shell function StrCmpLogicalW, which compares runs of
 * digits by numeric value, so "step2" sorts before "step10".
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace HexSimCommandLine
{
    public class MyComparer : IComparer<string>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern int StrCmpLogicalW(String x, String y);
        public int Compare(string x, string y)
        {
            return (StrCmpLogicalW(x, y));
        }
    }
}
