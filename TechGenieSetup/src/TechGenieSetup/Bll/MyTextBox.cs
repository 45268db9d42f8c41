/*
 * Text box that moves keyboard focus to NextTextBox once its text length equals MaxLength, then
 * runs the base TextChanged handling.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace TechGenieSetup.Bll
{
    internal class MyTextBox : TextBox
    {
        public TextBox NextTextBox { get; set; }
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (Text.Length == MaxLength && NextTextBox != null)
            {
                Keyboard.Focus(NextTextBox);
            }
            base.OnTextChanged(e);
        }
    }
}
