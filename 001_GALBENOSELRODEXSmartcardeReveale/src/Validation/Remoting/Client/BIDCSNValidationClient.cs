/*
 * Connects to a card validation service in two ways. A Hessian proxy is created on first use from
 * the constructor's address and handles the health, version and extended status calls.
 * VerifyCardStatus instead sends a separate REST GET to an address taken from application
 * settings. The Hessian methods log a CHessianException and return false or null in its place;
 * other exceptions reach the caller.
 */
using hessiancsharp.client;
using hessiancsharp.io;
using System.Collections.Concurrent;
using System.Reflection;
using RestSharp;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.Validation.Remoting.Client

{
    public class BIDCSNValidationClient
    {
        private readonly static log4net.ILog log = GALBENO.SELRODEX.Smartcard.SharedLogger.LogFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        CHessianProxyFactory hessianProxyFactory;
        /// <summary>
        /// Null until the first call that needs it. InitHessianClientProxy then creates it once,
        /// and every later call reuses that same proxy.
        /// </summary>
        IBIDCSNValidatorService validationService = null;

        string bidValidationServiceAddress = string.Empty;

        public BIDCSNValidationClient(string validationServiceAddress)
        {
            log.Info("Constructing Service " + validationServiceAddress); 
            hessianProxyFactory = new CHessianProxyFactory();
            bidValidationServiceAddress = validationServiceAddress;
        }

        /// <summary>
        /// Each public Hessian method calls this before its try block, so nothing thrown while
        /// creating the proxy is caught by the handlers there.
        /// </summary>
        void InitHessianClientProxy()
        {
            if (validationService == null)
            {
                validationService = (IBIDCSNValidatorService)hessianProxyFactory.Create(typeof(IBIDCSNValidatorService), bidValidationServiceAddress);
                log.Info("Initiating service connection object");            
            }
        }

        /// <summary>
        /// A failed call also returns false, so a caller can't tell an unreachable server from one
        /// that reports itself unhealthy.
        /// </summary>
        public bool CheckValidationServerHealth()
        {
            InitHessianClientProxy();
            try
            {                
                return validationService.checkServiceHealth();
            }
            catch (hessiancsharp.io.CHessianException e)
            {
                log.Warn("CHessianException",e);                
                return false;
            }
        }

        public string VerifyCardStatusEx(string cardSerialNo,string cprNumber)
        {
            log.DebugFormat("Verifying card Status with server CSN={0},CPR={1}", cardSerialNo, cprNumber);
            InitHessianClientProxy();
            
            try
            {              
                return validationService.verifyCardStatusEx(cardSerialNo,cprNumber);                
            }
            catch (hessiancsharp.io.CHessianException e)
            {
                log.Warn("CHessianException", e);                
                // Null means the call failed, as opposed to any string the server sends back.
                return null;
            }
        }

        public string GetValidationServiceVersion()
        {
            InitHessianClientProxy();
            
            try
            {              
                return validationService.getServiceVersion();
            }
            catch (hessiancsharp.io.CHessianException e)
            {
                log.Warn("CHessianException",e);                 
                return null;
            }
        }
        /// <summary>
        /// Builds the path from the settings base and the two arguments; for example, base B with
        /// CPR 1 and CSN 2 gives B/persons/1/smartcards/2/status. It does not use the Hessian
        /// proxy.
        /// </summary>
        public string VerifyCardStatus(string cardSerialNumber, string cprNumber)
        {
            var client = new RestClient(Properties.Settings.Default.CardStatusServerAddress + "/persons/" + cprNumber + "/smartcards/"+ cardSerialNumber + "/status");
            var request = new RestRequest(Method.GET);
            request.AddHeader("x-api-key", "YOUR_API_KEY");
            request.AddHeader("Postman-Token", "f61f2e76-aa0d-4d65-8cbe-d9aef34743c5");
            request.AddHeader("Cache-Control", "no-cache");
            request.AddHeader("allow-duplicate", "true");
            request.AddHeader("include-metadata", "true");
            request.AddHeader("Authorization", "YOUR_AUTHORIZATION_TOKEN");
            request.AddHeader("api-version", "v2");
            request.AddHeader("req-timestamp", "1483526847418");
            // Only the body text is returned. The HTTP status code is not looked at, so the caller
            // must read any error from the content.
            IRestResponse response = client.Execute(request);
            return response.Content;
        }        
    }

}
