using System;
using System.Windows.Forms;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Use in a using block so the previous cursor comes back even when an exception is thrown.
    /// </summary>
    public class AutoWaitCursor : IDisposable
    {
        private Cursor mPreviousCursor;

        /// <summary>
        /// Changes the cursor to the WaitCursor. The cursor is reverted back to the previous cursor before
        /// this AutoWaitCursor object is destructed.
        /// </summary>
        /// <param name="cursor"></param>
        public AutoWaitCursor(Cursor cursor)
        {
            // Saved before the change, so Dispose can restore whatever cursor was showing.
            mPreviousCursor = Cursor.Current;
            Cursor.Current = cursor;
        }

        public AutoWaitCursor() : this(Cursors.WaitCursor)
        {
        }

        public void Dispose()
        {
            Cursor.Current = mPreviousCursor;
        }
    }
}
