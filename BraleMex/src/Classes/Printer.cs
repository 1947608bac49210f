/*
 * Prints transaction receipts and prepaid code slips through System.Drawing.Printing. Each public
 * Print method builds a PrintDocument, attaches one private PrintPage handler, prints
 * synchronously through the shared controller, and then detaches the handler. Handlers get their
 * data from public fields rather than parameters: response for balance and topup, prepaidThermal
 * for a single thermal slip, and ListPrintA4 for the A4 grids, so the caller must set the matching
 * field first. Receipt text is composed by Utils, while the handlers only place logos and strings.
 * Thermal jobs go to GlobalVariables.THERMAL_PRINTER_NAME and grids go to A4_PRINTER_NAME on a
 * zero-margin A4 page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing;
using BraleMex.Classes.Objects;

namespace BraleMex.Classes
{
    public class Printer
    {
        /// <summary>
        /// One controller is shared by every job. StandardPrintController sends pages straight to
        /// the printer without the status dialog that PrintDocument shows by default.
        /// </summary>
        private StandardPrintController printControl = new StandardPrintController();
        /// <summary>
        /// Supplies the logo loader and every block of receipt text that the handlers draw.
        /// </summary>
        private Utils util = new Utils();
        /// <summary>
        /// Must be set before PrintBalance or PrintTopup. If it is null, the handlers throw inside
        /// their try block, so the user sees a message box and the page carries no text.
        /// </summary>
        public ResponseData response;

        #region Print
        /// <summary>
        /// Prints to the printer named by the argument rather than to a configured global, so a
        /// printer name can be checked before it is saved.
        /// </summary>
        public void PrintTestPage(string PRINTER_NAME)
        {
            PrintDocument pd = new PrintDocument();
            string printer;
            string templateName;

            printer = PRINTER_NAME;
            templateName = "Test";

            // Print runs the handler synchronously and returns when the job is spooled. No handler
            // sets HasMorePages, so every job in this class is exactly one page.
            using (pd)
            {
                // Specify printer name
                pd.PrinterSettings.PrinterName = printer;

                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintTestHandler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintTestHandler);
            }
        }
        
        /// <summary>
        /// Draws Default.png at 170×60 and then the test text with the printer name. Any failure is
        /// shown in a message box instead of propagating, so Print still completes with whatever
        /// was drawn.
        /// </summary>
        private void PrintTestHandler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            try
            {
                string s;
                // Get logo image to print
                Image logo = util.getImageFromFile(Application.StartupPath + "\\Default.png");
                g.DrawImage(logo, 5, 5, 170, 60);

                // The text starts at y 65, which is the bottom edge of the logo drawn from y 5
                // with height 60.
                s = util.GetPrintTextTest() + "Máy in : " + args.PageSettings.PrinterSettings.PrinterName;
                args.Graphics.DrawString(s, printFont, Brushes.Black, 0f, 65f);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region PrintBalance
        /// <summary>
        /// Prints the balance from response on the thermal printer, using the fixed document name
        /// "balance".
        /// </summary>
        public void PrintBalance()
        {
            PrintDocument pd = new PrintDocument();
            string printer;
            string templateName;

            templateName = "balance";
            printer = GlobalVariables.THERMAL_PRINTER_NAME;

            using (pd)
            {
                // Specify printer name
                pd.PrinterSettings.PrinterName = printer;

                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintBalanceHandler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintBalanceHandler);
            }
        }
        
        /// <summary>
        /// Uses the same logo as the test page. Errors, including a null response, end up in a
        /// message box and are not thrown to the caller.
        /// </summary>
        private void PrintBalanceHandler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            try
            {
                string s;
                // Get logo image to print
                Image logo = util.getImageFromFile(Application.StartupPath + "\\Default.png");
                g.DrawImage(logo, 5, 5, 170, 60);

                s = util.GetPrintTextTransaction(response.reqtype, response, 0);
                args.Graphics.DrawString(s, printFont, Brushes.Black, 5f, 60f);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region PrintPrepaid
        /// <summary>
        /// Holds the single slip printed by PrintPrepaidThermal; its ord becomes part of the job
        /// name.
        /// </summary>
        public PrepaidObject prepaidThermal;
        /// <summary>
        /// Holds the slips for the grid layouts. Each grid method reads element 0 for the job name
        /// first, so an empty list throws ArgumentOutOfRangeException before anything is sent to
        /// the printer.
        /// </summary>
        public List<PrepaidObject> ListPrintA4;
        public void PrintPrepaidThermal()
        {
            PrintDocument pd = new PrintDocument();
            string printer;
            string templateName;

            templateName = "prepaid_" + prepaidThermal.ord;
            printer = GlobalVariables.THERMAL_PRINTER_NAME;

            using (pd)
            {
                // Specify printer name
                pd.PrinterSettings.PrinterName = printer;

                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaidThermalHandler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaidThermalHandler);
            }
        }
        
        /// <summary>
        /// Unlike the balance and topup handlers, this one has no try/catch. A missing image file
        /// makes Image.FromFile throw, and the exception comes out of pd.Print to the caller. The
        /// vertical trace runs as follows: image at 0–50, label at 60, code at 80, telco and price
        /// at 105, body text at 125.
        /// </summary>
        private void PrintPrepaidThermalHandler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;

            Image m = Image.FromFile(prepaidThermal.image);
            x = 0;
            y = 0;
            g.DrawImage(m, 20, 0, 140, 50);
            // Disposing at once releases the lock that Image.FromFile keeps on the file while the
            // image is alive.
            m.Dispose();
            //logo
            y += 60;
            args.Graphics.DrawString("Mã nạp tiền :", new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x, y);
            y += 20;
            args.Graphics.DrawString(prepaidThermal.code, new Font("Arial", 13, FontStyle.Bold), Brushes.Black, x, y);
            y += 25;
            // The telco name and price are joined by three spaces and indented 10 units from the
            // code above.
            args.Graphics.DrawString(prepaidThermal.telco_name + "   " + prepaidThermal.price, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 10, y);

            //Content
            y += 20;
            s = util.GetPrintTextPrepaidThermal(prepaidThermal);
            args.Graphics.DrawString(s, printFont, Brushes.Black, x, y);
        }
        
        /// <summary>
        /// Lays out up to 20 slips on one A4 page, 4 columns by 5 rows. No further page is
        /// requested, so entries after the 20th are not printed by this call.
        /// </summary>
        public void PrintPrepaid4x5()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                // A fresh PrinterSettings replaces the document's defaults so that the A4 size and
                // zeroed margins take effect. Its printer name comes from the A4 global rather
                // than the thermal one.
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                // A4 in hundredths of an inch.
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid4x5Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid4x5Handler);
            }
        }
        
        /// <summary>
        /// Fills the grid row by row, using w as the running index into ListPrintA4. Cells are
        /// 180×205 with a 3-unit gap. The columns start at x 5, 188, 371 and 554, so the right edge
        /// is 734, and the rows start at y 5, 213, 421, 629 and 837, so the bottom is 1042. Both
        /// fit within 827×1169.
        /// </summary>
        private void PrintPrepaid4x5Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 180;// width of each single box
            int height = 205;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;
            w = 0;
            // k counts rows and h counts columns, so the outer bound sets the row count and the
            // inner bound sets the column count.
            for (k = 0; k < 5; k++)
            {
                for (h = 0; h < 4; h++)
                {
                    // Once the list runs out, the remaining cells get no border and no content,
                    // while the loops keep advancing x and y.
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        // The logo is scaled to 120×40 at offset 40, so it ends at x+160, inside
                        // the 180-wide cell.
                        g.DrawImage(m, x + 40, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString(product.code, new Font("Arial", 12, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 65);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        // DrawString at a point neither wraps nor clips, so the Utils text must be
                        // short enough to stay inside its cell.
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 85);
                    }

                    // The step is the cell width plus a 3-unit gap.
                    x += width+3;
                }

                y += height+3;
                // Returns to the left margin before the next row starts.
                x = startX;
            }
            p.Dispose();
        }

        /// <summary>
        /// Lays out up to 16 slips, 4 columns by 4 rows, with the same A4 setup as PrintPrepaid4x5.
        /// </summary>
        public void PrintPrepaid4x4()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid4x4Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid4x4Handler);
            }
        }

        /// <summary>
        /// Cells are 180×260, taller than in the 4×5 layout, which leaves room for the label. The
        /// rows start at y 5, 268, 531 and 794, so the bottom edge is 1054.
        /// </summary>
        private void PrintPrepaid4x4Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 180;// width of each single box
            int height = 260;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;

            w = 0;
            for (k = 0; k < 4; k++)
            {
                for (h = 0; h < 4; h++)
                {
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        g.DrawImage(m, x + 40, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString("Mã nạp tiền :", new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.code, new Font("Arial", 12, FontStyle.Bold), Brushes.Black, x + 5, y + 65);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 85);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 105);
                    }

                    x += width + 3;
                }

                y += height + 3;
                x = startX;
            }
            p.Dispose();
        }

        /// <summary>
        /// Lays out up to 12 slips, 4 columns by 3 rows.
        /// </summary>
        public void PrintPrepaid4x3()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid4x3Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid4x3Handler);
            }
        }

        /// <summary>
        /// Cells are 180×350, with rows at y 5, 358 and 711 and a bottom edge at 1061. Content uses
        /// the same offsets as the 4×4 layout, so each cell has more empty space below the body.
        /// </summary>
        private void PrintPrepaid4x3Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 180;// width of each single box
            int height = 350;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;

            w = 0;
            for (k = 0; k < 3; k++)
            {
                for (h = 0; h < 4; h++)
                {
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        g.DrawImage(m, x + 40, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString("Mã nạp tiền :", new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.code, new Font("Arial", 12, FontStyle.Bold), Brushes.Black, x + 5, y + 65);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 85);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 105);
                    }

                    x += width + 3;
                }

                y += height + 3;
                x = startX;
            }
            p.Dispose();
        }

        /// <summary>
        /// Lays out up to 20 slips, 5 columns by 4 rows, using narrower cells.
        /// </summary>
        public void PrintPrepaid5x4()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid5x4Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid5x4Handler);
            }
        }

        /// <summary>
        /// Cells are 150×260, with columns at x 5, 158, 311, 464 and 617 and a right edge at 767.
        /// To fit the narrower cells, the body font drops to 6 pt and the headings to 8 and 10 pt.
        /// </summary>
        private void PrintPrepaid5x4Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 6, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 150;// width of each single box
            int height = 260;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;

            w = 0;
            for (k = 0; k < 4; k++)
            {
                for (h = 0; h < 5; h++)
                {
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        // The offset falls to 10 so the 120-wide logo ends at x+130, inside the
                        // 150-wide cell.
                        g.DrawImage(m, x + 10, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString("Mã nạp tiền :", new Font("Arial", 8, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.code, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 65);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 8, FontStyle.Bold), Brushes.Black, x + 5, y + 85);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 105);
                    }

                    x += width + 3;
                }

                y += height + 3;
                x = startX;
            }
            p.Dispose();
        }

        /// <summary>
        /// Lays out up to 15 slips, 5 columns by 3 rows.
        /// </summary>
        public void PrintPrepaid5x3()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid5x3Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid5x3Handler);
            }
        }

        /// <summary>
        /// Cells are 140×350, with columns at x 5, 148, 291, 434 and 577 and a right edge at 717.
        /// The 120-wide logo at offset 10 ends at x+130, which is 10 inside the cell.
        /// </summary>
        private void PrintPrepaid5x3Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 6, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 140;// width of each single box
            int height = 350;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;

            w = 0;
            for (k = 0; k < 3; k++)
            {
                for (h = 0; h < 5; h++)
                {
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        g.DrawImage(m, x + 10, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString("Mã nạp tiền :", new Font("Arial", 8, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.code, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 65);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 8, FontStyle.Bold), Brushes.Black, x + 5, y + 85);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 105);
                    }

                    x += width + 3;
                }

                y += height + 3;
                x = startX;
            }
            p.Dispose();
        }

        /// <summary>
        /// Lays out up to 25 slips, 5 columns by 5 rows, which is the most any layout here puts on
        /// one page.
        /// </summary>
        public void PrintPrepaid5x5()
        {
            PrintDocument pd = new PrintDocument();
            string templateName;

            templateName = "prepaid_" + ListPrintA4[0].tracenumber;

            using (pd)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = GlobalVariables.A4_PRINTER_NAME;
                printerSettings.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                printerSettings.DefaultPageSettings.Margins.Left = 0;
                printerSettings.DefaultPageSettings.Margins.Right = 0;
                printerSettings.DefaultPageSettings.Margins.Top = 0;
                printerSettings.DefaultPageSettings.Margins.Bottom = 0;
                pd.PrinterSettings = printerSettings;
                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintPrepaid5x5Handler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintPrepaid5x5Handler);
            }
        }

        /// <summary>
        /// Cells are 140×205, the narrowest and shortest of all, with rows ending at y 1042. Like
        /// the 4×5 layout, it leaves out the label and moves the code up to +45.
        /// </summary>
        private void PrintPrepaid5x5Handler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 6, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            int x = 0;
            int y = 0;
            string s;
            int k, h, w;
            int width = 140;// width of each single box
            int height = 205;// height of each single box
            int startX = 5;// x
            int startY = 5;// y
            Image m;
            PrepaidObject product;
            Pen p = new Pen(Brushes.Black);

            x = startX;
            y = startY;

            w = 0;
            for (k = 0; k < 5; k++)
            {
                for (h = 0; h < 5; h++)
                {
                    if (w < ListPrintA4.Count)
                    {
                        product = ListPrintA4[w];
                        w++;
                        args.Graphics.DrawRectangle(p, x, y, width, height);
                        m = Image.FromFile(product.image);
                        g.DrawImage(m, x + 10, y + 3, 120, 40);
                        m.Dispose();
                        //logo
                        args.Graphics.DrawString(product.code, new Font("Arial", 10, FontStyle.Bold), Brushes.Black, x + 5, y + 45);
                        args.Graphics.DrawString(product.telco_name + " " + product.price, new Font("Arial", 8, FontStyle.Bold), Brushes.Black, x + 5, y + 65);

                        //Content
                        s = util.GetPrintTextPrepaidA4(product);
                        args.Graphics.DrawString(s, printFont, Brushes.Black, x + 5, y + 85);
                    }

                    x += width + 3;
                }

                y += height + 3;
                x = startX;
            }
            p.Dispose();
        }
        #endregion

        #region Topup Vinaphone
        /// <summary>
        /// Prints a topup receipt from response on the thermal printer.
        /// </summary>
        public void PrintTopup()
        {
            PrintDocument pd = new PrintDocument();
            string printer;
            string templateName;

            templateName = "topup";
            printer = GlobalVariables.THERMAL_PRINTER_NAME;

            using (pd)
            {
                // Specify printer name
                pd.PrinterSettings.PrinterName = printer;

                //Specify document name
                pd.DocumentName = templateName;

                //Add event handler
                pd.PrintPage += new PrintPageEventHandler(PrintTopupHandler);

                //Specify print controller
                pd.PrintController = printControl;

                //Print
                pd.Print();

                //Remove event handler
                pd.PrintPage -= new PrintPageEventHandler(PrintTopupHandler);
            }
        }

        /// <summary>
        /// Unlike the balance receipt, this one picks its logo from the product type.
        /// </summary>
        private void PrintTopupHandler(object sender, PrintPageEventArgs args)
        {
            //Create fonts to use
            Font printFont = new Font("Arial", 8, FontStyle.Regular);
            //Graphics object
            Graphics g = args.Graphics;
            try
            {
                string s;
                // Get logo image to print
                Image logo = util.getImageFromFile(Application.StartupPath + "\\Images\\" + response.product_type.Substring(0,4) + ".png");
                g.DrawImage(logo, 5, 5, 170, 60);

                s = util.GetPrintTextTransaction(response.reqtype, response, 0);
                // The text starts at y 70, just below the logo, which ends at y 65.
                args.Graphics.DrawString(s, printFont, Brushes.Black, 5f, 70f);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
