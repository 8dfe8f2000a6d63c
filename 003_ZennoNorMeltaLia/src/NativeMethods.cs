using System.Runtime.InteropServices;

namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// P/Invoke declarations for user32.
    /// </summary>
    static class NativeMethods
    {
        /// <summary>
        /// Passing IntPtr.Zero to LockWindowUpdate releases the lock. Where user32 has no such entry
        /// (Mono), nothing is locked and false comes back.
        /// </summary>
        public static bool LockWindowUpdate(System.IntPtr hWndLock)
        {
            try
            {
                return LockWindowUpdateNative(hWndLock);
            }
            catch (System.EntryPointNotFoundException)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool LockWindowUpdateNative(System.IntPtr hWndLock);
    }
}
