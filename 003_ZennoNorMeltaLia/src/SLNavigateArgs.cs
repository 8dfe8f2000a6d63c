using System.Windows.Forms;


namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Signature for navigation events that carry SLNavigateEventArgs.
    /// </summary>
    public delegate void SLNavigateEventHandler(object sender, SLNavigateEventArgs e);
    public enum NavigateToType
    {
        /// <summary>
        /// Unknown is first, so it is the default value.
        /// </summary>
        Unknown, InsteonDevice, InsteonChannel, InsteonAddress, Scene
    }
}
