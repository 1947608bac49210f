/*
 * Maps sixty-two request kinds to distinct lowercase string codes, so any two constants can be
 * told apart by exact comparison. Each value is a const, so it is copied into every assembly that
 * uses it at build time, and changing one means rebuilding each of those assemblies. String == is
 * ordinal and case-sensitive, so "Login" would not equal LOGIN.
 */
namespace BraleMex.Classes {

    public static class RequestType {

        public const string LOGIN = "login";
        public const string LOGOUT = "logout";
        public const string BALANCE = "balance";
        public const string PREPAID = "prepaid";
        /// <summary>
        /// "topup" is also the start of "topupdata", "topupbatch" and "topupprefix", so only a
        /// whole-string match tells these four apart.
        /// </summary>
        public const string TOPUP = "topup";
        public const string TOPUP_DATA = "topupdata";
        public const string FUNDTRANSFER = "fundtransfer";
        /// <summary>
        /// The value is "receivedfund", not a spelling of the constant's name, so search by value
        /// when tracing where it is used.
        /// </summary>
        public const string RECEIVEDMONEY = "receivedfund";
        public const string CHANGE_PASSWORD = "changepass";
        public const string POSTPAID = "postpaid";
        public const string SIM_TRANSFER = "simtransfer";
        public const string UPDATE_DATA = "updatedata";
        public const string MOBILE_LOGIN = "mobilelogin";
        public const string MOBILE_CHANGE_PASSWORD = "mobilechangepass";
        public const string TOPUP_BATCH = "topupbatch";
        public const string HANDSHAKE = "handshake";
        public const string PARTNER_LOGIN = "partnerlogin";
        public const string WAP_LOGIN = "waplogin";
        public const string REFUND = "refund";
        /// <summary>
        /// "fund" occurs inside "fundtransfer", "receivedfund" and "refund", so a substring test
        /// would match all four codes.
        /// </summary>
        public const string FUND = "fund";
        public const string MOBILE_REGISTER_DISABLE = "mobiledisable";
        public const string WAP_REGISTER_DISABLE = "wapdisable";
        public const string MOBILE_REGISTER = "mobileregister";
        public const string WAP_REGISTER = "wapregister";
        public const string SIM_TRANSFER_VIETPAY = "simtransfervp";
        public const string SEND_SMS = "sendsms";
        /// <summary>
        /// "loyalty" begins "loyaltydebit" and "loyaltycredit" as well, so a prefix test on it
        /// would accept all three codes.
        /// </summary>
        public const string LOYALTY = "loyalty";
        public const string LOYALTY_DEBIT = "loyaltydebit";
        public const string LOYALTY_CREDIT = "loyaltycredit";
        public const string RECHARGE = "recharge";
        /// <summary>
        /// "transhist" is a prefix of "transhistorigin", which is defined further down.
        /// </summary>
        public const string TRANSACTION_HISTORY = "transhist";
        public const string GET_PRODUCTS_INFO = "productsinfo";
        public const string GET_TOPUP_PREFIX = "topupprefix";
        public const string GET_TRANSACTION_TRACE_LIST = "gettracelist";
        /// <summary>
        /// The value is the bare "register". It differs from "mobileregister" and "wapregister"
        /// only in lacking their prefixes.
        /// </summary>
        public const string CUSTOMER_REGISTER = "register";
        public const string CUSTOMER_INFO = "custinfo";
        public const string FEEDBACK = "feedback";
        public const string GET_FEEDBACK = "getfeedback";
        public const string GET_DISCOUNT = "discount";
        public const string TRANSACTION_HISTORY_BY_DATE = "transdate";
        public const string TRANSACTION_HISTORY_BY_TIME = "transtime";
        /// <summary>
        /// The value "sumreport" does not follow the constant's name, so search by value when
        /// tracing it.
        /// </summary>
        public const string GET_SUMMRY_REPORT = "sumreport";
        /// <summary>
        /// "detailreport" is a prefix of "detailreport2" on the next line, so only an exact match
        /// separates them.
        /// </summary>
        public const string GET_DETAIL_REPORT = "detailreport";
        public const string GET_DETAIL_REPORT2 = "detailreport2";
        public const string GET_SYSTEM_PARAMETER = "sysparam";
        public const string SET_PRINTED = "printed";
        public const string GET_DISCOUNT_MERCHANT = "discountmerchant";
        public const string GET_MERCHANT_CHILDS = "childs";
        public const string GET_BANK_LIST = "banklist";
        public const string BANK_ANNOUNCE = "bankannounce";
        public const string GET_CHILD_REPORT = "childreport";
        public const string MERCHANT_TOPUPBATCH = "merchanttopupbatch";
        public const string CREATE_ACCOUNT = "createaccount";
        public const string IMPORT_PREPAID = "importprepaid";
        public const string GET_SEQUENCE = "sequence";
        public const string EXECUTE_SQL = "execsql";
        public const string CHECK_PREPAID = "checkprepaid";
        public const string GET_ADDRESS_BOOKS = "getadb";
        public const string ADD_ADDRESS_BOOKS = "addadb";
        public const string DELETE_ADDRESS_BOOKS = "deleteadb";
        public const string TRANSACTION_HISTORY_ORIGIN = "transhistorigin";
        public const string GET_TELCO_NAME = "gettelco";
    }
}
