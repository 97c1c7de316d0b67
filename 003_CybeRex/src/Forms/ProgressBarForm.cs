using System.Windows.Forms;

namespace CybeRex.Forms
{
    public class ProgressBarForm : Form
    {
    }
}
