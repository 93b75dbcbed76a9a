using System;
using System.Security.Cryptography;
using System.Text;
using GuardxCsLib;
using GuardxCsLib.settings;

namespace antivirus
{
    /// <summary>
    /// The service stores the admin password as its SHA-256 hash. A protected request carries the
    /// token "nc:mac", where mac is the HMAC-SHA256 of nc keyed with that hash; the service takes
    /// each nonce counter nc only once, and only rising.
    /// </summary>
    public class AdminPassword
    {
        private ProtoHelper protoHelper;
        private string passwordHash = string.Empty;
        private ulong nc;

        public AdminPassword(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// Empty until Authorize has accepted the password.
        /// </summary>
        public string GetAuthToken()
        {
            return passwordHash.Length == 0 ? string.Empty : MakeToken(passwordHash, nc);
        }

        public void IncreaseNc()
        {
            nc++;
        }

        /// <summary>
        /// Compares the password with the one the service holds. The counter starts from the clock,
        /// so it keeps rising across program starts.
        /// </summary>
        public bool Authorize(string password)
        {
            string hash = Hash(password);
            if (hash != protoHelper.ReadAllSettings().AdminPassword)
            {
                return false;
            }
            passwordHash = hash;
            nc = (ulong)DateTime.UtcNow.Ticks;
            return true;
        }

        /// <summary>
        /// The setting to send; an empty password removes it.
        /// </summary>
        public core.Settings SetAdminPassword(string newPassword)
        {
            return new ExtrasSettings(protoHelper).SetAdminPasswd(newPassword.Length == 0 ? string.Empty : Hash(newPassword));
        }

        public static string Hash(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
        }

        public static string MakeToken(string passwordHash, ulong nc)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(passwordHash)))
            {
                return nc + ":" + ToHex(hmac.ComputeHash(Encoding.UTF8.GetBytes(nc.ToString())));
            }
        }

        private static string ToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
