/*
 * Walks devices and gathers every link on their controller and responder channels from the core.
 * Each visible link with a diagnosed problem becomes a HalfLink. Each result goes to the
 * FoundHalfLinkEvent handlers when any are attached, otherwise into the shared HalfLinkReport
 * instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZennoNor.Gallalix.Links;

namespace ZennoNor.Gallalix.Links
{
    public class HalfLinkFinder
    {
        public event OnFoundHalftLink FoundHalfLinkEvent;
        private GallalixDeviceList _activeDevices;
        private HalfLinkReport _halfLinkReport = HalfLinkReport.Instance;

        public HalfLinkFinder()
        {
            // The device list is fetched once here, so FindAllHalfLinks walks that same list
            // object on every call.
            _activeDevices = GallalixCore.IGallalixCore.ActiveDevices;
        }

        public void FindAllHalfLinks()
        {
            foreach (KeyValuePair<GallalixAddress, IGallalixDevice> pair in _activeDevices)
            {
                FindHalfLink(pair.Value);
            }
        }

        public void FindHalfLink(IGallalixDevice device)
        {
            if (device != null)
            {
                IGallalixChannel[] channels = device.GetChannels();

                List<GallalixLink> allLinks = new List<GallalixLink>();
                ReadOnlyCollection<GallalixLink> rawLinks;

                if (channels != null && channels.Length > 0)
                {
                    foreach (IGallalixChannel channel in channels)
                    {
                        // A channel that implements both the controller and responder interfaces
                        // is asked for links twice, once in each role.
                        IGallalixControllerChannel controlChannel = channel as IGallalixControllerChannel;
                        if (controlChannel != null)
                        {
                            rawLinks = GallalixCore.IGallalixCore.GetLinksForChannel(controlChannel);
                            allLinks.AddRange(rawLinks);
                        }

                        IGallalixResponderChannel respChannel = channel as IGallalixResponderChannel;
                        if (respChannel != null)
                        {
                            rawLinks = GallalixCore.IGallalixCore.GetLinksForChannel(respChannel);
                            allLinks.AddRange(rawLinks);
                        }
                    }
                }

                foreach (GallalixLink link in allLinks)
                {
                    // Hidden links are skipped before diagnosis, so they are never reported.
                    if (link.Visible)
                    {
                        LinkDiagnostics.LinkProblems problem = LinkDiagnostics.GetLinkProblem(link);
                        if (problem != LinkDiagnostics.LinkProblems.None)
                        {
                            HalfLink halfLink = new HalfLink(link, problem);
                            // Links in special groups, 0 or above 0xF0, are dropped, as are links
                            // whose HalfLink could not read the group and left it 0.
                            if (!halfLink.IsSpecialGroup)
                            {
                                // The report is filled only when nobody handles the event; with a
                                // subscriber the report receives nothing from this finder.
                                if (this.FoundHalfLinkEvent != null)
                                {
                                    FoundHalfLinkEvent(halfLink);
                                }
                                else
                                {
                                    _halfLinkReport.Add(halfLink);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
