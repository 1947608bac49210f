/*
 * Holds one account's data: balance, login credentials, bank and tax details, contact fields,
 * session values, timestamps, discount codes and assorted flags. The constructor gives every
 * property a defined starting value. As a result, a new object never holds a null string. It reads
 * as an account with id 0, balance 0, State -1 and no timestamps until a caller fills it in.
 */
using System;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    public class AccountObjects
    {
        public double Balance { get; set; }
        public int Account_id { get; set; }
        public int State { get; set; }
        public string User_name { get; set; }
        /// <summary>
        /// Mật khẩu đăng nhập
        /// </summary>
        public string Password { get; set; }
        public string M_Password { get; set; }
        public string So_tk { get; set; }
        public string Chu_tk { get; set; }
        public string Dia_chi { get; set; }
        public string So_tk_nh { get; set; }
        public string Ten_nh { get; set; }
        public string Chi_nhanh { get; set; }
        public string Ma_so_thue { get; set; }
        public string Discount_code { get; set; }
        public string Discount_code_topup { get; set; }
        public string Mac { get; set; }
        public string Sessionid { get; set; }
        public string Message { get; set; }
        public DateTime Created_time { get; set; }
        public DateTime Last_logon { get; set; }
        public DateTime Last_access { get; set; }
        public string Dai_dien { get; set; }
        public string Fax_number { get; set; }
        public string Phone_number { get; set; }
        public string Mobile_number { get; set; }
        public string Email_addr { get; set; }
        public string Account_name { get; set; }
        public bool Exist { get; set; }
        public double Limit_transfer { get; set; }
        public int Must_update_data { get; set; }
        public string appid { get; set; }
        public string Function_list { get; set; }
        public string Secret_string { get; set; }
        public string Have_fund { get; set; }
        public double Loyalty_point { get; set; } 

        /// <summary>
        /// Every string starts as empty rather than null, so callers can compare or concatenate
        /// fields before any data is loaded.
        /// </summary>
        public AccountObjects()
        {
            Balance = 0;
            Account_id = 0;
            // State is the only numeric field that starts at -1 instead of 0.
            State = -1;
            User_name = "";
            Password = "";
            M_Password = "";
            So_tk = "";
            Chu_tk = "";
            Dia_chi = "";
            So_tk_nh = "";
            Ten_nh = "";
            Chi_nhanh = "";
            Ma_so_thue = "";
            Discount_code = "";
            Discount_code_topup = "";
            Mac = "";
            Sessionid = "";
            Message = "";
            // DateTime.MinValue, the earliest value DateTime can hold, marks these three
            // timestamps as not yet set.
            Created_time = DateTime.MinValue;
            Last_logon = DateTime.MinValue;
            Last_access = DateTime.MinValue;
            Dai_dien = "";
            Fax_number = "";
            Phone_number = "";
            Mobile_number = "";
            Email_addr = "";
            Account_name = "";
            Exist = false;
            Limit_transfer = 0;
            Must_update_data = 0;
            // appid defaults to "pc", the same text as ChannelName.PC.
            appid = "pc";
            Function_list = "";
            Secret_string = "";
            Have_fund = "";
            Loyalty_point = 0;
        }
    }
}
