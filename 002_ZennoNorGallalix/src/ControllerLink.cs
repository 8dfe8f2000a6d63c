/*
 * Bundles a controller channel, the responder address it links to and the link status, all fixed
 * at construction. It also holds an app retry byte that starts at 1 and can be changed later,
 * either through the setter or, in derived types, through the protected field.
 */
namespace ZennoNor.Gallalix
{
    public class ControllerLink
    {
        private IGallalixControllerChannel _controllerChannel;
        private GallalixAddress _responderAddress;
        private LinkStatus _linkStatus;
        /// <summary>
        /// Starts at 0x01; outside derived types, the AppRetry setter is the only way to change it.
        /// </summary>
        protected byte _appRetry = 0x01;

        public ControllerLink(IGallalixControllerChannel channel, GallalixAddress responder, LinkStatus status)
        {
            _controllerChannel = channel;
            _responderAddress = responder;
            _linkStatus = status;
        }

        public IGallalixControllerChannel Controller
        {
            get 
            {
                return _controllerChannel;
            }
        }

        public GallalixAddress Responder
        {
            get 
            {
                return _responderAddress;
            }
        }

        public LinkStatus LinkStatus
        {
            get 
            {
                return _linkStatus;
            }
        }

        public byte AppRetry
        {
            get { return _appRetry; }
            set { if (value >= 0x00 && value <= 0xFF) _appRetry = value; }
        }
    }
}
