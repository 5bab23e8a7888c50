/*
 * Declares the .NET view of a COM control. _IGxPicture carries commands into the control, and
 * _IGxPictureEvents lists the callbacks the control raises. Each callback has a matching delegate
 * with the same parameters, so handlers can be attached as .NET events. Both interfaces are
 * dispatch-only, so every call goes through IDispatch by its DispId rather than by vtable slot. A
 * marshaling struct and two enums hold values shared with native code.
 */
namespace GxPictureLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// Because this is an IDispatch-only interface, member order does not matter. Each DispId must
    /// equal the id the control publishes. A wrong id calls a different member or makes Invoke
    /// fail, which surfaces as a COMException.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("9EF0F937-F294-4F95-95AC-91C30D5A4B56")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IGxPicture
    {
        /// <summary>
        /// DispId -552 is the standard automation id for an about box. PreserveSig stops the
        /// returned HRESULT from becoming an exception, and because the method returns void that
        /// result is discarded. The other methods throw on a failure HRESULT instead.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void AboutBox();
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartAcquisition();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetScanArea(int nBitField, short nHighBitField);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Select(short nDevice);
        
        /// <summary>
        /// The device name is marshaled as a BSTR for the call. The result stays an int exactly as
        /// the control returns it and is not converted to bool.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsInstalled([In()][MarshalAs(UnmanagedType.BStr)] string sDeviceName);
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartCarousel();
        
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopCarousel();
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisplayProperties();
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Commit();
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsAcquire([In()][MarshalAs(UnmanagedType.BStr)] string sDeviceName);
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopAcqusition();
        
        /// <summary>
        /// The window handle is declared as a 32-bit int, so callers must convert an IntPtr handle
        /// to int before calling.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAcqusitionWnd([In()] int lhwnd);
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopCaldavoVideo();
        
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartCaldavoVideo();
        
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopDevice([In()] int lDeviceID);
        
        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartDevice([In()] int lDeviceID);
        
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FreezeVideo();
        
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UnFreezeVideo();
        
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GrabVideo();
        
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetVideoMode([In()] short sMode);
        
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetJSFreezeID([In()] short sID);
        
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetJSGrabID([In()] short sID);
    }
    
    /// <summary>
    /// Source interface the control calls back on. A sink implementing it receives the events, so
    /// DispIds 1 to 9 here must match the ids the control fires.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("CE4E7CB2-88D7-4588-AD60-D8EA827E99E4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IGxPictureEvents
    {
        /// <summary>
        /// The picture arrives as a COM stdole.IPictureDisp interface pointer rather than a .NET
        /// image, and the three numbers are passed through unchanged.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ImageReady([MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp pPicture, short nBitCount, int nSource, int picMem);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ErrorDetected(int ErrorCode);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CarouselDetected(short sCarouselType);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartNewImageSet(int lOperatoryID);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndNewImageSet();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ControlStateChange(short sNewState);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartingScan();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndingScan();
        
        /// <summary>
        /// Unlike ImageReady, this event carries no picture object. Its data comes as two BSTR
        /// strings plus a short and an int.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ImageReadyFile([MarshalAs(UnmanagedType.BStr)] string sName, [MarshalAs(UnmanagedType.BStr)] string sModality, short nPosition, int nSource);
    }
    
    /// <summary>
    /// Each delegate below repeats the parameter list and marshaling attributes of the matching
    /// _IGxPictureEvents method. If an event method's signature changes, its delegate must change
    /// with it. ComVisible(false) keeps the delegates out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_ImageReadyEventHandler([MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp pPicture, short nBitCount, int nSource, int picMem);
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_ErrorDetectedEventHandler(int ErrorCode);
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_CarouselDetectedEventHandler(short sCarouselType);
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_StartNewImageSetEventHandler(int lOperatoryID);
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_EndNewImageSetEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_ControlStateChangeEventHandler(short sNewState);
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_StartingScanEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_EndingScanEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGxPictureEvents_ImageReadyFileEventHandler([MarshalAs(UnmanagedType.BStr)] string sName, [MarshalAs(UnmanagedType.BStr)] string sModality, short nPosition, int nSource);
    
    /// <summary>
    /// Sequential layout with Pack=8 fixes field order and alignment to match the native struct, so
    /// fields must not be reordered or retyped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
    public struct _userHGLOBAL
    {
        
        public int fContext;
        
        public __MIDL_IWinTypes_0003 u;
    }
    
    /// <summary>
    /// Values run consecutively from 0 to 0xA. UNKNOWN is 0, which is also the value an unassigned
    /// field of this enum type holds.
    /// </summary>
    public enum __MIDL___MIDL_itf_GxPicture_0000_0000_0001
    {
        
        GXIMAGE_ACQUSITION_UNKNOWN = 0,
        
        GXIMAGE_ACQUSITION_DENOPTIX = 0x1,
        
        GXIMAGE_ACQUSITION_VISUALIX = 0x2,
        
        GXIMAGE_ACQUSITION_FWT = 0x3,
        
        GXIMAGE_ACQUSITION_DDE = 0x4,
        
        GXIMAGE_ACQUSITION_DPI = 0x5,
        
        GXIMAGE_ACQUSITION_DUMMY = 0x6,
        
        GXIMAGE_ACQUSITION_EHD = 0x7,
        
        GXIMAGE_ACQUSITION_DIGEXAM = 0x8,
        
        GXIMAGE_ACQUSITION_QUADSCANNER = 0x9,
        
        GXIMAGE_ACQUSITION_GXS700 = 0xA,
    }
    
    public enum __MIDL___MIDL_itf_GxPicture_0000_0000_0002
    {
        
        /// <summary>
        /// Because this constant is a one-member enum, comparing it with an int message field needs
        /// an explicit cast.
        /// </summary>
        WM_GXIMAGEREADY = 0x4FE,
    }
}
