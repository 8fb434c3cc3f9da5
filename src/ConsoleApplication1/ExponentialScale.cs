using System;

namespace ConsoleApplication1
{
    public class ExponentialScale
    {

        public ExponentialScale()
        {
        }

        // returned double[] of size 'count' with double values between 'min' and 'max'
        // @see page 73 Grossman Biostatistics textbook
        public static double[] GetScale(double min, double max, int count)
        {
            double rval = 1.5;
            double[] newscale = new double[count];

            // With r = 1.5 the scale starts at min for i = 0 and ends at max for i = count - 1,
            // the gaps growing by a factor of 1.5; a scale of one value is min alone.
            if (count == 1) return new double[] { min };
            double n = (min - max) / (rval - Math.Pow(rval, count));
            double b = min - (n * rval);

            for (int i = 0; i < count; i++)
            {
                // For min 0, max 19 and count 3 this gives 0, 7.6 and 19.
                newscale[i] = (n * Math.Pow(rval, i + 1)) + b;
            }

            return newscale;
        }

    }

}
