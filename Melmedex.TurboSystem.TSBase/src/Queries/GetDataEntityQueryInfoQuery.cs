/*
 * Maps the type of a clicked data entity to the properties query that should open for it, and
 * returns that query's reference together with its arguments. Execute switches on Entity.Type
 * against ten fixed type names. Each match builds a CommandReference from a query class and puts
 * the input Container under the "Container" key. The two Output parameters are set after the
 * switch whether or not any case matched. The journaling attributes register this method for ten
 * TS container kinds.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Queries
{
  /// <summary>
  /// Gets the information for a query to invoke when clicking on given container data entity (e.g. double clicking on given geometry or mesh entity).
  /// </summary>
  [Query("GetDataEntityQueryInfo", Namespace = "Turbo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "GetDataEntityQueryInfo")]
  public class GetDataEntityQueryInfoQuery : IQuery
  {
    #region Parameters Out and In/Out

    /// <summary>
    /// The data enity container.
    /// </summary>
    [Parameter] // IN
    public DataContainerReference Container;

    /// <summary>
    /// The data entity reference.
    /// </summary>
    [Parameter] // IN
    public DataReference Entity;

    /// <summary>
    /// The query to invoke.
    /// </summary>
    [Parameter] // OUT
    public Output<CommandReference> Query;

    /// <summary>
    /// Query arguments to be passed.
    /// </summary>
    [Parameter] // OUT
    public Output<ArgumentDictionary> QueryArguments;

    #endregion Parameters Out and In/Out

    #region Execution

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="context">The query context.</param>
    public void Execute(IQueryContext context)
    {
      // Stays null when Entity.Type matches no case, so an unknown type gives a null query
      // reference instead of an exception.
      CommandReference query = null;
      // Created before the switch so that an unmatched type still outputs an empty dictionary
      // rather than null.
      ArgumentDictionary queryArguments = new ArgumentDictionary();

      // Matching is exact and case-sensitive, and there is no default branch, so a null or
      // unlisted Type leaves both locals at their initial values.
      switch (Entity.Type)
      {
        // Only the container is forwarded and the entity reference is not passed on; for example,
        // "TurboGeometryProperties" yields GetTurboGeometryPropertiesQuery with {"Container":
        // Container}.
        case "TurboGeometryProperties":
          query = new CommandReference(typeof(GetTurboGeometryPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "TurboMeshProperties":
          query = new CommandReference(typeof(GetTurboMeshPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "TurboSetupProperties":
          query = new CommandReference(typeof(GetTurboSetupPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        // These labels are entity type names, not the container kind names in the attributes: the
        // "TS VistaRTD" container is matched here by "VistaRTDBladeDesign".
        case "VistaRTDBladeDesign":
          query = new CommandReference(typeof(GetRTDPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaCCDBladeDesign":
          query = new CommandReference(typeof(GetCCDPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaCCMBladeDesign":
          query = new CommandReference(typeof(GetCCMPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaAFDMeanline":
          query = new CommandReference(typeof(GetAFDMeanlinePropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaAFDDesign":
          query = new CommandReference(typeof(GetAFDDesignPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaAFDAnalysis":
          query = new CommandReference(typeof(GetAFDAnalysisPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;

        case "VistaCPDBladeDesign":
          query = new CommandReference(typeof(GetCPDPropertiesQuery));
          queryArguments.Add("Container", Container);
          break;
      }

      // Both outputs are written after the switch, so callers always receive a value for Query and
      // QueryArguments, possibly null and empty.
      Query.Set(query);
      QueryArguments.Set(queryArguments);
    }

    #endregion Execution
  }
}
