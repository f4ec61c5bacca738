/*
 * A thumbnail tile: a picture box above a caption label, with a border drawn in the picture's
 * paint handler that turns red when Selected, and an optional image number in the lower-right
 * corner. The image comes either from a CdxImage copied in through ProcImage and rendered with the
 * control's window handle, or from SetDispImage, which stores a cloned bitmap. The Selected,
 * ShowImageNo and ImageNo setters call Invalidate(false) after storing their value. A left click
 * raises ThumbSelected with the current number and selection flag without changing either.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

using GalriTra.Common;

namespace GalriTra.Controls
{
    public partial class CtrlThumb : UserControl
    {
        public const string CtrlName = "CtrlThumb";
        /// <summary>
        /// Receives the tile's ImageNo and its Selected value at click time; the tile does not
        /// toggle selection itself, so a handler must set Selected to change the border.
        /// </summary>
        public delegate void ThumbSelectDelegate(int imageNo, bool selected);

        /// <summary>
        /// Created with the control and only refilled through Copy in ProcImage, so the getter
        /// always hands out this same instance.
        /// </summary>
        protected CdxImage _cdximage = new CdxImage();
        private bool _selected = false;
        private bool _showImageNo = false;
        private int _imageNo = 0;
        /// <summary>
        /// Defaults to the construction time; only DispDateTime or a file drop replaces it, the
        /// latter with the file's last write time.
        /// </summary>
        private DateTime _imageDate = System.DateTime.Now;

        public event ThumbSelectDelegate ThumbSelected;


        public CtrlThumb()
        {
            InitializeComponent();

            this.Name = CtrlName;
            
            HorizontalScroll.Visible = false;
            VerticalScroll.Visible = false;
            HScroll = false;
            VScroll = false;

            DoubleBuffered = true;
            // With drops off, OnDragEnter and OnDragDrop take part only after a caller sets
            // AllowDrop to true.
            AllowDrop = false;

            BackColor = Color.Transparent;
            picImage.BackColor = Color.Transparent;
            lblText.BackColor = Color.Transparent;
            // The caption color is derived once from the label's back color; later TextBackColor
            // changes leave TextColor as it is.
            lblText.ForeColor = Util.InvertColor(lblText.BackColor);
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            lblText.TextAlign = ContentAlignment.MiddleCenter;
            // Docking the caption to the bottom keeps it under the picture; TextVisible switches
            // the picture between its anchored layout and Fill.
            lblText.Dock = DockStyle.Bottom;
            lblText.Text = "";

            // Enable double buffering, and force message-only repaint.
            // Otherwise, the paintevents you see were not double buffered
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
        }
        ~CtrlThumb()
        {
            // The CdxImage is released only when it reports IsValid, so a tile whose ProcImage was
            // never set skips Destroy.
            if (_cdximage != null && _cdximage.IsValid())
                _cdximage.Destroy();
        }
        public bool ProcImageExist
        {
            get { return _cdximage.IsValid(); }
        }
        public CdxImage ProcImage
        {
            get { return _cdximage; }
            set
            {
                // Copy fills the control's own CdxImage from value, so the getter keeps returning
                // the internal object rather than the one passed in.
                _cdximage.Copy( ref value );

                // The display image is replaced only when the copy is valid; otherwise picImage
                // keeps the image it showed before.
                if (_cdximage.IsValid())
                    picImage.Image = _cdximage.GetDispImage(this.Handle);
            }
        }
        public bool DispImageExist
        {
            get { return picImage.Image != null; }
        }
        public Image DispImage
        {
            get { return picImage.Image; }
            set { picImage.Image = value; }
        }
        public string DispText
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
        public DateTime DispDateTime
        {
            get { return _imageDate; }
            set { _imageDate = value; }
        }
        public Color ImageBackColor
        {
            get { return picImage.BackColor; }
            set { picImage.BackColor = value; }
        }
        public Color TextBackColor
        {
            get { return lblText.BackColor; }
            set { lblText.BackColor = value; }
        }
        public Color TextColor
        {
            get { return lblText.ForeColor; }
            set { lblText.ForeColor = value; }
        }
        public bool TextVisible
        {
            get { return lblText.Visible; }
            set
            {
                lblText.Visible = value;
                // With the caption hidden the picture fills the whole tile; with it shown the
                // picture returns to its anchored place above the label.
                picImage.Dock = value ? DockStyle.None : DockStyle.Fill;
            }
        }
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                Invalidate(false);
            }
        }
        public bool ShowImageNo
        {
            get { return _showImageNo; }
            set
            {
                _showImageNo = value;
                Invalidate(false);
            }
        }
        public int ImageNo
        {
            get { return _imageNo; }
            set
            {
                _imageNo = value;
                Invalidate(false);
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED paints the window and its children together off-screen, which
                // with the double-buffering styles keeps the picture and border from flickering.
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }
        public void SetDispImage(System.Drawing.Image image)
        {
            try
            {
                // The old image is disposed before the new one is set and the incoming image is
                // cloned, so the tile owns its copy; a non-Bitmap image makes the cast throw,
                // which ends in the error box.
                if (DispImageExist)
                    picImage.Image.Dispose();
                
                picImage.Image = null;
                if (image != null)
                    picImage.Image = (System.Drawing.Image)(((System.Drawing.Bitmap)image)).Clone();

                Invalidate( false );
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Can't set image!\n\n{0}", ex.Message), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnDragEnter( DragEventArgs drgevent )
        {
            base.OnDragEnter(drgevent);

            // Only file-list drags are accepted, shown as a copy; anything else is refused.
            drgevent.Effect = 
                drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop( DragEventArgs drgevent )
        {
            base.OnDragDrop(drgevent);

            try
            {
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

                // Only the first dropped file is loaded and its last write time becomes
                // DispDateTime; a file Image.FromFile cannot read is reported in an error box.
                if (files.Length > 0)
                {
                    picImage.Image = Image.FromFile(files[0]);

                    FileInfo f = new FileInfo(files[0]);
                    _imageDate = f.LastWriteTime;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void picImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Without an image the border follows the picture box inset by one pixel on each side;
            // a 150 by 133 box gives a rectangle at (1,1) sized 148 by 131.
            Rectangle rt = new Rectangle(1, 1, picImage.Size.Width - 2, picImage.Size.Height - 2);
            if (DispImage != null)
            {
                // With an image the border follows the rectangle Util.FitRect returns for the
                // image size within the client area, again inset by one pixel on each side.
                Rectangle rtFit = Util.FitRect(
                    new Rectangle(0, 0, picImage.Image.Size.Width, picImage.Image.Size.Height),
                    picImage.ClientRectangle);

                rt = new Rectangle(rtFit.Left + 1, rtFit.Top + 1, rtFit.Width - 2, rtFit.Height - 2);
            }
            using (Pen p = new Pen(Selected ? Color.Red : Color.DarkGray, 2f))
            {
                g.DrawRectangle(p, rt);
            }

            if (_showImageNo)
            {
                // The font size scales with width: a 150-pixel picture gives 150 / 16 = 9 points,
                // and the number starts 17 pixels from the right and bottom edges, at (133,116)
                // for a 150 by 133 box.
                int fl = picImage.Width / 16;
                PointF pt = new PointF(
                    picImage.Width - (fl + 8),
                    picImage.Height - (fl + 8));
        
                using (Font fo = new Font("Tahoma", fl))
                using (SolidBrush b = new SolidBrush(Color.White))
                {
                    g.DrawString(_imageNo.ToString(), fo, b, pt);
                }
            }
        }

        private void picImage_MouseClick( object sender, MouseEventArgs e )
        {
            // Only the left button raises the event, and the null check skips it when nobody has
            // subscribed.
            if (e.Button == MouseButtons.Left)
            {
                if (ThumbSelected != null)
                    ThumbSelected( _imageNo, _selected );
            }
        }
    }
}
