/*
 * A test window that drives one IAcquirer by hand. Each button hands a single acquirer call to
 * Run, which writes the result or the exception message as a line in the log list box. The
 * constructor subscribes to the four acquirer events; a ready image is loaded into the picture box
 * and followed by its image and exposure details. Describe turns any result, whether a flag, a
 * number or a data object, into one line of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Acquisition
{
    public partial class AcquisitionForm : Form
    {
        /// <summary>
        /// The field initializer runs before the constructor, so the instance exists when its
        /// events are hooked below. Nothing in the form calls Initialize on its own; that happens
        /// only through the Initialize button.
        /// </summary>
        readonly IAcquirer _acquirer = new AcquirerFactory().CreateAcquirer();

        public AcquisitionForm()
        {
            InitializeComponent();
            _acquirer.ImageReady += Acquirer_ImageReady;
            _acquirer.ErrorDetected += (s, e) => Log("Error detected: " + e.Error);
            _acquirer.CarouselDetected += (s, e) => Log("Carousel detected: " + e.Carousel);
            // The label shows the name read back through GetStateString, while the log line also
            // carries the raw new-state text sent with the event.
            _acquirer.ControlStateChange += (s, e) =>
            {
                lblState.Text = "State: " + _acquirer.GetStateString();
                Log("State change: " + e.ControlSatate + " " + lblState.Text);
            };
        }

        /// <summary>
        /// Loads the reported file into the picture box, then reuses the Image info handler so
        /// details are logged for each new image. With CaldavoAcquirer, an exception thrown here is
        /// caught by its ImageReadyFile handler and comes back as an ErrorDetected log line.
        /// </summary>
        void Acquirer_ImageReady(object sender, AcquirerImageReadyEvent e)
        {
            Log("Image ready: " + e.Path);
            picImage.Load(e.Path);
            btnImageInfo_Click(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Two separate Run calls, so if reading the image info throws, the exposure values are
        /// still read and logged.
        /// </summary>
        void btnImageInfo_Click(object sender, EventArgs e)
        {
            Run("Image info", () => _acquirer.GetImageInfo());
            Run("Exposure", () => _acquirer.GetExposureInfo());
        }

        void btnInitialize_Click(object sender, EventArgs e) { Run("Initialize", () => _acquirer.Initialize()); }
        /// <summary>
        /// Parsing runs inside the lambda, so text that is not a number is caught by Run and logged
        /// as "Select failed" instead of escaping the click. The scan resolution and auto start
        /// setters below parse the same way.
        /// </summary>
        void btnSelect_Click(object sender, EventArgs e) { Run("Select", () => _acquirer.SelectDevice(int.Parse(txtDevice.Text))); }
        void btnReady_Click(object sender, EventArgs e) { Run("Ready", () => _acquirer.SetReady()); }
        void btnStop_Click(object sender, EventArgs e) { Run("Stop", () => _acquirer.SetStop()); }
        void btnStartAcquisition_Click(object sender, EventArgs e) { Run("Start acquisition", () => _acquirer.StartAcquisition()); }
        void btnStopAcquisition_Click(object sender, EventArgs e) { Run("Stop acquisition", () => _acquirer.StopAcquisition()); }
        void btnCommit_Click(object sender, EventArgs e) { Run("Commit", () => _acquirer.Commit()); }
        void btnStartCarousel_Click(object sender, EventArgs e) { Run("Start carousel", () => _acquirer.StartCarousel()); }
        void btnStopCarousel_Click(object sender, EventArgs e) { Run("Stop carousel", () => _acquirer.StopCarousel()); }
        void btnGetScanRes_Click(object sender, EventArgs e) { Run("Scan res", () => _acquirer.GetScanRes()); }
        void btnSetScanRes_Click(object sender, EventArgs e) { Run("Set scan res", () => _acquirer.SetScanRes(short.Parse(txtScanRes.Text))); }
        void btnGetAutoStart_Click(object sender, EventArgs e) { Run("Auto start", () => _acquirer.GetDenOptixAutoStart()); }
        void btnSetAutoStart_Click(object sender, EventArgs e) { Run("Set auto start", () => _acquirer.SetDenOptixAutoStart(int.Parse(txtAutoStart.Text))); }
        void btnProperties_Click(object sender, EventArgs e) { Run("Properties", () => _acquirer.DisplayProperty()); }
        void btnState_Click(object sender, EventArgs e) { Run("State", () => _acquirer.GetStateString()); }
        void btnError_Click(object sender, EventArgs e) { Run("Error", () => _acquirer.GetErrorString()); }
        void btnClose_Click(object sender, EventArgs e) { Run("Close", () => _acquirer.Close()); }

        /// <summary>
        /// Logs one indented line per device, then the summary line with the count, or "(none)"
        /// when the acquirer returns null.
        /// </summary>
        void btnDevices_Click(object sender, EventArgs e)
        {
            Run("Devices", () =>
            {
                List<DeviceInfo> devices = _acquirer.GetDeviceInformations();
                devices?.ForEach(d => Log("  " + Describe(d)));
                return devices?.Count;
            });
        }

        void btnScanArea_Click(object sender, EventArgs e)
        {
            // The default text "1,0" becomes SetScanArea(1, 0). Indexing and parsing run inside
            // the lambda, so text without a comma fails on area[1] and is logged by Run.
            string[] area = txtScanArea.Text.Split(',');
            Run("Set scan area", () => _acquirer.SetScanArea(int.Parse(area[0]), short.Parse(area[1])));
        }

        /// <summary>
        /// Both the call and Describe run inside the try, so any exception from either is logged as
        /// "&lt;job&gt; failed: message" and the form keeps running.
        /// </summary>
        void Run(string job, Func<object> call)
        {
            try
            {
                Log(job + ": " + Describe(call()));
            }
            catch (Exception ex)
            {
                Log(job + " failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Null gives "(none)"; strings and primitives use ToString, so true gives "True" and a
        /// boxed int? of 3 gives "3". Any other object lists its public properties, so an Exposure
        /// prints as "ExposurekV=…, ExposuremA=…, Exposurems=…, ExposureDose=…".
        /// </summary>
        static string Describe(object o)
        {
            if (o == null || o is string || o.GetType().IsPrimitive)
                return o == null ? "(none)" : o.ToString();
            return string.Join(", ", o.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(o, null)));
        }

        /// <summary>
        /// Setting TopIndex to the last index scrolls the list so the newest line is visible.
        /// </summary>
        void Log(string text)
        {
            lstLog.Items.Add(text);
            lstLog.TopIndex = lstLog.Items.Count - 1;
        }
    }
}
