/*
 * Checks that the password-change form refuses a wrong current password or a repeat that differs
 * from the new one. The OK click raises one message box, which a ModalWatcher answers and records,
 * and the form stays open with no Tag set.
 */
using System.Linq;
using System.Windows.Forms;
using DataTransfer.Forms;
using Xunit;

namespace EPTE.Tests.DataTransfer
{
    [Collection("WinForms")]
    public class PasswordDialogTests
    {
        internal static void Fill(Form form, string old, string pass, string repeat)
        {
            form.Controls.Find("txtOld", true).Single().Text = old;
            form.Controls.Find("txtNew", true).Single().Text = pass;
            form.Controls.Find("txtRepeat", true).Single().Text = repeat;
        }

        [Theory]
        [InlineData("zlé", "nové", "nové", "Zadané súčasné heslo nie je správne.")]
        [InlineData("staré", "nové", "iné", "Nové heslo a jeho potvrdenie sa nezhodujú.")]
        public void Refuses_WrongCurrentOrMismatchedRepeat(string old, string pass, string repeat, string message)
        {
            using (frmChangePassword form = new frmChangePassword("staré"))
            using (ModalWatcher w = new ModalWatcher())
            {
                // Shown first, since PerformClick only clicks a button that can be selected, which
                // a button on a hidden form cannot.
                form.Show();
                Fill(form, old, pass, repeat);
                form.Controls.Find("btnOk", true).OfType<Button>().Single().PerformClick();
                Assert.Equal(new[] { message }, w.Messages);
                Assert.True(form.Visible);
                Assert.Null(form.Tag);
            }
        }
    }
}
