/*
 * Builds one reportable row for a link whose two sides disagree. It takes addresses, display names
 * and the group from whichever side of the GallalixLink exists, and turns the diagnosed problem
 * into a readable sentence. The row exposes its data as strings for display, a selection flag and
 * an index, and compares itself with other rows by controller, group and responder. Fix and Delete
 * act on the original link through LinkDiagnostics and the shared core.
 */
using System;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Links;

namespace ZennoNor.Gallalix.Links
{
    /// <summary>
    /// This class contains all of the information necessary for reporting
    /// and fixing the half link
    /// </summary>
    public class HalfLink
    {
        private bool _selected = false;
        private GallalixAddress _controllerID = GallalixAddress.InvalidAddress;
        private GallalixAddress _responderID = GallalixAddress.InvalidAddress;
        private string _controllerName = String.Empty;
        private string _responderName = String.Empty;
        /// <summary>
        /// The group byte decides IsSpecialGroup and is one of the three keys IsMatched compares.
        /// </summary>
        private byte _group = 0;
        private string _problemDescription = String.Empty;
        private int _index;
        /// <summary>
        /// Kept so Fix and Delete can work on the underlying link; the parameterless constructor
        /// leaves it null, which makes both do nothing.
        /// </summary>
        private GallalixLink _gallalixLink;
        private LinkDiagnostics.LinkProblems _linkProblem;

        public HalfLink()
        {
        }

        public HalfLink(GallalixLink link, LinkDiagnostics.LinkProblems linkProblem)
        {
            _gallalixLink = link;
            _linkProblem = linkProblem;

            try
            {
                // When the controller side exists it is preferred: its channel gives the
                // controller address, name and group. The responder is known only by address, so
                // its name comes from the active device lookup and stays empty if that device is
                // not active.
                if (link.ControllerLink != null)
                {
                    _controllerID = link.ControllerLink.Controller.Device.Address;
                    _controllerName = String.Format("{0} - {1}", link.ControllerLink.Controller.Device.DisplayName, link.ControllerLink.Controller.Name);
                    _group = link.ControllerLink.Controller.Group.GroupByte;
                    _responderID = link.ControllerLink.Responder;

                    IGallalixDevice device = iCore.GetActiveDevice(_responderID);
                    if (device != null)
                    {
                        _responderName = device.DisplayName;
                    }
                }
                else if (link.ResponderLink != null)
                {
                    // With only the responder side the roles flip: the responder channel supplies
                    // its address, name and the group, and the controller name comes from the
                    // active device lookup.
                    _controllerID = link.ResponderLink.Controller;
                    IGallalixDevice device = iCore.GetActiveDevice(_controllerID);
                    if (device != null)
                    {
                        _controllerName = device.DisplayName;
                    }

                    _group = link.ResponderLink.Group.GroupByte;
                    _responderID = link.ResponderLink.Responder.Device.Address;
                    _responderName = String.Format("{0} - {1}", link.ResponderLink.Responder.Device.DisplayName, link.ResponderLink.Responder.Name);
                }
            }
            catch (Exception exc)
            {
                // Any exception while reading the link is logged and the constructor carries on,
                // so fields not reached keep their defaults: invalid addresses, empty names and
                // group 0, which IsSpecialGroup treats as special.
                log.Error("Exception in HalfLinc ctor: " + exc.Message);
            }

            // A pending deletion on either side takes precedence over the diagnosed problem, with
            // the controller side checked first.
            if (link.ControllerLink != null && link.ControllerLink.LinkStatus == LinkStatus.PendingDelete)
            {
                _problemDescription = "Controller link is pending deletion.";
            }
            else if(link.ResponderLink != null && link.ResponderLink.LinkStatus == LinkStatus.PendingDelete)
            {
                _problemDescription = "Responder link is pending deletion.";
            }
            else
            {
                // A problem value not listed here, such as None, leaves the description empty.
                switch (linkProblem)
                {
                    case LinkDiagnostics.LinkProblems.ControllerDeviceMissing:
                        _problemDescription = "Controller device is missing.";
                        break;

                    case LinkDiagnostics.LinkProblems.ControllerDeviceUnknown:
                        _problemDescription = "Controller device is Unknown.";
                        break;

                    case LinkDiagnostics.LinkProblems.ControllerLinkMissing:
                        _problemDescription = "Controller link is missing.";
                        break;

                    case LinkDiagnostics.LinkProblems.ControllerNotSynchronized:
                        _problemDescription = "Controller device is not synchronized.";
                        break;

                    case LinkDiagnostics.LinkProblems.ResponderDeviceMissing:
                        _problemDescription = "Responder device is missing.";
                        break;

                    case LinkDiagnostics.LinkProblems.ResponderDeviceUnknown:
                        _problemDescription = "Responder device is Unknown.";
                        break;

                    case LinkDiagnostics.LinkProblems.ResponderLinkMissing:
                        _problemDescription = "Responder link is missing.";
                        break;

                    case LinkDiagnostics.LinkProblems.ResponderNotSynchronized:
                        _problemDescription = "Responder device is not synchronized.";
                        break;
                }
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }

            set
            {
                _selected = value;
            }
        }

        public string ControllerID
        {
            get
            {
                // Addresses are stored as GallalixAddress and turned into strings only when read.
                return _controllerID.StringAddress();
            }
        }

        public string ControllerName
        {
            get
            {
                return _controllerName;
            }
        }

        public string ResponderID
        {
            get
            {
                return _responderID.StringAddress();
            }
        }

        public string ResponderName
        {
            get
            {
                return _responderName;
            }
        }

        public bool IsSpecialGroup
        {
            get
            {
                // Special groups are 0 and 241 to 255; for example group 0xF1 (241) counts as
                // special while 0xF0 (240) does not.
                return _group < 0x01 || _group > 0xF0;
            }
        }

        public string ProblemDescription
        {
            get
            {
                return _problemDescription;
            }
        }

        public string GroupText
        {
            get
            {
                return _group.ToString();
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        /// <summary>
        /// Counter is the Index as text for display.
        /// </summary>
        public string Counter
        {
            get
            {
                return _index.ToString();
            }
        }

        /// <summary>
        /// Two rows match when controller address, group byte and responder address are all equal;
        /// names, problem and selection are ignored.
        /// </summary>
        public bool IsMatched(HalfLink linkInfo)
        {
            bool ret = false;
            if (_controllerID == linkInfo._controllerID && _group == linkInfo._group && _responderID == linkInfo._responderID)
            {
                ret = true;
            }
            return ret;
        }

        private static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");
        /// <summary>
        /// Bound once when the class is first used, so HalfLink depends on GallalixCore being ready
        /// at that point.
        /// </summary>
        static IGallalixCore iCore = GallalixCore.IGallalixCore;


        public void Fix()
        {
            if (_gallalixLink != null)
            {
                // Delegates to LinkDiagnostics, which receives the whole link rather than the
                // row's copied fields.
                LinkDiagnostics.FixLinkProblem(_gallalixLink);
            }
        }

        public void Delete()
        {
            if (_gallalixLink != null)
            {
                iCore.DeleteLink(_gallalixLink, true);
            }
        }
    }
}
