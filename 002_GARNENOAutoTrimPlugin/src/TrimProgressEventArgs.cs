using System;
using GARNENO.RadioStreaming;

namespace GARNENO.AutoTrimPlugin
{
    /// <summary>
    /// Reports one trimmed song: the song of the selection and the copy the cues were set on.
    /// </summary>
    public class TrimProgressEventArgs : EventArgs
    {
        public TrimProgressEventArgs(Song source, Song processed)
        {
            Source = source;
            Processed = processed;
        }

        public Song Source { get; private set; }

        public Song Processed { get; private set; }
    }
}
