/*
 * Drives an IAcquirer from AcquirerFactory through its device cycle: Initialize, SelectDevice,
 * SetReady, acquisition or carousel scanning, Commit, stopping and Close. It also works the
 * AcquisitionForm through its named buttons. Create hooks the four events into per-test lists.
 * Events come through the control's message queue, so tests call Pump until the expected state
 * string, image count or error count shows up. Images arrive as file paths, which the tests open
 * as bitmaps and then delete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Acquisition;
using Xunit;

namespace DesktopTests
{
    public class AcquisitionTests
    {
        /// <summary>
        /// These are the device IDs passed to SelectDevice, and DeviceInfo reports them as
        /// DeviceID.
        /// </summary>
        const int Scanner = 1, Bridge = 4, Sensor = 10, Camera = 11;
        /// <summary>
        /// xunit builds a new instance for each test, so these lists start empty every time. The
        /// handlers hooked in Create append each event's payload.
        /// </summary>
        readonly List<string> images = new List<string>(), errors = new List<string>(), states = new List<string>(), carousels = new List<string>();

        IAcquirer Create()
        {
            IAcquirer a = new AcquirerFactory().CreateAcquirer();
            a.ImageReady += (s, e) => images.Add(e.Path);
            a.ErrorDetected += (s, e) => errors.Add(e.Error);
            a.CarouselDetected += (s, e) => carousels.Add(e.Carousel);
            a.ControlStateChange += (s, e) => states.Add(e.ControlSatate);
            return a;
        }

        // Events come through the control's message queue
        static bool Pump(Func<bool> done, int ms = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Loops until the condition holds or ms milliseconds pass, letting queued messages run
            // through DoEvents. done() is checked once more at the end, so a condition met right
            // at the deadline still counts; false means the wait timed out.
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Takes a new acquirer to the given state. Initialize, SelectDevice and SetReady run in
        /// that order, and the state is reached only after messages are pumped.
        /// </summary>
        IAcquirer Ready(int device, string state = "STATE_ACQ_IDLE")
        {
            IAcquirer a = Create();
            Assert.True(a.Initialize());
            Assert.True(a.SelectDevice(device));
            Assert.True(a.SetReady());
            Assert.True(Pump(() => a.GetStateString() == state));
            return a;
        }

        [Fact]
        public void InitializeListsDevicesAndSelectsOne()
        {
            IAcquirer a = Create();
            Assert.True(a.Initialize());
            List<DeviceInfo> devices = a.GetDeviceInformations();
            // Devices are listed from the highest ID down. The bridge is listed but not installed,
            // which is what makes its SetReady fail in the refusal test.
            Assert.Equal(new[] { 11, 10, 4, 1 }, devices.Select(d => d.DeviceID));
            DeviceInfo sensor = devices.Single(d => d.DeviceID == Sensor);
            Assert.Equal("10", sensor.DeviceIDString);
            Assert.True(sensor.IsInstalled && sensor.IsAcquire);
            Assert.False(string.IsNullOrEmpty(sensor.SerialNumber));
            Assert.False(devices.Single(d => d.DeviceID == Bridge).IsInstalled);
            Assert.True(a.SelectDevice(Sensor));
            // Selecting a device leaves it closed until SetReady.
            Assert.Equal("STATE_ACQ_CLOSED", a.GetStateString());
            Assert.Empty(errors);

            // listing leaves the selected device selected
            Assert.True(a.SelectDevice(Camera));
            Assert.NotNull(a.GetDeviceInformations());
            Assert.True(a.SetReady());
            Assert.True(Pump(() => a.GetStateString() == "STATE_CAMERA_ON"));
            a.Close();
        }

        [Fact]
        public void ReadyAndStopChangeTheDeviceState()
        {
            IAcquirer a = Ready(Sensor);
            // Reaching idle raised two ControlStateChange events with these values. SetStop takes
            // the state back to closed without any pumping.
            Assert.Equal(new[] { "3", "6" }, states);
            Assert.True(a.SetStop());
            Assert.Equal("STATE_ACQ_CLOSED", a.GetStateString());
            a.Close();
        }

        [Fact]
        public void AcquisitionDeliversTheImageWithItsInfoAndExposureAndCommits()
        {
            IAcquirer a = Ready(Sensor);
            Assert.True(a.StartAcquisition());
            // The image path and the idle state both arrive through the queue, so the test waits
            // for both.
            Assert.True(Pump(() => images.Count == 1 && a.GetStateString() == "STATE_ACQ_IDLE"));
            ImageInfo info = a.GetImageInfo();
            using (Bitmap bmp = new Bitmap(images[0]))
            {
                // The saved file's size and bits per pixel must match what GetImageInfo reports.
                Assert.Equal(new Size(info.Width, info.Height), bmp.Size);
                Assert.Equal(info.BitAllocated, Image.GetPixelFormatSize(bmp.PixelFormat));
            }
            Assert.True(info.MinHistogram < info.MaxHistogram);
            Assert.True(a.GetExposureInfo().ExposureDose > 0);
            // The image starts uncommitted, and Commit sets the flag that GetImageInfo reports.
            Assert.False(info.Commited);
            Assert.True(a.Commit());
            Assert.True(a.GetImageInfo().Commited);
            a.Close();
            File.Delete(images[0]);
        }

        [Fact]
        public void StopAcquisitionCancelsTheImage()
        {
            IAcquirer a = Ready(Sensor);
            Assert.True(a.StartAcquisition());
            // Start and stop change the state at once, without pumping. Pumping for 800 ms
            // afterwards must bring no image, so Pump returns false.
            Assert.Equal("STATE_ACQ_SCANNING", a.GetStateString());
            Assert.True(a.StopAcquisition());
            Assert.Equal("STATE_ACQ_IDLE", a.GetStateString());
            Assert.False(Pump(() => images.Count > 0, 800));
            a.Close();
        }

        [Fact]
        public void CarouselScansItsScanAreaAtTheScanResolution()
        {
            IAcquirer a = Ready(Scanner);
            Assert.True(a.SetScanRes(150));
            Assert.Equal(150, a.GetScanRes());
            Assert.True(a.SetScanArea(0x5, 0));
            Assert.True(a.SetDenOptixAutoStart(1));
            Assert.Equal(1, a.GetDenOptixAutoStart());
            Assert.True(a.StartCarousel());
            // The carousel is still spinning after two images. StopCarousel brings it back to idle
            // only once messages are pumped.
            Assert.True(Pump(() => images.Count == 2 && a.GetStateString() == "STATE_ACQ_THETA_SPINNING"));
            Assert.Equal(new[] { "2" }, carousels);
            ImageInfo info = a.GetImageInfo();
            Assert.Equal(3, info.Position);
            Assert.Equal(150, info.ResX);
            Assert.Equal(183, info.Width);
            Assert.True(a.StopCarousel());
            Assert.True(Pump(() => a.GetStateString() == "STATE_ACQ_IDLE"));
            a.Close();
            images.ForEach(File.Delete);
        }

        [Fact]
        public void PropertiesOpenWithoutBlocking()
        {
            IAcquirer a = Create();
            // DisplayProperty fails before Initialize. After it, the call returns true while a
            // form titled "Device properties" is still open, so it does not wait for the form to
            // close.
            Assert.False(a.DisplayProperty());
            a.Initialize();
            Assert.True(a.DisplayProperty());
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "Device properties");
            a.Close();
        }

        [Fact]
        public void CloseReleasesTheControlOnce()
        {
            IAcquirer a = Create();
            a.Initialize();
            // A second Close fails and raises the single error event; Initialize works again after
            // Close.
            Assert.True(a.Close());
            Assert.False(a.Close());
            Assert.Single(errors);
            Assert.True(a.Initialize());
            a.Close();
        }

        [Fact]
        public void CallsBeforeInitializeAndInitializeTwiceFail()
        {
            IAcquirer a = Create();
            // Before Initialize, SelectDevice and GetDeviceInformations each raise one error (two
            // in all) and answer false and null.
            Assert.False(a.SelectDevice(Sensor));
            Assert.Null(a.GetDeviceInformations());
            Assert.Equal(2, errors.Count);
            Assert.False(a.StartAcquisition());
            Assert.True(a.Initialize());
            Assert.False(a.Initialize());
            a.Close();

            // with no error handler a failing call still answers false
            IAcquirer quiet = new AcquirerFactory().CreateAcquirer();
            Assert.False(quiet.Close());
            Assert.False(quiet.SelectDevice(Sensor));
        }

        [Fact]
        public void DeviceRefusesUnknownIdsAndCallsInTheWrongState()
        {
            IAcquirer a = Create();
            a.Initialize();
            // An unknown ID is refused at once with a single "Unknown device" error, before any
            // pumping.
            Assert.False(a.SelectDevice(99));
            Assert.Contains("Unknown device", errors.Single());
            // The bridge can be selected, but SetReady fails because it is not installed. The
            // sensor, selected but still closed, refuses acquisition, carousel and commit.
            Assert.True(a.SelectDevice(Bridge));
            Assert.False(a.SetReady());
            Assert.True(a.SelectDevice(Sensor));
            Assert.False(a.StartAcquisition());
            Assert.False(a.StartCarousel());
            Assert.False(a.Commit());
            // These "Error Code = " errors arrive through the message queue, so the test pumps
            // until five of them are in.
            Assert.True(Pump(() => errors.Count(e => e.StartsWith("Error Code = ")) == 5));
            a.Close();
        }

        [Fact]
        public void FormAcquiresAndShowsAnImage()
        {
            using (AcquisitionForm form = new AcquisitionForm())
            {
                form.Show();
                // Controls are found by name anywhere in the form, and each name must match
                // exactly one control.
                Func<string, Control> find = name => form.Controls.Find(name, true).Single();
                foreach (string button in new[] { "btnInitialize", "btnSelect", "btnReady" })
                    ((Button)find(button)).PerformClick();
                Assert.True(Pump(() => find("lblState").Text == "State: STATE_ACQ_IDLE"));
                ((Button)find("btnStartAcquisition")).PerformClick();
                PictureBox picture = (PictureBox)find("picImage");
                Assert.True(Pump(() => picture.Image != null));
                // The log must hold an image-info line whose width matches the picture shown.
                Assert.Contains(((ListBox)find("lstLog")).Items.Cast<string>(), line => line.StartsWith("Image info: Width=" + picture.Image.Width));
                ((Button)find("btnClose")).PerformClick();
                // The acquired file is deleted through the picture box's ImageLocation.
                File.Delete(picture.ImageLocation);
            }
        }
    }
}
