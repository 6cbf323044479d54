/*
 * Carries one ViewManagerOperationStatus with an event. The field is readonly, so every handler
 * sees the value set when the args were constructed.
 */
using System;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    public class ViewManagerEventArgs : EventArgs     
    {
        public readonly ViewManagerOperationStatus CurrentViewOperationStatus;        
        public ViewManagerEventArgs(ViewManagerOperationStatus currentViewOperationStatus)
        {
            CurrentViewOperationStatus = currentViewOperationStatus;
        }
    }
}
