/*
 * Keeps the text-object context menu from closing by itself while this combo box's drop-down list
 * is open, and restores auto-closing once the list closes.
 */
using System;
using System.Windows.Forms;

namespace Selnodor.PropSheet.ItiTextObjContextMenu
{
    public class ItiComboForContextMenu : ComboBox
    {
        protected override void OnDropDown (EventArgs e)
        {
            base.OnDropDown (e);
            ItiApp.MainFrame.contextMenuForTextObj.AutoClose = false;
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            ItiApp.MainFrame.contextMenuForTextObj.AutoClose = true;
        }
    }

}
