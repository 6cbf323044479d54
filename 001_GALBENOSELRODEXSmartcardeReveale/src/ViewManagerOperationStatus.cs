/*
 * Names the stages reported through ViewManagerEventArgs. None comes first, so it is the value
 * zero and the default of an unset field.
 */
namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    public enum ViewManagerOperationStatus
    {
        None,
        SmartCardDataProcessingStarted,
        HTMLTemplateParsingStarted,
        HTMLTemplateParsingCompleted,
        OutputFileGenerationStarted,
        OutputFileGeneratinCompleted,
        GeneratedFileLoaded,
        WaitingForSmartCard,        
        SmartCardDataProcessingCompleted
    }
}
