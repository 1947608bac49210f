/*
 * Provides the shared helpers of a Windows Forms agent client: hex, Base64, RSA, Triple DES and
 * MD5 conversions, AppSettings and XML lookups, date and amount formatting, and the Vietnamese
 * text blocks shown on screen and sent to printers for each transaction type. Server replies
 * arrive as ResponseData, and the display and print builders turn them into text.
 * CreatePrepaidObject turns one card of a prepaid reply into a PrepaidObject, which the prepaid
 * print-text builders, PrintThermal and PrintA4 then use. Much of the class reads or writes
 * process-wide state in GlobalVariables (main form, wait form, signed-in account, printer and page
 * layout choices) and in Config's prefix and product dictionaries. Methods that touch the UI check
 * InvokeRequired and run their work on the main form's thread through Invoke, so worker threads
 * can call them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BraleMex.Classes.Objects;
using System.Net;
using System.Net.Sockets;
using System.Globalization;

namespace BraleMex.Classes
{
    /// <summary>
    /// Holds no fields; every method works only from its arguments, GlobalVariables and Config, so
    /// a fresh instance behaves the same as any other and callers may create one wherever they need
    /// it.
    /// </summary>
    public class Utils
    {
        public Utils() { }

        /// <summary>
        /// Turns each pair of hex digits into one character whose code is that byte value, so
        /// "4142" yields "AB". An input shorter than two characters returns an empty string. An odd
        /// length greater than one throws ArgumentOutOfRangeException when the last single digit
        /// reaches Substring(0, 2).
        /// </summary>
        public string Hex2String(string hexvalue)
        {
            StringBuilder stringValue = new StringBuilder();
            if (hexvalue.Length < 2) return "";

            while (hexvalue.Length > 0)
            {
                // The string is consumed from the front two characters at a time; the loop only
                // ends cleanly when the length is even.
                string hexChar = hexvalue.Substring(0, 2);
                stringValue.Append((char)Convert.ToInt32(hexChar, 16));
                hexvalue = hexvalue.Substring(2);
            }

            return stringValue.ToString();
        }

        /// <summary>
        /// Writes each character's UTF-16 code in lowercase hex, padded to at least two digits, so
        /// "AB" gives "4142". Codes above 0xFF produce three or four digits with no separator, for
        /// example U+1EA1 becomes "1ea1". Such output does not read back correctly through
        /// Hex2String, which always takes two digits per character.
        /// </summary>
        public string String2Hex(string stringvalue)
        {
            int length;
            StringBuilder hexValue = new StringBuilder();

            length = stringvalue.Length;
            if (length == 0) return "";

            for (int x = 0; x < length; x++)
            {
                string value = stringvalue.Substring(x, 1);
                char charValue = value.ToCharArray(0, 1)[0];
                // PadLeft only widens short values: a tab (code 9) becomes "09", while wider codes
                // keep their full length.
                string hexChar = Convert.ToString((int)charValue, 16).PadLeft(2, '0');
                hexValue.Append(hexChar);

            }

            return hexValue.ToString();
        }

        /// <summary>
        /// Produces two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF"; Bin2Hex does
        /// the same in lowercase. An empty array returns an empty string.
        /// </summary>
        public string ByteArray2HexaString(byte[] bb)
        {
            string hex;
            string hexstr = "";

            for (int f = 0; f < bb.Length; f++)
            {
                hex = Convert.ToString(bb[f], 16);
                hex = hex.PadLeft(2, '0');
                hexstr += hex;
            }

            return hexstr.ToUpper();
        }

        /// <summary>
        /// Reads two hex digits per byte, in either case, into an array of Length / 2 bytes, so
        /// "0aFF" gives {0x0A, 0xFF}. An odd-length string throws ArgumentOutOfRangeException on
        /// its last digit, and a non-hex pair throws FormatException from Convert.ToInt32. Hex2Bin
        /// repeats this same logic.
        /// </summary>
        public byte[] HexaString2ByteArray(string hexvalue)
        {
            string hexChar;
            int x = 0;
            byte[] value = new byte[hexvalue.Length / 2];

            while (hexvalue.Length > 0)
            {
                hexChar = hexvalue.Substring(0, 2);
                value[x] = (byte)Convert.ToInt32(hexChar, 16);
                hexvalue = hexvalue.Substring(2);
                x++;
            }
            return value;
        }

        /// <summary>
        /// Returns the AppSettings value for key, or an empty string when the key is absent, so
        /// callers never get null from it.
        /// </summary>
        public string getConfig(string key)
        {
            // Get the AppSettings section.
            NameValueCollection appSettings;
            appSettings = ConfigurationManager.AppSettings;
            string keyvalue = "";

            try
            {
                keyvalue = appSettings[key];
                if (keyvalue == null) keyvalue = "";
            }
            catch (Exception)
            {
            }
            return keyvalue;
        }

        /// <summary>
        /// Falls back to defaultvalue whenever the key is missing, holds an empty string, or
        /// reading the settings throws; a key explicitly set to "" therefore also yields the
        /// default.
        /// </summary>
        public string getConfig(string key, string defaultvalue)
        {
            // Get the AppSettings section.
            NameValueCollection appSettings;
            appSettings = ConfigurationManager.AppSettings;
            string keyvalue = "";

            try
            {
                keyvalue = appSettings[key];
                if (keyvalue == null) keyvalue = "";
            }
            catch (Exception)
            {
                keyvalue = defaultvalue;
            }
            // This one check covers both the missing-key case, already turned into "" above, and
            // an explicitly empty setting.
            if (keyvalue.Length == 0) keyvalue = defaultvalue;
            return keyvalue;
        }

        /// <summary>
        /// Builds a new array one element shorter, with the same element type as source, and copies
        /// the elements before and after index around the gap. For source [a, b, c] and index 1,
        /// the first copy moves a and the second moves c into position 1, giving [a, c]. The source
        /// array itself is not modified.
        /// </summary>
        public Array RemoveAt(Array source, int index)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // Valid indexes run from 0 to Length - 1, so an empty array rejects every index.
            if ((0 > index) || (index >= source.Length))
                throw new ArgumentOutOfRangeException("index", index, "index is outside the bounds of source array");

            Array dest = Array.CreateInstance(source.GetType().GetElementType(), source.Length - 1);
            Array.Copy(source, 0, dest, 0, index);
            Array.Copy(source, index + 1, dest, index, source.Length - index - 1);

            return dest;
        }

        /// <summary>
        /// Strips null entries from the end of the array only, one RemoveAt call at a time; nulls
        /// before the last non-null entry stay. ["x", null, "y", null] becomes ["x", null, "y"],
        /// and an array of only nulls becomes empty. A null source throws NullReferenceException on
        /// Length.
        /// </summary>
        public string[] RemoveNullStringArray(string[] source)
        {
            if (source.Length > 0)
            {
                while (source[source.Length - 1] == null)
                {
                    source = (string[])RemoveAt(source, source.Length - 1);
                    // Without this break the loop condition would read source[-1] once every entry
                    // had been removed.
                    if (source.Length == 0) break;
                }
            }
            return source;
        }

        /// <summary>
        /// Parses strXml and returns the inner text of the first SingleNode found under the nodes
        /// matched by the SelectNode XPath, trying matches in document order. A parse failure is
        /// swallowed and leaves an empty document. The query then finds nothing, so the result is
        /// an empty string, the same as when no node matches.
        /// </summary>
        public string GetValueFromStringXML(string strXml, string SelectNode, string SingleNode)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                strXml = strXml.Trim();
                // Everything up to the first "?>" is cut off, which drops a leading XML
                // declaration or processing instruction before LoadXml sees the text.
                if (strXml.StartsWith("<?"))
                {
                    int pos = strXml.IndexOf("?>");
                    if (pos > -1)
                    {
                        strXml = strXml.Substring(pos + 2);
                    }
                }

                doc.LoadXml(strXml);
            }
            catch (Exception)
            {
            }

            if (doc != null)
            {
                //Lấy tất cả các node
                XmlNodeList nodes = doc.SelectNodes(SelectNode);
                if (nodes != null)
                {
                    //Cho vào vòng lặp
                    int i = 0;
                    // Returns at the first matched node that has a SingleNode child; later matches
                    // are not examined.
                    foreach (XmlNode node in nodes)
                    {
                        XmlNode nod = node.SelectSingleNode(SingleNode);
                        if (nod != null)
                        {
                            return nod.InnerText;
                        }
                        i++;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the OuterXml of a direct child of RootNode whose name equals SelectNode. If
        /// several children share that name the last one wins, because each match overwrites
        /// strResult. No match yields an empty string, and malformed XML throws from the
        /// XPathDocument constructor, which is not caught.
        /// </summary>
        public string GetOuterXML(string strXml, string RootNode, string SelectNode)
        {
            string strResult = "";

            TextReader textReader = new StringReader(strXml);
            XPathDocument xPathDoc = new XPathDocument(textReader);
            XPathNavigator xPathNav = xPathDoc.CreateNavigator();
            // The path only reaches the children of a document element named RootNode; deeper
            // descendants are never visited.
            XPathNodeIterator XPathNav = xPathNav.Select("/" + RootNode + "/*"); // select all nodes inside root node

            while (XPathNav.MoveNext())
            {
                //Bóc node tiếp theo
                XPathNavigator nodeData = XPathNav.Current;
                // Name is the qualified name, so a prefixed element such as "a:Item" only matches
                // when SelectNode carries the same prefix.
                if (nodeData.Name.Equals(SelectNode))
                {
                    strResult = nodeData.OuterXml;
                }
            }

            return strResult;
        }

        /// <summary>
        /// Loads strXml and moves from the document node to the top-level element named RootNode in
        /// the empty namespace. It parses XMLInsert as markup, appends it as that element's last
        /// child and returns the whole document as a string. Malformed input in either string
        /// throws.
        /// </summary>
        public string InsertXMLtoXML(string strXml, string XMLInsert, string RootNode)
        {
            XmlDocument strXmlDoc = new XmlDocument();
            strXmlDoc.LoadXml(strXml);

            //Insert XML to strResult
            XPathNavigator strResultNav = strXmlDoc.CreateNavigator();
            strResultNav.MoveToChild(RootNode, "");
            strResultNav.AppendChild(XMLInsert);

            return strXmlDoc.OuterXml;
        }

        /// <summary>
        /// Builds a 12-character id from the last digit of the year, the three-digit day of the
        /// year and an 8-digit random number. For day 45 of a year ending in 7 and a random value
        /// of 12345678 the result is "704512345678". Because getRandomNumber sleeps, each call
        /// takes at least 100 ms.
        /// </summary>
        public string getUniqueID()
        {
            DateTime now = DateTime.Now;
            int randomnum = getRandomNumber(10000000, 99999999);
            // For a four-digit year Substring(3) leaves just the final digit; DayOfYear runs from
            // 1 to 366 and is padded to three digits.
            return now.Year.ToString().Substring(3) + now.DayOfYear.ToString().PadLeft(3, '0') + randomnum.ToString();
        }

        /// <summary>
        /// Returns a value from min up to max - 1, since Random.Next excludes its upper bound, so
        /// getUniqueID never gets 99999999. A new Random is created on every call. The 100 ms sleep
        /// blocks the calling thread, which is the UI thread when this is called from a form
        /// handler.
        /// </summary>
        public int getRandomNumber(int min, int max)
        {
            Random random = new Random();
            Thread.Sleep(100);
            return random.Next(min, max);
        }

        /// <summary>
        /// Encodes the text as UTF-8 and then Base64, so "Hi" becomes "SGk=". An empty string
        /// returns "" directly, and null throws NullReferenceException on Length.
        /// </summary>
        public string base64Encode(string data)
        {
            if (data.Length == 0) return "";

            byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(data);
            string encoded = Convert.ToBase64String(encbuff);
            return encoded;
        }

        /// <summary>
        /// Encodes raw bytes with no text conversion; a null array throws ArgumentNullException.
        /// </summary>
        public string base64Encode(byte[] data)
        {
            string encoded = Convert.ToBase64String(data);
            return encoded;
        }

        /// <summary>
        /// Base64-decodes data and reads the bytes as UTF-8, so "SGk=" gives "Hi". If data is not
        /// valid Base64 the exception is swallowed and the input comes back unchanged; a null input
        /// likewise returns null. Byte sequences that are not valid UTF-8 are replaced with U+FFFD
        /// by the default decoder rather than failing.
        /// </summary>
        public string base64Decode(string data)
        {
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
            System.Text.Decoder utf8Decode = encoder.GetDecoder();
            string result = data;
            try
            {
                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded, 0);
                result = new String(decoded);
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// True only when the whole string is one or more hex digits of either case; "" and "0x1F"
        /// are false. \Z also lets one trailing newline through, so "AB\n" matches. The \b anchors
        /// add nothing because hex digits are all word characters.
        /// </summary>
        public bool IsHexaString(string str)
        {
            return Regex.IsMatch(str, @"\A\b[0-9a-fA-F]+\b\Z");
        }

        /// <summary>
        /// Returns the member name from a lambda such as () =&gt; account.Balance, giving
        /// "Balance". A body that is not a member access makes the cast throw InvalidCastException.
        /// That includes a constant, or a value-type member boxed when T is object.
        /// </summary>
        public string getExpressionName<T>(Expression<Func<T>> expr)
        {
            MemberExpression me = (MemberExpression)expr.Body;
            return me.Member.Name;
        }

        /// <summary>
        /// Encrypts the text with the embedded RSA key in chunks small enough for OAEP padding and
        /// concatenates the Base64 of each chunk. The text is encoded as UTF-32, four bytes per
        /// character, so a 30-character string is 120 bytes and splits into chunks of 86 and 34
        /// bytes. Each chunk becomes one 128-byte ciphertext of 172 Base64 characters, 344
        /// characters in total here. DecryptRSA relies on that fixed block width to split the
        /// string again.
        /// </summary>
        public string EncryptRSA(string inputString)
        {
            string publicckey = "<RSAKeyValue><Modulus>kBmun/odn6Q4JWR+8FFlXo4G9cpCB+yoemUSeU/xZfG3yuR4HNV0uOa64bjwrPbShPFYYSkMajjukti4PUG7rPpd27nCOInV/M/Uz80nR0j6dprSMjVkDHJmYu3yjAJ8aj6EDDX6QCogRlcdPejqzlbDzC1o6IiunkgugS0sAck=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            int size = 1024;

            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(size);
            // FromXmlString replaces the key made by the constructor with the modulus and exponent
            // from the XML; the arithmetic below uses the fixed 1024, not a size read from the
            // loaded key.
            provider.FromXmlString(publicckey);

            // 1024 bits gives 128-byte RSA blocks.
            int packSize = size / 8;
            byte[] bytesToEncrypt = Encoding.UTF32.GetBytes(inputString);

            // OAEP with SHA-1, which the true flag on Encrypt selects, takes 42 bytes of each
            // block, so at most 128 - 42 = 86 plaintext bytes fit in one block.
            int andSize = packSize - 42;
            int dataLength = bytesToEncrypt.Length;

            int integerPart = dataLength / andSize;

            StringBuilder sBuilder = new StringBuilder();
            // The loop runs integerPart + 1 times so the final pass takes the remainder. When the
            // byte count is an exact multiple of 86, including an empty string, that final pass
            // builds a zero-length chunk and still emits a block.
            for (int i = 0; i <= integerPart; i++)
            {
                // Chunk length is the 86-byte maximum except on the last pass, where it is
                // whatever bytes remain.
                var tempBytes = new byte[
                  (dataLength - andSize * i > andSize) ?
                   andSize : dataLength - andSize * i];
                Buffer.BlockCopy(bytesToEncrypt, andSize * i,
                  tempBytes, 0, tempBytes.Length);
                var encryptedBytes = provider.Encrypt(tempBytes, true);
                // The ciphertext bytes are reversed before encoding. DecryptRSA reverses each
                // block back, so the two methods must change together.
                Array.Reverse(encryptedBytes);
                // 128 bytes encode to 172 Base64 characters, ending in one "=" of padding, because
                // 128 leaves a remainder of 2 when divided by 3.
                sBuilder.Append(Convert.ToBase64String(encryptedBytes));
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Undoes EncryptRSA. It splits the input into fixed 172-character Base64 blocks, reverses
        /// each decoded block, decrypts it with OAEP and joins the plaintext bytes before reading
        /// them as UTF-32. RSA decryption requires the key loaded from the XML to include private
        /// parameters. A block that fails the OAEP checks throws CryptographicException, which is
        /// not caught here.
        /// </summary>
        public string DecryptRSA(string inputString)
        {
            string privatekey = "<RSAKeyValue>YOUR_RSA_PRIVATE_KEY_XML</RSAKeyValue>";
            int size = 1024;

            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(size);
            provider.FromXmlString(privatekey);

            // Computes the Base64 length of one 128-byte block: 128 % 3 is 2, so the length is 128
            // / 3 * 4 + 4 = 42 * 4 + 4 = 172. A block size divisible by 3 would need no padded
            // final group.
            var len = size / 8 % 3 != 0 ? size / 8 / 3 * 4 + 4 : size / 8 / 3 * 4;
            // Integer division drops trailing characters that do not fill a whole block, so they
            // are ignored rather than rejected.
            int number = inputString.Length / len;
            ArrayList arrList = new ArrayList();

            for (int i = 0; i < number; i++)
            {
                var divBytes = Convert.FromBase64String(inputString.Substring(len * i, len));
                Array.Reverse(divBytes);
                arrList.AddRange(provider.Decrypt(divBytes, true));
            }

            // ArrayList.ToArray with the Byte type yields a byte[], which UTF-32 reads four bytes
            // per character.
            return Encoding.UTF32.GetString(
              arrList.ToArray(Type.GetType("System.Byte")) as Byte[]);
        }

        /// <summary>
        /// Uses double.TryParse under the current culture, so signs, exponents, surrounding spaces
        /// and the culture's decimal point and group separators are all accepted; "1e5" and "-3"
        /// count as numeric. isOKMSISDN and getTelcoNameFromPrefix reject "." and "," before
        /// calling this, since those would otherwise pass.
        /// </summary>
        public bool IsNumeric(string stringToTest)
        {
            double result;
            return double.TryParse(stringToTest, out result);
        }

        /// <summary>
        /// Hashes the text with MD5 and returns the 16-byte digest as 32 lowercase hex digits.
        /// Encoding.Default depends on the runtime and the system code page, so non-ASCII text can
        /// hash differently on machines with different settings.
        /// </summary>
        public string GenerateMD5(string original)
        {
            byte[] tmpSource, tmpHash;
            MD5 md5 = new MD5CryptoServiceProvider();

            tmpSource = Encoding.Default.GetBytes(original);
            tmpHash = md5.ComputeHash(tmpSource);

            return BitConverter.ToString(tmpHash).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Returns a machine fingerprint, not a network address. It hashes with MD5 the system
        /// volume's serial number followed by the processor ID, both read through WMI. Any WMI
        /// failure is swallowed and the parts gathered so far are still hashed, so a machine where
        /// both reads fail yields the MD5 of an empty string.
        /// </summary>
        public string GetMAC()
        {
            string HDDNum, CPUID, Drivename;
            ManagementObjectCollection MOCol = null;
            HDDNum = "";
            Drivename = "";
            CPUID = "";

            try
            {
                // the CPUID
                ManagementObjectSearcher MOS = new ManagementObjectSearcher("Select * From Win32_processor");
                MOCol = MOS.Get();
                CPUID = "";
                if (MOCol.Count > 0)
                {
                    // When several processors are listed, each non-null ProcessorID overwrites the
                    // previous one, so the last in WMI's order is used.
                    foreach (ManagementObject CPU in MOCol)
                    {
                        if (CPU["ProcessorID"] != null)
                            CPUID = CPU["ProcessorID"].ToString();
                    }
                }

                // GetPathRoot of the system directory gives a root such as "C:\"; Remove(1, 2)
                // keeps only the drive letter, which the next line rebuilds into the deviceid key
                // "C:" for Win32_LogicalDisk.
                Drivename = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);

                //logicaldisk return the logic disk information
                //this section return the volumn serial number to the string HDDNum
                ManagementObject MObj = new ManagementObject(@"win32_logicaldisk.deviceid=""" + Drivename.Remove(1, 2) + @":""");
                MObj.Get();
                // If the volume reports no serial number, the indexer returns null and ToString
                // throws; the catch absorbs this and HDDNum stays empty.
                HDDNum = MObj["VolumeSerialNumber"].ToString();
            }
            catch (Exception)
            {
            }

            //the HDDNum is the volumn serial number , it is a part of the user computer system information
            return GenerateMD5(HDDNum + CPUID);
        }

        public string getAPPVersion()
        {
            // Get App Version
            string path = Assembly.GetAssembly(this.GetType()).Location;
            AssemblyName ass = AssemblyName.GetAssemblyName(path);
            return ass.Version.ToString();
        }

        public string getShortAPPVersion()
        {
            // Get App Version
            string apv = "";
            string path = Assembly.GetAssembly(this.GetType()).Location;
            AssemblyName ass = AssemblyName.GetAssemblyName(path);
            apv = ass.Version.Major.ToString() + '.' + ass.Version.Minor.ToString() + '.' + ass.Version.Build.ToString();
            return apv;
        }

        /// <summary>
        /// Parses exactly 14 digits as year, month, day, hour (00–23), minute and second and
        /// rewrites them as day/month/year hour:minute:second. Anything else, including null or
        /// extra characters, returns an empty string. No culture is passed to ToString, so the "/"
        /// and ":" in the output pattern become the current culture's date and time separators.
        /// </summary>
        public string ReformatTransTime(string yyyyMMddHHmmss)
        {
            string strValue = "";
            string[] dateFormats = { "yyyyMMddHHmmss" };
            DateTime result;
            if (DateTime.TryParseExact(yyyyMMddHHmmss, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                strValue = result.ToString("dd/MM/yyyy HH:mm:ss");
            }
            return strValue;
        }

        /// <summary>
        /// Same parse as ReformatTransTime but returns the DateTime itself, with DateTime.MinValue
        /// standing for unparseable input, so callers must test for MinValue.
        /// </summary>
        public DateTime TransTimeToDate(string yyyyMMddHHmmss)
        {
            string[] dateFormats = { "yyyyMMddHHmmss" };
            DateTime result;
            if (DateTime.TryParseExact(yyyyMMddHHmmss, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            else return DateTime.MinValue;
        }

        /// <summary>
        /// Left-pads the order number with zeros to six characters: "42" becomes "000042", longer
        /// values pass through unchanged, and null throws.
        /// </summary>
        public string ReformatORD(string ord)
        {
            return ord.PadLeft(6, '0');
        }

        /// <summary>
        /// Converts an eight-digit year-month-day string to day/month/year, returning "" when it
        /// does not parse; the "/" again follows the current culture's date separator.
        /// </summary>
        public string ReformatExpDate(string yyyyMMdd)
        {
            string strValue = "";
            string[] dateFormats = { "yyyyMMdd" };
            DateTime result;
            if (DateTime.TryParseExact(yyyyMMdd, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                strValue = result.ToString("dd/MM/yyyy");
            }
            return strValue;
        }

        /// <summary>
        /// Builds the multi-line Vietnamese summary shown on screen after a transaction. trans_type
        /// picks the header and fields, and the agent id and name come from
        /// GlobalVariables.ACCOUNT_INFO. Amounts are normalized first, then one switch branch
        /// writes all the lines. The last line of every branch uses Append, so the text has no
        /// trailing newline. Exceptions from malformed numbers or a null state are not caught and
        /// reach the caller.
        /// </summary>
        public string GetDisplayTransaction(string trans_type, ResponseData response, int prepaidCount)
        {
            StringBuilder sb;
            string sBalance = "";
            string sAmount = "";
            string sOrd = "";
            string sTrace = "";
            string sTransTime = "";

            // Balance and amount are read with en-US rules ("." for decimals, "," for grouping)
            // and written with "N0" under the current culture, rounding to whole units:
            // "1234567.4" becomes "1,234,567" on an en-US machine. A non-numeric value throws
            // FormatException.
            if (response.balance != null) sBalance = double.Parse(response.balance, new CultureInfo("en-US")).ToString("N0");
            if (response.amount != null) sAmount = double.Parse(response.amount, new CultureInfo("en-US")).ToString("N0");
            // Fields left null keep their "" defaults, so a missing value prints as an empty field
            // rather than failing.
            if (response.ord != null) sOrd = response.ord.PadLeft(6, '0');
            if (response.tracenumber != null) sTrace = response.tracenumber;
            if (response.transtime != null) sTransTime = ReformatTransTime(response.transtime);

            sb = new StringBuilder();
            // Cases match by value regardless of their order, so the default section runs only for
            // a trans_type not named in any case, and its last line prints that raw value.
            switch (trans_type)
            {
                default:
                    sb.AppendLine("******* THÔNG TIN GIAO DỊCH *******");
                    // Every branch follows this rule: state "0" shows just the server message, and
                    // any other state shows "state - message". A null state throws
                    // NullReferenceException.
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.Append("Loại GD          : " + trans_type);
                    break;
                case "balance":
                    sb.AppendLine("******* VẤN TIN TÀI KHOẢN *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + sTrace);
                    sb.Append("Thời gian GD     : " + sTransTime);
                    break;
                case "topup":
                case "topupbatch":
                    sb.AppendLine("******* NẠP TIỀN TRỰC TIẾP *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Số GD Nhà mạng   : " + response.partnertrace);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Mạng             : " + response.product_type);
                    sb.AppendLine("Tài khoản nạp    : " + response.topup_account);
                    // On success the top-up value is the final line. On failure that line ends
                    // with a newline and the decoded operator message follows it.
                    if (response.state.Equals("0"))
                    {
                        // A null or empty topup_value counts as 0. Any other value must be a whole
                        // number in int range; "10000.5" or a larger number makes int.Parse throw.
                        sb.Append("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                        // sms_content is Base64 text; if it does not decode, base64Decode returns
                        // it unchanged, and a null value prints as an empty field.
                        sb.Append("Nội dung Telco   : " + base64Decode(response.sms_content));
                    }
                    break;
                case "simtransfer":
                case "simtransfervp":
                    sb.AppendLine("******* NẠP TIỀN SIM ĐA NĂNG *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Số GD Nhà mạng   : " + response.partnertrace);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Số SIM đa năng   : " + response.topup_account);
                    if (response.state.Equals("0"))
                    {
                        sb.Append("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                        sb.Append("Nội dung Telco   : " + base64Decode(response.sms_content));
                    }                    
                    break;
                // These three types share one layout; only the header differs, chosen just below.
                case "fundtransfer":
                case "receivedfund":
                case "refund":
                    if (trans_type.Equals("receivedfund") || trans_type.Equals("refund"))
                    {
                        sb.AppendLine("******* NHẬN TIỀN *******");
                    }
                    else
                    {
                        sb.AppendLine("******* CHUYỂN KHOẢN ĐẠI LÝ *******");
                    }
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Mã đại lý nhận   : " + response.account_number2);
                    sb.Append("Nội dung         : " + response.content);
                    break;
                case "postpaid":
                    sb.AppendLine("******* THANH TOÁN TRẢ SAU *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Số GD Nhà mạng   : " + response.partnertrace);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Mạng             : " + response.product_type);
                    sb.AppendLine("Số ĐT Th.Toán    : " + response.topup_account);
                    if (response.state.Equals("0"))
                    {
                        sb.Append("Số tiền Th.Toán  : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("Số tiền Th.Toán  : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                        sb.Append("Nội dung Telco   : " + base64Decode(response.sms_content));
                    }
                    break;
                // prepaidCount selects the layout. 0 gives the plain header with full details, and
                // 1 adds "(1)" to the header with the same details. Any other value adds the count
                // but leaves out the agent, card type and face value lines.
                case "prepaid":
                    if (prepaidCount == 0)
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                        sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                        sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                        sb.AppendLine("Số dư tài khoản  : " + sBalance);
                        sb.AppendLine("Số thứ tự        : " + sOrd);
                        sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                        sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                        sb.AppendLine("Loại thẻ         : " + response.product_type);
                        // The face value is the number after the first four characters of
                        // product_type times 1000, so "ABCD50" shows 50,000. A product_type of
                        // four characters or fewer, or with non-digits after them, throws.
                        sb.AppendLine("Mệnh giá         : " + (int.Parse(response.product_type.Substring(4)) * 1000).ToString("N0"));
                        // quantity must be an integer string; a null value throws
                        // ArgumentNullException.
                        sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                    }
                    else if (prepaidCount == 1)
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC (" + prepaidCount.ToString() + ") *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                        sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                        sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                        sb.AppendLine("Số dư tài khoản  : " + sBalance);
                        sb.AppendLine("Số thứ tự        : " + sOrd);
                        sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                        sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                        sb.AppendLine("Loại thẻ         : " + response.product_type);
                        sb.AppendLine("Mệnh giá         : " + (int.Parse(response.product_type.Substring(4)) * 1000).ToString("N0"));
                        sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC (" + prepaidCount.ToString() + ") *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                        sb.AppendLine("Số dư tài khoản  : " + sBalance);
                        sb.AppendLine("Số thứ tự        : " + sOrd);
                        sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                        sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                        sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                    }
                    break;
                case "sendsms":
                    sb.AppendLine("******* GỬI TIN NHẮN SMS *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Số ĐT nhận       : " + response.topup_account);
                    // The SMS body arrives Base64-encoded and is decoded here for display.
                    sb.Append("Nội dung         : " + base64Decode(response.sms_content));
                    break;
                case "topupdata":
                    sb.AppendLine("******* NẠP Data 3G/4G/5G *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Số GD Nhà mạng   : " + response.partnertrace);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    // The package line joins provider_code and product_type with "/".
                    sb.AppendLine("Gói cước         : " + response.provider_code + "/" + response.product_type);
                    sb.AppendLine("Số điện thoại    : " + response.topup_account);
                    if (response.state.Equals("0"))
                    {
                        sb.Append("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("Số tiền nạp      : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                        sb.Append("Nội dung Telco   : " + base64Decode(response.sms_content));
                    }
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds receipt text for printing. It mirrors GetDisplayTransaction but covers fewer
        /// types, so "simtransfer", "simtransfervp" and "sendsms" fall to the default layout.
        /// Top-up, postpaid, first-prepaid and data receipts branch on
        /// GlobalVariables.THERMAL_PRINTER_TYPE. The PRINT_THERMAL80 layout joins pairs of fields
        /// on one line, and any other printer type prints one field per line.
        /// </summary>
        public string GetPrintTextTransaction(string trans_type, ResponseData response, int prepaidCount)
        {
            StringBuilder sb;
            string sBalance = "";
            string sAmount = "";
            string sOrd = "";

            // Only balance, amount and order number are prepared up front; trace number and time
            // are read from response inside each branch.
            if (response.balance != null) sBalance = double.Parse(response.balance, new CultureInfo("en-US")).ToString("N0");
            if (response.amount != null) sAmount = double.Parse(response.amount, new CultureInfo("en-US")).ToString("N0");
            if (response.ord != null) sOrd = response.ord.PadLeft(6, '0');

            sb = new StringBuilder();
            switch (trans_type)
            {
                default:
                    sb.AppendLine("******* THÔNG TIN GIAO DỊCH *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.Append("Loại GD          : " + trans_type);
                    break;
                case "balance":
                    sb.AppendLine("******* VẤN TIN TÀI KHOẢN *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    // The balance receipt uses short labels without column padding, unlike the
                    // on-screen balance text.
                    sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số dư : " + sBalance);
                    sb.AppendLine("Số thứ tự : " + sOrd);
                    sb.AppendLine("Số giao dịch : " + response.tracenumber);
                    sb.Append("Thời gian GD : " + ReformatTransTime(response.transtime));
                    break;
                case "topup":
                case "topupbatch":
                    sb.AppendLine("******* NẠP TIỀN TRỰC TIẾP *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái : " + response.state + " - " + response.message);
                    }
                    // Top-up receipts leave out the amount and balance lines that the on-screen
                    // text shows.
                    switch (GlobalVariables.THERMAL_PRINTER_TYPE)
                    {
                        case PrintThermalType.PRINT_THERMAL80:
                            sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự : " + sOrd + "; Số giao dịch : " + response.tracenumber);
                            sb.AppendLine("Thời gian GD : " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Mạng : " + response.product_type + "; SĐT / TK nạp: " + response.topup_account);
                            sb.Append("Số tiền nạp : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                        default:
                            sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự : " + sOrd);
                            sb.AppendLine("Số giao dịch : " + response.tracenumber);
                            sb.AppendLine("Thời gian GD : " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Mạng : " + response.product_type);
                            sb.AppendLine("SĐT/TK nạp : " + response.topup_account);
                            sb.Append("Số tiền nạp : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                    }
                    break;
                case "fundtransfer":
                case "receivedfund":
                case "refund":
                    if (trans_type.Equals("receivedfund") || trans_type.Equals("refund"))
                    {
                        sb.AppendLine("******* NHẬN TIỀN *******");
                    }
                    else
                    {
                        sb.AppendLine("******* CHUYỂN KHOẢN ĐẠI LÝ *******");
                    }
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                    sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                    sb.AppendLine("Số tiền g.dịch   : " + sAmount);
                    sb.AppendLine("Số dư tài khoản  : " + sBalance);
                    sb.AppendLine("Số thứ tự        : " + sOrd);
                    sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                    sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                    sb.AppendLine("Mã đại lý nhận   : " + response.account_number2);
                    sb.Append("Nội dung         : " + response.content);
                    break;
                case "postpaid":
                    sb.AppendLine("******* THANH TOÁN TRẢ SAU *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái       : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                    }
                    switch (GlobalVariables.THERMAL_PRINTER_TYPE)
                    {
                        case PrintThermalType.PRINT_THERMAL80:
                            sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự : " + sOrd + "; Số giao dịch: " + response.tracenumber);
                            sb.AppendLine("Mạng : " + response.product_type + "; Thời gian: " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Số ĐT Th.Toán    : " + response.topup_account);
                            sb.Append("Số tiền Th.Toán  : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                        default:
                            sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự        : " + sOrd);
                            sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                            sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Mạng             : " + response.product_type);
                            sb.AppendLine("Số ĐT Th.Toán    : " + response.topup_account);
                            sb.Append("Số tiền Th.Toán  : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                    }
                    break;
                // Only the first card (prepaidCount 0) gets the printer-dependent layout. Count 1
                // always uses the one-field-per-line form, and any other count prints just order,
                // trace, time and quantity.
                case "prepaid":
                    if (prepaidCount == 0)
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        switch (GlobalVariables.THERMAL_PRINTER_TYPE)
                        {
                            case PrintThermalType.PRINT_THERMAL80:
                                sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                                sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                                sb.AppendLine("Số thứ tự        : " + sOrd + "; Số giao dịch: " + response.tracenumber);
                                sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                                sb.AppendLine("Loại thẻ         : " + response.product_type);
                                sb.AppendLine("Mệnh giá         : " + (int.Parse(response.product_type.Substring(4)) * 1000).ToString("N0"));
                                sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                                break;
                            default:
                                sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                                sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                                sb.AppendLine("Số thứ tự        : " + sOrd);
                                sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                                sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                                sb.AppendLine("Loại thẻ         : " + response.product_type);
                                sb.AppendLine("Mệnh giá         : " + (int.Parse(response.product_type.Substring(4)) * 1000).ToString("N0"));
                                sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                                break;
                        }
                    }
                    else if (prepaidCount == 1)
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC (" + prepaidCount.ToString() + ") *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        sb.AppendLine("Mã đại lý        : " + GlobalVariables.ACCOUNT_INFO.accountid);
                        sb.AppendLine("Tên đại lý       : " + GlobalVariables.ACCOUNT_INFO.account_name);
                        sb.AppendLine("Số thứ tự        : " + sOrd);
                        sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                        sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                        sb.AppendLine("Loại thẻ         : " + response.product_type);
                        sb.AppendLine("Mệnh giá         : " + (int.Parse(response.product_type.Substring(4)) * 1000).ToString("N0"));
                        sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                    }
                    else
                    {
                        sb.AppendLine("******* MUA MÃ THẺ TRẢ TRƯỚC (" + prepaidCount.ToString() + ") *******");
                        if (response.state.Equals("0"))
                        {
                            sb.AppendLine("Trạng thái       : " + response.message);
                        }
                        else
                        {
                            sb.AppendLine("Trạng thái       : " + response.state + " - " + response.message);
                        }
                        sb.AppendLine("Số thứ tự        : " + sOrd);
                        sb.AppendLine("Số giao dịch     : " + response.tracenumber);
                        sb.AppendLine("Thời gian GD     : " + ReformatTransTime(response.transtime));
                        sb.Append("Số lượng         : " + int.Parse(response.quantity).ToString("N0"));
                    }
                    break;
                case "topupdata":
                    sb.AppendLine("******* NẠP DATA 3G/4G/5G *******");
                    if (response.state.Equals("0"))
                    {
                        sb.AppendLine("Trạng thái : " + response.message);
                    }
                    else
                    {
                        sb.AppendLine("Trạng thái : " + response.state + " - " + response.message);
                    }
                    switch (GlobalVariables.THERMAL_PRINTER_TYPE)
                    {
                        case PrintThermalType.PRINT_THERMAL80:
                            sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự : " + sOrd + "; Số giao dịch : " + response.tracenumber);
                            sb.AppendLine("Thời gian GD : " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Gói cước : " + response.product_type + "; Số điện thoại: " + response.topup_account);
                            sb.Append("Số tiền nạp : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                        default:
                            sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
                            sb.AppendLine("Tên đại lý : " + GlobalVariables.ACCOUNT_INFO.account_name);
                            sb.AppendLine("Số thứ tự : " + sOrd);
                            sb.AppendLine("Số giao dịch : " + response.tracenumber);
                            sb.AppendLine("Thời gian GD : " + ReformatTransTime(response.transtime));
                            sb.AppendLine("Gói cước : " + response.product_type);
                            sb.AppendLine("Số điện thoại : " + response.topup_account);
                            sb.Append("Số tiền nạp : " + (int.Parse((response.topup_value == null || response.topup_value.Length == 0 ? "0" : response.topup_value))).ToString("N0"));
                            break;
                    }
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns at most the first length characters of st, counting from its first character,
        /// and "" for null; a string no longer than length comes back as is, and a negative length
        /// throws from Substring.
        /// </summary>
        public string subString(string st, int start, int length)
        {
            if (st == null) return "";
            if (st.Length <= length) return st;
            else return st.Substring(0, length);
        }

        /// <summary>
        /// Builds the text for one prepaid card on a thermal receipt. The PRINT_THERMAL80 layout
        /// pairs serial with expiry, both hotlines, trace with order and agent with time on shared
        /// lines, and other printer types list each field alone. The agent name is cut to 25
        /// characters. A null advertisement still adds an empty line, since AppendLine(null) writes
        /// just the line break.
        /// </summary>
        public string GetPrintTextPrepaidThermal(PrepaidObject prepaidObject)
        {
            StringBuilder sb;
            sb = new StringBuilder();
            switch (GlobalVariables.THERMAL_PRINTER_TYPE)
            {
                case PrintThermalType.PRINT_THERMAL80:
                    sb.AppendLine("Số Seri: " + prepaidObject.serial + "; Hết hạn: " + prepaidObject.expdate);
                    sb.AppendLine("CSKH: " + prepaidObject.hotline + "; CSKH ZENVILIA: " + prepaidObject.hotline_company);
                    sb.AppendLine("Cách Nạp tiền: " + prepaidObject.help_topup);
                    sb.AppendLine("Số GD: " + prepaidObject.tracenumber + "; Số TT: " + prepaidObject.ord);
                    sb.AppendLine("Mã Đại lý: " + prepaidObject.accountid + "; Thời gian: " + prepaidObject.transtime);
                    sb.AppendLine("Tên ĐL: " + subString(prepaidObject.account_name, 0, 25));
                    sb.AppendLine(prepaidObject.advertisment1);
                    sb.AppendLine(prepaidObject.advertisment2);
                    break;
                default:
                    sb.AppendLine("Số Seri: " + prepaidObject.serial);
                    sb.AppendLine("Hết hạn: " + prepaidObject.expdate);
                    sb.AppendLine("CSKH: " + prepaidObject.hotline);
                    sb.AppendLine("Nạp tiền: " + prepaidObject.help_topup);
                    sb.AppendLine("Số GD: " + prepaidObject.tracenumber);
                    sb.AppendLine("Số TT: " + prepaidObject.ord);
                    sb.AppendLine("Thời gian: " + prepaidObject.transtime);
                    sb.AppendLine("Mã Đại lý: " + prepaidObject.accountid);
                    sb.AppendLine("Tên ĐL: " + subString(prepaidObject.account_name, 0, 25));
                    sb.AppendLine("CSKH: " + prepaidObject.hotline_company);
                    sb.AppendLine(prepaidObject.advertisment1);
                    sb.AppendLine(prepaidObject.advertisment2);
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the text beside one card on an A4 sheet. The nine common lines always appear, and
        /// GlobalVariables.PRINT_A4_TYPE decides the extras. 4x4 and 5x4 add the company hotline
        /// and the first advertisement, 4x3 and 5x3 add the hotline and both advertisements, and
        /// 4x5 and 5x5 add nothing.
        /// </summary>
        public string GetPrintTextPrepaidA4(PrepaidObject prepaidObject)
        {
            StringBuilder sb;
            sb = new StringBuilder();
            sb.AppendLine("Số Seri: " + prepaidObject.serial);
            sb.AppendLine("Hết hạn: " + prepaidObject.expdate);
            sb.AppendLine("CSKH: " + prepaidObject.hotline);
            sb.AppendLine("Nạp tiền: " + prepaidObject.help_topup);
            sb.AppendLine("Số GD: " + prepaidObject.tracenumber);
            sb.AppendLine("Số TT: " + prepaidObject.ord);
            sb.AppendLine("Thời gian: " + prepaidObject.transtime);
            sb.AppendLine("Mã đại lý: " + prepaidObject.accountid);
            sb.AppendLine("Tên ĐL: " + subString(prepaidObject.account_name, 0, 25));
            switch (GlobalVariables.PRINT_A4_TYPE)
            {
                case PrintA4Sizes.SIZE4X4:
                case PrintA4Sizes.SIZE5X4:
                    sb.AppendLine("CSKH : " + prepaidObject.hotline_company);
                    sb.AppendLine(prepaidObject.advertisment1);
                    break;
                case PrintA4Sizes.SIZE4X3:
                case PrintA4Sizes.SIZE5X3:
                    sb.AppendLine("CSKH : " + prepaidObject.hotline_company);
                    sb.AppendLine(prepaidObject.advertisment1);
                    sb.AppendLine(prepaidObject.advertisment2);
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a fixed success sample with the current local time and the signed-in agent's id
        /// and name; ACCOUNT_INFO must be set or this throws.
        /// </summary>
        public string GetPrintTextTest()
        {
            StringBuilder sb;

            sb = new StringBuilder();
            sb.AppendLine("Trạng thái : THÀNH CÔNG");
            sb.AppendLine("Thời gian : " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            sb.AppendLine("Mã đại lý : " + GlobalVariables.ACCOUNT_INFO.accountid);
            sb.AppendLine("Tên ĐL : " + GlobalVariables.ACCOUNT_INFO.account_name);

            return sb.ToString();
        }

        /// <summary>
        /// Builds the PrepaidObject for card number index of a prepaid reply. It combines the
        /// reply's trace and time, the card's serial, code and expiry, product details from
        /// Config.getProductInfo and print settings from GlobalVariables. The card index is
        /// appended to the order number, so ord "42" and index 3 give "000042-3". A null product
        /// from the lookup throws NullReferenceException.
        /// </summary>
        public PrepaidObject CreatePrepaidObject(ResponseData response, int index, string serial, string code, string expdate)
        {
            PrepaidObject prepaidObject;
            ProductInfo product = Config.getProductInfo(response.product_type);
            prepaidObject = new PrepaidObject();
            prepaidObject.accountid = response.accountid;
            prepaidObject.account_name = GlobalVariables.ACCOUNT_INFO.account_name;
            prepaidObject.tracenumber = response.tracenumber;
            prepaidObject.ord = ReformatORD(response.ord) + "-" + index.ToString();
            prepaidObject.transtime = ReformatTransTime(response.transtime);
            prepaidObject.product_type = response.product_type;
            prepaidObject.serial = serial;
            prepaidObject.code = code;
            prepaidObject.expdate = expdate;
            // face_value must be a whole number string; it is shown with "N0" grouping, so
            // "100000" becomes "100,000" on an en-US machine.
            prepaidObject.price = (int.Parse(product.face_value)).ToString("N0");
            prepaidObject.telco_name = product.name;
            prepaidObject.hotline_company = GlobalVariables.HOTLINE_COMPANY;
            prepaidObject.advertisment1 = GlobalVariables.PRINT_ADVERTISE1;
            prepaidObject.advertisment2 = GlobalVariables.PRINT_ADVERTISE2;

            //Đến thư mục Image thì xử lý ở đây.
            Uri uri = new Uri(product.small_image);
            // Only the file name of the product's image URI is kept, joined to IMAGE_FOLDER by
            // plain concatenation, so IMAGE_FOLDER must end with a path separator. A URI whose
            // path ends in card.png gives IMAGE_FOLDER + "card.png". small_image must be an
            // absolute URI or the Uri constructor throws.
            string pictureFile = Path.GetFileName(uri.LocalPath);
            pictureFile = GlobalVariables.IMAGE_FOLDER + pictureFile;
            prepaidObject.image = pictureFile;

            //Xử lý hotline và hướng dẫn sử dụng
            string[] arrguide = product.user_guide.Split('|');
            // user_guide holds "hotline|instructions": the part before the first "|" becomes the
            // hotline, the second part the top-up help, and any further parts are dropped. Without
            // a "|" the whole string becomes the hotline and the help is empty.
            prepaidObject.hotline = arrguide[0];
            if (arrguide.Length > 1)
            {
                prepaidObject.help_topup = arrguide[1];
            }
            else
            {
                prepaidObject.help_topup = "";
            }
            return prepaidObject;
        }

        /// <summary>
        /// Hands one card to a new Printer for thermal printing. Any exception is shown in a
        /// message box and reported as false, so callers only see success or failure.
        /// </summary>
        public bool PrintThermal(PrepaidObject prepaidObject)
        {
            try
            {
                Printer printer = new Printer();
                printer.prepaidThermal = prepaidObject;
                printer.PrintPrepaidThermal();
                return true;
            }
            catch (Exception ae)
            {
                MessageBox.Show("Có lỗi xảy ra khi in." + ae.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
                return false;
            }
        }

        /// <summary>
        /// Picks the A4 grid from GlobalVariables.PRINT_A4_TYPE and prints the whole list through
        /// one Printer. A layout value matching none of the six cases prints nothing but still
        /// returns true. Exceptions are shown in a message box and return false.
        /// </summary>
        public bool PrintA4(List<PrepaidObject> listA4)
        {
            try
            {
                Printer printer = new Printer();
                printer.ListPrintA4 = listA4;
                switch (GlobalVariables.PRINT_A4_TYPE)
                {
                    case PrintA4Sizes.SIZE4X3:
                        printer.PrintPrepaid4x3();
                        break;
                    case PrintA4Sizes.SIZE4X4:
                        printer.PrintPrepaid4x4();
                        break;
                    case PrintA4Sizes.SIZE4X5:
                        printer.PrintPrepaid4x5();
                        break;
                    case PrintA4Sizes.SIZE5X3:
                        printer.PrintPrepaid5x3();
                        break;
                    case PrintA4Sizes.SIZE5X4:
                        printer.PrintPrepaid5x4();
                        break;
                    case PrintA4Sizes.SIZE5X5:
                        printer.PrintPrepaid5x5();
                        break;
                }
                return true;
            }
            catch (Exception ae)
            {
                MessageBox.Show("Có lỗi xảy ra khi in." + ae.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
                return false;
            }
        }

        /// <summary>
        /// Accepts a phone number when a configured prefix matches its start and its length equals
        /// that prefix's configured length. With prefix "09" and length "10", "0912345678" passes
        /// and "091234567" fails. Within one telco's list the first matching prefix decides and
        /// ends that list, but every telco is scanned, so a full match in any list is enough. A
        /// non-numeric configured length throws inside the loop and makes the result false.
        /// </summary>
        public bool isOKMSISDN(string msisdn)
        {
            bool bresult = false;
            try
            {
                // "." and "," are refused up front because IsNumeric would accept them as decimal
                // or group separators.
                if (msisdn.IndexOf(".") >= 0) return false;
                if (msisdn.IndexOf(",") >= 0) return false;
                if (!IsNumeric(msisdn)) return false;
                foreach (string key in Config.Dictionary_TopupPrefix.Keys)
                {
                    List<TopupPrefix> listPrefix = Config.Dictionary_TopupPrefix[key];
                    foreach (TopupPrefix prefix in listPrefix)
                    {
                        // subString returns the whole number when it is shorter than the prefix,
                        // so a short number simply fails this comparison instead of throwing.
                        if (prefix.msisdn_prefix.Equals(subString(msisdn, 0, prefix.msisdn_prefix.Length)))
                        {
                            if (msisdn.Length == int.Parse(prefix.length))
                            {
                                bresult = true;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                bresult = false;
            }
            return bresult;
        }

        /// <summary>
        /// Same test against a single telco's prefix list, with "VPAY" checked against the "MOBI"
        /// list. A telco missing from the dictionary throws KeyNotFoundException, which is caught
        /// and gives false.
        /// </summary>
        public bool isOKMSISDN_OLD(string msisdn, string telco)
        {
            bool bresult = false;
            try
            {
                if (msisdn.IndexOf(".") >= 0) return false;
                if (msisdn.IndexOf(",") >= 0) return false;
                if (!IsNumeric(msisdn)) return false;
                if (telco.Equals("VPAY")) telco = "MOBI";
                List<TopupPrefix> listPrefix = Config.Dictionary_TopupPrefix[telco];
                foreach (TopupPrefix prefix in listPrefix)
                {
                    if (prefix.msisdn_prefix.Equals(subString(msisdn, 0, prefix.msisdn_prefix.Length)))
                    {
                        if (msisdn.Length == int.Parse(prefix.length))
                        {
                            bresult = true;
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
                bresult = false;
            }
            return bresult;
        }

        /// <summary>
        /// Shows the balance with a " VND" suffix in the first status label, or clears the label
        /// for an empty string. From another thread it runs through Invoke, which waits until the
        /// UI thread has made the change. A null balance throws on Length.
        /// </summary>
        public void SetStatusBalance(string balance)
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    if (balance.Length > 0)
                    {
                        GlobalVariables.MAIN_FORM.toolStripStatusLabel1.Text = balance + " VND";
                    }
                    else
                    {
                        GlobalVariables.MAIN_FORM.toolStripStatusLabel1.Text = "";
                    }
                    GlobalVariables.MAIN_FORM.Update();
                });
            }
            else
            {
                if (balance.Length > 0)
                {
                    GlobalVariables.MAIN_FORM.toolStripStatusLabel1.Text = balance + " VND";
                }
                else
                {
                    GlobalVariables.MAIN_FORM.toolStripStatusLabel1.Text = "";
                }
                GlobalVariables.MAIN_FORM.Update();
            }
        }

        /// <summary>
        /// Writes text into the second status label, through Invoke when called off the UI thread,
        /// then forces an immediate repaint with Update.
        /// </summary>
        public void SetStatusText(string text)
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    GlobalVariables.MAIN_FORM.toolStripStatusLabel2.Text = text;
                    GlobalVariables.MAIN_FORM.Update();
                });
            }
            else
            {
                GlobalVariables.MAIN_FORM.toolStripStatusLabel2.Text = text;
                GlobalVariables.MAIN_FORM.Update();
            }
        }

        /// <summary>
        /// Clears the second status label, with the same effect as SetStatusText("").
        /// </summary>
        public void SetStatusText()
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    GlobalVariables.MAIN_FORM.toolStripStatusLabel2.Text = "";
                    GlobalVariables.MAIN_FORM.Update();
                });
            }
            else
            {
                GlobalVariables.MAIN_FORM.toolStripStatusLabel2.Text = "";
                GlobalVariables.MAIN_FORM.Update();
            }
        }

        /// <summary>
        /// Loads an image from disk, converting backslashes to the platform separator first, and
        /// falls back to Default.png in the application folder when the file does not exist.
        /// Image.FromFile keeps the file open until the returned Image is disposed, and a missing
        /// Default.png throws FileNotFoundException.
        /// </summary>
        public Image getImageFromFile(string imageFile)
        {
            Image image;
            imageFile = imageFile.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(imageFile))
            {
                image = Image.FromFile(imageFile);
            }
            else
            {
                image = Image.FromFile(Path.Combine(Application.StartupPath, "Default.png"));
            }
            return image;
        }

        /// <summary>
        /// Clears both status labels and shows a modal notice. Only after the user dismisses it
        /// does it call Logout and then Login on the main form, in that order.
        /// </summary>
        public void ProcessKickout()
        {
            SetStatusBalance("");
            SetStatusText("");
            MessageBox.Show("Tài khoản đã bị kick, bạn cần đăng nhập lại !");
            GlobalVariables.MAIN_FORM.Logout();
            GlobalVariables.MAIN_FORM.Login();
        }

        /// <summary>
        /// Replaces any open wait form with a new one placed 120 px right of and 200 px below the
        /// main form's top-left corner, shown modeless with the main form as owner. WAIT_FORM keeps
        /// pointing at a form after it is closed, so the next Close may act on a closed form. The
        /// empty catch absorbs any exception from that.
        /// </summary>
        public void ShowWaitScreen()
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (GlobalVariables.WAIT_FORM != null)
                        {
                            GlobalVariables.WAIT_FORM.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    GlobalVariables.WAIT_FORM = new Forms.frmWaiting();
                    GlobalVariables.WAIT_FORM.Left = GlobalVariables.MAIN_FORM.Left + 120;
                    GlobalVariables.WAIT_FORM.Top = GlobalVariables.MAIN_FORM.Top + 200;
                    GlobalVariables.WAIT_FORM.Show(GlobalVariables.MAIN_FORM);
                    // Update paints the form at once, before control returns to a caller that may
                    // then keep the UI thread busy.
                    GlobalVariables.WAIT_FORM.Update();
                });
            }
            else
            {
                try
                {
                    if (GlobalVariables.WAIT_FORM != null) GlobalVariables.WAIT_FORM.Close();
                }
                catch (Exception)
                {
                }
                GlobalVariables.WAIT_FORM = new Forms.frmWaiting();
                GlobalVariables.WAIT_FORM.Left = GlobalVariables.MAIN_FORM.Left + 120;
                GlobalVariables.WAIT_FORM.Top = GlobalVariables.MAIN_FORM.Top + 200;
                GlobalVariables.WAIT_FORM.Show(GlobalVariables.MAIN_FORM);
                GlobalVariables.WAIT_FORM.Update();
            }
        }

        /// <summary>
        /// Same as ShowWaitScreen but sets lblTitle to message before Show, so the caption is
        /// already there on the first paint.
        /// </summary>
        public void ShowWaitScreen(string message)
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (GlobalVariables.WAIT_FORM != null)
                        {
                            GlobalVariables.WAIT_FORM.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    GlobalVariables.WAIT_FORM = new Forms.frmWaiting();
                    GlobalVariables.WAIT_FORM.Left = GlobalVariables.MAIN_FORM.Left + 120;
                    GlobalVariables.WAIT_FORM.Top = GlobalVariables.MAIN_FORM.Top + 200;
                    GlobalVariables.WAIT_FORM.lblTitle.Text = message;
                    GlobalVariables.WAIT_FORM.Show(GlobalVariables.MAIN_FORM);
                    GlobalVariables.WAIT_FORM.Update();
                });
            }
            else
            {
                try
                {
                    if (GlobalVariables.WAIT_FORM != null) GlobalVariables.WAIT_FORM.Close();
                }
                catch (Exception)
                {
                }
                GlobalVariables.WAIT_FORM = new Forms.frmWaiting();
                GlobalVariables.WAIT_FORM.Left = GlobalVariables.MAIN_FORM.Left + 120;
                GlobalVariables.WAIT_FORM.Top = GlobalVariables.MAIN_FORM.Top + 200;
                GlobalVariables.WAIT_FORM.lblTitle.Text = message;
                GlobalVariables.WAIT_FORM.Show(GlobalVariables.MAIN_FORM);
                GlobalVariables.WAIT_FORM.Update();
            }
        }

        /// <summary>
        /// Closes the current wait form on the UI thread. WAIT_FORM is left set afterwards, and any
        /// exception from Close is ignored.
        /// </summary>
        public void CloseWaitScreen()
        {
            if (GlobalVariables.MAIN_FORM.InvokeRequired)
            {
                GlobalVariables.MAIN_FORM.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (GlobalVariables.WAIT_FORM != null)
                        {
                            GlobalVariables.WAIT_FORM.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            else
            {
                try
                {
                    if (GlobalVariables.WAIT_FORM != null)
                    {
                        GlobalVariables.WAIT_FORM.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Creates an empty file at GlobalVariables.INIFileName if none exists and closes the
        /// writer right away; an existing file is left untouched. A failure such as a missing
        /// folder or no write access is shown in a message box instead of being thrown.
        /// </summary>
        public void CreateDefaultIniFile()
        {
            FileInfo filename = new FileInfo(GlobalVariables.INIFileName);
            try
            {
                if (!filename.Exists)	// File does not exist, so create it!
                {
                    StreamWriter createIni = filename.CreateText();
                    createIni.Close();
                }
            }
            catch (Exception ae)
            {
                MessageBox.Show("Không tạo được file " + filename.FullName + "\r\n" + ae.Message, MESSAGE.MESSAGE_TITLE_DEFAULT);
            }
        }

        /// <summary>
        /// Appends the six A4 layout names in the order 4x3, 4x4, 4x5, 5x3, 5x4, 5x5. It does not
        /// clear existing items, so calling it twice lists each one twice.
        /// </summary>
        public void LoadComboboxA4(ComboBox cbo)
        {
            cbo.Items.Add("Dàn trang 4x3");
            cbo.Items.Add("Dàn trang 4x4");
            cbo.Items.Add("Dàn trang 4x5");
            cbo.Items.Add("Dàn trang 5x3");
            cbo.Items.Add("Dàn trang 5x4");
            cbo.Items.Add("Dàn trang 5x5");
        }
        
        /// <summary>
        /// Fetches a named system parameter from the server through BraleMexProcess. Any failure,
        /// including a null response, returns "", and the returned ptr_value can still be null if
        /// the response carries none.
        /// </summary>
        public string GetSysPtr(string ptr_name)
        {
            ResponseData response;
            BraleMexProcess process = new BraleMexProcess();
            string ptr_value = "";
            try
            {
                response = process.GetSystemParameter(ptr_name);
                ptr_value = response.ptr_value;
            }
            catch (Exception)
            {
            }
            return ptr_value;
        }

        /// <summary>
        /// Reads a file line by line into an autocomplete list; a missing or unreadable file gives
        /// an empty list. Peek returns -1 at end of file and 0 for a NUL character, so reading also
        /// stops at a line that starts with NUL.
        /// </summary>
        public AutoCompleteStringCollection GetRecentList(string filename)
        {
            AutoCompleteStringCollection items = new AutoCompleteStringCollection();
            try
            {
                StreamReader reader = new StreamReader(filename);
                while (reader.Peek() > 0)
                {
                    string value = reader.ReadLine();
                    items.Add(value);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            return items;
        }

        /// <summary>
        /// Appends value as a new line in the file and adds it to the list, only when the list does
        /// not already hold it. The file is written before the list changes, so a failure opening
        /// or writing the file skips acc.Add. Errors are swallowed, and the same collection is
        /// returned.
        /// </summary>
        public AutoCompleteStringCollection SetRecentList(AutoCompleteStringCollection acc, string value, string filename)
        {
            try
            {
                if (!acc.Contains(value))
                {
                    StreamWriter writer = new StreamWriter(filename, true);
                    writer.WriteLine(value);
                    writer.Close();
                    acc.Add(value);
                }
            }
            catch (Exception)
            {
            }
            return acc;
        }

        /// <summary>
        /// Formats seconds as TimeSpan's default text: 3725 gives "01:02:05", and a day or more
        /// adds a day count, so 90061 gives "1.01:01:01".
        /// </summary>
        public string GetDuration(int seconds)
        {
            return TimeSpan.FromSeconds(seconds).ToString();
        }

        /// <summary>
        /// Spells a money amount in Vietnamese words followed by "đồng". The number is rounded to a
        /// whole number, then read from the right in groups of three digits, each with its scale
        /// word. So 1005 gives "một nghìn không trăm lẻ năm đồng" and 15 gives "mười lăm đồng".
        /// Zero yields "không đồng", and negatives get "Âm" in front.
        /// </summary>
        public string VNDToString(decimal number)
        {
            // The "#" format rounds to an integer and prints no digits for zero, so 0 becomes "",
            // which the empty check below turns into "không".
            string strso = number.ToString("#");
            string[] mangso = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
            // Scale words for successive three-digit groups; the index cycles back to 1 after
            // "tỷ", so higher groups reuse "nghìn" and "triệu" in front of it.
            string[] mangsobac = { "", "nghìn", "triệu", "tỷ" };
            int lan, i;
            decimal so;
            string sobangchu = " ";
            bool lonhonkhong = false;
            so = 0;

            try
            {
                // Converting "" throws and leaves so at 0; a negative value keeps its sign here so
                // the next check can strip it and set the "Âm" flag.
                so = Convert.ToDecimal(strso);
            }
            catch
            {
            }
            if (so < 0)
            {
                so = -so;
                strso = so.ToString();
                lonhonkhong = true;
            }
            // lan counts the digits still unread; each pass of the loop consumes up to three
            // digits from the right end.
            lan = strso.Length;
            if (lan == 0)
                sobangchu = mangso[0] + sobangchu;
            else
            {
                i = 0;
                while (lan > 0)
                {
                    // The first digit read in a group is its units place; the next two reads give
                    // the tens and hundreds places, or -1 once the number has run out of digits.
                    var chuc = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    lan -= 1;
                    int nghin, tram;
                    if (lan > 0)
                        nghin = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    else
                        nghin = -1;
                    lan -= 1;
                    if (lan > 0)
                        tram = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    else
                        tram = -1;
                    lan -= 1;
                    // The scale word is added only when the group has a non-zero digit, except at
                    // index 3. That index always adds "tỷ", so 1000000000000 still reads "một
                    // nghìn tỷ". Words are prepended, so the text grows from right to left.
                    if ((chuc > 0) || (nghin > 0) || (tram > 0) || (i == 3))
                        sobangchu = mangsobac[i] + sobangchu;
                    i += 1;
                    // After index 3 the cycle restarts at 1, not 0, so the fifth group is read as
                    // thousands of "tỷ".
                    if (i > 3)
                        i = 1;
                    if ((chuc == 1) && (nghin > 1))
                        sobangchu = "một " + sobangchu;
                    else
                    {
                        // A units 5 after a non-zero tens digit is read "lăm", as in 15 → "mười
                        // lăm".
                        if ((chuc == 5) && (nghin > 0))
                            sobangchu = "lăm " + sobangchu;
                        else if (chuc > 0)
                            sobangchu = mangso[chuc] + " " + sobangchu;
                    }
                    // A -1 tens place means the leading group had a single digit, so reading ends
                    // here.
                    if (nghin < 0)
                        break;
                    // A zero tens place with non-zero units inserts "lẻ", as in 105 → "một trăm lẻ
                    // năm".
                    if ((nghin == 0) && (chuc > 0))
                        sobangchu = "lẻ " + sobangchu;
                    // A tens digit of 1 reads "mười"; any other non-zero tens digit d reads as d
                    // followed by "mươi", so 42 → "bốn mươi hai".
                    if (nghin == 1)
                        sobangchu = "mười " + sobangchu;
                    if (nghin > 1)
                        sobangchu = mangso[nghin] + " mươi " + sobangchu;
                    if (tram < 0)
                        break;
                    else
                    {
                        // In a group with all three places, any non-zero digit makes the hundreds
                        // place spoken, even as "không trăm"; that is how the inner zeros of 1005
                        // appear.
                        if ((tram > 0) || (nghin > 0) || (chuc > 0))
                            sobangchu = mangso[tram] + " trăm " + sobangchu;
                    }
                    // The leading space separates this group's words from the scale word the next
                    // group will prepend.
                    sobangchu = " " + sobangchu;
                }
            }
            if (lonhonkhong)
                sobangchu = "Âm " + sobangchu;
            return sobangchu.Trim() + " đồng";
        }
        
        /// <summary>
        /// Same algorithm for double input. double.ToString("#") also rounds to a whole number, but
        /// a very large double holds only about 15–17 significant digits, so its trailing digits
        /// may print as zeros.
        /// </summary>
        public string VNDToString(double number)
        {
            string strso = number.ToString("#");
            string[] mangso = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
            string[] mangsobac = { "", "nghìn", "triệu", "tỷ" };
            int lan, i;
            double so;
            string sobangchu = " ";
            bool lonhonkhong = false;
            so = 0;

            try
            {
                so = Convert.ToDouble(strso);
            }
            catch
            {
            }
            if (so < 0)
            {
                so = -so;
                strso = so.ToString();
                lonhonkhong = true;
            }
            lan = strso.Length;
            if (lan == 0)
                sobangchu = mangso[0] + sobangchu;
            else
            {
                i = 0;
                while (lan > 0)
                {
                    var chuc = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    lan -= 1;
                    int nghin, tram;
                    if (lan > 0)
                        nghin = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    else
                        nghin = -1;
                    lan -= 1;
                    if (lan > 0)
                        tram = Convert.ToInt32(strso.Substring(lan - 1, 1));
                    else
                        tram = -1;
                    lan -= 1;
                    if ((chuc > 0) || (nghin > 0) || (tram > 0) || (i == 3))
                        sobangchu = mangsobac[i] + sobangchu;
                    i += 1;
                    if (i > 3)
                        i = 1;
                    if ((chuc == 1) && (nghin > 1))
                        sobangchu = "một " + sobangchu;
                    else
                    {
                        if ((chuc == 5) && (nghin > 0))
                            sobangchu = "lăm " + sobangchu;
                        else if (chuc > 0)
                            sobangchu = mangso[chuc] + " " + sobangchu;
                    }
                    if (nghin < 0)
                        break;
                    if ((nghin == 0) && (chuc > 0))
                        sobangchu = "lẻ " + sobangchu;
                    if (nghin == 1)
                        sobangchu = "mười " + sobangchu;
                    if (nghin > 1)
                        sobangchu = mangso[nghin] + " mươi " + sobangchu;
                    if (tram < 0)
                        break;
                    else
                    {
                        if ((tram > 0) || (nghin > 0) || (chuc > 0))
                            sobangchu = mangso[tram] + " trăm " + sobangchu;
                    }
                    sobangchu = " " + sobangchu;
                }
            }
            if (lonhonkhong)
                sobangchu = "Âm " + sobangchu;
            return sobangchu.Trim() + " đồng";
        }

        /// <summary>
        /// Parses an eight-digit year-month-day string, returning DateTime.MinValue when it does
        /// not parse.
        /// </summary>
        public DateTime ToDate_yyyyMMdd(string yyyyMMdd)
        {
            string[] dateFormats = { "yyyyMMdd" };
            DateTime result;
            if (DateTime.TryParseExact(yyyyMMdd, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Resolves the local host name through DNS and returns the first listed address as text,
        /// or "" on failure; with several adapters the choice follows the resolver's order.
        /// </summary>
        public string getIPAddress()
        {
            try
            {
                string strHostName = Dns.GetHostName();
                string ipAddress = Dns.GetHostByName(strHostName).AddressList[0].ToString();
                return ipAddress;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Normalizes a mobile number to a leading 0: "912345678" and "84912345678" both become
        /// "0912345678", and a number already starting with 0 only loses surrounding spaces. An
        /// empty string becomes "0". A null throws NullReferenceException on the first line, before
        /// the try block.
        /// </summary>
        public string ReformatMobileNumber(string msisdn)
        {
            string phone = msisdn.Trim();
            try
            {
                msisdn = msisdn.Trim();
                if (!msisdn.StartsWith("0") && !msisdn.StartsWith("84"))
                {
                    phone = "0" + msisdn;
                    return phone;
                }
                else if (msisdn.StartsWith("84"))
                {
                    phone = "0" + msisdn.Substring(2);
                    return phone;
                }
            }
            catch (Exception)
            {
            }
            return phone;
        }

        /// <summary>
        /// Checks whether the signed-in account's comma-separated permission list contains
        /// permision exactly. Entries are not trimmed, so in "a, b" the second entry is " b", and
        /// the comparison is case-sensitive. No account or no list means false.
        /// </summary>
        public bool havePermision(string permision)
        {
            if (GlobalVariables.ACCOUNT_INFO == null) return false;
            if (GlobalVariables.ACCOUNT_INFO.permision == null) return false;
            string[] arr = GlobalVariables.ACCOUNT_INFO.permision.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].Equals(permision))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Encrypts ASCII text with Triple DES in ECB mode with PKCS7 padding, using the first 24
        /// ASCII bytes of key, and returns lowercase hex. A key shorter than 24 characters returns
        /// null, and non-ASCII characters in text or key become "?". Output is whole 8-byte blocks:
        /// 10 characters give 16 bytes and 32 hex digits. Exactly 8 characters also give 16 bytes,
        /// because PKCS7 adds a full padding block.
        /// </summary>
        public string TripleDESEncrypt(string clearText, string key)
        {
            byte[] desKey = Encoding.ASCII.GetBytes(key);
            // key is already dereferenced on the line above, so a null key throws before this
            // length check is reached.
            if (key.Length < 24) return null;
            byte[] clearTextArray = Encoding.ASCII.GetBytes(clearText);
            byte[] encryptedText = new byte[0];
            TripleDES tdes = TripleDES.Create("TripleDES");
            byte[] pwdkey;
            pwdkey = new byte[24];
            for (int i = 0; i < 24; i++)
            {
                pwdkey[i] = desKey[i];
            }
            tdes.Key = pwdkey;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform ct = tdes.CreateEncryptor();
            encryptedText = ct.TransformFinalBlock(clearTextArray, 0, clearTextArray.Length);

            return Bin2Hex(encryptedText);
        }

        /// <summary>
        /// Reverses TripleDESEncrypt with the same key rules. It decodes the hex, decrypts in ECB
        /// mode, removes PKCS7 padding and reads the bytes as ASCII. Ciphertext whose final block
        /// does not unpad under PKCS7, as a wrong key or altered data usually produces, throws
        /// CryptographicException, which is not caught.
        /// </summary>
        public string TripleDESDecrypt(string encryptedText, string key)
        {
            byte[] desKey = Encoding.ASCII.GetBytes(key);
            if (key.Length < 24) return null;
            byte[] clearTextArray = Hex2Bin(encryptedText);
            byte[] clearData = new byte[0];
            TripleDES tdes = TripleDES.Create("TripleDES");
            byte[] pwdkey;
            pwdkey = new byte[24];
            for (int i = 0; i < 24; i++)
            {
                pwdkey[i] = desKey[i];
            }
            tdes.Key = pwdkey;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform ct = tdes.CreateDecryptor();
            clearData = ct.TransformFinalBlock(clearTextArray, 0, clearTextArray.Length);

            return Encoding.ASCII.GetString(clearData);
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte, so {0x0A, 0xFF} gives "0aff"; TripleDESEncrypt
        /// builds its output with it and TripleDESDecrypt reads it back through Hex2Bin.
        /// </summary>
        public string Bin2Hex(byte[] bin)
        {
            var ret = new StringBuilder(bin.Length * 2);
            foreach (byte b in bin)
                ret.Append(b.ToString("x").PadLeft(2, '0'));
            return ret.ToString();
        }

        /// <summary>
        /// Same parsing as HexaString2ByteArray: two digits per byte in either case, and an odd
        /// length or a non-hex pair throws.
        /// </summary>
        public byte[] Hex2Bin(string hexvalue)
        {
            string hexChar;
            int x = 0; byte[] value = new byte[hexvalue.Length / 2];

            while (hexvalue.Length > 0)
            {
                hexChar = hexvalue.Substring(0, 2);
                value[x] = (byte)Convert.ToInt32(hexChar, 16);
                hexvalue = hexvalue.Substring(2);
                x++;
            }
            return value;
        }

        /// <summary>
        /// Searches Config.Dictionary_ProductInfo, whose values are dictionaries of product lists,
        /// for the first ProductInfo whose vendor_code equals vendor, or returns null if none
        /// matches. If two products share a vendor code, the dictionaries' enumeration order
        /// decides which is returned. A product with a null vendor_code throws.
        /// </summary>
        public ProductInfo getProductInfoByVendor(string vendor)
        {
            foreach (string key in Config.Dictionary_ProductInfo.Keys)
            {
                // Each outer value must be a Dictionary<string, Object> whose values are
                // List<ProductInfo>; any other type throws InvalidCastException here or on the
                // next cast.
                Dictionary<string, Object> di = (Dictionary<string, Object>)Config.Dictionary_ProductInfo[key];
                foreach (string key2 in di.Keys)
                {
                    List<ProductInfo> pds = (List<ProductInfo>)di[key2];
                    foreach (ProductInfo pd in pds)
                    {
                        if (pd.vendor_code.Equals(vendor))
                        {
                            return pd;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the server for the telco of a number through BraleMexProcess; any exception,
        /// including from a null response, returns "UNKN".
        /// </summary>
        public string getTelcoNameFromISDN(string isdn)
        {
            BraleMexProcess process = new BraleMexProcess();
            try
            {
                ResponseData response = process.GetTelcoName(isdn);
                return response.telco_name;
            }
            catch (Exception)
            {
                return "UNKN";
            }
        }

        /// <summary>
        /// Maps a four-letter telco code to its display name; matching is exact and case-sensitive,
        /// and any other code gives "None Telco".
        /// </summary>
        public string getTelcoDescription(string telco_name)
        {
            switch (telco_name)
            {
                case "VINA":
                    return "Vinaphone";
                case "MOBI":
                    return "Mobifone";
                case "VTEL":
                    return "Viettel Telecom";
                case "GTEL":
                    return "G-Mobile";
                case "HTEL":
                    return "Vietnamobile";
                case "STEL":
                    return "S-Fone";
                default:
                    return "None Telco";
            }
        }

        /// <summary>
        /// True when telco, upper-cased and trimmed, equals an entry of
        /// GlobalVariables.TELCO_SUPPORT_LIST. The list entries are compared as stored, so they
        /// must already be upper case without spaces. A null telco throws.
        /// </summary>
        public bool isTelcoSupport(string telco)
        {
            bool bresult = false;
            for (int i = 0; i < GlobalVariables.TELCO_SUPPORT_LIST.Length; i++)
            {
                if (GlobalVariables.TELCO_SUPPORT_LIST[i].Equals(telco.ToUpper().Trim()))
                {
                    bresult = true;
                    break;
                }
            }
            return bresult;
        }

        /// <summary>
        /// Uses the same prefix-and-length scan as isOKMSISDN but returns the matching prefix's
        /// telco_name, or "UNKN". A break on a match leaves only the inner list, so the scan
        /// continues and a later telco's full match overwrites tname. A prefix that matches with
        /// the wrong length ends its own list without setting a name. An exception returns whatever
        /// tname held at that point.
        /// </summary>
        public string getTelcoNameFromPrefix(string msisdn)
        {
            string tname = "UNKN";
            try
            {
                if (msisdn.IndexOf(".") >= 0) return tname;
                if (msisdn.IndexOf(",") >= 0) return tname;
                if (!IsNumeric(msisdn)) return tname;
                foreach (string key in Config.Dictionary_TopupPrefix.Keys)
                {
                    List<TopupPrefix> listPrefix = Config.Dictionary_TopupPrefix[key];
                    foreach (TopupPrefix prefix in listPrefix)
                    {
                        if (prefix.msisdn_prefix.Equals(subString(msisdn, 0, prefix.msisdn_prefix.Length)))
                        {
                            if (msisdn.Length == int.Parse(prefix.length))
                            {
                                tname = prefix.telco_name;
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return tname;
        }

    }



}
