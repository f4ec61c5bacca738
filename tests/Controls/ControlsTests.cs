/*
 * Drives the shared picture, thumbnail and status controls without a user. Each control is sized
 * and given a solid-colour bitmap, then drawn to an off-screen bitmap with DrawToBitmap or clicked
 * through the protected OnMouseClick by reflection. The tests then check pixels, raised events or
 * label visibility.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GalriTra.Controls;
using Xunit;

namespace GalriTra.Tests.Controls
{
    public class ControlsTests
    {
        private static Bitmap Picture( Color color ) {
            Bitmap bmp = new Bitmap( 40, 20 );
            using ( Graphics g = Graphics.FromImage( bmp ) ) {
                g.Clear( color );
            }
            return bmp;
        }

        /// <summary>
        /// The shot has the control's own size, so the pixel coordinates used below are control
        /// coordinates.
        /// </summary>
        private static Bitmap Render( Control ctrl ) {
            Bitmap shot = new Bitmap( ctrl.Width, ctrl.Height );
            ctrl.DrawToBitmap( shot, new Rectangle( 0, 0, ctrl.Width, ctrl.Height ) );
            return shot;
        }

        [Fact]
        public void CtrlImageShowsThePictureFittedAndFramesTheSelection() {
            CtrlImage image = new CtrlImage { Size = new Size( 200, 200 ), ImageNo = 3, ShowImageNo = true };
            image.SetImage( Picture( Color.Blue ) );
            Bitmap shot = Render( image );
            // A 40 x 20 picture fitted into 200 x 200 keeps its 2:1 shape, so the centre is blue
            // while a point near the top, at y 20, lies outside the picture; column 1 is the
            // frame, gray when unselected and red once Selected is set.
            Assert.Equal( Color.Blue.ToArgb(), shot.GetPixel( 100, 100 ).ToArgb() );
            Assert.Equal( Color.Gray.ToArgb(), shot.GetPixel( 1, 100 ).ToArgb() );
            Assert.NotEqual( Color.Blue.ToArgb(), shot.GetPixel( 100, 20 ).ToArgb() );

            image.Selected = true;
            Assert.Equal( Color.Red.ToArgb(), Render( image ).GetPixel( 1, 100 ).ToArgb() );
        }

        [Fact]
        public void CtrlImageReportsClicksWithItsNumber() {
            CtrlImage image = new CtrlImage { ImageNo = 2, Selected = true };
            string seen = "";
            image.ImageSelected += ( no, sel ) => seen += "select " + no + " " + sel + ";";
            image.ImageMenu += ( no, sel ) => seen += "menu " + no + ";";
            // OnMouseClick is protected, so it is reached by reflection to simulate clicks without
            // a window on screen.
            MethodInfo click = typeof( Control ).GetMethod( "OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance );
            click.Invoke( image, new object[] { new MouseEventArgs( MouseButtons.Left, 1, 5, 5, 0 ) } );
            click.Invoke( image, new object[] { new MouseEventArgs( MouseButtons.Right, 1, 5, 5, 0 ) } );
            // The left click reports the image number and the current selection state, while the
            // right click reports only the number, through ImageMenu.
            Assert.Equal( "select 2 True;menu 2;", seen );
        }

        [Fact]
        public void CtrlThumbShowsItsPictureAndReportsAClick() {
            CtrlThumb thumb = new CtrlThumb { Size = new Size( 160, 160 ), ImageNo = 4 };
            thumb.SetImage( Picture( Color.Green ) );
            Assert.True( thumb.ImageExist );
            int clicked = 0;
            thumb.ThumbSelected += ( no, sel ) => clicked = no;
            // The click is sent to the inner PictureBox, whichever child index it has, and is
            // expected to raise ThumbSelected with the thumbnail's number.
            Control pic = thumb.Controls[0] is PictureBox ? thumb.Controls[0] : thumb.Controls[1];
            typeof( Control ).GetMethod( "OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance )
                .Invoke( pic, new object[] { new MouseEventArgs( MouseButtons.Left, 1, 5, 5, 0 ) } );
            Assert.Equal( 4, clicked );
        }

        [Fact]
        public void CtrlStatusBlinksWhileBlinkingModeIsOn() {
            using ( Form form = new Form() ) {
                CtrlStatus status = new CtrlStatus { StatusText = "Ready", BlinkingDelay = 50 };
                form.Controls.Add( status );
                // The form is shown so the blinking, paced by the 50 ms BlinkingDelay, can run
                // while DoEvents pumps messages.
                form.Show();
                Label label = (Label)status.Controls[0];
                status.BlinkingMode = true;
                bool hidden = false;
                DateTime end = DateTime.Now.AddSeconds( 2 );
                // Pumps for at most two seconds until the label has been hidden once; at 50 ms per
                // step this should take far less.
                while ( !hidden && DateTime.Now < end ) {
                    Application.DoEvents();
                    hidden = !label.Visible;
                }
                Assert.True( hidden );
                // Turning the mode off is expected to show the label again at once and to leave
                // the text untouched.
                status.BlinkingMode = false;
                Assert.True( label.Visible );
                Assert.Equal( "Ready", status.StatusText );
            }
        }
    }
}
