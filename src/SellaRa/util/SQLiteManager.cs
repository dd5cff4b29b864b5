/*
 * Opens the local SQLite database and serves typed queries on it. The constructor puts the
 * connection in the static _sqlconnection, which OgrenciKaydet and OgrenciGuncelle use directly.
 * An instance must therefore be built before they run, and each new instance replaces the
 * connection for all callers. Table creation is waited on, so the tables exist once the
 * constructor returns.
 */
using SellaRa.Model;
using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SellaRa.util
{
    public class SQLiteManager
    {
        public static SQLiteAsyncConnection _sqlconnection;

        public SQLiteManager(string yol)
        {
            _sqlconnection = new SQLiteAsyncConnection(yol);
            // Creates missing tables and adds missing columns, keeping stored rows.
            _sqlconnection.CreateTablesAsync<KullaniciModel_, TestModel_, SoruModel_, MobilModel_>().Wait();
        }

        public Task<List<KullaniciModel_>> AktifKullaniciBilgisi() => _sqlconnection.Table<KullaniciModel_>().Where(k => k.Aktif == "1").ToListAsync();
        public Task<List<KullaniciModel_>> TopluKullaniciBilgisi() => _sqlconnection.Table<KullaniciModel_>().ToListAsync();
        public Task<List<KullaniciModel_>> KullaniciAdindanKullaniciBilgisi(string kullaniciAdi) => _sqlconnection.Table<KullaniciModel_>().Where(k => k.KullaniciAdi == kullaniciAdi).ToListAsync();
        /// <summary>
        /// Finds the row by its Id and returns how many rows changed.
        /// </summary>
        public Task<int> UpdateKullaniciModel(KullaniciModel_ kullanici) => _sqlconnection.UpdateAsync(kullanici);
        public Task<List<TestModel_>> OgrenciTumTestler(string kullaniciAdi) => _sqlconnection.Table<TestModel_>().Where(t => t.KullaniciAdi == kullaniciAdi).ToListAsync();
        public Task<List<SoruModel_>> GetAllSorular() => _sqlconnection.Table<SoruModel_>().ToListAsync();
        public Task<int> InsertSoruModel(SoruModel_ soru) => _sqlconnection.InsertAsync(soru);
        public Task<int> InsertTestModel(TestModel_ test) => _sqlconnection.InsertAsync(test);
        public Task<int> InsertMobilModel(MobilModel_ mobil) => _sqlconnection.InsertAsync(mobil);
        public Task<List<MobilModel_>> MobilBilgisi() => _sqlconnection.Table<MobilModel_>().ToListAsync();
        /// <summary>
        /// Empties the whole table, for every user.
        /// </summary>
        public Task<int> DeleteTestModel() => _sqlconnection.DeleteAllAsync<TestModel_>();
        public Task<int> DeleteSoruModel() => _sqlconnection.DeleteAllAsync<SoruModel_>();
    }
}
