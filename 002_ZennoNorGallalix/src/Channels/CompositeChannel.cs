using System;
using ZennoNor.Gallalix;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Channels
{
    /// <summary>
    /// Joins a responder channel and a controller channel of the same device into one channel;
    /// every interface member is implemented explicitly and forwards to the matching wrapped
    /// channel, so callers reach it through the interface type.
    /// </summary>
    public class CompositeChannel : Channel, IGallalixResponderChannel, IGallalixControllerChannel
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards; all controller calls go here.
        /// </summary>
        protected IGallalixControllerChannel _controller;
        /// <summary>
        /// Set once in the constructor and never null afterwards; all responder calls go here.
        /// </summary>
        protected IGallalixResponderChannel _responder;

        #region Construction and Finalization

        /// <summary>
        /// Creates an instance of IGallalixChannel object and
        /// associates it with an IGallalixDevice, Channel ID, 
        /// IGallalixResponderChannel and IGallalixControllerChannel
        /// with an empty name.
        /// 
        /// If either the responder channel or controller channel
        /// are null, an exception is thrown.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="ID"></param>
        /// <param name="responder"></param>
        /// <param name="controller"></param>
        public CompositeChannel(IGallalixDevice parent, int ID,
                                IGallalixResponderChannel responder,
                                IGallalixControllerChannel controller)
            : this(parent, ID, responder, controller, string.Empty)
        {
        }

        /// <summary>
        /// Creates an instance of IGallalixChannel object and
        /// associates it with an IGallalixDevice, Channel ID, 
        /// name, IGallalixResponderChannel, and IGallalixControllerChannel.
        /// If either the responder channel or controller channel
        /// are null, an exception is thrown.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="ID"></param>
        /// <param name="name"></param>
        /// <param name="responder"></param>
        /// <param name="controller"></param>
        public CompositeChannel(IGallalixDevice parent, int ID,
                                IGallalixResponderChannel responder,
                                IGallalixControllerChannel controller,
                                string name)
            : base(parent, ID, name)
        {
            // The base constructor has already run with the parent by the time this check fails,
            // so the object is discarded only by the throw.
            if ((parent == null) ||
                (responder == null) ||
                (controller == null))
            {
                throw new ArgumentException("Parameters can't be null");
            }

            // Both halves must share a device so that links created or saved through either role
            // land in the same link database.
            if (responder.Device != controller.Device)
            {
                throw new ArgumentException("Responder and controller channels must belong to the same device");
            }

            _controller = controller;
            _responder = responder;
        }
        #endregion


        #region IGallalixResponderChannel Members

              
        /// <summary>
        /// Defines the contract to get all of the links to which this 
        /// interface responds.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
        {
            // The returned collection is whatever the wrapped responder builds; this class adds no
            // filtering.
            return _responder.GetLinks();
        }

        /// <summary>
        /// Defines the contract to test if this interface will respond to 
        /// the given link
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
        {
            return _responder.DoesRespondTo(link);
        }

        /// <summary>
        /// Defines the contract to create a responder link object from
        /// a controller interface
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
        {
            // The link is built by the wrapped responder, so it refers to that channel rather than
            // to this composite.
            return _responder.CreateLink(controller);
        }

        /// <summary>
        /// Defines the contract to create a responder link object from
        /// an Gallalix address
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
        {
            return _responder.CreateLink(controller, group);
        }

        /// <summary>
        /// Defines the contract to save a Responder Link to the devices'
        /// database
        /// </summary>
        /// <param name="link"></param>
        /// <returns>True or false, depending on the success of the operation</returns>
        bool IGallalixResponderChannel.SaveLink(ResponderLink link) 
        {
            return _responder.SaveLink(link);
        }

        /// <summary>
        /// Defines the contract to delete a Responder Link from the device
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
        {
            return _responder.DeleteLink(link);
        }


        #endregion
        #region IGallalixControllerChannel Members

        /// <summary>
        /// Returns the Gallalix Group that this controller is affiliated with.
        /// </summary>
        GallalixGroup IGallalixControllerChannel.Group
        {
            // The group always comes from the wrapped controller; the composite keeps no group of
            // its own.
            get { return _controller.Group; }
        }

        /// <summary>
        /// Defines the contract to get all of the links which this 
        /// interface controls.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<ControllerLink> IGallalixControllerChannel.GetLinks()
        {
            return _controller.GetLinks();
        }

        /// <summary>
        /// Defines the contract to test if this interface controls 
        /// the given link
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        bool IGallalixControllerChannel.DoesControl(ResponderLink link)
        {
            return _controller.DoesControl(link);
        }

        /// <summary>
        /// Defines the contract to create a controller link object from
        /// a responder channel
        /// </summary>
        /// <param name="responder"></param>
        /// <returns></returns>
        ControllerLink IGallalixControllerChannel.CreateLink(IGallalixResponderChannel responder)
        {
            // The link is built by the wrapped controller, so it refers to that channel rather
            // than to this composite.
            return _controller.CreateLink(responder);
        }

        /// <summary>
        /// Defines the contract to create a controller link object from
        /// an gallalix address
        /// </summary>
        /// <param name="responder"></param>
        /// <returns></returns>
        ControllerLink IGallalixControllerChannel.CreateLink(GallalixAddress responder)
        {
            return _controller.CreateLink(responder);
        }

        /// <summary>
        /// Defines the contract to save the given link to the device database
        /// </summary>
        /// <param name="link"></param>
        /// <returns>True or false depending on the success of the operation</returns>
        bool IGallalixControllerChannel.SaveLink(ControllerLink link)
        {
            return _controller.SaveLink(link);
        }

        /// <summary>
        /// Defines the contract to delete the given link from the device
        /// </summary>
        /// <param name="link"></param>
        /// <returns>True or false depending on the success of the operation</returns>
        bool IGallalixControllerChannel.DeleteLink(ControllerLink link)
        {
            return _controller.DeleteLink(link);
        }
        #endregion

    }
}
