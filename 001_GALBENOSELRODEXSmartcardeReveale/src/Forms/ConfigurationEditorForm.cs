/*
 * Builds a preferences dialog whose property grid edits the shared settings instance in place, so
 * every change takes effect in memory at once. The closed handler then decides whether the edits
 * persist. Save, or Enter, leaves DialogResult at OK and writes the settings. Cancel, Escape or
 * any other way of closing reloads the stored values and drops the edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALBENO.SELRODEX.Smartcard.eRevealer
{
    /// <summary>
    /// Tools > Preferences: shows the settings; Save keeps the changes, Cancel reloads the saved
    /// values.
    /// </summary>
    public class ConfigurationEditorForm : Form
    {
        public ConfigurationEditorForm()
        {
            Text = "Preferences";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 420);
            PropertyGrid settingsGrid = new PropertyGrid { Name = "settingsGrid", Dock = DockStyle.Top, Height = 370,
                SelectedObject = Properties.Settings.Default };
            Button saveButton = new Button { Text = "Save", DialogResult = DialogResult.OK, Location = new Point(312, 385) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 385) };
            Controls.Add(settingsGrid);
            Controls.Add(saveButton);
            Controls.Add(cancelButton);
            AcceptButton = saveButton;
            CancelButton = cancelButton;
            FormClosed += (sender, e) =>
            {
                // Without the reload, a cancelled edit would stay in the in-memory settings, and
                // the next Save anywhere in the program would write it.
                if (DialogResult == DialogResult.OK) Properties.Settings.Default.Save();
                else Properties.Settings.Default.Reload();
            };
        }
    }
}
