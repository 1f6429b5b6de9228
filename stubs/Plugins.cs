// Stand-ins for the analytics plug-in (FiveRocksUnity) and the billing plug-in's types
// (GooglePurchase, GoogleSkuInfo). The analytics one only records what it is sent.
using System.Collections.Generic;

namespace FiveRocksUnity
{
    public static class FiveRocks
    {
        /// <summary>Every event sent, as "category/name/parameter1/parameter2/value".</summary>
        public static readonly List<string> tracked = new List<string>();

        public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
        {
            tracked.Add(category + "/" + name + "/" + parameter1 + "/" + parameter2 + "/" + value);
        }
    }
}

public class GooglePurchase
{
}

public class GoogleSkuInfo
{
}
