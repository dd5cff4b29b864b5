namespace SellaRa
{
    /// <summary>
    /// Device and app details; every query returns a string.
    /// </summary>
    public interface INativeHelper
    {
       
        string GetAppVersion();
        string buildNumber();
        string GetOsVersion();
        string CihazMarka();
        string CihazModel();
       
        /// <summary>
        /// The only settable member; other device details are read-only queries.
        /// </summary>
        string TelefonId { get; set; }
        ///Cihazın şuanki teknik ID bilgisini alır, oluştururken kullanılacak değişken isimlerini verebilirsiniz. Kullanmak isterseniz şuanki değişken ismini gönderebilirsiniz.
        ///<example>Örnek GenerateAppId(usingPhoneId: true, prefix:"Secret_", suffix:"_id")</example>
        string GenerateAppId(bool usingPhoneId = false, string prefix = null, string suffix = null);
        string GetMacAddr();

    }
}
