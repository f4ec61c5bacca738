/*
 * Tests the X-ray sensor classes of the LanveZa program through its FormXray2 form. The
 * serial-check theory shows the form as a user would, dismissing the refusal message box and
 * checking that the program closes without an image. The acquisition tests use BehindTheCheck to
 * wire a sensor to the form's handlers the way Load does, open the device directly and pump
 * messages until a thumbnail appears. The remaining tests drive single XrayCruxcan, XrayOptime and
 * XrayPluto objects and the Pluto setup form without a FormXray2.
 */
extern alias LanveZaExe;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriTra.Common;
using LanveZaExe::LanveZa;
using Xunit;

namespace GalriTra.Tests.LanveZa
{
    using CdxImage = global::GalriTra.CdxImage;

    /// <summary>
    /// The Schick, Pluto and Cruxcan sensors through their SDK stand-ins: each is refused by its
    /// serial check from the start, and its acquisition is driven from behind the check. The
    /// Optime scanner's scan without an opened control.
    /// </summary>
    public class SensorsTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, so tests never share config or output files. It is
        /// created by the constructor and deleted with everything in it by Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "lanveza-sensors-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects every status text the sensor raises in BehindTheCheck. Additions are made under
        /// a lock on the list.
        /// </summary>
        private readonly List<string> _statusTexts = new List<string>();

        public SensorsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The pictures of the thumbnails in the form's list.
        /// </summary>
        private static CdxImage[] Thumbs(FormXray2 form)
        {
            // Searches the whole control tree for controls named CtrlThumb and reads each one's
            // ProcImage property by reflection, so an empty array means no image reached the form.
            return Array.ConvertAll(form.Controls.Find("CtrlThumb", true), c => (CdxImage)c.GetType().GetProperty("ProcImage").GetValue(c));
        }

        /// <summary>
        /// A Pluto config file whose work folders hold the SDK's config.ini (0001X only when asked).
        /// </summary>
        private string PlutoConfig(bool with0002X = true)
        {
            // Each default work folder name becomes a section of LanveZa.ini whose WorkDir key is
            // that folder. Both folders are always created and registered, but only the first gets
            // a config.ini when with0002X is false.
            string ini = Path.Combine(_dir, "LanveZa.ini");
            foreach (string name in new[] { XrayPluto.PLUTO0001X_DEFAULT_NAME, XrayPluto.PLUTO0002X_DEFAULT_NAME })
            {
                string work = Path.Combine(_dir, name);
                Directory.CreateDirectory(work);
                if (with0002X || name == XrayPluto.PLUTO0001X_DEFAULT_NAME)
                {
                    // The SDK config starts with an empty serial and the Default calibration
                    // subset. OpenDevice is expected to replace that subset when a matching
                    // Correct folder exists.
                    File.WriteAllText(Path.Combine(work, "config.ini"), "[Connection]\nCfg_USBConnStr=\n[System]\nCfg_SN=\n[Calibration]\nCfg_DefaultSubset=Default\n");
                }
                new Ini(ini).WriteString(name, "WorkDir", work);
            }
            return ini;
        }

        /// <summary>
        /// The form as Load joins it, short of opening the device and its serial check.
        /// </summary>
        private FormXray2 BehindTheCheck(ScanDevice sensor, out XrayBase xray)
        {
            // The form is constructed but never shown, so its own Load never runs and the serial
            // check is never reached. The rest of this method does the wiring Load would do.
            FormXray2 form = new FormXray2(Path.Combine(_dir, "out"), "", (int)sensor, 0, 0, 1, "");
            xray = LanveZaTests.Sensor(form);
            xray.Hwnd = form.Handle;
            xray.ScanComplete += form.OnXrayScanComplete;
            xray.UpdateStatus += form.OnXrayUpdateStatus;
            // Runs alongside the form's own status handler and records each text for the
            // acquisition tests' asserts.
            xray.UpdateStatus += (text, color, blinking, wait) => { lock (_statusTexts) _statusTexts.Add(text); };
            if (sensor == ScanDevice.Pluto)
            {
                xray.ConfigFile = PlutoConfig();
            }
            // Must follow setting ConfigFile, since the Pluto sensor reads its work folders from
            // that file.
            xray.LoadConfiguration();
            return form;
        }

        [Theory]
        [InlineData(ScanDevice.Schick)]
        [InlineData(ScanDevice.Cruxcan)]
        [InlineData(ScanDevice.Pluto)]
        public void SerialCheckRefusesTheSensorAndClosesTheProgram(ScanDevice sensor)
        {
            FormXray2 form = new FormXray2(Path.Combine(_dir, "out"), "", (int)sensor, 0, 0, 1, "");
            XrayBase xray = LanveZaTests.Sensor(form);
            if (sensor == ScanDevice.Pluto)
            {
                xray.ConfigFile = PlutoConfig();
            }
            List<string> messages = new List<string>();
            // Polls every 200 ms for open forms that carry a private msgbox_text field. It records
            // the text and closes the box so that the modal refusal does not block the test.
            System.Windows.Forms.Timer dismiss = new System.Windows.Forms.Timer { Interval = 200 };
            dismiss.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(open));
                        open.Close();
                    }
                }
            };
            dismiss.Start();

            Control serial = form.Controls.Find("lblDetectorSN", true)[0];
            form.Show();
            // Waits up to 20000 for the form to close or hide itself after the refusal. The timer
            // is stopped only afterwards so that every message box gets dismissed.
            Assert.True(LanveZaTests.PumpUntil(() => form.IsDisposed || !form.Visible, 20000));
            dismiss.Stop();
            xray.StopDevice();

            Assert.Contains(messages, m => m.StartsWith("The privilege to use CDX software does not exist"));
            // The serial label still shows the serial that was read, even though the sensor was
            // refused.
            Assert.Equal(sensor == ScanDevice.Cruxcan ? "S/N: CRX-X00-000001" : sensor == ScanDevice.Pluto ? "S/N: P2X0000001" : "S/N: CDR00000001",
                serial.Text);
            Assert.Empty(Thumbs(form));
        }

        [Fact]
        public void SchickAcquiresBehindItsSerialCheck()
        {
            XrayBase xray;
            FormXray2 form = BehindTheCheck(ScanDevice.Schick, out xray);
            // OpenDevice is called directly, which skips the serial check that refuses this sensor
            // in the theory above.
            Assert.Equal(Define.ERROR_SUCCESS, xray.OpenDevice());
            xray.ScanDevice();

            Assert.True(LanveZaTests.PumpUntil(() => Thumbs(form).Length == 1, 20000));
            xray.StopDevice();
            CdxImage image = Thumbs(form)[0];
            Assert.True(image.IsValid());
            // Landscape 1000 x 750 from the sensor, rotated left by DefaultImageProc.
            Assert.Equal(750, image.GetWidth());
            Assert.Equal(8, image.GetBpp());
            // Distinct keeps the first occurrence of each text in arrival order, so this also
            // checks the order of the acquisition stages.
            Assert.Equal(new[] { "Preparing to take image, please wait...", "Ready to acquire, please take image now",
                "Detected image, reading sensor...", "Image is available." }, _statusTexts.Distinct());
        }

        [Fact]
        public void PlutoAcquiresBehindItsSerialCheck()
        {
            XrayBase xray;
            FormXray2 form = BehindTheCheck(ScanDevice.Pluto, out xray);
            // The Pluto class reports success from OpenDevice and ScanDevice as 1 rather than a
            // Define constant.
            Assert.Equal(1, xray.OpenDevice());
            Assert.Equal(1, xray.ScanDevice());

            Assert.True(LanveZaTests.PumpUntil(() => Thumbs(form).Length == 1, 20000));
            CdxImage image = Thumbs(form)[0];
            Assert.True(image.IsValid());
            Assert.Equal(8, image.GetBpp());
            Assert.Contains("Image is available.", _statusTexts);
            xray.CloseDevice();
        }

        [Fact]
        public void CruxcanAcquiresBehindItsSerialCheck()
        {
            XrayBase xray;
            FormXray2 form = BehindTheCheck(ScanDevice.Cruxcan, out xray);
            Assert.Equal(Macros.FUNCTION_SUCCESS, xray.OpenDevice());
            // Opening returns before the scanner connects, so the test waits for IsOpen. The image
            // then arrives without any ScanDevice call.
            Assert.True(LanveZaTests.PumpUntil(() => xray.IsOpen, 20000));
            Assert.True(LanveZaTests.PumpUntil(() => Thumbs(form).Length == 1, 20000));
            xray.CloseDevice();
            CdxImage image = Thumbs(form)[0];
            Assert.True(image.IsValid());
            Assert.Equal(800, image.GetWidth());
            Assert.Contains("Plate scan is connected.", _statusTexts);
            Assert.Contains("Downloading 100%...", _statusTexts);
        }

        [Fact]
        public unsafe void CruxcanReportsAFailedConversionAsAFailedScan()
        {
            XrayCruxcan cruxcan = new XrayCruxcan();
            bool? reported = null;
            cruxcan.ScanComplete += success => reported = success;
            ushort pixel = 0;
            // A 0 x 1 image whose data points at one stack pixel. The pointer stays valid for the
            // synchronous call below, and the zero width makes the conversion fail.
            CRUXCAN_IMAGE received = new CRUXCAN_IMAGE { width = 0, height = 1, image_data = &pixel };

            cruxcan.UpdateCruxcanImage(&received);

            // Null would mean ScanComplete was never raised, so this asserts that it was raised
            // with false.
            Assert.False(reported);
            Assert.False(cruxcan.ExistScanImage);
        }

        [Fact]
        public void OptimeScanFailsBeforeOpenAndAfterClose()
        {
            XrayOptime optime = new XrayOptime();
            // Fails while the control is not open. After the open and close below, it fails again.
            Assert.Equal(Define.ERROR_FAILURE, optime.ScanDevice());

            Form owner = new Form();
            // OpenDevice needs a real window handle, so a hidden Form supplies one and is disposed
            // at the end.
            optime.Hwnd = owner.Handle;
            Assert.Equal(Define.ERROR_SUCCESS, optime.OpenDevice());
            optime.CloseDevice();
            Assert.Equal(Define.ERROR_FAILURE, optime.ScanDevice());
            owner.Dispose();
        }

        /// <summary>
        /// Replaces the serial read from the scanner with the test's own value, so CheckSerial can
        /// be driven by any string.
        /// </summary>
        private class SerialCruxcan : XrayCruxcan
        {
            public string Serial;

            public override string GetSerialNumber()
            {
                return Serial;
            }
        }

        [Theory]
        [InlineData("CRX-X00-000001")]
        [InlineData("ABC-P0")]
        [InlineData("")]
        public void CruxcanIsNotReadyWithAnUnlicensedSerial(string serial)
        {
            SerialCruxcan cruxcan = new SerialCruxcan { Serial = serial };
            bool? reported = null;
            cruxcan.CheckSerial += (sn, valid) => reported = valid;

            // A ready status marks the scanner open but, with these serials, leaves it not ready.
            // The CheckSerial event reports the serial as invalid, and this includes the serial
            // the form displays in the refusal test.
            cruxcan.UpdateCruxcanStatus(SCANNER_STATUS.ss_ready);

            Assert.True(cruxcan.IsOpen);
            Assert.False(cruxcan.IsReady);
            Assert.False(reported);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void PlutoChoosesItsWorkFolderAndCalibrationSubset(bool with0002X, bool correctFolder)
        {
            XrayPluto pluto = new XrayPluto();
            Form owner = new Form();
            pluto.Hwnd = owner.Handle;
            pluto.ConfigFile = PlutoConfig(with0002X);
            pluto.LoadConfiguration();
            // Without a config.ini in the 0002X folder, the sensor is expected to work from the
            // 0001X folder.
            string scanDir = with0002X ? pluto.Pluto0002XPath : pluto.Pluto0001XPath;
            string serial = pluto.TestConnection(scanDir);
            if (correctFolder)
            {
                // A folder named Detector+serial+CorrectFile under Correct should become the
                // calibration subset. Without it, config.ini keeps Default.
                Directory.CreateDirectory(Path.Combine(scanDir, "Correct", "Detector+" + serial + "+CorrectFile"));
            }

            Assert.Equal(1, pluto.OpenDevice());

            Ini config = new Ini(Path.Combine(scanDir, "config.ini"));
            Assert.Equal(correctFolder ? "Detector+" + serial + "+CorrectFile" : "Default", config.GetString("Calibration", "Cfg_DefaultSubset"));
            Assert.Equal(serial, pluto.GetSerialNumber());
            pluto.CloseDevice();
            owner.Dispose();
        }

        [Fact]
        public void PlutoSetupWritesTheSettingsXrayPlutoReads()
        {
            string ini = Path.Combine(_dir, "LanveZa.ini");
            FormSetupPluto setup = new FormSetupPluto(ini);
            setup.Show();
            // Only the 0002X folder is filled in, so the 0001X path must read back as an empty
            // string.
            setup.Controls.Find("txtPluto0002X", true)[0].Text = _dir;
            ((CheckBox)setup.Controls.Find("chkSaveOrgImage", true)[0]).Checked = true;
            ((Button)setup.Controls.Find("btnOk", true)[0]).PerformClick();

            Assert.Equal(DialogResult.OK, setup.DialogResult);
            XrayPluto pluto = new XrayPluto();
            pluto.ConfigFile = ini;
            pluto.LoadConfiguration();
            Assert.Equal(_dir, pluto.Pluto0002XPath);
            Assert.Equal("", pluto.Pluto0001XPath);
            Assert.True(pluto.SaveOrgImage);
        }
    }
}
