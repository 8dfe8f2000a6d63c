using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Channels
{
    /// <summary>
    /// A channel representing the 'controllers' of a real thermostat. Used to
    /// control various thermostat settings, including the temperature and mode.
    /// </summary>
    public class TemperatureControlChannel
        : Channel, IGallalixResponderChannel
    {
        /// <summary>
        /// Create a new instance of <see cref="TemperatureControlChannel"/>.
        /// </summary>
        /// <param name="parent">The parent device that this channel that this channel belongs to</param>
        /// <param name="ID">The channel ID of this channel</param>
        public TemperatureControlChannel(IGallalixDevice parent, int ID)
            : base(parent, ID)
        {
            // This fixed name is the same for every instance, whatever the parent or ID.
            this._name = "Thermostat's Controllers";
        }

        #region IGallalixResponderChannel Members

        /// <summary>
        /// Get information about all of the links in the device that correspond 
        /// to this channel.
        /// </summary>
        /// <returns>A read-only collection of link information.</returns>
        ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
        {
            // Every responder record in the device database becomes a link, so an empty database
            // yields an empty collection.
            List<ResponderLink> l = new List<ResponderLink>();

            ReadOnlyCollection<ZennoNor.Gallalix.Database.DatabaseRecordInfo> recs =
                this._device.DatabaseManager.GetResponders();
            foreach (ZennoNor.Gallalix.Database.DatabaseRecordInfo rinfo in recs)
            {
                GallalixDatabaseRecord rec = rinfo.Record;
                // Data2 holds the cool temperature and Data3 the heat temperature, each stored at
                // half its value: a stored 38 reads back as 76. Records in any link status are
                // included, pending deletes too.
                ResponderLink t = new TemperatureControlLink(
                    this, rec.DeviceID, rinfo.LinkStatus, rec.Group, (ThermostatMode)rec.Data1,
                    (GallalixTemperature)(rec.Data2 * 2), (GallalixTemperature)(rec.Data3 * 2));
                l.Add(t);
            }

            return l.AsReadOnly();
        }

        /// <summary>
        /// Test if this channel responds to a particular <see cref="ControllerLink"/>.
        /// </summary>
        /// <param name="link">the instance of <see cref="ControllerLink"/> for which to test</param>
        /// <returns><c>true</c> if the channel responds and <c>false</c> if not.</returns>
        bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
        {
            bool B = false;

            // Only the responder address is compared, so any link whose responder is this device
            // matches, whatever its group or controller.
            if(link.Responder == this._device.Address)
            {
                B = true;
            }

            return B;
        }

        /// <summary>
        /// Create a new controller link for this responder.
        /// </summary>
        /// <param name="controller">the <see cref="IGallalixControllerChannel"/>
        /// for the channel of the controller that forms the link.</param>
        /// <returns>A newly created instance of <see cref="ResponderLink"/>.</returns>
        ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
        {
            // New links start as PendingWrite in Auto mode with cool T76 and heat T68; nothing is
            // written until SaveLink.
            TemperatureControlLink link = new TemperatureControlLink(this, controller.Device.Address,
                LinkStatus.PendingWrite, controller.Group, ThermostatMode.Auto,
                GallalixTemperature.T76, GallalixTemperature.T68);
            return link;
        }

        ResponderLink IGallalixResponderChannel.CreateLink(
            GallalixAddress controller, GallalixGroup group)
        {

            TemperatureControlLink link = new TemperatureControlLink(this, controller,
                LinkStatus.PendingWrite, group, ThermostatMode.Auto,
                GallalixTemperature.T76, GallalixTemperature.T68);
            return link;
        }

        /// <summary>
        /// Save a new controller link.
        /// </summary>
        /// <param name="link">the <see cref="ResponderLink"/> to save</param>
        /// <returns><c>true</c> if the save was successful and <c>false</c> if not.</returns>
        bool IGallalixResponderChannel.SaveLink(ResponderLink link)
        {
            // Only TemperatureControlLink carries mode and temperatures, so any other link type is
            // refused without touching the database.
            TemperatureControlLink tcLink = link as TemperatureControlLink;
            if (tcLink == null)
            {
                return false;
            }

            GallalixDatabaseRecordControl recControl = new ZennoNorGallalixDatabaseRecordcontrol(false);
            // Each temperature is cast to byte and halved to fit one record byte, so odd values
            // round down: 77 is saved as 38 and reads back as 76.
            GallalixDatabaseRecord rec = new GallalixDatabaseRecord(
                recControl, tcLink.Group, (GallalixAddress)tcLink.Controller.Address, (byte)tcLink.ThermostatMode,
                (byte)((byte)tcLink.CoolTemp / 2), (byte)((byte)tcLink.HeatTemp / 2));
            bool B = this._device.DatabaseManager.AddRecord(rec);
            return B;
        }

        /// <summary>
        /// Delete an existing link.
        /// </summary>
        /// <param name="link">the <see cref="ResponderLink"/> to delete</param>
        /// <returns><c>true</c> if the delete was successful and <c>false</c> if not.</returns>
        bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
        {
            bool B = false;

            ReadOnlyCollection<ZennoNor.Gallalix.Database.DatabaseRecordInfo> recs =
                this._device.DatabaseManager.GetResponders();
            foreach (ZennoNor.Gallalix.Database.DatabaseRecordInfo rinfo in recs)
            {
                GallalixDatabaseRecord rec = rinfo.Record;
                // Records already pending delete are skipped so the same record is not deleted
                // twice. Only the first match is deleted, and false is returned when nothing
                // matches.
                if(rec.DeviceID == link.Controller &&
                    rec.Group == link.Group &&
                    rinfo.LinkStatus != LinkStatus.PendingDelete)
                {
                    B = this._device.DatabaseManager.DeleteRecord(rec);
                    break;
                }
            }

            return B;
        }

        #endregion
    }
}
