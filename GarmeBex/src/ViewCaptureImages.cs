/*
 * Shows captured bitmaps as numbered tiles in a two-column grid that scrolls vertically, and
 * reports selection toggles. AddImage wraps each bitmap in a CtrlImage numbered by its 1-based
 * position and then calls RepositionImages. RepositionImages sizes every tile from the control
 * width and the first image's aspect ratio, and a resize runs the same layout again. Clicks return
 * through img_ImageSelected, which finds the tile by its number, flips its selection and raises
 * GroupSelected. The scroll bars stay hidden, but the mouse wheel still moves the view.
 */
using GalriTra.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarmeBex
{
    public partial class ViewCaptureImages : UserControl
    {
        [DllImport("user32.dll")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1,
            SB_CTL = 2,
            SB_BOTH = 3
        }

        List<CtrlImage> _imageList = new List<CtrlImage>();

        public event GroupSelectDelegate GroupSelected;

        public ViewCaptureImages()
        {
            InitializeComponent();

            this.BackColor = Color.White;
            AutoScroll = true;
            DoubleBuffered = true;

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
        }

        protected override void WndProc(ref Message m)
        {
            // Both scroll bars are hidden each time this message arrives, before default handling,
            // so AutoScroll keeps working without visible bars.
            if (m.Msg == 0x0085)
            {
                ShowScrollBar(this.Handle, (int)ScrollBarDirection.SB_BOTH, false);
            }

            base.WndProc(ref m);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RepositionImages();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // A delta of 120 moves 12 units. For example, a value of 50 becomes 38, clamped to the
            // scroll range.
            int newValue = VerticalScroll.Value - e.Delta / 10;
            if (newValue < VerticalScroll.Minimum)
                newValue = VerticalScroll.Minimum;
            if (newValue > VerticalScroll.Maximum)
                newValue = VerticalScroll.Maximum;
            VerticalScroll.Value = newValue;
            base.OnMouseWheel(e);
        }

        void RepositionImages(int borderSize = 2)
        {
            if (_imageList.Count == 0)
                return;

            this.Invalidate( false);

            int count = _imageList.Count;

            Rectangle srcRect = new Rectangle(0, 0, _imageList[0].SourceImage.Width, _imageList[0].SourceImage.Height);
            // All tiles use the first image's proportions. For example, a 640x480 source gives
            // 0.75.
            float aspectRatio = (float)srcRect.Height / srcRect.Width;

            Rectangle clientRect = this.ClientRectangle;

            // Commpute the rectangle that encloses the images.
            int imageWidth = (clientRect.Width - borderSize * 3) / 2;
            // With a client width of 200 and a border of 2, each tile is (200-6)/2=97 wide and 72
            // high.
            int imageHeight = (int)(imageWidth * aspectRatio);
            Rectangle encRect = new Rectangle(0, 0, imageWidth, imageHeight);

            // Set the origin of the image list based on the enclosing jRectangle.
            int originX = encRect.Left + borderSize;
            int originY = encRect.Top + borderSize;

            for (int i = 0; i < count; i++)
            {
                int xPos = originX;
                // Row index is i/2. Odd indices go to the right column, at x=2+97+2=101 in the
                // example.
                int yPos = originY + (imageHeight + borderSize) * (i / 2);

                if (1 == (i % 2))
                {
                    xPos = originX + imageWidth + borderSize;
                }

                // AutoScrollPosition is negative once scrolled, so adding it converts layout
                // positions to on-screen positions.
                _imageList[i].Location = new Point(xPos + AutoScrollPosition.X, yPos + AutoScrollPosition.Y);
                _imageList[i].Size = new Size(imageWidth, imageHeight);
            }
            
            HorizontalScroll.Maximum = 0;
            // The scroll height is the total height of the rows.
            AutoScrollMinSize = new Size(0, originY + (imageHeight + borderSize) * ((count + 1) / 2));
        }

        public void AddImage(Bitmap bmp)
        {
            if (bmp == null) return ;


            SuspendLayout();

            var img = new CtrlImage();
            img.SetImage(bmp);
            _imageList.Add(img);
            // Numbers start at 1, and img_ImageSelected subtracts 1 to index the list.
            img.ImageNo = _imageList.Count;
            img.ShowImageNo = true;
            img.ImageSelected += new CtrlImage.ImageSelectDelegate(img_ImageSelected);
            Controls.Add(img);

            ResumeLayout();
            // The layout pass places the new image, then the view scrolls to it so the latest
            // capture stays visible.
            RepositionImages();
            ScrollControlIntoView(img);
        }

        // A click toggles the selection, which the view reports by number.
        private void img_ImageSelected(int imageNo, bool selected)
        {
            // The reported flag is inverted and stored, then the new state is raised with the same
            // number.
            CtrlImage img = _imageList[imageNo - 1];
            img.Selected = !selected;
            if (GroupSelected != null) GroupSelected(imageNo, img.Selected);
        }
    }
}
