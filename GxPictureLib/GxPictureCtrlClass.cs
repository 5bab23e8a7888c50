/*
 * Creatable COM control class that drives image acquisition devices. A caller chooses a device,
 * points acquisition at a window, starts acquisition or video, and then freezes or grabs frames.
 * It names the same _IGxPictureEvents source interface as GxFilterClass, so handlers with the same
 * signatures attach to either object. Every member is a runtime stub, and the selected device,
 * mode and running state stay in the COM object between calls. Apart from AboutBox, no member
 * carries PreserveSig, so a failing HRESULT arrives as a COMException rather than as a return
 * code.
 */
namespace GxPictureLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Creating this class requires its CLSID to be registered; release it with
    /// Marshal.ReleaseComObject after stopping acquisition, so the COM object goes at a known point
    /// rather than at finalization.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("365E65CA-1F39-410F-ACA3-AD6A86586B6C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("GxPictureLib._IGxPictureEvents\0\0")]
    public class GxPictureCtrlClass : _IGxPicture, GxPictureCtrl, _IGxPictureEvents_Event {
        
        /// <summary>
        /// -552 is the standard DISPID for an ActiveX About box. This is the only member here with
        /// PreserveSig, which tells the marshaller not to turn a failure HRESULT into an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// The matching stop call is StopAcqusition, spelled that way in its declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void StartAcquisition();

        /// <summary>
        /// The area is given as bits split across a 32-bit int and a separate 16-bit short; which
        /// bit means what is decided by the component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void SetScanArea(int nBitField, short nHighBitField);

        /// <summary>
        /// Takes a 16-bit device number, the same width as the Index of _IGxDeviceList. StartDevice
        /// and StopDevice instead take a 32-bit lDeviceID, so don't assume the two numberings
        /// match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void Select(short nDevice);

        /// <summary>
        /// With In and BStr, the name travels to the component as a BSTR and nothing is copied
        /// back; the answer is an int, not a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern int IsInstalled([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sDeviceName);
        
        /// <summary>
        /// Paired with StopCarousel; both act on the object's current state and take no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void StartCarousel();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void StopCarousel();
        
        /// <summary>
        /// Takes no arguments and acts on whatever the object currently has selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern void DisplayProperties();

        /// <summary>
        /// Argument-free, so what it commits is the state built up by earlier calls on this
        /// instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        public virtual extern void Commit();

        /// <summary>
        /// Same name-in, int-out shape as IsInstalled, with the name passed one way only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        public virtual extern int IsAcquire([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sDeviceName);
        
        /// <summary>
        /// Ends what StartAcquisition began; a failure surfaces as COMException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        public virtual extern void StopAcqusition();

        /// <summary>
        /// The window handle is passed as a 32-bit int; from a 64-bit process, IntPtr.ToInt32
        /// throws OverflowException if the handle value does not fit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        public virtual extern void SetAcqusitionWnd([System.Runtime.InteropServices.InAttribute()] int lhwnd);
        
        /// <summary>
        /// Stop half of the StartCaldavoVideo pair.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        public virtual extern void StopCaldavoVideo();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        public virtual extern void StartCaldavoVideo();

        /// <summary>
        /// Uses the 32-bit lDeviceID numbering shared with StartDevice, not Select's short.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(57)]
        public virtual extern void StopDevice([System.Runtime.InteropServices.InAttribute()] int lDeviceID);
        
        /// <summary>
        /// Counterpart of StopDevice with the same lDeviceID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(58)]
        public virtual extern void StartDevice([System.Runtime.InteropServices.InAttribute()] int lDeviceID);
        
        /// <summary>
        /// Paired with UnFreezeVideo, which undoes it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(59)]
        public virtual extern void FreezeVideo();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(60)]
        public virtual extern void UnFreezeVideo();
        
        /// <summary>
        /// Takes no arguments, so it works on the video the object is currently running.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(61)]
        public virtual extern void GrabVideo();
        
        /// <summary>
        /// The mode is a 16-bit value whose meanings belong to the component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(62)]
        public virtual extern void SetVideoMode([System.Runtime.InteropServices.InAttribute()] short sMode);
        
        /// <summary>
        /// Takes a 16-bit ID, stored in the component alongside the one set by SetJSGrabID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(63)]
        public virtual extern void SetJSFreezeID([System.Runtime.InteropServices.InAttribute()] short sID);
        
        /// <summary>
        /// Same 16-bit ID form as SetJSFreezeID, for the grab action.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        public virtual extern void SetJSGrabID([System.Runtime.InteropServices.InAttribute()] short sID);
        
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
