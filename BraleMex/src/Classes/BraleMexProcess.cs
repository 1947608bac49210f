/*
 * Builds requests for a remote payment and account service and turns the replies back into
 * response objects. Each public method fills a RequestData with a reqtype string, usually the
 * session id held in GlobalVariables.ACCOUNT_INFO, and its own arguments. It then runs the same
 * round trip: XML, Base64, RSA encryption when GlobalVariables.USING_RSA is "1", UTF-8 bytes,
 * compression, a UserRequest4 call on one of two service objects, and the same steps in reverse on
 * the reply. getPayRequest and getCustomerRequest pick the service, and each method fixes in its
 * body which one it uses. Every method except Login reads the stored session id, and nothing in
 * this class writes it.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Management;

namespace BraleMex.Classes
{
    /// <summary>
    /// Apart from its two helper objects this class holds no state. Every call builds a fresh
    /// RequestData, and all session data comes from GlobalVariables, so calls on one instance do
    /// not depend on earlier calls made on that instance.
    /// </summary>
    public class BraleMexProcess
    {
        /// <summary>
        /// Used by every method to compress the outgoing payload and to decompress the reply. The
        /// reply is always decompressed, so a reply that is not in the format Decompress expects
        /// fails there, before any decoding or parsing.
        /// </summary>
        private CompressUtils compressUtil = new CompressUtils();
        /// <summary>
        /// Supplies the Base64 encode and decode steps, the RSA steps, MD5 hashing, the MAC address
        /// and the application version used while building requests.
        /// </summary>
        private Utils util = new Utils();
        /// <summary>
        /// Sends an already compressed request to GlobalVariables.CALVOTOService and returns its
        /// raw reply bytes; the caller decompresses them. There is no catch or retry here, so any
        /// exception from UserRequest4 reaches the caller of the public method.
        /// </summary>
        public byte[] getPayRequest(byte[] requestBytes)
        {
            // The reply array is passed straight through, so a null or empty reply is handled, or
            // not, by Decompress in the calling method.
            byte[] ret_bytes = GlobalVariables.CALVOTOService.UserRequest4(requestBytes);
            return ret_bytes;
        }
        /// <summary>
        /// Works the same way as getPayRequest but calls GlobalVariables.CALVOTOCustomer. Each
        /// public method hard-codes which of the two it calls, so moving a request type to the
        /// other service means changing that call in the method.
        /// </summary>
        public byte[] getCustomerRequest(byte[] requestBytes)
        {
            byte[] ret_bytes = GlobalVariables.CALVOTOCustomer.UserRequest4(requestBytes);
            return ret_bytes;
        }
        /// <summary>
        /// Starts a session over the pay service. It is the only request here that sends no session
        /// id. It carries the machine's MAC address and the application version instead, and the
        /// password goes in exactly as given, not hashed as in MobileRegister. The returned
        /// ResponseData is not stored anywhere, so putting a session id into
        /// GlobalVariables.ACCOUNT_INFO is left to the caller. Every later method reads the session
        /// id from there.
        /// </summary>
        public ResponseData Login(string username, string password)
        {

            ResponseData responseData;
            // Read fresh on each login and sent along with the credentials.
            string mac = util.GetMAC();
            RequestData requestData = new RequestData();
            // The reqtype string names the operation to the server. Each method here sends its own
            // value, except TransactionHistory(DateTime) and TransactionHistoryFUND, which both
            // send transdate and differ only by trans_type.
            requestData.reqtype = "login";
            requestData.username = username;
            requestData.password = password;
            requestData.mac = mac;
            requestData.version = util.getAPPVersion();
            // First step of the outgoing pipeline: ToXmlString serialises the request to XML and
            // the XML is Base64-encoded. What is encrypted or compressed next is therefore plain
            // ASCII text.
            string request = util.base64Encode(requestData.ToXmlString());
            // Starts out as the Base64 text, so that with RSA off the same variable passes
            // unchanged to the compression step.
            string encrypt_request = request;
            // Only the exact string "1" turns RSA on; "0", "true" or any other value sends the
            // Base64 text unencrypted. The flag is read again when the reply arrives, so it must
            // keep the same value for the whole call, or the reply is decoded the wrong way.
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            // The text, encrypted or not, is turned into UTF-8 bytes and compressed. That
            // compressed array is the whole payload handed to the service.
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            // Synchronous call: this method continues only once the reply bytes arrive or an
            // exception is thrown.
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            // The reply passes through the outgoing steps in reverse: decompress, read as UTF-8,
            // decrypt if RSA is on, then Base64-decode. Each step undoes the matching request
            // step, so the order here must mirror the request side exactly.
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            // Decoded as UTF-8 to match the encoding used when the request bytes were made.
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            // base64Decode yields the reply text, which the ResponseData constructor parses. A
            // malformed reply fails in one of the decoding steps or in that constructor, and
            // nothing in this method catches it.
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Ends the session over the pay service by sending only reqtype and the stored session id.
        /// GlobalVariables.ACCOUNT_INFO is left unchanged, so clearing the local session after the
        /// reply is up to the caller.
        /// </summary>
        public ResponseData Logout()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "logout";
            // If GlobalVariables.ACCOUNT_INFO is null, this line throws NullReferenceException
            // before anything is sent. The same holds for every method after Login that reads the
            // session id this way.
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends a balance request carrying only reqtype and the session id over the pay service,
        /// and returns whatever the server answers, parsed as ResponseData.
        /// </summary>
        public ResponseData Balance()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "balance";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Requests prepaid items of product_type over the pay service.
        /// </summary>
        public ResponseData Prepaid(string product_type, int quantity)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "prepaid";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.product_type = product_type;
            // The count is sent as int.ToString() text, so 3 becomes "3". There is no range check
            // here, so zero or negative counts go to the server as given; for example, -1 is sent
            // as "-1".
            requestData.quantity = quantity.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends a topup of amount to topup_account for product_type over the pay service. The int
        /// becomes plain digits with no group separators, so 50000 is sent as "50000". Zero and
        /// negative amounts are not checked here.
        /// </summary>
        public ResponseData Topup(string product_type, string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "topup";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.product_type = product_type;
            requestData.topup_account = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Builds the same fields as Topup with reqtype topupdata and an extra provider_code field.
        /// To the server, the two requests differ only in those two places.
        /// </summary>
        public ResponseData TopupData(string provider_code, string product_type, string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "topupdata";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.provider_code = provider_code;
            requestData.product_type = product_type;
            requestData.topup_account = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends an amount to another number over the pay service.
        /// </summary>
        public ResponseData SIMTransfer(string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "simtransfer";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            // The target number goes into account_number2, not topup_account as in Topup, even
            // though the parameter is named topup_account.
            requestData.account_number2 = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends the same fields as Topup, with reqtype topupbatch. One call still carries one
        /// account and one amount; any grouping into batches happens outside this method.
        /// </summary>
        public ResponseData TopupBatch(string product_type, string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "topupbatch";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.product_type = product_type;
            requestData.topup_account = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Fills product_type, topup_account and amount exactly as Topup does, differs only in
        /// reqtype postpaid, and also goes through the pay service.
        /// </summary>
        public ResponseData Postpaid(string product_type, string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "postpaid";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.product_type = product_type;
            requestData.topup_account = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends a report request to the customer service rather than the pay service. fromdate and
        /// todate are strings passed exactly as given, so the caller must format them the way the
        /// server reads them. Compare TransactionHistory, which formats DateTime values itself.
        /// </summary>
        public ResponseData SummaryReport(string fromdate, string todate, string trans_type)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "sumreport";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.fromdate = fromdate;
            requestData.todate = todate;
            requestData.trans_type = trans_type;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            // From here the reply comes from CALVOTOCustomer, but the decode steps are the same as
            // for the pay service. Both services must therefore use the same compression, RSA and
            // Base64 layering.
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Identical to SummaryReport except for reqtype detailreport. Swapping the two reqtype
        /// strings would silently swap which report each method returns.
        /// </summary>
        public ResponseData DetailReport(string fromdate, string todate, string trans_type)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "detailreport";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.fromdate = fromdate;
            requestData.todate = todate;
            requestData.trans_type = trans_type;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Looks up another account by putting account_number into account_number2 and asking the
        /// customer service. The current session id travels with the request.
        /// </summary>
        public ResponseData CustomerInfo(string account_number)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "custinfo";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.account_number2 = account_number;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Moves amount to account_number2 with free-text content over the pay service. Unlike
        /// BankAnnounce, content is not Base64-encoded on its own; it is encoded only once, as part
        /// of the whole XML.
        /// </summary>
        public ResponseData FundTransfer(string account_number2, int amount, string content)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "fundtransfer";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.account_number2 = account_number2;
            requestData.amount = amount.ToString();
            requestData.content = content;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Fetches the trace list for one trace_number from the customer service. It wraps the
        /// decoded text in MyHistotyResponse, whereas TransactionHistoryDetail returns ResponseData
        /// for the same kind of argument.
        /// </summary>
        public MyHistotyResponse TranssactionHistory(string trace_number)
        {
            MyHistotyResponse myHistotyResponse;
            RequestData requestData = new RequestData();
            requestData.reqtype = "gettracelist";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.trace_number = trace_number;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            
            // MyHistotyResponse receives the same decoded text a ResponseData would. The method
            // decides which type is built, not the reply.
            myHistotyResponse = new MyHistotyResponse(util.base64Decode(decrypt_response));
            return myHistotyResponse;
        }
        /// <summary>
        /// Fetches transactions for one day. The DateTime is formatted with "yyyyMMdd": eight
        /// digits with the year first and the month and day zero-padded. The time of day is
        /// dropped, so any two moments on the same date produce the same request.
        /// </summary>
        public MyHistotyResponse TransactionHistory(DateTime transdate)
        {
            MyHistotyResponse myHistotyResponse;
            RequestData requestData = new RequestData();
            requestData.reqtype = "transdate";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.transdate = transdate.ToString("yyyyMMdd");
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            myHistotyResponse = new MyHistotyResponse(util.base64Decode(decrypt_response));
            return myHistotyResponse;
        }
        /// <summary>
        /// Fetches transactions between two points in time, sending both ends as fourteen-digit
        /// "yyyyMMddHHmmss" text over the customer service. Nothing here checks that fromdate comes
        /// before todate.
        /// </summary>
        public MyHistotyResponse TransactionHistory(DateTime fromdate, DateTime todate)
        {
            MyHistotyResponse myHistotyResponse;
            RequestData requestData = new RequestData();
            requestData.reqtype = "transtime";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.fromdate = fromdate.ToString("yyyyMMddHHmmss");
            // HH is the 24-hour hour, so 2:05:09 PM fills the last six digits as "140509". MM is
            // the month and mm the minutes; mixing them up would send the wrong range.
            requestData.todate = todate.ToString("yyyyMMddHHmmss");
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            myHistotyResponse = new MyHistotyResponse(util.base64Decode(decrypt_response));
            return myHistotyResponse;
        }
        /// <summary>
        /// Sends the same request as TransactionHistory(DateTime), with reqtype transdate and the
        /// day as "yyyyMMdd", and returns the same MyHistotyResponse type.
        /// </summary>
        public MyHistotyResponse TransactionHistoryFUND(DateTime transdate)
        {
            MyHistotyResponse myHistotyResponse;
            RequestData requestData = new RequestData();
            requestData.reqtype = "transdate";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.transdate = transdate.ToString("yyyyMMdd");
            // Setting trans_type is the only thing that makes this request differ from the one
            // TransactionHistory(DateTime) sends.
            requestData.trans_type = "fund";
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            myHistotyResponse = new MyHistotyResponse(util.base64Decode(decrypt_response));
            return myHistotyResponse;
        }
        /// <summary>
        /// Asks the customer service for one transaction by trace_number with reqtype transhist.
        /// TransactionHistoryOrigin sends the same kind of input with reqtype transhistorigin.
        /// </summary>
        public ResponseData TransactionHistoryDetail(string trace_number)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "transhist";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.trace_number = trace_number;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends the current and the new password, both as given, over the pay service within the
        /// session. There is no comparison or length check here, so any rejection can only show up
        /// in the reply.
        /// </summary>
        public ResponseData ChangePassword(string password, string new_pass)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "changepass";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.password = password;
            requestData.new_pass = new_pass;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;

        }

        /// <summary>
        /// Returns the decoded reply text itself rather than a parsed object, so the caller does
        /// the parsing. The locals are declared up front, but the steps are the same round trip
        /// through the customer service.
        /// </summary>
        public string GetProductsInfo()
        {
            string response, decrypt_response, request, encrypt_request;
            byte[] encrypt_bytes, return_bytes, decrypt_bytes;
            RequestData requestData = new RequestData();
            requestData.reqtype = "productsinfo";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            request = util.base64Encode(requestData.ToXmlString());
            encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            // No ResponseData is built here, so any status the reply carries must be read from the
            // text by the caller.
            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Has the same shape as GetProductsInfo but sends reqtype topupprefix. The string returned
        /// is the reply after decompression, optional RSA decryption and Base64 decoding.
        /// </summary>
        public string GetTopupPrefix()
        {
            string response, decrypt_response, request, encrypt_request;
            byte[] encrypt_bytes, return_bytes, decrypt_bytes;
            RequestData requestData = new RequestData();
            requestData.reqtype = "topupprefix";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            request = util.base64Encode(requestData.ToXmlString());
            encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Fetches reqtype discount as unparsed decoded text from the customer service.
        /// GetMerchantDiscount does the same for reqtype discountmerchant.
        /// </summary>
        public string GetDiscount()
        {
            string response, decrypt_response, request, encrypt_request;
            byte[] encrypt_bytes, return_bytes, decrypt_bytes;
            RequestData requestData = new RequestData();
            requestData.reqtype = "discount";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            request = util.base64Encode(requestData.ToXmlString());
            encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Sends reqtype printed with trace_number to the customer service. Nothing here stops the
        /// same trace_number from being sent twice; each call is a separate request.
        /// </summary>
        public ResponseData SetPrinted(string trace_number)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "printed";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.trace_number = trace_number;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;
        }
        /// <summary>
        /// Asks for one system parameter, sent as given in ptr_name; the reply is returned inside
        /// ResponseData.
        /// </summary>
        public ResponseData GetSystemParameter(string ptr_name)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "sysparam";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.ptr_name = ptr_name;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Registers over the pay service with the pin as given and the password first hashed by
        /// util.GenerateMD5, so the server receives the hash. Login and ChangePassword, by
        /// contrast, send passwords unchanged.
        /// </summary>
        public ResponseData MobileRegister(string pin, string password)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "mobileregister";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.pin = pin;
            // Only the hash goes into the request; the plain password never reaches the XML in
            // this method.
            requestData.password = util.GenerateMD5(password);
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;

        }

        /// <summary>
        /// Sends secret_string, as given, with reqtype wapregister over the pay service.
        /// </summary>
        public ResponseData WAPRegister(string secret_string)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "wapregister";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.secret_string = secret_string;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;

        }

        /// <summary>
        /// Sends reqtype wapdisable with only the session id, so the session alone identifies the
        /// account the request applies to.
        /// </summary>
        public ResponseData WAPRegisterDisable()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "wapdisable";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;

        }

        /// <summary>
        /// Counterpart of WAPRegisterDisable with reqtype mobiledisable. It builds the same minimal
        /// request and uses the pay service.
        /// </summary>
        public ResponseData MobileRegisterDisable()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "mobiledisable";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;

        }
        /// <summary>
        /// Declared to return a string, so the decoded reply text is handed back without being
        /// parsed into ResponseData.
        /// </summary>
        public string GetMerchantDiscount()
        {
            string response;
            RequestData requestData = new RequestData();
            requestData.reqtype = "discountmerchant";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Fills the same fields as SIMTransfer, with the target in account_number2, and differs
        /// only in reqtype simtransfervp. Both go through the pay service.
        /// </summary>
        public ResponseData SIMTransferVIETPAY(string topup_account, int amount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "simtransfervp";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.account_number2 = topup_account;
            requestData.amount = amount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends the message text in content and the target number in topup_account over the pay
        /// service.
        /// </summary>
        public ResponseData SendSMS(string topup_account, string smscontent)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "sendsms";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            // ToString() on a string returns the same text, but it throws NullReferenceException
            // when topup_account is null, before anything is sent.
            requestData.topup_account = topup_account.ToString();
            requestData.content = smscontent;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends reqtype banklist to the customer service and returns the decoded reply text for
        /// the caller to parse.
        /// </summary>
        public string GetBankList()
        {
            string response;
            RequestData requestData = new RequestData();
            requestData.reqtype = "banklist";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Sends reqtype bankannounce to the customer service. so_tk_gui, chu_tk_gui,
        /// ngan_hang_gui, chi_nhanh_gui and content are each Base64-encoded on their own into
        /// so_tk_nh, chu_tk, ten_nh, chi_nhanh and content; account_number2 and amount are not. The
        /// whole XML is then Base64-encoded again, so those five values arrive encoded twice and
        /// must be decoded twice on the receiving side.
        /// </summary>
        public ResponseData BankAnnounce(string so_tk_gui, string chu_tk_gui, string ngan_hang_gui, string chi_nhanh_gui
                                    , string account_number2, string amount, string content)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "bankannounce";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.so_tk_nh = util.base64Encode(so_tk_gui);
            requestData.chu_tk = util.base64Encode(chu_tk_gui);
            requestData.ten_nh = util.base64Encode(ngan_hang_gui);
            requestData.chi_nhanh = util.base64Encode(chi_nhanh_gui);
            requestData.account_number2 = account_number2;
            // amount is a string here, unlike the int amounts elsewhere, so it is sent exactly as
            // the caller formatted it, with no conversion.
            requestData.amount = amount;
            requestData.content = util.base64Encode(content);
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends reqtype childs with only the session id and returns the decoded reply text
        /// unparsed.
        /// </summary>
        public string GetMerchantChilds()
        {
            string response;
            RequestData requestData = new RequestData();
            requestData.reqtype = "childs";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Works like SummaryReport but also names an account in account_number2. The date strings
        /// and trans_type are passed as given, through the customer service.
        /// </summary>
        public ResponseData ChildReport(string account_number2, string fromdate, string todate, string trans_type)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "childreport";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.fromdate = fromdate;
            requestData.todate = todate;
            requestData.trans_type = trans_type;
            requestData.account_number2 = account_number2;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends reqtype merchanttopupbatch to the customer service. Several values go into fields
        /// whose names do not match them: ports into trace_number, input_filename into dai_dien,
        /// result_folder into dia_chi, and totalAmount into account_number2. Any change to this
        /// mapping must match what the server reads from those fields. The int arguments become
        /// plain digits, so 10 ports is sent as "10".
        /// </summary>
        public ResponseData MerchantTopupBatch(string topup_account, int quantity, int amount
                                          , int ports, string input_filename, string result_folder
                                          , int totalAmount)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "merchanttopupbatch";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.topup_account = topup_account;
            requestData.quantity = quantity.ToString();
            requestData.amount = amount.ToString();
            requestData.trace_number = ports.ToString();
            requestData.dai_dien = input_filename;
            requestData.dia_chi = result_folder;
            requestData.account_number2 = totalAmount.ToString();
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends reqtype loyalty with only the session id over the pay service.
        /// </summary>
        public ResponseData LoyaltyInquiry()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "loyalty";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends amount with a content note over the pay service as reqtype loyaltydebit. The
        /// amount becomes plain int text and its sign is not checked, so -100 is sent as "-100".
        /// </summary>
        public ResponseData LoyaltyDebit(int amount, string content)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "loyaltydebit";
            requestData.amount = amount.ToString();
            requestData.content = content;
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Mirror of LoyaltyDebit: the two build identical requests apart from reqtype
        /// loyaltycredit.
        /// </summary>
        public ResponseData LoyaltyCredit(int amount, string content)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "loyaltycredit";
            requestData.amount = amount.ToString();
            requestData.content = content;
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends reqtype createaccount to the customer service. Every field is set in the body
        /// rather than taken from arguments, so each call sends the same data apart from the
        /// session id.
        /// </summary>
        public ResponseData CreateAccount()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "createaccount";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.username = "user_name1";
            requestData.password = util.GenerateMD5("user_name1");
            requestData.account_name = "account_name1";
            requestData.phone_number = "phone_number1";
            requestData.mobile_number = "mobile_number1";
            requestData.email_addr = "email_addr1";
            requestData.discount_code = "DEFAULT";
            requestData.discount_code_topup = "DEFAULT";
            requestData.limit_transfer = "100000000";
            requestData.limit_transfer_per_time = "1000000";
            requestData.parent_id = "";
            requestData.have_child = "0";
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends reqtype importprepaid to the customer service. Every value is a string passed as
        /// given, and several go into fields named for something else: price into amount,
        /// discount_percent into discount_code, price_aft_discount into discount_code_topup, and
        /// import_id into trace_number. Nothing here checks that these values agree with each
        /// other.
        /// </summary>
        public ResponseData ImportPrepaid(string product_type, string serial, string prepaid_code, string expdate
                                        , string price, string discount_percent, string price_aft_discount, string import_id)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "importprepaid";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.product_type = product_type;
            requestData.amount = price;
            requestData.serial = serial;
            requestData.prepaid_code = prepaid_code;
            requestData.expdate = expdate;
            requestData.discount_code = discount_percent;
            requestData.discount_code_topup = price_aft_discount;
            requestData.trace_number = import_id;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends sequence_name in the content field with reqtype sequence; the answer comes back
        /// inside ResponseData.
        /// </summary>
        public ResponseData GetSequence(string sequence_name)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "sequence";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.content = sequence_name;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Passes the sql text in content to the customer service with reqtype execsql and returns
        /// the reply. The text is neither inspected nor changed here.
        /// </summary>
        public ResponseData ExecuteSQL(string sql)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "execsql";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.content = sql;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends reqtype handshake with only the session id over the pay service. The full encode
        /// and decode pipeline still runs, so a USING_RSA or compression mismatch surfaces here
        /// just as it would on any other call.
        /// </summary>
        public ResponseData Handshake()
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "handshake";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;

            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getPayRequest(encrypt_bytes);

            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));

            return responseData;
        }
        /// <summary>
        /// Sends reqtype detailreport2 with only the two date strings. Unlike DetailReport, it sets
        /// no trans_type.
        /// </summary>
        public ResponseData DetailReportGoods(string fromdate, string todate)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "detailreport2";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.fromdate = fromdate;
            requestData.todate = todate;

            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }


        /// <summary>
        /// Sends reqtype getadb and returns the decoded reply text unparsed, like GetBankList.
        /// </summary>
        public string GetAddressBooks()
        {
            string response;
            RequestData requestData = new RequestData();
            requestData.reqtype = "getadb";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            response = util.base64Decode(decrypt_response);
            return response;
        }
        /// <summary>
        /// Sends reqtype addadb with msisdn in topup_account, name in account_name, and other_info
        /// in moreinfo, all as given.
        /// </summary>
        public ResponseData AddAddressBooks(string msisdn, string name, string other_info)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "addadb";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.topup_account = msisdn;
            requestData.account_name = name;
            requestData.moreinfo = other_info;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Sends reqtype deleteadb keyed only by msisdn in topup_account; the name and moreinfo
        /// fields that AddAddressBooks sets are not sent.
        /// </summary>
        public ResponseData DeleteAddressBooks(string msisdn)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "deleteadb";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.topup_account = msisdn;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
        /// <summary>
        /// Takes the same input as TransactionHistoryDetail but sends reqtype transhistorigin,
        /// still through the customer service, and still returns ResponseData.
        /// </summary>
        public ResponseData TransactionHistoryOrigin(string trace_number)
        {
            ResponseData responseData;
            RequestData requestData = new RequestData();
            requestData.reqtype = "transhistorigin";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.trace_number = trace_number;
            string request = util.base64Encode(requestData.ToXmlString());
            string encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }
            byte[] encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            byte[] decrypt_bytes;
            byte[] return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            string decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }
            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }

        /// <summary>
        /// Sends msisdn in topup_account with reqtype gettelco and parses the reply as
        /// ResponseData. Its locals are declared up front in the same way as in GetProductsInfo.
        /// </summary>
        public ResponseData GetTelcoName(string msisdn)
        {
            ResponseData responseData;
            string decrypt_response, request, encrypt_request;
            byte[] encrypt_bytes, return_bytes, decrypt_bytes;
            RequestData requestData = new RequestData();
            requestData.reqtype = "gettelco";
            requestData.sessionid = GlobalVariables.ACCOUNT_INFO.sessionid;
            requestData.topup_account = msisdn;
            request = util.base64Encode(requestData.ToXmlString());
            encrypt_request = request;
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                encrypt_request = util.EncryptRSA(request);
            }

            encrypt_bytes = compressUtil.Compress(System.Text.Encoding.UTF8.GetBytes(encrypt_request));
            return_bytes = getCustomerRequest(encrypt_bytes);
            decrypt_bytes = compressUtil.Decompress(return_bytes);
            decrypt_response = Encoding.UTF8.GetString(decrypt_bytes);
            if (GlobalVariables.USING_RSA.Equals("1"))
            {
                decrypt_response = util.DecryptRSA(decrypt_response);
            }

            responseData = new ResponseData(util.base64Decode(decrypt_response));
            return responseData;
        }
    }
}
