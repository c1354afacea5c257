using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.TurboSystem.TSBase.Queries;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.UI.Toolkit;
using SetEntityPropertyCommand = Melmedex.Core.Commands.Standard.SetEntityPropertyCommand;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Derived class from Melmedex.CFX.Foundation.Data.SourceDataObject
    /// </summary>
    public abstract class VistaToolsDataObject : SourceDataObject, IAcquirable, IWorkbenchOperations
    {

        public bool PopupOpen = false;
        public VistaToolsDataObject(string name, DataObjectContainer container)
            : base(name, container)
        { }


        /// <summary>
        /// The Edit action
        /// </summary>
        /// <param name="context">IFullContext</param>
        public abstract void Edit(IFullContext context);

        /// <summary>
        /// The Update action
        /// </summary>
        /// <param name="context">IFullContext</param>
        public abstract void Update(IFullContext context);

        /// <summary>
        /// The Refresh action
        /// </summary>
        ///<param name="context">IFullContext</param>
        public virtual void Refresh(IFullContext context) { }

        /// <summary>
        /// The Window title of the editor
        /// </summary>
        /// <param name="title">string title</param>
        public abstract void SetEditorTitle(string title);

        /// <summary>
        /// The Wrapper for EditorOpen
        /// </summary>
        /// <returns>bool</returns>
        public override bool EditorOpen()
        {
            // The editor's open state comes only from PopupOpen, which derived classes and callers
            // must keep current.
            return PopupOpen;
        }

        /// <summary>
        /// The Wrapper for SetEditorCoordinates to refresh title
        /// </summary>
        /// <param name="coords">string coords</param>
        public override void SetEditorCoordinates(string coords)
        {
            _editorTitle.Coordinates = coords;
            // A false argument means the title is only refreshed if the coordinates actually
            // changed.
            UpdateEditorTitle(false);
        }

         /// <summary>
        /// The Wrapper for SetEditorSystemName to refresh title
        /// </summary>
        /// <param name="systemName">string systemName</param>
        public override void SetEditorSystemName(string systemName)
        {
            _editorTitle.SystemName = systemName;
            // The system name is stored on the title info, but the string written by
            // UpdateEditorTitle never includes it.
            UpdateEditorTitle(false);
        }


        /// <summary>
        /// Refresh Editor Title
        /// </summary>
        /// <param name="force">bool force</param>
        private void UpdateEditorTitle(bool force)
        {
            // The title is only pushed while the editor is open. The pending change is kept until
            // the editor opens or a forced refresh happens.
            if (EditorOpen() && (_editorTitle.HasBeenModified() || force))
            {
                // Only the coordinates and a separator are written. The system name that was set
                // on the title info is not part of the string.
                SetEditorTitle(_editorTitle.Coordinates + " : ");
                // The modified flag is cleared once the title has been applied, so repeated calls
                // without a change do nothing.
                _editorTitle.Reset();
            }
        }

        public void UpdateBladeDesign(IFullContext context, DataContainerReference dcref)
        {
            // Each component is updated in turn through the command; the meaning of the two flags
            // is defined by that command.
            foreach (DataReference dataRef in GetComponentsForContainerQuery.InvokeAndWait(context, dcref, false))
                UpdateComponentCommand.InvokeAndWait(context, dataRef, true, false);
        }
        public void RefreshBladeDesign(IFullContext context, DataContainerReference dcref)
        {
            foreach (DataReference dataRef in GetComponentsForContainerQuery.InvokeAndWait(context, dcref, false))
                RefreshComponentCommand.InvokeAndWait(context, dataRef);
        }

        public bool IsPropertyParameterized(IFullContext context, DataReference dref, string property)
        {
            return IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dref, property);
        }


        /// <summary>
        /// IntPtr.Zero means no editor window has been registered, and ForceProxyRelease then skips
        /// closing it.
        /// </summary>
        private IntPtr _editorWindowHandle = IntPtr.Zero;
        private EditorTitleInfo _editorTitle = new EditorTitleInfo();

        /// <summary>
        /// We cannot rely on platform APIs to return a valid handle as it may already be freed
        /// So vista components should be storing this applications window handle making it available for Melviren.UI.Toolkit.FormFactoryHelper.SetParentASM.
        /// </summary>
        /// <param name="handle">IntPtr handle</param>
        public void SetWindowHandle(IntPtr handle)
        {
            _editorWindowHandle = handle;
        }

        /// <summary>
        /// Set a single property
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="property">string of property to be modified</param>
        /// <param name="value">object the new property value</param>
        public void SetProperty(IFullContext context, string property, object value)
        {
            SetEntityPropertyCommand.InvokeAndWait(context, GetDataReference(), property, value);
        }

        /// <summary>
        /// Set multiple entity properties
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="propertyValues">Dictionary<string, Object></param>
        public void SetProperties(IFullContext context, Dictionary<string, Object> propertyValues)
        {
            SetEntityPropertiesCommand.InvokeAndWait(context, GetDataReference(), propertyValues);
        }

        /// <summary>
        /// Check if the system's component states change due to project update.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <returns>bool</returns>
        public bool WillBeUpdated(IFullContext context)
        {
            // The master component of this object's container decides the state for the whole
            // system.
            DataReference dataRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, GetDataReference().Container);

            // Any state other than Updated, including an error state, counts as "will be updated".
            if (GetComponentDisplayStateQuery.InvokeAndWait(context, dataRef).State != State.Updated)
                return true;

            return false;
        }

        /// <summary>
        /// Check whether beta options are enabled.
        /// </summary>
        /// <param name="context">IQueryContext</param>
        /// <returns>bool</returns>
        public bool BetaOptionsEnabled(IQueryContext context)
        {
            // The cast assumes the preference is stored as a bool. A missing or non-bool value
            // throws.
            return (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
        }

        /// <summary>
        /// Get a component's container
        /// </summary>
        /// <param name="context">IQueryContext</param>
        /// <param name="System">DataReference</param>
        /// <param name="ComponentName">string</param>
        /// <returns>DataContainerReference</returns>
        public DataContainerReference GetContainerForSystemComponent(IQueryContext context, DataReference System, string ComponentName)
        {
            return GetContainerForSystemComponentQuery.InvokeAndWait(context, System, ComponentName);
        }

        /// <summary>
        /// Get a Design's input parameter references.
        /// </summary>
        /// <param name="context">IQueryContext</param>
        /// <param name="ResultsContainer">DataContainerReference</param>
        /// <returns>DataReferenceSet</returns>
        public DataReferenceSet GetResultsParameters(IQueryContext context, DataContainerReference ResultsContainer)
        {
            return GetResultsParametersQuery.InvokeAndWait(context, ResultsContainer);
        }

        /// <summary>
        /// Read the Performance map results of a Design Exploration project in read only mode. This is needed to Get Out Parameters from CFD components
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="Container">DataContainerReference</param>
        /// <returns>List<DataReference></returns>
        public List<DataReference> ReadPerformanceMapResults(IFullContext context, DataContainerReference Container)
        {
            return ReadPerformanceMapResultsCommand.InvokeAndWait(context, Container);
        }

        public object GetEntityProperty(IQueryContext context, DataReference Entity, string Name)
        {
            return GetEntityPropertyQuery.InvokeAndWait(context, Entity, Name);

        }

        /// <summary>
        /// Get the unit of a parameter's value in the active design point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="Parameter">DataReference</param>
        /// <returns>string</returns>
        public string GetParameterUnit(IFullContext context, DataReference Parameter)
        {
            DataReference ActiveDPRef = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);

            // The cast assumes the active design point holds this parameter as a Quantity. A
            // non-quantity value throws InvalidCastException.
            return ((Quantity)ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(context, ActiveDPRef, Parameter)).Unit;
        }
        public string GetUnit(string unitSystem, string quantityName)
        {
            // A null quantity name gives an empty unit string rather than a lookup.
            return quantityName != null ? UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, quantityName) : "";
        }
        /// <summary>
        /// Get a parameter's value in a design point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="DesignPoint">DataReference</param>
        /// <param name="Parameter">DataReference</param>
        public object GetParameterValue(IFullContext context, DataReference DesignPoint, DataReference Parameter)
        {
            return ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(context, DesignPoint, Parameter);
        }

        /// <summary>
        /// Write OperatingPoints to the Parameter Manager.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="Container">DataContainerReference</param>
        public void WriteOperatingPointsToParameterManager(IFullContext context, DataContainerReference Container)
        {
            WriteOperatingPointsToParameterManagerCommand.InvokeAndWait(context, Container);
        }

        /// <summary>
        /// Read OperatingPoints from the Parameter Manager.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="Container">DataContainerReference</param>
        public void ReadOperatingPointsFromParameterManager(IFullContext context, DataContainerReference Container)
        {
            ReadOperatingPointsFromParameterManagerCommand.InvokeAndWait(context, Container);
        }

        /// <summary>
        /// Check to see if a Parameter's value is up to date in a Design Point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="parameter">DataReference</param>
        /// <param name="designPoint">DataReference</param>
        public bool IsParameterInDesignPointUpToDate(IFullContext context, DataReference parameter, DataReference designPoint)
        {
            return ParameterManager.Queries.IsParameterInDesignPointUpToDateQuery.InvokeAndWait(context, parameter, designPoint);
        }

        /// <summary>
        /// Create a new Design Point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="exported">bool</param>
        /// <param name="retained">bool</param>
        /// <returns>DataReference</returns>
        public DataReference CreateDesignPoint(IFullContext context, bool exported, bool retained)
        {
            return CreateDPCommand.InvokeAndWait(context, exported, retained);
        }

        /// <summary>
        /// Create Design Points.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="nPoints">integer</param>
        /// <returns>List<DataReference></returns>
        public List<DataReference> CreateDesignPoints(IFullContext context, int nPoints)
        {
            // The design points are always created with exported false and retained true.
            return CreateDesignPointsCommand.InvokeAndWait(context, nPoints, false, true);
        }

        /// <summary>
        /// Remove a Design Point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="designPoint">DataReference</param>
        public void DeleteDesignPoint(IFullContext context, DataReference designPoint)
        {
            DeleteDPCommand.InvokeAndWait(context, designPoint);
        }

        /// <summary>
        /// Set a Parameter's expression in a Design Point.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <param name="designPoint">DataReference</param>
        /// <param name="parameter">DataReference</param>
        /// <param name="expression">string expression</param>
        public void SetParameterInDesignPoint(IFullContext context, DataReference designPoint, DataReference parameter, string expression)
        {
            SetParameterInDPCommand.InvokeAndWait(context, designPoint, parameter, expression);
        }

        /// <summary>
        /// Get all Design Point references.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <returns>DataReferenceSet</returns>
        public DataReferenceSet GetAllDesignPoints(IFullContext context)
        {
            return ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(context);
        }

        /// <summary>
        /// Get all Parameter references.
        /// </summary>
        /// <param name="context">IFullContext</param>
        /// <returns>DataReferenceSet</returns>
        public DataReferenceSet GetAllParameters(IFullContext context)
        {
            return ParameterManager.Queries.GetAllParametersQuery.InvokeAndWait(context);
        }

        private List<DataReference> getSystemsWithContainerType(IFullContext context, string containerType)
        {
            List<DataReference> systems = new List<DataReference>();

            foreach (DataContainerReference dcref in context.Project.GetContainersByType(containerType))
            {
                // Only the first component of each container is used to find its system, so a
                // container with no components makes this indexer throw.
                ReadOnlyCollection<DataReference> dataRefs = GetComponentsForContainerQuery.InvokeAndWait(dcref, false);
                // A system with several containers of the same type is added once per container,
                // so the list can hold duplicates.
                systems.Add(GetSystemForComponentQuery.InvokeAndWait(dataRefs[0]));
            }

            return systems;
        }

        public List<DataReference> GetCFXSystems(IFullContext context)
        {
            // A system counts as complete only if it has a setup, a solution and a post-processing
            // container. The type strings must match the registered container type names exactly,
            // or that kind of system is never found.
            List<DataReference> setups = getSystemsWithContainerType(context, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer");
            List<DataReference> solutions = getSystemsWithContainerType(context, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            List<DataReference> postprocessings = getSystemsWithContainerType(context, "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer");
            // The result is filtered from a copy, so removing entries never changes the list being
            // iterated.
            List<DataReference> systems = new List<DataReference>(setups);

            // Remove drops only the first match, so a duplicated setup entry stays in the result
            // once per extra occurrence.
            foreach (var ds in setups)
                if (!solutions.Contains(ds) || !postprocessings.Contains(ds))
                    systems.Remove(ds);

            return systems;
        }

        public List<DataReference> GetFluentSystems(IFullContext context)
        {
            // The Fluent check uses the same complete-system rule as GetCFXSystems and shares its
            // post-processing container type.
            List<DataReference> setups = getSystemsWithContainerType(context, "Melmedex.Fluent.Addin:SetupContainer");
            List<DataReference> solutions = getSystemsWithContainerType(context, "Melmedex.Fluent.Addin:SolutionContainer");
            List<DataReference> postprocessings = getSystemsWithContainerType(context, "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer");
            List<DataReference> systems = new List<DataReference>(setups);

            foreach (var ds in setups)
                if (!solutions.Contains(ds) || !postprocessings.Contains(ds))
                    systems.Remove(ds);

            return systems;
        }

        public List<DataReference> GetInputParameters(IFullContext context, DataReference system)
        {
            // Input parameters are read from the "Setup" component's container of the system.
            DataContainerReference ccl = GetContainerForSystemComponent(context, system, "Setup");

            return new List<DataReference>(GetResultsParameters(context, ccl));
        }

        /// <summary>
        /// Set value of a parameter of a DP based on the active DP
        /// </summary>
        public void SetParameter(IFullContext context, DataReference parameter, string expression)
        {

            // The expression is applied through the active design point, not through one chosen by
            // the caller.
            SetParameterCommand.InvokeAndWait(context, parameter, expression);
        }

        /// <summary>
        /// Get name of Quantity associated with a parameter
        /// </summary>
        public string GetQuantityName(IFullContext context, DataReference parameter)
        {
            DataContainerReference parametersContainer = context.Project.GetStaticContainer("Parameters");
            // The read lock must be held while the parameter's "ValueQuantityName" property is
            // read from the static "Parameters" container.
            using (context.ContainerReadLock(parametersContainer))
                return (string)context.Project.GetProperty(parameter, "ValueQuantityName");
        }
        #region Interface IWorkbenchOperations

        public void ForceProxyRelease()
        {
            // Closing is skipped when no handle was stored. Once a window is closed, its handle is
            // not reset here.
            if (_editorWindowHandle != IntPtr.Zero)
                Melmedex.UI.Toolkit.GlobalAPI.CloseWindow(_editorWindowHandle);
        }

        public void AbnormalAppExit()
        {
        }

        public void SaveAndQuit()
        {
            // Saving and quitting goes through the normal shutdown, which also closes an open
            // editor window.
            ShutdownSourceDataObject();
        }
        public void NormalAppExit()
        {
        }

        public void BringEditorToFront()
        {
            // The stored handle is passed through even when it is IntPtr.Zero or refers to a
            // window that is already closed.
            WinOsWinMgr.BringWindowToTop(_editorWindowHandle);
        }
        #endregion

        /// <summary>
        /// Shuts down the data object and closes the editor window if it is still open.
        /// </summary>
        public override void ShutdownSourceDataObject()
        {
            // The base shutdown runs before the window check, so the editor window is closed last.
            base.ShutdownSourceDataObject();

            // First handle the case where the user closes the whole application and hasn't closed
            // the child proxy thread.
            if (EditorOpen())
                ForceProxyRelease();
        }

        /// <summary>
        /// Clear all properties and dependents that are linked to parameters.
        /// </summary>
        /// <param name="context">IFullContext</param>
        internal override void PrepareForDeletion(IFullContext context)
        {
            // The base cleanup runs first, and the parameters are then cleaned up while the entity
            // reference is still valid.
            base.PrepareForDeletion(context);

            //Disassociate all property managed via parameter.
            ICollection<string> propertyNames;
            // Only the key collection is kept after the read lock is released. The commands below
            // take their own locks, and they run outside this read lock.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                var propertyValues = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>)context.Project.GetProperties(GetDataReference());
                // The cast assumes GetProperties returns this read-only dictionary type. Any other
                // type throws InvalidCastException.
                propertyNames = propertyValues.Keys;
            }

            // Each parameterized property is first disassociated and then its parameter is
            // deleted. The parameter is deleted only after it no longer points at this entity.
            foreach (var name in propertyNames)
            {
                if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context, GetDataReference(), name))
                {
                    foreach (var parameter in GetParametersForEntityPropertyQuery.InvokeAndWait(context, GetDataReference(), name))
                    {
                        DisassociateParameterCommand.InvokeAndWait(context, parameter, GetDataReference(), name);
                        DeleteParameterCommand.InvokeAndWait(context, parameter);
                    }
                }
            }
        }

        #region IWorkbenchOperations Members

        DataReference IWorkbenchOperations.GetDataReference()
        {
            return GetDataReference();
        }

        #endregion
    }
}
