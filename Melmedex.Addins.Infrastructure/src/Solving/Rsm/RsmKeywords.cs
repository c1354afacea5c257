namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
    /// <summary>
    /// Keyword string constants that are used in relation to updating via RSM.
    /// </summary>
    public static class RsmKeywords
    {
        /// <summary>
        /// The value equals the name, so renaming the constant must keep the string.
        /// </summary>
        public const string MSCC = "MSCC";
    }
}
