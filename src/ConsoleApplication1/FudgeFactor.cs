/*
 * Compares doubles with a percentage tolerance, falling back to an absolute tolerance when the
 * expected value is near zero.
 */
using System;

namespace ConsoleApplication1
{
    public class FudgeFactor
    {
        public FudgeFactor()
        {
        }

        public static bool IsClose(double expectedValue, double actualValue, double maxPercentDif = 1.0)
        {
            // The percent limit doubles as an absolute limit near zero, which keeps PercentError
            // from dividing by a tiny expected value. With the default 1.0, absDif is 0.01, so
            // expected 0.005 and actual 0.009 count as close even though their percent error is
            // 80.
            double absDif = maxPercentDif / 100.0;
            if (Math.Abs(expectedValue) < absDif && Math.Abs(expectedValue - actualValue) < absDif)
            {
                return true;
            }

            double percentError = PercentError(expectedValue, actualValue);

            if (percentError <= maxPercentDif)
            {
                return true;
            }

            return false;
        }

        public static double PercentDiff(double val1, double val2)
        {
            double diff = Math.Abs(val1 - val2);
            // The average size of the two values, so values of opposite sign still give a positive
            // divisor.
            double avg = (Math.Abs(val1) + Math.Abs(val2)) / 2.0;
            double percentDiff = (diff / avg) * 100.0;

            return percentDiff;

        }

        public static double PercentError(double expectedValue, double actualValue)
        {
            double absDif = Math.Abs(actualValue - expectedValue);
            // Relative to the expected value only: expected 200 and actual 198 give 2 / 200 * 100
            // = 1 percent.
            double percentError = (absDif / Math.Abs(expectedValue)) * 100.0;


            return percentError;
        }
    }
}
