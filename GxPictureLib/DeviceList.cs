/*
 * Coclass interface of the device list: it carries the Guid of the default interface
 * _IGxDeviceList, and CoClass lets new DeviceList() create a DeviceListClass.
 */
namespace GxPictureLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("69D0AD2C-4BEC-4109-A6DE-CA69D66C36C4")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(DeviceListClass))]
    public interface DeviceList : _IGxDeviceList {
    }
}
