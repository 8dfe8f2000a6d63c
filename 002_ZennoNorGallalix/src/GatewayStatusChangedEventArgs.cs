/*
 * Carries a gateway status and a message describing the change; both are set once in the
 * constructor and exposed read-only.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class GatewayStatusChangedEventArgs : EventArgs
    {
        GatewayStatus _status;
        string _message;

        public GatewayStatusChangedEventArgs(GatewayStatus status, string message)
        {
            _message = message;
            _status = status;
        }

        public GatewayStatus Status
        {
            get { return _status; }
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
