/*
 * Shows one status line in a transparent label that fills the control, and can make that label
 * blink. Setting BlinkingMode calls RunBlinking, which either starts the timer at BlinkingDelay
 * milliseconds or stops it and shows the label. Each tick then toggles the label's visibility. A
 * change to BlinkingDelay alone takes effect only on the next RunBlinking call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GalriTra.Controls
{
    public class CtrlStatus : UserControl
    {
        public const string CtrlName = "CtrlStatus";
        /// <summary>
        /// Milliseconds between ticks; RunBlinking assigns it to Timer.Interval, which throws
        /// ArgumentOutOfRangeException for values below 1.
        /// </summary>
        private int _blinkingDelay = 500;
        private bool _blinkingMode;
        private bool _isBlinking;
        /// <summary>
        /// A Windows Forms timer, so ticks arrive on the UI thread and can change lblStatus
        /// directly.
        /// </summary>
        private Timer _timer = new Timer();

        public CtrlStatus()
        {
            InitializeComponent();

            BackColor = Color.Transparent;
            lblStatus.BackColor = Color.Transparent;
            _timer.Tick += OnTimerEvent;
        }

        ~CtrlStatus()
        {
            if (_timer.Enabled) _timer.Stop();
            _timer.Dispose();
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
            set { _blinkingMode = value; RunBlinking(); }
        }
        public int BlinkingDelay
        {
            get { return _blinkingDelay; }
            set { _blinkingDelay = value; }
        }


        public void RunBlinking()
        {
            // Stopping first restarts the count, so calling this while the label is blinking
            // applies a new BlinkingDelay.
            if (_timer.Enabled) _timer.Stop();
            if (BlinkingMode)
            {
                _timer.Interval = BlinkingDelay;
                _timer.Start();
            }
            else
            {
                // Shows the label even if the last tick hid it.
                lblStatus.Visible = true;
            }
        }
        private void OnTimerEvent(object sender, EventArgs e)
        {
            // On the first run _isBlinking starts false and the label starts visible, so the first
            // tick keeps it shown and the second hides it; with the default 500 ms, the first hide
            // comes at 1000 ms.
            _isBlinking = (_isBlinking == false);
            lblStatus.Visible = _isBlinking;
        }

        //----------------------------
        // Designer
        //----------------------------
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The blinking timer stops with the control.
            if (disposing)
            {
                _timer.Stop();
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(401, 33);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "status message...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CtrlStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblStatus);
            this.Name = CtrlName;
            this.Size = new System.Drawing.Size(401, 33);
            this.ResumeLayout(false);

        }
    }
}
