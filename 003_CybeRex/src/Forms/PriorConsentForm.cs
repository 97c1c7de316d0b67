using System.Windows.Forms;

using StompHelper;

namespace CybeRex.Forms
{
    public class PriorConsentForm : Form
    {
        public PriorConsentForm(StompClient pStompClient)
        {
        }
    }
}
