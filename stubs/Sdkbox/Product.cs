// Stand-in for the SDKBOX in-app purchase product: its name only. There is no store here:
// nothing is bought, and the purchase handlers run only from a test's own call.
namespace Sdkbox
{
    public class Product
    {
        public string name;
    }
}
