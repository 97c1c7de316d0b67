using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class LoginTalvafenForm : Form
    {
        public event ToMainStompObjectHandler SEND_StompObjectToCaller;

        public LoginTalvafenForm()
        {
            Name = "LoginTalvafenForm";
        }
    }
}
