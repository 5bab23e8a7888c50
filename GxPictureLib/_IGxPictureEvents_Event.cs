/*
 * .NET event view of the _IGxPictureEvents source interface: one event per callback. The runtime
 * serves these events on a COM object through _IGxPictureEvents_EventProvider, which advises a
 * sink on the object's connection point for each handler added.
 */
namespace GxPictureLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IGxPictureEvents), typeof(_IGxPictureEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IGxPictureEvents_Event {
        
        event _IGxPictureEvents_ImageReadyEventHandler ImageReady;
        
        event _IGxPictureEvents_ErrorDetectedEventHandler ErrorDetected;
        
        event _IGxPictureEvents_CarouselDetectedEventHandler CarouselDetected;
        
        event _IGxPictureEvents_StartNewImageSetEventHandler StartNewImageSet;
        
        event _IGxPictureEvents_EndNewImageSetEventHandler EndNewImageSet;
        
        event _IGxPictureEvents_ControlStateChangeEventHandler ControlStateChange;
        
        event _IGxPictureEvents_StartingScanEventHandler StartingScan;
        
        event _IGxPictureEvents_EndingScanEventHandler EndingScan;
        
        event _IGxPictureEvents_ImageReadyFileEventHandler ImageReadyFile;
    }
}
