/*
 * A state point in another unit set: temperature in Kelvin, density instead of specific volume,
 * and pressure scaled by 1/1000 relative to KnownPoint_JP.
 */
namespace ConsoleApplication1
{
    public class KnownPoint_WP
    {
        public double temperature;
        public double density;
        public double pressure;
        public double internalEnergy;
        public double enthalpy;
        public double entropy;

        public KnownPoint_WP(double t, double d, double p, double u, double h, double s) {
            temperature = t;
            density = d;
            pressure = p;
            internalEnergy =  u;
            enthalpy = h;
            entropy = s;
        }

        /// <summary>
        /// Inverts KnownPoint_JP's converting constructor. A specific volume of 0.5 becomes density
        /// 2, and a pressure of 1000 becomes 1; energies and entropy are copied as they are.
        /// </summary>
        public KnownPoint_WP(KnownPoint_JP kp_jp) {
            temperature = TempConvert.ToKelvin(kp_jp.temperature);
            density = 1.0 / kp_jp.specificVolume;
            pressure = kp_jp.pressure / 1000.0;
            internalEnergy = kp_jp.internalEnergy;
            enthalpy = kp_jp.enthalpy;
            entropy = kp_jp.entropy;
        }
    }    
}
