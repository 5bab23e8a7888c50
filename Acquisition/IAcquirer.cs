/*
 * Defines what an acquirer must offer. Callers drive it through calls for setup, device selection,
 * acquisition, carousel and scan settings, most of which return a bool. Results come back through
 * four events, and each event's argument class carries a single string.
 */
using System;
using System.Collections.Generic;

namespace Acquisition
{
    /// <summary>
    /// Each of these delegates takes the sender and one of the argument classes below, in the usual
    /// (sender, e) event form.
    /// </summary>
    public delegate void AcquirerImageReadyEventHandler(object sender, AcquirerImageReadyEvent e);
    public delegate void AcquirerErrorDetectedEventHandler(object sender, AcquirerErrorDetectedEvent e);
    public delegate void AcquirerCarouselDetectedEventHandler(object sender, AcquirerCarouselDetectedEvent e);
    public delegate void AcquirerControlStateChangeEventHandler(object sender, AcquirerControlStateChangeEvent e);

    public class AcquirerImageReadyEvent
    {
        public string Path { get; set; }
    }

    public class AcquirerErrorDetectedEvent
    {
        public string Error { get; set; }
    }

    public class AcquirerCarouselDetectedEvent
    {
        public string Carousel { get; set; }
    }

    public class AcquirerControlStateChangeEvent
    {
        /// <summary>
        /// Holds the new control state as text. The property name is spelled as it stands, so any
        /// reference must use it unchanged.
        /// </summary>
        public string ControlSatate { get; set; }
    }

    public interface IAcquirer
    {
        event AcquirerImageReadyEventHandler ImageReady;
        event AcquirerErrorDetectedEventHandler ErrorDetected;
        event AcquirerCarouselDetectedEventHandler CarouselDetected;
        event AcquirerControlStateChangeEventHandler ControlStateChange;

        bool Initialize();
        bool Close();
        List<DeviceInfo> GetDeviceInformations();
        ImageInfo GetImageInfo();
        Exposure GetExposureInfo();
        bool SelectDevice(int deviceID);
        bool SetReady();
        bool SetStop();
        bool Commit();
        string GetStateString();
        string GetErrorString();
        bool DisplayProperty();
        bool StartAcquisition();
        bool StopAcquisition();
        bool StartCarousel();
        bool StopCarousel();
        bool SetScanArea(int nBitField, short nHighBitField);
        int GetDenOptixAutoStart();
        bool SetDenOptixAutoStart(int DenOptixAutoStart);
        short GetScanRes();
        /// <summary>
        /// The resolution is set as an Int16, the same type that GetScanRes returns.
        /// </summary>
        bool SetScanRes(Int16 ScanRes);
    }
}
