/*
 * Maps an XML reply whose root is res into a list of prefix records, each rec holding a prefix, a
 * telco name, a description and a length, all as strings. Either class can be built empty for the
 * serializer, or from an XML string, in which case it deserializes a temporary instance and copies
 * its properties across.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyTopupPrefix
    {
        public MyTopupPrefix() { }

        /// <summary>
        /// XmlSerializer throws InvalidOperationException if the text is malformed or its root
        /// element is not res.
        /// </summary>
        public MyTopupPrefix(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MyTopupPrefix));
            TextReader reader = new StringReader(xml);
            MyTopupPrefix result = (MyTopupPrefix)serializer.Deserialize(reader);
            this.rec = result.rec;
        }

        [XmlElement("rec")]
        public List<TopupPrefix> rec { get; set; }
    }

    [XmlRoot("res")]
    public class TopupPrefix
    {
        public TopupPrefix() { }

        public TopupPrefix(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TopupPrefix));
            TextReader reader = new StringReader(xml);
            TopupPrefix result = (TopupPrefix)serializer.Deserialize(reader);
            this.msisdn_prefix = result.msisdn_prefix;
            this.telco_name = result.telco_name;
            this.description = result.description;
            this.length = result.length;
        }

        [XmlElement("msisdn_prefix")]
        public string msisdn_prefix { get; set; }

        [XmlElement("telco_name")]
        public string telco_name { get; set; }

        [XmlElement("description")]
        public string description { get; set; }

        [XmlElement("length")]
        public string length { get; set; }
    }
}
