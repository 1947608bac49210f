using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Sollatro.Logging;
using Sollatro.Utilities;
using BraleMex.ObvenixPayCustomer;
using BraleMex.ObvenixPayServices;
using BraleMex;
using BraleMex.Forms;

namespace BraleMex.Classes
{
    /// <summary>
    /// Process-wide settings and shared objects. LoadAllParameter fills them before logon, and
    /// LoadAllParameterAfterLogon fills the server-supplied texts afterwards.
    /// </summary>
    public static class GlobalVariables
    {
        //Biến lưu hàng đợi công việc in
        public static Queue QUEUE_SET_PRINTED = new Queue();

        // Webservice
        public static ObvenixPayService CALVOTOService;
        public static Customer CALVOTOCustomer;
               
        // Generate LogFile
        public static Sollatro.Logging.Write2LogFile LOGGING;
        
        public static Hashtable HASH_TOPUP_PREFIX;

        //Chuỗi xuống dòng
        public static string CRLF = "\r\n";

        //Loading form
        public static frmWaiting WAIT_FORM;

        //Nhận thông tin giao dịch cuối cùng
        public static ResponseData ACCOUNT_INFO;

        //Biến nhớ form chính
        public static frmMAIN MAIN_FORM;

        public static Thread KEEP_ALIVE;

        // Biến check login đã thành công (nếu thành công thì không cho phép PING lại Webservice)
        public static bool ALREADY_LOGIN = false;
        
        // Lưu mật khẩu CURRENT
        public static string CURRENT_PASSWORD = "";

        // Máy in
        public static string THERMAL_PRINTER_NAME = "";
        public static string THERMAL_PRINTER_TYPE = PrintThermalType.PRINT_THERMAL58;
        public static string A4_PRINTER_NAME = "";

        // Kiểu in A4: 54|64
        public static string PRINT_A4_TYPE = PrintA4Sizes.SIZE5X4;

        // Số dòng in A4
        public static int PRINT_A4_SIZE = 20;

        //IMAGE Position
        public static string IMAGE_FOLDER = System.IO.Path.Combine(Application.StartupPath, "Images") + System.IO.Path.DirectorySeparatorChar;
        
        // Nội dung phiếu in
        public static string PRINT_ADVERTISE1 = "";
        public static string PRINT_ADVERTISE2 = "";
        public static string HOTLINE_COMPANY = "";       
        public static string COMPANY_NAME = "TOPUPSHOP.EXAMPLE";
        public static bool TOPUP_REMEMBER = false;

        // File Config
        public static IniFile winINI;

        // Tên file chương trình
        public static string INIFileName = Application.StartupPath + @"\XPay.ini"; 

        // URL bắt đầu chương trình
        public static string WELCOME_URL = "";

        //Hiệu lực mỗi giao dịch
        public static int NUMBER_OF_SECONDS_PER_TOPUP = 25;
        //Hiệu lực mỗi tin SMS
        public static int NUMBER_OF_SECONDS_PER_SENDSMS = 10;

        public static string SMS_EXCEL_EXAMPLE = "";
        public static string TOPUP_EXCEL_EXAMPLE = "";
        
        public static int TOPUPBATCH_MAX_VALUE = 0;

        // Chức năng nạp tiền hàng loạt
        public static string TOPUP_RECENT_LIST_FILENAME = Application.StartupPath + @"\topuplist.txt";
        public static AutoCompleteStringCollection TOPUP_RECENT_LIST = new AutoCompleteStringCollection();

        //So sánh việc bấm nút huỷ trong quá trình sử dụng chức năng nạp tiền hàng loạt
        public static bool PROGRAM_CANCEL = false;
        public static int SLEEP_FOREACH_TOPUPBATCH = 1000;
        public static int SLEEP_TIME_TOPUPBATCH_ERROR = 3000;
        public static int SLEEP_FOREACH_PREPAID = 2000;
        public static int STOP_TOPUPBATCH_ERROR_COUNT = 10;
        public static int SLEEP_FOREACH_SMSBATCH = 2000;

        /// <summary>
        /// Số lượng dòng tối đa trong file xml import topup_batch
        /// </summary>
        public static int MAXIMUM_EXCEL_ROWS = 3000;

        //* If == 1 thi se Su dung RSA trong ung dung (Login / ChangePassword)
        //* If != 1 Khong Su dung
        public static string USING_RSA = "1";

        //* If == 1 thi se Ma hoa cac giao dich sua chua hoac ban the
        public static string USING_ENCODE_PREPAID = "1";

        public static string[] TELCO_SUPPORT_LIST = {"VINA", "MOBI", "VTEL", "GTEL", "HTEL"};

        public static bool ENABLE_TOPUP_VALUE = false;

        /// <summary>
        /// Ngay hien tai cua Server
        /// </summary>
        public static DateTime SYSTEM_DATE = DateTime.Now;

        /// <summary>
        /// Public Key SAI khi su dung mac dinh KEY_ENCRYPT_PASSWORD
        /// </summary>
        public static string KEY_ENCRYPT_PASSWORD_CLIENT = "1234567890ABCDEF1234567890ABCDEF";
        public static void LoadAllParameter()
        {
            string str;
            Utils utilObject = new Utils();

            // Both flags come from the app config and default to "1" when the key is absent.
            USING_RSA = utilObject.getConfig("USING_RSA", "1");
            USING_ENCODE_PREPAID = utilObject.getConfig("USING_ENCODE_PREPAID", "1");


            //Thiết lập file INIFile
            utilObject.CreateDefaultIniFile();
            // The default INI file is created before it is opened here, so the reads below go
            // through this IniFile instance.
            winINI = new IniFile(INIFileName);

            //Thiết lập máy in cho hoá đơn thu ngân

            THERMAL_PRINTER_NAME = winINI.GetKeyValue("Options", "ThermalPrinter", "");
            A4_PRINTER_NAME = winINI.GetKeyValue("Options", "A4Printer", "");
            // A '|' in the INI value becomes a line break on the receipt.
            PRINT_ADVERTISE2 = winINI.GetKeyValue("Options", "Advertise2", "").Replace("|", "\r\n");

            PRINT_A4_TYPE = winINI.GetKeyValue("Options", "A4Size", PrintA4Sizes.SIZE5X4);
            // The A4 line count is the product of the first two digits, e.g. "54" gives 5*4=20 and
            // "64" gives 6*4=24. A value shorter than two characters or a non-digit throws, and
            // nothing here catches it.
            PRINT_A4_SIZE = int.Parse(PRINT_A4_TYPE.Substring(0, 1)) * int.Parse(PRINT_A4_TYPE.Substring(1, 1));


            // Any value other than exactly "80" falls back to 58.
            if (winINI.GetKeyValue("Options", "PrintThermalType", PrintThermalType.PRINT_THERMAL58).Equals(PrintThermalType.PRINT_THERMAL80))
            {
                THERMAL_PRINTER_TYPE = PrintThermalType.PRINT_THERMAL80;
            }
            else
            {
                THERMAL_PRINTER_TYPE = PrintThermalType.PRINT_THERMAL58;
            }
            
            // Lowercased first, so "True" or "TRUE" also enables it, and any other text disables
            // it.
            str = winINI.GetKeyValue("Options", "TopupRemember", "false").ToLower();
            if (str.Equals("true")) TOPUP_REMEMBER = true;
            else TOPUP_REMEMBER = false;
            TOPUP_RECENT_LIST = utilObject.GetRecentList(TOPUP_RECENT_LIST_FILENAME);

            try
            {
                // A non-numeric value leaves MAXIMUM_EXCEL_ROWS unchanged, which is 3000 unless
                // set earlier.
                MAXIMUM_EXCEL_ROWS = int.Parse(winINI.GetKeyValue("Options", "MaxTopupBatchRows", "3000"));
            }
            catch (Exception){}
        }
   
        /// <summary>
        /// All three fetches share one try. A failure, or a null result, keeps the values already
        /// set and skips the rest.
        /// </summary>
        public static void LoadAllParameterAfterLogon()
        {
            ResponseData result;
            BraleMexProcess Process = new BraleMexProcess();

            try
            {
                result = Process.GetSystemParameter("THERMAL_PRINT_FOOTER");
                PRINT_ADVERTISE1 = result.ptr_value;

                result = Process.GetSystemParameter("HOTLINE_COMPANY");
                HOTLINE_COMPANY = result.ptr_value;

                result = Process.GetSystemParameter("WELCOME_URL");
                WELCOME_URL = result.ptr_value;
                
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Probes the given URL with a fresh service instance, leaving CALVOTOService untouched.
        /// Returns true only when Echo answers "ok" in any case. A bad URL, a network error or a
        /// null reply all give false.
        /// </summary>
        public static bool isOKService(string serviceURL)
        {
            ObvenixPayService webservice;
            bool result = false;

            try
            {
                webservice = new ObvenixPayService();
                webservice.Url = serviceURL;
                if (webservice.Echo().ToLower().Equals("ok"))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }

            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

    }
}
