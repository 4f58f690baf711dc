/*
 * Carries the ID of the transcode job an event is about; an empty string is passed when the event
 * is not about one job.
 */
using System;

namespace D2P
{
    public sealed class TranscodeEventArgs : EventArgs
    {
        private string uniqueID;
        public string TranscodeID
        {
            get { return uniqueID; }
        }
        public TranscodeEventArgs(string uniqueID)
        {
            this.uniqueID = uniqueID;
        }
    }

}
