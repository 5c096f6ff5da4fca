/*
 * Checks a failure id's format and returns one of two fixed strings, an error text or a parameter
 * text, depending on the result.
 */
using System.Management;
using System.Security.Cryptography.X509Certificates;

namespace WelroLia
{
  internal class WarrantyCode
  {
    public string GetWarrantyCodeParams(string failureId)
    {
      string warrantyCodeParams = "Error: Invalid Failure ID";

      if (IsValidFailureIdFormat(failureId))
      {
        warrantyCodeParams = "{failureId:xxxx-xxxx-xxxx-xxxx,productName:123ProductName,origin:CymeTors}";
      }

      return warrantyCodeParams;
    }

    private bool IsValidFailureIdFormat(string failureId)
    {
      string partialId = @"[a-z\d]{4,4}";
      string patternFailureId = string.Format(@"{0}-{0}-{0}-{0}", partialId);

      // The pattern has no anchors, so a match anywhere passes; for example "ab12-cd34-ef56-7890"
      // does, while uppercase letters do not.
      return System.Text.RegularExpressions.Regex.Match(failureId, patternFailureId).Success;
    }
  }
}
