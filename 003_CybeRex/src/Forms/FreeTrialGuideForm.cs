using System;
using System.Windows.Forms;

using StompHelper;

namespace CybeRex.Forms
{
    public class FreeTrialGuideForm : Form
    {
        public FreeTrialGuideForm(StompClient pStompClient, Boolean pIsValid)
        {
        }
    }
}
