using System.Windows.Forms;

using CybeRex.FormData;

namespace CybeRex.Forms
{
    public class MyPageForm : Form
    {
        public MyPageForm(UserOrderInfo pUserOrderInfo)
        {
        }
    }
}
