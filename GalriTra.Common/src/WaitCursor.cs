/*
 * Shows the wait cursor while an instance is alive. It saves the previous cursor when created and
 * puts it back on the first Dispose, so a using block around slow work shows it.
 */
using System;
using System.Windows.Forms;

namespace GalriTra.Common
{
    public class WaitCursor : IDisposable
    {
        private Cursor _oldCursor;
        private bool _disposedValue = false;
        public WaitCursor()
        {
            this._oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        public virtual void Dispose( bool disposing )
        {
            // Later Dispose calls leave the cursor alone.
            if ( !this._disposedValue )
            {
                Cursor.Current = _oldCursor;
            }
            _disposedValue = true;
        }
    }
}
