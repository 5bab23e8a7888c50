/*
 * Plain property holders that carry device, image and exposure readings from the acquirer to its
 * callers. They hold no logic, and AcquisitionForm prints them as Name=Value pairs by reflecting
 * over these public properties.
 */
namespace Acquisition
{
    public class DeviceInfo
    {
        /// <summary>
        /// 1-based; GetDeviceInformations fills it counting down from the device count to 1.
        /// </summary>
        public short Index { get; set; }
        public int DeviceID { get; set; }
        public string DeviceIDString { get; set; }
        public string DeviceName { get; set; }
        public string FriendlyName { get; set; }
        public string Modality { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsAcquire { get; set; }
        public int Memory { get; set; }
        public double Magnification { get; set; }
        public string SerialNumber { get; set; }
        public string Description { get; set; }
    }

    public class ImageInfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// CaldavoAcquirer sets BitAllocated and BitStored from one bits-per-pixel value, and ResX
        /// and ResY from one resolution value.
        /// </summary>
        public short BitAllocated { get; set; }
        public short BitStored { get; set; }
        public int ResX { get; set; }
        public int ResY { get; set; }
        public int MaxHistogram { get; set; }
        public int MinHistogram { get; set; }
        public string Projection { get; set; }
        public short Position { get; set; }
        public double PixelSize { get; set; }
        public bool Commited { get; set; }
    }

    public class Exposure
    {
        public double ExposurekV { get; set; }
        public double ExposuremA { get; set; }
        public double Exposurems { get; set; }
        public double ExposureDose { get; set; }
    }
}
