/*
 * Models a request as an XML document whose root element is req, with one child element per string
 * property. A caller either fills the properties and calls ToXmlString to get XML text, or passes
 * XML text to the string constructor, which deserializes it with XmlSerializer into a temporary
 * instance and copies each property onto the new one. Both directions use the same attribute
 * mappings, so text produced by ToXmlString can be read back by the string constructor. No value
 * is parsed, checked or converted; everything stays text.
 */
using System;
using System.IO;
using System.Xml.Serialization;
namespace BraleMex.Classes
{
    /// <summary>
    /// XmlSerializer uses this name as the expected root, so Deserialize throws
    /// InvalidOperationException for a document whose root is anything other than req, and
    /// Serialize writes req as the root.
    /// </summary>
    [XmlRoot("req")]
    public class RequestData
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; Deserialize uses it to create
        /// the temporary instance the string constructor copies from, and callers use it to build a
        /// request before calling ToXmlString.
        /// </summary>
        public RequestData()
        {
        }

        /// <summary>
        /// Elements are matched to properties by exact, case-sensitive name; an absent element
        /// leaves its property null, an empty element gives "", and elements with no matching
        /// property are skipped. A null argument makes StringReader throw ArgumentNullException,
        /// and malformed XML or a wrong root makes Deserialize throw InvalidOperationException, so
        /// no partly filled instance is returned.
        /// </summary>
        public RequestData(String xmlRequest)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RequestData));
            TextReader reader = new StringReader(xmlRequest);
            

            RequestData obj = (RequestData)xmlSerializer.Deserialize(reader);
            // The copy list has to name every property: one added to the class but not copied here
            // stays null on instances built from XML even when the element is present in the
            // input.
            this.reqtype = obj.reqtype;
            this.username = obj.username;
            this.sessionid = obj.sessionid;
            this.password = obj.password;
            this.version = obj.version;
            this.mac = obj.mac;
            this.product_type = obj.product_type;
            this.quantity = obj.quantity;
            this.topup_account = obj.topup_account;
            this.amount = obj.amount;
            this.trace_number = obj.trace_number;
            this.so_tk = obj.so_tk;
            this.account_number2 = obj.account_number2;
            this.chu_tk = obj.chu_tk;
            this.dia_chi = obj.dia_chi;
            this.so_tk_nh = obj.so_tk_nh;
            this.ten_nh = obj.ten_nh;
            this.chi_nhanh = obj.chi_nhanh;
            this.ma_so_thue = obj.ma_so_thue;
            this.dai_dien = obj.dai_dien;
            this.fax_number = obj.fax_number;
            this.phone_number = obj.phone_number;
            this.mobile_number = obj.mobile_number;
            this.email_addr = obj.email_addr;
            this.account_name = obj.account_name;
            this.content = obj.content;
            this.parent_id = obj.parent_id;
            this.feedback_type = obj.feedback_type;
            this.feedback_priority = obj.feedback_priority;
            this.feedback_title = obj.feedback_title;
            this.new_pass = obj.new_pass;
            this.ip_addr = obj.ip_addr;
            this.transdate = obj.transdate;
            this.fromdate = obj.fromdate;
            this.todate = obj.todate;
            this.trans_type = obj.trans_type;
            this.ptr_name = obj.ptr_name;
            this.appid = obj.appid;
            this.moreinfo = obj.moreinfo;
            this.pin = obj.pin;
            this.secret_string = obj.secret_string;
            this.discount_code = obj.discount_code;
            this.discount_code_topup = obj.discount_code_topup;
            this.limit_transfer = obj.limit_transfer;
            this.limit_transfer_per_time = obj.limit_transfer_per_time;
            this.have_child = obj.have_child;
            this.serial = obj.serial;
            this.prepaid_code = obj.prepaid_code;
            this.expdate = obj.expdate;
            this.provider_code = obj.provider_code;
        }

        /// <summary>
        /// Every property is a String, so numeric and date-like values such as amount, quantity,
        /// fromdate and todate pass through exactly as written in the XML.
        /// </summary>
        [XmlElement("reqtype")]
        public String reqtype { get; set; }

        [XmlElement("username")]
        public String username { get; set; }

        [XmlElement("password")]
        public String password { get; set; }

        [XmlElement("sessionid")]
        public String sessionid { get; set; }

        [XmlElement("version")]
        public String version { get; set; }

        [XmlElement("mac")]
        public String mac { get; set; }

        [XmlElement("product_type")]
        public String product_type { get; set; }

        [XmlElement("quantity")]
        public String quantity { get; set; }

        [XmlElement("topup_account")]
        public String topup_account { get; set; }

        /// <summary>
        /// For example, an amount element holding 50000 arrives as the string "50000", and a
        /// non-numeric value is accepted just the same; any conversion happens wherever the value
        /// is used.
        /// </summary>
        [XmlElement("amount")]
        public String amount { get; set; }

        [XmlElement("trace_number")]
        public String trace_number { get; set; }

        [XmlElement("so_tk")]
        public String so_tk { get; set; }

        [XmlElement("account_number2")]
        public String account_number2 { get; set; }

        [XmlElement("chu_tk")]
        public String chu_tk { get; set; }

        [XmlElement("dia_chi")]
        public String dia_chi { get; set; }

        [XmlElement("so_tk_nh")]
        public String so_tk_nh { get; set; }

        [XmlElement("ten_nh")]
        public String ten_nh { get; set; }

        [XmlElement("chi_nhanh")]
        public String chi_nhanh { get; set; }

        [XmlElement("ma_so_thue")]
        public String ma_so_thue { get; set; }

        [XmlElement("dai_dien")]
        public String dai_dien { get; set; }

        [XmlElement("fax_number")]
        public String fax_number { get; set; }

        [XmlElement("phone_number")]
        public String phone_number { get; set; }

        [XmlElement("mobile_number")]
        public String mobile_number { get; set; }

        [XmlElement("email_addr")]
        public String email_addr { get; set; }

        [XmlElement("account_name")]
        public String account_name { get; set; }

        [XmlElement("content")]
        public String content { get; set; }

        [XmlElement("parent_id")]
        public String parent_id { get; set; }

        [XmlElement("feedback_type")]
        public String feedback_type { get; set; }

        [XmlElement("feedback_priority")]
        public String feedback_priority { get; set; }

        [XmlElement("feedback_title")]
        public String feedback_title { get; set; }

        [XmlElement("new_pass")]
        public String new_pass { get; set; }

        [XmlElement("ip_addr")]
        public String ip_addr { get; set; }

        [XmlElement("transdate")]
        public String transdate { get; set; }

        [XmlElement("fromdate")]
        public String fromdate { get; set; }

        [XmlElement("todate")]
        public String todate { get; set; }

        [XmlElement("trans_type")]
        public String trans_type { get; set; }

        [XmlElement("ptr_name")]
        public String ptr_name { get; set; }

        [XmlElement("appid")]
        public String appid { get; set; }

        [XmlElement("moreinfo")]
        public String moreinfo { get; set; }

        [XmlElement("pin")]
        public String pin { get; set; }

        [XmlElement("secret_string")]
        public String secret_string { get; set; }

        [XmlElement("discount_code")]
        public String discount_code { get; set; }

        [XmlElement("discount_code_topup")]
        public String discount_code_topup { get; set; }

        [XmlElement("limit_transfer")]
        public String limit_transfer { get; set; }

        [XmlElement("limit_transfer_per_time")]
        public String limit_transfer_per_time { get; set; }

        [XmlElement("have_child")]
        public String have_child { get; set; }

        [XmlElement("serial")]
        public String serial { get; set; }

        [XmlElement("prepaid_code")]
        public String prepaid_code { get; set; }

        [XmlElement("expdate")]
        public String expdate { get; set; }

        [XmlElement("provider_code")]
        public String provider_code { get; set; }

        /// <summary>
        /// Serializing through a StringWriter makes the XML declaration name utf-16 as the
        /// encoding; properties that are null are left out of the output entirely, while empty
        /// strings produce empty elements.
        /// </summary>
        public String ToXmlString()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RequestData));
            TextWriter writer = new StringWriter();
            xmlSerializer.Serialize(writer, this);
            return writer.ToString();
        }
    }
}
