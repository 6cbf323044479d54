/*
 * Lays out a fixed-size dialog of three labelled text boxes and a Close button. The boxes are
 * public fields, so code outside the form can set and read their text. The form itself reads
 * nothing and holds no data beyond the boxes' text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Forms
{
    /// <summary>
    /// The eKey update dialog: shows the ID number and names that SCViewverForm fills in from the
    /// last card read.
    /// </summary>
    public class eKeyUpdate : Form
    {
        public TextBox txtCPRNumber = new TextBox();
        public TextBox txtNameEng = new TextBox();
        public TextBox txtNameArb = new TextBox();

        public eKeyUpdate()
        {
            Text = "eKey Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 150);
            // Captions and boxes are paired by index, so both arrays must keep the same order. The
            // loop runs over boxes, so an extra caption is ignored and a missing one throws.
            string[] captions = { "CPR Number", "Name (English)", "Name (Arabic)" };
            TextBox[] boxes = { txtCPRNumber, txtNameEng, txtNameArb };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Rows are 30 pixels apart, and each label sits 3 pixels below its box. For
                // example, the third row (i = 2) puts its label at y 75 and its box at y 72.
                Controls.Add(new Label { Text = captions[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                boxes[i].Location = new Point(120, 12 + i * 30);
                boxes[i].Width = 265;
                Controls.Add(boxes[i]);
            }
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(310, 110) };
            Controls.Add(closeButton);
            AcceptButton = closeButton;
        }
    }
}
