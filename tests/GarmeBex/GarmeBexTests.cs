/*
 * Drives the GarmeBex capture, compare and record windows as a user would, but through reflection:
 * private fields such as buttons and the camera are fetched by name, and protected mouse and key
 * handlers are invoked directly. Pump keeps the message loop turning while a test waits. A modal
 * dialog blocks the calling code, so any work needed inside one is queued with OnNextTick before
 * the call that opens it. The layout tests show a FormCompare with a 1000 x 600 client area and
 * read back the bounds of its visible pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalriTra.Controls;
using GarmeBex;
using Xunit;

namespace GalriTra.Tests.GarmeBex
{
    public class GarmeBexTests
    {
        /// <summary>
        /// Covers private, public, instance and static members, so one set of flags serves fields,
        /// handlers and Program's static methods.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        private static T Field<T>( object owner, string name ) {
            return (T)owner.GetType().GetField( name, Any ).GetValue( owner );
        }

        private static void Raise( Control ctrl, string method, EventArgs e ) {
            typeof( Control ).GetMethod( method, Any ).Invoke( ctrl, new object[] { e } );
        }

        private static void Click( Control ctrl, MouseButtons button = MouseButtons.Left ) {
            Raise( ctrl, "OnMouseClick", new MouseEventArgs( button, 1, 5, 5, 0 ) );
        }

        private static void Escape( Form form ) {
            Raise( form, "OnKeyDown", new KeyEventArgs( Keys.Escape ) );
        }

        /// <summary>
        /// Turns the message loop, sleeping 10 ms per round, until done holds or time runs out, and
        /// fails the test if done still doesn't hold.
        /// </summary>
        private static void Pump( Func<bool> done, int seconds = 5 ) {
            DateTime end = DateTime.Now.AddSeconds( seconds );
            while ( !done() && DateTime.Now < end ) {
                Application.DoEvents();
                System.Threading.Thread.Sleep( 10 );
            }
            Assert.True( done() );
        }

        /// <summary>Runs action on the next message loop turn, e.g. inside a modal dialog.</summary>
        private static void OnNextTick( Action action ) {
            // Ticks come from the message loop, so they also fire while a modal dialog runs its
            // own loop; the timer stops itself so the action runs once.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += ( s, e ) => { timer.Stop(); action(); };
            timer.Start();
        }

        /// <summary>
        /// Only visible controls count, each written as "left,top,width,height" and joined by
        /// semicolons in control order.
        /// </summary>
        private static string Bounds( IEnumerable<Control> ctrls ) {
            return string.Join( ";", ctrls.Where( c => c.Visible ).Select( c => $"{c.Left},{c.Top},{c.Width},{c.Height}" ) );
        }

        private static CtrlImage[] Pictures( Control parent ) {
            return parent.Controls.Find( CtrlImage.CtrlName, false ).Cast<CtrlImage>().ToArray();
        }

        [Fact]
        public void CaptureSelectCompareAndSaveOnOk() {
            string dir = Path.Combine( Path.GetTempPath(), "garmebex-test-" + Guid.NewGuid().ToString( "N" ) );
            string pini = dir + ".ini";
            File.WriteAllText( pini, "[PatientInfo]\r\nName=Test Name\r\nChart=C7\r\n" );
            // Image type 4 is the one the theory below maps to .png, which matches the files
            // checked after OK.
            FormCapture form = new FormCapture( dir, 4, pini );
            form.Show();
            PictureBox live = Field<PictureBox>( form, "picLive" );
            // Waiting for a live frame makes sure the camera is delivering before any capture is
            // taken.
            Pump( () => live.Image != null );
            // The label joins Chart and Name from the patient file as "chart - name".
            Assert.Equal( "C7 - Test Name", Field<Label>( form, "lblPatientInfo" ).Text );

            // Two captures from the form's button, one from the camera's capture button.
            Field<Button>( form, "btnCapture" ).PerformClick();
            Field<Button>( form, "btnCapture" ).PerformClick();
            Field<Camera>( form, "_camera" ).PressButton();
            ViewCaptureImages view = Field<ViewCaptureImages>( form, "viewImages" );
            // Three captures in all, found as controls named CtrlImage.CtrlName inside the view.
            Pump( () => Pictures( view ).Length == 3 );

            Button compare = Field<Button>( form, "btnCompare" );
            // Compare stays disabled until two pictures are selected.
            Assert.False( compare.Enabled );
            Click( Pictures( view )[0] );
            Click( Pictures( view )[2] );
            Assert.True( compare.Enabled );

            int[] compared = null;
            // The compare dialog is modal, so the inspection is queued first and runs inside the
            // dialog's loop; Escape closes the dialog so PerformClick returns.
            OnNextTick( () => {
                FormCompare dlg = Application.OpenForms.OfType<FormCompare>().Single();
                compared = Pictures( dlg ).Select( c => c.ImageNo ).ToArray();
                Escape( dlg );
            } );
            compare.PerformClick();
            // Pictures 1 and 3 were selected, so those numbers reach the dialog in that order.
            Assert.Equal( new[] { 1, 3 }, compared );

            Field<Button>( form, "btnOK" ).PerformClick();
            // OK saves and closes the form; the saved files are checked as PNG both by extension
            // and by content.
            Assert.True( form.IsDisposed );
            string[] files = Directory.GetFiles( dir, "*.png" );
            Assert.Equal( 3, files.Length );
            using ( Image saved = Image.FromFile( files[0] ) ) {
                Assert.Equal( ImageFormat.Png, saved.RawFormat );
            }
        }

        [Fact]
        public void RecordWritesAnAviBetweenStartAndStop() {
            string file = Path.Combine( Path.GetTempPath(), "garmebex-test-" + Guid.NewGuid().ToString( "N" ) + ".avi" );
            FormRecord form = new FormRecord( file, "" );
            form.Show();
            Button record = Field<Button>( form, "btnRecord" );
            record.PerformClick();
            // The same button toggles its text between Start and Stop, showing the current state.
            Assert.Equal( "Stop", record.Text );
            DateTime end = DateTime.Now.AddSeconds( 1 );
            // About one second of recording passes between the two clicks.
            Pump( () => DateTime.Now > end );
            record.PerformClick();
            Assert.Equal( "Start", record.Text );
            form.Close();

            byte[] avi = File.ReadAllBytes( file );
            Assert.Equal( "RIFF", System.Text.Encoding.ASCII.GetString( avi, 0, 4 ) );
            // A RIFF file stores its length minus the 8 bytes of the id and size fields at offset
            // 4, so this holds only if Stop finished the file.
            Assert.Equal( avi.Length - 8, BitConverter.ToInt32( avi, 4 ) );
            Assert.True( BitConverter.ToInt32( avi, 48 ) > 5 );      // avih total frames
        }

        [Fact]
        public void MainRefusesCaptureWithoutDir() {
            // The test host's command line has no /dir and no /mode.
            // The error box is the newest window; Main returns once it is closed.
            string caption = null;
            OnNextTick( () => {
                Form box = Application.OpenForms.Cast<Form>().Last();
                caption = box.Text;
                box.Close();
            } );
            MethodInfo main = typeof( FormCapture ).Assembly.GetType( "GarmeBex.Program" ).GetMethod( "Main", Any );
            // Main shows its error modally and returns after the queued close; the caption is
            // compared exactly as the program spells it.
            main.Invoke( null, null );
            Assert.Equal( "CdxCaputre", caption );
        }

        /// <summary>
        /// cdx.ini beside the program (here the test host) and Language\ one folder above it, as
        /// Program reads them: [Mode] Language 1028 chooses cdx_cht.lng.
        /// </summary>
        [Fact]
        public void ChineseLanguageIdChoosesItsFile() {
            string cdxIni = Path.Combine( Application.StartupPath, "cdx.ini" );
            string lng = Path.Combine( Path.GetDirectoryName( Application.StartupPath ), "Language", "cdx_cht.lng" );
            // The existing cdx.ini and Language folder are recorded so finally can put them back.
            string oldIni = File.Exists( cdxIni ) ? File.ReadAllText( cdxIni ) : null;
            bool hadLanguage = Directory.Exists( Path.GetDirectoryName( lng ) );
            Directory.CreateDirectory( Path.GetDirectoryName( lng ) );
            File.WriteAllText( cdxIni, "[Mode]\nLanguage=1028\n" );
            File.WriteAllText( lng, "[IDD_CAPTURE]\nIDC_COMPARE=Side by side\n" );
            Type program = typeof( FormCapture ).Assembly.GetType( "GarmeBex.Program" );
            MethodInfo set = program.GetMethod( "SetLanguageMode", Any );
            try {
                // Follows Program's own steps: read the mode from cdx.ini, then set it, after
                // which texts come from the matching language file.
                set.Invoke( null, new[] { program.GetMethod( "GetLanguageMode", Any ).Invoke( null, null ) } );
                Assert.Equal( "Side by side", program.GetMethod( "GetLanguageText", Any ).Invoke( null, new object[] { "IDD_CAPTURE", "IDC_COMPARE", "Compare", false } ) );
            }
            finally {
                // Resets the mode and restores the files even when an assert fails, so later tests
                // see the state they expect.
                set.Invoke( null, new object[] { 9 } );
                File.Delete( lng );
                if ( !hadLanguage ) {
                    Directory.Delete( Path.GetDirectoryName( lng ) );
                }
                if ( oldIni == null ) {
                    File.Delete( cdxIni );
                }
                else {
                    File.WriteAllText( cdxIni, oldIni );
                }
            }
        }

        [Theory]
        [InlineData( 0, ".jpg" )]
        [InlineData( 1, ".bmp" )]
        [InlineData( 2, ".gif" )]
        [InlineData( 4, ".png" )]
        [InlineData( 6, ".tif" )]
        public void ImgTypeChoosesTheSaveFormat( int imgType, string extension ) {
            // Only the extension output is checked here.
            FormCapture.GetImageFormat( imgType, out string ext );
            Assert.Equal( extension, ext );
        }

        private static FormCompare ShowCompare( int count ) {
            CtrlImage[] images = Enumerable.Range( 1, count ).Select( i => {
                CtrlImage c = new CtrlImage { ImageNo = i };
                c.SetImage( new Bitmap( 64, 48 ) );
                return c;
            } ).ToArray();
            // Normal state keeps the window from being maximized, and the client size is set again
            // after Show so the layout is made for exactly 1000 x 600.
            FormCompare form = new FormCompare( images ) { WindowState = FormWindowState.Normal, ClientSize = new Size( 1000, 600 ) };
            form.Show();
            form.ClientSize = new Size( 1000, 600 );
            return form;
        }

        [Theory]
        [InlineData( 1, "30,30,940,540" )]
        [InlineData( 2, "30,180,455,255;515,180,455,255" )]
        [InlineData( 3, "30,30,455,255;515,30,455,255;257,315,455,255" )]
        [InlineData( 4, "30,30,455,255;515,30,455,255;30,315,455,255;515,315,455,255" )]
        public void CompareLaysOutOneToFourPictures( int count, string expected ) {
            using ( FormCompare form = ShowCompare( count ) ) {
                // With 30-pixel margins one picture gets 1000 - 60 by 600 - 60, i.e. 940 x 540.
                // Two columns with a 30 gap are each (940 - 30) / 2 = 455 wide, the second
                // starting at 30 + 455 + 30 = 515. Two rows are each (540 - 30) / 2 = 255 high,
                // the second starting at 315.
                Assert.Equal( expected, Bounds( Pictures( form ) ) );
            }
        }

        [Fact]
        public void CompareEnlargesOnClickAndEscapeGoesBackThenCloses() {
            FormCompare form = ShowCompare( 2 );
            // Clicking a picture enlarges it to the single-picture bounds and hides the others.
            Click( Pictures( form )[1] );
            Assert.Equal( "30,30,940,540", Bounds( Pictures( form ) ) );
            Assert.Equal( 2, Pictures( form ).Single( c => c.Visible ).ImageNo );

            // The first Escape goes back to the grid and leaves the form open; the second closes
            // it with OK.
            Escape( form );
            Assert.Equal( "30,180,455,255;515,180,455,255", Bounds( Pictures( form ) ) );
            Assert.True( form.Visible );

            Escape( form );
            Assert.Equal( DialogResult.OK, form.DialogResult );
            Assert.True( form.IsDisposed );
        }
    }
}
