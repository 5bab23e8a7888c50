/*
 * Adapts an AxGxPictureLib ActiveX picture control to the IAcquirer interface. Initialize creates
 * the control and hooks its four events; every other member works on that one instance, and Close
 * disposes it and clears the field so Initialize can run again. Most methods wrap the control call
 * in try/catch, raise ErrorDetected with the exception message on failure and return false, null
 * or 0 instead of throwing. The control's image, error, carousel and state events are re-raised as
 * this class's own event types. SelectDevice stores the device ID that SetReady and SetStop later
 * pass back, and GetDeviceInformations changes it while listing.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

namespace Acquisition
{
    class CaldavoAcquirer : IAcquirer
    {
        /// <summary>
        /// Maps the control's numeric CtlState to names for GetStateString. The first twelve
        /// members are 0 to 11 and the camera group restarts at 20, so 21 is
        /// STATE_CAMERA_LIVE_VIDEO and 30 is STATE_CAMERA_GRABSWITCH; 12 to 19 have no name.
        /// </summary>
        private enum DeviceState : int
        {
            STATE_ACQ_CLOSED,
            STATE_ACQ_FATAL_ERROR,
            STATE_ACQ_NO_SCANNER,
            STATE_ACQ_INITIALIZING,
            STATE_ACQ_DIAGNOSTICS,
            STATE_ACQ_DOOR_OPEN,
            STATE_ACQ_IDLE,
            STATE_ACQ_THETA_STARTING,
            STATE_ACQ_THETA_SPINNING,
            STATE_ACQ_SCANNING,
            STATE_ACQ_SCAN_STOPPING,
            STATE_ACQ_THETA_STOPPING,
            STATE_CAMERA_CLOSED = 20,
            STATE_CAMERA_LIVE_VIDEO,
            STATE_CAMERA_OFF,
            STATE_CAMERA_ON,
            STATE_CAMERA_ON_HANDLE,
            STATE_CAMERA_OFF_HANDLE,
            STATE_CAMERA_FREEZED,
            STATE_CAMERA_ERROR,
            STATE_CAMERA_CAPTURE,
            STATE_CAMERA_FREEZESWITCH,
            STATE_CAMERA_GRABSWITCH

        }

        /// <summary>
        /// The one control instance. Null means Initialize has not run or Close has run;
        /// Initialize, DisplayProperty and the start and stop acquisition and carousel methods
        /// check for this before use.
        /// </summary>
        AxGxPictureLib.AxGxPictureCtrl _objaxGxPictureCtrl;
        /// <summary>
        /// Device ID from the last successful SelectDevice, 0 until then; SetReady and SetStop send
        /// it to the control.
        /// </summary>
        int _selectedDeviceID;
        /// <summary>
        /// Returned by GetErrorString. Initialize clears it, and only Initialize's catch and the
        /// event-handler catches write a message into it; the other methods report failures through
        /// ErrorDetected alone.
        /// </summary>
        string _lastErrorString;
        string _selectedDeviceName;
        /// <summary>
        /// Each event is raised only when it has subscribers, with this instance as sender.
        /// </summary>
        public event AcquirerImageReadyEventHandler ImageReady;
        public event AcquirerErrorDetectedEventHandler ErrorDetected;
        public event AcquirerCarouselDetectedEventHandler CarouselDetected;
        public event AcquirerControlStateChangeEventHandler ControlStateChange;
        #region Private Methods

        public CaldavoAcquirer()
        {
            _objaxGxPictureCtrl = null;
        }



        #endregion


        #region Public Methods      


        /// <summary>
        /// Returns false without any event when a control already exists, so a second call does
        /// nothing until Close has run.
        /// </summary>
        public bool Initialize()
        {
            if (this._objaxGxPictureCtrl != null)
                return false;

            try
            {
                _lastErrorString = string.Empty;
                _selectedDeviceName = string.Empty;
                // Creates the ActiveX wrapper and forces its creation without adding it to any
                // form; the four handlers are attached only after that step has succeeded.
                _objaxGxPictureCtrl = new AxGxPictureLib.AxGxPictureCtrl();
                _objaxGxPictureCtrl.CreateControl();

                _objaxGxPictureCtrl.ImageReadyFile += new AxGxPictureLib._IGxPictureEvents_ImageReadyFileEventHandler(_objaxGxPictureCtrl_ImageReadyFile);
                _objaxGxPictureCtrl.ErrorDetected += new AxGxPictureLib._IGxPictureEvents_ErrorDetectedEventHandler(_objaxGxPictureCtrl_ErrorDetected);
                _objaxGxPictureCtrl.CarouselDetected += new AxGxPictureLib._IGxPictureEvents_CarouselDetectedEventHandler(_objaxGxPictureCtrl_CarouselDetected);
                _objaxGxPictureCtrl.ControlStateChange += new AxGxPictureLib._IGxPictureEvents_ControlStateChangeEventHandler(_objaxGxPictureCtrl_ControlStateChange);
            }

            catch (Exception ex)
            {
                _lastErrorString = ex.Message;
                if (ErrorDetected != null)
                {
                    AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                    e.Error = _lastErrorString;
                    ErrorDetected(this, e);
                }
                return false;

            }
            return true;
        }

        /// <summary>
        /// Disposing and then clearing the field lets Initialize create a fresh control afterwards.
        /// Called with no control, the NullReferenceException is caught, raised as ErrorDetected
        /// and false is returned.
        /// </summary>
        public bool Close()
        {
            try
            {
                _objaxGxPictureCtrl.Dispose();
                _objaxGxPictureCtrl = null;

                return true;

            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }
            return false;
        }

        /// <summary>
        /// Lists devices in reverse index order, from Count down to 1, and gives an empty list when
        /// Count is 0. Memory, Magnification, SerialNumber and Description are read from the
        /// control, not per index, so they describe whichever device SelectDevice has just chosen.
        /// Example: with device 10 selected and three devices present, each of the three is
        /// selected in turn and the finally block selects 10 again.
        /// </summary>
        public List<DeviceInfo> GetDeviceInformations()
        {
            List<DeviceInfo> devInfoList = new List<DeviceInfo>();
            // Captured before the loop because each SelectDevice call below overwrites
            // _selectedDeviceID. When it is 0, nothing is restored and the device at index 1,
            // selected last, stays selected.
            int selectedDeviceID = _selectedDeviceID;
            try
            {
                for (short i = this._objaxGxPictureCtrl.Devices.Count; i > 0; i--)
                {
                    DeviceInfo info = new DeviceInfo();
                    info.Index = i;
                    info.DeviceID = this._objaxGxPictureCtrl.Devices.get_DeviceID(i);
                    info.DeviceName = _objaxGxPictureCtrl.Devices.get_DeviceName(i);
                    // Same ID as DeviceID, as its decimal text.
                    info.DeviceIDString = _objaxGxPictureCtrl.Devices.get_DeviceID(i).ToString();
                    info.FriendlyName = _objaxGxPictureCtrl.Devices.get_FriendlyName(i);
                    info.Modality = _objaxGxPictureCtrl.Devices.get_Modality(i);
                    // SelectDevice has already raised ErrorDetected on failure; the finally block
                    // still runs on this early return and restores the earlier selection.
                    if (!this.SelectDevice((short)_objaxGxPictureCtrl.Devices.get_DeviceID(i)))
                        return null;
                    info.IsInstalled = Convert.ToBoolean(_objaxGxPictureCtrl.IsInstalled(info.DeviceName));
                    info.IsAcquire = Convert.ToBoolean(_objaxGxPictureCtrl.IsAcquire(info.DeviceName));
                    info.Memory = _objaxGxPictureCtrl.Memory;
                    info.Magnification = _objaxGxPictureCtrl.Magnification;
                    info.SerialNumber = _objaxGxPictureCtrl.SerialNumber;
                    info.Description = _objaxGxPictureCtrl.Description;
                    devInfoList.Add(info);
                }
                return devInfoList;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }
            finally
            {
                // Give the selection back to the device selected before the listing.
                if (selectedDeviceID != 0)
                    this.SelectDevice(selectedDeviceID);
            }

            return null;

        }
        /// <summary>
        /// Returns null after raising ErrorDetected if any read fails, which includes the case
        /// where no control exists.
        /// </summary>
        public ImageInfo GetImageInfo()
        {

            try
            {
                ImageInfo info = new ImageInfo();
                info.Width = _objaxGxPictureCtrl.ImageWidth;
                info.Height = _objaxGxPictureCtrl.ImageHeight;
                info.BitAllocated = _objaxGxPictureCtrl.BitsPerPixel;
                info.BitStored = _objaxGxPictureCtrl.BitsPerPixel;
                info.ResX = _objaxGxPictureCtrl.Resolution;
                info.ResY = _objaxGxPictureCtrl.Resolution;
                info.MaxHistogram = _objaxGxPictureCtrl.MaxHistogram;
                info.MinHistogram = _objaxGxPictureCtrl.MinHistogram;
                info.Projection = _objaxGxPictureCtrl.Projection;
                info.Position = _objaxGxPictureCtrl.Position;
                info.PixelSize = _objaxGxPictureCtrl.PixelSize;
                info.Commited = _objaxGxPictureCtrl.Commited;

                return info;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }
            return null;
        }

        /// <summary>
        /// Copies the four exposure values from the control; returns null after ErrorDetected if
        /// any read fails.
        /// </summary>
        public Exposure GetExposureInfo()
        {
            try
            {
                Exposure exp = new Exposure();
                exp.ExposurekV = _objaxGxPictureCtrl.Exposure_kV;
                exp.ExposuremA = _objaxGxPictureCtrl.Exposure_mA;
                exp.Exposurems = _objaxGxPictureCtrl.Exposure_ms;
                exp.ExposureDose = _objaxGxPictureCtrl.Exposure_Dose;
                return exp;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }
            return null;
        }
       

        /// <summary>
        /// The ID is narrowed to short for the control, and _selectedDeviceID changes only after
        /// Select succeeds, so a failed call keeps the previous selection. Example: the form's
        /// default text "10" stores 10.
        /// </summary>
        public bool SelectDevice(int deviceID)
        {
            try
            {
                _objaxGxPictureCtrl.Select((short)deviceID);
                _selectedDeviceID = deviceID;
                return true;
            }

            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }

            return false;
        }

        /// <summary>
        /// Starts the device chosen by SelectDevice; without any earlier selection the stored ID
        /// sent here is 0.
        /// </summary>
        public bool SetReady()
        {
            try
            {
                _objaxGxPictureCtrl.StartDevice(_selectedDeviceID);
                return true;

            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }

            return false;
        }

        /// <summary>
        /// Stops the device by the same stored ID that SetReady used.
        /// </summary>
        public bool SetStop()
        {
            try
            {
                _objaxGxPictureCtrl.StopDevice(_selectedDeviceID);
                return true;

            }

            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);

            }
            return false;
        }

        public bool Commit()
        {
            try
            {
                _objaxGxPictureCtrl.Commit();
                return true;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }


            return false;
        }


        /// <summary>
        /// Casts CtlState to DeviceState and takes the member name: 6 gives "STATE_ACQ_IDLE", 22
        /// gives "STATE_CAMERA_OFF", and an unnamed value such as 15 comes back as "15". There is
        /// no try block, so with no control the NullReferenceException reaches the caller.
        /// </summary>
        public string GetStateString()
        {
            return ((DeviceState)_objaxGxPictureCtrl.CtlState).ToString();

        }



        /// <summary>
        /// Null before Initialize first runs, empty after it succeeds, otherwise the message last
        /// stored by Initialize or an event handler.
        /// </summary>
        public string GetErrorString()
        {
            return _lastErrorString;
        }
        #endregion




        //This event handler is called when ImageReadyFile event is called

        void _objaxGxPictureCtrl_ImageReadyFile(object sender, AxGxPictureLib._IGxPictureEvents_ImageReadyFileEvent e)
        {
            // A subscriber that throws is caught here: its message goes into _lastErrorString and
            // is raised again as ErrorDetected, so the exception does not propagate back into the
            // control's event.
            try
            {
                if (ImageReady != null)
                {
                    AcquirerImageReadyEvent acqEvent = new AcquirerImageReadyEvent();
                    // The control's sName is forwarded unchanged as the image file path.
                    acqEvent.Path = e.sName;
                    ImageReady(this, acqEvent);
                }
            }

            catch (Exception ex)
            {
                _lastErrorString = ex.Message;
                if (ErrorDetected != null)
                {
                    AcquirerErrorDetectedEvent acqErrorEvent = new AcquirerErrorDetectedEvent();
                    acqErrorEvent.Error = _lastErrorString;
                    ErrorDetected(this, acqErrorEvent);
                }
            }
        }


        //This event handler is called when ErrorDetected event is called
        void _objaxGxPictureCtrl_ErrorDetected(object sender, AxGxPictureLib._IGxPictureEvents_ErrorDetectedEvent e)
        {
            // Only the numeric code is forwarded, as text such as "Error Code = 5". If a
            // subscriber throws, the message is stored but not raised again, since raising
            // ErrorDetected here would reach the same subscribers.
            try
            {
                if (ErrorDetected != null)
                {
                    AcquirerErrorDetectedEvent acqEvent = new AcquirerErrorDetectedEvent();
                    acqEvent.Error = "Error Code = " + e.errorCode.ToString();
                    ErrorDetected(this, acqEvent);
                }
            }
            catch (Exception ex)
            {
                _lastErrorString = ex.Message;
            }

        }





        /// <summary>
        /// Returns false without raising ErrorDetected when no control exists. There is no try
        /// block, so an exception from DisplayProperties reaches the caller.
        /// </summary>
        public bool DisplayProperty()
        {
            if (this._objaxGxPictureCtrl != null)
            {
                this._objaxGxPictureCtrl.DisplayProperties();
                return true;
            }
            return false;
        }



        //This event handler is called when CarouselDetected event is called
        void _objaxGxPictureCtrl_CarouselDetected(object sender, AxGxPictureLib._IGxPictureEvents_CarouselDetectedEvent e)
        {
            // The carousel type is forwarded as its ToString text; a throwing subscriber is
            // handled the same way as in the image handler.
            try
            {
                if (CarouselDetected != null)
                {
                    AcquirerCarouselDetectedEvent acqEvent = new AcquirerCarouselDetectedEvent();
                    acqEvent.Carousel = e.sCarouselType.ToString();
                    CarouselDetected(this, acqEvent);
                }
            }

            catch (Exception ex)
            {
                _lastErrorString = ex.Message;
                if (ErrorDetected != null)
                {
                    AcquirerErrorDetectedEvent acqErrorEvent = new AcquirerErrorDetectedEvent();
                    acqErrorEvent.Error = _lastErrorString;
                    ErrorDetected(this, acqErrorEvent);
                }
            }
        }

        //This event handler is called when _objaxGxPictureCtrl_ControlStateChange event is called
        void _objaxGxPictureCtrl_ControlStateChange(object sender, AxGxPictureLib._IGxPictureEvents_ControlStateChangeEvent e)
        {
            // The new state goes out as sNewState's ToString text, not through DeviceState;
            // AcquisitionForm pairs it with GetStateString to show the DeviceState name.
            try
            {
                if (ControlStateChange != null)
                {
                    AcquirerControlStateChangeEvent acqEvent = new AcquirerControlStateChangeEvent();
                    acqEvent.ControlSatate = e.sNewState.ToString();
                    ControlStateChange(this, acqEvent);
                }
            }

            catch (Exception ex)
            {
                _lastErrorString = ex.Message;
                if (ErrorDetected != null)
                {
                    AcquirerErrorDetectedEvent acqErrorEvent = new AcquirerErrorDetectedEvent();
                    acqErrorEvent.Error = _lastErrorString;
                    ErrorDetected(this, acqErrorEvent);
                }
            }
        }



        /// <summary>
        /// With no control this returns false without raising ErrorDetected, unlike SetScanArea and
        /// the other unguarded methods; StopAcquisition, StartCarousel and StopCarousel behave the
        /// same way.
        /// </summary>
        public bool StartAcquisition()
        {
            try
            {
                if (this._objaxGxPictureCtrl != null)
                {
                    this._objaxGxPictureCtrl.StartAcquisition();
                    return true;
                }
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }


        public bool StopAcquisition()
        {
            try
            {
                if (this._objaxGxPictureCtrl != null)
                {
                    this._objaxGxPictureCtrl.StopAcqusition();

                    return true;
                }
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }


        public bool StartCarousel()
        {
            try
            {
                if (this._objaxGxPictureCtrl != null)
                {
                    this._objaxGxPictureCtrl.StartCarousel();

                    return true;
                }
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }


        public bool StopCarousel()
        {
            try
            {
                if (this._objaxGxPictureCtrl != null)
                {
                    this._objaxGxPictureCtrl.StopCarousel();

                    return true;
                }
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }



        /// <summary>
        /// Passes both bit fields to the control unchanged; the form's "1,0" arrives as (1, 0).
        /// With no control, the NullReferenceException is caught and becomes ErrorDetected and
        /// false.
        /// </summary>
        public bool SetScanArea(int nBitField, short nHighBitField)
        {
            try
            {
                this._objaxGxPictureCtrl.SetScanArea(nBitField, nHighBitField);
                return true;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }


        /// <summary>
        /// Returns 0 on failure, which a caller can tell apart from a real 0 reading only by the
        /// ErrorDetected event.
        /// </summary>
        public int GetDenOptixAutoStart()
        {
            try
            {
                return this._objaxGxPictureCtrl.DenOptixAutoStart;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return 0;
        }

        public bool SetDenOptixAutoStart(int DenOptixAutoStart)
        {
            try
            {
                this._objaxGxPictureCtrl.DenOptixAutoStart = DenOptixAutoStart;
                return true;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }

        /// <summary>
        /// As with the auto start value, a failed read returns 0 after raising ErrorDetected.
        /// </summary>
        public short GetScanRes()
        {
            try
            {
                return this._objaxGxPictureCtrl.ScanRes;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return 0;
        }

        /// <summary>
        /// The form parses its default "300" text and passes the value through unchanged as Int16.
        /// </summary>
        public bool SetScanRes(Int16 ScanRes)
        {
            try
            {
                this._objaxGxPictureCtrl.ScanRes = ScanRes;
                return true;
            }
            catch (Exception ex)
            {
                AcquirerErrorDetectedEvent e = new AcquirerErrorDetectedEvent();
                e.Error = ex.Message;
                ErrorDetected?.Invoke(this, e);
            }
            return false;
        }

    }
}
