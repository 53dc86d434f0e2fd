namespace ConfigDbNs
{
    /// <summary>
    /// This enum is to identify the key for each type of caller
    /// </summary>
    public enum ConfigDbKey
    {
        /// <summary>
        /// InvalidKey is zero, so an unset key names no caller.
        /// </summary>
        InvalidKey,
        LocalMachine,
        CurrentUser
    }
}
