/*
 * Shows one bitmap on a black, double-buffered surface. The bitmap is either scaled to fit and
 * centred or drawn at its own size, with a gray or red frame for selection and an optional number
 * in the lower-right corner. SetImage copies an Image in and SetImagePath loads one from a file;
 * both dispose the bitmap held before. Every property setter invalidates the control, so OnPaint
 * redraws with the new state. Left and right clicks are reported through ImageSelected and
 * ImageMenu with the current number and selection flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace GalriTra.Controls
{
    public class CtrlImage : UserControl
    {
        /// <summary>
        /// Both delegates receive ImageNo and Selected as they are at click time; clicking does not
        /// change the selection itself, so a handler must set Selected if it wants the frame to
        /// turn red.
        /// </summary>
        public delegate void ImageSelectDelegate(int imageNo, bool selected);
        public delegate void ImageMenuDelegate(int imageNo, bool selected);

        public const string CtrlName = "CtrlImage";

        /// <summary>
        /// Owned by this control. SetImage and SetImagePath dispose the previous bitmap before
        /// replacing it, and Dispose disposes it. SourceImage hands out this same instance, so
        /// disposing it outside leaves the control holding a disposed bitmap.
        /// </summary>
        private Bitmap _image;
        /// <summary>
        /// Holds the path of the last successful SetImagePath; SetImage leaves it unchanged.
        /// </summary>
        private string _imagePath = "";
        /// <summary>
        /// Starts at construction time and is not updated when an image is set, so callers assign
        /// SourceDateTime themselves.
        /// </summary>
        private DateTime _imageDate = DateTime.Now;
        private bool _selected;
        private bool _showImageNo;
        private int _imageNo;
        /// <summary>
        /// Defaults to true, so images are scaled into the client area until FitWindow is cleared.
        /// </summary>
        private bool _fitWindow = true;

        private Color _imageNoColor = Color.White;

        public CtrlImage()
        {
            InitializeComponent();

            Name = CtrlName;
            HorizontalScroll.Visible = false;
            VerticalScroll.Visible = false;
            HScroll = false;
            VScroll = false;
            DoubleBuffered = true;
            AllowDrop = false;
            BackColor = Color.Black;
            // UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, and
            // ResizeRedraw repaints the whole client area on resize so the fitted image and frame
            // follow the new size.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
        }

        ~CtrlImage()
        {
            if (_image != null)
            {
                _image.Dispose();
            }
        }

        public event ImageSelectDelegate ImageSelected;
        public event ImageMenuDelegate ImageMenu;

        public bool ImageExist
        {
            get { return (_image != null); }
        }
        public Bitmap SourceImage
        {
            get { return _image; }
        }

        public DateTime SourceDateTime
        {
            get { return _imageDate; }
            set { _imageDate = value; }
        }

        public bool FitWindow
        {
            get { return _fitWindow; }
            set { _fitWindow = value; Invalidate(false); }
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

        public Color ImageNoColor
        {
            get { return _imageNoColor; }
            set { _imageNoColor = value; Invalidate(false); }
        }
        protected override CreateParams CreateParams
        {
            get 
            { 
                // Composited painting makes Windows paint the window and its children
                // bottom-to-top with double buffering, which cuts flicker on redraw.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // WS_EX_COMPOSITED
                return cp; 
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // Only file-drop data is accepted, shown as a copy; the constructor sets AllowDrop to
            // false, so these handlers run only if a caller turns dropping on.
            drgevent.Effect = drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            try
            {
                string[] draggedFilenames = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                // Of several dropped files only the first is loaded; SetImagePath shows its own
                // message box if the load fails.
                if (draggedFilenames.Length > 0)
                {
                    SetImagePath(draggedFilenames[0]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void CtrlImage_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills entries 0 to 255 with matching gray levels and assigns the palette back, because
        /// Palette returns a copy that has no effect until reassigned. The bitmap needs a palette
        /// of at least 256 entries, as an 8-bit indexed bitmap has; with fewer, the loop throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void SetGrayscalePalette(Bitmap image)
        {
            ColorPalette pal = image.Palette;
            for (int i = 0; i < 256; i++)
            {
                pal.Entries[i] = Color.FromArgb(i, i, i);
            }
            image.Palette = pal;            
        }
        public void SetImage(Image image)
        {
            try
            {
                // The old bitmap is disposed and the field cleared before cloning, so if Clone or
                // the cast throws, the control is left empty rather than holding a disposed
                // bitmap.
                if (ImageExist) _image.Dispose();
                _image = null;

                if (image != null)
                {
                    // The clone leaves the passed image with the caller. For an Image that is not
                    // a Bitmap, such as a Metafile, the cast throws InvalidCastException and the
                    // catch reports it.
                    _image = (Bitmap) image.Clone();
                }
                Invalidate(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Can't set image!\n\n{0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void SetImagePath(string imagePath)
        {
            try
            {
                if (ImageExist) _image.Dispose();
                _image = null;

                // A missing or unreadable file throws here, leaving _image null so only the frame
                // is painted, and _imagePath keeps its previous value.
                _image = new Bitmap(imagePath);                
                _imagePath = (_image != null) ? imagePath : "";
                Invalidate(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format("Can't {0} file open!\n\n{1}", imagePath, ex.Message),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
            }
        }
        /// <summary>
        /// Uses the current bitmap's size as the source; with no image the destination comes back
        /// unchanged.
        /// </summary>
        public Rectangle GetFitRect(Rectangle dst)
        {
            if (ImageExist)
            {
                return GetFitRect(new Rectangle(0, 0, _image.Width, _image.Height), dst);
            }
            return dst;
        }
        /// <summary>
        /// Scales src by the smaller of the two axis ratios so it fits inside dst with its aspect
        /// kept, then centres it along the axis that has spare room. For src 400x200 and dst
        /// 300x300, the ratios are 0.75 and 1.5, so the ratio is 0.75 and the size is 300x150. Then
        /// dy = (300-150)/2 = 75, giving (dst.Left, dst.Top+75, 300, 150). The int casts truncate
        /// toward zero.
        /// </summary>
        public static Rectangle GetFitRect(Rectangle src, Rectangle dst)
        {
            // 定比縮率の算出
            float rWidth = (float) dst.Width / src.Width;
            float rHeight = (float) dst.Height / src.Height;
            float ratio = (rWidth < rHeight) ? rWidth : rHeight;
            
            // 表示サイズの取得
            int width = (int) (src.Width * ratio);
            int height = (int) (src.Height * ratio);

            Rectangle rect = new Rectangle(dst.Left, dst.Top, width, height);

            // 中央寄せ用補正値
            int dx = (rect.Width < dst.Width) ? (dst.Width - rect.Width) / 2 : 0;
            int dy = (rect.Height < dst.Height) ? (dst.Height - rect.Height) / 2 : 0;
            rect.Offset(dx, dy);

            return rect;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Base runs first, so MouseClick subscribers see the click before ImageSelected or
            // ImageMenu; buttons other than left and right raise neither event.
            base.OnMouseClick(e);

            // 左クリック中の項目選択を通知
            if (e.Button == MouseButtons.Left)
            {
                if (ImageSelected != null)
                {
                    ImageSelected(_imageNo, _selected);
                }
            }
            // 右クリック中の項目選択を通知
            else if (e.Button == MouseButtons.Right)
            {
                if (ImageMenu != null)
                {
                    ImageMenu(_imageNo, _selected);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // 画像表示
            if (ImageExist)
            {
                // Computed in both modes but used only when fitting; otherwise the image is drawn
                // unscaled from the AutoScrollPosition origin.
                Rectangle rect = GetFitRect(new Rectangle(0, 0, _image.Width, _image.Height), this.ClientRectangle);
                if (_fitWindow)
                {
                    g.DrawImage(_image, rect);
                }
                else
                {
                    g.DrawImage(_image, AutoScrollPosition.X, AutoScrollPosition.Y, _image.Width, _image.Height);
                }
            }

            // 枠線表示
            Pen pen = new Pen((Selected ? Color.Red : Color.Gray), 2);
            // The 2-pixel pen is centred on a rectangle inset by one pixel, so the frame covers
            // the outermost two pixels inside the client edges.
            Rectangle bound = new Rectangle(1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
            g.DrawRectangle(pen, bound);
            pen.Dispose();

            // 番号表示
            if (_showImageNo)
            {
                // Size follows height: 240 px tall gives 20 pt. Below 12 px it stays 1, as Font
                // rejects 0.
                int fontSize = Math.Max(1, ClientRectangle.Height / 12);
                Font font = new Font("Tahoma", fontSize);
                SolidBrush sb = new SolidBrush(Color.Black);
                int height = (int) font.GetHeight(e.Graphics);
                // The number is drawn twice, first in black and then in ImageNoColor one pixel up
                // and to the left, so it keeps a dark shadow over light images. It is placed one
                // line height plus a small margin in from the lower-right corner.
                PointF pt1 = new PointF(ClientRectangle.Width - (height + 4), ClientRectangle.Height - (height + 4));
                g.DrawString(_imageNo.ToString(), font, sb, pt1);
                SolidBrush sb2 = new SolidBrush(_imageNoColor);
                PointF pt2 = new PointF(ClientRectangle.Width - (height + 5), ClientRectangle.Height - (height + 5));
                g.DrawString(_imageNo.ToString(), font, sb2, pt2);
                font.Dispose();
                sb.Dispose();
                sb2.Dispose();
            }

            // Called last, so Paint subscribers draw on top of the image, frame and number.
            base.OnPaint(e);
        }


        //----------------
        // Designer
        //----------------
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The owned bitmap goes with the control.
            if (disposing && ImageExist)
            {
                _image.Dispose();
                _image = null;
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = CtrlName;
            this.Load += new System.EventHandler(this.CtrlImage_Load);
            this.ResumeLayout(false);

        }
    }
}
