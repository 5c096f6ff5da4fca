/*
 * Describes one test to run by Guid and name, with a string-to-string dictionary alongside.
 */
using System;
using System.Collections.Generic;

namespace WelroLia
{
    public class TestToRun
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Dictionary<string, string> dictionary;
    } // end class TestToRun
} // namespace WelroLia
