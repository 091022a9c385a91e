namespace ContactPoint.Common.SIP
{
    /// <summary>
    /// What the call manager needs of the SIP stack.
    /// </summary>
    public interface ISip
    {
        void MakeCall(string number);

        /// <summary>
        /// Raised with the caller's number and the display name it sent, empty when none.
        /// </summary>
        event Action<string, string> IncomingCall;
    }
}
