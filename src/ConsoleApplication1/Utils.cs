using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

namespace ConsoleApplication1
{
    public class Utils
    {
        public Utils()
        {

        }

        /// <summary>
        /// Reads a six-column CSV of T, V, P, U, H, S after two header lines; any other field count
        /// throws.
        /// </summary>
        public static KnownPoint_JP[] readDataFile(string inputFileName)
        {
            List<KnownPoint_JP> theData = new List<KnownPoint_JP>();
            using (StreamReader theReader = File.OpenText(inputFileName))
            {
                //dispose of the first two lines, which are less important
                //Assume that the file has the exact format that we are expecting. If not, just crash for now
                theReader.ReadLine();
                theReader.ReadLine();

                string theLine;
                while ((theLine = theReader.ReadLine()) != null)
                {
                    string[] pieces = theLine.Split(',');
                    if (pieces.Length != 6)
                    {
                        string msg = string.Format(@"Expected 6 fields in file ""{0}"", but found {1}", inputFileName, pieces.Length);
                        throw new Exception(msg);
                    }

                    // The file's decimal point is a point, whatever the machine's locale.
                    double t = double.Parse(pieces[0], CultureInfo.InvariantCulture);
                    double v = double.Parse(pieces[1], CultureInfo.InvariantCulture);
                    double p = double.Parse(pieces[2], CultureInfo.InvariantCulture);
                    double u = double.Parse(pieces[3], CultureInfo.InvariantCulture);
                    double h = double.Parse(pieces[4], CultureInfo.InvariantCulture);
                    double s = double.Parse(pieces[5], CultureInfo.InvariantCulture);

                    //calling the 7 argument constructor because we don't know the region yet
                    KnownPoint_JP kp = new KnownPoint_JP(t, v, p, u, h, s, REGION.UNKNOWN);
                    theData.Add(kp);
                }
            }


            return theData.ToArray();
        }
    }
}
