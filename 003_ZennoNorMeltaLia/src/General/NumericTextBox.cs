using System.Windows.Forms;

namespace ZennoNor.MeltaLia.General
{
    /// <summary>
    /// A text box that takes typed digits only and reads back as a number.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// The number shown; an empty box, or one too large for an int, reads as 0.
        /// </summary>
        public int IntValue
        {
            get
            {
                int value;
                return int.TryParse(Text, out value) ? value : 0;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control keys (backspace, copy, paste) pass; any other non-digit is dropped.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
