/*
 * Checks the static CommandLine and OcfCommandLine parsers by calling Parse and then reading the
 * static properties that the parse set. Because the parser state is static and shared, every test
 * parses before it asserts, and the class sits in the "CommandLine" xUnit collection, whose tests
 * xUnit runs one at a time. The cases cover reset between parses, rejection of bad arguments, when
 * tests are to run, value splitting and name case, and a round trip of every usage line.
 */
using System.Linq;
using WelroLia;
using Xunit;

namespace SureCheck.Tests
{
    [Collection("CommandLine")]
    public class CommandLineTests
    {
        /// <summary>
        /// The arguments of a line split at each space, none for an empty line.
        /// </summary>
        internal static string[] Args(string line)
        {
            // A plain Split on "" would give one empty argument rather than none, so an empty line
            // is mapped to an empty array. Two spaces in a row still give an empty argument
            // between them.
            return line.Length == 0 ? new string[0] : line.Split(' ');
        }

        [Fact]
        public void AnEmptyLineIsValidAndRunsNoTests()
        {
            // A line that sets Hide and LaunchPoint is parsed first, so the empty parse after it
            // proves that Parse resets earlier values to their defaults instead of keeping them.
            CommandLine.Parse(Args("/Hide /LaunchPoint:1"));
            CommandLine.Parse(new string[0]);

            Assert.True(CommandLine.Valid);
            Assert.False(CommandLine.TestsToRun);
            Assert.False(CommandLine.Hide);
            Assert.Equal(0, CommandLine.LaunchPoint);
            Assert.Null(CommandLine.SessionID);
        }

        /// <summary>
        /// The cases are an unknown name, a value on a flag, an option missing its value, an empty
        /// value, and a number that does not parse. The last case uses /Source, which the
        /// OcfCommandLine test accepts but CommandLine does not; the third test shows that
        /// /FastSystemTests on its own is valid.
        /// </summary>
        [Theory]
        [InlineData("/Hide /Unknown")]
        [InlineData("/Hide:yes")]
        [InlineData("/SessionID")]
        [InlineData("/SessionID:")]
        [InlineData("/LaunchPoint:one")]
        [InlineData("/FastSystemTests /Source:caller")]
        public void ALineWithAnArgumentItDoesNotKnowIsInvalidAndRunsNoTests(string line)
        {
            CommandLine.Parse(Args(line));

            Assert.False(CommandLine.Valid);
            Assert.False(CommandLine.TestsToRun);
        }

        /// <summary>
        /// The GUID given to /RunTests is the Short Drive Self-Test id from the wrappers.
        /// </summary>
        [Theory]
        [InlineData("/Hide /FastSystemTests")]
        [InlineData("/smartchecktest")]
        [InlineData("/RunTests:53a826d5-9440-4b66-8cab-bf8a44956a7e")]
        public void ATestOptionOrRunTestsMeansTestsToRun(string line)
        {
            CommandLine.Parse(Args(line));

            Assert.True(CommandLine.Valid);
            Assert.True(CommandLine.TestsToRun);
        }

        /// <summary>
        /// "/SESSIONID:x:1" must give "x:1", so the value starts after the first colon only, and
        /// "a,b" stays whole. Hide is false because it is not on this line, even if an earlier test
        /// set it.
        /// </summary>
        [Fact]
        public void ValuesAreReadAfterTheFirstColonAndNamesIgnoreCase()
        {
            CommandLine.Parse(Args("/runtests:a,b /SESSIONID:x:1 /launchPoint:1 /kIlL"));

            Assert.True(CommandLine.Valid);
            Assert.Equal("a,b", CommandLine.RunTests);
            Assert.Equal("x:1", CommandLine.SessionID);
            Assert.Equal(1, CommandLine.LaunchPoint);
            Assert.True(CommandLine.Kill);
            Assert.False(CommandLine.Hide);
        }

        /// <summary>
        /// Each usage line is parsed as a single argument once its placeholders are filled. Both
        /// lists must hold 22 lines, and /Valid must not be among them, since Valid is a result of
        /// the parse and not an option.
        /// </summary>
        [Fact]
        public void EveryUsageLineOfBothParsersIsAValidLineForItsParser()
        {
            var usage = CommandLine.GetUsageData().ToList();
            var ocfUsage = OcfCommandLine.GetUsageData().ToList();

            Assert.Equal(22, usage.Count);
            Assert.Equal(22, ocfUsage.Count);
            Assert.DoesNotContain("/Valid", usage);
            foreach (string line in usage)
            {
                CommandLine.Parse(new[] { Filled(line) });
                Assert.True(CommandLine.Valid, line);
            }
            foreach (string line in ocfUsage)
            {
                // Each OcfCommandLine line is parsed after /Source:caller.
                OcfCommandLine.Parse(new[] { "/Source:caller", Filled(line) });
                Assert.True(OcfCommandLine.Valid, line);
            }
        }

        /// <summary>
        /// For example, "/LaunchPoint:&lt;number&gt;" becomes "/LaunchPoint:1", so a numeric option
        /// gets a value that parses.
        /// </summary>
        private static string Filled(string usageLine)
        {
            return usageLine.Replace("<number>", "1").Replace("<text>", "x");
        }
    }
}
