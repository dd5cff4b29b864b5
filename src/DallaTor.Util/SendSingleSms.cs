/*
 * Data shapes for sending one SMS through Messenger. SMS.Gonder fills a SendSingleSms with the
 * number's digits, the text, the title (also used as sender) and Encoding 1, and gets back a
 * SendSingleSmsResponse. Its Err holds a status, code and message beside the package id. Sms has
 * the same fields in lower camel case, plus type and sendingType, with the date as a string.
 */
using System;

namespace DallaTor.Util
{
    public class SendSingleSms
    {
        public string Content { get; set; }
        public int Encoding { get; set; }
        public long Number { get; set; }
        public string Sender { get; set; }
        public string PushSettings { get; set; }
        public string Title { get; set; }
        public int Validity { get; set; }
        public bool Commercial { get; set; }
        public DateTime? SendingDate { get; set; }
    }

    public class SendSingleSmsResponse
    {
        public Err Err { get; set; }
        public object PakageId { get; set; }
    }

    public class Err
    {
        public int Status { get; set; }
        public object Code { get; set; }
        public object Message { get; set; }
    }

    public class Sms
    {
        public string content { get; set; }
        public int encoding { get; set; }
        public long number { get; set; }
        public string sender { get; set; }
        public string pushSettings { get; set; }
        public string title { get; set; }
        public int validity { get; set; }
        public bool commercial { get; set; }
        public int type { get; set; }
        public string sendingDate { get; set; }
        public int sendingType { get; set; }
    }
}
