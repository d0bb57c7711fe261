// Stand-in for Privevex.Noah.ClientIF.Common (outside code): the session-independent named mutex.
using System.Threading;

namespace Privevex.Noah.ClientIF
{
    public static partial class Common
    {
        public static Mutex MutexSessionIndepend(bool initialOwned, string mutexName, ref bool createdNew)
        {
            return new Mutex(initialOwned, mutexName, out createdNew);
        }
    }
}
