/*
 * Exercises controls and dialogs from HexSimGUIUtils on forms that are really shown, inside the
 * GUI collection. A number box only takes typed text when focus leaves it. Each check therefore
 * types, moves focus to a second box and pumps the message queue before reading Number and Text. A
 * box whose new text does not parse keeps its last good number and puts that number's text back.
 */
using System.Windows.Forms;
using HexSimGUIUtils;
using Xunit;

namespace Tests
{
    [Collection("GUI")]
    public class HexSimGUIUtilsTests
    {
        // Typing into the first box, then moving the focus on, runs the box's Leave handling.
        private static void LeaveWithText(Form form, TextBox box, TextBox next, string text)
        {
            box.Focus();
            box.Text = text;
            next.Focus();
            // Unless the queued messages are pumped, the focus change is not handled, and the
            // box's Leave code has not run when the asserts read it.
            Application.DoEvents();
        }

        [Fact]
        public void NumIntBoxKeepsLastGoodNumber()
        {
            using (Form form = new Form())
            {
                NumIntBox box = new NumIntBox();
                TextBox next = new TextBox();
                form.Controls.Add(box);
                form.Controls.Add(next);
                form.Show();
                box.Number = 12;
                // The sign and leading zeros are dropped: +007 becomes 7, and the text is
                // rewritten as 7.
                LeaveWithText(form, box, next, "+007");
                Assert.Equal(7, box.Number);
                Assert.Equal("7", box.Text);
                LeaveWithText(form, box, next, "seven");
                Assert.Equal(7, box.Number);
                Assert.Equal("7", box.Text);
            }
        }

        [Fact]
        public void NumDoubleBoxKeepsLastGoodNumber()
        {
            using (Form form = new Form())
            {
                NumDoubleBox box = new NumDoubleBox();
                TextBox next = new TextBox();
                form.Controls.Add(box);
                form.Controls.Add(next);
                form.Show();
                box.Decimals = 2;
                // The text is formatted in the current culture, so the check holds whatever the
                // decimal separator is.
                LeaveWithText(form, box, next, (2.5).ToString());
                Assert.Equal(2.5, box.Number);
                Assert.Equal((2.5).ToString("F2"), box.Text);
                LeaveWithText(form, box, next, "2.5.5x");
                Assert.Equal(2.5, box.Number);
                Assert.Equal((2.5).ToString("F2"), box.Text);
            }
        }

        [Fact]
        public void ProgressDialogConstructsAndShows()
        {
            using (ProgressDialog dlg = new ProgressDialog("Working", 0, 10))
            {
                Assert.NotNull(dlg.Icon);
                dlg.Show();
                dlg.SetValue(10, 4);
                dlg.SetValue(10, 40);
                Application.DoEvents();
                Assert.Equal("Working", dlg.Text);
                dlg.CloseDialog();
            }
        }

        [Fact]
        public void GetNumberDialogConstructsAndShows()
        {
            using (GetNumberDialog dlg = new GetNumberDialog())
            {
                dlg.AllowZero = false;
                dlg.IntegerOnly = true;
                dlg.TextPrompt = "Replicates";
                dlg.Show();
                Application.DoEvents();
                // Without zero allowed the dialog starts at 1.
                Assert.Equal(1.0, dlg.Number);
                // With IntegerOnly set, the text reads 1 rather than a decimal form.
                Assert.Equal("1", dlg.NumberAsText);
                dlg.Close();
            }
        }
    }
}
