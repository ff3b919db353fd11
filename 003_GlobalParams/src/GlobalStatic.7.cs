using LogFileHelper;
using M_Model;
using System.Windows.Forms;
namespace GlobalParams
{
    public partial class GlobalStatic
    {
    }
}
