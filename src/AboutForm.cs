/*
 * A fixed dialog naming the add-in; its version label is filled in after the designer's controls
 * exist.
 */
using System.Reflection;
using System.Windows.Forms;

namespace WORD2013
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
