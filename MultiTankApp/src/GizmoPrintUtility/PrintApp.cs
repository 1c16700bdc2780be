/*
 * Shows a small dialog that prints a DataTable on the configured printer as landscape pages. The
 * Print button starts the PrintDocument; BeginPrint resets the row cursor, page count and column
 * widths, then PrintPage draws one page per call, carrying NextRow between calls and asking for
 * another page while rows remain. Column widths are measured on the first page and reused for
 * later pages so columns line up.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GizmoPrintUtility
{
    /// <summary>
    /// Prints the history table on the default printer, page by page: a title, the column headers
    /// on every page, the rows, and the page number.
    /// </summary>
    public class PrintApp : Form
    {
        private DataTable PrintTable;
        private PrintDocument printDocument;
        private Button butPrint;
        private Button butClose;
        private Label lblPrintStatus;
        private Font printFont = new Font("Microsoft Sans Serif", 8F);
        private Font titleFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
        /// <summary>
        /// Computed on the first page of each job; null until then.
        /// </summary>
        private float[] ColumnWidths;
        /// <summary>
        /// Index of the first row not yet printed, carried from one page to the next.
        /// </summary>
        private int NextRow;
        private int PageNumber;

        public PrintApp(DataTable table)
        {
            PrintTable = table;
            Text = "Print History";
            ClientSize = new Size(520, 45);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            printDocument = new PrintDocument() { DocumentName = "RENMEZA Event History" };
            printDocument.BeginPrint += printDocument_BeginPrint;
            printDocument.PrintPage += printDocument_PrintPage;
            // Twelve columns fit across an A4 sheet only when it is turned sideways.
            printDocument.DefaultPageSettings.PaperSize = new PaperSize("A4 Landscape", 1169, 827);

            butPrint = new Button() { Text = "Print", Location = new Point(10, 8), Width = 90 };
            butClose = new Button() { Text = "Close", Location = new Point(110, 8), Width = 90 };
            // Shows the row count and printer name before anything is printed.
            lblPrintStatus = new Label() { Location = new Point(215, 12), AutoSize = true, Text = table.Rows.Count.ToString() + " rows to print on " + printDocument.PrinterSettings.PrinterName };
            butPrint.Click += butPrint_Click;
            butClose.Click += (s, e) => Close();
            Controls.Add(butPrint);
            Controls.Add(butClose);
            Controls.Add(lblPrintStatus);
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            try
            {
                printDocument.Print();
                // Print runs the whole job before returning, so PageNumber now holds the number of
                // pages drawn.
                lblPrintStatus.Text = PageNumber.ToString() + " page(s) sent to " + printDocument.PrinterSettings.PrinterName;
            }
            catch (Exception ex)
            {
                lblPrintStatus.Text = "Print error: " + ex.Message;
            }
        }

        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Reset at the start of each job so a second Print begins again at the first row with
            // fresh widths.
            NextRow = 0;
            PageNumber = 0;
            ColumnWidths = null;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // The page is drawn in points, with the margins (hundredths of an inch) converted;
            // Mono's printing places text in points whatever the page unit.
            g.PageUnit = GraphicsUnit.Point;
            // E.g. a margin width of 1069 hundredths of an inch becomes 769.68 points.
            RectangleF area = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            int columns = PrintTable.Columns.Count;

            // Each column is as wide as its widest text, then all are scaled to fill the page width.
            if (ColumnWidths == null)
            {
                ColumnWidths = new float[columns];
                float total = 0;
                // Headers are measured bold because draw_row draws them bold.
                Font headerFont = new Font(printFont, FontStyle.Bold);
                for (int c = 0; c < columns; c++)
                {
                    ColumnWidths[c] = g.MeasureString(PrintTable.Columns[c].ColumnName, headerFont).Width;
                    foreach (DataRow row in PrintTable.Rows)
                    {
                        ColumnWidths[c] = Math.Max(ColumnWidths[c], g.MeasureString(Convert.ToString(row[c]), printFont).Width);
                    }
                    total += ColumnWidths[c];
                }
                // Scaled by page width over total; e.g. widths 100 and 300 on an 800-point area
                // become 200 and 600. The total > 0 test skips scaling when nothing has width.
                for (int c = 0; c < columns && total > 0; c++)
                {
                    ColumnWidths[c] = ColumnWidths[c] * area.Width / total;
                }
            }

            // Two points of spacing are added per line.
            float lineHeight = printFont.GetHeight(g) + 2;
            PageNumber++;
            float y = area.Top;
            g.DrawString("RENMEZA Event History", titleFont, Brushes.Black, area.Left, y);
            y += titleFont.GetHeight(g) + 6;

            draw_row(g, area.Left, y, i => PrintTable.Columns[i].ColumnName, true);
            y += lineHeight;
            g.DrawLine(Pens.Black, area.Left, y, area.Right, y);
            y += 2;

            // Rows are drawn until the next one would pass the bottom margin; the rest wait for
            // the next page.
            while (NextRow < PrintTable.Rows.Count && y + lineHeight <= area.Bottom)
            {
                DataRow row = PrintTable.Rows[NextRow];
                draw_row(g, area.Left, y, i => Convert.ToString(row[i]), false);
                y += lineHeight;
                NextRow++;
            }

            // The page number is drawn just below the bottom margin.
            g.DrawString("Page " + PageNumber.ToString(), printFont, Brushes.Black, area.Left, area.Bottom + 4);
            // Another PrintPage call follows while rows remain.
            e.HasMorePages = NextRow < PrintTable.Rows.Count;
        }

        /// <summary>
        /// Draws one line of cells left to right, each clipped to its column's width, with a font
        /// made and disposed per call.
        /// </summary>
        private void draw_row(Graphics g, float x, float y, Func<int, string> text, bool bold)
        {
            using (Font font = new Font(printFont, bold ? FontStyle.Bold : FontStyle.Regular))
            {
                for (int c = 0; c < ColumnWidths.Length; c++)
                {
                    g.DrawString(text(c), font, Brushes.Black, new RectangleF(x, y, ColumnWidths[c], font.GetHeight(g) + 2));
                    x += ColumnWidths[c];
                }
            }
        }
    }
}
