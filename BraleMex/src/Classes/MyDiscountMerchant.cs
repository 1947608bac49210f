/*
 * Deserializes merchant discount rows. MyDiscountMerchant reads the rec elements under a res root.
 * Each DiscountMerchant carries id, from_value, to_value and discount_value as strings, so callers
 * must parse any numbers themselves. Config.setDictionary_DiscountMerchant groups rows that share
 * an id into one list.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyDiscountMerchant
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public MyDiscountMerchant() { }

        /// <summary>
        /// Deserializes into a temporary object and copies its rec list, because a constructor
        /// cannot replace this; a root other than res makes Deserialize throw.
        /// </summary>
        public MyDiscountMerchant(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MyDiscountMerchant));
            TextReader textReader = new StringReader(xml);
            MyDiscountMerchant myDiscountMerchant = (MyDiscountMerchant)xmlSerializer.Deserialize(textReader);
            this.rec = myDiscountMerchant.rec;
        }

        [XmlElement("rec")]
        public List<DiscountMerchant> rec
        {
            get;
            set;
        }
    }

    [XmlRoot("rec")]
    public class DiscountMerchant
    {
        public DiscountMerchant() { }

        /// <summary>
        /// Parses a single rec element rather than a res document and copies its four fields.
        /// </summary>
        public DiscountMerchant(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DiscountMerchant));
            TextReader textReader = new StringReader(xml);
            DiscountMerchant discount = (DiscountMerchant)xmlSerializer.Deserialize(textReader);
            this.id = discount.id;
            this.from_value = discount.from_value;
            this.to_value = discount.to_value;
            this.discount_value = discount.discount_value;
        }

        /// <summary>
        /// Rows sharing this id are collected into one list by Config.
        /// </summary>
        [XmlElement("id")]
        public string id
        {
            get;
            set;
        }

        [XmlElement("from_value")]
        public string from_value
        {
            get;
            set;
        }

        [XmlElement("to_value")]
        public string to_value
        {
            get;
            set;
        }

        [XmlElement("discount_value")]
        public string discount_value
        {
            get;
            set;
        }
    }

}
