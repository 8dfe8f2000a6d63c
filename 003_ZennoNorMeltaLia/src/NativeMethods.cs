using System.Runtime.InteropServices;

namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// P/Invoke declarations for user32.
    /// </summary>
    static class NativeMethods
    {
        /// <summary>
        /// Passing IntPtr.Zero to LockWindowUpdate releases the lock.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(System.IntPtr hWndLock);
    }
}
