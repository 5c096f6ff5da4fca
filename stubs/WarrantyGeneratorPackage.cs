// SKELETON: to be written (issue 5)
using System;
namespace WarrantyGeneratorPackage
{
    public class WarrantyGenerator
    {
        public WarrantyGenerator(Guid toolId, uint toolError, string serialNumber, string productId, DateTime startTime) { }
        public bool IsValid { get; }
        public string ErrorCode { get; }
    }
}
