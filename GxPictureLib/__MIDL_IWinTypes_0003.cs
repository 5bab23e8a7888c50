/*
 * Union inside _userHGLOBAL: all three members start at offset 0. hInproc and hInproc64 hold an
 * in-process handle (32- or 64-bit); hRemote points to a _FLAGGED_BYTE_BLOB with the data.
 */
namespace GxPictureLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Pack=8)]
    public struct __MIDL_IWinTypes_0003 {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        public int hInproc;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        [System.Runtime.InteropServices.ComConversionLossAttribute()]
        public System.IntPtr hRemote;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        public long hInproc64;
    }
}
