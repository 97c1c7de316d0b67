using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class LoginEBestForm : Form
    {
        public event ToMainEBestSessionObjectHandler ToMainEBestSessionObject;
    }
}
