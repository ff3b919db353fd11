/*
 * Adds nothing to ExpandableObjectConverter, so it gives the base converter's expandable property
 * display unchanged.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class ChatListSubItemConverter : ExpandableObjectConverter
    {
    }
}
