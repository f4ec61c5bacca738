/*
 * Builds a 320 by 240 test picture and shows it in a form as a numbered CtrlImage, a captioned
 * CtrlThumb and a blinking red CtrlStatus; clicking the large picture toggles its selection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalriTra.Controls;

namespace ControlsExample
{
    /// <summary>
    /// Short example of GalriTra.Controls: a CtrlImage with a picture and its number, a CtrlThumb and
    /// a blinking CtrlStatus. A click on the picture selects it.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Static so the click handler can reach the control it toggles.
        /// </summary>
        private static CtrlImage image;

        [STAThread]
        static void Main() {
            Bitmap picture = new Bitmap( 320, 240 );
            using ( Graphics g = Graphics.FromImage( picture ) ) {
                // An angle of 0 runs the gradient left to right, black to white, under a steel
                // blue circle.
                g.FillRectangle( new LinearGradientBrush( new Rectangle( 0, 0, 320, 240 ), Color.Black, Color.White, 0f ), 0, 0, 320, 240 );
                g.FillEllipse( Brushes.SteelBlue, 100, 60, 120, 120 );
            }

            Form form = new Form { Text = "GalriTra.Controls example", ClientSize = new Size( 640, 330 ) };
            image = new CtrlImage { Bounds = new Rectangle( 10, 10, 400, 300 ), ImageNo = 1, ShowImageNo = true, ImageNoColor = Color.Yellow };
            image.SetImage( picture );
            image.ImageSelected += new CtrlImage.ImageSelectDelegate( image_ImageSelected );
            CtrlThumb thumb = new CtrlThumb { Bounds = new Rectangle( 430, 10, 190, 190 ), ImageNo = 2, ShowImageNo = true, SourceText = "Thumbnail" };
            // CtrlThumb.SetImage stores a clone, so the thumb keeps its own copy of picture.
            thumb.SetImage( picture );
            CtrlStatus status = new CtrlStatus { Bounds = new Rectangle( 430, 220, 190, 40 ), StatusText = "Blinking status", StatusTextColor = Color.Red, BlinkingDelay = 500 };
            form.Controls.AddRange( new Control[] { image, thumb, status } );
            status.BlinkingMode = true;
            Application.Run( form );
        }

        private static void image_ImageSelected( int imageNo, bool selected ) {
            // Sets the opposite of the reported state, so each click flips the selection frame.
            image.Selected = !selected;
        }
    }
}
