// Stand-in for the maker's CalabashIPCServer and CalabashServiceModel libraries (not served by any
// registry): only the event-argument types of MainWindow's BGMCore_On... handlers, which belong to
// another version and are hooked to nothing.
using System;

namespace CalabashIPCServer.EventHandlerArgs
{
    public class IPCServerMessageEventArgs : EventArgs
    {
    }
}

namespace CalabashServiceModel.EventHandlerArgs
{
    public class ErrorEventArgs : EventArgs
    {
    }

    public class ReportEventArgs : EventArgs
    {
        public string stringData;
    }
}
