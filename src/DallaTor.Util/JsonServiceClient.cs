/*
 * Builds an SMS request from a caller's SendSingleSms, checks it locally and POSTs it as JSON to
 * the service's "sms/create" endpoint with Basic authentication. The method always returns a
 * SendSingleSmsResponse and does not throw. On success Err is null and the package id is set; on a
 * failed check, an error body or an exception, Err holds a status, a code and a message. Local
 * checks run before any network call, so invalid input never reaches the server.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
namespace DallaTor.Util
{
    public class JsonServiceClient
    {
        public string BaseUri { get; set; }
        /// <summary>
        /// Holds the Base64 text of "username:password", computed once in the constructor and sent
        /// on every request as a Basic Authorization header.
        /// </summary>
        public string authorization { get; set; }
        /// <summary>
        /// Request timeout in milliseconds, which is two minutes.
        /// </summary>
        private int timeOut = 120000;

        public JsonServiceClient(string baseUri, string username, string password)
        {
            BaseUri = baseUri;
            authorization = Convert.ToBase64String(Encoding.GetEncoding("UTF-8").GetBytes(username + ":" + password));
        }

        /// <summary>
        /// Runs the checks in order and returns at the first one that fails with status 400. The
        /// request's Title may be filled in as a side effect.
        /// </summary>
        public SendSingleSmsResponse sendSingleSms(SendSingleSms apiRequest)
        {
            SendSingleSmsResponse apiResponse = new SendSingleSmsResponse();
            apiResponse.Err = new Err();
            if ((apiRequest.Content == null) || (apiRequest.Content.Trim().Equals("")))
            {
                apiResponse.Err.Status = 400;
                apiResponse.Err.Code = "Sms içeriği boş olamaz.";
                apiResponse.Err.Message = "Sms içeriği boş olamaz.";
                return apiResponse;
            }
            else if (apiRequest.Number == 0)
            {
                apiResponse.Err.Status = 400;
                apiResponse.Err.Code = "Bad Request!";
                apiResponse.Err.Message = "Sms göndermek için en az 1 kişi olmalı!";
                return apiResponse;
            }
            else if ((apiRequest.Validity != 0) && ((apiRequest.Validity < 60) || (1440 < apiRequest.Validity)))
            {
                apiResponse.Err.Status = 400;
                apiResponse.Err.Code = "Bad Request!";
                apiResponse.Err.Message = "Validity 60 ile 1440 arasında değerler alabilir";
                return apiResponse;
            }
            if ((apiRequest.Title == null) || apiRequest.Title.Equals(""))
            {
                // A missing title gets the current local time in place of a caller-supplied one.
                // This default skips the 5–50 length check that a caller-supplied title must pass.
                apiRequest.Title = DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
            }
            else if ((apiRequest.Title.Length < 5) || (50 < apiRequest.Title.Length))
            {
                apiResponse.Err.Status = 400;
                apiResponse.Err.Code = "Bad Request!";
                apiResponse.Err.Message = "Title 5 ile 50 karakter arası değerler alabilir";
                return apiResponse;
            }
            string json = "";
            string data = "";
            try
            {
                // A validity of 0 is sent as 60. A sending date is sent as "yyyy-MM-dd HH:mm" only
                // when it is later than DateTime.MinValue, and as null otherwise.
                Sms sms = new Sms
                {
                    content = apiRequest.Content,
                    encoding = apiRequest.Encoding,
                    number = apiRequest.Number,
                    sender = apiRequest.Sender,
                    pushSettings = apiRequest.PushSettings,
                    title = apiRequest.Title,
                    validity = apiRequest.Validity == 0 ? 60 : apiRequest.Validity,
                    commercial = apiRequest.Commercial,
                    type = 1,
                    sendingDate = (apiRequest.SendingDate == null) ? null : (DateTime.MinValue < apiRequest.SendingDate ? ((DateTime)apiRequest.SendingDate).ToString("yyyy-MM-dd HH:mm"):null),
                    sendingType = 0
                };
                json = JsonSerializer.Serialize(sms);
               
                // BaseUri is joined to the path by plain concatenation, so it must end with a
                // slash.
                var webRequest = (HttpWebRequest)WebRequest.Create(BaseUri + "sms/create");
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                webRequest.Headers.Add("Authorization", "Basic " + authorization);
                webRequest.Timeout = timeOut;

                var postData = Encoding.UTF8.GetBytes(json);

                // The body has to be written and the stream closed before GetResponse is called.
                var stream = webRequest.GetRequestStream();

                stream.Write(postData, 0, postData.Length);
                stream.Close();

                using (var sr = ((HttpWebResponse)webRequest.GetResponse()).GetResponseStream())
                {
                    using (var reader = new StreamReader(sr))
                    {
                        data = reader.ReadToEnd();
                    }
                }
                dynamic element = JsonNode.Parse(data);

                // A non-null "data" member marks success. Err is then cleared, so callers can test
                // Err for null to detect a sent message.
                if (element.ContainsKey("data") && element["data"] != null)
                {
                    apiResponse.PakageId = element["data"]["pkgID"];
                    apiResponse.Err = null;
                    return apiResponse;
                }
                else
                {
                    // Otherwise, a body that returned without an HTTP error status is read as an
                    // "err" object with status, code and message.
                    apiResponse.Err.Status = (int)element["err"]["status"];
                    apiResponse.Err.Code = element["err"]["code"];
                    apiResponse.Err.Message = element["err"]["message"];
                }               
               
                return apiResponse;
            }
            catch (WebException ex)
            {
                // A non-success HTTP status lands here, and the service's error body is read from
                // the exception's response.
                try
                {
                    using (var sr = ex.Response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(sr))
                        {
                            data = reader.ReadToEnd();
                        }
                    }
                    dynamic element = JsonNode.Parse(data);
                    // When the code node's runtime type is Int32, only Code and an optional
                    // Message are copied, and Status is left unchanged.
                    if (element["err"]["code"].GetType() == typeof(Int32))
                    {
                        apiResponse.Err.Code = element["err"]["code"];

                        if (element["err"].ContainsKey("message"))
                        {
                            apiResponse.Err.Message = element["err"]["message"];
                            return apiResponse;
                        }
                        return apiResponse;
                    }
                    else
                    {
                        // Takes the HTTP status code, or 500 when there is no HttpWebResponse.
                        apiResponse.Err.Status = (int?)(ex.Response as HttpWebResponse)?.StatusCode ?? 500;
                        apiResponse.Err.Code = element["err"]["code"];
                        apiResponse.Err.Message = element["err"]["message"];
                        return apiResponse;
                    }
                }
                catch (Exception e)
                {
                    // Used when the error body cannot be read or parsed, for example when there is
                    // no response or the body is not JSON. Both Code and Message then carry the
                    // exception text.
                    apiResponse.Err.Status = 500;
                    apiResponse.Err.Code = e.Message;
                    apiResponse.Err.Message = e.Message;
                    return apiResponse;
                }
            }
            catch (Exception e)
            {
                // Covers any other failure, such as a connection error, unparsable success JSON or
                // a missing "err" member.
                apiResponse.Err.Status = 500;
                apiResponse.Err.Code = e.Message;
                apiResponse.Err.Message = e.Message;
                return apiResponse;
            }
        }
    }
}
