// Stand-in for Privevex.Noah.BusinessAPI, the client side of the server's business layer (outside code).
// HandleNoahDataWrapper takes a Noah4SystemCommand and replaces it by the answer, as its callers expect.
// It answers from its own state: GetNoahESApps gives the apps registered in NoahESApps (none unless some
// are added). Other commands go to HandleSystemCommand, written in the file of the part that sends them.
using System.Collections.Generic;
using System.Linq;
using NoahDataObjects;
using NoahSystemCS_SharedLib;

namespace Privevex.Noah.BusinessAPI
{
    public partial class BusinessAPI
    {
        public static readonly List<NoahESApp> NoahESApps = new List<NoahESApp>();

        public void HandleNoahDataWrapper(ref object data)
        {
            var command = data as Noah4SystemCommand;
            if (command == null)
                return;

            object result = null;
            if (command.Command == Noah4SystemCommandEnum.GetNoahESApps)
                result = NoahESApps.Cast<object>().ToList();
            else
                HandleSystemCommand(command, ref result);
            data = result;
        }

        partial void HandleSystemCommand(Noah4SystemCommand command, ref object result);
    }
}
