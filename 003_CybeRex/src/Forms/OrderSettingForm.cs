using System.Windows.Forms;

using CybeRex.Json.Order;
using StompHelper;

namespace CybeRex.Forms
{
    public class OrderSettingForm : Form
    {
        public OrderSettingForm(StompClient pStompClient, JSON_ORD10_01 pOrderSetting)
        {
        }
    }
}
