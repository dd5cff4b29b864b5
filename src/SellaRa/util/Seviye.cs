namespace SellaRa.util
{
    public static class Seviye
    {
        // The test level of the student: 3 and 4 year olds take the 4 year tests, the others the 5 year tests.
        public static string TumSeviye()
        {
            // GeciciTestSeviye wins over column 19 of ogrenciSorgusu; with neither set, the 5 year
            // tests apply.
            var seviye = _App.ogrenciSorgusu != null && _App.GeciciTestSeviye == null ? _App.ogrenciSorgusu[19] : _App.GeciciTestSeviye;
            return seviye == "OKUL ÖNCESİ 3 YAŞ" || seviye == "OKUL ÖNCESİ 4 YAŞ" ? "OKUL ÖNCESİ 4 YAŞ" : "OKUL ÖNCESİ 5 YAŞ";
        }
    }
}
