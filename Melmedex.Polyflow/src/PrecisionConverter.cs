/*
 * Compares and converts numbers through the "E" exponential format, which rounds a value to seven
 * significant digits before it is used. Each method switches the current thread's culture to en-GB
 * so the decimal separator is a point, does its work, then restores the previous culture. Two
 * methods restore it in a finally block, which also runs when parsing throws.
 */
using System;
using Melmedex.Core.Locale;
using System.Globalization;
using System.Threading;

namespace Melmedex.Polyflow
{
    public class PrecisionConverter
    {
        #region Methods (4) 

        #region Public Methods (4) 

        /// <summary>
        /// Rounds doubleNumber through its E text and compares it with the parsed string. For
        /// example, 0.12345678 becomes 1.234568E-001, so comparing it with "1.234568E-1" gives 0.
        /// </summary>
        public static Int32 CompareExponentialNotationToDouble(string stringNumber, double doubleNumber)
        {
            //	switch to english culture
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");

            try
            {
                // convert the double number
                double doubleValue = Convert.ToDouble(doubleNumber.ToString("E"));

                // convert the string number
                double stringValue = Convert.ToDouble(stringNumber);

                // Only the double side is rounded; the string keeps full precision. Comparing
                // 0.12345678 with "0.12345678" compares 0.1234568 with 0.12345678 and returns a
                // positive number.
                return doubleValue.CompareTo(stringValue);
            }
            finally
            {
                //	recover former culture info
                Thread.CurrentThread.CurrentCulture = ci;
            }
        }


        /// <summary>
        /// Rounds both numbers to seven significant digits before comparing. For example, 1.0000001
        /// and 1.0000002 both become 1.000000E+000 and compare as equal.
        /// </summary>
        public static Int32 CompareDoubleInExponentialNotation(double firstNumber, double secondNumber)
        {
            //	switch to english culture
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");

            // convert the first number
            string firstText = firstNumber.ToString("E");

            // convert the second number
            string secondText = secondNumber.ToString("E");

            int result = Convert.ToDouble(firstText).CompareTo(Convert.ToDouble(secondText));


            //	recover former culture info
            Thread.CurrentThread.CurrentCulture = ci;

            return result;
        }

        public static string GetExponentialNotation(double number)
        {
            //	switch to english culture
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");

            // The result has six digits after the point and a signed exponent of at least three
            // digits, so 1234.56789 gives "1.234568E+003".
            string retres = number.ToString("E");


            //	recover former culture info
            Thread.CurrentThread.CurrentCulture = ci;

            return retres;
        }

        /// <summary>
        /// Parses number, then rounds the result through the E format, so "3.14159265" returns
        /// 3.141593.
        /// </summary>
        public static double GetDoubleFromExponentialNotation(string number)
        {
            //	switch to english culture
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");

            try
            {
                double parsed = Convert.ToDouble(number);

                return Convert.ToDouble(parsed.ToString("E"));
            }
            finally
            {
                //	recover former culture info
                Thread.CurrentThread.CurrentCulture = ci;
            }

        }

        #endregion Public Methods 

        #endregion Methods 
    }
}
