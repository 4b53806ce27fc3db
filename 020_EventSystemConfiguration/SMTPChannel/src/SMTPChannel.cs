/*
 * Delivers events as e-mail. Open reads the channel configuration once: it keeps the Mail element
 * and builds an SmtpClient from the SMTP element. ProcessEvent then builds and sends one message
 * per event from that kept element, filling fields in the subject and body from the event's XML. A
 * failure to build a message is raised as a configuration error and a failure to send as a
 * connection error, and Close disposes the client.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using EventSystem.Router;

namespace EventSystem.Channels
{
    /// <summary>
    /// Sends each event as an e-mail through the configured SMTP server. The configuration is the
    /// Configuration element part 020 writes: a Mail element (From, To, Cc, Bcc, Subject, Body,
    /// Importance, Encoding) and an SMTP element (Server, Port, RequiresAuthentication, User and the
    /// encrypted Password). In the subject and body, {Field} or {Object.Field} is replaced by that
    /// value of the event (attribute or child element); other text stays as written.
    /// </summary>
    public class SMTPChannel : IEventChannel
    {
        /// <summary>
        /// Group 1 is a name that starts with a letter, and group 2 is an optional second name
        /// after a dot: "{Job}" and "{Job.Status}" match, while "{1}" and "{Job.}" stay as text.
        /// </summary>
        private static readonly Regex FieldPattern = new Regex(@"\{([A-Za-z]\w*)(?:\.(\w+))?\}");

        private SmtpClient _client;
        /// <summary>
        /// Kept from Open and read again for each event.
        /// </summary>
        private XmlElement _mail;

        public void Open(string configurationXml, object context)
        {
            XmlDocument configuration = new XmlDocument();
            configuration.LoadXml(configurationXml);
            _mail = configuration.SelectSingleNode("//Mail") as XmlElement;
            XmlElement smtp = configuration.SelectSingleNode("//SMTP") as XmlElement;
            // A missing Mail or SMTP element, or an empty Server attribute, ends Open here, before
            // any client is created.
            if (_mail == null || smtp == null || smtp.GetAttribute("Server").Length == 0)
            {
                throw new ChannelsConfigurationException("The SMTP channel needs a Mail element and an SMTP element with a server.", null);
            }

            int port;
            // A missing or non-numeric Port gives 25.
            _client = new SmtpClient(smtp.GetAttribute("Server"), int.TryParse(smtp.GetAttribute("Port"), out port) ? port : 25);
            // Only the text "true", in any case, turns authentication on; "1" or "yes" leave the
            // client without credentials.
            if (smtp.GetAttribute("RequiresAuthentication").ToLowerInvariant() == "true")
            {
                _client.Credentials = new NetworkCredential(smtp.GetAttribute("User"), Encryption.Decrypt(smtp.GetAttribute("Password")));
            }
        }

        public void ProcessEvent(EventData eventData)
        {
            MailMessage message;
            // Anything that fails while the message is built, such as an empty or malformed
            // address or an unknown encoding name, is reported as ChannelsConfigurationException,
            // separately from failures to send.
            try
            {
                message = new MailMessage();
                message.From = new MailAddress(_mail.GetAttribute("From"));
                AddAddresses(message.To, _mail.GetAttribute("To"));
                AddAddresses(message.CC, _mail.GetAttribute("Cc"));
                AddAddresses(message.Bcc, _mail.GetAttribute("Bcc"));
                // The same encoding is used for subject and body; an empty Encoding attribute
                // means utf-8.
                Encoding encoding = Encoding.GetEncoding(_mail.GetAttribute("Encoding").Length > 0 ? _mail.GetAttribute("Encoding") : "utf-8");
                message.SubjectEncoding = encoding;
                message.BodyEncoding = encoding;
                message.Subject = Fill(_mail.GetAttribute("Subject"), eventData.Xml.DocumentElement);
                message.Body = Fill(_mail.GetAttribute("Body"), eventData.Xml.DocumentElement);
                string importance = _mail.GetAttribute("Importance");
                // The comparison is exact and case-sensitive, so "high" gives Normal.
                message.Priority = importance == "High" ? MailPriority.High : importance == "Low" ? MailPriority.Low : MailPriority.Normal;
            }
            catch (Exception e)
            {
                throw new ChannelsConfigurationException(e.Message, e);
            }

            // The message is disposed whether Send succeeds or throws.
            using (message)
            {
                try
                {
                    _client.Send(message);
                }
                catch (SmtpException e)
                {
                    // 535: the server refused the user name and password.
                    bool refusedLogin = (int)e.StatusCode == 535;
                    // Only SmtpException is translated here; any other exception from Send
                    // propagates unchanged.
                    throw new ChannelsConnectionException(refusedLogin ? ChannelsConnectionException.Status.InvalidPassword : ChannelsConnectionException.Status.Unknown, e.Message, e);
                }
            }
        }

        public void Close()
        {
            if (_client != null)
            {
                _client.Dispose();
                // Setting the field to null makes a second Close do nothing.
                _client = null;
            }
        }

        /// <summary>Addresses are separated by ';' or ','.</summary>
        private static void AddAddresses(MailAddressCollection addresses, string list)
        {
            foreach (string address in list.Split(';', ','))
            {
                if (address.Trim().Length > 0)
                {
                    addresses.Add(address.Trim());
                }
            }
        }

        /// <summary>
        /// For "{Job.Status}", the owner becomes the event element's first child named Job. The
        /// value is that child's Status attribute if it has one, otherwise the InnerText of its
        /// first Status child, otherwise the text stays "{Job.Status}".
        /// </summary>
        private static string Fill(string template, XmlElement eventElement)
        {
            return FieldPattern.Replace(template, delegate(Match match)
            {
                XmlElement owner = eventElement;
                string field = match.Groups[1].Value;
                if (match.Groups[2].Success)
                {
                    // The indexer returns the first child element with that name, or null when
                    // there is none.
                    owner = eventElement[match.Groups[1].Value];
                    field = match.Groups[2].Value;
                }
                if (owner == null)
                {
                    return match.Value;
                }
                // An attribute wins over a child element of the same name, and an attribute that
                // is present but empty gives an empty string.
                if (owner.HasAttribute(field))
                {
                    return owner.GetAttribute(field);
                }
                return owner[field] != null ? owner[field].InnerText : match.Value;
            });
        }
    }
}
