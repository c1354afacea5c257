/*
 * Tests two Polyflow helpers on a host application whose command manager has the Polyflow
 * assembly's commands registered. The invoker test sets POLYFLOW_ROOT and expects the environment
 * for an RSM design point update to contain exactly that variable. After clearing the variable it
 * expects an empty list. The precision test runs under German culture to check that values are
 * formatted and compared at seven significant digits with a period as the decimal separator, and
 * that the helpers leave the thread culture unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using Melmedex.Framework;
using Melmedex.Polyflow;
using Xunit;

namespace Polyflow.Tests
{
    public class PolyflowTests
    {
        static HostApplication Start()
        {
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "polyflow-tests-" + Guid.NewGuid().ToString("N")));
            app.CommandManager.RegisterAllFromAssembly(typeof(PrecisionConverter).Assembly);
            return app;
        }

        [Fact]
        public void RsmDesignPointUpdateGetsThePolyflowInstallRootThroughItsInvoker()
        {
            var app = Start();
            string root = Path.GetTempPath();
            Environment.SetEnvironmentVariable("POLYFLOW_ROOT", root);
            try
            {
                ReadOnlyCollection<string> environment = GetEnvironmentVariablesForRsmDpUpdateInvoker.InvokeAndWait(app.RootContext, null);
                Assert.Equal(new[] { "POLYFLOW_ROOT=" + root }, environment);
            }
            finally
            {
                // Cleared in finally so a failed assertion does not leave the variable set for
                // later tests.
                Environment.SetEnvironmentVariable("POLYFLOW_ROOT", null);
            }
            Assert.Empty(GetEnvironmentVariablesForRsmDpUpdateInvoker.InvokeAndWait(app.RootContext, null));
        }

        [Fact]
        public void ParameterValuesCompareToSevenSignificantDigitsWhateverTheCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes a comma as the decimal separator, so formatting that depends on culture
            // would not produce the expected strings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // 1.0000001 and 1.0000002 both round to 1.000000E+000 and so compare equal, while
                // 1.000001 and 1.000002 differ in the seventh digit and give -1.
                Assert.Equal(0, PrecisionConverter.CompareDoubleInExponentialNotation(1.0000001, 1.0000002));
                Assert.Equal(-1, PrecisionConverter.CompareDoubleInExponentialNotation(1.000001, 1.000002));
                Assert.Equal("1.500000E+003", PrecisionConverter.GetExponentialNotation(1500));
                Assert.Equal(0, PrecisionConverter.CompareExponentialNotationToDouble("1.500000E+003", 1500.00001));
                // 1234567.89 rounded to seven significant digits is 1.234568E+006, which is
                // 1234568.
                Assert.Equal(1234568.0, PrecisionConverter.GetDoubleFromExponentialNotation("1234567.89"));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
