/*
 * Counts iterations per named run through one shared, lazily created instance. Start appends a new
 * record, and Increment always bumps the most recent one, so Start must come before any Increment.
 * Display prints each record and the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConsoleApplication1 {
    public class Stats {
        protected List<Datum> allData = new List<Datum>();

        public Stats() {

        }

        protected static Stats myInstance = null;
        /// <summary>
        /// Created on the first call; every later call returns the same instance and its
        /// accumulated records.
        /// </summary>
        public static Stats getInstance() {
            if (myInstance == null) {
                myInstance = new Stats();
            }

            return myInstance;
        }

        public void Start(string name, string var1Name, double var1Value, string var2Name, double var2Value, double origMinValue, double origMaxValue) {
            allData.Add(new Datum(name, var1Name, var1Value, var2Name, var2Value, origMinValue, origMaxValue));
        }

        public void Increment() {
            // Last() throws InvalidOperationException on an empty list, so calling Increment
            // before any Start fails.
            Datum theDatum = allData.Last();
            theDatum.iterations++;
        }

        public void Display() {
            int totalCount = 0;
            foreach (Datum theDatum in allData) {
                theDatum.Display();
                // If runs A and B record 3 and 5 iterations, the total printed is 8.
                totalCount += theDatum.iterations;
            }

            Console.WriteLine("{0} Total Iterations", totalCount);
        }
    }


    /// <summary>
    /// One run's label, its two named input values, its original min and max values, and how many
    /// iterations it took.
    /// </summary>
    public class Datum {
        public string name;
        public string var1Name, var2Name;
        public double var1Value, var2Value;
        public double origMinValue, origMaxValue;

        public int iterations;

        public Datum(string name, string var1Name, double var1Value, string var2Name, double var2Value, double origMinValue, double origMaxValue) {
            this.name = name;
            this.var1Name = var1Name;
            this.var1Value = var1Value;
            this.var2Name = var2Name;
            this.var2Value = var2Value;
            this.origMinValue = origMinValue;
            this.origMaxValue = origMaxValue;
            this.iterations = 0;
        }

        public void Display() {
            Console.WriteLine("{0}({1}={2},{3}={4}): {5} - {6}, {7} iterations", name, var1Name, var1Value, var2Name, var2Value, origMinValue, origMaxValue, iterations);
        }
    }
}
