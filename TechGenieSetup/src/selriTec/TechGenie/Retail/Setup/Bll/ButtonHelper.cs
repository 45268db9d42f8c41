/*
 * Attached DialogResult property for buttons. Setting it on a Button hooks that button's Click, so
 * a click assigns the value to the containing window's DialogResult, which closes a window shown
 * with ShowDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace selriTec.TechGenie.Retail.Setup.Bll
{
    public class ButtonHelper
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(Nullable<bool>),
            typeof(ButtonHelper), new UIPropertyMetadata
            {
                PropertyChangedCallback = (obj, e) =>
                {
                    Button button = obj as Button;
                    // Setting the property on any element other than a Button throws.
                    if (button == null)
                    {
                        throw new System.InvalidOperationException(
                        "Can only use ButtonHelper.DialogResult on a Button control");
                    }
                    // A handler is added on every change of the value, and it reads the current
                    // value at click time rather than the value passed here.
                    button.Click += (sender, e2) =>
                    {
                        Window.GetWindow(button).DialogResult = GetDialogResult(button);
                    };
                }
            }
        );

        public static Nullable<bool> GetDialogResult(DependencyObject obj)
        {
            return (Nullable<bool>)obj.GetValue(DialogResultProperty);
        }

        public static void SetDialogResult(DependencyObject obj, Nullable<bool> value)
        {
            obj.SetValue(DialogResultProperty, value);
        }

    }

}
