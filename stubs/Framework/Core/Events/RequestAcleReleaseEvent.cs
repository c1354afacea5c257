// Host stand-in: a running solver asks the host to release the licence it holds for the given product.
namespace Melmedex.Core.Events
{
    public class RequestAcleReleaseEvent : StandardEvent
    {
        public RequestAcleReleaseEvent(string product) : base("RequestAcleRelease", "Licensing", product)
        {
            Product = product;
            AddData("Product", product);
        }

        public string Product { get; private set; }
    }
}
