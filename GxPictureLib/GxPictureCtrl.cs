/*
 * Coclass interface of the picture control: it carries the Guid of the default interface
 * _IGxPicture, and CoClass lets new GxPictureCtrl() create a GxPictureCtrlClass. Its events come
 * from _IGxPictureEvents_Event.
 */
namespace GxPictureLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9EF0F937-F294-4F95-95AC-91C30D5A4B56")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(GxPictureCtrlClass))]
    public interface GxPictureCtrl : _IGxPicture, _IGxPictureEvents_Event {
    }
}
