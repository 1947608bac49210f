/*
 * Maps XML with a res root and repeated rec elements to objects through XmlSerializer. MyADBList
 * holds the list, and ADBList holds one record of id, msisdn, name and other_info, all kept as
 * strings. Config.setDictionary_ADBList groups the list by id.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyADBList
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public MyADBList() { }

        /// <summary>
        /// A constructor cannot replace this, so it deserializes a second object and copies its rec
        /// list; XML whose root is not res makes Deserialize throw.
        /// </summary>
        public MyADBList(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MyADBList));
            TextReader textReader = new StringReader(xml);
            MyADBList myADBList = (MyADBList)xmlSerializer.Deserialize(textReader);
            this.rec = myADBList.rec;
        }

        [XmlElement("rec")]
        public List<ADBList> rec
        {
            get;
            set;
        }
    }

    [XmlRoot("rec")]
    public class ADBList
    {
        public ADBList() { }

        /// <summary>
        /// Parses a standalone rec element, not a whole res document, and copies its four fields.
        /// </summary>
        public ADBList(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ADBList));
            TextReader textReader = new StringReader(xml);
            ADBList item = (ADBList)xmlSerializer.Deserialize(textReader);
            this.id = item.id;
            this.msisdn = item.msisdn;
            this.name = item.name;
            this.other_info = item.other_info;
        }

        /// <summary>
        /// An id element absent from the XML leaves id null, and grouping in Config then throws on
        /// the null key.
        /// </summary>
        [XmlElement("id")]
        public string id
        {
            get;
            set;
        }

        [XmlElement("msisdn")]
        public string msisdn
        {
            get;
            set;
        }

        [XmlElement("name")]
        public string name
        {
            get;
            set;
        }

        [XmlElement("other_info")]
        public string other_info
        {
            get;
            set;
        }
    }

}
