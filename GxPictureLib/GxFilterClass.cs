/*
 * Creatable COM class that loads TIFF or bitmap files as image values, runs numbered filters over
 * them and writes the result back to a file. A typical path starts with a Load method, which
 * yields a _userHGLOBAL. That value goes by reference to ApplyFilter or ApplyAllFilters with a
 * parameter or script string, and UpdateTiff or UpdateBmp then stores it under a file name.
 * Filters are addressed by an integer FID, which GetFilterID or GetFilterIDByName supplies and
 * every per-filter query takes. Each method is a runtime-supplied stub that forwards to one COM
 * object, so state set by one call lives in that object, not in managed fields.
 */
namespace GxPictureLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this Guid makes new GxFilterClass() create the registered COM object, and the
    /// constructor throws COMException if that class is not registered. The wrapper keeps the COM
    /// object alive until it is collected, so call Marshal.ReleaseComObject when finished to
    /// release it at a known point. ComSourceInterfaces names the event interface as a
    /// double-null-terminated list, and it names the same interface as GxPictureCtrlClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AE480320-BD2C-4854-8397-E8794C5DC776")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("GxPictureLib._IGxPictureEvents\0\0")]
    public class GxFilterClass : _DGxFilter, GxFilter, _IGxPictureEvents_Event {
        
        /// <summary>
        /// Index is a position in the component's filter list and the result is an FID, so a loop
        /// counter must go through here before it reaches GetFilterName or the other per-filter
        /// calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int GetFilterID(int Index);
        
        /// <summary>
        /// The name comes back as a BSTR that the marshaller turns into a managed string and frees,
        /// so the caller holds no native memory from this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern string GetFilterName(int FID);
        
        /// <summary>
        /// Answers as a plain int for one FID; this is a different method from the control's
        /// IsInstalled, which takes a device name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern int IsInstalled(int FID);
        
        /// <summary>
        /// The whole version is packed into a single int per FID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern int GetVersion(int FID);
        
        /// <summary>
        /// FileName is ref, so after the call the caller's variable holds whatever string the
        /// component leaves there; pass a copy if the original must stay unchanged. The returned
        /// _userHGLOBAL is the image value that ApplyFilter, ApplyAllFilters, UpdateTiff and
        /// UpdateBmp take by ref.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern _userHGLOBAL LoadTiff([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);
        
        /// <summary>
        /// hImage is ref, so the component reads the caller's image struct and can write changes
        /// back into it. pparams carries the filter's settings as text, and pError receives a code
        /// from the component. The result is a bare IntPtr typed as wireHGLOBAL, not a
        /// _userHGLOBAL, so the caller must interpret it itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern System.IntPtr ApplyFilter(int FID, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL hImage, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pparams, ref int pError);

        /// <summary>
        /// Bitmap counterpart of LoadTiff with the same ref file-name rule; its result feeds the
        /// same filter and update calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern _userHGLOBAL LoadBmp([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName);
        
        /// <summary>
        /// Takes a pscript string in place of one FID and otherwise follows ApplyFilter: ref image,
        /// error code in pError, raw IntPtr result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern System.IntPtr ApplyAllFilters([System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL hImage, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pscript, ref int pError);
        
        /// <summary>
        /// Reverse lookup of GetFilterName; the ref name argument may come back altered, so pass a
        /// copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern int GetFilterIDByName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFilterName);
        
        /// <summary>
        /// Writes the image in ImageDib to pFileName and returns an int status; both arguments are
        /// ref, so the caller's variables can change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern int UpdateTiff([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL ImageDib);
        
        /// <summary>
        /// Bitmap counterpart of UpdateTiff, with the same ref rule for both arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern int UpdateBmp([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL ImageDib);
        
        /// <summary>
        /// Takes no arguments, so the script it returns comes from state held inside this COM
        /// object; call it on the same instance that did the earlier work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern string GetImageScript();
        
        /// <summary>
        /// Looks up one named property; no image is passed, so the value comes from state held by
        /// this instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern string GetImageProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pProperty);
        
        /// <summary>
        /// Per-filter text keyed by FID, returned as a managed string converted from a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern string GetFilterUsage(int FID);

        /// <summary>
        /// Like LoadTiff but also takes a pscript string, and both ref strings may be rewritten by
        /// the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern _userHGLOBAL LoadTiffFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pscript);
        
        /// <summary>
        /// The three ref strings go to the component together, and the int result reports how it
        /// answered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern int SetFilterLicense([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pPhone, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pLicense);
        
        /// <summary>
        /// A per-FID int, separate from IsInstalled; check each on its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern int IsActive(int FID);
        
        /// <summary>
        /// Returns the filter's type as an int keyed by FID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern int GetFilterType(int FID);
        
        /// <summary>
        /// Events of _IGxPictureEvents_Event, served by the runtime through
        /// _IGxPictureEvents_EventProvider.
        /// </summary>
        public virtual extern event _IGxPictureEvents_ImageReadyEventHandler ImageReady;
        public virtual extern event _IGxPictureEvents_ErrorDetectedEventHandler ErrorDetected;
        public virtual extern event _IGxPictureEvents_CarouselDetectedEventHandler CarouselDetected;
        public virtual extern event _IGxPictureEvents_StartNewImageSetEventHandler StartNewImageSet;
        public virtual extern event _IGxPictureEvents_EndNewImageSetEventHandler EndNewImageSet;
        public virtual extern event _IGxPictureEvents_ControlStateChangeEventHandler ControlStateChange;
        public virtual extern event _IGxPictureEvents_StartingScanEventHandler StartingScan;
        public virtual extern event _IGxPictureEvents_EndingScanEventHandler EndingScan;
        public virtual extern event _IGxPictureEvents_ImageReadyFileEventHandler ImageReadyFile;
    }
}
