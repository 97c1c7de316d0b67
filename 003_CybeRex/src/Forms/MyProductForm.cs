using System.Windows.Forms;

using CybeRex.Json.User;

namespace CybeRex.Forms
{
    public class MyProductForm : Form
    {
        public MyProductForm(JSON_USR20_01 pUsingProdInfo)
        {
        }
    }
}
