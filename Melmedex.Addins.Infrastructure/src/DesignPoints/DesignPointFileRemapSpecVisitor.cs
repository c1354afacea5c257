/*
 * Walks the data spec tree of one data object and rewrites its design point file references in
 * place. A container marked with DesignPointFileAttribute opens a marked span:
 * BeforeChildrenAreVisited records its path and AfterChildrenAreVisited clears it on leaving that
 * same path. Inside a span, or on an item marked itself, each DataReference goes through the
 * design point file query and is written back only when the result differs.
 */
using System;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public sealed class DesignPointFileRemapSpecVisitor : IDataSpecVisitor
    {
        IProtectedContext _context;
        DataObject _obj;

        /// <summary>
        /// Path of the outermost marked container now being visited, or null outside any span. A
        /// nested marked container doesn't replace it, so the span ends only when that outer path
        /// is left.
        /// </summary>
        private string _mappingRequestedBy = null;

        public DesignPointFileRemapSpecVisitor(IProtectedContext context, DataObject obj)
        {
            this._context = context;
            this._obj = obj;
        }

        public bool OnItemVisit(DataItemVisitEventArgs args)
        {
            // Only DataReference items can be remapped; any other item is skipped and the walk
            // goes on.
            if (!(args.DataSpec is DataReferenceSpec))
            {
                return true;
            }

            // Outside a marked span, only items that carry the attribute themselves are mapped.
            if (_mappingRequestedBy == null && !args.DataSpec.GetExtensionAttributes<DesignPointFileAttribute>().Any())
            {
                return true;
            }

            DataReference dataRef = args.ExposedValue as DataReference;
            if (dataRef != null)
            {
                DataReference remappedDataRef = GetDesignPointFileQuery.InvokeAndWait((IQueryContext)_context, dataRef, null);
                if (remappedDataRef == null)
                {
                    // A null query result aborts the whole visit instead of writing null into the
                    // object.
                    throw new Exception();
                }

                // Use DataReference.Equals() here, because when we reset the ChangeData later, a non-equal dataRef would cause a change of prj file.
                if (!remappedDataRef.Equals(dataRef))
                {
                    // The new reference is written through the item's path on the owning object.
                    _obj.SetProperty(args.Path, remappedDataRef);
                }
            }

            return true;
        }

        public bool BeforeChildrenAreVisited(ContainerSpecVisitEventArgs args)
        {
            if (_mappingRequestedBy == null && args.DataSpec.GetExtensionAttributes<DesignPointFileAttribute>().Any())
            {
                _mappingRequestedBy = args.PropertyPath;
            }
            return true;
        }

        public bool AfterChildrenAreVisited(ContainerSpecVisitEventArgs args)
        {
            if (_mappingRequestedBy == args.PropertyPath)
            {
                _mappingRequestedBy = null;
            }
            return true;
        }

        public bool CanVisitPropertiesOfType(DataSpec spec)
        {
            // Lets the walk enter composite specs and DataReferenceSpec leaves; other leaf specs
            // aren't visited.
            return !spec.IsLeafType || spec is DataReferenceSpec;
        }

        public bool ProcessItemsWhenParentIsNull
        {
            get
            {
                return false;
            }
        }
    }
}
