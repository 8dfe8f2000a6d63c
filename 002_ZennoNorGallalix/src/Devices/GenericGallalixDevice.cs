/*
 * Provides a device for addresses whose model has no dedicated class. It exposes one lighting
 * channel, learns the load's state by sending a light status request and reading the on-level from
 * the reply, and turns the load on or off with direct commands. A second type reuses all of this
 * for devices without a readable database and swaps in a null database manager.
 */
using System;
using System.Collections.Generic;

namespace ZennoNor.Gallalix.Devices
{
    public class GenericGallalixDevice : ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice
    {
        public GenericGallalixDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            // Starts as an unknown device; only a successful status poll in OnUpdateDeviceStatus
            // raises it to Good.
            _hasDatabase = true;
            _deviceStatus = DeviceStatus.UnknownDevice;
        }

        #region Device abstract methods
        /// <summary>
        /// Builds one lighting channel, numbered 1: dimmable for a dimmer of the catalogue (category
        /// 01), so its links carry an on-level and ramp rate, else switched. Its scripted TurnOn,
        /// TurnOff and Beep actions and its on-level condition map to this device's handlers.
        /// </summary>
        protected override void CreateChannels(byte subcat)
        {
            List<IGallalixChannel> gallalixChannelList = new List<IGallalixChannel>();

            Channels.Channel ch = _deviceTypeRecord.Category == GallalixCategory.DIMMABLE_CONTROLLER ? new Channels.DimmableLightingChannel(this, 1)
                : (Channels.Channel)new ZennoNor.Gallalix.Channels.SwitchedLightingChannel(this, 1);
            ch.SetEventHandlerList(EventHandlers);
            ZennoNor.Gallalix.Scripting.ScriptingSourceID ch1id = ZennoNor.Gallalix.Scripting.ScriptingSourceID.GetID(ch);
            ch.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOn"), new ActionHandler(TurnOn));
            ch.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOff"), new ActionHandler(TurnOff));
            ch.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("Beep"), new ActionHandler(BeepInternal));
            ch.AddConditionDescriptor(Scripting.ScriptingItemDescriptor.Get("DimmerCondition"), new ConditionEvaluator(EvaluateOnLevelCondition));

            gallalixChannelList.Add(ch);

            _channelsArray
                = gallalixChannelList.ToArray();
        }

        /// <summary>
        /// A failed poll leaves the status as it was, so the device stays UnknownDevice until its
        /// first reply; the base update runs either way.
        /// </summary>
        protected override void OnUpdateDeviceStatus()
        {
            if (UpdateLoadLevel())
                _deviceStatus = DeviceStatus.Good;

            base.OnUpdateDeviceStatus();
        }

        /// <summary>
        /// Returns true and refreshes both status strings only when the direct message gets a
        /// reply; on failure the previous strings remain.
        /// </summary>
        protected virtual bool UpdateLoadLevel()
        {
            GallalixCommand onLevel = GallalixCommand.LightStatusRequest;
            byte onLevelCommand1
                = 0x00;

            // default to use light status request command
            SendMessageResult result = SendDirectMessage(onLevel, onLevelCommand1);
            if (result.Success)
            {
                // The level is taken from the reply's second command byte and shown through
                // GallalixOnLevel's display name.
                byte responseStatus = result.Reply.Command2;

                GallalixOnLevel disOnLevel = (GallalixOnLevel)responseStatus;
                _currentStatus = disOnLevel.DisplayName;
                _currentStatusDescription
                    = string.Format("Last update {0}, level: {1}", DateTime.Now, disOnLevel.DisplayName);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Both handlers ignore the action's contents and report only whether the direct message
        /// succeeded. TurnOn sends 255, the largest byte value, as the second command byte; TurnOff
        /// sends 0.
        /// </summary>
        protected bool TurnOn(Scripting.Action action)
        {
            SendMessageResult result = SendDirectMessage(GallalixCommand.LightOn, 255);

            return result.Success;
        }

        protected bool TurnOff(Scripting.Action action)
        {
            SendMessageResult result = SendDirectMessage(GallalixCommand.LightOff, 0);

            return result.Success;
        }
        #endregion
    }

    public class GenericGallalixDeviceNoDB : GenericGallalixDevice
    {
        public GenericGallalixDeviceNoDB(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            // Overrides the flag that the base constructor set to true, so this device is treated
            // as having no database.
            _hasDatabase = false;
            _deviceStatus = DeviceStatus.UnknownDevice;
        }

        protected override void CreateDatabaseManager()
        {
            DatabaseManager = new ZennoNor.Gallalix.Database.NullDatabaseManager();
        }

        protected override int WattageInternal
        {
            // Reports -2, the same value PlaceHolderDevice returns, instead of a computed wattage.
            get { return -2; }
        }
    }
}
