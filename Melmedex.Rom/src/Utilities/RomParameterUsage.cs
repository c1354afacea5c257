namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Specifies the usage of a parameter where its value can be used as an input or an output.
    /// </summary>
    public enum RomParameterUsage
    {
        /// <summary>
        /// The parameter value is read from external sources.
        /// </summary>
        Input,
        /// <summary>
        /// The parameter value is driven by internal components of ROM.
        /// </summary>
        Output,
        /// <summary>
        /// The parameter is not used by any ROM or external components, hence it can be discarded.
        /// </summary>
        Unused
    }
}
