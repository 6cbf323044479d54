namespace BiometricBridge
{
    internal static partial class ReaderBridge
    {
        /// <summary>
        /// Called while a capture or a wait for no finger runs, with the handle of that operation (for
        /// GetImageStatusByHandle, GetImageFromHandle and CancelCaptureByHandle) and the caller's
        /// context.
        /// </summary>
        internal delegate void StatusHandler(int handle, object context);
    }
}
