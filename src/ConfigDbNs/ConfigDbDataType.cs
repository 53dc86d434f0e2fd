using System;

namespace ConfigDbNs
{
    /// <summary>
    /// This enum is to indicate the type of each data linked by that data key
    /// </summary>
    public enum ConfigDbDataType
    {
        /// <summary>
        /// String is zero, so a key defaults to a single string value.
        /// </summary>
        String,
        StringArray
    }
}
