/*
 * Pairs the responder-side and controller-side records of one link, either of which may be null.
 * It decides whether the link should be shown and whether it matches another record or link.
 * Visible applies its rules in sequence, so later rules override earlier ones. The IsMatch
 * overloads either cross-check the two halves or compare two links field by field, and CompareTo
 * orders links only by their runtime type name.
 */
using System;

namespace ZennoNor.Gallalix {
    public class GallalixLink : System.IComparable {

        ResponderLink _responderLink;
        ControllerLink _controllerLink;

        public GallalixLink(ResponderLink responder, ControllerLink controller) {
            _responderLink = responder;
            _controllerLink = controller;
        }

        public GallalixLink(ResponderLink responder) {
            _responderLink = responder;
        }

        public GallalixLink(ControllerLink controller) {
            _controllerLink = controller;
        }

        public ResponderLink ResponderLink {
            get {
                return _responderLink;
            }
            internal set {
                _responderLink = value;
            }
        }

        public ControllerLink ControllerLink {
            get {
                return _controllerLink;
            }
            internal set {
                _controllerLink = value;
            }
        }

        /// <summary>
        /// Starts true, then clears it for a private device or a group out of range; responders
        /// need at least GallalixGroup1, while controllers accept GallalixGroup0. It then forces
        /// the flag back on for an unknown device status, a controller-only link whose group lies
        /// strictly between GallalixGroup0 and GallalixMaxGroup, or a broadcast controller group. A
        /// private responder whose device status is unknown therefore stays visible.
        /// </summary>
        public bool Visible {
            get {
                bool b = true;
                if (_responderLink != null) {
                    if (_responderLink.Responder.Private || _responderLink.Group < GallalixGroup.GallalixGroup1 || _responderLink.Group > GallalixGroup.GallalixMaxGroup) {
                        b = false;
                    }
                }
                if (_controllerLink != null) {
                    if (_controllerLink.Controller.Private || _controllerLink.Controller.Group < GallalixGroup.GallalixGroup0 || _controllerLink.Controller.Group > GallalixGroup.GallalixMaxGroup) {
                        b = false;
                    }
                }

                // always make visible if the device status is unknown, because it will be lazily read later. 
                // for linked deivces, either device will do.
                if (_responderLink != null && _responderLink.Responder.Device.DeviceStatus == DeviceStatus.UnknownDevice) {
                    b = true;
                }
                if (_controllerLink != null && _controllerLink.Controller.Device.DeviceStatus == DeviceStatus.UnknownDevice) {
                    b = true;
                }
                // Applies only to a link missing one half, and only a present controller half can
                // turn visibility on here.
                if(_responderLink == null || _controllerLink == null) {
                    if (_controllerLink != null && _controllerLink.Controller.Group > GallalixGroup.GallalixGroup0 && _controllerLink.Controller.Group < GallalixGroup.GallalixMaxGroup) {
                        b = true;
                    }
                }
                if (_controllerLink != null && _controllerLink.Controller.Group == GallalixGroup.GallalixGroupBroadcast) {
                    b = true;
                }
                return b;
            }
        }

        /// <summary>
        /// Matches the given responder record against this link's own controller half; the result
        /// is false while that half is null.
        /// </summary>
        internal bool IsMatch(ResponderLink responderLink) {
            return IsMatch(responderLink, _controllerLink);
        }

        internal bool IsMatch(ControllerLink controllerLink) {
            return IsMatch(_responderLink, controllerLink);
        }

        /// <summary>
        /// Requires the same group, the responder's recorded controller address equal to the
        /// controller's device address, and the controller's recorded responder address equal to
        /// the responder's device address. A null argument on either side gives false.
        /// </summary>
        public static bool IsMatch(ResponderLink responder, ControllerLink controller) {
            bool retVal = false;
            if (responder != null && controller != null) {
                if (responder.Group == controller.Controller.Group) {
                    if (responder.Controller == controller.Controller.Device.Address && responder.Responder.Device.Address == controller.Responder) {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Compares only fields that are set on both links, so a null field on either side acts as
        /// a wildcard, and two links with no common fields match. A null link gives false, and any
        /// NullReferenceException raised while comparing also gives false instead of escaping.
        /// </summary>
        public static bool IsMatch(GallalixLink link1, GallalixLink link2) {
            try {
                if (link1 == null || link2 == null) {
                    return false;
                }
                if (link1.ControllerLink != null && link2.ControllerLink != null) {
                    if (link1.ControllerLink.Controller != null && link2.ControllerLink.Controller != null) {
                        if (link1.ControllerLink.Controller != link2.ControllerLink.Controller) {
                            return false;
                        }
                    }
                    if (link1.ControllerLink.Responder != null && link2.ControllerLink.Responder != null) {
                        if(link1.ControllerLink.Responder != link2.ControllerLink.Responder) {
                            return false;
                        }
                    }
                }
                if (link1.ResponderLink != null && link2.ResponderLink != null) {
                    if (link1.ResponderLink.Responder != null && link2.ResponderLink.Responder != null) {
                        if (link1.ResponderLink.Responder != link2.ResponderLink.Responder) {
                            return false;
                        }
                    }
                    if (link1.ResponderLink.Controller != null && link2.ResponderLink.Controller != null) {
                        if (link1.ResponderLink.Controller != link2.ResponderLink.Controller) {
                            return false;
                        }
                    }
                    if (link1.ResponderLink.Group != null && link2.ResponderLink.Group != null) {
                        if (link1.ResponderLink.Group != link2.ResponderLink.Group) {
                            return false;
                        }
                    }
                }
            }
            catch (NullReferenceException) {
                return false;
            }
            return true;
        }

        // Implement IComparable.CompareTo to provide default sort order.
        public int CompareTo(Object obj) {
            if (obj == null) return 1;

            GallalixLink rhs = obj as GallalixLink;
            if (rhs == null) {
                return 1;
            }

            // if the classnames are the same, they should be sortable.  This isn't the ideal way to do this, since it produces flaky results.
            if (this.GetType() == rhs.GetType()) {
                return 0;
            }
            else {
                return this.GetType().ToString().CompareTo(rhs.GetType().ToString());
            }
        }
    }
}
