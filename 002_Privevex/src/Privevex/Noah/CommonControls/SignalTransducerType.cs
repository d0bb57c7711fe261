namespace Privevex.Noah.CommonControls
{
    public enum SignalTransducerType
    {
        /// <summary>
        /// AC starts at 0, so the later values are 1, 2 and 3.
        /// </summary>
        AC = 0,

        BC,

        /// <summary>
        /// SF = sound field
        /// </summary>
        SF,

        /// <summary>
        /// IP = in phone
        /// </summary>
        IP
    }
}
