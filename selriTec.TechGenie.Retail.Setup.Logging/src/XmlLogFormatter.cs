/*
 * Formats a log entry as an XML fragment with no declaration, so a listener can append many
 * entries to one file. An entry whose exact type is CustomLogEntry becomes an indented LogEntry
 * element holding its seven properties. An entry whose exact type is LogEntry becomes a one-line
 * MessageLOG element, built from its Message and the extended properties CustomExceptionHandler
 * adds. An entry of any other type produces an empty string.
 */
namespace selriTec.TechGenie.Retail.Setup.Logging
{
    #region Imports

    using System;
    using System.Collections.Specialized;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using System.IO;
    using System.Xml;

    #endregion

    /// <summary>
    /// Lets a custom formatter entry in the formatters section name this class;
    /// CustomFormatterData.BuildFormatter creates it through CreateInstance, passing the entry's
    /// attributes to the constructor.
    /// </summary>
    [ConfigurationElementType(typeof(CustomFormatterData))]
    internal class XmlLogFormatter : LogFormatter
    {
        private NameValueCollection m_attributes;
        public XmlLogFormatter(NameValueCollection attributes)
        {
            m_attributes = attributes;        
        }
        public override string Format(LogEntry log)
        {
            string response;
            using (StringWriter stringWriter = new StringWriter())
            {
                // This is an exact type test, so a subclass of CustomLogEntry or LogEntry matches
                // neither branch.
                if(log.GetType().Equals(typeof(CustomLogEntry)))
                {
                    CustomLogEntry formatted_obj = (CustomLogEntry)log;
                    // Indented output with two spaces puts each of the seven child elements on its
                    // own line inside LogEntry.
                    XmlTextWriter text_writer = new XmlTextWriter(stringWriter);
                    text_writer.Formatting = System.Xml.Formatting.Indented;
                    text_writer.Indentation = 2;
                    // The standalone declaration is written here and removed at the end.
                    text_writer.WriteStartDocument(true);
                    text_writer.WriteStartElement("LogEntry");
                    // PatchMessageId is a Guid, so an entry that never set it writes the all-zero
                    // Guid here rather than an empty element.
                    text_writer.WriteElementString("PatchMessageId", formatted_obj.PatchMessageId.ToString());
                    text_writer.WriteElementString("Action", formatted_obj.Action);
                    text_writer.WriteElementString("ActionDate", formatted_obj.ActionDate);
                    text_writer.WriteElementString("SubsCode", formatted_obj.SubsCode);
                    text_writer.WriteElementString("ErrorCode", formatted_obj.ErrorCode);
                    text_writer.WriteElementString("MessageDetail", formatted_obj.MessageDetail);
                    text_writer.WriteElementString("FileName", formatted_obj.FileName);                                        
                    text_writer.WriteEndElement();
                    text_writer.WriteEndDocument();                    
                }
                else if (log.GetType().Equals(typeof(LogEntry)))
                {
                    XmlTextWriter text_writer = new XmlTextWriter(stringWriter);
                    // Formatting.None keeps the whole MessageLOG element on one line, and
                    // Logger.Write adds the line break after it.
                    text_writer.Formatting = System.Xml.Formatting.None;
                    text_writer.WriteStartDocument(false);
                    text_writer.WriteStartElement("MessageLOG");
                    // The time is taken when the entry is formatted, not when it was created. The
                    // day and month names follow the current culture, and HH gives a 24-hour
                    // clock.
                    text_writer.WriteElementString("TimeStamp", DateTime.Now.ToString("ddd, dd MMMM yyyy HH:mm:ss"));
                    text_writer.WriteStartElement("Error");
                    // CDATA keeps characters such as < and & in exception messages literal instead
                    // of escaping them.
                    text_writer.WriteCData(log.Message);
                    text_writer.WriteEndElement();
                    // CustomExceptionHandler stores Guid.Empty for exceptions that are not
                    // CustomException, so they get an empty LogID element. A CustomException built
                    // with a real MessageId gets that id in its default hyphenated form.
                    if (log.ExtendedProperties["LogID"] != null && (Guid)log.ExtendedProperties["LogID"] != Guid.Empty)
                    {
                        text_writer.WriteElementString("LogID", ((Guid)log.ExtendedProperties["LogID"]).ToString());
                    }
                    else
                    {
                        text_writer.WriteElementString("LogID", "");
                    }
                    // These values can be null when HandleExceptionLog was given null strings; a
                    // null value is written as an empty element instead.
                    if (log.ExtendedProperties["ClientSubsCode"] != null)
                    {
                        text_writer.WriteElementString("ClientSubsCode", (string)log.ExtendedProperties["ClientSubsCode"]);
                    }
                    else
                    {
                        text_writer.WriteElementString("ClientSubsCode", "");
                    }
                    if (log.ExtendedProperties["Type"] != null)
                    {
                        text_writer.WriteElementString("Type", (string)log.ExtendedProperties["Type"]);
                    }
                    else
                    {
                        text_writer.WriteElementString("Type", "");
                    }

                    if (log.ExtendedProperties["Details"] != null)
                    {
                        text_writer.WriteElementString("Details", (string)log.ExtendedProperties["Details"]);
                    }
                    else
                    {
                        text_writer.WriteElementString("Details", "");
                    }

                    if (log.ExtendedProperties["Module"] != null)
                    {
                        text_writer.WriteElementString("Module", (string)log.ExtendedProperties["Module"]);
                    }
                    else
                    {
                        text_writer.WriteElementString("Module", "");
                    }

                    // The stack trace also goes in CDATA. It is null, and written as empty CDATA,
                    // for an exception that was created but never thrown.
                    text_writer.WriteStartElement("StackTrace");

                    if (log.ExtendedProperties["StackTrace"] != null)
                    {
                        text_writer.WriteCData((string)log.ExtendedProperties["StackTrace"]);
                    }
                    else
                    {
                        text_writer.WriteCData("");
                    }
                    text_writer.WriteEndElement();
                    text_writer.WriteEndDocument();
                }
                // Drops the XML declaration, which either branch writes, and the line break that
                // follows it, so entries can be appended to one file without repeated declarations.
                response = stringWriter.ToString();
                // The indented branch writes the declaration, a line break and then <LogEntry>.
                // IndexOf finds the '>' that ends the declaration, and TrimStart removes the line
                // break, leaving text that starts with <LogEntry>. When neither branch ran, the
                // text is empty, IndexOf returns -1 and Substring(0) keeps it empty.
                response = response.Substring(response.IndexOf('>') + 1).TrimStart();
            }   
            return response;
        }
    }
}
