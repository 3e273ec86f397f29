namespace ScanAndReplaceText
{
    /// <summary>
    /// Outcome of reading one value from a registry subkey
    /// </summary>
    public class RegistryOperationResult
    {
        public string RegistryKeyName { get; set; }
        public string RegistryKeyValue { get; set; }
        public string SubKey { get; set; }
        public bool SubKeyNotFound { get; set; }
        public bool ActivationRequired { get; set; }
    }
}
