using System.Windows.Forms;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    /// <summary>
    /// Sets a control property by name through reflection, marshalling to the control's UI thread
    /// when the caller is on another thread.
    /// </summary>
    class UIThreadSafeControlUpdate
    {

        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue);

        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            // Invoke blocks the worker until the UI thread has applied the value, and re-enters
            // this method there, where InvokeRequired is false. A control with no handle yet goes
            // through its form, as InvokeRequired does on .NET; Mono answers false there, and the
            // handle would then be made on the worker thread, whose queue nobody reads.
            Control owner = control.IsHandleCreated ? control : (control.TopLevelControl ?? control);
            if (owner.InvokeRequired)
            {
                owner.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), 
                    new object[] { control, propertyName, propertyValue });
            }
            else
            {
                // A misspelt property name fails only at run time, as a reflection exception, not
                // at compile time.
                control.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }

        /// <summary>
        /// A ToolStripProgressBar is not a Control, so this overload has no InvokeRequired to check
        /// and always sets the value on the calling thread.
        /// </summary>
        public static void SetControlPropertyThreadSafe(ToolStripProgressBar control, string propertyName, object propertyValue)
        {
            control.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, control, new object[] { propertyValue });
        }
    }
}
