using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class OrderListForm : Form
    {
        public void RefreshButtonClickEvent()
        {
        }
    }
}
