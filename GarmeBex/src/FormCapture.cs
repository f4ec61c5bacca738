/*
 * Runs a camera capture dialog. Camera frames replace the live picture, and each capture adds the
 * current frame to the viewImages strip. A capture comes from the Capture button or from a camera
 * serial capture event that is marshalled onto the UI thread. The strip's child controls are the
 * only record of the captures. The selection count drives the Compare button, and OK writes every
 * capture to the work directory in the chosen format. The camera is opened on Load after its
 * handlers are attached, and closed on FormClosing before they are detached.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriTra.Common;
using GalriTra.Controls;

namespace GarmeBex
{
    /// <summary>
    /// Shows the camera's live picture, adds each capture (button or the camera's capture button)
    /// to the strip, compares 1 to 4 selected captures, and on OK saves every capture to workDir.
    /// </summary>
    public partial class FormCapture : Form
    {
        private readonly string _workDir;
        /// <summary>
        /// Format code from the caller; only GetImageFormat interprets it, and only when OK saves
        /// the captures.
        /// </summary>
        private readonly int _imgType;
        private readonly string _iniInfoFile;
        /// <summary>
        /// Owned by this form: opened in Load, closed in FormClosing.
        /// </summary>
        private readonly Camera _camera = new Camera();

        public FormCapture(string workDir, int imgType, string pini)
        {
            InitializeComponent();

            _workDir = workDir;
            _imgType = imgType;
            _iniInfoFile = pini;
        }

        /// <summary>
        /// imgType uses CdxImageFormat's numbers (GalriTra): 1 BMP, 2 GIF, 3 JPG, 4 PNG, 6 TIF; any other
        /// value (0 when no imgtype is given) saves JPG.
        /// </summary>
        public static ImageFormat GetImageFormat(int imgType, out string extension)
        {
            // Example: imgType 3 has no case of its own, so it falls to default and gives ".jpg"
            // with Jpeg, the same as 0 or any unknown value.
            switch (imgType)
            {
                case 1: extension = ".bmp"; return ImageFormat.Bmp;
                case 2: extension = ".gif"; return ImageFormat.Gif;
                case 4: extension = ".png"; return ImageFormat.Png;
                case 6: extension = ".tif"; return ImageFormat.Tiff;
                default: extension = ".jpg"; return ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// "chart - name" from the patient file's [PatientInfo], as LanveZa shows it.
        /// </summary>
        public static string GetPatientInfo(string pini)
        {
            // A null or empty path returns an empty label without opening any file.
            if (string.IsNullOrEmpty(pini)) return "";
            Ini iniInfo = new Ini(pini);
            string patientName = iniInfo.GetString("PatientInfo", "Name", "");
            string patientId = iniInfo.GetString("PatientInfo", "Chart", "");
            Program.logging.WriteLog(string.Format("[INF] Patient info: chartId = {0}, name = {1}", patientId, patientName));
            // Missing keys read as empty, so a file with Chart 1024 and no Name gives "1024 - ".
            return string.Format("{0} - {1}", patientId, patientName);
        }

        private void FormCapture_Load(object sender, EventArgs e)
        {
            Log log = Program.logging;

            this.Text = Program.GetLanguageText("IDD_CAPTURE", "IDC_TITLE", "Capture", false);
            this.btnCapture.Text = Program.GetLanguageText("IDD_CAPTURE", "IDC_CAPTURE", "Capture", false);
            this.btnCompare.Text = Program.GetLanguageText("IDD_CAPTURE", "IDC_COMPARE", "Compare", false);
            this.btnOK.Text = Program.GetLanguageText("IDD_CAPTURE", "IDC_OK", "OK", false);
            this.btnCancel.Text = Program.GetLanguageText("IDD_CAPTURE", "IDC_CANCEL", "Cancel", false);
            this.lblPatientInfo.Text = GetPatientInfo(_iniInfoFile);

            log.WriteLog(string.Format("[INF] Capture::Load - Save info: dir = {0}, format = {1}", _workDir, _imgType));

            // Handlers are attached before Open so that no frame or capture event raised by Open
            // is lost.
            _camera.FrameReceived += OnCameraFrame;
            _camera.SerialEvent += OnCameraSerialEvent;
            _camera.SerialLog += OnCameraSerialLog;
            _camera.Open();
        }

        private void FormCapture_FormClosing(object sender, FormClosingEventArgs e)
        {
            _camera.Close();
            _camera.FrameReceived -= OnCameraFrame;
            _camera.SerialEvent -= OnCameraSerialEvent;
            _camera.SerialLog -= OnCameraSerialLog;
        }

        private void OnCameraFrame(Bitmap frame)
        {
            Image old = picLive.Image;
            picLive.Image = frame;
            // The box is pointed at the new frame before the old one is disposed, so it never
            // holds a disposed bitmap.
            if (old != null) old.Dispose();
        }

        private void OnCameraSerialEvent(object sender, CameraSerialEventArgs e)
        {
            // The serial line reports on its own thread.
            if (e.EventCode == CameraSerialEventArgs.EVENT_CAPTURE)
                BeginInvoke((MethodInvoker)CaptureImage);
        }

        private void OnCameraSerialLog(string eventLog)
        {
            Program.logging.WriteLog("[INF] Capture::Camera - " + eventLog);
        }

        private void CaptureImage()
        {
            // Until the first frame arrives there is nothing to capture, and a press or serial
            // event is ignored.
            if (picLive.Image == null) return;
            viewImages.AddImage((Bitmap)picLive.Image);
            // The count is taken after adding, so the first capture logs Image 1.
            Program.logging.WriteLog(string.Format("[INF] Capture::Capture - Image {0}", CaptureImages().Length));
        }

        private CtrlImage[] CaptureImages()
        {
            // Matches by control Name among direct children only, in the order of the strip's
            // Controls collection; Cast throws if a control with that name is not a CtrlImage.
            return viewImages.Controls.Find(CtrlImage.CtrlName, false).Cast<CtrlImage>().ToArray();
        }

        private void btnCapture_Click(object sender, EventArgs e)
        {
            CaptureImage();
        }

        private void viewImages_GroupSelected(int imageNo, bool selected)
        {
            // The selection is recounted on every change instead of tracked. With 0 or 5 selected,
            // Compare is disabled; with 1 to 4, it is enabled.
            int count = CaptureImages().Count(c => c.Selected);
            btnCompare.Enabled = (count >= 1 && count <= 4);
            Program.logging.WriteLog(string.Format("[INF] Capture::Select - Image {0}: {1}", imageNo, selected));
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            // Compare is enabled only while 1 to 4 captures are selected.
            CtrlImage[] selected = CaptureImages().Where(c => c.Selected).ToArray();
            // The using block disposes the compare dialog once ShowDialog returns.
            using (var compare = new FormCompare(selected))
            {
                compare.ShowDialog(this);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Log log = Program.logging;
            string extension;
            ImageFormat format = GetImageFormat(_imgType, out extension);

            // The folder, including any missing parents, is created before the first Save.
            if (!Directory.Exists(_workDir))
            {
                Directory.CreateDirectory(_workDir);
            }
            // Named by capture time, as LanveZa names its scans.
            foreach (CtrlImage image in CaptureImages())
            {
                // A capture taken at 14:03:07.045 gets a name ending _140307045 plus the
                // extension. Two captures in the same millisecond share a path, and the later Save
                // writes over the earlier file.
                string fileName = Path.Combine(_workDir, image.SourceDateTime.ToString(@"yyyyMMdd_HHmmssfff") + extension);
                image.SourceImage.Save(fileName, format);
                log.WriteLog(string.Format("[INF] Capture::OK - Save Image: {0}", fileName));
            }
            // OK is set before Close so the caller can tell a save from Cancel, which closes
            // without setting a result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
