// STAND-IN: replaces the remote pay service, which cannot be had here. One small HTTP server on
// 127.0.0.1 speaks the SOAP of both services the client calls (ObvenixPayService: UserRequest4,
// Echo; Customer: UserRequest4) in the client's non-RSA form: the request is base64 of the "req"
// XML, gzip-compressed; the answer is the same for the "res" XML. It keeps its state in memory,
// seeded from seed.xml beside it, computes every answer from that state and the request, serves
// the catalogue images as blank PNGs and the reports as HTML pages, and answers only the request
// types the client's screens send.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using BraleMex.Classes;

namespace PayServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            PayServer server = new PayServer(port, Path.Combine(folder, "seed.xml"), Path.Combine(folder, "journal.sql"));
            server.Start();
            Console.WriteLine("Pay service stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Agent
    {
        public string username, password, accountid, account_name, permision;
        public int must_update_data;
        public double balance;
        public int ord;
        public string mobile_pin, mobile_password, wap_secret;
    }

    public class Card
    {
        public string product_type, serial, code, expdate, price, import_id;
    }

    public class Trans
    {
        public Agent agent;
        public string reqtype, product_type, topup_account, topup_value, partnertrace, sms_content, account_number2, content;
        public string state = "0", message = "Giao dịch thành công";
        public double price, amount, balance;
        public int quantity, ord;
        public long trace;
        public DateTime time;
        public List<Card> cards = new List<Card>();
    }

    public class PayServer
    {
        private static readonly string[] FUND_TYPES = { "receivedfund", "fundtransfer", "refund", "recharge" };

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly Utils utils = new Utils();
        private readonly CompressUtils compress = new CompressUtils();
        private readonly DWSecurity.DWSecurity security = new DWSecurity.DWSecurity();
        private readonly string journalFile;
        private byte[] blankPng;

        public readonly List<Agent> Agents = new List<Agent>();
        public readonly Dictionary<string, Agent> Sessions = new Dictionary<string, Agent>();
        public readonly List<Trans> Transactions = new List<Trans>();
        public readonly List<Card> Stock = new List<Card>();
        public readonly List<RequestData> BatchNotices = new List<RequestData>();
        public readonly Dictionary<string, string> Reports = new Dictionary<string, string>();
        private readonly Dictionary<string, long> sequences = new Dictionary<string, long>();
        private readonly Dictionary<string, string> sysparams = new Dictionary<string, string>();
        private MyProductInfo products;
        private MyTopupPrefix prefixes;
        private MyDiscount discounts;
        private long lastTrace = 100200;

        public string BaseUrl { get; private set; }

        public PayServer(int port, string seedFile, string journalFile)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            this.journalFile = journalFile;
            listener.Prefixes.Add(BaseUrl + "/");
            LoadSeed(XDocument.Load(seedFile).Root);
        }

        #region seed
        private void LoadSeed(XElement seed)
        {
            foreach (XElement a in seed.Elements("agent"))
            {
                Agents.Add(new Agent
                {
                    username = (string)a.Attribute("username"),
                    password = utils.GenerateMD5((string)a.Attribute("password")),
                    accountid = (string)a.Attribute("accountid"),
                    account_name = (string)a.Attribute("account_name"),
                    permision = (string)a.Attribute("permision"),
                    must_update_data = (int)a.Attribute("must_update_data"),
                    balance = (double)a.Attribute("balance")
                });
            }
            products = new MyProductInfo(seed.Element("productsinfo").Element("res").ToString());
            foreach (ProductInfo p in products.rec)
            {
                p.small_image = BaseUrl + "/images/" + p.small_image;
                p.large_image = BaseUrl + "/images/" + p.large_image;
            }
            prefixes = new MyTopupPrefix(seed.Element("topupprefix").Element("res").ToString());
            discounts = new MyDiscount(seed.Element("discount").Element("res").ToString());
            foreach (XElement p in seed.Elements("sysparam"))
            {
                sysparams[(string)p.Attribute("name")] = ((string)p.Attribute("value")).Replace("{base}", BaseUrl);
            }
            // Past transactions: times are given as days before today and a time of day; the
            // balance after each one is computed from the agent's opening balance.
            foreach (XElement t in seed.Elements("trans"))
            {
                Trans trans = new Trans
                {
                    agent = Agents.First(a => a.accountid == (string)t.Attribute("accountid")),
                    reqtype = (string)t.Attribute("reqtype"),
                    product_type = (string)t.Attribute("product_type") ?? "",
                    topup_account = (string)t.Attribute("topup_account"),
                    topup_value = (string)t.Attribute("topup_value"),
                    account_number2 = (string)t.Attribute("account_number2"),
                    content = (string)t.Attribute("content"),
                    price = (double)t.Attribute("price"),
                    amount = (double)t.Attribute("amount"),
                    time = DateTime.Today.AddDays(-(int)t.Attribute("daysago")).Add(TimeSpan.Parse((string)t.Attribute("time")))
                };
                foreach (XElement c in t.Elements("card"))
                {
                    trans.cards.Add(new Card { product_type = trans.product_type, serial = (string)c.Attribute("serial"), code = (string)c.Attribute("code"), expdate = (string)c.Attribute("expdate") });
                }
                trans.quantity = Math.Max(1, trans.cards.Count);
                Record(trans, FUND_TYPES.Contains(trans.reqtype) && trans.reqtype != "fundtransfer" ? trans.amount : -trans.amount);
            }
        }
        #endregion

        #region http
        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Serve(context));
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            string contentType = "text/html; charset=utf-8";
            int status = 200;
            try
            {
                if (context.Request.HttpMethod == "POST" && path.EndsWith(".asmx"))
                {
                    body = Encoding.UTF8.GetBytes(AnswerSoap(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()));
                    contentType = "text/xml; charset=utf-8";
                }
                else if (path.StartsWith("/images/"))
                {
                    body = BlankPng();
                    contentType = "image/png";
                }
                else if (path == "/files/sms_example.xls" || path == "/files/topup_example.xls")
                {
                    body = ExampleList(path.Contains("sms") ? "Nội dung tin nhắn" : "10000");
                    contentType = "application/vnd.ms-excel";
                }
                else if (path.StartsWith("/report/") && Reports.ContainsKey(path.Substring(8)))
                {
                    body = Encoding.UTF8.GetBytes(Reports[path.Substring(8)]);
                }
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("<html><body>Not found</body></html>");
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(ex.ToString());
                Console.WriteLine(ex);
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private string AnswerSoap(string envelope)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace tempuri = "http://tempuri.org/";
            XElement call = XDocument.Parse(envelope).Root.Element(soap + "Body").Elements().First();
            string operation = call.Name.LocalName;
            string result;
            if (operation == "Echo")
            {
                result = "ok";
            }
            else if (operation == "UserRequest4")
            {
                result = Convert.ToBase64String(Answer(Convert.FromBase64String(call.Elements().First().Value)));
            }
            else
            {
                throw new InvalidOperationException("Unsupported operation " + operation);
            }
            XElement answer = new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName),
                new XElement(soap + "Body",
                    new XElement(tempuri + (operation + "Response"),
                        new XElement(tempuri + (operation + "Result"), result))));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + answer.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The example .xls list the batch screens link to: a phone number and a second column.
        /// </summary>
        private static byte[] ExampleList(string second)
        {
            string file = Path.GetTempFileName();
            CreateExcelDoc doc = new CreateExcelDoc();
            doc.addData(1, 1, "'0912345678", "A1", "A1", "@");
            doc.addData(1, 2, second, "B1", "B1", "");
            doc.SaveToFile(file);
            byte[] bytes = File.ReadAllBytes(file);
            File.Delete(file);
            return bytes;
        }

        private byte[] BlankPng()
        {
            if (blankPng == null)
            {
                using (Bitmap bitmap = new Bitmap(120, 40))
                using (MemoryStream stream = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                    bitmap.Save(stream, ImageFormat.Png);
                    blankPng = stream.ToArray();
                }
            }
            return blankPng;
        }
        #endregion

        #region requests
        /// <summary>
        /// One request in the client's transport form (gzip of base64 of the XML), answered in the
        /// same form.
        /// </summary>
        public byte[] Answer(byte[] requestBytes)
        {
            string xml = utils.base64Decode(Encoding.UTF8.GetString(compress.Decompress(requestBytes)));
            string answer;
            lock (sync)
            {
                answer = Answer(new RequestData(xml));
            }
            return compress.Compress(Encoding.UTF8.GetBytes(utils.base64Encode(answer)));
        }

        private string Answer(RequestData req)
        {
            if (req.reqtype == "login") return Login(req).ToXmlString();

            Agent agent;
            if (req.sessionid == null || !Sessions.TryGetValue(req.sessionid, out agent))
            {
                return Reply(req, "98", "Phiên làm việc đã hết hạn, vui lòng đăng nhập lại.").ToXmlString();
            }
            ResponseData res = Reply(req, "0", "Thành công");
            res.accountid = agent.accountid;
            switch (req.reqtype)
            {
                case "logout":
                    Sessions.Remove(req.sessionid);
                    break;
                case "handshake":
                    res.balance = Money(agent.balance);
                    break;
                case "productsinfo":
                    return Serialize(products);
                case "topupprefix":
                    return Serialize(prefixes);
                case "discount":
                    return Serialize(discounts);
                case "sysparam":
                    if (!sysparams.TryGetValue(req.ptr_name ?? "", out string value))
                        return Reply(req, "1", "Không có tham số " + req.ptr_name).ToXmlString();
                    res.ptr_value = value;
                    break;
                case "transtime":
                    return History(agent, t => t.time >= Time(req.fromdate) && t.time <= Time(req.todate));
                case "transdate":
                    DateTime day = DateTime.ParseExact(req.transdate, "yyyyMMdd", CultureInfo.InvariantCulture);
                    return History(agent, t => t.time.Date == day && (req.trans_type != "fund" || FUND_TYPES.Contains(t.reqtype)));
                case "gettracelist":
                    string key = (req.trace_number ?? "").Trim();
                    return History(agent, t => t.trace.ToString() == key || t.ord.ToString() == key.TrimStart('0') || t.cards.Any(c => c.serial == key));
                case "transhist":
                case "transhistorigin":
                    Trans trans = Transactions.FirstOrDefault(t => t.agent == agent && t.trace.ToString() == req.trace_number);
                    if (trans == null) return Reply(req, "1", "Không tìm thấy giao dịch " + req.trace_number).ToXmlString();
                    return Describe(trans, req.reqtype).ToXmlString();
                case "sumreport":
                case "detailreport":
                case "detailreport2":
                    res.url = Report(agent, req);
                    break;
                case "sequence":
                    sequences.TryGetValue(req.content ?? "", out long next);
                    sequences[req.content ?? ""] = ++next;
                    res.tracenumber = next.ToString();
                    break;
                case "importprepaid":
                    return ImportPrepaid(req, res).ToXmlString();
                case "execsql":
                    File.AppendAllText(journalFile, utils.base64Decode(req.content) + ";" + Environment.NewLine);
                    break;
                case "merchanttopupbatch":
                    BatchNotices.Add(req);
                    break;
                case "sendsms":
                    return SendSMS(agent, req).ToXmlString();
                case "topupbatch":
                    return TopupBatch(agent, req).ToXmlString();
                case "mobileregister":
                    agent.mobile_pin = req.pin;
                    agent.mobile_password = req.password;
                    res.message = "Đăng ký kênh Mobile thành công.";
                    break;
                case "wapregister":
                    agent.wap_secret = req.secret_string;
                    res.message = "Đăng ký kênh WAP thành công.";
                    break;
                default:
                    return Reply(req, "99", "Yêu cầu không được hỗ trợ: " + req.reqtype).ToXmlString();
            }
            return res.ToXmlString();
        }

        private ResponseData Login(RequestData req)
        {
            Agent agent = Agents.FirstOrDefault(a => a.username == req.username);
            if (agent == null || agent.password != req.password)
            {
                return Reply(req, "1", "Tên đăng nhập hoặc mật khẩu không đúng.");
            }
            string sessionid = Guid.NewGuid().ToString("N");
            Sessions[sessionid] = agent;
            ResponseData res = Reply(req, "0", "Đăng nhập thành công");
            res.sessionid = sessionid;
            res.username = agent.username;
            res.accountid = agent.accountid;
            res.account_name = agent.account_name;
            res.balance = Money(agent.balance);
            res.must_update_data = agent.must_update_data;
            res.permision = agent.permision;
            res.last_access = DateTime.Now.ToString("yyyyMMddHHmmss");
            return res;
        }

        private ResponseData ImportPrepaid(RequestData req, ResponseData res)
        {
            if (Stock.Any(c => c.serial == req.serial))
            {
                return Reply(req, "1", "Số serial " + req.serial + " đã có trong kho.");
            }
            Stock.Add(new Card { product_type = req.product_type, serial = req.serial, code = req.prepaid_code, expdate = req.expdate, price = req.amount, import_id = req.trace_number });
            res.tracenumber = Stock.Count.ToString();
            return res;
        }

        private ResponseData SendSMS(Agent agent, RequestData req)
        {
            double fee = double.Parse(sysparams["SMS_FEE"], CultureInfo.InvariantCulture);
            if (TelcoOf(req.topup_account) == null)
                return Refuse(agent, req, "2", "Số điện thoại " + req.topup_account + " không hợp lệ.");
            if (agent.balance < fee)
                return Refuse(agent, req, "3", "Số dư tài khoản không đủ.");
            Trans trans = new Trans { agent = agent, reqtype = "sendsms", product_type = "SMS", topup_account = req.topup_account, price = fee, amount = fee, quantity = 1, sms_content = utils.base64Encode(req.content ?? ""), time = DateTime.Now, message = "Gửi tin nhắn thành công" };
            Record(trans, -fee);
            return Describe(trans, req.reqtype);
        }

        /// <summary>
        /// Tops up an account of the product's telco: the value less the product's top-up discount
        /// is debited.
        /// </summary>
        private ResponseData TopupBatch(Agent agent, RequestData req)
        {
            string product = req.product_type ?? "";
            int value;
            if (!int.TryParse(req.amount, out value) || value <= 0)
                return Refuse(agent, req, "5", "Số tiền nạp không hợp lệ.");
            if (product.Length < 4 || TelcoOf(req.topup_account) != product.Substring(0, 4))
                return Refuse(agent, req, "4", "Số thuê bao " + req.topup_account + " không thuộc mạng " + product + ".");
            Discount discount = discounts.rec.FirstOrDefault(d => d.product_id == product);
            double percent = discount == null ? 0 : double.Parse(discount.discount_topup_percent, CultureInfo.InvariantCulture);
            double debit = value - value * percent / 100;
            if (agent.balance < debit)
                return Refuse(agent, req, "3", "Số dư tài khoản không đủ.");
            Trans trans = new Trans { agent = agent, reqtype = "topupbatch", product_type = product, topup_account = req.topup_account, topup_value = value.ToString(), price = value, amount = debit, quantity = 1, time = DateTime.Now, message = "Nạp tiền thành công" };
            Record(trans, -debit);
            return Describe(trans, req.reqtype);
        }
        #endregion

        #region transactions
        private void Record(Trans trans, double change)
        {
            trans.agent.balance += change;
            trans.balance = trans.agent.balance;
            trans.trace = ++lastTrace;
            trans.ord = ++trans.agent.ord;
            if (trans.partnertrace == null && trans.reqtype.StartsWith("topup")) trans.partnertrace = "P" + trans.trace;
            Transactions.Add(trans);
        }

        private string TelcoOf(string msisdn)
        {
            msisdn = msisdn ?? "";
            TopupPrefix prefix = prefixes.rec.FirstOrDefault(p => msisdn.StartsWith(p.msisdn_prefix) && msisdn.Length == int.Parse(p.length) && msisdn.All(char.IsDigit));
            return prefix == null ? null : prefix.telco_name;
        }

        private string History(Agent agent, Func<Trans, bool> filter)
        {
            MyHistotyResponse history = new MyHistotyResponse { rec = new List<HistotyResponse>() };
            foreach (Trans t in Transactions.Where(t => t.agent == agent && filter(t)).OrderBy(t => t.time))
            {
                history.rec.Add(new HistotyResponse
                {
                    reqtype = t.reqtype,
                    product_type = t.product_type,
                    transtime = t.time.ToString("yyyyMMddHHmmss"),
                    price = Money(t.price),
                    amount = Money(t.amount),
                    balance = Money(t.balance),
                    tracenumber = t.trace.ToString(),
                    partnertrace = t.partnertrace ?? "",
                    ord = t.ord.ToString(),
                    quantity = t.quantity.ToString(),
                    state = t.state,
                    message = t.message
                });
            }
            return history.ToXmlString();
        }

        /// <summary>
        /// A transaction in full; a prepaid purchase carries its cards, each code encrypted with the
        /// MD5 of its serial.
        /// </summary>
        private ResponseData Describe(Trans t, string reqtype)
        {
            ResponseData res = new ResponseData
            {
                reqtype = reqtype.StartsWith("transhist") ? t.reqtype : reqtype,
                state = t.state,
                message = t.message,
                accountid = t.agent.accountid,
                account_name = t.agent.account_name,
                amount = Money(t.amount),
                balance = Money(t.balance),
                tracenumber = t.trace.ToString(),
                ord = t.ord.ToString(),
                transtime = t.time.ToString("yyyyMMddHHmmss"),
                product_type = t.product_type,
                quantity = t.quantity.ToString(),
                topup_account = t.topup_account,
                topup_value = t.topup_value,
                partnertrace = t.partnertrace,
                sms_content = t.sms_content,
                account_number2 = t.account_number2,
                content = t.content
            };
            if (t.cards.Count > 0)
            {
                res._products = new ResponseData.products { product = new List<ResponseData.product>() };
                foreach (Card c in t.cards)
                {
                    res._products.product.Add(new ResponseData.product { serial = c.serial, code = security.Encrypt(c.code, utils.GenerateMD5(c.serial)), expdate = c.expdate });
                }
            }
            return res;
        }
        #endregion

        #region reports
        /// <summary>
        /// Builds the requested report over the agent's transactions and returns its URL: sumreport
        /// totals count and amount per type over whole days, detailreport lists each transaction,
        /// detailreport2 lists the prepaid cards sold.
        /// </summary>
        private string Report(Agent agent, RequestData req)
        {
            DateTime from, to;
            if (req.reqtype == "sumreport")
            {
                from = DateTime.ParseExact(req.fromdate, "yyyyMMdd", CultureInfo.InvariantCulture);
                to = DateTime.ParseExact(req.todate, "yyyyMMdd", CultureInfo.InvariantCulture).AddDays(1).AddSeconds(-1);
            }
            else
            {
                from = Time(req.fromdate);
                to = Time(req.todate);
            }
            string type = req.trans_type ?? "";
            List<Trans> list = Transactions.Where(t => t.agent == agent && t.time >= from && t.time <= to && (type.Length == 0 || t.reqtype == type)).OrderBy(t => t.time).ToList();

            StringBuilder html = new StringBuilder();
            string title = req.reqtype == "sumreport" ? "Báo cáo tổng hợp" : req.reqtype == "detailreport" ? "Báo cáo chi tiết" : "Báo cáo bán hàng";
            html.Append("<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body>");
            html.Append("<h2>" + title + "</h2><p>Đại lý: " + System.Security.SecurityElement.Escape(agent.account_name) + " (" + agent.accountid + ")<br>Từ " + from.ToString("dd/MM/yyyy HH:mm:ss") + " đến " + to.ToString("dd/MM/yyyy HH:mm:ss") + (type.Length > 0 ? "<br>Loại GD: " + type : "") + "</p><table border=\"1\">");
            if (req.reqtype == "sumreport")
            {
                html.Append("<tr><th>Loại GD</th><th>Số GD</th><th>Số tiền</th></tr>");
                foreach (IGrouping<string, Trans> g in list.GroupBy(t => t.reqtype))
                    html.Append(Row(g.Key, g.Count().ToString(), Money(g.Sum(t => t.amount))));
                html.Append(Row("Tổng cộng", list.Count.ToString(), Money(list.Sum(t => t.amount))));
            }
            else if (req.reqtype == "detailreport")
            {
                html.Append("<tr><th>Thời gian</th><th>Loại GD</th><th>Mã hàng</th><th>Số GD</th><th>Số TT</th><th>Tài khoản nạp</th><th>SL</th><th>Số tiền</th><th>Số dư</th></tr>");
                foreach (Trans t in list)
                    html.Append(Row(t.time.ToString("dd/MM/yyyy HH:mm:ss"), t.reqtype, t.product_type, t.trace.ToString(), t.ord.ToString(), t.topup_account ?? "", t.quantity.ToString(), Money(t.amount), Money(t.balance)));
                html.Append(Row("Tổng cộng", "", "", "", "", "", list.Count.ToString(), Money(list.Sum(t => t.amount)), ""));
            }
            else
            {
                html.Append("<tr><th>Thời gian</th><th>Mã hàng</th><th>Serial</th><th>Hạn dùng</th><th>Mệnh giá</th><th>Số GD</th></tr>");
                List<Trans> sales = list.Where(t => t.reqtype == "prepaid").ToList();
                foreach (Trans t in sales)
                    foreach (Card c in t.cards)
                        html.Append(Row(t.time.ToString("dd/MM/yyyy HH:mm:ss"), t.product_type, c.serial, c.expdate, Money(t.price), t.trace.ToString()));
                html.Append(Row("Tổng cộng", sales.Sum(t => t.cards.Count) + " thẻ", "", "", Money(sales.Sum(t => t.price * t.cards.Count)), ""));
            }
            html.Append("</table></body></html>");

            string id = Guid.NewGuid().ToString("N") + ".html";
            Reports[id] = html.ToString();
            return BaseUrl + "/report/" + id;
        }

        private static string Row(params string[] cells)
        {
            return "<tr>" + string.Concat(cells.Select(c => "<td>" + System.Security.SecurityElement.Escape(c) + "</td>")) + "</tr>";
        }
        #endregion

        /// <summary>
        /// A refused transaction: nothing is debited, and the answer carries the unchanged balance.
        /// </summary>
        private static ResponseData Refuse(Agent agent, RequestData req, string state, string message)
        {
            ResponseData res = Reply(req, state, message);
            res.accountid = agent.accountid;
            res.balance = Money(agent.balance);
            res.amount = "0";
            res.topup_account = req.topup_account;
            res.topup_value = req.amount;
            res.product_type = req.product_type;
            res.transtime = DateTime.Now.ToString("yyyyMMddHHmmss");
            res.ord = "0";
            return res;
        }

        private static ResponseData Reply(RequestData req, string state, string message)
        {
            return new ResponseData { reqtype = req.reqtype, state = state, message = message };
        }

        private static string Money(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static DateTime Time(string yyyyMMddHHmmss)
        {
            return DateTime.ParseExact(yyyyMMddHHmmss, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        private static string Serialize(object value)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(writer, value);
            return writer.ToString();
        }
    }
}
