/*
 * Maps transaction-history XML to objects with XmlSerializer and back. The outer type reads a
 * <res> root whose repeated <rec> children become HistotyResponse items. Each string constructor
 * deserializes into a temporary instance and copies its values into the new object. ToXmlString
 * does the reverse. Every field stays a string, so no numeric or date parsing happens here.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyHistotyResponse
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build instances.
        /// </summary>
        public MyHistotyResponse() { }

        public MyHistotyResponse(string xmlRequest) {
            XmlSerializer serializer = new XmlSerializer(typeof(MyHistotyResponse));
            TextReader reader = new StringReader(xmlRequest);
            // Malformed XML, or a root other than <res>, makes Deserialize throw, and the
            // exception escapes the constructor.
            MyHistotyResponse result = (MyHistotyResponse)serializer.Deserialize(reader);

            // Only the list reference is copied. The temporary instance is then dropped, so the
            // lists are not shared.
            this.rec = result.rec;
        }

        [XmlElement("rec")]
        public List<HistotyResponse> rec { get; set; }

        public string ToXmlString()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MyHistotyResponse));
            // A StringWriter reports UTF-16, so the XML declaration in the output says utf-16.
            TextWriter writer = new StringWriter();
            serializer.Serialize(writer, this);

            return writer.ToString();
        }
    }

    /// <summary>
    /// The "rec" root lets one &lt;rec&gt; fragment be parsed alone. Inside MyHistotyResponse, the
    /// element name comes from the attribute on its list.
    /// </summary>
    [XmlRoot("rec")]
    public class HistotyResponse
    {
        public HistotyResponse() { }

        public HistotyResponse(string xml) {
            XmlSerializer serializer = new XmlSerializer(typeof(HistotyResponse));
            TextReader reader = new StringReader(xml);
            HistotyResponse result = (HistotyResponse)serializer.Deserialize(reader);

            // Every mapped property is copied, so a property added later must also be copied here.
            this.product_type = result.product_type;
            this.transtime = result.transtime;
            this.balance = result.balance;
            this.amount = result.amount;
            this.tracenumber = result.tracenumber;
            this.partnertrace = result.partnertrace;
            this.state = result.state;
            this.reqtype = result.reqtype;
            this.message = result.message;
            this.ord = result.ord;
            this.quantity = result.quantity;
            this.price = result.price;
        }

        [XmlElement("product_type")]
        public string product_type { get; set; }

        [XmlElement("transtime")]
        public string transtime { get; set; }

        [XmlElement("balance")]
        public string balance { get; set; }

        [XmlElement("amount")]
        public string amount { get; set; }

        [XmlElement("tracenumber")]
        public string tracenumber { get; set; }

        [XmlElement("partnertrace")]
        public string partnertrace { get; set; }

        [XmlElement("state")]
        public string state { get; set; }

        [XmlElement("ord")]
        public string ord { get; set; }

        [XmlElement("reqtype")]
        public string reqtype { get; set; }

        [XmlElement("message")]
        public string message { get; set; }

        [XmlElement("quantity")]
        public string quantity { get; set; }

        [XmlElement("price")]
        public string price { get; set; }

        public string ToXmlString()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(HistotyResponse));
            TextWriter writer = new StringWriter();
            serializer.Serialize(writer, this);

            return writer.ToString();
        }
    }
}
