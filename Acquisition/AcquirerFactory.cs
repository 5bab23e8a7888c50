/*
 * Hands out the single acquirer implementation, a new CaldavoAcquirer on each call.
 */
namespace Acquisition
{
    internal class AcquirerFactory
    {
        public IAcquirer CreateAcquirer()
        {
            return new CaldavoAcquirer();
        }
    }
}
