namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Editor for an IOLinc member's scene response: Data1 0 opens the relay, any other value
    /// closes it.
    /// </summary>
    public class SceneResponseIOLincEditor : SceneResponseRelayEditor
    {
        public SceneResponseIOLincEditor()
            : base(new string[] { "Relay close", "Relay open" }, new byte[] { 0xFF, 0x00 })
        {
        }
    }
}
