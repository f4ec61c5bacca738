/*
 * Shows the camera's frames live and toggles recording into one file. Each press of the record
 * button asks the camera whether it is recording and starts or stops to match. The button is then
 * relabelled from that same state. The patient label reuses FormCapture.GetPatientInfo. The camera
 * is opened on Load and closed when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarmeBex
{
    /// <summary>
    /// Shows the camera's live picture and records it to filename between Start and Stop.
    /// </summary>
    public partial class FormRecord : Form
    {
        private readonly string _filename;
        private readonly string _iniInfoFile;
        private readonly Camera _camera = new Camera();

        public FormRecord(string filename, string pini)
        {
            InitializeComponent();

            _filename = filename;
            _iniInfoFile = pini;
        }

        private void FormRecord_Load(object sender, EventArgs e)
        {
            this.Text = Program.GetLanguageText("IDD_RECORD", "IDC_TITLE", "Record", false);
            this.btnClose.Text = Program.GetLanguageText("IDD_RECORD", "IDC_CLOSE", "Close", false);
            this.lblPatientInfo.Text = FormCapture.GetPatientInfo(_iniInfoFile);
            // The button is labelled before the camera opens, so it has text from the first paint.
            UpdateRecordButton();

            Program.logging.WriteLog(string.Format("[INF] Record::Load - File: {0}", _filename));
            _camera.FrameReceived += OnCameraFrame;
            _camera.Open();
        }

        private void FormRecord_FormClosing(object sender, FormClosingEventArgs e)
        {
            _camera.Close();
            _camera.FrameReceived -= OnCameraFrame;
        }

        private void OnCameraFrame(Bitmap frame)
        {
            Image old = picLive.Image;
            picLive.Image = frame;
            // The new frame is shown before the previous bitmap is disposed, so the box never
            // holds a disposed image.
            if (old != null) old.Dispose();
        }

        private void UpdateRecordButton()
        {
            this.btnRecord.Text = _camera.Recording
                ? Program.GetLanguageText("IDD_RECORD", "IDC_STOP", "Stop", false)
                : Program.GetLanguageText("IDD_RECORD", "IDC_START", "Start", false);
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            // The camera's own flag, not a form field, decides whether this press stops or starts.
            if (_camera.Recording)
            {
                _camera.StopRecord();
                Program.logging.WriteLog(string.Format("[INF] Record::Stop - {0}", _filename));
            }
            else
            {
                _camera.StartRecord(_filename);
                Program.logging.WriteLog(string.Format("[INF] Record::Start - {0}", _filename));
            }
            // The button is relabelled from Recording after the call, not flipped on the
            // assumption that the toggle took effect.
            UpdateRecordButton();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
