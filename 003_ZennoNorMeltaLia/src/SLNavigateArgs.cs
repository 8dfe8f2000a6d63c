using System.Windows.Forms;


namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Signature for navigation events that carry SLNavigateEventArgs.
    /// </summary>
    public delegate void SLNavigateEventHandler(object sender, SLNavigateEventArgs e);

    /// <summary>
    /// Arguments of a navigation event; the handler's sender tells where it came from.
    /// </summary>
    public class SLNavigateEventArgs : System.EventArgs
    {
    }

    public enum NavigateToType
    {
        /// <summary>
        /// Unknown is first, so it is the default value.
        /// </summary>
        Unknown, InsteonDevice, InsteonChannel, InsteonAddress, Scene
    }
}
