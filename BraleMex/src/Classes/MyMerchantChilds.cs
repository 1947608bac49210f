/*
 * Deserializes child merchant records. MyMerchantChilds reads the rec elements under a res root.
 * Each MerchantChilds holds accountid, username, accountname, balance and mobilenumber as strings,
 * balance included. Config.setDictionary_MerchantChilds keys the records by accountid.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyMerchantChilds
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public MyMerchantChilds() { }

        /// <summary>
        /// Deserializes a temporary object and copies its rec list; a root element other than res
        /// makes Deserialize throw.
        /// </summary>
        public MyMerchantChilds(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MyMerchantChilds));
            TextReader textReader = new StringReader(xml);
            MyMerchantChilds myMerchantChilds = (MyMerchantChilds)xmlSerializer.Deserialize(textReader);
            this.rec = myMerchantChilds.rec;
        }

        [XmlElement("rec")]
        public List<MerchantChilds> rec
        {
            get;
            set;
        }
    }

    [XmlRoot("rec")]
    public class MerchantChilds
    {
        public MerchantChilds() { }

        /// <summary>
        /// Parses one standalone rec element and copies its five fields into this instance.
        /// </summary>
        public MerchantChilds(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MerchantChilds));
            TextReader textReader = new StringReader(xml);
            MerchantChilds discount = (MerchantChilds)xmlSerializer.Deserialize(textReader);
            this.accountid = discount.accountid;
            this.username = discount.username;
            this.accountname = discount.accountname;
            this.balance = discount.balance;
            this.mobilenumber = discount.mobilenumber;
        }

        /// <summary>
        /// accountid is the key Config groups by; an element missing from the XML leaves it null,
        /// and that grouping then throws.
        /// </summary>
        [XmlElement("accountid")]
        public string accountid
        {
            get;
            set;
        }

        [XmlElement("username")]
        public string username
        {
            get;
            set;
        }

        [XmlElement("accountname")]
        public string accountname
        {
            get;
            set;
        }

        /// <summary>
        /// balance is kept as text, so numeric use needs parsing by the caller.
        /// </summary>
        [XmlElement("balance")]
        public string balance
        {
            get;
            set;
        }

        [XmlElement("mobilenumber")]
        public string mobilenumber
        {
            get;
            set;
        }
    }

}
