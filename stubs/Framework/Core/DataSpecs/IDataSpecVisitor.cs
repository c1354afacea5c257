// Host stand-in: visits the members of a data object along their specs.
namespace Melmedex.Core.DataSpecs
{
    public partial interface IDataSpecVisitor
    {
        bool OnItemVisit(DataItemVisitEventArgs args);
        bool BeforeChildrenAreVisited(ContainerSpecVisitEventArgs args);
        bool AfterChildrenAreVisited(ContainerSpecVisitEventArgs args);
        bool CanVisitPropertiesOfType(DataSpec spec);
        bool ProcessItemsWhenParentIsNull { get; }
    }
}
