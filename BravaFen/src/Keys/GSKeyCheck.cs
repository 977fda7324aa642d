/*
 * Checks a product key by decoding it with modular exponentiation and comparing the masked bits
 * with expected values. CheckKey strips dashes, parses the rest as hex into a long and passes its
 * eight bytes to Decrypt. Decrypt turns each two-byte pair into one byte via
 * GetModularExponentiation, and the resulting four bytes are read back as a uint. The key passes
 * when that uint, masked, equals the OR of the security value and the key value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Numerics;

namespace BravaFen.Keys
{
    public class GSKeyCheck
    {
        //
        // RSA
        //
        private const int PRIVATE_KEY = 6103;
        private const Int16 MODULUS = 10919;

        public GSKeyCheck()
        {
        }

        /// <summary>
        /// Each pair of bytes, read as a signed 16-bit value in the machine's byte order, yields
        /// one output byte, so the output is half the input length; an odd input length makes the
        /// last ToInt16 call throw, and the cast to byte keeps only the low 8 bits.
        /// </summary>
        public byte[] Decrypt(byte[] _encrypted)
        {
            List<byte> list = new List<byte>();

            for (int i = 0; i < _encrypted.Length; i += 2)
            {
                Int16 encryptedInt = BitConverter.ToInt16(_encrypted, i);
                long decryptedLong = GetModularExponentiation(encryptedInt, PRIVATE_KEY, MODULUS);

                list.Add((byte)decryptedLong);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Passes when the decoded bits selected by _mask equal _securityKey | _keyValue; for
        /// example, mask 0xFF00 and decoded 0x1234AB12 give 0xAB00, which matches security 0xA000
        /// with key value 0x0B00, and bits outside the mask are ignored.
        /// </summary>
        public bool CheckKey(string _strKey, uint _mask, uint _securityKey, uint _keyValue)
        {
            string strTrimmedKey = _strKey.Replace("-", "");

            long keyValue = ParseHexValue(strTrimmedKey);
            byte[] encrypted = BitConverter.GetBytes(keyValue);
            byte[] decrypted = Decrypt(encrypted);

            // An eight-byte long decodes to exactly four bytes, which this reads as one uint.
            uint decryptedUInt32 = BitConverter.ToUInt32(decrypted, 0);
            uint maskedValue = decryptedUInt32 & _mask;

            uint checkSum = _securityKey | _keyValue;

            return checkSum == maskedValue;
        }

        /// <summary>
        /// Performs the same check, but the parsed key is replaced by _testValue before decoding,
        /// so the key string has no effect on the result.
        /// </summary>
        public bool CheckKey(string _strKey, uint _mask, uint _securityKey, uint _keyValue, long _testValue)
        {
            string strTrimmedKey = _strKey.Replace("-", "");

            long keyValue = ParseHexValue(strTrimmedKey);
            keyValue = _testValue;
            byte[] encrypted = BitConverter.GetBytes(keyValue);
            byte[] decrypted = Decrypt(encrypted);

            uint decryptedUInt32 = BitConverter.ToUInt32(decrypted, 0);
            uint maskedValue = decryptedUInt32 & _mask;

            uint checkSum = _securityKey | _keyValue;

            return checkSum == maskedValue;
        }

        //
        // For internal use
        //
        // 16進文字列→数値変換
        // 16進数前提のためすべての文字は大文字として処理するが
        // 他の形式での文字列が渡された時は、どうなるか分からない
        private static long ParseHexValue(string _strValue)
        {
            // TryParse sets hexValue to 0 on failure, so invalid text returns 0 and the initial 1
            // is never returned.
            long hexValue = 1;
            if (_strValue.Contains('x'))
            {
                // Every lowercase x is removed, so "0x1F" becomes "01F", which parses to 31; an
                // uppercase X is not removed, so that text fails to parse and gives 0.
                _strValue = _strValue.Replace("x", "");
                long.TryParse(_strValue, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out hexValue);
            }
            else
            {
                long.TryParse(_strValue, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out hexValue);
            }

            return hexValue;
        }

        // 秘密鍵による解読 = 剰余のべき乗 mod MODULUS
        protected long GetModularExponentiation(long _base, long _exponent, long _modulus)
        {
            // Square-and-multiply takes one bit of the exponent per loop, starting from the low
            // end, multiplying the result in when the bit is 1 and squaring the base each time.
            // For base 3, exponent 5 and modulus 7, this gives result 3 with base 2, then base 4,
            // then result 12 mod 7 = 5, which matches 243 mod 7. A negative base can give a
            // negative result, because C# % keeps the dividend's sign.
            long result = 1;
            long exponent = _exponent;
            long bse = _base;
            while (exponent > 0)
            {
                if (exponent % 2 == 1)
                {
                    result = (result * bse) % _modulus;
                }
                exponent >>= 1;
                bse = (bse * bse) % _modulus;
            }
            return result;
        }
    }
}
