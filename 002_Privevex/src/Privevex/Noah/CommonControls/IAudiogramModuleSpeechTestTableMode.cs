using System;


namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Used to control a Speech TestTable
    /// </summary>
    public interface IAudiogramModuleSpeechTestTableMode
    {

        /// <summary>
        /// Lets the speech test table pass errors on to its host.
        /// </summary>
        void OnErrorHandler(EventArgs eventargs);
    }
}
