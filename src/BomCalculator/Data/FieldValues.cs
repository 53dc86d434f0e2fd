using System.Collections.Generic;

namespace BomCalculator.Data
{
    /// <summary>
    /// Named field values of a document: field name to text.
    /// </summary>
    public class FieldValues : Dictionary<string, string>
    {
    }
}
