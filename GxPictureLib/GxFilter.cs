/*
 * Coclass interface of the filter component: it carries the Guid of the default interface
 * _DGxFilter, and CoClass lets new GxFilter() create a GxFilterClass. Its events come from
 * _IGxPictureEvents_Event.
 */
namespace GxPictureLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("91FB0BD0-5D9E-44F5-A065-793C11005D0D")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(GxFilterClass))]
    public interface GxFilter : _DGxFilter, _IGxPictureEvents_Event {
    }
}
