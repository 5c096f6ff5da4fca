using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace WelroLia
{
    /// <summary>
    /// The option syntax that CommandLine and OcfCommandLine share. Each argument is /Name or
    /// /Name:value; names match without regard to case. The options of a parser are its public
    /// static properties that have a setter, named as the properties: a bool option is a flag
    /// written /Name, a string option takes a text after the first colon, and an int option
    /// takes a whole number.
    /// </summary>
    internal static class CommandLineOptions
    {
        /// <summary>
        /// Resets every option of the parser to its default, then sets the options that args
        /// give; a repeated option keeps its last value. Returns true when every argument is one
        /// of the parser's options in its form: an unknown name, a flag with a value, a missing or
        /// empty value, or a number that does not parse makes it false.
        /// </summary>
        internal static bool Parse(Type parser, IEnumerable<string> args)
        {
            PropertyInfo[] options = Options(parser);

            foreach (PropertyInfo option in options)
            {
                option.SetValue(null, option.PropertyType.IsValueType ? Activator.CreateInstance(option.PropertyType) : null);
            }

            bool valid = true;

            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string name = colon < 0 ? arg : arg.Substring(0, colon);
                string value = colon < 0 ? null : arg.Substring(colon + 1);
                PropertyInfo option = options.FirstOrDefault(o => string.Equals("/" + o.Name, name, StringComparison.OrdinalIgnoreCase));

                if (option == null)
                {
                    valid = false;
                }
                else if (option.PropertyType == typeof(bool) && value == null)
                {
                    option.SetValue(null, true);
                }
                else if (option.PropertyType == typeof(string) && !string.IsNullOrEmpty(value))
                {
                    option.SetValue(null, value);
                }
                else if (option.PropertyType == typeof(int) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
                {
                    option.SetValue(null, number);
                }
                else
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// One line per option of the parser, in the order they are declared: "/Name" for a flag,
        /// "/Name:&lt;text&gt;" or "/Name:&lt;number&gt;" for an option with a value.
        /// </summary>
        internal static IEnumerable<string> GetUsageData(Type parser)
        {
            return Options(parser).Select(o => "/" + o.Name + (o.PropertyType == typeof(bool) ? "" : o.PropertyType == typeof(int) ? ":<number>" : ":<text>")).ToList();
        }

        private static PropertyInfo[] Options(Type parser)
        {
            return parser.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.SetMethod != null).ToArray();
        }
    }
}
