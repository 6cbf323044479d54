/*
 * Holds one compiled XSLT stylesheet shared by all callers in the process. loadXSLT must succeed
 * before transformXML can write any output, and each later load replaces the stylesheet for
 * everyone. transformXML reads an XML file and writes the transformed result to the given output
 * path.
 */
using System.Xml.Xsl;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.ViewGenerator
{
    public static class XSLTTransformer
    {
        private readonly static log4net.ILog log = GALBENO.SELRODEX.Smartcard.SharedLogger.LogFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static XslCompiledTransform myXslTransform = null ;
        /// <summary>
        /// Returns true or throws, never false, so a bad path or stylesheet shows up as an
        /// exception from Load.
        /// </summary>
        public static bool loadXSLT(string xsltFilePath)
        {
            log.InfoFormat("loading xslt to xslt transforming engine,File {0}", xsltFilePath);
            // The field is replaced only after Load succeeds, so if Load throws, the transform
            // loaded before (or null) stays in place.
            XslCompiledTransform loadedXslTransform = new XslCompiledTransform();
            loadedXslTransform.Load(xsltFilePath);
            myXslTransform = loadedXslTransform;
            return true;
        }

        public static bool transformXML(string xmlfilepath, string outputFileName)
        {
            // A false result means no stylesheet has been loaded yet; errors raised inside
            // Transform are thrown to the caller instead.
            if (myXslTransform != null)
            {
                log.InfoFormat("Starting XSLT Transformation of Data, xmlFilePath={0}, outputFile={1}", xmlfilepath, outputFileName);
                myXslTransform.Transform(xmlfilepath, outputFileName);
                return true;
            }
            else
            {
                log.Warn("No XSLT Transformation object found, may be due to invalid xslt file path");
                return false;
            } 
        }
    }
}
