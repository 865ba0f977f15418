using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Selnodor.Tests
{
    /// <summary>
    /// Answers the dialogs a job shows, as a user would, from a timer on the UI thread.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Acts on each open form that match accepts: on the first one only (bOnce), or on every
        /// one until the returned timer is disposed.
        /// </summary>
        internal static Timer WhenShown(Func<Form, bool> match, Action<Form> act, bool bOnce = true)
        {
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(match).Take(bOnce ? 1 : int.MaxValue).ToList())
                {
                    if (bOnce)
                    {
                        timer.Dispose();
                    }
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Mono's common dialogs (colour, file) are of this form type.
        /// </summary>
        internal static bool IsCommonDialog(Form form)
        {
            return form.GetType().Name == "DialogForm";
        }

        /// <summary>
        /// Closes each message box that is shown and hands on its text.
        /// </summary>
        internal static Timer CloseMessages(Action<string> take, bool bOnce = true)
        {
            return WhenShown(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                take((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            }, bOnce);
        }
    }
}
