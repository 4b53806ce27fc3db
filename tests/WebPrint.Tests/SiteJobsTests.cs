/*
 * Tests the site end to end: each test drives a cookie-keeping Browser against the one WebSite
 * fixture of the "site" collection, which xUnit runs one test at a time. A test fetches a page,
 * posts its form back with named fields, and then checks the returned HTML, the redirect status,
 * the files in the site folder and the print record lines. The site and its print record are
 * shared by every test in the collection, so print checks pick their line by distinctive content.
 * Formats a test adds live under the fixture's per-port folder and are named "test-<port>/name".
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPrint.Tests
{
    /// <summary>The site's jobs, through nginx and fastcgi-mono-server4 as ./run.sh start web runs them.</summary>
    [Collection("site")]
    public class SiteJobsTests
    {
        /// <summary>
        /// Posted field names join naming containers with "$", while element ids join them with
        /// "_", as the ids asserted below show.
        /// </summary>
        private const string Panel = "dataEntryPanel$";
        private const string Printing = "dataEntryPanel$printingPanel$";
        // A browser posts the line breaks of a value as "\r\n".
        private const string ServerPrinter = "Office Printer\r\nasynch\r\n";
        /// <summary>
        /// Shared by all tests of the collection, so the formats, serials and print record one test
        /// leaves are still there for the next.
        /// </summary>
        private readonly WebSite m_site;

        /// <summary>
        /// xUnit passes in the collection's single WebSite instance.
        /// </summary>
        public SiteJobsTests(WebSite site)
        {
            m_site = site;
        }

        [Fact]
        public void FormatListLinksEachFormatToTheDataEntryPage()
        {
            // The space and "#" test URL encoding: the thumbnail name turns the folder's "/" into
            // "_" and is served as "test-<port>_Tag%20%231.png".
            m_site.AddFormat("Tag #1", "");
            Browser browser = m_site.NewBrowser();
            string html = browser.Get("BTFormatSelect.aspx");

            // A format in a subfolder gets its "/" encoded, as in "Products%2FProduct" below.
            Assert.Contains("href=\"Default.aspx?Name=Shipping\"", html);
            Assert.Contains("href=\"Default.aspx?Name=AddressSheet\"", html);
            Assert.Contains("href=\"Default.aspx?Name=Products%2FProduct\"", html);
            // The list page writes thumbnails to disk when it renders, so the file exists after
            // the Get.
            Assert.True(File.Exists(Path.Combine(m_site.SiteFolder, "thumbnails", "Shipping.png")));
            string thumbnail = "/thumbnails/test-" + m_site.Port + "_Tag%20%231.png";
            Assert.Contains("<img src=\"" + thumbnail + "\"", html);
            // Fetching the image shows that it is served, not only referenced.
            browser.Get(thumbnail);
            Assert.Equal(HttpStatusCode.OK, browser.Status);
        }

        [Fact]
        public void UnknownFormatGoesToTheErrorPageWhichShowsTheErrorOnce()
        {
            Browser browser = m_site.NewBrowser();
            // Redirects are not followed, so the 302 and its Location are checked here and
            // Error.aspx is fetched on its own with the same cookies.
            browser.Get("Default.aspx?Name=Missing");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.EndsWith("/Error.aspx", browser.Location);

            Assert.Contains("The label format \"Missing\" was not found.", browser.Get("Error.aspx"));
            Assert.Contains("id=\"hlReturn\"", browser.Html);
            // Once shown, the error is gone: the second visit reports "No Errors.", and
            // showLink=false hides the return link.
            string again = browser.Get("Error.aspx?showLink=false");
            Assert.Contains("No Errors.", again);
            Assert.DoesNotContain("id=\"hlReturn\"", again);
        }

        [Fact]
        public void OpenFormatShowsItsPanelsAndRefusesAValueBelowItsMinimum()
        {
            // Order is the second prompt (prompt_1) and must have at least 5 characters; Customer
            // defaults to ACME and the named data source Serial starts at 001.
            string name = m_site.AddFormat("Minimum", "Prompt.Customer=ACME\nPrompt.Order=\nMinimum.Order=5\nDataSource.Serial=001\n");
            string url = "Default.aspx?Name=" + WebUtility.UrlEncode(name);
            Browser browser = m_site.NewBrowser();
            string html = browser.Get(url);

            Assert.Contains("<label for=\"prompt_0\">Customer</label>", html);
            // No client printers are enabled, and this browser runs no print client: no client-print script.
            Assert.DoesNotContain("ClientPrintActiveX.js", html);
            Assert.Contains("id=\"source_0\"", html);
            // The page's script gets the minimum's message and the box it applies to.
            Assert.Contains("OnCheckMinimums(\"A minimum of 5 characters is required for this prompt.\",\"prompt_1\");", html);
            // A regex: " +" allows any run of spaces before "new", and the parentheses are
            // escaped.
            Assert.Matches("VisiblePanels = +new Array\\('dataEntryPanel_printingPanel_divPrintOptions', 'dataEntryPanel_namedDataSourcesPanel_divPanel', 'dataEntryPanel_promptPanel_divPanel'\\)", html);

            // The post carries the view state of the page just fetched. "AB" has 2 characters,
            // fewer than 5, so the server refuses the print.
            html = browser.PostBack(url, Printing + "lstPrinter", ServerPrinter,
                Printing + "hfPrintButtonPressed", "true", Panel + "promptPanel$prompt_1", "AB", Panel + "btnPrint", "Print");
            // The apostrophes come back HTML-encoded as &#39;.
            Assert.Contains("&#39;Order&#39; needs at least 5 characters.", html);
            // The refused print leaves no record line with the short value.
            Assert.DoesNotContain(m_site.Printed, line => line.Contains("Order=AB"));

            // AddressSheet offers sheet start positions 1 to 6 with 1 selected, and a query prompt
            // labelled Region.
            html = browser.Get("Default.aspx?Name=AddressSheet");
            Assert.Contains("<option selected=\"selected\" value=\"1\">1</option>", html);
            Assert.Contains("<option value=\"6\">6</option>", html);
            Assert.Contains("<label for=\"query_0\">Region</label>", html);
        }

        [Fact]
        public void PrinterListHoldsServerPrintersAndPdfAndPreselectsTheFormatsPrinterThenTheLastUsed()
        {
            // This format names Label Printer as its printer.
            string url = "Default.aspx?Name=" + WebUtility.UrlEncode(m_site.AddFormat("Preselect", "Printer=Label Printer\n"));
            Browser browser = m_site.NewBrowser();
            string html = browser.Get("Default.aspx?Name=Products%2FProduct");
            // An option value is the printer name, then the method and an optional third part,
            // separated by "\r\n".
            Assert.Contains("<option selected=\"selected\" value=\"Label Printer\r\nasynch\r\n\">Label Printer</option>", html);
            // For PDF the value holds the distiller driver, "pdf" and the friendly name PDF.
            Assert.Contains("<option value=\"AdobePS Acrobat Distiller\r\npdf\r\nPDF\">PDF</option>", html);
            // The format names no printer: the first server printer is preselected for the script.
            Assert.Matches("id=\"dataEntryPanel_printingPanel_hfLastPrinter\"[^>]*value=\"Label Printer\"", html);

            html = browser.Get(url);
            // The format's own printer goes to the hidden field as "Label Printer\nasynch", with
            // "\n" breaks and no trailing break, unlike the option value.
            Assert.Matches("hfLastPrinter\"[^>]*value=\"Label Printer\nasynch\"", html);

            // The printer of a print stays chosen, in the list and for the page's script.
            html = browser.PostBack(url, Printing + "lstPrinter", ServerPrinter, Printing + "hfPrintButtonPressed", "true", Panel + "btnPrint", "Print");
            // After a print, the posted value stays selected in the list.
            Assert.Contains("<option selected=\"selected\" value=\"" + ServerPrinter + "\">Office Printer</option>", html);
            Assert.Contains("var hfLastPrinterId=", html);
            // On the post's response the hidden field holds the posted value unchanged, "\r\n"
            // breaks included.
            Assert.Matches("hfLastPrinter\"[^>]*value=\"" + ServerPrinter + "\"", html);
            html = browser.Get(url);
            // A fresh visit now preselects the last used Office Printer over the format's Label
            // Printer, stored with "\n" breaks and the trailing break kept.
            Assert.Matches("hfLastPrinter\"[^>]*value=\"Office Printer\nasynch\n\"", html);
        }

        [Fact]
        public void ServerPrintSendsIdenticalAndSerializedCopiesCountsTheSerialOnAndRemakesTheThumbnail()
        {
            // Fetching the list makes sure the thumbnail exists; its time is then set back to 2000
            // so the check at the end can tell that printing rewrote it.
            string thumbnail = Path.Combine(m_site.SiteFolder, "thumbnails", "Shipping.png");
            Browser browser = m_site.NewBrowser();
            browser.Get("BTFormatSelect.aspx");
            File.SetLastWriteTimeUtc(thumbnail, new System.DateTime(2000, 1, 1));
            string html = browser.Get("Default.aspx?Name=Shipping");
            // Reads the serial the page currently shows; it changes from run to run because
            // printing saves it into the format.
            string serial = Regex.Match(html, "value=\"(\\d+)\" name=\"dataEntryPanel\\$namedDataSourcesPanel\\$source_0\"").Groups[1].Value;

            // Two identical copies of 3 serialized labels give 2 × 3 = 6 labels; prompt_1 is
            // Shipping's Order prompt.
            html = browser.PostBack("Default.aspx?Name=Shipping", Printing + "lstPrinter", ServerPrinter, Printing + "hfPrintButtonPressed", "true",
                Printing + "numCopiesSpinner", "2", Printing + "numSerializedCopiesSpinner", "3",
                Panel + "promptPanel$prompt_1", "ORDER-42", Panel + "btnPrint", "Print");

            Assert.Contains("6 label(s) sent to Office Printer.", html);
            Assert.Contains("OnNotifyServerPrint(\"Office Printer\");", html);
            Assert.Contains("var hfPrintConfirmationId='dataEntryPanel_printingPanel_hfPrintConfirmation';", html);
            // The record line is tab-separated; the order value and the serial read above single
            // out this print among the shared record's lines.
            Assert.Single(m_site.Printed, line => line.Contains("\tOffice Printer\t") && line.Contains("identical copies 2\tserialized labels 3")
                && line.Contains("Order=ORDER-42") && line.Contains("Serial=" + serial));
            // The next serial is the old one plus the 3 serialized labels, zero-padded to the same
            // width: "001" gives 1 + 3 = 4, so "004".
            string next = (long.Parse(serial) + 3).ToString().PadLeft(serial.Length, '0');
            Assert.Contains("value=\"" + next + "\" name=\"dataEntryPanel$namedDataSourcesPanel$source_0\"", html);
            // The new serial is written back into the format file, so the next print starts from
            // it.
            Assert.Contains("DataSource.Serial=" + next, File.ReadAllText(Path.Combine(m_site.SiteFolder, "formats", "Shipping.btw")));
            Assert.True(File.GetLastWriteTimeUtc(thumbnail).Year > 2000);

            // printers.aspx answers the page's script: the print is confirmed once.
            Assert.Equal("True", browser.PostBack("printers.aspx", "canPrint", "Office Printer"));
            // The first answer consumed the pending confirmation, so asking again gives False.
            Assert.Equal("False", browser.PostBack("printers.aspx", "canPrint", "Office Printer"));
        }

        [Fact]
        public void PortPrintToADirectToPortModelNeedsAPortAndEndsAtTheLicenceRefusal()
        {
            // A browser that runs the ActiveX print client is offered the enabled models for printing to its ports.
            Browser browser = m_site.NewBrowser("Mozilla/5.0 (Windows NT 10.0; Trident/7.0; rv:11.0) like Gecko");
            // With this Trident user agent the page offers the port models and loads the ActiveX
            // client script.
            string html = browser.Get("Default.aspx?Name=Products%2FProduct");
            // The value holds model, "client" and "port"; the list labels it "(Direct to Port)".
            Assert.Contains("<option value=\"Zebra ZT410\r\nclient\r\nport\">Zebra ZT410 (Direct to Port)</option>", html);
            Assert.Contains("ClientPrintActiveX.js", html);

            // Each PostBack posts the view state of the last page fetched, so the second post
            // below uses the refusal page's.
            string[] print = { Printing + "lstPrinter", "Zebra ZT410\r\nclient\r\nport", Printing + "hfPrintButtonPressed", "true", Panel + "btnPrint", "Print" };
            // Without a port field the print stops before the licence check.
            Assert.Contains("No port is selected for printing to a port.", browser.PostBack("Default.aspx?Name=Products%2FProduct", print));
            // Copies the fields and adds a port and a licence value, so the print gets as far as
            // the licence check, which refuses "anything".
            html = browser.PostBack("Default.aspx?Name=Products%2FProduct",
                new List<string>(print) { Printing + "_printOptionsPanel$_printerPortList", "LPT1", Printing + "hfPrintLicense", "anything" }.ToArray());
            Assert.Contains("The print-to-file license is not valid.", html);
            // After the refusal the page's print function is emptied, so its script prints
            // nothing.
            Assert.Contains("function OnPagePrint() { }", html);
        }

        [Fact]
        public void PrintStartsAtTheChosenSheetPositionAndTheNextStartsAfterTheLabelsPrinted()
        {
            // Six positions per sheet; Jane fills the Name prompt.
            string url = "Default.aspx?Name=" + WebUtility.UrlEncode(m_site.AddFormat("Sheet", "Positions=6\nPrompt.Name=Jane\n"));
            Browser browser = m_site.NewBrowser();
            browser.Get(url);
            // Four copies from position 5 fill 5 and 6, then 1 and 2 of the next sheet, so the
            // next start is (5 − 1 + 4) mod 6 + 1 = 3.
            string html = browser.PostBack(url, Printing + "lstPrinter", ServerPrinter, Printing + "hfPrintButtonPressed", "true",
                Printing + "numCopiesSpinner", "4", Panel + "startingPositionPanel$lstStartingPosition", "5", Panel + "btnPrint", "Print");

            // The record line names the format file, the copies and the starting position used.
            Assert.Single(m_site.Printed, line => line.Contains("Sheet.btw") && line.Contains("identical copies 4") && line.Contains("starting position 5"));
            Assert.Contains("<option selected=\"selected\" value=\"3\">3</option>", html);
            // Both the list and the hidden field move on to position 3.
            Assert.Contains("id=\"hfPostPrintStartingPosition\" value=\"3\"", html);
        }

        [Fact]
        public void PdfPrintEndsAtThePrintClientsLicenceRefusal()
        {
            Browser browser = m_site.NewBrowser();
            browser.Get("Default.aspx?Name=Products%2FProduct");
            // The PDF value is driver, "pdf" and friendly name.
            string html = browser.PostBack("Default.aspx?Name=Products%2FProduct", Printing + "lstPrinter", "AdobePS Acrobat Distiller\r\npdf\r\nPDF",
                Printing + "hfPrintButtonPressed", "true", Panel + "btnPrint", "Print");

            Assert.Contains("Printing to a file needs a print-to-file license.", html);
            // The regex allows only the name attribute before "/>", so the redirect field is
            // rendered with no value.
            Assert.Matches("id=\"dataEntryPanel_printingPanel_hfPDFRedirectURL\" name=\"[^\"]*\" />", html);
        }

        [Fact]
        public void PreviewPopupPagesThePreviewImagesInPageOrder()
        {
            Browser browser = m_site.NewBrowser();
            browser.Get("Default.aspx?Name=AddressSheet");
            string html = browser.PostBack("Default.aspx?Name=AddressSheet", Printing + "lstPrinter", ServerPrinter,
                Printing + "hfPrintPreviewButtonPressed", "true", Panel + "btnPrintPreview", "Print Preview");
            // The iframe source is relative ("../") and HTML-encoded, so it is decoded before it
            // is requested.
            string popup = WebUtility.HtmlDecode(Regex.Match(html, "<iframe src=\"\\.\\./([^\"]+)\"").Groups[1].Value);
            Assert.StartsWith("PrintPreviewPopup.aspx?FID=", popup);

            html = browser.Get(popup);
            Assert.Contains("Print Preview: AddressSheet", html);
            // AddressSheet's preview has 3 pages.
            Assert.Contains("var totalPages=3", html);
            Assert.Contains("<span id=\"lblTotalPages\">of 3</span>", html);
            // Captures each image path under temp/ and the single page digit before ".png".
            MatchCollection pages = Regex.Matches(html, "\"(temp/[^\"]+_(\\d)\\.png)\"");
            Assert.Equal(new[] { "1", "2", "3" }, new[] { pages[0].Groups[2].Value, pages[1].Groups[2].Value, pages[2].Groups[2].Value });
            // The captured path is relative to the site folder, where the image files are written.
            Assert.True(File.Exists(Path.Combine(m_site.SiteFolder, pages[2].Groups[1].Value)));
            Assert.Contains("arrownext.png", html);
            // The popup opens on page 1: "next" is active and "previous" disabled.
            Assert.Contains("arrowprev_disabled.png", html);
        }

        [Fact]
        public void ReturnGoesBackToTheFormatList()
        {
            Browser browser = m_site.NewBrowser();
            browser.Get("Default.aspx?Name=AddressSheet");
            // Return posts back and is answered with a redirect to the format list, not a page.
            browser.PostBack("Default.aspx?Name=AddressSheet", Panel + "btnReturn", "Return");

            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.EndsWith("/BTFormatSelect.aspx", browser.Location);
        }

        [Fact]
        public void AdministrationShowsTheVersionAndNoDemoNoticeWhenDemoAdminIsOff()
        {
            Browser browser = m_site.NewBrowser();
            string html = browser.Get("Administration.aspx");

            // "\r" is removed so the title matches whichever line ending the page uses.
            Assert.Contains("<title>\n\tWeb Print Administration\n</title>", html.Replace("\r", ""));
            // Any version made of digits and dots passes.
            Assert.Matches("<span id=\"lblVersion\">Version [0-9.]+</span>", html);
            // With demo administration off, the demo label is not rendered at all.
            Assert.DoesNotContain("lblDemoMode", html);
            browser.Get("AdminLogoff.aspx");
            // Logging off answers 200 directly rather than redirecting.
            Assert.Equal(HttpStatusCode.OK, browser.Status);
        }
    }
}
