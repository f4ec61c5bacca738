/*
 * Shows copies of the given images side by side for comparison and lets the user enlarge one of
 * them. The constructor builds one CtrlImage per input and wires its select and menu events;
 * ArrangeControls then lays the controls out whenever the form loads or resizes. The shared
 * _selectedNo decides the mode: 0 gives the grid of up to four images, a positive value fills the
 * form with the image of that number. Escape or the menu event steps back from the enlarged view
 * to the grid, and from the grid closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalriTra.Common;
using GalriTra.Controls;

namespace GarmeBex
{
    public partial class FormCompare : Form
    {
        /// <summary>
        /// BORDER_MARGIN is the gap in pixels to the form edge and between tiles; IMAGE_MARGIN is
        /// trimmed from each tile's right and bottom edge.
        /// </summary>
        public const int BORDER_MARGIN = 30, IMAGE_MARGIN = 15;

        /// <summary>
        /// Set from the controls found by name, not from the input array, and it picks the layout
        /// case in ArrangeControls.
        /// </summary>
        private int _imageCount;
        /// <summary>
        /// 0 means grid mode; any positive value is the ImageNo shown enlarged.
        /// </summary>
        private int _selectedNo;
        /// <summary>
        /// Tile bounds in the same order as the controls, so index i of each list belongs together.
        /// </summary>
        private List<Rectangle> _imageRects = new List<Rectangle>();

        public FormCompare(CtrlImage[] images)
        {
            // Lets the form see Escape before the focused child control does.
            KeyPreview = true;
            Log log = Program.logging;

            InitializeComponent();
            // An empty input only logs and warns; the form still opens with nothing to lay out.
            if (images.Length == 0)
            {
                log.WriteLog("[ERR] Compare::Init - Compare image is not found!");
                MessageBox.Show("Compare image is not found!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            foreach (var image in images)
            {
                // Each image gets a fresh control built from the source's values, so the caller's
                // controls are not reparented onto this form.
                var ctrlImage = new CtrlImage();
                ctrlImage.SetImage(image.SourceImage);
                ctrlImage.BackColor = image.BackColor;
                ctrlImage.ImageNoColor = image.ImageNoColor;
                ctrlImage.ImageNo = image.ImageNo;
                ctrlImage.SourceDateTime = image.SourceDateTime;
                ctrlImage.ShowImageNo = true;
                ctrlImage.ImageSelected += SelectedImage;
                ctrlImage.ImageMenu += MenuImage;

                Controls.Add(ctrlImage);
            }

            // Controls.Find matches the Name property, so only controls named "CtrlImage" count
            // toward the layout.
            var ctrlImages = Controls.Find("CtrlImage", false);
            if (ctrlImages.Length == 0)
            {
                log.WriteLog("[ERR] Compare::Init - Compare image's control is not found!");
                MessageBox.Show("Compare image's control is not found!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _imageCount = ctrlImages.Length;
        }

        private void FormCompare_Load(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        private void FormCompare_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches the handlers added in the constructor so the controls no longer call back
            // into this form.
            var ctrlImages = Controls.Find("CtrlImage", false);
            foreach (var c in ctrlImages)
            {
                var ctrl = (CtrlImage)c;
                ctrl.ImageSelected -= SelectedImage;
                ctrl.ImageMenu -= MenuImage;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            ArrangeControls();
            base.OnSizeChanged(e);
        }

        private void FormCompare_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void FormCompare_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // First Escape leaves the enlarged view; a second one closes with OK.
                if (_selectedNo > 0)
                {
                    _selectedNo = 0;
                    ArrangeControls();
                }
                else
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void ArrangeControls()
        {
            if (_selectedNo > 0)
            {
                var ctrlImages = Controls.Find("CtrlImage", false);
                foreach (var c in ctrlImages)
                {
                    var ctrl = (CtrlImage)c;
                    if (ctrl.ImageNo == _selectedNo)
                    {
                        // The enlarged image fills the client area minus 30 pixels on every side;
                        // the others are hidden rather than removed so the grid can show them
                        // again.
                        var baseRect = Rectangle.Inflate(ClientRectangle, -BORDER_MARGIN, -BORDER_MARGIN);
                        ctrl.Location = baseRect.Location;
                        ctrl.Size = baseRect.Size;
                    }
                    else
                    {
                        ctrl.Hide();
                    }
                }
            }
            else
            {
                _imageRects.Clear();

                // For a 1000x800 client, baseSize is 500x400 and the first tile is
                // (30,30)-(485,385), 455x355 in size.
                var baseSize = new Size(ClientSize.Width / 2, ClientSize.Height / 2);
                switch (_imageCount)
                {
                    case 4:
                        var edge1 = Rectangle.FromLTRB(BORDER_MARGIN, BORDER_MARGIN,
                            baseSize.Width - IMAGE_MARGIN, baseSize.Height - IMAGE_MARGIN);
                        var edge2 = edge1;
                        // Shifting by width plus 30 puts the second tile at x 515 to 970, leaving
                        // the same 30-pixel border on the right.
                        edge2.Offset(edge1.Width + BORDER_MARGIN, 0);
                        var edge3 = edge1;
                        edge3.Offset(0, edge1.Height + BORDER_MARGIN);
                        var edge4 = edge2;
                        edge4.Offset(0, edge2.Height + BORDER_MARGIN);

                        _imageRects.Add(edge1);
                        _imageRects.Add(edge2);
                        _imageRects.Add(edge3);
                        _imageRects.Add(edge4);
                        break;
                    case 3:
                        var base1 = Rectangle.FromLTRB(BORDER_MARGIN, BORDER_MARGIN,
                            baseSize.Width - IMAGE_MARGIN, baseSize.Height - IMAGE_MARGIN);
                        var base2 = base1;
                        base2.Offset(base1.Width + BORDER_MARGIN, 0);
                        var base3 = base1;
                        // A half-width shift (227 in the example) places the third tile roughly
                        // centred under the top pair, at y 415.
                        base3.Offset(base1.Width / 2, base1.Height + BORDER_MARGIN);

                        _imageRects.Add(base1);
                        _imageRects.Add(base2);
                        _imageRects.Add(base3);
                        break;
                    case 2:
                        // Two tiles are vertically centred: with an 800-pixel height they run from
                        // y 230 to 585.
                        var sides1 = Rectangle.FromLTRB(BORDER_MARGIN, baseSize.Height / 2 + BORDER_MARGIN,
                            baseSize.Width - IMAGE_MARGIN, ClientSize.Height - (baseSize.Height / 2 + IMAGE_MARGIN));
                        var sides2 = sides1;
                        sides2.Offset(sides1.Width + BORDER_MARGIN, 0);

                        _imageRects.Add(sides1);
                        _imageRects.Add(sides2);
                        break;
                    case 1:
                        var base4 = Rectangle.Inflate(ClientRectangle, -BORDER_MARGIN, -BORDER_MARGIN);

                        _imageRects.Add(base4);
                        break;
                }

                var ctrlImages = Controls.Find("CtrlImage", false);
                // Counts other than 1 to 4 give no rectangles, so the controls are only moved when
                // the counts match.
                if (ctrlImages.Length == _imageRects.Count)
                {
                    for (var i = 0; i < ctrlImages.Length; i++)
                    {
                        var rect = _imageRects[i];
                        var ctrlImage = (CtrlImage)ctrlImages[i];
                        ctrlImage.Location = rect.Location;
                        ctrlImage.Size = rect.Size;
                        // Show undoes the Hide from the enlarged view.
                        ctrlImage.Show();
                    }
                }
            }
        }

        private void SelectedImage(int imageNo, bool selected)
        {
            // Clicks are ignored while an image is already enlarged.
            if (_selectedNo == 0)
            {
                _selectedNo = imageNo;
                ArrangeControls();
            }
        }

        private void MenuImage(int imageNo, bool selected)
        {
            // Acts like Escape: return to the grid if enlarged, otherwise close with OK.
            if (_selectedNo > 0)
            {
                _selectedNo = 0;
                ArrangeControls();
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
