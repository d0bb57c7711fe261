// Stand-in for Privevex.Noah.BusinessAPI, the client side of the server's business layer (outside code).
// HandleNoahDataWrapper takes a Noah4SystemCommand and replaces it by the answer, as its callers expect.
// The commands go to HandleSystemCommand, written in the file of the part that sends them.
using NoahSystemCS_SharedLib;

namespace Privevex.Noah.BusinessAPI
{
    public partial class BusinessAPI
    {
        public void HandleNoahDataWrapper(ref object data)
        {
            var command = data as Noah4SystemCommand;
            if (command == null)
                return;

            object result = null;
            HandleSystemCommand(command, ref result);
            data = result;
        }

        partial void HandleSystemCommand(Noah4SystemCommand command, ref object result);
    }
}
