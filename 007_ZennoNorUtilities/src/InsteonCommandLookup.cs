/*
 * Translate returns an empty string for every command and flags combination.
 */
namespace ZennoNor.Utilities {
    public class InsteonCommandLookup {
        public static string Translate(byte command1, byte command2, byte flags, bool isExtended) {
            return string.Empty;
        }
    }
}
