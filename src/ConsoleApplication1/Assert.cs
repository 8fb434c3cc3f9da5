/*
 * Throws a plain Exception carrying "Failed Assertion" whenever the condition passed in is false.
 */
using System;

namespace ConsoleApplication1 {
    public class Assert {
        public Assert() {
        }

        public static void IsTrue(bool checkIfTrue) {
            if (!checkIfTrue) {
                throw new Exception("Failed Assertion");
            }
        }
    }
}
