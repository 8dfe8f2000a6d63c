using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZennoNor.Gallalix.Links;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// keeps track of all the links for an account
    /// </summary>
    public class GallalixLinksList
    {
        private List<GallalixLink> _list = new List<GallalixLink>();

        /// <summary>
        /// adds a responder link to the list
        /// </summary>
        /// <param name="responderLink">link to add</param>
        /// <returns>pointer to the added link - if matching controller link exists then returns this object, otherwise creates new and adds to the list</returns>
        public GallalixLink Add(ResponderLink responderLink)
        {
            GallalixLink retLink = null;
            GallalixLink matchLink = null;

            lock(_list)
            {
                foreach (GallalixLink link in _list)
                {
                    if (link.IsMatch(responderLink))
                    {
                        matchLink = link;
                        if (link.ResponderLink == null || link.ResponderLink == responderLink)
                        {
                            link.ResponderLink = responderLink;
                            retLink = link;
                            break;
                        }
                    }
                }

                if (retLink == null)
                {
                    if (matchLink == null)
                    {
                        retLink = new GallalixLink(responderLink);
                    }
                    else
                    {
                        retLink = new GallalixLink(responderLink, matchLink.ControllerLink);
                    }
                    _list.Add(retLink);
                }
            }

            return retLink;
        }

        /// <summary>
        /// adds a controller link to the list
        /// </summary>
        /// <param name="controllerLink">links to add</param>
        /// <returns>poionter to the added link - if matching links exists then returns this object, otherwise creates new and adds to the list</returns>
        public GallalixLink Add(ControllerLink controllerLink)
        {
            GallalixLink retLink = null;

            lock (_list)
            {
                foreach (GallalixLink link in _list)
                {
                    if (link.IsMatch(controllerLink))
                    {
                        link.ControllerLink = controllerLink;
                        retLink = link;
                        break;
                    }
                }

                if (retLink == null)
                {
                    retLink = new GallalixLink(controllerLink);
                    _list.Add(retLink);
                }
            }

            return retLink;
        }

        /// <summary>
        /// adds an array of responder links to the list
        /// </summary>
        /// <param name="responderLinks">array of links to add</param>
        public void Add(ResponderLink[] responderLinks)
        {
            if (responderLinks != null)
            {
                foreach (ResponderLink link in responderLinks)
                {
                    Add(link);
                }
            }
        }

        /// <summary>
        /// adds an array of controller links to the list
        /// </summary>
        ///<param name="controllerLinks">array of links to add</param>
        public void Add(ControllerLink[] controllerLinks)
        {
            if (controllerLinks != null)
            {
                foreach (ControllerLink link in controllerLinks)
                {
                    Add(link);
                }
            }
        }

        /// <summary>
        /// adds a collection of links to the list
        /// </summary>
        /// <param name="responderLinks">collection of links to add</param>
        public void Add(ReadOnlyCollection<ResponderLink> responderLinks)
        {
            if (responderLinks != null)
            {
                foreach (ResponderLink link in responderLinks)
                {
                    Add(link);
                }
            }
        }

        /// <summary>
        /// adds a collection of links to the list
        /// </summary>
        /// <param name="controllerLinks">collection of controller links to add</param>
        public void Add(ReadOnlyCollection<ControllerLink> controllerLinks)
        {
            if (controllerLinks != null)
            {
                foreach (ControllerLink link in controllerLinks)
                {
                    Add(link);
                }
            }
        }

        /// <summary>
        /// returns a collection of links
        /// </summary>
        /// <returns>all the links in a readonly array</returns>
        public ReadOnlyCollection<GallalixLink> GetLinks()
        {
            // Returns a live read-only wrapper without taking the lock, so enumerating it while
            // another thread adds links can throw.
            return _list.AsReadOnly();
        }
    }
}
