/*
 * A borderless, always-on-top window shows one centered message label and can be dragged by its
 * title panel or its body. Setting BlinkingMode calls RunBlinking, which restarts the timer with
 * BlinkingDelay; each tick then toggles the label while the form is visible. Turning blinking off
 * stops the timer and shows the label again. CloseMessage turns blinking off before closing. The
 * form owns the timer and releases it in Dispose and in the finalizer.
 */
using System;
using GalriTra.Common;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace LanveZa
{
    /// <summary>
    /// 메시지창.
    /// </summary>
    public class FormMessage : Form
    {
        private bool _blinkingMode = false;
        /// <summary>
        /// Tick interval in milliseconds; it is read only when RunBlinking starts the timer, so a
        /// new value takes effect at the next BlinkingMode assignment.
        /// </summary>
        private int _blinkingDelay = 500;
        private Timer _timer = new Timer();
        /// <summary>
        /// Holds the state set by the last tick and is not reset on restart; the label starts
        /// visible, so with 500 ms the first tick keeps it shown and the second hides it.
        /// </summary>
        private bool _isBlinking = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label lblMessage;

        /// <summary>
        /// FormMessage 생성자.
        /// </summary>
        public FormMessage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which sets FixedSingle; with no title bar, the
            // frame drawn in OnPaint and the drag in OnMouseDown take its place.
            this.FormBorderStyle = FormBorderStyle.None;
            // The panel covers the top 34 pixels and would otherwise consume the press, so it is
            // forwarded to let the form be dragged from there too.
            panelTitle.MouseDown += new MouseEventHandler(this.title_MouseDown);

            lblMessage.Text = "Prepairing for closing.\nPlease Wait...";
            lblMessage.BackColor = Color.Transparent;

            // Subscribed once here; RunBlinking only stops and starts the timer, so the handler is
            // never added twice.
            _timer.Tick += new EventHandler(OnTimerEvent);
        }

        /// <summary>
        /// The timer is created directly and never added to components, so Dispose(bool) and the
        /// finalizer release it themselves.
        /// </summary>
        ~FormMessage()
        {
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            _timer.Dispose();
        }

        private void FrmMessage_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 텍스트 Duty 주기 런닝 비트.
        /// </summary>
        public void RunBlinking()
        {
            // Stopping first makes every call restart the cycle with the current BlinkingDelay.
            if (_timer.Enabled)
            {
                _timer.Stop();
            }

            if (BlinkingMode)
            {
                // A Windows Forms Timer rejects an Interval below 1, so a BlinkingDelay of 0 or
                // less throws here.
                _timer.Interval = this.BlinkingDelay;
                _timer.Start();
            }
            else
            {
                // Blinking may stop while the label is hidden, so it is shown again.
                lblMessage.Visible = true;
            }
        }

        /// <summary>
        /// OnPaint.
        /// </summary>
        /// <param name="e">
        /// PaintEventArgs 클래스.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // 윈도우 테두리를 그린다.
            using (Pen pen = new Pen(Color.Black, 1f))
            {
                // One pixel is taken off each size because DrawRectangle covers Width+1 by
                // Height+1 pixels; on a 478-wide client the frame spans x 0 to 477 and stays
                // visible.
                Rectangle rc = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                g.DrawRectangle(pen, rc);
            }

            // 기본적으로는 윈도우를 칠하고 배경 이미지를 올린다.
            base.OnPaint(e);
        }

        /// <summary>
        /// OnMouseDown.
        /// </summary>
        /// <param name="e">
        /// MouseEventArgs 클래스.
        /// </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Left))
            {
                // The control captured the mouse on the press, so capture is released before the
                // press is posted again as one on the caption, which lets the system move the
                // window.
                Win32api.ReleaseCapture();
                Win32api.PostMessage(this.Handle, Win32api.WM_NCLBUTTONDOWN, Win32api.HT_CAPTION, 0);
            }

            base.OnMouseDown(e);
        }

        // 타이틀바 또는 로고 영역을 마우스로 클릭했을때의 처리
        // 클릭한 영역에서 마우스의 왼쪽 버튼을 누른 상태가 계속하여 윈도우 창 이동 동작을 수행한다.
        protected void title_MouseDown(object Sender, MouseEventArgs e)
        {
            // Only e.Button is read, so the panel-relative coordinates do not matter.
            OnMouseDown(e);
        }

        private void OnTimerEvent(object sender, EventArgs e)
        {
            // Toggles the label only while the form is shown; RunBlinking shows it again when
            // blinking stops mid-cycle.
            if (this.Visible == true)
            {
                _isBlinking = !_isBlinking;
                lblMessage.Visible = _isBlinking;
            }
        }

        /// <summary>
        /// ShowMessage.
        /// </summary>
        public void ShowMessage()
        {
            Show();
            // Paints at once, so the message appears even if the caller then keeps the UI thread
            // busy.
            Update();
        }

        /// <summary>
        /// CloseMessage.
        /// </summary>
        public void CloseMessage()
        {
            // Does nothing before ShowMessage or after a first close.
            if (Visible == true)
            {
                // 닫기전 기능 정리
                BlinkingMode = false;

                Close();
            }
        }

        /// <summary>
        /// Gets and Sets message text of label.
        /// </summary>
        public string MessageText
        {
            get
            {
                return lblMessage.Text;
            }
            set
            {
                lblMessage.Text = value;
            }
        }

        /// <summary>
        /// Gets and Sets message text color of label.
        /// </summary>
        public Color MessageTextColor
        {
            get
            {
                return lblMessage.ForeColor;
            }
            set
            {
                lblMessage.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets and Sets message backgroundcolor of label.
        /// </summary>
        public Color MessageBackColor
        {
            get
            {
                return lblMessage.BackColor;
            }
            set
            {
                lblMessage.BackColor = value;
            }
        }

        /// <summary>
        /// 텍스트 Duty 주기 런닝 비트를 On/Off.
        /// </summary>
        public bool BlinkingMode
        {
            get
            {
                return _blinkingMode;
            }
            set
            {
                _blinkingMode = value;
                // Assigning the same value still restarts the timer.
                RunBlinking();
            }
        }

        /// <summary>
        /// Gets and Sets interval value.
        /// </summary>
        public int BlinkingDelay
        {
            get
            {
                return _blinkingDelay;
            }
            set
            {
                _blinkingDelay = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessage));
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTitle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTitle.BackgroundImage")));
            this.panelTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(478, 34);
            this.panelTitle.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(8, 39);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(470, 122);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "label1";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(478, 160);
            this.ControlBox = false;
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmMessage_Load);
            this.ResumeLayout(false);

        }
    }
}
