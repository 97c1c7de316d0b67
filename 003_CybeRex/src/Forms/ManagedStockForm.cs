using System.Windows.Forms;

using CybeRex.FormData;

namespace CybeRex.Forms
{
    public class ManagedStockForm : Form
    {
        public static bool _start_init_userMgrStk = false;

        public event ToMainAccInfoObjectHandler ToMainAccInfoObject;

        public ManagedStockForm(UserOrderInfo pUserOrderInfo)
        {
        }

        public void SetUserAccountInfo(UserOrderInfo pUserOrderInfo)
        {
        }
    }
}
