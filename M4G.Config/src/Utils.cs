using Microsoft.Win32;

namespace M4G.Config {
    /// <summary>
    /// Holds no members; only the default constructor is defined.
    /// </summary>
    public class Utils {

        public Utils() {        }
    }
}
