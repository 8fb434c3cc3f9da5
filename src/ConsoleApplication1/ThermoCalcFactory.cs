/*
 * Supplies one shared ThermoCalc: an IAPWS_95 created on the first request and returned on every
 * later request.
 */
namespace ConsoleApplication1
{
    public class ThermoCalcFactory
    {
        public ThermoCalcFactory()
        {
        }

        private static ThermoCalc theInstance = null;

        public static ThermoCalc getInstance()
        {
            if (theInstance == null)
            {
                theInstance = new IAPWS_95();
            }
            return theInstance;
        }
    }
}
