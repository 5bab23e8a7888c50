/*
 * Stand-in for the ActiveX picture control wrapper (AxInterop.GxPictureLib) and the X-ray devices
 * behind it: a scanner with a carousel (id 1), a bridge that is not installed (id 4), a sensor
 * (id 10) and a camera (id 11). States use the numbers of CaldavoAcquirer.DeviceState; events are
 * posted to the control's own thread, as an ActiveX control does. An acquisition writes a real
 * grayscale BMP into the temp folder. Refused calls throw COMException and raise ErrorDetected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AxGxPictureLib
{
    public class _IGxPictureEvents_ImageReadyFileEvent
    {
        public string sName;
        public string sModality;
        public short nPosition;
        public int nSource;
        public _IGxPictureEvents_ImageReadyFileEvent(string sName, string sModality, short nPosition, int nSource)
        {
            this.sName = sName; this.sModality = sModality; this.nPosition = nPosition; this.nSource = nSource;
        }
    }

    public class _IGxPictureEvents_ErrorDetectedEvent
    {
        public int errorCode;
        public _IGxPictureEvents_ErrorDetectedEvent(int errorCode) { this.errorCode = errorCode; }
    }

    public class _IGxPictureEvents_CarouselDetectedEvent
    {
        public short sCarouselType;
        public _IGxPictureEvents_CarouselDetectedEvent(short sCarouselType) { this.sCarouselType = sCarouselType; }
    }

    public class _IGxPictureEvents_ControlStateChangeEvent
    {
        public short sNewState;
        public _IGxPictureEvents_ControlStateChangeEvent(short sNewState) { this.sNewState = sNewState; }
    }

    public delegate void _IGxPictureEvents_ImageReadyFileEventHandler(object sender, _IGxPictureEvents_ImageReadyFileEvent e);
    public delegate void _IGxPictureEvents_ErrorDetectedEventHandler(object sender, _IGxPictureEvents_ErrorDetectedEvent e);
    public delegate void _IGxPictureEvents_CarouselDetectedEventHandler(object sender, _IGxPictureEvents_CarouselDetectedEvent e);
    public delegate void _IGxPictureEvents_ControlStateChangeEventHandler(object sender, _IGxPictureEvents_ControlStateChangeEvent e);

    public class AxGxDeviceList
    {
        internal List<AxGxPictureCtrl.Device> Items;
        public short Count { get { return (short)Items.Count; } }
        public int get_DeviceID(short Index) { return At(Index).ID; }
        public string get_DeviceName(short Index) { return At(Index).Name; }
        public string get_FriendlyName(short Index) { return At(Index).Friendly; }
        public string get_Modality(short Index) { return At(Index).Modality; }

        AxGxPictureCtrl.Device At(short index)
        {
            if (index < 1 || index > Items.Count)
                throw new COMException("Invalid device index " + index, unchecked((int)0x8002000B));
            return Items[index - 1];
        }
    }

    public class AxGxPictureCtrl : Control
    {
        const int E_INVALIDARG = unchecked((int)0x80070057), E_UNEXPECTED = unchecked((int)0x8000FFFF), E_NOTIMPL = unchecked((int)0x80004001);
        const short IDLE = 6, SPINNING = 8, SCANNING = 9, CAMERA_CLOSED = 20, CAMERA_ON = 23, CAMERA_CAPTURE = 28;

        internal class Device
        {
            public int ID, Memory, Run;
            public string Name, Friendly, Modality, Serial, Description, Projection;
            public bool Installed, Acquire, Camera;
            public double Magnification, PixelSize, WidthMm, HeightMm, kV, mA, ms;
            public short Bits, State, Carousel;
        }

        readonly List<Device> _devices = new List<Device>
        {
            new Device { ID = 1, Name = "PSPScanner", Friendly = "Phosphor plate scanner", Modality = "IO", Serial = "PS-0001", Description = "Plate scanner", Projection = "Plate", Installed = true, Acquire = true, Carousel = 2, Memory = 64, Magnification = 1.0, WidthMm = 31, HeightMm = 41, Bits = 8 },
            new Device { ID = 4, Name = "DDELink", Friendly = "DDE image link", Modality = "OT", Serial = "DL-0001", Description = "Image link", Magnification = 1.0, Bits = 8 },
            new Device { ID = 10, Name = "CMOSSensor", Friendly = "Intraoral sensor", Modality = "IO", Serial = "CS-0700", Description = "Sensor size 2", Projection = "Periapical", Installed = true, Acquire = true, Memory = 16, Magnification = 1.0, PixelSize = 19.5, WidthMm = 26, HeightMm = 36, kV = 70, mA = 7, ms = 125, Bits = 8 },
            new Device { ID = 11, Name = "IOCamera", Friendly = "Intraoral camera", Modality = "XC", Serial = "IC-0011", Description = "Camera", Projection = "Intraoral", Installed = true, Acquire = true, Camera = true, Memory = 32, Magnification = 1.2, PixelSize = 50, WidthMm = 32, HeightMm = 24, Bits = 24, State = CAMERA_CLOSED },
        };
        Device _sel;
        int _scanArea = 1, _shots;
        short _scanAreaHigh, _scanRes = 300;
        Form _props;

        public AxGxDeviceList Devices { get { return new AxGxDeviceList { Items = _devices }; } }
        public int Memory { get { return Sel().Memory; } }
        public double Magnification { get { return Sel().Magnification; } }
        public string SerialNumber { get { return Sel().Serial; } }
        public string Description { get { return Sel().Description; } }
        public short CtlState { get { return _sel == null ? (short)0 : _sel.State; } }
        public int DenOptixAutoStart { get; set; }

        // Values of the last acquired image
        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }
        public short BitsPerPixel { get; private set; }
        public int Resolution { get; private set; }
        public int MaxHistogram { get; private set; }
        public int MinHistogram { get; private set; }
        public string Projection { get; private set; }
        public short Position { get; private set; }
        public double PixelSize { get; private set; }
        public bool Commited { get; private set; }
        public double Exposure_kV { get; private set; }
        public double Exposure_mA { get; private set; }
        public double Exposure_ms { get; private set; }
        public double Exposure_Dose { get; private set; }

        public event _IGxPictureEvents_ImageReadyFileEventHandler ImageReadyFile;
        public event _IGxPictureEvents_ErrorDetectedEventHandler ErrorDetected;
        public event _IGxPictureEvents_CarouselDetectedEventHandler CarouselDetected;
        public event _IGxPictureEvents_ControlStateChangeEventHandler ControlStateChange;

        public short ScanRes
        {
            get { return _scanRes; }
            set
            {
                if (value != 150 && value != 300 && value != 600)
                    throw Fail(E_INVALIDARG, "Scan resolution must be 150, 300 or 600 dpi");
                _scanRes = value;
            }
        }

        public int IsInstalled(string sDeviceName) { return _devices.Exists(d => d.Name == sDeviceName && d.Installed) ? 1 : 0; }
        public int IsAcquire(string sDeviceName) { return _devices.Exists(d => d.Name == sDeviceName && d.Acquire) ? 1 : 0; }

        public void Select(short nDevice) { _sel = Find(nDevice); }

        public void StartDevice(int lDeviceID)
        {
            Device d = Find(lDeviceID);
            if (!d.Installed)
                throw Fail(E_UNEXPECTED, d.Name + " is not installed");
            if (d.State != Closed(d))
                return;
            SetState(d, (short)(d.Camera ? 22 : 3));
            After(d, 200, () => SetState(d, d.Camera ? CAMERA_ON : IDLE));
        }

        public void StopDevice(int lDeviceID)
        {
            Device d = Find(lDeviceID);
            d.Run++;
            SetState(d, Closed(d));
        }

        public void StartAcquisition()
        {
            Device d = Sel();
            if (!d.Acquire)
                throw Fail(E_NOTIMPL, d.Name + " does not acquire images");
            short ready = Ready(d);
            if (d.State != ready)
                throw Fail(E_UNEXPECTED, d.Name + " is not ready to acquire (state " + d.State + ")");
            SetState(d, d.Camera ? CAMERA_CAPTURE : SCANNING);
            int delay = 0;
            for (short slot = 1; slot <= 48; slot++)
            {
                short pos = slot;
                bool scan = d.Carousel != 0 ? (slot <= 32 ? (_scanArea >> (slot - 1) & 1) : (_scanAreaHigh >> (slot - 33) & 1)) != 0 : slot == 1;
                if (scan)
                    After(d, delay += 300, () => Acquired(d, pos));
            }
            After(d, delay + 100, () => SetState(d, ready));
        }

        public void StopAcqusition()
        {
            Device d = Sel();
            if (d.State != SCANNING && d.State != CAMERA_CAPTURE)
                return;
            d.Run++;
            SetState(d, Ready(d));
        }

        public void StartCarousel()
        {
            Device d = Scanner();
            if (d.State != IDLE)
                throw Fail(E_UNEXPECTED, d.Name + " is not idle (state " + d.State + ")");
            SetState(d, 7);
            After(d, 200, () =>
            {
                SetState(d, SPINNING);
                CarouselDetected?.Invoke(this, new _IGxPictureEvents_CarouselDetectedEvent(d.Carousel));
                if (DenOptixAutoStart != 0)
                    StartAcquisition();
            });
        }

        public void StopCarousel()
        {
            Device d = Scanner();
            if (d.State != SPINNING && d.State != SCANNING)
                return;
            d.Run++;
            SetState(d, 11);
            After(d, 200, () => SetState(d, IDLE));
        }

        public void SetScanArea(int nBitField, short nHighBitField)
        {
            Scanner();
            if (nBitField == 0 && nHighBitField == 0)
                throw Fail(E_INVALIDARG, "Empty scan area");
            _scanArea = nBitField;
            _scanAreaHigh = nHighBitField;
        }

        public void Commit()
        {
            if (ImageWidth == 0)
                throw Fail(E_UNEXPECTED, "No image to commit");
            Commited = true;
        }

        public void DisplayProperties()
        {
            if (_props == null || _props.IsDisposed)
            {
                _props = new Form { Text = "Device properties", Size = new Size(420, 220) };
                _props.Controls.Add(new ListBox { Dock = DockStyle.Fill });
            }
            ListBox list = (ListBox)_props.Controls[0];
            list.Items.Clear();
            foreach (Device d in _devices)
                list.Items.Add((d == _sel ? "* " : "  ") + d.ID + " " + d.Name + " " + d.Serial + " state " + d.State + (d.Installed ? "" : " (not installed)"));
            list.Items.Add("Scan resolution " + _scanRes + " dpi, scan area " + _scanArea + "/" + _scanAreaHigh + ", auto start " + DenOptixAutoStart);
            _props.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _props != null)
                _props.Dispose();
            base.Dispose(disposing);
        }

        void Acquired(Device d, short position)
        {
            double pixel = d.Carousel != 0 ? 25400.0 / _scanRes : d.PixelSize;
            int w = (int)(d.WidthMm * 1000 / pixel), h = (int)(d.HeightMm * 1000 / pixel), bytes = d.Bits / 8, min = 255, max = 0;
            string path = Path.Combine(Path.GetTempPath(), "GxImage_" + d.ID + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (++_shots) + ".bmp");
            using (Bitmap bmp = new Bitmap(w, h, bytes == 1 ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb))
            {
                if (bytes == 1)
                {
                    ColorPalette pal = bmp.Palette;
                    for (int i = 0; i < 256; i++)
                        pal.Entries[i] = Color.FromArgb(i, i, i);
                    bmp.Palette = pal;
                }
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bmp.PixelFormat);
                byte[] row = new byte[data.Stride];
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        double dx = x - w / 2.0, dy = y - h / 2.0;
                        int v = 230 - (int)(200 * Math.Sqrt(dx * dx + dy * dy) / Math.Sqrt(w * w + h * h) * 2) + position;
                        v = Math.Max(0, Math.Min(255, v));
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                        for (int b = 0; b < bytes; b++)
                            row[x * bytes + b] = (byte)v;
                    }
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, data.Stride);
                }
                bmp.UnlockBits(data);
                bmp.Save(path, ImageFormat.Bmp);
            }
            ImageWidth = w; ImageHeight = h; BitsPerPixel = d.Bits; Resolution = (int)Math.Round(25400 / pixel);
            MinHistogram = min; MaxHistogram = max; Projection = d.Projection; Position = position; PixelSize = pixel; Commited = false;
            Exposure_kV = d.kV; Exposure_mA = d.mA; Exposure_ms = d.ms; Exposure_Dose = d.kV * d.kV * d.mA * d.ms / 1e6;
            ImageReadyFile?.Invoke(this, new _IGxPictureEvents_ImageReadyFileEvent(path, d.Modality, position, d.ID));
        }

        Device Find(int id)
        {
            Device d = _devices.Find(x => x.ID == id);
            if (d == null)
                throw Fail(E_INVALIDARG, "Unknown device id " + id);
            return d;
        }

        Device Sel()
        {
            if (_sel == null)
                throw Fail(E_UNEXPECTED, "No device selected");
            return _sel;
        }

        Device Scanner()
        {
            if (Sel().Carousel == 0)
                throw Fail(E_NOTIMPL, _sel.Name + " has no carousel");
            return _sel;
        }

        static short Closed(Device d) { return d.Camera ? CAMERA_CLOSED : (short)0; }
        static short Ready(Device d) { return d.Camera ? CAMERA_ON : d.Carousel != 0 ? SPINNING : IDLE; }

        void SetState(Device d, short state)
        {
            d.State = state;
            ControlStateChange?.Invoke(this, new _IGxPictureEvents_ControlStateChangeEvent(state));
        }

        COMException Fail(int hr, string message)
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(() => ErrorDetected?.Invoke(this, new _IGxPictureEvents_ErrorDetectedEvent(hr))));
            return new COMException(message, hr);
        }

        // Runs a step of the device on the control's thread later, unless the device was stopped meanwhile
        void After(Device d, int ms, Action step)
        {
            int run = d.Run;
            Task.Delay(ms).ContinueWith(t =>
            {
                try { BeginInvoke(new MethodInvoker(() => { if (d.Run == run && !IsDisposed) step(); })); }
                catch (InvalidOperationException) { }
            });
        }
    }
}
