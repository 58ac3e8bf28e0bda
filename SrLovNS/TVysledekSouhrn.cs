using System;

namespace SrLovNS {
    /// <summary>Points of one summary of the rules.</summary>
    public sealed class TVysledekSouhrn {
        internal Int32 Body { get; set; }
        internal Boolean IsLimitni { get; set; }
    }
}
