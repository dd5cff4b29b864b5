/*
 * Wraps a JsonServiceClient built from a host and credentials, and passes single-SMS requests to
 * it.
 */
using System;

namespace DallaTor.Util
{
    public class Messenger
    {
        private readonly JsonServiceClient _client;

        public Messenger(string host, string username, string password, string port = "9587")
        {
            _client = new JsonServiceClient("http://" + host + ":9587/", username, password);
            // Only "9588" switches to HTTPS on that port; any other port value keeps plain HTTP on
            // 9587.
            if (port.Equals("9588"))
            {
                _client = new JsonServiceClient("https://" + host + ":9588/", username, password);
            }
        }

        public SendSingleSmsResponse SendSingleSms(SendSingleSms request)
        {
            return _client.sendSingleSms(request);
        }
    }
}
