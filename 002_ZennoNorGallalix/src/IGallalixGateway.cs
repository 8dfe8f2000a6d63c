#region Using directives

using ZennoNor.X10;
using ZennoNor.Logging;

#endregion

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Link to the Gallalix network. Results of SendGallalixMessageAsync arrive only through the
    /// OnGallalixMessageReceived event, so a handler must be attached before sending.
    /// </summary>
    public interface IGallalixGateway
    {
        /// <summary>
        /// Returns the current gateway's ready status.
        /// </summary>
        GatewayStatus Status { get; }
        /// <summary>
        /// Sends an GallalixMessage synchronously.
        /// </summary>
        /// <param name="message">The message to send.</param>
        GatewayCommandResult SendGallalixMessage(GallalixMessage message);
        /// <summary>
        /// Sends an GallalixMessage asynchronously.
        /// Success or failure messages will be received via the 'OnGallalixMessageReceived' event.
        /// </summary>
        /// <param name="message">The message to send.</param>
        GatewayCommandResult SendGallalixMessageAsync(GallalixMessage message);
        /// <summary>
        /// Sends a group (scene) command to all devices in that group.
        /// </summary>
        /// <param name="group">The group to operate on.</param>
        /// <param name="command">The command to perform on the group.</param>
        GatewayCommandResult SendAllLinkCommand(GallalixGroup group, GallalixCommand command, GallalixCommand command2);
        /// <summary>
        /// Resets the gateway to its factory defaults.
        /// </summary>
        GatewayCommandResult FactoryReset();
        /// <summary>
        /// Starts the all linkn ceremony.
        /// </summary>
        /// <param name="linkType">The link type as specified in the GALLALIX datasheet.</param>
        /// <param name="group">The group to put the device in.</param>
        GatewayCommandResult StartAllLinking(GallalixLinkTypes linkType, GallalixGroup group);
        /// <summary>
        /// Cancels any pending allLink.
        /// </summary>
        GatewayCommandResult CancelAllLinking();
        /// <summary>
        /// Starts the allLinkCompleted event in the device in question without
        /// needing the gateway to have called StartAllLinking first.
        /// </summary>
        /// <param name="deviceID">The device to link with.</param>
        /// <param name="group">The group to specify as part of the link.</param>
        /// <returns>success</returns>
        bool LinkResponderDevice(GallalixAddress deviceID, byte group, bool checksum);
        /// <summary>
        /// Sends an X10 Command.
        /// </summary>
        /// <param name="address">The address (house and unit codes) of the X10 device.</param>
        /// <param name="command">The command and parameter to send.</param>
        GatewayCommandResult SendX10(X10Address address, X10Command command);
        /// <summary>
        /// Adds the address for monitoring.
        /// </summary>
        /// <param name="address">The address.</param>
        GatewayCommandResult AddAddressForMonitoring(GallalixAddress address);
        /// <summary>
        /// Removes the address for monitoring.
        /// </summary>
        /// <param name="address">The address.</param>
        GatewayCommandResult RemoveAddressForMonitoring(GallalixAddress address);
        /// <summary>
        /// Performs the DB cleanup for most windows PLMs
        /// </summary>
        GatewayCommandResult GatewayPerformDBCleanup();
        /// <summary>
        /// Gets a device channel that can be used to manage all of the links in the gateway's device.
        /// </summary>
        IGallalixChannel GatewayGetAllDevicesChannel();
        /// <summary>
        /// Gets the gateway device's private to the gateway device if it exists.
        /// </summary>
        IGallalixChannel[] GatewayGetPrivateChannels();
        /// <summary>
        /// gets the associated gateway device.
        /// </summary>
        IGallalixDevice GetGatewayDevice();
        /// <summary>
        /// Returns a string representing the current status of the gateway.
        /// Used primarily for debugging purposes.
        /// </summary>
        string GetGatewayStatus(bool shortVersion);
        /// <summary>
        /// Opens the gateway.
        /// </summary>
        bool Open();
        /// <summary>
        /// Opens the specified key.
        /// </summary>
        /// <param name="searchKey">The search key.</param>
        bool Open(string searchKey);
        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is open; otherwise, <c>false</c>.
        /// </value>
        bool IsOpen { get; }
        /// <summary>
        /// When the PLm loses communication with a device, periodic attempts are being made to find it again.
        /// We stop attempting to find device for example while in middle of a PLM command
        /// Timer will switch to faster poll state.
        /// </summary>
        void StopRecovery();
        /// <summary>
        /// forces a PLM watchdog.  Used when device is being watched closely by the user.
        /// </summary>
        void ForceRecovery();

        /// <summary>
        /// Groups listed in excludeGroups are skipped when choosing the free group.
        /// </summary>
        byte GetFirstFreeGroup(byte[] excludeGroups);

        event GallalixMessageEventHandler OnGallalixMessageReceived;
        event GallalixExtendedMessageEventHandler OnGallalixExtendedMessageReceived;
        event GallalixAllLinkCompletedEventHandler OnAllLinkCompleted;
        event GatewayStatusChangedEventHandler OnGatewayStatusChanged;
        event X10AddressEventHandler OnX10AddressReceived;
        event X10CommandEventHandler OnX10CommandReceived;
        event PLMSendGroupCommandEventHandler PLMSendingGroupCommand;
        event GallalixAllLinkCleanUpReportHandler GallalixAllLinkCleanUpReport;
        event GallalixAllLinkCleanUpStatusEventHandler GallalixAllLinkCleanUpStatusReport;
        event GallalixDatabaseRecordEventHandler InstonDatabaseRecordReceived;
        event GallalixDatabaseRecordReadEventHandler GallalixDatabaseRecordReadResultRecieved;
    }
}
