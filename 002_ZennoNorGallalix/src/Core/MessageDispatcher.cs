/*
 * Mediates between one gateway and the rest of the program. Outgoing Gallalix messages are paced
 * after earlier ACKs, retried while the gateway is busy, and then held as the message in flight
 * until a matching ACK arrives or a timeout expires. Incoming messages are screened by IsHop, then
 * checked as ACKs, and only then handed to notification sinks registered by sender address.
 * SetGateway must run first, because every send without a gateway fails at once. The gateway's
 * event handlers and the sending code share _currentMessage and _currentMessageReply under
 * _currentLock, and CheckForAck wakes WaitForReply through _messageReplyEvent, while X10 traffic
 * follows the same pattern with its own sink list.
 */
using System;
using System.Collections.Generic;
using log4net;
using ZennoNor.Gallalix.Core;
using ZennoNor.X10;
using ZennoNor.X10.Core;

namespace ZennoNor.Gallalix.Core
{
    /// <summary>
    /// Summary description for MessageDispatcher.
    /// </summary>
    internal class MessageDispatcher : IDisposable, IGallalix, IX10
	{
        private static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");
	

		#region Fields

        /// <summary>
        /// Source of all incoming events and target of every send; null until SetGateway supplies
        /// one, and the send paths check it before use.
        /// </summary>
        private IGallalixGateway _gateway;
        /// <summary>
        /// Set afresh for each message by SendGallalixMessage for two command patterns; while true,
        /// SendMessage limits gateway tries to 2 and the busy and ACK retry loops run only once.
        /// </summary>
        private bool isStayAwake = false;
        /// <summary>
        /// The message awaiting its ACK, or null when no send is in flight; CheckForAck matches
        /// incoming ACKs against it.
        /// </summary>
        private GallalixMessage _currentMessage;
        /// <summary>
        /// The reply CheckForAck accepted for _currentMessage; WaitForReply reads it after the
        /// event is signaled.
        /// </summary>
        private GallalixMessage _currentMessageReply;

        /// <summary>
        /// Maps a sender address to the sink that receives its messages; the InvalidAddress and
        /// AllAddresses keys serve as the fallback entry and the listen-to-everything entry in the
        /// notify methods.
        /// </summary>
        private GallalixDeviceSinkList _activeSinkList = new GallalixDeviceSinkList();
        /// <summary>
        /// Addresses that answered with a pre-NAK (Command2 0xfc). Later messages to them go out
        /// with maximum hops. Entries are appended on each pre-NAK, so an address can appear more
        /// than once, and only ClearPreNakList empties the list.
        /// </summary>
        private List<GallalixAddress> _preNakedAddresses = new List<GallalixAddress>();
        /// <summary>
        /// Earliest time the next relink may be sent; starting far in the past lets the first
        /// link-not-found NAK relink at once.
        /// </summary>
        private DateTime _lastReLinkTime = new DateTime(1900, 1, 1);
        
        /// <summary>
        /// Set through ReplyWaitTime; added on top of every computed ACK timeout in
        /// SendGallalixMessage and also used as the time window in IsHop.
        /// </summary>
        private int _maxReplyWaitTime;

        private object _sendMessageLock = new object();
        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne in WaitForReply and the event then returns
        /// to unsignaled.
        /// </summary>
        private System.Threading.AutoResetEvent _messageReplyEvent = new System.Threading.AutoResetEvent(false);
        private object _currentLock = new object();
        /// <summary>
        /// When true, SendMessage stops retrying on GatewayBusy after the current attempt.
        /// </summary>
        private bool _awakeQueued = false;
        private long _lastSendTime;
        /// <summary>
        /// Tick stamp of the last accepted reply; zero means none yet, which makes CheckSendTime
        /// skip its pause.
        /// </summary>
        private long _lastAckTime;
        /// <summary>
        /// Milliseconds that must pass after an accepted reply before the next send, enforced in
        /// CheckSendTime.
        /// </summary>
        private int _delayAfterAck;
        /// <summary>
        /// Extra pause in milliseconds: 50 for each hop left on the most recent incoming message.
        /// </summary>
        private int _delayForHops = 0;
        private int _messageSendDelta;
        /// <summary>
        /// Diagnostic mode turns off hop widening, relinking and pre-NAK tracking, and changes how
        /// CheckForAck matches replies.
        /// </summary>
        private bool _diagnostics;
        /// <summary>
        /// Factory reset mode: sends skip the ACK wait and end after the first attempt.
        /// </summary>
        private bool _factoryResetMode;
        /// <summary>
        /// This field, the restore point interval and the email settings below are only stored and
        /// returned through the IGallalix properties.
        /// </summary>
        private bool _autoSaveRestorePoint;
        private int _autoSaveRestorePointInterval = 1;
        private bool _emailDefaultRecipient;
        private string _emailName = string.Empty;
        private string _emailAddress = string.Empty;
        private string _emailLogin = string.Empty;
        private string _emailSmtpServer = string.Empty;
        private int _emailPort = 25;
        private bool _emailUseSSL = true;


        // gateway retry values
        private int _maxGatewayRetryCount = 9999;
        /// <summary>
        /// Milliseconds added to the busy-retry pause after each gateway attempt; SendMessage caps
        /// the pause at 1000 ms.
        /// </summary>
        private int _retryWaitDelta = 150;
        /// <summary>
        /// Retry count passed to SendGallalixMessage for every peek and write exchange in ReadByte,
        /// WriteByte and OverWriteByte.
        /// </summary>
        private int _maxPeekPokeRetryCount = 2;
        /// <summary>
        /// Retry count used when IGallalix.SendGallalixMessage is called without one.
        /// </summary>
        private int _maxMessageRetryCount = 2;

        // for tracking when duplicate responses are received
        private GallalixAddress _lastAckId;
        /// <summary>
        /// The message IsHop last stored, with its arrival tick stamp kept in _lastMessageTime.
        /// </summary>
        private GallalixMessage _lastMessageReceived;
        private long _lastMessageTime;

        #region X10 Fields
        /// <summary>
        /// Maps X10 addresses to sinks; AllX10Addresses is the catch-all key.
        /// </summary>
        private X10DeviceSinkList _activeX10SinkList = new X10DeviceSinkList();
        /// <summary>
        /// X10 address event waiting for its command; cleared after every command event.
        /// </summary>
        private X10Address _lastX10Address;
        private DateTime _lastX10AddressReceived = DateTime.Now;
        /// <summary>
        /// A unit-coded command is paired with the stored address only if it arrives within this
        /// span after the address.
        /// </summary>
        private TimeSpan _x10DeltaAllowed = TimeSpan.FromSeconds(10);

        #endregion


        #endregion


		#region Constructor/Destructor

        /// <summary>
        /// Does no setup; SetGateway must be called before messages can be sent or received.
        /// </summary>
        public MessageDispatcher()
        {
        }

        /// <summary>
        /// Swaps gateways. The old one is unsubscribed first so its events stop reaching this
        /// dispatcher. Passing null leaves the dispatcher detached, so later sends return
        /// NoGatewayAvailable.
        /// </summary>
        public void SetGateway(IGallalixGateway gateway)
        {
            if (_gateway != null)
            {
                // detach from old one
                DetachGateway();
            }
            _gateway = gateway;

            // attach to new gateway if not null
            if (gateway != null)
            {
                AttachGateway();
            }
        }
			
		/// <summary>
		/// Unsubscribing with new delegate instances works because delegates for the same target
		/// and method compare equal.
		/// </summary>
		private void DetachGateway()
		{
			_gateway.OnGallalixMessageReceived -= new GallalixMessageEventHandler(_gateway_OnGallalixMessageReceived);
			_gateway.OnGallalixExtendedMessageReceived -= new GallalixExtendedMessageEventHandler(_gateway_OnGallalixExtendedMessageReceived);
		}

		/// <summary>
		/// Subscribes to standard and extended Gallalix messages and to the two X10 events that
		/// together carry an address and a command.
		/// </summary>
		private void AttachGateway()
		{
			_gateway.OnGallalixMessageReceived += new GallalixMessageEventHandler(_gateway_OnGallalixMessageReceived);
			_gateway.OnGallalixExtendedMessageReceived += new GallalixExtendedMessageEventHandler(_gateway_OnGallalixExtendedMessageReceived);

            _gateway.OnX10AddressReceived += new X10AddressEventHandler(_gateway_OnX10AddressReceived);
			_gateway.OnX10CommandReceived += new X10CommandEventHandler(_gateway_OnX10CommandReceived);
        }

        /// <summary>
        /// The order of checks matters: messages IsHop flags are dropped before ACK matching, and
        /// an ACK consumed for the message in flight never reaches the sinks.
        /// </summary>
        private void _gateway_OnGallalixExtendedMessageReceived(object sender, GallalixExtendedMessageEventArgs e)
        {
            if (IsHop(e.Message))
            {
                return;
            }
            // Check if this is an ack of our message
            if (CheckForAck(e.Message))
            {
                return;
            }

            NotifyGallalixExtendedMessage(e.Message);
        }

        /// <summary>
        /// Same screening as the extended handler, applied to standard messages.
        /// </summary>
        private void _gateway_OnGallalixMessageReceived(object sender, GallalixMessageEventArgs e)
        {
            if (IsHop(e.Message))
            {
                return;
            }
            if (CheckForAck(e.Message))
            {
                return;
            }

            NotifyGallalixMessage(e.Message);
        }

		/// <summary>
		/// Overridable hook for derived classes; does nothing here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
		
		/// <summary>
		/// Detaches from the gateway only on an explicit Dispose; the finalizer passes false and
		/// leaves the gateway's events alone.
		/// </summary>
		private void PrivateDispose(bool disposing)
		{
            if (disposing && _gateway != null)
			{
				// unattach from events
				DetachGateway();
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Runs the derived hook first, then this class's cleanup, so derived code still sees the
		/// gateway attached.
		/// </summary>
		public void Dispose()
		{
				// call overload for deriving classes
				Dispose(true);

				// free managed resources at this level
				PrivateDispose(true);

				// Take yourself off the Finalization queue to prevent finalization code for this object from executing a second time.
				GC.SuppressFinalize( this );
		}
		
		/// <summary>
		/// The only way entries leave the pre-NAK list; until this is called, every listed address
		/// keeps getting maximum hops.
		/// </summary>
		public void ClearPreNakList()
		{
		    _preNakedAddresses.Clear();
		}

		#endregion


		#region Destructor
		// only called by finalizer thread
		~MessageDispatcher()
		{
				// can't free other objects, since they are not synchronized like dispose is on main thread
				
				// call overload
				Dispose( false );

				// free other managed resources
				PrivateDispose( false );
		}
		#endregion

		#endregion



        #region Public Methods and Properties

        /// <summary>
        /// Sets _awakeQueued, which SendMessage reads on each busy retry; true ends its retry loop
        /// after the current attempt.
        /// </summary>
        public void AwakeQueued(bool awakeQueued)
        {
            _awakeQueued = awakeQueued;
        }

        #region Send Message



        #region SendGallalixMessage 

        /// <summary>
        /// Sends one message and waits for its ACK, making up to retry + 1 attempts: with retry 2,
        /// the outer loop runs for iAttempt 0, 1 and 2. Each attempt goes through SendMessage,
        /// which handles a busy gateway, then waits for CheckForAck to hand over a reply. Every
        /// caller here holds _sendMessageLock, since _currentMessage can track only one message.
        /// </summary>
        private SendMessageResult SendGallalixMessage(GallalixMessage message, int retry)
        {
            // Stay-awake is decided per message. The first pattern matches exact command bytes,
            // and the extended one also needs certain text in the detail string.
            isStayAwake = false;
            string messageToSendDetailString = message.ToDetailString();
            if (message.Command1 == 0x20 && message.Command2 == 0x18)
            {
                isStayAwake = true;
            }
            else if(message.Command1 == 0x2E && message.Command2 == 0x00 && message.Flags.IsExtended 
                && messageToSendDetailString.Contains("Data:00 04 FF"))
            {
                isStayAwake = true;
            }
            
            // Outside diagnostics, a message to a pre-NAKed address gets maximum hops, unless that
            // address belongs to the current gateway device.
            if (!_diagnostics)
            {
                foreach (GallalixAddress address in _preNakedAddresses)
                {
                    GallalixAddress currentAddress = GallalixAddress.InvalidAddress;
                    IGallalixDevice currentDevice = GallalixCore.IGallalixCore.GetCurrentGateway() as IGallalixDevice;
                    if (currentDevice != null)
                    {
                        currentAddress = currentDevice.Address;
                    }
                    if (address == message.ToAddress && address != currentAddress)
                    {
                        message.Flags.UseMaxHops();
                        break;
                    }
                }
            }

            // Checked after the hop adjustment, so a message's flags may already be widened when
            // the call fails for lack of a gateway.
            if (_gateway == null)
            {
                return new SendMessageResult(message, GatewayCommandResult.NoGatewayAvailable, null);
            }

            SendMessageResult sendResult = null;
            // Publishing the message before sending lets CheckForAck match an ACK that arrives
            // while SendMessage is still returning.
            lock (_currentLock)
            {
                _currentMessage = message;
                _currentMessageReply = null;
            }

            try
            {
                int iAttempt = 0;
                GatewayCommandResult res = GatewayCommandResult.None;

                do
                {
                    // From the second attempt on, a message with fewer than 3 max hops is widened
                    // to maximum hops; diagnostics keeps the original hop count.
                    if (!_diagnostics && iAttempt > 0 && message.Flags.MaxHops < 3)
                    {
                        message.Flags.UseMaxHops();
                        // Republished so the message in flight carries the widened flags.
                        _currentMessage = message;
                    }
                    int gatewayTry = 0;
                    
                    // Repeats while SendMessage still reports GatewayBusy after its own retries; a
                    // stay-awake message gets one pass.
                    do
                    {
                        if (gatewayTry > 0)
                        {
                            log.WarnFormat("res == GatewayCommandResult.GatewayBusy. Retry: {0},  message: {1}", gatewayTry, _currentMessage);
                        }
                        // send message	
                        res = SendMessage(message);
                        gatewayTry++;
                    } while (res == GatewayCommandResult.GatewayBusy && !isStayAwake);

                    // Some messages (link responder) won't get an ACK so no reply exists
                    if (!_factoryResetMode && !message.Flags.IsBroadcast && res == GatewayCommandResult.Sent && !message.NoWaitForAck)
                    {
                        // Example: a standard message with NoRetry false and 2 hops left gives
                        // 3800 + 633 + 50 = 4483 ms, before ReplyWaitTime is added.
                        int waitTime = CalculatedWaitTime(message);
                        // add in the baseline from core
                        waitTime += _maxReplyWaitTime;

                        // WaitForReply always returns a result, Failed on timeout, so once a wait
                        // runs sendResult is no longer null.
                        sendResult = WaitForReply(waitTime);
                    }


                    // In factory reset mode the loop ends after the first attempt whatever the
                    // outcome; otherwise only a successful reply stops the retries.
                    if (_factoryResetMode || ((sendResult != null) && (sendResult.Success)))
                    {
                        break;
                    }
                    // else, set delay and retry again until out of retries
                } while (iAttempt++ < retry && !isStayAwake);

                // Reached when no ACK wait ran, such as for a broadcast or NoWaitForAck message;
                // the result carries the last gateway status and no reply.
                if (sendResult == null)
                {
                    // timed ou
                    sendResult = new SendMessageResult(message, res, null);
                }
            }
            finally
            {
                // Clearing the message in flight makes CheckForAck ignore any ACK that arrives
                // after this send has finished.
                lock (_currentLock)
                {
                    _currentMessage = null;
                    _currentMessageReply = null;
                }
            }
            return sendResult;
        }
        #endregion


        #region CalculatedWaitTime
        /// <summary>
        /// Returns the ACK timeout in milliseconds from the retry and hop flags. NoRetry messages
        /// scale linearly with hops left: an extended one with 3 left gives (int)(4 * 158.3) = 633,
        /// plus 683, for 1316 ms. Other messages use fixed tables where fewer hops left means a
        /// shorter wait, and any hop count not listed takes the default row.
        /// </summary>
        private int CalculatedWaitTime(GallalixMessage iMessage)
        {
            int waitTime = 0;

            if (iMessage.NoRetry)
            {
                if (iMessage.Flags.IsExtended)
                {
                    waitTime = (int)((iMessage.Flags.HopsLeft + 1) * 158.3);
                }
                else
                {
                    waitTime = (iMessage.Flags.HopsLeft + 1) * 100;
                }
            }
            else
            {
                if (iMessage.Flags.IsExtended)
                {
                    switch (iMessage.Flags.HopsLeft)
                    {
                        case 3:
                            waitTime = 5998;
                            break;
                        case 2:
                            waitTime = 5840;
                            break;
                        case 1:
                            waitTime = 5523;
                            break;
                        default:
                            waitTime = 5049;
                            break;
                    }
                }
                else
                {
                    switch (iMessage.Flags.HopsLeft)
                    {
                        case 3:
                            waitTime = 3900;
                            break;
                        case 2:
                            waitTime = 3800;
                            break;
                        case 1:
                            waitTime = 3600;
                            break;

                        default:
                            waitTime = 3300;
                            break;
                    }
                }
            }

            // add baseline
            waitTime += 633;

            // pad some time on as well
            waitTime += 50;

            log.DebugFormat("Calculated wait time: {0} ms, no retries={1}, hops left={2} ", waitTime, iMessage.NoRetry, iMessage.Flags.HopsLeft);

            return waitTime;
        }
        #endregion


        #region WaitForReply
        /// <summary>
        /// Blocks up to waitTime ms for CheckForAck to signal, then classifies the outcome. The
        /// result is Completed when the reply came from the address the message went to, and
        /// FailedFromId when it came from elsewhere. It is Failed when the message, the reply or an
        /// address is missing, or when the wait timed out.
        /// </summary>
        private SendMessageResult WaitForReply(int waitTime)
        {
            log.DebugFormat("Starting WaitforReply, wait time: {0}", waitTime);
            SendMessageResult sendResult = null;
            bool signaled = _messageReplyEvent.WaitOne(waitTime, true);

            // Reading under the lock keeps the reply from being swapped between the check and
            // building the result.
            lock (_currentLock)
            {
                if (signaled)
                {
                    log.DebugFormat("WaitforReply, signaled");
                    if (_currentMessage != null && _currentMessageReply != null
                        && _currentMessage.ToAddress != null && _currentMessageReply.FromAddress != null)
                    {
                        
                        // Now we have to make sure the response message is from the address we think it is
                        if (_currentMessage.ToAddress == _currentMessageReply.FromAddress)
                        {
                            sendResult = new SendMessageResult(_currentMessage, GatewayCommandResult.Completed, _currentMessageReply);
                        }
                        else
                        {
                            log.WarnFormat("    Z, ACK has different from ID. reply: {0}", _currentMessageReply);
                            sendResult = new SendMessageResult(_currentMessage, GatewayCommandResult.FailedFromId, _currentMessageReply);
                        }
                    }
                    else
                    {
                        log.WarnFormat("    currentMessage or currentMessageReplay not valid {0}", _currentMessage);
                        sendResult = new SendMessageResult(_currentMessage, GatewayCommandResult.Failed, null);
                    }

                }
                else
                {
                    log.WarnFormat("    Message expired {0}", _currentMessage);
                    sendResult = new SendMessageResult(_currentMessage, GatewayCommandResult.Failed, null);
                }
            }
            log.DebugFormat("WaitforReply, returning sendResult..");
            return sendResult;
        }
        #endregion



        #endregion



        #region SendMessage
        /// <summary>
        /// Passes one message to the gateway after the CheckSendTime pause, retrying while the
        /// gateway reports busy. The pause between tries grows by _retryWaitDelta and is capped:
        /// with 150 ms, the sleeps are 0, 150, 300 … 900, then 1000 ms from the eighth try on.
        /// Returns the last gateway status, or None if the gateway call throws on the first try.
        /// </summary>
        private GatewayCommandResult SendMessage(GallalixMessage message)
        {
            GatewayCommandResult res = GatewayCommandResult.None;

            int tryCount = 0;
            int retryPause = 0;

            CheckSendTime();

            try
            {
                // A stay-awake message gets at most 2 gateway tries.
                if (isStayAwake)
                {
                    _maxGatewayRetryCount = 2;
                }
                do
                {
                    if (tryCount > 0)
                    {
                        log.DebugFormat(  "    Re-sending message.1 try {0} of {1}, wait {2}ms",  tryCount, _maxGatewayRetryCount, retryPause);
                    }

                    if (retryPause > 0)
                    {
                        log.DebugFormat("GatewayCommandResult SendMessage sleep {0}ms", retryPause);
                    }

                    System.Threading.Thread.Sleep(retryPause);
                    res = _gateway.SendGallalixMessage(message);
                    retryPause += _retryWaitDelta;
                    if (retryPause > 1000)
                    {
                        retryPause = 1000;
                    }
                    tryCount++;
                } while (res == GatewayCommandResult.GatewayBusy && (tryCount < _maxGatewayRetryCount && _gateway != null && !_awakeQueued));
                if (tryCount >= _maxGatewayRetryCount)
                {
                    log.ErrorFormat("Gateway was busy, discarding message: {0}", message);
                }
                // Stamped whether or not the gateway accepted the message.
                StampSendTime();
            }
            catch (NullReferenceException)
            {
                // Exceptions from the gateway are logged and swallowed, so the caller sees only
                // the status last stored in res.
                log.DebugFormat("Null Reference Exception in MessageDispatcher.SendMessage.");
            }
            catch (Exception)
            {
                log.DebugFormat("Error in MessageDispatcher.SendMessage.");
            }
            // Runs after every send, including stay-awake ones, and puts the limit back to 9999 in
            // place of any value set through GatewayRetryCount.
            _maxGatewayRetryCount = 9999;
            return res;
        }
        #endregion

        /// <summary>
        /// Converts hops left into a pause of 50 ms per hop; for example, 2 hops left gives 100 ms.
        /// </summary>
        private int delayForHops(int hopsLeft)
        {
            int delayTime = 0;
            delayTime = hopsLeft * 50;
            return delayTime;
        }

        #region CheckForAck        
        /// <summary>
        /// Decides whether an incoming message is the reply to the message in flight; true means it
        /// was consumed and must not reach the sinks. A NAK may also trigger a relink or pre-NAK
        /// tracking. An accepted reply is stored and timestamped, and WaitForReply is signaled.
        /// </summary>
        private bool CheckForAck(GallalixMessage message)
        {
            // These updates run for every incoming message, ACK or not. An active sender's HopDistance
            // becomes hops used, e.g. max 3 with 1 left gives 2. The pause before the next send is
            // taken from hops left.
            IGallalixCore c = GallalixCore.IGallalixCore;
            IGallalixDevice device = c.GetActiveDevice(message.FromAddress);
            if (device != null)
                device.HopDistance = (byte)(message.Flags.MaxHops - message.Flags.HopsLeft);
            _delayForHops = delayForHops(message.Flags.HopsLeft);

            // Anything other than a direct ACK, a cleanup ACK or a direct NAK is an ordinary
            // message for the sinks.
            if (!message.Flags.IsDirectACK
                && !message.Flags.IsCleanupACK
                && !message.Flags.IsDirectNAK)
            {
                return false;
            }

            // pre-nack handling
            if (message.Flags.IsDirectNAK)
            {
                // link not found
                if (message.Command2 == 0xff && !_diagnostics)
                {
                    // A link-not-found NAK asks the gateway to link the NAKing device as a
                    // responder. CompareTo below zero means the allowed time has already passed.
                    if (_gateway != null && _lastReLinkTime.CompareTo(DateTime.Now) < 0)
                    {
                        _gateway.LinkResponderDevice(message.FromAddress, 0x01, true);
                        // set the relink time to prohibit to frequent relinks
                        _lastReLinkTime = DateTime.Now.Add(new TimeSpan(0, 0, 10));
                    }
                }
                // pre-nak received
                else if (message.Command2 == 0xfc && !_diagnostics)
                {
                    // There is no duplicate check, so the same address is appended again on every
                    // pre-NAK.
                    _preNakedAddresses.Add(message.FromAddress);
                }
            }

            _lastAckId = message.FromAddress;

            lock (_currentLock)
            {
                // Check if this ACK is for us and the last message
                if (_currentMessage != null)
                {
                    // Only a message from the address the current message was sent to can be its
                    // reply; ACKs and NAKs from other devices fall through to the sinks.
                    if (_currentMessage.ToAddress == message.FromAddress)
                    {
                        // in diagnostics we need to also match the second command byte.  For LinkingMode On this doesn't or
                        // won't always hold so let it through. Won't cause problems do to the waiting dispatcher should already be gone
                        if (_diagnostics)
                        {
                            // In diagnostics a Command1 mismatch rejects the message outright,
                            // before the general checks below.
                            if (_currentMessage.Command1 == message.Command1)
                            {
                                // should we allow NAKs in even if one side matches?
                                if (message.Flags.IsDirectNAK)
                                {
                                    _currentMessageReply = message;
                                    _lastAckTime = DateTime.Now.Ticks;
                                    _messageReplyEvent.Set();
                                    return true;
                                }
                                if (_currentMessage.Command2 == message.Command2)
                                {
                                    _currentMessageReply = message;
                                    _lastAckTime = DateTime.Now.Ticks;
                                    _messageReplyEvent.Set();
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }

                        // Outside diagnostics a matching Command1 is enough, for ACKs and NAKs
                        // alike.
                        if (_currentMessage.Command1 == message.Command1)
                        {
                            _currentMessageReply = message;
                            _lastAckTime = DateTime.Now.Ticks;
                            _messageReplyEvent.Set();
                            return true;
                        }
                            // the extended messages only echo the first command back, we need to allow this through and the dispatcher
                            // will check for double hops.
                        else if (_currentMessage.Command1 == 0x19 && !message.Flags.IsExtended)
                        {
                            // A standard reply to a message whose Command1 is 0x19 is accepted
                            // even when the reply's Command1 differs.
                            _currentMessageReply = message;
                            _lastAckTime = DateTime.Now.Ticks;
                            _messageReplyEvent.Set();
                            return true;
                        }
                    }
                    else
                    {
                        log.DebugFormat("_currentmessage toaddress ({0}) does not match incoming message fromaddress ({1})", _currentMessage.ToAddress.ToString(), message.FromAddress.ToString());
                    }
                }
            }

            // Reached when no message is in flight or the reply does not match; the message then
            // goes on to the sinks.
            return false;
        }
        #endregion

        #region CheckSendTime
        /// <summary>
        /// Enforces the gap after the last accepted reply: the pause is DelayAfterAck minus the
        /// milliseconds since that reply, plus the hop delay. Example: a 200 ms setting, a reply 80
        /// ms ago and 1 hop left give 200 − 80 + 50 = 170 ms of sleep. Ticks are 100 ns, hence the
        /// division by 10000.
        /// </summary>
        private void CheckSendTime()
        {
            // Before any reply has been accepted there is no pause at all, not even the hop delay.
            if (_lastAckTime <= 0)
                return;
            int pauseTime = _delayAfterAck - (int)((DateTime.Now.Ticks - _lastAckTime) / 10000);

            pauseTime += _delayForHops;

            if (pauseTime > 0)
            {
                log.DebugFormat("Waiting for {0} ms before sending next message. Delay for remaining hops: {1} ms",
                    pauseTime,
                    _delayForHops
                    );
                System.Threading.Thread.Sleep(pauseTime);
            }
            _lastSendTime = DateTime.Now.Ticks;
        }
        #endregion
        #region StampSendTime
        /// <summary>
        /// Records the end of a send; SendMessage and SendX10Message call it after their retry
        /// loops.
        /// </summary>
        private void StampSendTime()
        {
            _lastSendTime = DateTime.Now.Ticks;
        }
        #endregion

        #region ReadByte
        /// <summary>
        /// Reads one byte in two exchanges. The first sends the high address byte with Command1
        /// 0x28, the second sends the low byte with 0x2b, and the second reply's Command2 is the
        /// value. The second exchange runs only if the first completed. Hop flags come from the
        /// device's HopDistance, which CheckForAck updates.
        /// </summary>
        private ReadByteResult ReadByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress)
        {
            ReadByteResult retVal = null;
            SendMessageResult sendResult = null;
            try
            {
                IGallalixCore c = GallalixCore.IGallalixCore;
                // GetActiveDevice must return a device; a null result throws here, and the finally
                // block does not keep the exception from reaching the caller.
                IGallalixDevice device = c.GetActiveDevice(deviceAddress);
                int hopCount = device.HopDistance;
                GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, hopCount, hopCount);

                // peek high order memory
                GallalixMessage message = new GallalixMessage(deviceAddress, deviceAddress, flags, 0x28, memoryAddress.AddressMSB);
                sendResult = this.SendGallalixMessage(message, _maxPeekPokeRetryCount);
              
                // Completed comes only from WaitForReply. In factory reset mode no wait runs, so
                // the result carries Sent and the read ends unsuccessful.
                if (sendResult.Result == GatewayCommandResult.Completed)
                {
                    // peek low order memory
                    GallalixMessage message2 = new GallalixMessage(deviceAddress, deviceAddress, flags, 0x2b, memoryAddress.AddressLSB);
                    sendResult = this.SendGallalixMessage(message2, _maxPeekPokeRetryCount);
                   
                    if (sendResult.Result == GatewayCommandResult.Completed)
                    {
                        retVal = new ReadByteResult(sendResult.Result, sendResult.Reply.Command2);
                    }
                }
            }
            finally
            {
                // Any path that yields no value ends as Failed when nothing was sent, or as the
                // status of the last exchange otherwise; a timed-out second peek, for example,
                // yields Failed.
                if (retVal == null)
                {
                    if (sendResult == null)
                    {
                        retVal = new ReadByteResult(GatewayCommandResult.Failed);
                    }
                    else
                        retVal = new ReadByteResult(sendResult.Result);
                }
            }
            return retVal;
        }
        #endregion
        #region WriteByte
        /// <summary>
        /// Writes a byte by first reading the same address, which sends both address bytes to the
        /// device, then sending Command1 0x29 with the value. The write message carries no address,
        /// so it depends on that read. With verify, the byte is read back and must equal value.
        /// </summary>
        private WriteByteResult WriteByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress, byte value, bool verify)
        {
            WriteByteResult retVal = null;
            SendMessageResult sendResult = null;
            try
            {
                // A failed read skips the write entirely and ends as Failed through the finally
                // block.
                ReadByteResult readResult = this.ReadByte(deviceAddress, memoryAddress);
                if (readResult.Success)
                {
                    IGallalixCore c = GallalixCore.IGallalixCore;
                    IGallalixDevice device = c.GetActiveDevice(deviceAddress);
                    int hopCount = device.HopDistance;
                    GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, hopCount, hopCount);

                    // write byte
                    GallalixMessage message = new GallalixMessage(deviceAddress, deviceAddress, flags, 0x29, value);
                    sendResult = this.SendGallalixMessage(message, _maxPeekPokeRetryCount);
                    
                    if (sendResult.Result == GatewayCommandResult.Completed)
                    {
                        if (verify)
                        {
                            readResult = this.ReadByte(deviceAddress, memoryAddress);
                            // A readback that fails or differs gives Failed even though the write
                            // itself completed.
                            if (readResult.Success && readResult.Value == value)
                                retVal = new WriteByteResult(readResult.Result);
                            else
                                retVal = new WriteByteResult(GatewayCommandResult.Failed);
                        }
                        else
                        {
                            retVal = new WriteByteResult(sendResult.Result);
                        }
                    }
                }
            }
            finally
            {
                // Same fallback as in ReadByte: Failed if nothing was sent, otherwise the status
                // of the last exchange.
                if (retVal == null)
                {
                    if (sendResult == null)
                    {
                        retVal = new WriteByteResult(GatewayCommandResult.Failed);
                    }
                    else
                        retVal = new WriteByteResult(sendResult.Result);
                }
            }
            return retVal;
        }
        #endregion
        #region OverWriteByte
        /// <summary>
        /// Compare-and-write. It works like WriteByte, but the write happens only if the byte read
        /// first equals previous. A value changed since the caller last looked is left alone and
        /// reported as Failed.
        /// </summary>
        private WriteByteResult OverWriteByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress, byte value, byte previous, bool verify)
        {
            WriteByteResult retVal = null;
            SendMessageResult sendResult = null;
            try
            {
                ReadByteResult readResult = this.ReadByte(deviceAddress, memoryAddress);
                if (readResult.Success)
                {
                    // We can't continue if the original value has changed since last we looked
                    if (readResult.Value != previous)
                    {
                        retVal = new WriteByteResult(GatewayCommandResult.Failed);
                    }
                    else
                    {

                        IGallalixCore c = GallalixCore.IGallalixCore;
                        IGallalixDevice device = c.GetActiveDevice(deviceAddress);
                        int hopCount = device.HopDistance;
                        GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, hopCount, hopCount);

                        // write byte
                        GallalixMessage message = new GallalixMessage(deviceAddress, deviceAddress, flags, 0x29, value);
                        sendResult = this.SendGallalixMessage(message, _maxPeekPokeRetryCount);

                        if (sendResult.Result == GatewayCommandResult.Completed)
                        {
                            if (verify)
                            {
                                readResult = this.ReadByte(deviceAddress, memoryAddress);
                                if (readResult.Success && readResult.Value == value)
                                    retVal = new WriteByteResult(readResult.Result);
                                else
                                    retVal = new WriteByteResult(GatewayCommandResult.Failed);
                            }
                            else
                            {
                                retVal = new WriteByteResult(sendResult.Result);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (retVal == null)
                {
                    if (sendResult == null)
                    {
                        retVal = new WriteByteResult(GatewayCommandResult.Failed);
                    }
                    else
                        retVal = new WriteByteResult(sendResult.Result);
                }
            }
            return retVal;
        }
        #endregion

        #region NotifyGallalixMessage
        /// <summary>
        /// Delivers a message to at most two sinks. The first is the sink registered for the sender
        /// or, failing that, the one under InvalidAddress. The second is the one under
        /// AllAddresses, which hears a message even when neither of the first two exists.
        /// </summary>
        private void NotifyGallalixMessage(GallalixMessage message)
        {
            // get the destination
            IGallalixNotify sink = GetSinkForAddress(message.FromAddress);
            if (sink == null)
            {
                // see if we have an unknown destination registered
                sink = GetSinkForAddress(GallalixAddress.InvalidAddress);
            }

            if (sink != null)
            {
                sink.OnGallalixMessage(message);
            }
            // see if anyone registered to hear all addresses
            IGallalixNotify sinkAll = GetSinkForAddress(GallalixAddress.AllAddresses);
            if (sinkAll != null)
            {
                sinkAll.OnGallalixMessage(message);
            }
        }

        /// <summary>
        /// Same routing as NotifyGallalixMessage, for extended messages.
        /// </summary>
        private void NotifyGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            // get the destination
            IGallalixNotify sink = GetSinkForAddress(message.FromAddress);
            if (sink == null)
            {
                // see if we have an unknown destination registered
                sink = GetSinkForAddress(GallalixAddress.InvalidAddress);
            }

            if (sink != null)
            {
                sink.OnGallalixExtendedMessage(message);
            }
            // see if anyone registered to hear all addresses
            IGallalixNotify sinkAll = GetSinkForAddress(GallalixAddress.AllAddresses);
            if (sinkAll != null)
            {
                sinkAll.OnGallalixExtendedMessage(message);
            }
        }

        #endregion

        #region GetSinkForAddress
        /// <summary>
        /// Looks the address up under the sink-list lock and returns the sink, so the sink's
        /// callback runs after the lock is released; returns null for an unregistered address.
        /// </summary>
        private IGallalixNotify GetSinkForAddress(GallalixAddress address)
        {
            IGallalixNotify retVal = null;
            lock (_activeSinkList)
            {
                if (_activeSinkList.ContainsKey(address))
                {
                    retVal = _activeSinkList[address];
                }
            }
            return retVal;
        }
        #endregion

        #region IsHop
        /// <summary>
        /// Flags repeated copies of the stored message. A message counts as a hop only when its
        /// sender, target and both commands equal the stored message's and it shows more hops left;
        /// for example, a copy with 2 left after one stored with 1 left is a hop. A message not
        /// judged a hop replaces the stored one and its time.
        /// </summary>
        private bool IsHop(GallalixMessage message)
        {
            bool retVal = false;

            // a hop is a message that is the same as the previous message but has
            // a different hop left in its count.
            if (_lastMessageReceived == null)
            {
                return false;
            }
            if (_lastMessageReceived != null)
            {
                // The field comparison runs only once the stored tick stamp plus _maxReplyWaitTime
                // lies before now; until then nothing is treated as a hop.
                if (_lastMessageTime + _maxReplyWaitTime < DateTime.Now.Ticks)
                {
                    // this is a hop if the from, to, cmd1, and cmd2 are the same
                    if (message.FromAddress == _lastMessageReceived.FromAddress
                        && message.ToAddress == _lastMessageReceived.ToAddress
                        && message.Command1 == _lastMessageReceived.Command1
                        && message.Command2 == _lastMessageReceived.Command2
                        // this check for the hopsleft will allow us to process a message that has the same content
                        // but it identified by having a larger hop count and assumes that the larger hop count is
                        // was sent at a later time.  
                        && (message.Flags.HopsLeft > _lastMessageReceived.Flags.HopsLeft)
                        )
                    {
                        retVal = true;
                    }
                }
            }
            if (!retVal)
            {
                _lastMessageReceived = message;
                _lastMessageTime = DateTime.Now.Ticks;
            }
            return retVal;
        }
        #endregion

        #region IGallalix Members

        /// <summary>
        /// Every public send or memory operation takes _sendMessageLock, so operations run one at a
        /// time; this overload uses SendMessageRetryCount.
        /// </summary>
        SendMessageResult IGallalix.SendGallalixMessage(GallalixMessage message)
        {
            SendMessageResult sendResult;
            lock (_sendMessageLock)
            {
                sendResult = this.SendGallalixMessage(message, _maxMessageRetryCount);
            }
            return sendResult;
        }

        /// <summary>
        /// Same as above with a caller-chosen retry count; retry 0 means a single attempt.
        /// </summary>
        SendMessageResult IGallalix.SendGallalixMessage(GallalixMessage message, int retry)
        {
            SendMessageResult sendResult;
            lock (_sendMessageLock)
            {
                sendResult = this.SendGallalixMessage(message, retry);
            }
            return sendResult;
        }

        /// <summary>
        /// The lock is held across both peek exchanges, so no other send through this dispatcher
        /// can slip between them.
        /// </summary>
        ReadByteResult IGallalix.ReadByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress)
        {
            ReadByteResult retVal;
            lock (_sendMessageLock)
            {
                retVal = this.ReadByte(deviceAddress, memoryAddress);
            }
            return retVal;
        }

        /// <summary>
        /// The lock spans the read, the write and the optional readback.
        /// </summary>
        WriteByteResult IGallalix.WriteByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress, byte value, bool verify)
        {
            WriteByteResult retVal;
            lock (_sendMessageLock)
            {
                retVal = this.WriteByte(deviceAddress, memoryAddress, value, verify);
            }
            return retVal;
        }

        /// <summary>
        /// The lock spans the comparing read and the write, so no other send through this
        /// dispatcher runs between them.
        /// </summary>
        WriteByteResult IGallalix.OverWriteByte(GallalixAddress deviceAddress, GallalixMemoryAddress memoryAddress, byte value, byte previous, bool verify)
        {
            WriteByteResult retVal;
            lock (_sendMessageLock)
            {
                retVal = this.OverWriteByte(deviceAddress, memoryAddress, value, previous, verify);
            }
            return retVal;
        }

        /// <summary>
        /// Registered sinks are looked up by sender address in NotifyGallalixMessage, which also
        /// consults the InvalidAddress and AllAddresses keys.
        /// </summary>
        void IGallalix.RegisterNotificationSink(GallalixAddress address, IGallalixNotify sink)
        {
            lock (_activeSinkList)
            {
                _activeSinkList.Add(address, sink);
            }
        }

        /// <summary>
        /// Removes by sink rather than by address.
        /// </summary>
        void IGallalix.UnregisterNotificationSink(IGallalixNotify sink)
        {
            lock (_activeSinkList)
            {
                _activeSinkList.Remove(sink);
            }
        }

        #endregion


        #region Properties

        #region GatewayRetryCount
        /// <summary>
        /// Settable, but SendMessage resets the limit to 9999 after every send, so a value set here
        /// holds for the next send only.
        /// </summary>
        int IGallalix.GatewayRetryCount
        {
            get
            {
                return _maxGatewayRetryCount;
            }
            set
            {
                _maxGatewayRetryCount = value;
            }
        }
        #endregion
        #region GatewayRetryWaitDelta
        /// <summary>
        /// Step in milliseconds by which the busy-retry pauses grow.
        /// </summary>
        int IGallalix.GatewayRetryWaitDelta
        {
            get
            {
                return _retryWaitDelta;
            }
            set
            {
                _retryWaitDelta = value;
            }
        }
        #endregion
        #region MessageSendDelta
        int IGallalix.MessageSendDelta
        {
            get
            {
                return _messageSendDelta;
            }
            set
            {
                _messageSendDelta = value;
            }
        }
        #endregion
        #region PeekPokeRetryCount
        /// <summary>
        /// Applies to the write exchanges as well as reads, since all three memory operations pass
        /// _maxPeekPokeRetryCount.
        /// </summary>
        int IGallalix.ReadByteRetryCount
        {
            get
            {
                return _maxPeekPokeRetryCount;
            }
            set
            {
                _maxPeekPokeRetryCount = value;
            }
        }
        #endregion
        #region SendMessageRetryCount
        int IGallalix.SendMessageRetryCount
        {
            get
            {
                return _maxMessageRetryCount;
            }
            set
            {
                _maxMessageRetryCount = value;
            }
        }
        #endregion

        #region ReplyWaitTime
        /// <summary>
        /// Milliseconds added to every computed ACK timeout, and the window IsHop uses.
        /// </summary>
        int IGallalix.ReplyWaitTime
        {
            get
            {
                return _maxReplyWaitTime;
            }

            set
            {
                _maxReplyWaitTime = value;
            }
        }
        #endregion


        #region DelayAfterAck

        /// <summary>
        /// Takes effect only after a first reply has been accepted; see CheckSendTime.
        /// </summary>
        int IGallalix.DelayAfterAck
        {
            get
            {
                return _delayAfterAck;
            }
            set
            {
                _delayAfterAck = value;
            }
        }
        #endregion

        #region Diagnostic
        /// <summary>
        /// Diagnostic mode changes hop handling, NAK reactions and reply matching in
        /// SendGallalixMessage and CheckForAck.
        /// </summary>
        bool IGallalix.Diagnostic
        {
            get
            {
                return _diagnostics;
            }
            set
            {
                _diagnostics = value;
            }
        }
        #endregion

        #region FactoryReset
        /// <summary>
        /// While true, sends end after one attempt without waiting for an ACK.
        /// </summary>
        bool IGallalix.FactoryReset
        {
            get
            {
                return _factoryResetMode;
            }
            set
            {
                _factoryResetMode = value;
            }
        }
        #endregion

        #region AutoSaveRestorePoint
        bool IGallalix.AutoSaveRestorePoint
        {
            get
            {
                return _autoSaveRestorePoint;
            }
            set
            {
                _autoSaveRestorePoint = value;
            }
        }
        #endregion
        #region AutoSaveRestorePointInterval
        int IGallalix.AutoSaveRestorePointInterval
        {
            get
            {
                return _autoSaveRestorePointInterval;
            }
            set
            {
                _autoSaveRestorePointInterval = value;
            }
        }
        #endregion
        #region EmailName
        string IGallalix.EmailName
        {
            get
            {
                return _emailName;
            }
            set
            {
                _emailName = value;
            }
        }
        #endregion
        #region EmailAddress
        string IGallalix.EmailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                _emailAddress = value;
            }
        }
        #endregion
        #region EmailLogin
        string IGallalix.EmailLogin
        {
            get
            {
                return _emailLogin;
            }
            set
            {
                _emailLogin = value;
            }
        }
        #endregion
        #region EmailsmtpServer
        string IGallalix.EmailSmtpServer
        {
            get
            {
                return _emailSmtpServer;
            }
            set
            {
                _emailSmtpServer = value;
            }
        }
        #endregion
        #region EmailPort
        int IGallalix.EmailPort
        {
            get
            {
                return _emailPort;
            }
            set
            {
                _emailPort = value;
            }
        }
        #endregion
        #region EmailUseSSL
        bool IGallalix.EmailUseSSL
        {
            get
            {
                return _emailUseSSL;
            }
            set
            {
                _emailUseSSL = value;
            }
        }
        #endregion

        #region EmailDefaultRecipient
        bool IGallalix.EmailDefaultRecipient
        {
            get
            {
                return _emailDefaultRecipient;
            }
            set
            {
                _emailDefaultRecipient = value;
            }
        }
        #endregion



        #endregion


        #region X10

        /// <summary>
        /// Turns a gateway command event into a message. Commands that need no unit code go to
        /// AllUnits of their house code. Unit-coded commands take the unit from the stored address
        /// event, but only if the house codes match and the address came less than 10 seconds
        /// earlier; otherwise the command is dropped without notification.
        /// </summary>
        private void _gateway_OnX10CommandReceived(object sender, X10CommandEventArgs e)
        {
            X10Message message = null;

            if (!e.Command.Command.RequiresUnitCode)
            {
                message = new X10Message(e.Command.HouseCode, X10UnitCodes.AllUnits, e.Command.Command);
            }
            else if (_lastX10Address != null)
            {
                if (e.Command.HouseCode == _lastX10Address.HouseCode
                    && DateTime.Now - _lastX10AddressReceived < _x10DeltaAllowed)
                {
                    message = new X10Message(e.Command.HouseCode, _lastX10Address.UnitCode, e.Command.Command);
                }
            }

            if (message != null)
            {
                NotifyX10Message(message);
            }

            // Cleared whether or not a message was built, so one address event serves at most one
            // command.
            _lastX10Address = null;
        }

        /// <summary>
        /// Keeps the address for the next command event; a newer address replaces an unused older
        /// one.
        /// </summary>
        private void _gateway_OnX10AddressReceived(object sender, X10AddressEventArgs e)
        {
            _lastX10Address = e.Address;
            _lastX10AddressReceived = DateTime.Now;
        }


        #region NotifyX10Message
        /// <summary>
        /// Delivers to the sink for the exact address and to the AllX10Addresses sink; unlike
        /// Gallalix routing, there is no InvalidAddress fallback.
        /// </summary>
        private void NotifyX10Message(X10Message message)
        {
            // get the destination
            IX10Notify sink = GetSinkForAddress(message.Address);
            if (sink != null)
            {
                sink.OnX10Message(message);
            }

            // see if anyone registered to hear all addresses
            IX10Notify sinkAll = GetSinkForAddress(X10Address.AllX10Addresses);
            if (sinkAll != null)
            {
                sinkAll.OnX10Message(message);
            }
        }
        #endregion

        #region GetSinkForAddress
        /// <summary>
        /// Overload for X10 addresses, using the same lock-then-release lookup as the Gallalix
        /// version.
        /// </summary>
        private IX10Notify GetSinkForAddress(X10Address address)
        {
            IX10Notify retVal = null;
            lock (_activeX10SinkList)
            {
                if (_activeX10SinkList.ContainsKey(address))
                {
                    retVal = _activeX10SinkList[address];
                }
            }
            return retVal;
        }
        #endregion

        #region SendX10Message
        /// <summary>
        /// Sends one X10 message with the same pacing and busy-retry as SendMessage, with three
        /// differences: the pause grows by _retryWaitDelta with no 1000 ms cap, _awakeQueued is not
        /// consulted, and exceptions are not caught. Only a Sent status counts as success.
        /// </summary>
        private SendX10Result SendX10Message(X10Message message)
        {
            if (_gateway == null)
            {
                return new SendX10Result(message, false);
            }

            log.DebugFormat("Sending X10 message: {0}", message);

            SendX10Result retVal = null;
            GatewayCommandResult res = GatewayCommandResult.None;

            int tryCount = 0;
            int retryPause = 0;

            CheckSendTime();
            do
            {
                if (tryCount > 0)
                {
                    log.TraceFormat("Gateway was busy, trying again. Try Count:{0}, Pause:{1}", tryCount, retryPause);
                }

                System.Threading.Thread.Sleep(retryPause);

                res = _gateway.SendX10(message.Address, message.Command);

                retryPause += _retryWaitDelta;
                tryCount++;
            } while (res == GatewayCommandResult.GatewayBusy && (tryCount < _maxGatewayRetryCount && _gateway != null));

            if (tryCount >= _maxGatewayRetryCount)
            {
                log.WarnFormat("Gateway was busy, discarding X10 message: {0}", message);
            }

            if (res == GatewayCommandResult.Sent)
            {
                retVal = new SendX10Result(message, true);
            }
            else
            {
                retVal = new SendX10Result(message, false);
            }

            StampSendTime();

            return retVal;
        }
        #endregion

        #region IX10 Members

        /// <summary>
        /// Shares _sendMessageLock with Gallalix sends, so X10 and Gallalix traffic through this
        /// dispatcher never overlap.
        /// </summary>
        SendX10Result IX10.SendX10(X10Message message)
        {
            SendX10Result sendResult;
            lock (_sendMessageLock)
            {
                sendResult = this.SendX10Message(message);
            }
            return sendResult;
        }

        /// <summary>
        /// A sink registered without a filter is stored under AllX10Addresses and so hears every
        /// X10 message.
        /// </summary>
        void IX10.RegisterNotificationSink(IX10Notify sink)
        {
            lock (_activeX10SinkList)
            {
                _activeX10SinkList.Add(X10Address.AllX10Addresses, sink);
            }
        }

        void IX10.RegisterNotificationSink(X10Address addressFilter, IX10Notify sink)
        {
            lock (_activeX10SinkList)
            {
                _activeX10SinkList.Add(addressFilter, sink);
            }
        }

        void IX10.UnregisterNotificationSink(IX10Notify sink)
        {
            lock (_activeX10SinkList)
            {
                _activeX10SinkList.Remove(sink);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
