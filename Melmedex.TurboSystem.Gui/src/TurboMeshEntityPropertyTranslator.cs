/*
 * Supplies property grid rows for TurboMesh property entities, turning two string members into
 * drop-down option lists built from project data. IsPropertyAvailable exposes SelectedFlowpathName
 * and CADSelectedBladeRow only when the entity type name contains TurboMeshProperties and its
 * FlowPathBladeRows map has entries. The sandbox-aware GetPropertyRecord builds the option specs.
 * Flow path choices come from the keys of FlowPathBladeRows, with labels from FPUserNameToName.
 * Blade row choices come from the list mapped to the currently stored flow path.
 */
#region using
using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.UI;
using Melmedex.UI.Views.DataReferenceTableModel;

#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{
    public class TurboMeshEntityPropertyTranslator : IDataReferencePropertyTranslator, IDataReferencePropertyTranslatorStateSandboxExtension
    {
        /// <summary>
        /// This overload always returns null; records come from the overload that takes a
        /// StateSandbox.
        /// </summary>
        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, int position)
        {
            return null;
        }

        public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
        {

            Dictionary<string, List<string>> flowPathToRowName;
            using (context.ContainerReadLock(entity.Container))
            {
                // The map is read under the container read lock and checked after the lock is
                // released; a null from the as-cast and an empty map both make the members
                // unavailable.
                flowPathToRowName = context.Project.GetProperty(entity, "FlowPathBladeRows") as Dictionary<string, List<string>>;
            }
            if (flowPathToRowName == null || flowPathToRowName.Count == 0)
            {
                return false;
            }
            string memberTypeName = entity.Type;
            if (!memberTypeName.Contains("TurboMeshProperties"))
            {
                return false;
            }
            // Every other member of a TurboMeshProperties entity returns false here.
            if (memberName == "SelectedFlowpathName" || memberName == "CADSelectedBladeRow")
            {
                return true;
            }

            return false;
        }

        public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName,
            string memberValue)
        {

            //do not change anything for the moment
            return false;
        }

        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, StateSandbox sandbox, int position)
        {
            string memberTypeName = entity.Type;
            if (!memberTypeName.Contains("TurboMeshProperties"))
            {
                return null;
            }

            if (fullMemberName == "SelectedFlowpathName")
            {
                OptionSpec selectedFlowPathSpec = new OptionSpec();

                DataSpec sourceMemberSpec = ((DataSpec)sandbox.GetEntitySpec(entity)).GetMember("SelectedFlowpathName");
                // The stored value is read through DataModelHelper and becomes the record's
                // current value, independent of the option list.
                string selectedFlowPathName = DataModelHelper.GetProperty<string>(context,
                                                                                  entity,
                                                                                  "SelectedFlowpathName");
                Dictionary<string, List<string>> flowPathToRowName;
                List<string> flowpathNamesLabels;
                using (context.ContainerReadLock(entity.Container))
                {
                    // Group, label, access and exposure are copied from the sandbox spec of the
                    // original member, so the drop-down keeps that member's presentation.
                    selectedFlowPathSpec.Group = sourceMemberSpec.Group;
                    selectedFlowPathSpec.Label = sourceMemberSpec.Label;
                    selectedFlowPathSpec.Access = sourceMemberSpec.Access;
                    selectedFlowPathSpec.Exposure = sourceMemberSpec.Exposure;
                    flowPathToRowName = context.Project.GetProperty(entity, "FlowPathBladeRows") as Dictionary<string, List<string>>;
                    flowpathNamesLabels = context.Project.GetProperty(entity, "FPUserNameToName") as List<string>;
                }
                // Options receive every key of the map, and OptionLabels is sized to the same
                // count and filled from FPUserNameToName, so labels pair with keys by position.
                // For keys A and B and labels Main and Splitter, option A shows as Main.
                selectedFlowPathSpec.Options = new string[(flowPathToRowName.Count)];
                selectedFlowPathSpec.OptionLabels = new string[flowPathToRowName.Count];
                ((ICollection<string>)flowPathToRowName.Keys).CopyTo(selectedFlowPathSpec.Options, 0);
                ((ICollection<string>)flowpathNamesLabels).CopyTo(selectedFlowPathSpec.OptionLabels, 0);
                // The default is the first key the dictionary enumerator yields; with an empty map
                // no default is set.
                if (flowPathToRowName.Count > 0)
                {
                    var enumerator = flowPathToRowName.GetEnumerator();
                    enumerator.MoveNext();
                    selectedFlowPathSpec.Default = enumerator.Current.Key;
                }
                return new PropertyRecord(entity, selectedFlowPathSpec, fullMemberName, new string[] { selectedFlowPathName }, false, 0);
            }
            else if (fullMemberName == "CADSelectedBladeRow")
            {
                OptionSpec CADSelectedBladeRowSpec = new OptionSpec();
                DataSpec sourceMemberSpec = ((DataSpec)sandbox.GetEntitySpec(entity)).GetMember(fullMemberName);
                Dictionary<string, List<string>> flowPathToRowName;
                string currentSelectedFlowPath;
                using (context.ContainerReadLock(entity.Container))
                {
                    CADSelectedBladeRowSpec.Group = sourceMemberSpec.Group;
                    CADSelectedBladeRowSpec.Label = sourceMemberSpec.Label;
                    CADSelectedBladeRowSpec.Access = sourceMemberSpec.Access;
                    CADSelectedBladeRowSpec.Exposure = sourceMemberSpec.Exposure;
                    flowPathToRowName = context.Project.GetProperty(entity, "FlowPathBladeRows") as Dictionary<string, List<string>>;
                    // The flow path is read from the project under the lock, so the blade row list
                    // follows whichever flow path is stored on the entity.
                    currentSelectedFlowPath = context.Project.GetProperty(entity, "SelectedFlowpathName") as string;
                }
                List<string> bladeRowNames;

                // A null flow path, one that is not a key of the map, or an empty row list all
                // fall through to the None Defined option.
                if (currentSelectedFlowPath != null &&
                    flowPathToRowName.TryGetValue(currentSelectedFlowPath, out bladeRowNames) &&
                    bladeRowNames.Count > 0)
                {
                    List<string> bladeRowNamesOptions = new List<string>();
                    List<string> bladeRowNamesOptionsLabels = new List<string>();

                    // count numbers the labels from 1 in list order.
                    int count = 1;
                    foreach (string pair in bladeRowNames)
                    {
                        // Each entry is split on colons: the first field is the option value, and
                        // the second field, if present, is the label. Example: R1:Rotor and S1
                        // give options R1 and S1 with labels 1:Rotor and 2:S1.
                        string[] tmp = pair.Split(':');
                        string label = tmp[0];                //label
                        if (tmp.GetLength(0) > 1)
                        {
                            label = tmp[1];
                        }
                        bladeRowNamesOptions.Add(tmp[0]);  //the selected value that will be used to create the record         
                        bladeRowNamesOptionsLabels.Add(count.ToString() + ":" + label);
                        count++;
                    }
                    CADSelectedBladeRowSpec.Options = bladeRowNamesOptions.ToArray();
                    CADSelectedBladeRowSpec.OptionLabels = bladeRowNamesOptionsLabels.ToArray();
                }
                else
                {
                    // The single placeholder keeps Options non-empty, so the Default assignment
                    // below has an element to read.
                    CADSelectedBladeRowSpec.Options = new string[] { "None Defined" } ;
                    CADSelectedBladeRowSpec.OptionLabels = new string[] { "None Defined" };
                }
                CADSelectedBladeRowSpec.Default = CADSelectedBladeRowSpec.Options[0];
                 // As for flow paths, the current value is the stored member value and is not
                 // checked against the options.
                 string CADBladeRowName = DataModelHelper.GetProperty<string>(context, entity, fullMemberName);
                return new PropertyRecord(entity, CADSelectedBladeRowSpec, fullMemberName, new string[] { CADBladeRowName }, false, 0);
            }
            return null;
        }
    }
}
