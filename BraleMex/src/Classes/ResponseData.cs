/*
 * Models a response as an XML document whose root element is res, with mostly string fields, one
 * integer field and an optional products element that holds a list of product entries. The string
 * constructor deserializes XML text with XmlSerializer into a temporary instance and copies its
 * properties over; ToXmlString goes the other way. ToTopupBatchLine and ToSMSBatchLine flatten the
 * fields into one tab-separated text line, sending sms_content through util.base64Decode and
 * returning an empty string if anything throws. The nested products and product classes repeat the
 * same read, copy and write pattern for their own elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    /// <summary>
    /// Deserialize throws InvalidOperationException when the document root is not res; Serialize
    /// writes res as the root.
    /// </summary>
    [XmlRoot("res")]
    public class ResponseData
    {
        /// <summary>
        /// Required by XmlSerializer, which creates instances through it while deserializing; also
        /// lets callers build a response by hand.
        /// </summary>
        public ResponseData()
        {
        }

        /// <summary>
        /// A null argument makes StringReader throw ArgumentNullException; malformed XML, a wrong
        /// root or an element whose text cannot become its property type makes Deserialize throw
        /// InvalidOperationException.
        /// </summary>
        public ResponseData(string xmlResponse)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ResponseData));
            TextReader reader = new StringReader(xmlResponse);


            // Only values that are copied below appear on this instance.
            ResponseData obj = (ResponseData)xmlSerializer.Deserialize(reader);

            // A property added to the class but missing from this list stays at its default on
            // instances built from XML; _products is assigned by reference, so the new instance
            // takes over the list object built for the temporary one.
            this.reqtype = obj.reqtype;
            this.sessionid = obj.sessionid;
            this.state = obj.state;
            this.message = obj.message;
            this.username = obj.username;
            this.accountid = obj.accountid;
            this.balance = obj.balance;
            this.tracenumber = obj.tracenumber;
            this.ord = obj.ord;
            this.transtime = obj.transtime;
            this.last_access = obj.last_access;
            this.partnertrace = obj.partnertrace;
            this.product_type = obj.product_type;
            this.quantity = obj.quantity;
            this.amount = obj.amount;
            this.topup_account = obj.topup_account;
            this.topup_value = obj.topup_value;
            this.so_tk = obj.so_tk;
            this.chu_tk = obj.chu_tk;
            this.dia_chi = obj.dia_chi;
            this.so_tk_nh = obj.so_tk_nh;
            this.ten_nh = obj.ten_nh;
            this.chi_nhanh = obj.chi_nhanh;
            this.ma_so_thue = obj.ma_so_thue;
            this.discount_code = obj.discount_code;
            this.discount_code_topup = obj.discount_code_topup;
            this.created_time = obj.created_time;
            this.trans_type = obj.trans_type;
            this.dai_dien = obj.dai_dien;
            this.fax_number = obj.fax_number;
            this.phone_number = obj.phone_number;
            this.mobile_number = obj.mobile_number;
            this.email_addr = obj.email_addr;
            this.account_name = obj.account_name;
            this.account_number2 = obj.account_number2;
            this.content = obj.content;
            this.feedback_type = obj.feedback_type;
            this.feedback_priority = obj.feedback_priority;
            this.feedback_title = obj.feedback_title;
            this.url = obj.url;
            this.ptr_value = obj.ptr_value;
            this.must_update_data = obj.must_update_data;
            this.sms_content = obj.sms_content;
            this.mac = obj.mac;
            this.appid = obj.appid;
            this.permision = obj.permision;
            this._products = obj._products;
            this.have_fund = obj.have_fund;
            this.have_child = obj.have_child;
            this.parent_id = obj.parent_id;
            this.loyalty_point = obj.loyalty_point;
            this.is_administrator = obj.is_administrator;
            this.telco_name = obj.telco_name;
            this.provider_code = obj.provider_code;
        }

        [XmlElement("reqtype")]
        public string reqtype { get; set; }

        [XmlElement("sessionid")]
        public string sessionid { get; set; }

        [XmlElement("state")]
        public string state { get; set; }

        [XmlElement("message")]
        public string message { get; set; }

        [XmlElement("username")]
        public string username { get; set; }

        [XmlElement("accountid")]
        public string accountid { get; set; }

        [XmlElement("balance")]
        public string balance { get; set; }

        [XmlElement("tracenumber")]
        public string tracenumber { get; set; }

        [XmlElement("ord")]
        public string ord { get; set; }

        [XmlElement("transtime")]
        public string transtime { get; set; }

        [XmlElement("last_access")]
        public string last_access { get; set; }

        [XmlElement("partnertrace")]
        public string partnertrace { get; set; }

        [XmlElement("product_type")]
        public string product_type { get; set; }

        [XmlElement("quantity")]
        public string quantity { get; set; }

        [XmlElement("amount")]
        public string amount { get; set; }

        [XmlElement("topup_account")]
        public string topup_account { get; set; }

        [XmlElement("topup_value")]
        public string topup_value { get; set; }

        [XmlElement("so_tk")]
        public string so_tk { get; set; }

        [XmlElement("chu_tk")]
        public string chu_tk { get; set; }

        [XmlElement("dia_chi")]
        public string dia_chi { get; set; }

        [XmlElement("so_tk_nh")]
        public string so_tk_nh { get; set; }

        [XmlElement("ten_nh")]
        public string ten_nh { get; set; }

        [XmlElement("chi_nhanh")]
        public string chi_nhanh { get; set; }

        [XmlElement("ma_so_thue")]
        public string ma_so_thue { get; set; }

        [XmlElement("discount_code")]
        public string discount_code { get; set; }

        [XmlElement("discount_code_topup")]
        public string discount_code_topup { get; set; }
        [XmlElement("created_time")]
        public string created_time { get; set; }
        [XmlElement("trans_type")]
        public string trans_type { get; set; }

        [XmlElement("dai_dien")]
        public string dai_dien { get; set; }

        [XmlElement("fax_number")]
        public string fax_number { get; set; }

        [XmlElement("phone_number")]
        public string phone_number { get; set; }

        [XmlElement("mobile_number")]
        public string mobile_number { get; set; }

        [XmlElement("email_addr")]
        public string email_addr { get; set; }

        [XmlElement("account_name")]
        public string account_name { get; set; }

        [XmlElement("account_number2")]
        public string account_number2 { get; set; }

        [XmlElement("content")]
        public string content { get; set; }

        [XmlElement("feedback_type")]
        public string feedback_type { get; set; }

        [XmlElement("feedback_priority")]
        public string feedback_priority { get; set; }

        [XmlElement("feedback_title")]
        public string feedback_title { get; set; }

        [XmlElement("url")]
        public string url { get; set; }

        [XmlElement("ptr_value")]
        public string ptr_value { get; set; }

        /// <summary>
        /// Unlike the other fields this is an int, so an absent element leaves it 0, while an empty
        /// element or non-integer text makes the whole Deserialize call throw rather than only this
        /// field failing.
        /// </summary>
        [XmlElement("must_update_data")]
        public int must_update_data { get; set; }

        [XmlElement("sms_content")]
        public string sms_content { get; set; }

        [XmlElement("mac")]
        public string mac { get; set; }

        [XmlElement("appid")]
        public string appid { get; set; }

        [XmlElement("permision")]
        public string permision { get; set; }

        /// <summary>
        /// The property name differs from the element name; the mapping comes only from this
        /// attribute, so renaming the property does not change the XML, but changing the string
        /// does.
        /// </summary>
        [XmlElement("products")]
        public products _products { get; set; }

        [XmlElement("have_fund")]
        public string have_fund { get; set; }

        [XmlElement("have_child")]
        public string have_child { get; set; }

        [XmlElement("parent_id")]
        public string parent_id { get; set; }

        [XmlElement("loyalty_point")]
        public string loyalty_point { get; set; }

        [XmlElement("is_administrator")]
        public string is_administrator { get; set; }

        [XmlElement("telco_name")]
        public string telco_name { get; set; }

        [XmlElement("provider_code")]
        public string provider_code { get; set; }

        /// <summary>
        /// Null strings are left out of the output, but must_update_data, being an int, is always
        /// written, even when it is 0.
        /// </summary>
        public String ToXmlString()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ResponseData));
            TextWriter writer = new StringWriter();
            xmlSerializer.Serialize(writer, this);
            return writer.ToString();
        }

        /// <summary>
        /// Builds 13 columns in a fixed order: topup_account, topup_value, accountid, amount,
        /// balance, transtime, ord, tracenumber, partnertrace, state, message, the result of
        /// util.base64Decode(sms_content), and product_type. A null field concatenates as empty
        /// text, so column positions stay fixed; for example a null topup_value yields two tabs in
        /// a row right after topup_account.
        /// </summary>
        public string ToTopupBatchLine()
        {
            string line = "";
            Utils util = new Utils();
            // line is assigned only after the whole concatenation succeeds, so an exception thrown
            // anywhere inside, including from base64Decode, makes the method return "" rather than
            // a partial line.
            try
            {
                line = topup_account + "\t" +
                    this.topup_value + "\t" +
                    accountid + "\t" +
                    amount + "\t" +
                    balance + "\t" +
                    transtime + "\t" +
                    ord + "\t" +
                    tracenumber + "\t" +
                    partnertrace + "\t" +
                    state + "\t" +
                    message + "\t" +
                    util.base64Decode(sms_content) + "\t" + 
                    product_type;
            }
            catch (Exception) 
            {
            }
            return line;
        }

        /// <summary>
        /// kết quả nạp login SMS, không có giá trị thẻ;
        /// </summary>
        /// <returns></returns>
        public string ToSMSBatchLine()
        {
            // Builds 10 tab-separated columns in the order topup_account, accountid, amount,
            // balance, transtime, ord, tracenumber, state, message, then the result of
            // util.base64Decode(sms_content); compared with ToTopupBatchLine it leaves out
            // topup_value, partnertrace and product_type.
            string line = "";
            Utils util = new Utils();
            // As in ToTopupBatchLine, any exception discards the whole line and the method returns
            // "".
            try
            {
                line = topup_account + "\t" +
                    accountid + "\t" +
                    amount + "\t" +
                    balance + "\t" +
                    transtime + "\t" +
                    ord + "\t" +
                    tracenumber + "\t" +
                    state + "\t" +
                    message + "\t" +
                    util.base64Decode(sms_content);
            }
            catch (Exception)
            {
            }
            return line;
        }
        /// <summary>
        /// Because the list property below uses XmlElement, each product element sits directly
        /// inside the products element, with no further wrapper element between them.
        /// </summary>
        [XmlRoot("products")]
        public class products
        {
            public products()
            {
            }

            /// <summary>
            /// Standalone parsing expects products as the document root; when products arrives
            /// inside a res document, ResponseData's deserialization fills it without calling this
            /// constructor.
            /// </summary>
            public products(String xml)
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(products));
                TextReader reader = new StringReader(xml);

                products obj = (products)xmlSerializer.Deserialize(reader);
                this.product = obj.product;
            }

            /// <summary>
            /// Each product child element adds one entry, in document order.
            /// </summary>
            [XmlElement("product")]
            public List<product> product { get; set; }

            /// <summary>
            /// Writes products as the root element, with one product child for each list entry.
            /// </summary>
            public String ToXmlString()
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(products));
                TextWriter writer = new StringWriter();
                xmlSerializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// One entry of the products list, holding three text values copied as they appear in the
        /// XML.
        /// </summary>
        [XmlRoot("product")]
        public class product
        {
            public product()
            {
            }

            /// <summary>
            /// Copies serial, code and expdate from the temporary instance; a missing element
            /// leaves the matching property null, and a root other than product makes Deserialize
            /// throw.
            /// </summary>
            public product(String xml)
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(product));
                TextReader reader = new StringReader(xml);

                product obj = (product)xmlSerializer.Deserialize(reader);
                this.serial = obj.serial;
                this.code = obj.code;
                this.expdate = obj.expdate;
            }
            [XmlElement("serial")]
            public string serial { get; set; }
            [XmlElement("code")]
            public string code { get; set; }
            [XmlElement("expdate")]
            public string expdate { get; set; }

            /// <summary>
            /// Writes product as the root element; null properties are left out.
            /// </summary>
            public String ToXmlString()
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(product));
                TextWriter writer = new StringWriter();
                xmlSerializer.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
