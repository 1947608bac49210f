/*
 * Maps an XML reply with a "res" root and repeated "rec" children onto a list of product records,
 * each holding its child elements as plain strings. Both classes have a public parameterless
 * constructor, which XmlSerializer needs to create instances. Each class also has a string
 * constructor that deserializes the given XML into a temporary object and copies its values into
 * the one being built. No field is converted, so numbers, flags and lengths all reach callers as
 * raw text that they must parse themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace BraleMex.Classes
{
    [XmlRoot("res")]
    public class MyProductInfo
    {
        public MyProductInfo()
        { }

        /// <summary>
        /// Deserializes the whole document into a throwaway instance and keeps only its rec list.
        /// Malformed XML, or a root element other than "res", makes Deserialize throw and leaves
        /// this object unbuilt.
        /// </summary>
        public MyProductInfo(string xml)
        {
            XmlSerializer ser = new XmlSerializer(typeof(MyProductInfo));
            TextReader reader = new StringReader(xml);
            MyProductInfo product = (MyProductInfo)ser.Deserialize(reader);
            // Takes the list reference as it is, so this object ends up with the list the
            // serializer built. For example, "<res><rec>…</rec><rec>…</rec></res>" yields two
            // entries.
            this.rec = product.rec;
        }

        /// <summary>
        /// An unwrapped XmlElement list means each rec element directly under res becomes one
        /// entry, with no wrapping collection element.
        /// </summary>
        [XmlElement("rec")]
        public List<ProductInfo> rec { get; set; }
    }

    /// <summary>
    /// With the root name "rec", a single rec element can be parsed on its own by the string
    /// constructor, using the same element name it has inside res.
    /// </summary>
    [XmlRoot("rec")]
    public class ProductInfo
    {

        public ProductInfo()
        { }

        /// <summary>
        /// Follows the same pattern as the list constructor and copies all 17 properties one by
        /// one. A property added to the class must also be copied here, or this constructor leaves
        /// it null.
        /// </summary>
        public ProductInfo(string xml)
        {
            XmlSerializer ser = new XmlSerializer(typeof(ProductInfo));
            TextReader reader = new StringReader(xml);
            ProductInfo product = (ProductInfo)ser.Deserialize(reader);
            this.group_code = product.group_code;
            this.vendor_code = product.vendor_code;
            this.type_code = product.type_code;
            this.name = product.name;

            this.user_guide = product.user_guide;
            this.account_check = product.account_check;
            this.face_value = product.face_value;
            this.large_image = product.large_image;
            this.small_image = product.small_image;

            this.have_code = product.have_code;
            this.have_topup = product.have_topup;
            this.have_postpaid = product.have_postpaid;
            this.have_simtransfer = product.have_simtransfer;
            this.serial_length = product.serial_length;

            this.pincode_length = product.pincode_length;
            this.discount_percent = product.discount_percent;
            this.any_money = product.any_money;
        }

        /// <summary>
        /// Any element missing from the XML leaves its property null rather than empty.
        /// </summary>
        [XmlElement("group_code")]
        public string group_code
        {
            get;
            set;
        }

        [XmlElement("vendor_code")]
        public string vendor_code
        {
            get;
            set;
        }

        [XmlElement("type_code")]
        public string type_code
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

        [XmlElement("user_guide")]
        public string user_guide
        {
            get;
            set;
        }

        [XmlElement("account_check")]
        public string account_check
        {
            get;
            set;
        }

        [XmlElement("face_value")]
        public string face_value
        {
            get;
            set;
        }

        [XmlElement("large_image")]
        public string large_image
        {
            get;
            set;
        }

        [XmlElement("small_image")]
        public string small_image
        {
            get;
            set;
        }

        /// <summary>
        /// The have_ flags are kept as received text, not as booleans, so callers decide which
        /// values count as true.
        /// </summary>
        [XmlElement("have_code")]
        public string have_code
        {
            get;
            set;
        }

        [XmlElement("have_topup")]
        public string have_topup
        {
            get;
            set;
        }

        [XmlElement("have_postpaid")]
        public string have_postpaid
        {
            get;
            set;
        }

        [XmlElement("have_simtransfer")]
        public string have_simtransfer
        {
            get;
            set;
        }

        /// <summary>
        /// The lengths, face_value and discount_percent are likewise strings and must be parsed
        /// before any arithmetic.
        /// </summary>
        [XmlElement("serial_length")]
        public string serial_length
        {
            get;
            set;
        }

        [XmlElement("pincode_length")]
        public string pincode_length
        {
            get;
            set;
        }

        [XmlElement("discount_percent")]
        public string discount_percent
        {
            get;
            set;
        }

        [XmlElement("any_money")]
        public string any_money
        {
            get;
            set;
        }
    }
}
