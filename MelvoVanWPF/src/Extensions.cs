using System.Linq;
using System.Net.NetworkInformation;

namespace MelvoVanWPF
{
    public static class Extensions
    {
        /// <summary>
        /// True when the host answers a ping.
        /// </summary>
        public static bool IsNetworkConnected(this string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(host, 3000).Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a byte array to a hex string.
        /// </summary>
        public static string ToAsciiString(this byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// The hex form of a hash, as the stored activation ID (without dashes) is compared with it.
        /// </summary>
        public static string ToAsciiKeyString(this byte[] bytes)
        {
            return bytes.ToAsciiString();
        }
    }
}
