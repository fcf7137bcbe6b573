/*
 * Checks the Windows Forms helpers: wrapping a host window handle passed as a 64-bit integer, and
 * an AutoWaitCursor that shows the wait cursor inside a using block and restores the earlier
 * cursor when disposed.
 */
using System.Windows.Forms;
using NationalInstruments.TestStand.PropertyLoader.Utility;
using Xunit;

public class WindowsFormsTests
{
    [Fact]
    public void GetWindowFromHost_WrapsTheWindowHandle()
    {
        using (var form = new Form())
        {
            var window = MiscHelper.GetWindowFromHost(form.Handle.ToInt64());

            Assert.Equal(form.Handle, window.Handle);
            window.ReleaseHandle();
        }
    }

    [Fact]
    public void AutoWaitCursor_ShowsWaitCursorAndRestoresThePreviousOne()
    {
        // Starting from the hand cursor shows that the earlier cursor is restored, not just a
        // default one.
        Cursor.Current = Cursors.Hand;

        using (new AutoWaitCursor())
        {
            Assert.Equal(Cursors.WaitCursor, Cursor.Current);
        }

        Assert.Equal(Cursors.Hand, Cursor.Current);
    }
}
