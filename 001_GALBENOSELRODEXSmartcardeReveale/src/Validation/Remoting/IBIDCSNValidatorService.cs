/*
 * Declares the remote methods that CHessianProxyFactory turns into service calls; the lower-case
 * method names are what the server sees.
 */
namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.Validation.Remoting
{
    using MethodBase = System.Reflection.MethodBase;

    internal interface IBIDCSNValidatorService
    {
        bool checkServiceHealth();        
        string getServiceVersion();
        string verifyCardStatus(string cardSerialNumber);
        string verifyCardStatusEx(string cardSerialNumber,string cprNumber);
    }
}
