/*
 * Shows a fixed-size dialog without maximize or minimize buttons. Its caption and its single label
 * are built from the application's product name and version when the form is constructed, and its
 * OK button also answers Enter.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GALBENO.SELRODEX.Smartcard.eRevealer
{
    /// <summary>
    /// Help > About: the product's name and version.
    /// </summary>
    public class uxProductAboutForm : Form
    {
        public uxProductAboutForm()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 110);
            Label productLabel = new Label { Name = "productLabel", Location = new Point(12, 15), AutoSize = true,
                Text = Application.ProductName + " v" + Application.ProductVersion };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(233, 75) };
            Controls.Add(productLabel);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }
}
