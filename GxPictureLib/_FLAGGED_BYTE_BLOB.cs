/*
 * Sequential layout packed to 4 bytes: fFlags, then the clSize count, then abData as a raw pointer
 * the caller must read manually.
 */
namespace GxPictureLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    [System.Runtime.InteropServices.ComConversionLossAttribute()]
    public struct _FLAGGED_BYTE_BLOB {
        
        public uint fFlags;
        
        public uint clSize;
        
        [System.Runtime.InteropServices.ComConversionLossAttribute()]
        public System.IntPtr abData;
    }
}
