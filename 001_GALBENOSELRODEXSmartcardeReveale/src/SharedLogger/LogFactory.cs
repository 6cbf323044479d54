using System;
using log4net;

namespace GALBENO.SELRODEX.Smartcard.SharedLogger
{
    /// <summary>
    /// Hands out the log4net loggers that the shared classes write to.
    /// </summary>
    public static class LogFactory
    {
        public static ILog GetLogger(Type type)
        {
            return LogManager.GetLogger(type);
        }
    }
}
