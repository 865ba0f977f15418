/*
 * Contract for a property panel bound to one drawing object type: it exposes its container control
 * and a loading flag, restores and refreshes its controls, reacts to visibility changes, and
 * handles name text box events.
 */
using System;
using System.Windows.Forms;

namespace Selnodor.PropSheet
{
    internal interface InterfaceObjectProperty
    {
        void RestoreProperties();

        Control PropertyContainer { get; }
        bool IsLoading { get; set; }

		Type GetOwnerItiDrawObjectType();

        void UpdateControls();

        void VisibleChanged(bool bShow);

        void txt_name_TextChanged(object sender, EventArgs e);

        void txt_name_GotFocus(object sender, EventArgs e);

        void txt_name_KeyDown(object sender, KeyEventArgs e);

        void txt_name_LostFocus(object sender, EventArgs e);
    }
}
