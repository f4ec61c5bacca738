/*
 * Shows one centered status message on a transparent user control and can make it blink. Setting
 * BlinkingMode calls RunBlinking, which restarts a WinForms timer at BlinkingDelay milliseconds.
 * Each tick flips the label's visibility, and turning the mode off stops the timer and leaves the
 * label shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalriTra.Controls
{
    public partial class CtrlStatus : UserControl
    {
        public const string CtrlName = "CtrlStatus";
        private bool _blinkingMode = false;
        private bool _isBlinking = false;
        private int _blinkingDelay = 500;
        private Timer _timer = new Timer();

        ~CtrlStatus()
        {
            if (_timer.Enabled)
                _timer.Stop();

            _timer.Dispose();
        }

        public CtrlStatus()
        {
            InitializeComponent();

            BackColor = Color.Transparent;
            lblStatus.BackColor = Color.Transparent;

            _timer.Tick += new EventHandler( OnTimerEvent );
        }

        public string StatusText
        {
            get { return lblStatus.Text; }
            set { lblStatus.Text = value; }
        }

        public Color StatusTextColor
        {
            get { return lblStatus.ForeColor; }
            set { lblStatus.ForeColor = value; }
        }

        public Color StatusBackColor
        {
            get { return lblStatus.BackColor; }
            set { lblStatus.BackColor = value; }
        }

        public bool BlinkingMode
        {
            get { return _blinkingMode; }
            set
            {
                _blinkingMode = value;
                RunBlinking();
            }
        }

        public int BlinkingDelay
        {
            get { return _blinkingDelay; }
            // Changing the delay alone does not affect a running timer; the new value is used the
            // next time RunBlinking starts it.
            set { _blinkingDelay = value; }
        }

        public void RunBlinking()
        {
            // Stopping first lets a repeated call restart with a new interval, and ensures the
            // timer is off when blinking is disabled.
            if (_timer.Enabled)
                _timer.Stop();

            if (BlinkingMode)
            {
                _timer.Interval = BlinkingDelay;
                _timer.Start();
            }
            else
            {
                lblStatus.Visible = true;
            }
        }

        private void OnTimerEvent(object sender, EventArgs e)
        {
            // On a first run _isBlinking is false, so the first tick keeps the label visible and
            // the second hides it; with 500 ms the text first disappears at 1000 ms. RunBlinking
            // does not reset the flag, so a restart continues from the phase where it stopped.
            _isBlinking = !_isBlinking;
            lblStatus.Visible = _isBlinking;
        }
    }
}
