// Protector stand-in: the hook that the protected build inserted into SkinProgressBar's constructor
// (InitializeBaseControl(this)). The protector is not part of these sources; the hook does nothing.
namespace CCWin.SkinControl
{
    public partial class SkinProgressBar
    {
        private static void InitializeBaseControl(object control)
        {
        }
    }
}
