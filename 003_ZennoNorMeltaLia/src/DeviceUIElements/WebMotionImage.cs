/*
 * Polls a web address for JPEG snapshots, shows the newest one stretched inside an optional
 * rounded frame, and turns presses on arrow and zoom icons drawn on that frame into HTTP command
 * requests. Only one request is out at a time, because the busy flag makes BeginRequest refuse new
 * work. Image requests come from the update timer. A command sent while busy waits in
 * pendingCommandUrl until the next response, image or failure has been handled on the UI thread.
 * Responses arrive on a background callback, which records status and then marshals to the UI
 * thread with BeginInvoke before any event is raised. The abort timer cancels a request that runs
 * too long, and the stop timer delays a stop command after a move.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Text.RegularExpressions;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// User control that owns the request loop, the frame layout and the mouse handling. Nothing is
    /// fetched until Start enables the update timer.
    /// </summary>
    public class WebMotionImage : UserControl
    {
        /// <summary>
        /// Number of bytes asked for on each Read of the response stream. The whole body is
        /// gathered in memory before decoding.
        /// </summary>
        private const int imageDataChunkSize = 16384;
        /// <summary>
        /// Seconds that must pass with failed polls before ShowWaitIcon(false) shows the wait icon
        /// again.
        /// </summary>
        private const int waitIconDelay = 5;             // seconds
        private const int defaultUpdateInterval = 1;     // seconds
        /// <summary>
        /// Converted to milliseconds for abortTimer. A request still outstanding after 30 seconds
        /// is aborted and reported as timed out.
        /// </summary>
        private const int abortTimeout = 30;             // seconds
        /// <summary>
        /// Corner radii of the frame's outer and inner rounded rectangles, used by
        /// AddRoundedRectPath in OnPaint.
        /// </summary>
        private const int outerRectangleRadius = 25;
        private const int innerRectangleRadius = 20;
        /// <summary>
        /// The image is drawn this many pixels past the inner rectangle on each side so that no gap
        /// shows under the frame edge. The zoom icons are moved down by the same amount.
        /// </summary>
        private const int imageInflation = 1;
        private const int zoomButtonPadding = 8;
        private const int moveButtonPadding = 5;

        /// <summary>
        /// The inner rectangle is inset by this on every side. For a 335x272 client area it becomes
        /// (20, 20, 295, 232).
        /// </summary>
        private const int frameThickness = innerRectangleRadius;

        private static readonly Color defaultFrameColor = Color.Blue;

        private static readonly Regex regex = new Regex("^([a-zA-Z]+)://");  // http://msdn.microsoft.com/en-us/library/az24scfc.aspx
        

        private string url;
        /// <summary>
        /// Command addresses may be absolute or relative. Relative ones are resolved against the
        /// root of url when a command is sent. A non-empty value also decides whether that button
        /// exists on the frame.
        /// </summary>
        private string panLeftUrl;
        private string panRightUrl;
        private string tiltUpUrl;
        private string tiltDownUrl;
        private string zoomInUrl;
        private string zoomOutUrl;
        private string stopUrl;

        /// <summary>
        /// Gates every wait and error icon display. When false, failures still raise events but
        /// show nothing.
        /// </summary>
        private bool showStatusInfo = true;

        /// <summary>
        /// True from the moment a request is started until its callback, a start failure or Abort
        /// clears it. While true, BeginRequest returns false without doing anything.
        /// </summary>
        private bool busy;
        /// <summary>
        /// Set by Abort so that a running read loop stops early and no image is built. BeginRequest
        /// clears it again, and so does OnCancelled on the UI thread.
        /// </summary>
        private bool cancel;
        /// <summary>
        /// Set by the failure handler and cleared by a new image or by Abort. While set, the update
        /// timer does not escalate to the wait icon, so the error display stays up.
        /// </summary>
        private bool failed;

        /// <summary>
        /// A single slot: a second command arriving while busy replaces the first one still waiting
        /// here.
        /// </summary>
        private string pendingCommandUrl;
        /// <summary>
        /// Set for every request. Because busy prevents overlap, the callback reads the value that
        /// belongs to its own request: true means a command whose body is not decoded.
        /// </summary>
        private bool ignoreResponse;

        /// <summary>
        /// Icon currently drawn for each button. ResetIconImages puts back the released (Up)
        /// images.
        /// </summary>
        private Image panLeftImage;
        private Image panRightImage;
        private Image tiltUpImage;
        private Image tiltDownImage;
        private Image zoomInImage;
        private Image zoomOutImage;

        /// <summary>
        /// Press state: the pressed button's rectangle, and the images for pointer inside (Down)
        /// and outside (Up) it. activeImage is the one drawn now.
        /// </summary>
        private Image activeImage;
        private Image activeDownImage;
        private Image activeUpImage;

        private Color frameColor = defaultFrameColor;
        private bool frameEnabled = true;
        
        /// <summary>
        /// Hit and draw areas computed by UpdateCameraView. An empty rectangle contains no point,
        /// so an unused button is neither drawn nor clickable.
        /// </summary>
        private Rectangle outerRectangle = Rectangle.Empty;
        private Rectangle innerRectangle = Rectangle.Empty;
        private Rectangle panLeftRectangle = Rectangle.Empty;
        private Rectangle panRightRectangle = Rectangle.Empty;
        private Rectangle tiltUpRectangle = Rectangle.Empty;
        private Rectangle tiltDownRectangle = Rectangle.Empty;
        private Rectangle zoomInRectangle = Rectangle.Empty;
        private Rectangle zoomOutRectangle = Rectangle.Empty;
        private Rectangle toolTipRectangle = Rectangle.Empty;
        private Rectangle activeRectangle = Rectangle.Empty;

        /// <summary>
        /// Measures the time since the last command was sent. StopMoving uses it to decide whether
        /// the stop must be delayed.
        /// </summary>
        private readonly Stopwatch sendCommandStopwatch = new Stopwatch();
        /// <summary>
        /// Runs between failed polls to space out the wait icon. Each new request resets it.
        /// </summary>
        private readonly Stopwatch waitIconStopwatch = new Stopwatch();

        /// <summary>
        /// One credential object shared by every request. It is attached only when the user name or
        /// password is non-empty.
        /// </summary>
        private readonly NetworkCredential credentials = new NetworkCredential();

        /// <summary>
        /// The most recent request. Abort and the abort timer call Abort on it.
        /// </summary>
        private HttpWebRequest request;

        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Raised on the UI thread once LastStatus and LastError have been set.
        /// </summary>
        public event EventHandler WebRequestFailed;
        /// <summary>
        /// Raised on the UI thread after Image holds the new bitmap.
        /// </summary>
        public event EventHandler ImageAvailable;
        /// <summary>
        /// Raised on the UI thread after a command's response arrives. Any waiting command is sent
        /// right after.
        /// </summary>
        public event EventHandler CommandComplete;

        /// <summary>
        /// Timer intervals are given in milliseconds, so one second becomes 1000 and thirty seconds
        /// become 30000. The update timer is not enabled here, so nothing is requested until Start
        /// is called. Double buffering avoids flicker from the frequent full repaints.
        /// </summary>
        public WebMotionImage()
        {
            InitializeComponent();

            ImageStatus = ImageStatus.Unknown;

            updateTimer.Interval = defaultUpdateInterval * 1000;
            abortTimer.Interval = abortTimeout * 1000;

            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Setting a new address clears the picture, normalizes the text and, if the control is
        /// running, starts the first fetch at once.
        /// </summary>
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                // Do nothing if the url has not changed.
                if (value == url || (String.IsNullOrEmpty(value) && (String.IsNullOrEmpty(url))))
                    return;

                // The equality test above runs before trimming, so " x" after "x" still counts as
                // a change and clears the image.
                Clear();  // stop and clear the current image, if any

                // A null value is stored as an empty string.
                url = value != null ? value.Trim() : String.Empty;

                ImageStatus = ImageStatus.Unknown;

                // An empty url indicates that the updating of the image should stop.
                if (String.IsNullOrEmpty(url))
                {
                    // Abort cancels any outstanding request and empties the pending command slot.
                    Abort();

                    // Show no status
                    Clear();

                    return;
                }

                // The url must start with an HTTP scheme.  If no scheme is present, then 
                // default to the HTTP scheme.  If another scheme is present and it is not
                // HTTP (or HTTPS), give an error.
                string protocol = GetProtocol(url);
                if (String.IsNullOrEmpty(protocol))
                {
                    url = "http://" + url;
                }
                else if (!IsHttpUrl(url))
                {
                    // A scheme such as "ftp" is rejected. The null url makes later timer ticks
                    // skip polling until a valid address is set.
                    url = null;

                    Abort();

                    Clear();
                    ShowError("An HTTP address is required.");  // invalid 

                    return;
                }

                // While stopped, the address is only stored. Start performs the first fetch.
                if (!Running)
                    return;

                // Get the first image asynchronously
                if (!String.IsNullOrEmpty(url))
                    ShowWaitIcon(true);
                // If an older request is still busy, BeginRequest refuses. Abort then cancels the
                // old request, and the next timer tick fetches from the new address.
                if (!BeginRequest())
                    Abort();
            }
        }

        /// <summary>
        /// Exposed in seconds but stored in milliseconds, so 2 becomes 2000. A value below 1 gives
        /// an interval that the WinForms Timer rejects with an exception.
        /// </summary>
        [DefaultValue(defaultUpdateInterval)]
        public int UpdateInterval
        {
            get { return updateTimer.Interval / 1000; }
            set { updateTimer.Interval = value * 1000; }
        }

        /// <summary>
        /// Stored in the shared credential and applied from the next request on. It is also
        /// substituted for {UserName} in UserInfoParam.
        /// </summary>
        public string UserName
        {
            get { return credentials.UserName; }
            set { credentials.UserName = value; }
        }

        public string Password
        {
            get { return credentials.Password; }
            set { credentials.Password = value; }
        }

        /// <summary>
        /// Query template appended to the image and command addresses. {UserName} and {Password}
        /// are replaced, and a leading '?' is dropped.
        /// </summary>
        public string UserInfoParam { get; set; }

        /// <summary>
        /// Each command setter trims the value and, if it changed, re-lays out the frame so the
        /// button appears or disappears.
        /// </summary>
        public string PanLeftUrl
        {
            get { return panLeftUrl; }
            set { SetCommandUrl(value, ref panLeftUrl); }
        }

        public string PanRightUrl
        {
            get { return panRightUrl; }
            set { SetCommandUrl(value, ref panRightUrl); }
        }

        public string TiltUpUrl
        {
            get { return tiltUpUrl; }
            set { SetCommandUrl(value, ref tiltUpUrl); }
        }

        public string TiltDownUrl
        {
            get { return tiltDownUrl; }
            set { SetCommandUrl(value, ref tiltDownUrl); }
        }

        public string ZoomInUrl
        {
            get { return zoomInUrl; }
            set { SetCommandUrl(value, ref zoomInUrl); }
        }

        public string ZoomOutUrl
        {
            get { return zoomOutUrl; }
            set { SetCommandUrl(value, ref zoomOutUrl); }
        }

        public string StopUrl
        {
            get { return stopUrl; }
            set { SetCommandUrl(value, ref stopUrl); }
        }

        /// <summary>
        /// Milliseconds that must pass between a move command and its stop. Zero sends the stop as
        /// soon as StopMoving is called.
        /// </summary>
        public int StopDelay { get; set; }

        /// <summary>
        /// Set to Valid or Invalid by the response callback on a background thread, and back to
        /// Unknown when Url changes.
        /// </summary>
        public ImageStatus ImageStatus { get; private set; }

        public Image Image { get; private set; }

        /// <summary>
        /// Written before the request is created, so it names the last attempt even when that
        /// attempt failed.
        /// </summary>
        public Uri LastRequest { get; private set; }

        public string LastError { get; private set; }

        /// <summary>
        /// Written on the callback thread before the UI-thread handlers run.
        /// </summary>
        public WebMotionImageRequestStatus LastStatus { get; private set; }

        /// <summary>
        /// NotFound is recorded when a WebException carries no response. RequestTimeout is recorded
        /// for an aborted request.
        /// </summary>
        public HttpStatusCode LastHttpStatus { get; private set; }

        public string LastContentType { get; private set; }

        /// <summary>
        /// Changing the color only repaints. The layout is not affected.
        /// </summary>
        [DefaultValue(typeof(Color), "Blue")]
        public Color FrameColor
        {
            get
            {
                return frameColor;
            }
            set
            {
                frameColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Turning the frame off empties every button rectangle, so the image then fills the whole
        /// client area and no icons respond.
        /// </summary>
        [DefaultValue(true)]
        public bool FrameEnabled
        {
            get
            {
                return frameEnabled;
            }
            set
            {
                frameEnabled = value;
                UpdateCameraView();
                Invalidate();
            }
        }

        /// <summary>
        /// Hides any icon shown now. Setting it back to true redisplays nothing until the next
        /// status change.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowStatusInfo
        {
            get
            {
                return showStatusInfo;
            }
            set
            {
                showStatusInfo = value;
                HideIcons();
            }
        }

        /// <summary>
        /// Clears the picture, enables polling and fires the first request without waiting for a
        /// tick. The wait icon is shown at once. The result of BeginRequest is ignored here, so a
        /// busy or invalid request just waits for the timer.
        /// </summary>
        public void Start()
        {
            Clear();
            updateTimer.Enabled = true;
            if (!String.IsNullOrEmpty(url))
                ShowWaitIcon(true);
            BeginRequest();
        }

        /// <summary>
        /// Disabling the timer first stops new polls, then Abort cancels the one in flight.
        /// </summary>
        public void Stop()
        {
            updateTimer.Enabled = false;
            Abort();
        }

        public bool Running
        {
            get { return updateTimer.Enabled; }
        }

        /// <summary>
        /// Removes only the picture and icons. A running request keeps going, and the next image
        /// replaces the blank.
        /// </summary>
        public void Clear()
        {
            Image = null;
            HideIcons();
            Invalidate();
        }

        /// <summary>
        /// Returns the full command address, or null when the argument is empty or cannot be
        /// resolved. In that case nothing is sent. The stopwatch restarts even when the command is
        /// only queued.
        /// </summary>
        public string SendCommand(string url)
        {
            // Add the query params if needed.
            string commandUrl = GetCommandUrl(url);
            if (commandUrl != null)
            {
                // Cannot send a request until the current request is finished.
                if (!BeginRequest(commandUrl, isCommand: true))
                    pendingCommandUrl = commandUrl;

                // To allow for accurate StopMoving timing
                sendCommandStopwatch.Reset();
                sendCommandStopwatch.Start();
            }
            return commandUrl;
        }

        public string PanLeft()
        {
            return SendCommand(panLeftUrl);
        }

        public string PanRight()
        {
            return SendCommand(panRightUrl);
        }

        public string TiltUp()
        {
            return SendCommand(tiltUpUrl);
        }

        public string TiltDown()
        {
            return SendCommand(tiltDownUrl);
        }

        public string ZoomIn()
        {
            return SendCommand(zoomInUrl);
        }

        public string ZoomOut()
        {
            return SendCommand(zoomOutUrl);
        }

        /// <summary>
        /// Sends the stop address now or after the rest of StopDelay. In both cases it returns the
        /// address that is or will be used.
        /// </summary>
        public string StopMoving()
        {
            string result;

            // Discrete command and continuous command support.
            if (StopDelay == 0 || (sendCommandStopwatch.IsRunning && sendCommandStopwatch.ElapsedMilliseconds >= StopDelay))
            {
                // Discrete command support
                result = SendCommand(stopUrl);
            }
            else
            {
                // Continuous command support
                stopTimer.Interval = StopDelay - (int)sendCommandStopwatch.ElapsedMilliseconds;
                // The address is returned now even though stopTimer_Tick sends it later.
                stopTimer.Enabled = true;
                result = GetCommandUrl(stopUrl);
            }

            // To allow for accurate StopMoving timing
            sendCommandStopwatch.Reset();

            return result;
        }

        /// <summary>
        /// Clears the picture before showing the message, so the error never overlays a stale
        /// image.
        /// </summary>
        public void ShowError(string message)
        {
            Clear();
            ShowErrorIcon(message);
        }

        // Gets a URL pointing to a specified path relative to the current url,
        // or null if the URL is not known (because, for example, it is not valid).
        // The result will not contain any user info.
        public string GetFullPathUrl(string path)
        {
            Uri uri;
            return TryGetFullPathUri(path, out uri) ? uri.AbsoluteUri : null;
        }

        // Gets a URL pointing to the root of the current url, or null if the URL is
        // not known (because, for example, it is not valid).
        // The result will not contain any user info.
        public string GetRootUrl()
        {
            Uri uri;
            // SchemeAndServer keeps the scheme, host and any non-default port, and drops the path,
            // query and user info.
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.GetComponents(UriComponents.SchemeAndServer, UriFormat.SafeUnescaped) : null;
        }

        // Gets a host display name that includes port information if necessary.
        // Returns null if the URL is not known (because, for example, it is not
        // valid).  The result will not contain any user information.
        public string GetHostDisplayName()
        {
            Uri uri;
            // Port 80 gives just "host", while port 8080 gives "host:8080".
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                ? uri.GetComponents(uri.Port == 80 ? (UriComponents.Host) : (UriComponents.Host | UriComponents.Port), UriFormat.SafeUnescaped)
                : null;
        }

        /// <summary>
        /// The match is exact apart from case, so a value with parameters appended such as
        /// "image/jpeg; q=1" does not count as valid.
        /// </summary>
        public bool IsValidContentType(string contentType)
        {
            return String.Equals(contentType, "image/jpeg", StringComparison.InvariantCultureIgnoreCase);  // camera snapshot images
        }

        /// <summary>
        /// Image requests add the expanded UserInfoParam to the main address. Command addresses
        /// already carry it from GetCommandUrl.
        /// </summary>
        private bool BeginRequest()
        {
            // Update the main URL and ignore any response.
            string mainUrl = url;

            // Add the query params if needed.
            if (!string.IsNullOrEmpty(UserInfoParam))
                mainUrl = GetExpandedUserInfo(url, UserInfoParam, UserName, Password);

            return BeginRequest(mainUrl, isCommand: false);
        }

        /// <summary>
        /// Returns false with no side effect for an empty, non-HTTP or busy request. An unparsable
        /// address also raises the failure path. True means a response callback is now pending.
        /// </summary>
        private bool BeginRequest(string requestUrl, bool isCommand)
        {
            // Ignore null or empty URLs.
            if (String.IsNullOrEmpty(requestUrl))
                return false;

            // The URL must start with an HTTP scheme.
            if (!IsHttpUrl(requestUrl))
                return false;

            // Cannot send a request until the current request is finished.
            if (busy)
                return false;

            Uri uri;
            if (!Uri.TryCreate(requestUrl, UriKind.Absolute, out uri))
            {
                OnWebRequestFailed(WebMotionImageRequestStatus.InvalidUri, "The requested URL is invalid.");
                return false;
            }

            LastRequest = uri;
            try
            {
                // The HTTP scheme was checked above, so WebRequest.Create yields an
                // HttpWebRequest.
                request = WebRequest.Create(uri) as HttpWebRequest;
                request.KeepAlive = true;
                request.Connection = "keepalive";

                // User/password credentials if available
                if (!String.IsNullOrEmpty(credentials.UserName) || !String.IsNullOrEmpty(credentials.Password))
                    request.Credentials = credentials;
                else
                    request.Credentials = null;

                // These flags must be set before BeginGetResponse, because the callback can run on
                // another thread before that call returns.
                busy = true;
                cancel = false;
                // If no response handler disables it first, the timer fires after abortTimeout and
                // aborts the request. The callback then reports TimedOut.
                abortTimer.Enabled = true;

                this.ignoreResponse = isCommand;

                // Reset the wait icon timing.
                waitIconStopwatch.Reset();

                // Asynchronously get the response, begun outside the window's synchronization
                // context: under Mono the request's own work goes on in the context it was begun
                // in, and once the window has closed a post there ends the program before it saves.
                SynchronizationContext context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    request.BeginGetResponse(new AsyncCallback(ResponseAsyncCallback), request);
                }
                finally
                {
                    // Restoring in finally leaves the caller's context unchanged even if
                    // BeginGetResponse throws.
                    SynchronizationContext.SetSynchronizationContext(context);
                }
            }
            catch (WebException e)
            {
                OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, e.Message);
                busy = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It may touch only fields and status properties directly.
        /// UI work goes through the On* methods, which marshal with BeginInvoke.
        /// </summary>
        private void ResponseAsyncCallback(IAsyncResult result)
        {
            // The request travels as AsyncState rather than through the field, because Abort may
            // already have set the field to null.
            if (!(result.AsyncState is HttpWebRequest))
                return;
            
            var request = (HttpWebRequest)result.AsyncState;
            Image image = null;

            try
            {
                using (var response = request.EndGetResponse(result) as HttpWebResponse)
                {
                    LastContentType = response.ContentType;
                    LastHttpStatus = response.StatusCode;

                    // Command responses skip content checks and decoding, and count only as
                    // success.
                    if (!this.ignoreResponse)
                    {
                        if (IsValidContentType(response.ContentType))
                        {
                            ImageStatus = ImageStatus.Valid;
                            using (var stream = response.GetResponseStream())
                            using (var buffer = new MemoryStream())
                            {
                                // Get the binary image data from the stream.
                                byte[] data = new byte[imageDataChunkSize];
                                // Reads chunks of up to imageDataChunkSize bytes until the stream
                                // ends. The loop quits early once Abort sets cancel.
                                int n = stream.Read(data, 0, imageDataChunkSize);
                                while (n > 0 && !cancel)
                                {
                                    buffer.Write(data, 0, n);
                                    n = stream.Read(data, 0, imageDataChunkSize);
                                }

                                stream.Close();
                                response.Close();

                                // Convert the binary into into an image and display it.
                                if (!cancel)
                                {
                                    try
                                    {
                                        // Rewinds the buffer, since the reads left its position at
                                        // the end of the data.
                                        buffer.Position = 0;
                                        // Copying into a new Bitmap detaches the image from the
                                        // MemoryStream, which is closed right after. Invalid data
                                        // makes the Bitmap constructor throw, and the outer
                                        // ArgumentException handler reports it.
                                        using (var decoded = new Bitmap(buffer))
                                            image = new Bitmap(decoded);
                                    }
                                    catch (OutOfMemoryException ex)
                                    {
                                        image = null;
                                        OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, ex.Message);
                                    }
                                }

                                buffer.Close();
                            }

                            // Cleared before the UI-thread handlers run, so a waiting command can
                            // start from OnImageAvailable.
                            busy = false;
                        }
                        else
                        {
                            busy = false;
                            // The response is discarded without reading its body. Its content type
                            // stays in LastContentType.
                            ImageStatus = ImageStatus.Invalid;
                            OnWebRequestFailed(WebMotionImageRequestStatus.InvalidContent, "The requested web resource is not a JPEG image.");
                        }
                    }
                    else
                    {
                        busy = false;
                        // Marks success for the command and stops the abort timer. The image and
                        // icons are left as they are.
                        OnWebRequestSucceeded();  // update the status icon
                        OnCommandComplete();  // report the change
                    }
                }
            }
            catch (WebException e)
            {
                // Covers HTTP error statuses, connection failures and aborted requests.
                busy = false;

                using (var response = e.Response as HttpWebResponse)
                {
                    // With no response available, NotFound is recorded as the status.
                    LastHttpStatus = response != null ? response.StatusCode : HttpStatusCode.NotFound;

                    // Both the abort timer and Abort end a request with RequestCanceled, so both
                    // are reported as a timeout.
                    if (e.Status == WebExceptionStatus.RequestCanceled)
                    {
                        OnWebRequestFailed(WebMotionImageRequestStatus.TimedOut, "The web request timed out.");
                        LastHttpStatus = HttpStatusCode.RequestTimeout;
                    }
                    else if (response != null)
                    {
                        switch (response.StatusCode)
                        {
                            case HttpStatusCode.NotFound:
                                OnWebRequestFailed(WebMotionImageRequestStatus.NotFound, e.Message);
                                break;

                            // 401 and 403 are both reported as Unauthorized.
                            case HttpStatusCode.Unauthorized:
                            case HttpStatusCode.Forbidden:
                                OnWebRequestFailed(WebMotionImageRequestStatus.Unauthorized, e.Message);
                                break;

                            default:
                                OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, e.Message);
                                break;
                        }
                    }
                    else
                    {
                        OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, e.Message);
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                busy = false;
                OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, ex.Message);
            }
            catch (ArgumentException ex)
            {
                busy = false;
                OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, ex.Message);
            }
            catch (Exception ex)
            {
                // With a debugger attached, unexpected exceptions propagate so that they stop in
                // the debugger. Otherwise they are reported like any other failure.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                busy = false;
                OnWebRequestFailed(WebMotionImageRequestStatus.GeneralError, ex.Message);
            }

            // An image exists only when a JPEG response was read completely, not cancelled and
            // decoded without error.
            if (image != null)
            {
                OnWebRequestSucceeded();
                OnImageAvailable(image);
            }

            // Lets the UI thread stop the abort timer and clear cancel after an aborted read.
            if (cancel)
                OnCancelled();
        }

        /// <summary>
        /// Cancels the request in flight and clears every queued or timed action.
        /// </summary>
        private void Abort()
        {
            // Abort any pending requests.
            if (abortTimer.Enabled)
                request.Abort();
            abortTimer.Enabled = false;
            stopTimer.Enabled = false;
            busy = false;
            // If no request is pending, cancel stays true until the next BeginRequest clears it.
            cancel = true;
            failed = false;

            pendingCommandUrl = null;

            request = null;

            // Blocks the calling thread, normally the UI thread, for 100 ms.
            Thread.Sleep(100);  // Wait for any async requests to be aborted
        }

        /// <summary>
        /// immediate = true shows the icon at once. With false, the first call only starts the
        /// stopwatch, and the icon appears on the first call after waitIconDelay seconds. Reset
        /// then spaces the next appearance by another delay.
        /// </summary>
        private void ShowWaitIcon(bool immediate)
        {
            // Show a wait icon asynchronously if at least 5 seconds
            // have elapsed since the last good image or the wait icon
            // was last shown.
            if (showStatusInfo)
            {
                if (!immediate)
                {
                    if (!waitIconStopwatch.IsRunning)
                        waitIconStopwatch.Start();
                    if (waitIconStopwatch.Elapsed.Seconds < waitIconDelay)
                        return;
                }
                 
                HideIcons();
                waitIconStopwatch.Reset();

                CenterControl(waitPictureBox);
                waitPictureBox.Visible = true;
            }
        }

        private void ShowErrorIcon()
        {
            ShowErrorIcon(LastError);
        }

        /// <summary>
        /// Places the error icon in the center and the message just under it. The label spans the
        /// width inside the frame.
        /// </summary>
        private void ShowErrorIcon(string message)
        {
            if (showStatusInfo)
            {
                HideIcons();

                CenterControl(errorPictureBox);
                errorPictureBox.Visible = true;

                // With the frame on, 21 pixels are taken from each side: a 335-pixel client area
                // gives a 293-pixel label.
                errorLabel.Width = ClientSize.Width - (frameEnabled ? (innerRectangleRadius + 1) * 2: 0);
                CenterControl(errorLabel);
                errorLabel.Top = errorPictureBox.Top + errorPictureBox.Height;
                errorLabel.Text = message;
                errorLabel.Visible = true;
            }
        }

        private void HideIcons()
        {
            errorPictureBox.Visible = false;
            waitPictureBox.Visible = false;
            errorLabel.Visible = false;
        }

        /// <summary>
        /// Centers the control in the client area by integer division. A 32x32 icon in 335x272
        /// lands at (151, 120).
        /// </summary>
        private void CenterControl(Control control)
        {
            control.Left = (ClientSize.Width - control.Width) / 2;
            control.Top = (ClientSize.Height - control.Height) / 2;
        }
        
        /// <summary>
        /// Called after every image, failure or command completion on the UI thread. If the request
        /// is still refused, for example while busy, the command stays queued.
        /// </summary>
        private void SendPendingCommand()
        {
            if (String.IsNullOrEmpty(pendingCommandUrl))
                return;

            if (BeginRequest(pendingCommandUrl, isCommand:true))
                pendingCommandUrl = null;
        }

        /// <summary>
        /// Writes the trimmed value through ref into the matching field. A null value stays null.
        /// </summary>
        private void SetCommandUrl(string newValue, ref string value)
        {
            // Do nothing if the url has not changed.
            if (value == newValue || (String.IsNullOrEmpty(value) && (String.IsNullOrEmpty(newValue))))
                return;

            newValue = newValue != null ? newValue.Trim() : newValue;
            // The comparison after trimming catches values that differ only by surrounding spaces
            // from the stored one.
            if (!String.Equals(value, newValue))
            {
                value = newValue;
                UpdateCameraView();
                Invalidate();
            }
        }

        /// <summary>
        /// Fails when url has no absolute form. An absolute path argument replaces the root, and a
        /// full absolute address ignores it.
        /// </summary>
        private bool TryGetFullPathUri(string path, out Uri uri)
        {
            uri = null;
            
            // Get the URL root.
            Uri root;
            if (!Uri.TryCreate(GetRootUrl(), UriKind.Absolute, out root))
                return false;

            // Append the path to the root.
            if (!Uri.TryCreate(root, path, out uri))
                return false;

            return true;
        }

        // Gets the protocol portion of a URL (e.g. "http" in http://msdn.microsoft.com/library/),
        // or null in the case of any error.
        private static string GetProtocol(string url)
        {
            var match = regex.Match(url);
            return match.Groups.Count >= 2 ? match.Groups[1].Value : null;
        }

        // Determines if a url is an HTTP url.
        // The url must be a non-empty string with an HTTP scheme.
        private static bool IsHttpUrl(string url)
        {
            string protocol = GetProtocol(url);
            return String.Equals(protocol, "http", StringComparison.InvariantCultureIgnoreCase) 
                || String.Equals(protocol, "https", StringComparison.InvariantCultureIgnoreCase);
        }

        // Gets the query params to add to a URL, given some extra param info, the
        // username and password.
        private static string GetExpandedUserInfo(string path, string userInfoParam, string userName, string password)
        {
            if (!String.IsNullOrEmpty(userInfoParam))
            {
                // Expand any user info params.
                if (userInfoParam.StartsWith("?"))
                    userInfoParam = userInfoParam.TrimStart('?');
                userInfoParam = userInfoParam.Replace("{UserName}", userName);
                userInfoParam = userInfoParam.Replace("{Password}", password);

                // Add the query params.
                path = path + (path.IndexOf('?') < 0 ? '?' : '&') + userInfoParam;
            }
            return path;
        }

        // Gets an absolute URL, relative to the current url if necessary,
        // that points to a specified path.  If the url is an empty string
        // or null, returns null.  Never adds any user info to the result.
        private string GetAbsoluteUrl(string url)
        {
            // Nothing to do if the url is null or just whitespace.
            if (url == null || String.IsNullOrEmpty(url.Trim()))
                return null;

            // Validate the URL syntax.
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                return null;

            // Make the URL an absolute path.
            if (!uri.IsAbsoluteUri && !TryGetFullPathUri(url, out uri))
                return null;

            return uri.AbsoluteUri;
        }

        // Gets an absolute URL with the query params if needed:
        // absolute path + "?" or "&" + UserInfoParam with {UserName} and {Password} replaced
        private string GetCommandUrl(string url)
        {
            string command = GetAbsoluteUrl(url);
            if (command != null && !String.IsNullOrEmpty(UserInfoParam))
                command = GetExpandedUserInfo(command, UserInfoParam, UserName, Password);
            return command;
        }

        /// <summary>
        /// Each tick tries a new image request. A refusal, usually because the previous request is
        /// still running, counts toward the wait icon unless the control is already showing a
        /// failure.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // Show a wait icon if a request cannot be made and the system has 
            // been in a failed state for the past 5 seconds.
            if (!String.IsNullOrEmpty(url) && !BeginRequest() && !failed)
                ShowWaitIcon(false);
        }

        private void abortTimer_Tick(object sender, EventArgs e)
        {
            // Aborting makes the pending callback run with RequestCanceled, which is reported as a
            // timeout.
            request.Abort();
        }

        private void stopTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the delayed stop is sent only once.
            stopTimer.Enabled = false;
            SendCommand(stopUrl);
        }

        /// <summary>
        /// Re-enters itself on the UI thread when called from the response callback.
        /// </summary>
        private void OnCommandComplete()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(OnCommandComplete));
                return;
            }

            if (CommandComplete != null)
                CommandComplete(this, EventArgs.Empty);
            SendPendingCommand();
        }

        // Called from non-UI threads.
        private void OnImageAvailable(Image image)
        {
            // It is important to set the Image property here, before the Invalidate
            // method is called by OnImageAvailable().  Otherwise, there is a race 
            // condition  with the UI thread that can result in a swap between the 
            // current and previous images.
            Image = image;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(OnImageAvailable));
                return;
            }

            OnImageAvailable();
        }

        // Called from the UI thread.
        private void OnImageAvailable()
        {
            abortTimer.Enabled = false;
            failed = false;
            HideIcons();
            if (ImageAvailable != null)
                ImageAvailable(this, EventArgs.Empty);
            SendPendingCommand();
            Invalidate();
        }

        // May be called from a background thread.
        private void OnWebRequestFailed(WebMotionImageRequestStatus status, string message)
        {
            LastStatus = status;
            LastError = message;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(OnWebRequestFailed));
                return;
            }

            OnWebRequestFailed();
        }

        // Called from the UI thread.
        private void OnWebRequestFailed()
        {
            abortTimer.Enabled = false;
            ShowErrorIcon();
            waitPictureBox.Visible = false;

            failed = true;
            if (WebRequestFailed != null)
                WebRequestFailed(this, EventArgs.Empty);

            SendPendingCommand();
        }

        /// <summary>
        /// Runs on the callback thread and touches no controls. Hiding icons is left to the image
        /// path.
        /// </summary>
        private void OnWebRequestSucceeded()
        {
            LastStatus = WebMotionImageRequestStatus.Success;
            LastError = String.Empty;

            abortTimer.Enabled = false;
        }

        /// <summary>
        /// Runs on the UI thread and clears cancel after an aborted read has finished.
        /// </summary>
        private void OnCancelled()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(OnCancelled));
                return;
            }
            
            abortTimer.Enabled = false;
            cancel = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Turning status display off first lets any failure handler still queued through
            // BeginInvoke skip the icon and label updates.
            showStatusInfo = false;
            Stop();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recomputes all frame geometry from the client size. Everything is emptied first, so with
        /// the frame off no button is drawn or hit.
        /// </summary>
        private void UpdateCameraView()
        {
            outerRectangle = Rectangle.Empty;
            innerRectangle = Rectangle.Empty;
            panLeftRectangle = Rectangle.Empty;
            panRightRectangle = Rectangle.Empty;
            tiltUpRectangle = Rectangle.Empty;
            tiltDownRectangle = Rectangle.Empty;
            zoomInRectangle = Rectangle.Empty;
            zoomOutRectangle = Rectangle.Empty;
            toolTipRectangle = Rectangle.Empty;
            
            if (frameEnabled)
            {
                outerRectangle = this.ClientRectangle;
                
                // Shrinking by frameThickness on each side leaves the ring between the outer and
                // inner rectangles for the frame.
                innerRectangle = outerRectangle;
                innerRectangle.Inflate(-frameThickness, -frameThickness);
                innerRectangle.Location.Offset(frameThickness, frameThickness);

                if (!String.IsNullOrEmpty(panLeftUrl))
                {
                    Size iconSize = panLeftUpPictureBox.Image.Size;
                    // The pan-left icon sits on the left edge, centered vertically. A 21x37 icon
                    // in a 272-pixel-high area goes to y = (272 - 37) / 2 = 117.
                    panLeftRectangle = new Rectangle(new Point(outerRectangle.Left, (outerRectangle.Height - iconSize.Height) / 2), iconSize);
                }

                if (!String.IsNullOrEmpty(panRightUrl))
                {
                    Size iconSize = panRightUpPictureBox.Image.Size;
                    panRightRectangle = new Rectangle(new Point(outerRectangle.Right - iconSize.Width, (outerRectangle.Height - iconSize.Height) / 2), iconSize);
                }
                
                if (!String.IsNullOrEmpty(tiltUpUrl))
                {
                    Size iconSize = tiltUpUpPictureBox.Image.Size;
                    // The tilt-up icon is centered horizontally on the top edge, and tilt-down on
                    // the bottom edge.
                    tiltUpRectangle = new Rectangle(new Point((outerRectangle.Width - iconSize.Width) / 2, outerRectangle.Top), iconSize);
                }

                if (!String.IsNullOrEmpty(tiltDownUrl))
                {
                    Size iconSize = tiltDownUpPictureBox.Image.Size;
                    tiltDownRectangle = new Rectangle(new Point((outerRectangle.Width - iconSize.Width) / 2, outerRectangle.Bottom - iconSize.Height), iconSize);
                }
                
                Size zoomIconSize = zoomInUpPictureBox.Image.Size;

                // Zoom-out sits left of the bottom-right corner arc. With width 335 and a 21-pixel
                // icon, x = 335 - 25 - 21 - 8 = 281.
                int zoomOutIconX = outerRectangle.Right - outerRectangleRadius - zoomIconSize.Width - zoomButtonPadding;
                
                if (!String.IsNullOrEmpty(zoomOutUrl))
                {
                    // The y coordinate is bottom - 20 + 1, so in a 272-pixel-high area it is 253,
                    // inside the bottom band of the frame.
                    zoomOutRectangle = new Rectangle(new Point(zoomOutIconX, outerRectangle.Bottom - frameThickness + imageInflation), zoomIconSize);
                }

                if (!String.IsNullOrEmpty(zoomInUrl))
                {
                    // Zoom-in is placed one icon and one padding further left: 281 - 21 - 8 = 252.
                    int zoomInIconX = zoomOutIconX - zoomIconSize.Width - zoomButtonPadding; 
                    zoomInRectangle = new Rectangle(new Point(zoomInIconX, outerRectangle.Bottom - frameThickness + imageInflation), zoomIconSize);
                }

                // Also drops any press in progress, since the old rectangles no longer apply.
                ResetIconImages();
            }
        }

        /// <summary>
        /// Restores every button's released image and clears the press state, so DrawIcon no longer
        /// sees an active button.
        /// </summary>
        private void ResetIconImages()
        {
            panLeftImage = this.panLeftUpPictureBox.Image;
            panRightImage = this.panRightUpPictureBox.Image;
            tiltUpImage = this.tiltUpUpPictureBox.Image;
            tiltDownImage = this.tiltDownUpPictureBox.Image;
            zoomInImage = this.zoomInUpPictureBox.Image;
            zoomOutImage = this.zoomOutUpPictureBox.Image;
            activeImage = null;
            activeRectangle = Rectangle.Empty;
            activeDownImage = null;
            activeUpImage = null;
        }
        
        /// <summary>
        /// While a button is held, shows its Down image when the pointer is inside it and its Up
        /// image when outside. Only that rectangle is repainted.
        /// </summary>
        private void UpdateActiveIcon(Point mouseLocation)
        {
            // Change the images when mouse buttons are depressed.
            if (!activeRectangle.IsEmpty)
            {
                Image newActiveImage = activeRectangle.Contains(mouseLocation) ? activeDownImage : activeUpImage;
                if (activeImage != newActiveImage)
                {
                    activeImage = newActiveImage;
                    Invalidate(activeRectangle);
                }
            }
        }

        /// <summary>
        /// Adds the four corner arcs clockwise from the top left. GraphicsPath joins consecutive
        /// arcs with straight edges, and CloseFigure finishes the shape. A radius of 25 uses 50x50
        /// arc boxes.
        /// </summary>
        private static void AddRoundedRectPath(GraphicsPath path, Rectangle rect, int radius)
        {
            int diameter = 2 * radius;
            Rectangle r = new Rectangle(rect.Location, new Size(diameter, diameter));

            // top left arc  
            path.AddArc(r, 180, 90);

            // top right arc  
            r.X = rect.Right - diameter;
            path.AddArc(r, 270, 90);

            // bottom right arc 
            r.Y = rect.Bottom - diameter;
            path.AddArc(r, 0, 90);

            // bottom left arc
            r.X = rect.Left;
            path.AddArc(r, 90, 90);
            path.CloseFigure();
        }

        /// <summary>
        /// Returns whether the pointer is inside the rectangle and manages the single shared
        /// tooltip. The tooltip is shown once on entry, only while no button is pressed, and hidden
        /// when the pointer leaves the rectangle that owns it.
        /// </summary>
        private bool IsMouseOverRectangle(Point mouseLocation, Rectangle targetRectangle, string text)
        {
            if (targetRectangle.Contains(mouseLocation))
            {
                // Update the tooltip if not already displaying it and no mouse button is pressed
                if (!toolTipRectangle.Equals(targetRectangle) && activeRectangle.IsEmpty)
                {
                    mouseLocation.Offset(0, 20);  // show the tooltip under the mouse pointer
                    toolTip.Show(text, this, mouseLocation);
                    toolTipRectangle = targetRectangle;
                }
                return true;
            }

            // Clear the tool tip
            if (toolTipRectangle.Equals(targetRectangle))
            {
                toolTip.Hide(this);
                toolTipRectangle = Rectangle.Empty;
            }

            return false;
        }

        /// <summary>
        /// Button positions depend on the client size, so the frame layout is rebuilt on every
        /// resize.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            UpdateCameraView();
            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Any mouse button pressed over a button area records the press images and sends that
        /// button's command. Only the first match in this order is used.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (panLeftRectangle.Contains(e.Location))
            {
                activeImage = panLeftImage;
                activeRectangle = panLeftRectangle;
                activeDownImage = panLeftDownPictureBox.Image;
                activeUpImage = panLeftUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                PanLeft();
            }
            else if (panRightRectangle.Contains(e.Location))
            {
                activeImage = panRightImage;
                activeRectangle = panRightRectangle;
                activeDownImage = panRightDownPictureBox.Image;
                activeUpImage = panRightUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                PanRight();
            }
            else if (tiltUpRectangle.Contains(e.Location))
            {
                activeImage = tiltUpImage;
                activeRectangle = tiltUpRectangle;
                activeDownImage = tiltUpDownPictureBox.Image;
                activeUpImage = tiltUpUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                TiltUp();
            }
            else if (tiltDownRectangle.Contains(e.Location))
            {
                activeImage = tiltDownImage;
                activeRectangle = tiltDownRectangle;
                activeDownImage = tiltDownDownPictureBox.Image;
                activeUpImage = tiltDownUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                this.TiltDown();
            }
            else if (zoomInRectangle.Contains(e.Location))
            {
                activeImage = zoomInImage;
                activeRectangle = zoomInRectangle;
                activeDownImage = zoomInDownPictureBox.Image;
                activeUpImage = zoomInUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                ZoomIn();
            }
            else if (zoomOutRectangle.Contains(e.Location))
            {
                activeImage = zoomOutImage;
                activeRectangle = zoomOutRectangle;
                activeDownImage = zoomOutDownPictureBox.Image;
                activeUpImage = zoomOutUpPictureBox.Image;
                UpdateActiveIcon(e.Location);
                ZoomOut();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The || chain stops at the first hit. The tooltip of a button that was left is
            // cleared only when a later call in the chain reaches its rectangle.
            if (IsMouseOverRectangle(e.Location, panLeftRectangle, "Pan Left") ||
                IsMouseOverRectangle(e.Location, panRightRectangle, "Pan Right") ||
                IsMouseOverRectangle(e.Location, tiltUpRectangle, "Tilt Up") ||
                IsMouseOverRectangle(e.Location, tiltDownRectangle, "Tilt Down") ||
                IsMouseOverRectangle(e.Location, zoomInRectangle, "Zoom In") ||
                IsMouseOverRectangle(e.Location, zoomOutRectangle, "Zoom Out"))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            // Change the images when mouse buttons are depressed.
            UpdateActiveIcon(e.Location);
            
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Every release calls StopMoving, even one outside a button. With no StopUrl,
        /// GetCommandUrl returns null and nothing is sent.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Change back the images
            ResetIconImages();
            Invalidate();
        
            StopMoving();

            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            toolTip.Hide(this);
            toolTipRectangle = Rectangle.Empty;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Draws the image first, then the frame ring over its edges, then the icons on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            SmoothingMode oldSmoothingMode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            if (Image != null)
            {
                // Extend the image outer border by one pixel to cover the area between images.
                Rectangle destRectangle;
                if (!innerRectangle.IsEmpty)
                {
                    // The image is stretched to the inner rectangle plus one pixel on each side,
                    // with no regard for its aspect ratio.
                    destRectangle = innerRectangle;
                    destRectangle.Inflate(imageInflation, imageInflation);
                }
                else
                {
                    destRectangle = this.ClientRectangle;
                }
                e.Graphics.DrawImage(Image, destRectangle);
            }

            if (frameEnabled)
            {
                if (!outerRectangle.IsEmpty && !innerRectangle.IsEmpty)
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // Both rounded rectangles are added as separate figures of one path. The
                        // default alternate fill mode leaves the inner area unfilled, so only the
                        // ring is painted.
                        AddRoundedRectPath(path, outerRectangle, outerRectangleRadius);
                        AddRoundedRectPath(path, innerRectangle, innerRectangleRadius);
                        using (Brush brush = new SolidBrush(frameColor))
                        {
                            e.Graphics.FillPath(brush, path);
                        }   
                    }
                }

                // Each icon is drawn only when its address is set and its rectangle was laid out.
                if (!String.IsNullOrEmpty(panLeftUrl) && !panLeftRectangle.IsEmpty)
                    DrawIcon(e.Graphics, panLeftImage, panLeftRectangle);
                if (!String.IsNullOrEmpty(panRightUrl) && !panRightRectangle.IsEmpty)
                    DrawIcon(e.Graphics, panRightImage, panRightRectangle);
                if (!String.IsNullOrEmpty(tiltUpUrl) && !tiltUpRectangle.IsEmpty)
                    DrawIcon(e.Graphics, tiltUpImage, tiltUpRectangle);
                if (!String.IsNullOrEmpty(tiltDownUrl) && !tiltDownRectangle.IsEmpty)
                    DrawIcon(e.Graphics, tiltDownImage, tiltDownRectangle);
                if (!String.IsNullOrEmpty(zoomInUrl) && !zoomInRectangle.IsEmpty)
                    DrawIcon(e.Graphics, zoomInImage, zoomInRectangle);
                if (!String.IsNullOrEmpty(zoomOutUrl) && !zoomOutRectangle.IsEmpty)
                    DrawIcon(e.Graphics, zoomOutImage, zoomOutRectangle);
            }

            e.Graphics.SmoothingMode = oldSmoothingMode;

            base.OnPaint(e);
        }

        /// <summary>
        /// Compares rectangles by value: the button whose rectangle matches activeRectangle shows
        /// the press image instead of its own.
        /// </summary>
        private void DrawIcon(Graphics g, Image image, Rectangle r)
        {
            if (r == activeRectangle)
                g.DrawImage(activeImage, r);
            else
                g.DrawImage(image, r);
        }

        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Hidden holders for the error and wait icons. They become visible only through
        /// ShowErrorIcon and ShowWaitIcon.
        /// </summary>
        private PictureBox errorPictureBox;
        private PictureBox waitPictureBox;
        private Label errorLabel;
        /// <summary>
        /// Update polls, abort times out the request in flight, and stop sends a delayed stop
        /// command. All three tick on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer updateTimer;
        private System.Windows.Forms.Timer abortTimer;
        private System.Windows.Forms.Timer stopTimer;
        /// <summary>
        /// These picture boxes stay hidden and only hold the Up and Down images. UpdateCameraView
        /// reads the Up images' sizes to size the button rectangles.
        /// </summary>
        private PictureBox panLeftUpPictureBox;
        private PictureBox panLeftDownPictureBox;
        private PictureBox panRightDownPictureBox;
        private PictureBox panRightUpPictureBox;
        private PictureBox tiltUpUpPictureBox;
        private PictureBox tiltUpDownPictureBox;
        private PictureBox tiltDownUpPictureBox;
        private PictureBox tiltDownDownPictureBox;
        private PictureBox zoomInUpPictureBox;
        private PictureBox zoomInDownPictureBox;
        private PictureBox zoomOutUpPictureBox;
        private PictureBox zoomOutDownPictureBox;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebMotionImage));
            this.errorPictureBox = new System.Windows.Forms.PictureBox();
            this.waitPictureBox = new System.Windows.Forms.PictureBox();
            this.errorLabel = new System.Windows.Forms.Label();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.abortTimer = new System.Windows.Forms.Timer(this.components);
            this.stopTimer = new System.Windows.Forms.Timer(this.components);
            this.panLeftUpPictureBox = new System.Windows.Forms.PictureBox();
            this.panLeftDownPictureBox = new System.Windows.Forms.PictureBox();
            this.panRightDownPictureBox = new System.Windows.Forms.PictureBox();
            this.panRightUpPictureBox = new System.Windows.Forms.PictureBox();
            this.tiltUpUpPictureBox = new System.Windows.Forms.PictureBox();
            this.tiltUpDownPictureBox = new System.Windows.Forms.PictureBox();
            this.tiltDownUpPictureBox = new System.Windows.Forms.PictureBox();
            this.tiltDownDownPictureBox = new System.Windows.Forms.PictureBox();
            this.zoomInUpPictureBox = new System.Windows.Forms.PictureBox();
            this.zoomInDownPictureBox = new System.Windows.Forms.PictureBox();
            this.zoomOutUpPictureBox = new System.Windows.Forms.PictureBox();
            this.zoomOutDownPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeftUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeftDownPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightDownPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltUpUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltUpDownPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltDownUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltDownDownPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomInUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomInDownPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOutUpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOutDownPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // errorPictureBox
            // 
            this.errorPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("errorPictureBox.Image")));
            this.errorPictureBox.Location = new System.Drawing.Point(148, 32);
            this.errorPictureBox.Name = "errorPictureBox";
            this.errorPictureBox.Size = new System.Drawing.Size(50, 50);
            this.errorPictureBox.TabIndex = 1;
            this.errorPictureBox.TabStop = false;
            this.errorPictureBox.Visible = false;
            // 
            // waitPictureBox
            // 
            this.waitPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("waitPictureBox.Image")));
            this.waitPictureBox.Location = new System.Drawing.Point(157, 118);
            this.waitPictureBox.Name = "waitPictureBox";
            this.waitPictureBox.Size = new System.Drawing.Size(32, 32);
            this.waitPictureBox.TabIndex = 2;
            this.waitPictureBox.TabStop = false;
            this.waitPictureBox.Visible = false;
            // 
            // errorLabel
            // 
            this.errorLabel.Location = new System.Drawing.Point(101, 88);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(144, 23);
            this.errorLabel.TabIndex = 3;
            this.errorLabel.Text = "Error message";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.errorLabel.Visible = false;
            // 
            // updateTimer
            // 
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // abortTimer
            // 
            this.abortTimer.Tick += new System.EventHandler(this.abortTimer_Tick);
            // 
            // stopTimer
            // 
            this.stopTimer.Tick += new System.EventHandler(this.stopTimer_Tick);
            // 
            // panLeftUpPictureBox
            // 
            this.panLeftUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("panLeftUpPictureBox.Image")));
            this.panLeftUpPictureBox.Location = new System.Drawing.Point(14, 96);
            this.panLeftUpPictureBox.Name = "panLeftUpPictureBox";
            this.panLeftUpPictureBox.Size = new System.Drawing.Size(21, 37);
            this.panLeftUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.panLeftUpPictureBox.TabIndex = 4;
            this.panLeftUpPictureBox.TabStop = false;
            this.panLeftUpPictureBox.Visible = false;
            // 
            // panLeftDownPictureBox
            // 
            this.panLeftDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("panLeftDownPictureBox.Image")));
            this.panLeftDownPictureBox.Location = new System.Drawing.Point(14, 139);
            this.panLeftDownPictureBox.Name = "panLeftDownPictureBox";
            this.panLeftDownPictureBox.Size = new System.Drawing.Size(21, 37);
            this.panLeftDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.panLeftDownPictureBox.TabIndex = 5;
            this.panLeftDownPictureBox.TabStop = false;
            this.panLeftDownPictureBox.Visible = false;
            // 
            // panRightDownPictureBox
            // 
            this.panRightDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("panRightDownPictureBox.Image")));
            this.panRightDownPictureBox.Location = new System.Drawing.Point(301, 139);
            this.panRightDownPictureBox.Name = "panRightDownPictureBox";
            this.panRightDownPictureBox.Size = new System.Drawing.Size(21, 37);
            this.panRightDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.panRightDownPictureBox.TabIndex = 7;
            this.panRightDownPictureBox.TabStop = false;
            this.panRightDownPictureBox.Visible = false;
            // 
            // panRightUpPictureBox
            // 
            this.panRightUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("panRightUpPictureBox.Image")));
            this.panRightUpPictureBox.Location = new System.Drawing.Point(301, 96);
            this.panRightUpPictureBox.Name = "panRightUpPictureBox";
            this.panRightUpPictureBox.Size = new System.Drawing.Size(21, 37);
            this.panRightUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.panRightUpPictureBox.TabIndex = 6;
            this.panRightUpPictureBox.TabStop = false;
            this.panRightUpPictureBox.Visible = false;
            // 
            // tiltUpUpPictureBox
            // 
            this.tiltUpUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("tiltUpUpPictureBox.Image")));
            this.tiltUpUpPictureBox.Location = new System.Drawing.Point(133, 5);
            this.tiltUpUpPictureBox.Name = "tiltUpUpPictureBox";
            this.tiltUpUpPictureBox.Size = new System.Drawing.Size(37, 21);
            this.tiltUpUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tiltUpUpPictureBox.TabIndex = 9;
            this.tiltUpUpPictureBox.TabStop = false;
            this.tiltUpUpPictureBox.Visible = false;
            // 
            // tiltUpDownPictureBox
            // 
            this.tiltUpDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("tiltUpDownPictureBox.Image")));
            this.tiltUpDownPictureBox.Location = new System.Drawing.Point(177, 5);
            this.tiltUpDownPictureBox.Name = "tiltUpDownPictureBox";
            this.tiltUpDownPictureBox.Size = new System.Drawing.Size(37, 21);
            this.tiltUpDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tiltUpDownPictureBox.TabIndex = 8;
            this.tiltUpDownPictureBox.TabStop = false;
            this.tiltUpDownPictureBox.Visible = false;
            // 
            // tiltDownUpPictureBox
            // 
            this.tiltDownUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("tiltDownUpPictureBox.Image")));
            this.tiltDownUpPictureBox.Location = new System.Drawing.Point(133, 248);
            this.tiltDownUpPictureBox.Name = "tiltDownUpPictureBox";
            this.tiltDownUpPictureBox.Size = new System.Drawing.Size(37, 21);
            this.tiltDownUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tiltDownUpPictureBox.TabIndex = 11;
            this.tiltDownUpPictureBox.TabStop = false;
            this.tiltDownUpPictureBox.Visible = false;
            // 
            // tiltDownDownPictureBox
            // 
            this.tiltDownDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("tiltDownDownPictureBox.Image")));
            this.tiltDownDownPictureBox.Location = new System.Drawing.Point(177, 248);
            this.tiltDownDownPictureBox.Name = "tiltDownDownPictureBox";
            this.tiltDownDownPictureBox.Size = new System.Drawing.Size(37, 21);
            this.tiltDownDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tiltDownDownPictureBox.TabIndex = 10;
            this.tiltDownDownPictureBox.TabStop = false;
            this.tiltDownDownPictureBox.Visible = false;
            // 
            // zoomInUpPictureBox
            // 
            this.zoomInUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomInUpPictureBox.Image")));
            this.zoomInUpPictureBox.Location = new System.Drawing.Point(226, 248);
            this.zoomInUpPictureBox.Name = "zoomInUpPictureBox";
            this.zoomInUpPictureBox.Size = new System.Drawing.Size(21, 19);
            this.zoomInUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomInUpPictureBox.TabIndex = 13;
            this.zoomInUpPictureBox.TabStop = false;
            this.zoomInUpPictureBox.Visible = false;
            // 
            // zoomInDownPictureBox
            // 
            this.zoomInDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomInDownPictureBox.Image")));
            this.zoomInDownPictureBox.Location = new System.Drawing.Point(253, 248);
            this.zoomInDownPictureBox.Name = "zoomInDownPictureBox";
            this.zoomInDownPictureBox.Size = new System.Drawing.Size(21, 21);
            this.zoomInDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomInDownPictureBox.TabIndex = 12;
            this.zoomInDownPictureBox.TabStop = false;
            this.zoomInDownPictureBox.Visible = false;
            // 
            // zoomOutUpPictureBox
            // 
            this.zoomOutUpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutUpPictureBox.Image")));
            this.zoomOutUpPictureBox.Location = new System.Drawing.Point(280, 248);
            this.zoomOutUpPictureBox.Name = "zoomOutUpPictureBox";
            this.zoomOutUpPictureBox.Size = new System.Drawing.Size(21, 21);
            this.zoomOutUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomOutUpPictureBox.TabIndex = 15;
            this.zoomOutUpPictureBox.TabStop = false;
            this.zoomOutUpPictureBox.Visible = false;
            // 
            // zoomOutDownPictureBox
            // 
            this.zoomOutDownPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutDownPictureBox.Image")));
            this.zoomOutDownPictureBox.Location = new System.Drawing.Point(307, 248);
            this.zoomOutDownPictureBox.Name = "zoomOutDownPictureBox";
            this.zoomOutDownPictureBox.Size = new System.Drawing.Size(21, 21);
            this.zoomOutDownPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomOutDownPictureBox.TabIndex = 14;
            this.zoomOutDownPictureBox.TabStop = false;
            this.zoomOutDownPictureBox.Visible = false;
            // 
            // WebMotionImage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.zoomOutUpPictureBox);
            this.Controls.Add(this.zoomOutDownPictureBox);
            this.Controls.Add(this.zoomInUpPictureBox);
            this.Controls.Add(this.zoomInDownPictureBox);
            this.Controls.Add(this.tiltDownUpPictureBox);
            this.Controls.Add(this.tiltDownDownPictureBox);
            this.Controls.Add(this.tiltUpUpPictureBox);
            this.Controls.Add(this.tiltUpDownPictureBox);
            this.Controls.Add(this.panRightDownPictureBox);
            this.Controls.Add(this.panRightUpPictureBox);
            this.Controls.Add(this.panLeftDownPictureBox);
            this.Controls.Add(this.panLeftUpPictureBox);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.waitPictureBox);
            this.Controls.Add(this.errorPictureBox);
            this.Name = "WebMotionImage";
            this.Size = new System.Drawing.Size(335, 272);
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeftUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panLeftDownPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightDownPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRightUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltUpUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltUpDownPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltDownUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiltDownDownPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomInUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomInDownPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOutUpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOutDownPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
