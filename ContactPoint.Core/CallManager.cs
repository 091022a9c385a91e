using System;
using ContactPoint.Common;
using ContactPoint.Common.SIP;

namespace ContactPoint.Core
{
    /// <summary>
    /// Dials through the SIP stack and turns each incoming call it reports into a Call.
    /// </summary>
    class CallManager : ICallManager
    {
        private readonly ISip _sip;

        public event Action<ICall> OnIncomingCall;

        public CallManager(ISip sip)
        {
            _sip = sip;
            _sip.IncomingCall += SipIncomingCall;
        }

        public void MakeCall(string number)
        {
            _sip.MakeCall(number);
        }

        private void SipIncomingCall(string number, string name)
        {
            if (OnIncomingCall != null)
            {
                OnIncomingCall.Invoke(new Call(number, name));
            }
        }
    }
}
