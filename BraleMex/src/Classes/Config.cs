/*
 * Keeps the client's reference data in static dictionaries shared across the process: products,
 * discounts, topup prefixes, merchant discounts, banks, child merchants and ADB records. Each
 * setDictionary_ method clears its dictionary, deserializes an XML string through the matching My
 * class and groups the records by a key field. GetProductsInfo, GetTopupPrefix and GetDiscount
 * choose between fetching XML through BraleMexProcess and reading a cached copy under Data in the
 * startup folder. They pass the XML to the setter and store fresh responses back to the cache as
 * base64 text. The getProductInfo lookups read the product dictionary, so they find nothing until
 * it has been filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace BraleMex.Classes
{
    /// <summary>
    /// All members are static, so there is one copy of each dictionary per process, and every
    /// setter call replaces what earlier readers saw.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Chứa danh sách sản phẩm cung cấp
        /// Key: Họ sản phẩm
        /// Value: là 1 Dictionary: Key: Nhà cung cấp dịch vụ; Value: Danh sách các giá trị của sản phẩm & giá cả của nó
        /// </summary>
        public static Dictionary<string, object> Dictionary_ProductInfo = new Dictionary<string, object>();

        /// <summary>
        /// Chứa Danh sách các loại chiết khấu
        /// </summary>
        public static Dictionary<string, object> Dictionary_Discount = new Dictionary<string, object>();

        /// <summary>
        /// Chứa Danh sách đầu số nạp tiền
        /// </summary>
        public static Dictionary<string, List<TopupPrefix>> Dictionary_TopupPrefix = new Dictionary<string, List<TopupPrefix>>();

        /// <summary>
        /// Chứa Danh sách chiết khấu merchant
        /// </summary>
        public static Dictionary<string, List<DiscountMerchant>> Dictionary_DiscountMerchant = new Dictionary<string, List<DiscountMerchant>>();

        /// <summary>
        /// Chứa Danh sách ngân hàng
        /// </summary>
        public static Dictionary<string, List<BankList>> Dictionary_BankList = new Dictionary<string, List<BankList>>();

        /// <summary>
        /// Chứa Danh sách merchant con
        /// </summary>
        public static Dictionary<string, List<MerchantChilds>> Dictionary_MerchantChilds = new Dictionary<string, List<MerchantChilds>>();

        /// <summary>
        /// Chứa danh sách thông tin này
        /// </summary>
        public static Dictionary<string, List<ADBList>> Dictionary_ADBList = new Dictionary<string, List<ADBList>>();

        /// <summary>
        /// Khởi tạo các giá trị của Dictionary_ProductInfo
        /// </summary>
        public static void setDictionary_ProductInfo(string xml)
        {
            // Clearing first makes each call replace the whole product tree; if the XML then fails
            // to parse, the exception leaves the dictionary empty rather than holding the old
            // data.
            Dictionary_ProductInfo.Clear();
            // The constructor deserializes the full res document; its rec list holds the records
            // in document order.
            MyProductInfo ProductInfos = new MyProductInfo(xml);
            // Records are filed by group_code, then vendor_code, then into a list. For records
            // (A,X), (A,Y), (A,X) in that order, the result is {A: {X: [1st, 3rd], Y: [2nd]}}, so
            // each list keeps XML order.
            for (int i = 0; i < ProductInfos.rec.Count; i++)
            {
                ProductInfo info = ProductInfos.rec[i];
                Dictionary<string, object> dictionary = null;
                // A record whose group_code is missing gives a null key, and ContainsKey throws
                // ArgumentNullException on null, which stops the whole load; the same holds for
                // vendor_code below.
                if (!Dictionary_ProductInfo.ContainsKey(info.group_code))
                {
                    dictionary = new Dictionary<string, object>();
                    List<ProductInfo> list = new List<ProductInfo>();
                    list.Add(info);
                    dictionary.Add(info.vendor_code, list);
                    Dictionary_ProductInfo.Add(info.group_code, dictionary);
                }
                else
                {
                    // Outer values are stored as object, so every reader must cast them back to
                    // Dictionary<string, object> and the inner values to List<ProductInfo>, as
                    // here and in the lookups below.
                    dictionary = (Dictionary<string, object>)Dictionary_ProductInfo[info.group_code];
                    if (!dictionary.ContainsKey(info.vendor_code))
                    {
                        List<ProductInfo> list = new List<ProductInfo>();
                        list.Add(info);
                        dictionary.Add(info.vendor_code, list);
                    }
                    else
                    {
                        // The existing list is changed in place, so the dictionary needs no second
                        // Add.
                        List<ProductInfo> list = (List<ProductInfo>)dictionary[info.vendor_code];
                        list.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// Khởi tạo các giá trị của Dictionary_Discount
        /// </summary>
        public static void setDictionary_Discount(string xml)
        {
            // Same clear-then-parse pattern, one level deep: product_id maps to a list of Discount
            // rows, and further rows for the same product_id are appended in XML order.
            Dictionary_Discount.Clear();
            MyDiscount Discounts = new MyDiscount(xml);
            for (int i = 0; i < Discounts.rec.Count; i++)
            {
                Discount info = Discounts.rec[i];
                List<Discount> list = null;
                if (!Dictionary_Discount.ContainsKey(info.product_id))
                {
                    list = new List<Discount>();
                    list.Add(info);
                    Dictionary_Discount.Add(info.product_id, list);
                }
                else
                {
                    list = (List<Discount>)Dictionary_Discount[info.product_id];
                    list.Add(info);
                }
            }
        }

        /// <summary>
        /// Khởi tạo các giá trị của setDictionary_TopupPrefix
        /// </summary>
        public static void setDictionary_TopupPrefix(string xml)
        {
            // Groups prefixes by telco_name; this dictionary is typed, so appending needs no cast.
            Dictionary_TopupPrefix.Clear();
            MyTopupPrefix TopupPrefixs = new MyTopupPrefix(xml);
            for (int i = 0; i < TopupPrefixs.rec.Count; i++)
            {
                TopupPrefix info = TopupPrefixs.rec[i];
                List<TopupPrefix> list = null;
                if (!Dictionary_TopupPrefix.ContainsKey(info.telco_name))
                {
                    list = new List<TopupPrefix>();
                    list.Add(info);
                    Dictionary_TopupPrefix.Add(info.telco_name, list);
                }
                else
                {
                    list = Dictionary_TopupPrefix[info.telco_name];
                    list.Add(info);
                }
            }
        }

        /// <summary>
        /// Khởi tạo các giá trị của Dictionary_DiscountMerchant
        /// </summary>
        public static void setDictionary_DiscountMerchant(string xml)
        {
            // Keys by id, so two rows with id 7 become one entry whose list holds both rows in XML
            // order.
            Dictionary_DiscountMerchant.Clear();
            MyDiscountMerchant DiscountMerchants = new MyDiscountMerchant(xml);
            for (int i = 0; i < DiscountMerchants.rec.Count; i++)
            {
                DiscountMerchant info = DiscountMerchants.rec[i];
                List<DiscountMerchant> list = null;
                if (!Dictionary_DiscountMerchant.ContainsKey(info.id))
                {
                    list = new List<DiscountMerchant>();
                    list.Add(info);
                    Dictionary_DiscountMerchant.Add(info.id, list);
                }
                else
                {
                    list = Dictionary_DiscountMerchant[info.id];
                    list.Add(info);
                }
            }
        }

        /// <summary>
        /// Groups bank records by id; with the same clear-then-parse order, a failed parse leaves
        /// the bank list empty.
        /// </summary>
        public static void setDictionary_BankList(string xml)
        {
            Dictionary_BankList.Clear();
            MyBankList items = new MyBankList(xml);
            for (int i = 0; i < items.rec.Count; i++)
            {
                BankList item = items.rec[i];
                List<BankList> list = null;
                // Keys compare by exact, case-sensitive string equality, so ids differing only in
                // case or spacing get separate lists.
                if (!Dictionary_BankList.ContainsKey(item.id))
                {
                    list = new List<BankList>();
                    list.Add(item);
                    Dictionary_BankList.Add(item.id, list);
                }
                else
                {
                    list = Dictionary_BankList[item.id];
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Groups child merchants by accountid, the key field of MerchantChilds.
        /// </summary>
        public static void setDictionary_MerchantChilds(string xml)
        {
            Dictionary_MerchantChilds.Clear();
            MyMerchantChilds items = new MyMerchantChilds(xml);
            for (int i = 0; i < items.rec.Count; i++)
            {
                MerchantChilds item = items.rec[i];
                List<MerchantChilds> list = null;
                if (!Dictionary_MerchantChilds.ContainsKey(item.accountid))
                {
                    list = new List<MerchantChilds>();
                    list.Add(item);
                    Dictionary_MerchantChilds.Add(item.accountid, list);
                }
                else
                {
                    list = Dictionary_MerchantChilds[item.accountid];
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Groups ADBList records by id, in the same way as the bank list.
        /// </summary>
        public static void setDictionary_ADBList(string xml)
        {
            Dictionary_ADBList.Clear();
            MyADBList items = new MyADBList(xml);
            for (int i = 0; i < items.rec.Count; i++)
            {
                ADBList item = items.rec[i];
                List<ADBList> list = null;
                if (!Dictionary_ADBList.ContainsKey(item.id))
                {
                    list = new List<ADBList>();
                    list.Add(item);
                    Dictionary_ADBList.Add(item.id, list);
                }
                else
                {
                    list = Dictionary_ADBList[item.id];
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Tìm giá trị của product_type
        /// </summary>
        public static ProductInfo getProductInfo(string product_type)
        {
            // Scans every group, vendor and list and returns the first record whose type_code
            // equals product_type exactly (ordinal, case-sensitive). The cost grows with the
            // number of products; a record with a null type_code throws here.
            foreach (string key1 in Dictionary_ProductInfo.Keys)
            {
                Dictionary<string, object> dictionary = (Dictionary<string, object>)Dictionary_ProductInfo[key1];
                foreach (string key2 in dictionary.Keys)
                {
                    List<ProductInfo> productInfos = (List<ProductInfo>)dictionary[key2];
                    foreach (ProductInfo item in productInfos)
                    {
                        if (item.type_code.Equals(product_type))
                            return item;
                    }
                }
            }
            // null means no product has that type_code, which is also the result before the
            // dictionary is loaded.
            return null;
        }

        /// <summary>
        /// Tìm sản phẩm theo group_code, vendor_code và face_value
        /// </summary>
        public static ProductInfo getProductInfo(string group_code, string vendor_code, string face_value)
        {
            // Because each record is filed under its own group_code and vendor_code, any match
            // lies in the entry keyed by those arguments; this loop finds it by scanning every
            // entry instead. All three fields must equal the arguments exactly.
            foreach (string key1 in Dictionary_ProductInfo.Keys)
            {
                Dictionary<string, object> dictionary = (Dictionary<string, object>)Dictionary_ProductInfo[key1];
                foreach (string key2 in dictionary.Keys)
                {
                    List<ProductInfo> productInfos = (List<ProductInfo>)dictionary[key2];
                    foreach (ProductInfo item in productInfos)
                    {
                        if (item.group_code.Equals(group_code) && item.vendor_code.Equals(vendor_code) && item.face_value.Equals(face_value))
                            return item;
                    }
                }
            }
            // Returns null when no record matches all three values.
            return null;
        }   

        /// <summary>
        /// Lấy danh sách sản phẩm
        /// </summary>
        /// <param name="always"></param>
        public static void GetProductsInfo(bool always)
        {
            // Both helpers are created per call: utils drives the wait screen and status text, and
            // tdicp supplies the response string.
            Utils utils = new Utils();
            BraleMexProcess tdicp = new BraleMexProcess();
            try
            {
                String response;
                // Despite the .xml name, the cache holds base64 text of the XML, written below and
                // decoded on the cached path.
                string filepath = Application.StartupPath + "\\Data\\Products.xml";
                FileInfo Products_file = new FileInfo(filepath);
                // Fetches fresh data when always is true, when must_update_data is 1 or when no
                // cache file exists. Only with always false, must_update_data not 1 and the file
                // present is the cached copy used. Each fetching branch repeats the same steps.
                if (always)
                {
                    utils.ShowWaitScreen("Đang cập nhật danh sách sản phẩm...");
                    utils.SetStatusText("Đang cập nhật danh sách sản phẩm...");
                    response = tdicp.GetProductsInfo();
                    // The Data folder is created on demand because StreamWriter cannot create a
                    // file in a missing folder.
                    DirectoryInfo dir = new DirectoryInfo(Products_file.DirectoryName);
                    if (!dir.Exists)
                        Directory.CreateDirectory(Products_file.DirectoryName);
                    // The raw response is parsed before the file is written, so a response that
                    // does not parse is not cached.
                    setDictionary_ProductInfo(response);
                    // StreamWriter overwrites any earlier cache file instead of appending.
                    StreamWriter sw = new StreamWriter(Products_file.FullName);
                    sw.Write(utils.base64Encode(response));
                    sw.Close();
                    // Runs after the dictionary is filled, because DownloadImagesFile walks
                    // Dictionary_ProductInfo to find the image names.
                    DownloadImagesFile();
                }
                else
                {
                    // must_update_data equal to 1 forces a refresh even when always is false; any
                    // other value lets an existing cache be used.
                    if (GlobalVariables.ACCOUNT_INFO.must_update_data == 1)
                    {
                        utils.ShowWaitScreen("Đang cập nhật danh sách sản phẩm...");
                        utils.SetStatusText("Đang cập nhật danh sách sản phẩm...");
                        response = tdicp.GetProductsInfo();
                        DirectoryInfo dir = new DirectoryInfo(Products_file.DirectoryName);
                        if (!dir.Exists)
                            Directory.CreateDirectory(Products_file.DirectoryName);
                        setDictionary_ProductInfo(response);
                        StreamWriter sw = new StreamWriter(Products_file.FullName);
                        sw.Write(utils.base64Encode(response));
                        sw.Close();
                        DownloadImagesFile();
                    }
                    else
                    {
                        // Cached path: no wait screen is shown and no images are downloaded; the
                        // file text is base64-decoded before parsing.
                        if (Products_file.Exists)
                        {
                            StreamReader sr = new StreamReader(Products_file.FullName);
                            response = sr.ReadToEnd();
                            sr.Close();
                            setDictionary_ProductInfo(utils.base64Decode(response));
                        }
                        else
                        {
                            utils.ShowWaitScreen("Đang cập nhật danh sách sản phẩm...");
                            utils.SetStatusText("Đang cập nhật danh sách sản phẩm...");
                            response = tdicp.GetProductsInfo();
                            DirectoryInfo dir = new DirectoryInfo(Products_file.DirectoryName);
                            if (!dir.Exists)
                                Directory.CreateDirectory(Products_file.DirectoryName);
                            setDictionary_ProductInfo(response);
                            StreamWriter sw = new StreamWriter(Products_file.FullName);
                            sw.Write(utils.base64Encode(response));
                            sw.Close();
                            DownloadImagesFile();
                        }
                    }
                }
                // Reached only if no step threw; the cached path also calls CloseWaitScreen
                // although it showed no wait screen.
                utils.SetStatusText();
                utils.CloseWaitScreen();
            }
            catch (Exception ex)
            {
                // Any failure in fetching, parsing, file access or directory creation is dropped
                // after the wait screen closes. The status text keeps its last message, and the
                // dictionary is empty if parsing failed after its Clear.
                utils.CloseWaitScreen();
            }
        }

        /// <summary>
        /// download tất cả các file hình ảnh
        /// </summary>
        public static void DownloadImagesFile()
        {
            Utils utils = new Utils();
            // Images go to the Images folder under the application folder.
            string images_dir = Application.StartupPath + "\\Images\\";
            DirectoryInfo dir = new DirectoryInfo(images_dir);
            // The folder is created outside the try below, so an error here reaches the caller.
            if (!dir.Exists)
                Directory.CreateDirectory(dir.FullName);
            try
            {
                // Downloads the small image and then the large image of every product, naming each
                // one in the status text; with an empty dictionary nothing is downloaded.
                foreach (string key1 in Dictionary_ProductInfo.Keys)
                {
                    Dictionary<string, object> dictionary = (Dictionary<string, object>)Dictionary_ProductInfo[key1];
                    foreach (string key2 in dictionary.Keys)
                    {
                        List<ProductInfo> productInfos = (List<ProductInfo>)dictionary[key2];
                        foreach (ProductInfo pi in productInfos)
                        {
                            utils.SetStatusText("Download " + pi.small_image);
                            DownloadFile.Download(pi.small_image, images_dir);
                            utils.SetStatusText("Download " + pi.large_image);
                            DownloadFile.Download(pi.large_image, images_dir);
                        }
                    }
                }
                // Cleared only when every download returned; the first exception ends the loop and
                // is ignored, so later images are skipped and the last status message stays.
                utils.SetStatusText("");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Lấy danh sách các đầu số nạp tiền
        /// </summary>
        /// <param name="always"></param>
        public static void GetTopupPrefix(bool always)
        {
            // Same decision flow as GetProductsInfo, for topup prefixes cached in
            // Data\TopupPrefix.xml: fetch when always is true, when must_update_data is 1 or when
            // the file is missing, and otherwise decode the cache. Unlike products, no image
            // download follows a fetch.
            Utils utils = new Utils();
            BraleMexProcess tdicp = new BraleMexProcess();
            try
            {
                String response;
                string filepath = Application.StartupPath + "\\Data\\TopupPrefix.xml";
                FileInfo TopupPrefix_file = new FileInfo(filepath);
                if (always)
                {
                    utils.ShowWaitScreen("Đang cập nhật danh sách đầu số topup...");
                    utils.SetStatusText("Download Danh sách đầu số nạp tiền...");
                    response = tdicp.GetTopupPrefix();
                    DirectoryInfo dir = new DirectoryInfo(TopupPrefix_file.DirectoryName);
                    if (!dir.Exists)
                        Directory.CreateDirectory(TopupPrefix_file.DirectoryName);
                    // Parsing comes before the write here too, so a response that fails to parse
                    // never replaces the cache.
                    setDictionary_TopupPrefix(response);
                    StreamWriter sw = new StreamWriter(TopupPrefix_file.FullName);
                    // Stored as base64 text, the form the cached branch decodes.
                    sw.Write(utils.base64Encode(response));
                    sw.Close();
                }
                else
                {
                    if (GlobalVariables.ACCOUNT_INFO.must_update_data == 1)
                    {
                        utils.ShowWaitScreen("Đang cập nhật danh sách đầu số topup...");
                        utils.SetStatusText("Download Danh sách đầu số nạp tiền...");
                        response = tdicp.GetTopupPrefix();
                        DirectoryInfo dir = new DirectoryInfo(TopupPrefix_file.DirectoryName);
                        if (!dir.Exists)
                            Directory.CreateDirectory(TopupPrefix_file.DirectoryName);
                        setDictionary_TopupPrefix(response);
                        StreamWriter sw = new StreamWriter(TopupPrefix_file.FullName);
                        sw.Write(utils.base64Encode(response));
                        sw.Close();
                    }
                    else
                    {
                        if (TopupPrefix_file.Exists)
                        {
                            StreamReader sr = new StreamReader(TopupPrefix_file.FullName);
                            response = sr.ReadToEnd();
                            sr.Close();
                            // The cache is decoded back to XML before the prefixes are grouped by
                            // telco_name.
                            setDictionary_TopupPrefix(utils.base64Decode(response));
                        }
                        else
                        {
                            utils.ShowWaitScreen("Đang cập nhật danh sách đầu số topup...");
                            utils.SetStatusText("Download Danh sách đầu số nạp tiền...");
                            response = tdicp.GetTopupPrefix();
                            DirectoryInfo dir = new DirectoryInfo(TopupPrefix_file.DirectoryName);
                            if (!dir.Exists)
                                Directory.CreateDirectory(TopupPrefix_file.DirectoryName);
                            setDictionary_TopupPrefix(response);
                            StreamWriter sw = new StreamWriter(TopupPrefix_file.FullName);
                            sw.Write(utils.base64Encode(response));
                            sw.Close();
                        }
                    }
                }
                // Clears status with an empty string, where GetProductsInfo calls the
                // parameterless SetStatusText.
                utils.SetStatusText("");
                utils.CloseWaitScreen();
            }
            catch (Exception ex)
            {
                // Errors are dropped after the wait screen closes; Dictionary_TopupPrefix is left
                // empty if the failure came after its Clear.
                utils.CloseWaitScreen();
            }
        }

        /// <summary>
        /// Lấy danh sách các loại chiết khấu
        /// </summary>
        /// <param name="always"></param>
        public static void GetDiscount(bool always)
        {
            // Same flow for the discount table in Data\Discount.xml, feeding
            // setDictionary_Discount: fetch when always is true, when must_update_data is 1 or
            // when the file is missing.
            Utils utils = new Utils();
            BraleMexProcess tdicp = new BraleMexProcess();
            try
            {
                String response;
                string filepath = Application.StartupPath + "\\Data\\Discount.xml";
                FileInfo Discount_file = new FileInfo(filepath);
                if (always)
                {
                    utils.ShowWaitScreen("Đang cập nhật bảng chiết khấu...");
                    utils.SetStatusText("Download bảng chiết khấu...");
                    response = tdicp.GetDiscount();
                    DirectoryInfo dir = new DirectoryInfo(Discount_file.DirectoryName);
                    if (!dir.Exists)
                        Directory.CreateDirectory(Discount_file.DirectoryName);
                    setDictionary_Discount(response);
                    StreamWriter sw = new StreamWriter(Discount_file.FullName);
                    sw.Write(utils.base64Encode(response));
                    sw.Close();
                }
                else
                {
                    if (GlobalVariables.ACCOUNT_INFO.must_update_data == 1)
                    {
                        utils.ShowWaitScreen("Đang cập nhật bảng chiết khấu...");
                        utils.SetStatusText("Download bảng chiết khấu...");
                        response = tdicp.GetDiscount();
                        DirectoryInfo dir = new DirectoryInfo(Discount_file.DirectoryName);
                        if (!dir.Exists)
                            Directory.CreateDirectory(Discount_file.DirectoryName);
                        setDictionary_Discount(response);
                        StreamWriter sw = new StreamWriter(Discount_file.FullName);
                        sw.Write(utils.base64Encode(response));
                        sw.Close();
                    }
                    else
                    {
                        // Only this branch reads the cache; an exception from decoding or parsing
                        // it is caught below like any fetch error.
                        if (Discount_file.Exists)
                        {
                            StreamReader sr = new StreamReader(Discount_file.FullName);
                            response = sr.ReadToEnd();
                            sr.Close();
                            setDictionary_Discount(utils.base64Decode(response));
                        }
                        else
                        {
                            utils.ShowWaitScreen("Đang cập nhật bảng chiết khấu...");
                            utils.SetStatusText("Download bảng chiết khấu...");
                            response = tdicp.GetDiscount();
                            DirectoryInfo dir = new DirectoryInfo(Discount_file.DirectoryName);
                            if (!dir.Exists)
                                Directory.CreateDirectory(Discount_file.DirectoryName);
                            setDictionary_Discount(response);
                            StreamWriter sw = new StreamWriter(Discount_file.FullName);
                            sw.Write(utils.base64Encode(response));
                            sw.Close();
                        }
                    }
                }
                utils.SetStatusText("");
                utils.CloseWaitScreen();
            }
            catch (Exception ex)
            {
                // As in the other loaders, failure is silent apart from closing the wait screen.
                utils.CloseWaitScreen();
            }
        }
    }
}
