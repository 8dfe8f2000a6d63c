/*
 * Wraps the outcome of gateway commands: reading a byte, writing a byte, and sending a message
 * with its reply. Each wrapper stores a GatewayCommandResult, is filled only through its
 * constructor, and derives a read-only Success flag from that result.
 */
using System;

namespace ZennoNor.Gallalix {
    public class ReadByteResult {
        private GatewayCommandResult _result;
        private byte _value;


        /// <summary>
        /// Used when no byte came back, so Value keeps the byte default of 0; check Success before
        /// trusting Value.
        /// </summary>
        internal ReadByteResult(GatewayCommandResult result) {
            _result = result;
        }

        internal ReadByteResult(GatewayCommandResult result, byte value) {
            _result = result;
            _value = value;
        }


        public GatewayCommandResult Result { get { return _result; } }

        public bool Success { get { return _result == GatewayCommandResult.Completed; } }

        public byte Value { get { return _value; } }
    }	



    public class WriteByteResult {
        private GatewayCommandResult _result;


        internal WriteByteResult(GatewayCommandResult result) {
            _result = result;
        }


        public GatewayCommandResult Result { get { return _result; } }

        public bool Success { get { return _result == GatewayCommandResult.Completed; } }
    }



    public class SendMessageResult {
        private GallalixMessage _message;
        private GallalixMessage _reply;
        private GatewayCommandResult _result;


        public SendMessageResult(GallalixMessage originalMessage, GatewayCommandResult result, GallalixMessage reply) {
            _message = originalMessage;
            _result = result;
            _reply = reply;
        }


        public GallalixMessage OriginalMessage {
            get { return _message; }
        }

        public GallalixMessage Reply {
            get { return _reply; }
        }

        public GatewayCommandResult Result {
            get { return _result; }
        }

        /// <summary>
        /// A Sent result counts as success only when the message is a broadcast or has NoWaitForAck
        /// set; any other message needs Completed. For example, a plain message that ends at Sent
        /// reports false.
        /// </summary>
        public bool Success {
            get { return (_result == GatewayCommandResult.Sent && (_message.Flags.IsBroadcast || _message.NoWaitForAck)) || _result == GatewayCommandResult.Completed; }
        }


        /// <summary>
        /// Lets callers write if (result) in place of reading Success explicitly.
        /// </summary>
        public static implicit operator bool(SendMessageResult res) {
            return res.Success;
        }
    }
}
