namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>
    /// Contains the results of reconnecting to outputs for a particular model.
    /// </summary>
    public class ReconnectResults
    {
        readonly bool outputsGenerated;

        /// <summary>
        /// The flag is fixed here and exposed read-only to this assembly.
        /// </summary>
        public ReconnectResults(bool outputsGenerated)
        {
            this.outputsGenerated = outputsGenerated;
        }

        internal bool OutputsGenerated
        {
            get { return outputsGenerated; }
        }
    }
}
