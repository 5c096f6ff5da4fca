/*
 * Holds the product family that SystemInfo's hardware scan reads, which is null when that query
 * fails.
 */
namespace ToolFrameworkPackage
{
    public class ProductInformation
    {
        public string HpProductFamily { get; set; }
    }
}
