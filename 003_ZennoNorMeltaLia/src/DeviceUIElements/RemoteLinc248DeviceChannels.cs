namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Button layout for a RemoteLinc 2 in its 4/8 scene layout: the RL212 view with its buttons
    /// in two columns.
    /// </summary>
    public class RemoteLinc248DeviceChannels : RemoteLinc212DeviceChannels
    {
        public RemoteLinc248DeviceChannels()
        {
            rl2Buttons12.Columns = 2;
        }
    }
}
