using System.Windows.Forms;

namespace OskKeyboard
{
    /// <summary>
    /// The base of the keyboard window: a form that is shown without taking the focus, so the keys
    /// it sends go on to the window the user is typing in.
    /// </summary>
    public class FormBase : Form
    {
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
