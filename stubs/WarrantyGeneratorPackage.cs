// Stands in for the outside warranty-code generator package, which turns a failed test into a
// failure id and an error code.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WarrantyGeneratorPackage
{
    /// <summary>
    /// The failure id of one failed test run: a digest of the tool id, tool error, serial number,
    /// product id and start time, so the same inputs always give the same id.
    /// </summary>
    public class WarrantyGenerator
    {
        private readonly string failureId;

        public WarrantyGenerator(Guid toolId, uint toolError, string serialNumber, string productId, DateTime startTime)
        {
            IsValid = toolError != 0;
            ErrorCode = toolError.ToString("X8");

            using (var sha = SHA256.Create())
            {
                string input = toolId.ToString("D") + "|" + toolError + "|" + serialNumber + "|" + productId + "|" + startTime.Ticks;
                string hex = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(input)).Take(8).Select(b => b.ToString("x2")));
                failureId = string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 4, 4)));
            }
        }

        /// <summary>
        /// False when there is no tool error to report.
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// The tool error as eight upper-case hex digits.
        /// </summary>
        public string ErrorCode { get; }

        /// <summary>
        /// The failure id: four groups of four lower-case hex digits joined by hyphens.
        /// </summary>
        public override string ToString()
        {
            return failureId;
        }
    }
}
