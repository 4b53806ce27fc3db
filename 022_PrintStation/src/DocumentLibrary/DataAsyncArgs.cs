using System.Windows.Threading;

namespace PrintStation.DocumentLibrary
{
    /// <summary>A folder load handed to a worker thread, with where its answer goes.</summary>
    public class DataAsyncArgs
    {
        public DataAsyncArgs(Dispatcher callingDispatcher, string path, bool useFilter, GetDataCallBack callback)
        {
            CallingDispatcher = callingDispatcher;
            Path = path;
            UseFilter = useFilter;
            Callback = callback;
        }

        public Dispatcher CallingDispatcher { get; private set; }
        public string Path { get; private set; }
        public bool UseFilter { get; private set; }
        public GetDataCallBack Callback { get; private set; }
    }
}
