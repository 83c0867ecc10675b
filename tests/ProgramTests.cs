/*
 * Tests mwait by starting its entry point through reflection and capturing console output in a
 * StringWriter. Run swaps Console.Out before each invocation, so each test reads only what that
 * call printed. Wait tests also time the call, and error tests split the output into usage text
 * and whatever precedes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace wait
{
    public class ProgramTests
    {
        /// <summary>
        /// The empty last element makes the text end with a line break, so output must end with
        /// that newline too.
        /// </summary>
        static readonly string Usage = string.Join(Environment.NewLine,
            "Parameter Error.",
            "Usage: mwait <time> [-s]",
            "       Where <time> is the number of seconds to wait.",
            "       Must be >= 0 and may be fractions of seconds, like 0.5.",
            "       Optional -s argument turns mwait silent (no output).",
            "");

        // Runs mwait's own entry point, as the program is started, and returns what it printed.
        static string Run(params string[] args)
        {
            var output = new StringWriter();
            // Redirection must happen before Invoke, or the printed text would not land in this
            // writer.
            Console.SetOut(output);
            // The whole args array is wrapped as one element, because the entry point takes a
            // single string[] parameter.
            Assembly.Load("mwait").EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        [Fact]
        public void WaitsAndSaysSo()
        {
            var clock = Stopwatch.StartNew();
            Assert.Equal("Waiting 0.2 seconds..." + Environment.NewLine, Run("0.2"));
            // Only a lower bound is checked, so waiting longer than 0.2 seconds still passes.
            Assert.True(clock.ElapsedMilliseconds >= 200);
        }

        [Fact]
        public void WaitsSilently()
        {
            var clock = Stopwatch.StartNew();
            Assert.Equal("", Run("0.2", "-s"));
            Assert.True(clock.ElapsedMilliseconds >= 200);
        }

        // message: null where the usage text stands alone, else what must come before it.
        [Theory]
        [InlineData(null)]
        [InlineData(null, "1", "-s", "1")]
        [InlineData(null, "0.2", "-S")]
        [InlineData("", "abc")]
        [InlineData("<time> must be > 0!", "-1")]
        public void ParameterErrorsPrintUsage(string message, params string[] args)
        {
            string output = Run(args);
            Assert.EndsWith(Usage, output);
            // For "-1", before holds whatever was printed ahead of the usage text, which must
            // contain the message.
            string before = output.Substring(0, output.Length - Usage.Length);
            if (message == null)
            {
                Assert.Empty(before);
            }
            else
            {
                // This line carries the "abc" case, since Contains with an empty message always
                // passes.
                Assert.NotEmpty(before);
                Assert.Contains(message, before);
            }
        }
    }
}
