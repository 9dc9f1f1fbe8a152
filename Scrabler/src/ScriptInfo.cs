namespace Scrabler
{
    /// <summary>
    /// Script metadata kept beside its assembly in AssemblyCollection
    /// </summary>
    public class ScriptInfo
    {
        /// <summary>
        /// The namespace of the script's assembly
        /// </summary>
        public string Title { get; set; }
    }
}
