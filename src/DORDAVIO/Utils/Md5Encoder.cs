/*
 * Hashes strings or integers with MD5 into 32-character lowercase hexadecimal text, optionally
 * with a salt placed in front. The one-argument overloads use the salt stored by setSalt, and the
 * two-argument overloads use only the salt passed in. Integers are hashed as their decimal text.
 */
using UnityEngine;

using System;
using System.Text;
using System.Security.Cryptography;

namespace DORDAVIO.Utils {
    public class Md5Encoder {
public Md5Encoder() {
}

string _salt = string.Empty;

private static Md5Encoder _instance = null;
public static Md5Encoder Instance {
            get {
        _instance = (_instance == null) ? new Md5Encoder() : _instance;
        return _instance;
}
}

        public void setSalt(string salt) {
            _salt = salt;
        }

        /// <summary>
        /// A non-empty salt is joined with an underscore, so salt "s" and input "x" hash the UTF-8
        /// bytes of "s_x". An empty or null salt hashes the input alone.
        /// </summary>
        public string Encode(string src) {
            if (_salt != string.Empty && _salt != null)
            {
                src = _salt + "_" + src;
            }

            UTF8Encoding ue = new UTF8Encoding();
            byte[] bytes = ue.GetBytes(src);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(bytes);

            string md = string.Empty;
            // Each of the 16 hash bytes becomes two hex digits, left-padded so 0x0A gives "0a"
            // rather than "a".
            for(int i = 0; i < result.Length; ++i) {
                md += Convert.ToString(result[i],
                                       16).PadLeft(2,
                                                   '0');
            }
            return md.PadLeft(32, '0');
        }

        public string Encode(string src, string salt) {
            if (salt != string.Empty && salt != null)
            {
                src = salt + "_" + src;
            }

            UTF8Encoding ue = new UTF8Encoding();
            byte[] bytes = ue.GetBytes(src);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(bytes);

            string md = string.Empty;
            for(int i = 0; i < result.Length; ++i) {
                md += Convert.ToString(result[i],
                                       16).PadLeft(2,
                                                   '0');
            }
            return md.PadLeft(32, '0');
        }

        public string Encode(int src) {
            return Encode(string.Empty + src);
        }

        public string Encode(int src, string salt) {
            return Encode(string.Empty + src, salt);
        }
    }
}
