namespace ConsoleApplication1
{
    public class TempConvert
    {
        private const double CELSIUS_KELVIN_OFFSET = 273.15;

        public const double TRIPLE_POINT_KELVIN = 273.16;
        public const double CRITICAL_POINT_KELVIN = 647.096;
        /// <summary>
        /// The triple point in Celsius, 273.16 - 273.15, carries binary rounding error, so equality
        /// tests against 0.01 may fail.
        /// </summary>
        public const double TRIPLE_POINT_CELSIUS = TRIPLE_POINT_KELVIN - CELSIUS_KELVIN_OFFSET; // 0.01 +/- 0.00010
        public const double CRITICAL_POINT_CELSIUS = 373.946;

        /// <summary>
        /// Adds the fixed 273.15; the triple point lies 0.01 K above the result for 0 °C.
        /// </summary>
        public static double ToKelvin(double deg_Celsius)
        {
            return deg_Celsius + CELSIUS_KELVIN_OFFSET;
        }

        public static double ToCelsius(double Kelvin)
        {
            return Kelvin - CELSIUS_KELVIN_OFFSET;
        }

    }
}
