/*
 * Deserializes bank data from XML. MyBankList reads the rec elements under a res root into a list.
 * BankList is one record with id, account number and name, bank name, branch and short name, all
 * stored as strings. Config.setDictionary_BankList groups the list by id.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyBankList
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public MyBankList() { }

        /// <summary>
        /// Builds a temporary object through XmlSerializer and takes its rec list; a document with
        /// a different root element makes Deserialize throw InvalidOperationException.
        /// </summary>
        public MyBankList(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MyBankList));
            TextReader textReader = new StringReader(xml);
            MyBankList myBankList = (MyBankList)xmlSerializer.Deserialize(textReader);
            this.rec = myBankList.rec;
        }

        [XmlElement("rec")]
        public List<BankList> rec
        {
            get;
            set;
        }
    }

    [XmlRoot("rec")]
    public class BankList
    {
        public BankList() { }

        /// <summary>
        /// Reads a document whose root is a single rec element and copies its six fields into this
        /// instance.
        /// </summary>
        public BankList(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(BankList));
            TextReader textReader = new StringReader(xml);
            BankList bankList = (BankList)xmlSerializer.Deserialize(textReader);
            this.id = bankList.id;
            this.account_number = bankList.account_number;
            this.account_name = bankList.account_name;
            this.bank_name = bankList.bank_name;
            this.branch_name = bankList.branch_name;
            this.bank_short_name = bankList.bank_short_name;
        }

        /// <summary>
        /// id is the grouping key in Config; a record missing it ends with null here.
        /// </summary>
        [XmlElement("id")]
        public string id
        {
            get;
            set;
        }

        [XmlElement("account_number")]
        public string account_number
        {
            get;
            set;
        }

        [XmlElement("account_name")]
        public string account_name
        {
            get;
            set;
        }

        [XmlElement("bank_name")]
        public string bank_name
        {
            get;
            set;
        }

        [XmlElement("branch_name")]
        public string branch_name
        {
            get;
            set;
        }

        [XmlElement("bank_short_name")]
        public string bank_short_name
        {
            get;
            set;
        }
    }

}
