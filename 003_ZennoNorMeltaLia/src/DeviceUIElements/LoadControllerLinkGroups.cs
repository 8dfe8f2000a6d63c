namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Link groups of a 240V load controller: its picture beside the list of its groups.
    /// </summary>
    public class LoadControllerLinkGroups : GenericDeviceChannels
    {
        public LoadControllerLinkGroups()
            : base(Properties.Resources.controller240v_64x64)
        {
        }
    }
}
