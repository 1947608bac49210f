/*
 * Maps discount-rate XML to objects with XmlSerializer. MyDiscount reads a <res> root whose <rec>
 * children become Discount items. Each string constructor deserializes into a temporary instance
 * and copies its values across. Prices and percentages stay strings.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyDiscount
    {
        public MyDiscount() { }

        /// <summary>
        /// Invalid XML makes Deserialize throw, and the exception escapes this constructor.
        /// </summary>
        public MyDiscount(string xml) {
            XmlSerializer serializer = new XmlSerializer(typeof(MyDiscount));
            TextReader reader = new StringReader(xml);
            MyDiscount result = (MyDiscount)serializer.Deserialize(reader);
            this.rec = result.rec;
        }

        /// <summary>
        /// Items are read from &lt;rec&gt; elements through this attribute, not from Discount's own
        /// root name.
        /// </summary>
        [XmlElement("rec")]
        public List<Discount> rec { get; set; }
    }

    /// <summary>
    /// Discount's own root is also "res", so its string constructor expects the discount fields
    /// directly under a &lt;res&gt; root. A lone &lt;rec&gt; fragment does not match that root.
    /// </summary>
    [XmlRoot("res")]
    public class Discount
    {
        public Discount() { }

        public Discount(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Discount));
            TextReader reader = new StringReader(xml);
            Discount result = (Discount)serializer.Deserialize(reader);
            // Every mapped property is copied, so a new property must also be added here.
            this.product_id = result.product_id;
            this.price_id = result.price_id;
            this.price = result.price;
            this.discount_percent = result.discount_percent;
            this.discount_topup_percent = result.discount_topup_percent;
            this.discount_postpaid_percent = result.discount_postpaid_percent;
            this.discount_simtransfer_percent = result.discount_simtransfer_percent;
        }

        [XmlElement("product_id")]
        public string product_id { get; set; }

        [XmlElement("price_id")]
        public string price_id { get; set; }

        [XmlElement("price")]
        public string price { get; set; }

        [XmlElement("discount_percent")]
        public string discount_percent { get; set; }

        [XmlElement("discount_topup_percent")]
        public string discount_topup_percent { get; set; }

        [XmlElement("discount_postpaid_percent")]
        public string discount_postpaid_percent { get; set; }

        [XmlElement("discount_simtransfer_percent")]
        public string discount_simtransfer_percent { get; set; }
    }
}
