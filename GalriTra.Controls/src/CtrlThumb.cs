/*
 * Shows a thumbnail in a zoomed PictureBox with an optional caption below it, and paints a frame
 * and an optional number over the picture. The frame follows the area the zoomed image occupies,
 * found with Util.FitRect, and turns red when Selected is set. The number's size comes from the
 * picture width. Left clicks on the picture raise ThumbSelected with the current number and
 * selection flag. SetImage stores a clone and disposes the previous image, and Dispose disposes
 * whatever is still shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using GalriTra.Common;


namespace GalriTra.Controls
{
    public class CtrlThumb : UserControl
    {
        public delegate void ThumbSelectDelegate(int imageNo, bool selected);
        public const string CtrlName = "CtrlThumb";

        private bool _selected;
        private bool _showImageNo;
        private int _imageNo;
        /// <summary>
        /// Starts at construction time and changes only through the SourceDateTime setter or a file
        /// drop, which copies the file's last write time.
        /// </summary>
        private DateTime _imageDate = DateTime.Now;

        public CtrlThumb()
        {
            InitializeComponent();

            Name = CtrlName;
            HorizontalScroll.Visible = false;
            VerticalScroll.Visible = false;
            HScroll = false;
            VScroll = false;
            DoubleBuffered = true;
            AllowDrop = false;
            BackColor = Color.Transparent;
            picImage.BackColor = Color.Transparent;
            lblText.BackColor = Color.Transparent;
            lblText.ForeColor = Util.InvertColor(lblText.BackColor);
            // Zoom keeps the aspect ratio inside the box, leaving bars on one axis, which is why
            // picImage_Paint refits the frame to the drawn image.
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            lblText.TextAlign = ContentAlignment.MiddleCenter;
            lblText.Dock = DockStyle.Bottom;
            lblText.Text = "";
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
        }
        ~CtrlThumb()
        {
        }

        public event ThumbSelectDelegate ThumbSelected;

        public bool ImageExist { get { return (picImage.Image != null); } }
        /// <summary>
        /// The setter stores the given image as it is, with no clone, unlike SetImage; Dispose
        /// later disposes whatever image is shown.
        /// </summary>
        public Image SourceImage
        { 
            get { return picImage.Image; }
            set { picImage.Image = value; }
        }

        public string SourceText 
        { 
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
        
        public DateTime SourceDateTime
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
            // Hiding the caption docks the picture to fill the whole control; showing it sets Dock
            // back to None so the picture's anchors apply again.
            set { lblText.Visible = value; picImage.Dock = (value) ? DockStyle.None : DockStyle.Fill; }
        }
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; Invalidate(false); }
        }
        public bool ShowImageNo
        {
            get { return _showImageNo; }
            set { _showImageNo = value; Invalidate(false); }
        }
        public int ImageNo
        {
            get { return _imageNo; }
            set { _imageNo = value; Invalidate(false); }
        }

        protected override CreateParams CreateParams
        {
            get 
            { 
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // WS_EX_COMPOSITED
                return cp; 
            }
        }
        public void SetImage(Image image)
        {
            try
            {
                // 既存オブジェクトの消去
                if (ImageExist) picImage.Image.Dispose();
                // Disposing and clearing before cloning means a failed clone or cast leaves the
                // picture empty, not holding a disposed image.
                picImage.Image = null;

                // 新規オブジェクトの作成
                if (image != null)
                {
                    // The clone leaves the passed image with the caller; for an Image that is not
                    // a Bitmap the cast throws, and the catch reports it.
                    picImage.Image = (Bitmap) image.Clone();
                }
                Invalidate(false);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Can't set image!\n\n{0}", e.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            drgevent.Effect = drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            try
            {
                string[] draggedFilenames = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (draggedFilenames.Length > 0)
                {
                    // Only the first dropped file is used. Image.FromFile keeps that file open for
                    // as long as the image lives, and the date comes from the file's last write
                    // time.
                    picImage.Image = Image.FromFile(draggedFilenames[0]);

                    FileInfo fi = new FileInfo(draggedFilenames[0]);
                    _imageDate = fi.LastWriteTime;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void picImage_Paint(object sender, PaintEventArgs e)
        {
            // PictureBox上に描画
            Graphics g = e.Graphics;
            Pen pen = new Pen((Selected ? Color.Red : Color.DarkGray), 2);
            // With no image the frame sits one pixel inside the picture box edges.
            Rectangle bound = new Rectangle(1, 1, picImage.Size.Width - 2, picImage.Size.Height - 2);
            if (SourceImage != null)
            {
                // 画像が設定されている場合は全体を使っていないので修正
                Rectangle fitRect = Util.FitRect(
                    new Rectangle(0, 0, picImage.Image.Size.Width, picImage.Image.Size.Height),
                    picImage.ClientRectangle
                    );
                // The frame is moved one pixel inside the rectangle Util.FitRect returns for the
                // image size within the picture's client area, so it outlines only the part the
                // zoomed image covers.
                bound = new Rectangle(fitRect.Left + 1, fitRect.Top + 1, fitRect.Width - 2, fitRect.Height - 2);
            }
            g.DrawRectangle(pen, bound);
            pen.Dispose();

            // No表示
            if (_showImageNo)
            {
                // Size follows width: 150 px gives 9 pt. Below 16 px it stays 1, as Font rejects 0.
                int fontSize = Math.Max(1, picImage.Width / 16);
                Font font = new Font("Tahoma", fontSize);
                SolidBrush brush = new SolidBrush(Color.White);
                // The number is placed fontSize+8 pixels from the right and bottom edges of the
                // box, not of the fitted image, and is drawn in white with no shadow.
                PointF pt = new PointF(picImage.Width - (fontSize + 8), picImage.Height - (fontSize + 8));
                g.DrawString(_imageNo.ToString(), font, brush, pt);
                font.Dispose();
                brush.Dispose();
            }
        }
        private void picImage_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks on the picture raise ThumbSelected; clicks on the caption and other
            // buttons raise nothing.
            if (e.Button == MouseButtons.Left)
            {
                if (ThumbSelected != null)
                {
                    ThumbSelected(_imageNo, _selected);
                }
            }
        }

        //--------------------
        // Designer
        //--------------------
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picImage;
        private Label lblText;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The picture's image is owned, as SetImage disposes it too.
            if (disposing && ImageExist)
            {
                picImage.Image.Dispose();
                picImage.Image = null;
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.Location = new System.Drawing.Point(0, 0);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(150, 133);
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            this.picImage.Paint += new System.Windows.Forms.PaintEventHandler(this.picImage_Paint);
            this.picImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picImage_MouseClick);
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.AutoEllipsis = true;
            this.lblText.Location = new System.Drawing.Point(0, 133);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(150, 17);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "11111111";
            // 
            // CtrlThumb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.picImage);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = CtrlName;
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);

        }
        
    }
}
