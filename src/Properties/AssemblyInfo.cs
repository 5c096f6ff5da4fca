using System.Runtime.CompilerServices;

// The tests reach the internal checks, such as WarrantyCode's failure id format.
[assembly: InternalsVisibleTo("SureCheck.Tests")]
