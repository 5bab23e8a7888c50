/*
 * Second piece of _IGxPictureEvents_EventProvider: implements the events of
 * _IGxPictureEvents_Event by forwarding each add and remove to the provider's add_* and remove_*
 * methods.
 */
namespace GxPictureLib {
    
    
    internal sealed partial class _IGxPictureEvents_EventProvider {
        /// <summary>
        /// Because this is an explicit interface implementation, these events exist only through an
        /// _IGxPictureEvents_Event reference. Code holding the class itself calls add_ImageReady
        /// and remove_ImageReady directly.
        /// </summary>
        event _IGxPictureEvents_ImageReadyEventHandler _IGxPictureEvents_Event.ImageReady {
            add { this.add_ImageReady(value); }
            remove { this.remove_ImageReady(value); }
        }
        
        /// <summary>
        /// Every event below follows the same pattern. The handler passes unchanged to the matching
        /// add_ or remove_ method, so all handler bookkeeping lives there rather than in these
        /// accessors.
        /// </summary>
        event _IGxPictureEvents_ErrorDetectedEventHandler _IGxPictureEvents_Event.ErrorDetected {
            add { this.add_ErrorDetected(value); }
            remove { this.remove_ErrorDetected(value); }
        }
        
        event _IGxPictureEvents_CarouselDetectedEventHandler _IGxPictureEvents_Event.CarouselDetected {
            add { this.add_CarouselDetected(value); }
            remove { this.remove_CarouselDetected(value); }
        }
        
        event _IGxPictureEvents_StartNewImageSetEventHandler _IGxPictureEvents_Event.StartNewImageSet {
            add { this.add_StartNewImageSet(value); }
            remove { this.remove_StartNewImageSet(value); }
        }
        
        event _IGxPictureEvents_EndNewImageSetEventHandler _IGxPictureEvents_Event.EndNewImageSet {
            add { this.add_EndNewImageSet(value); }
            remove { this.remove_EndNewImageSet(value); }
        }
        
        event _IGxPictureEvents_ControlStateChangeEventHandler _IGxPictureEvents_Event.ControlStateChange {
            add { this.add_ControlStateChange(value); }
            remove { this.remove_ControlStateChange(value); }
        }
        
        event _IGxPictureEvents_StartingScanEventHandler _IGxPictureEvents_Event.StartingScan {
            add { this.add_StartingScan(value); }
            remove { this.remove_StartingScan(value); }
        }
        
        event _IGxPictureEvents_EndingScanEventHandler _IGxPictureEvents_Event.EndingScan {
            add { this.add_EndingScan(value); }
            remove { this.remove_EndingScan(value); }
        }
        
        /// <summary>
        /// This is the last of the nine events declared on _IGxPictureEvents_Event. Any event added
        /// to that interface needs a matching accessor pair here, or this class stops compiling as
        /// its implementation.
        /// </summary>
        event _IGxPictureEvents_ImageReadyFileEventHandler _IGxPictureEvents_Event.ImageReadyFile {
            add { this.add_ImageReadyFile(value); }
            remove { this.remove_ImageReadyFile(value); }
        }
    }
}
