using System;

namespace BomCalculator
{
    /// <summary>
    /// Design Type: Doc's design is in design state or has completed its design.
    /// Production Type: Doc's design has completed, now, in. procedure production states.
    /// </summary>
    public enum DocTypeEnum
    {
        /// <summary>
        /// Design is zero, so a document is a design document until marked Production.
        /// </summary>
        Design,
        Production
    }
}
