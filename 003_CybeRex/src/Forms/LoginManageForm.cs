using System;
using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class LoginManageForm : Form
    {
        public event ToMainStompObjectHandler ToMainStompObject;
        public event ToMainEBestSessionObjectHandler ToMainEBestSessionObject;

        public void Toggle_TalvafenLogingButtonStatus(String pUserId)
        {
        }

        public void Toggle_EbestLogingButtonStatus(String pUserId)
        {
        }
    }
}
