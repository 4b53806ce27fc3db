using System;

namespace Seagull.BtSystem.UI
{
    /// <summary>A failure to be shown to the user as one of the suite's numbered messages.</summary>
    public class SeagullMessageException : Exception
    {
        public SeagullMessageException(SeagullMessage.MsgNum msgNum, params object[] parameters)
            : base(SeagullMessage.GetDescription(msgNum, Array.ConvertAll(parameters ?? new object[0], p => Convert.ToString(p))))
        {
            MsgNum = msgNum;
            Parameters = parameters ?? new object[0];
        }

        public SeagullMessage.MsgNum MsgNum { get; private set; }

        public object[] Parameters { get; private set; }
    }
}
