/*
 * Dispatch interface through which the filter component is called. Each member is invoked by
 * DISPID through IDispatch::Invoke, so declaration order does not matter but every DispId must
 * match the component's. GxFilterClass implements these members with identical signatures and
 * DispIds. A change to one declaration must therefore be made in both, or the class stops
 * implementing the member. Data moves as BSTR strings, int filter IDs and _userHGLOBAL image
 * structs, and the image struct travels by ref from the load calls through the filter calls to the
 * update calls.
 */
namespace GxPictureLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FDispatchable and InterfaceIsIDispatch mean members are bound by DispId rather than by
    /// position, so gaps in the numbering, such as nothing at 1, do not shift any call.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("91FB0BD0-5D9E-44F5-A065-793C11005D0D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComConversionLossAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DGxFilter {
        
        /// <summary>
        /// Enumeration starts here: for each Index obtain an FID, then pass that FID to the name,
        /// installed, active, version, type and usage queries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int GetFilterID(int Index);
        
        /// <summary>
        /// An FID in, the filter's name out; GetFilterIDByName goes the other direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string GetFilterName(int FID);
        
        /// <summary>
        /// Keyed by FID; do not confuse it with the device-name IsInstalled on the control class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int IsInstalled(int FID);
        
        /// <summary>
        /// One int per FID carries the whole version.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int GetVersion(int FID);
        
        /// <summary>
        /// Entry point for TIFF images; keep the returned value in a variable, because later calls
        /// take it by ref.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        _userHGLOBAL LoadTiff([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);
        
        /// <summary>
        /// Typical order is a load call, then ApplyFilter once per chosen FID, then UpdateTiff or
        /// UpdateBmp. Passing the same _userHGLOBAL variable by ref each time lets any change the
        /// component writes back reach the next step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        System.IntPtr ApplyFilter(int FID, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL hImage, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pparams, ref int pError);
        
        /// <summary>
        /// Entry point for bitmap images, yielding the same kind of value as LoadTiff.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        _userHGLOBAL LoadBmp([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName);
        
        /// <summary>
        /// A single call driven by pscript, instead of looping over FIDs with ApplyFilter; pError
        /// still needs checking.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        System.IntPtr ApplyAllFilters([System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL hImage, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pscript, ref int pError);
        
        /// <summary>
        /// The name is passed by ref, so use a copy if the caller's string must stay as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int GetFilterIDByName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFilterName);
        
        /// <summary>
        /// Final step of the load, filter and update path for TIFF output; the int result is the
        /// component's status.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int UpdateTiff([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL ImageDib);
        
        /// <summary>
        /// Bitmap form of the final write step; the same ref rules apply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int UpdateBmp([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")] ref _userHGLOBAL ImageDib);
        
        /// <summary>
        /// Reads text kept in the component's own state, since no argument selects an image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        string GetImageScript();
        
        /// <summary>
        /// The property name goes in by ref and the value comes back as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        string GetImageProperty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pProperty);
        
        /// <summary>
        /// Per-FID usage text as a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        string GetFilterUsage(int FID);
        
        /// <summary>
        /// Differs from LoadTiff only by taking a script string alongside the file name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStruct)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("GxPictureLib.wireHGLOBAL")]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        _userHGLOBAL LoadTiffFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pscript);
        
        /// <summary>
        /// Three ref strings in one call; the int result tells whether the component accepted them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int SetFilterLicense([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pPhone, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pLicense);
        
        /// <summary>
        /// A separate per-FID check from IsInstalled, with its own int answer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int IsActive(int FID);
        
        /// <summary>
        /// Int category for the given FID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int GetFilterType(int FID);
    }
}
