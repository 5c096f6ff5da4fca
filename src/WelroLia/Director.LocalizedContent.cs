// SKELETON: to be written (issue 7)
using System.Collections.Generic;
using Interfaces;
namespace WelroLia
{
    public partial class Director
    {
        public partial class LocalizedContent
        {
            private readonly ILocalizeContext Localize;
            private static readonly Dictionary<string, Dictionary<string, string>> content = new Dictionary<string, Dictionary<string, string>>();
            public LocalizedContent(ILocalizeContext localize) { Localize = localize; }
        }
    }
}
