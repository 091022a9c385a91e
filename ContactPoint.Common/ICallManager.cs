/*
 * Places outgoing calls and reports incoming ones through OnIncomingCall.
 */
using System;

namespace ContactPoint.Common
{
    public interface ICallManager
    {
        event Action<ICall> OnIncomingCall;
        void MakeCall(string number);
    }
}
