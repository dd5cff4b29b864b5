-- Stand-in for JaldeNo's server database: every table and column the app's SQL names, and seed data.
CREATE DATABASE IF NOT EXISTS sellara CHARACTER SET utf8mb4 COLLATE utf8mb4_turkish_ci;
CREATE USER IF NOT EXISTS 'sellara'@'127.0.0.1' IDENTIFIED BY 'sellara';
GRANT ALL ON sellara.* TO 'sellara'@'127.0.0.1';
USE sellara;

CREATE TABLE AnonsYonetimOrtakAyar (anahtar VARCHAR(100) PRIMARY KEY, deger VARCHAR(255));
CREATE TABLE smsoperatorleri (operator VARCHAR(50), kullanici VARCHAR(100), parola VARCHAR(100), tanim VARCHAR(50));
CREATE TABLE ilce (ilceid VARCHAR(10) PRIMARY KEY, ilceadi VARCHAR(100), ilceilid VARCHAR(10), ilceiladi VARCHAR(100));
CREATE TABLE musteriler (musteriid INT AUTO_INCREMENT PRIMARY KEY, musteriadi VARCHAR(255), ilceid VARCHAR(10));
CREATE TABLE KarekodMobilTelefonlar (TelefonNo VARCHAR(50));
CREATE TABLE aktivasyon_kodlari (aktivasyonKodu VARCHAR(100), kullaniciEposta VARCHAR(255), mobilId VARCHAR(100));
CREATE TABLE mobil_jaldeno_weblog (telefonno VARCHAR(50), zaman DATETIME, mesaj TEXT);

CREATE TABLE mobilJaldenoIslem (
  id VARCHAR(20) PRIMARY KEY, Telefon VARCHAR(10), Tablet VARCHAR(10), Tv VARCHAR(10), SoruYILI VARCHAR(10),
  Yas34Test VARCHAR(10), Yas56Test VARCHAR(10), Raporlama VARCHAR(10), Test1Kisilik VARCHAR(10), Test2Kisilik VARCHAR(10),
  GirisReklam VARCHAR(10), OdulluReklam VARCHAR(10), GecisReklam VARCHAR(10), BannerReklam VARCHAR(10),
  BedavaTestAdet INT, PromosyonSistemi VARCHAR(10), logAktif INT, LogTelefonNo VARCHAR(50), sms VARCHAR(50));

CREATE TABLE mobil_jaldeno_ogrenci (
  ogrenciid INT AUTO_INCREMENT PRIMARY KEY, kurumid INT DEFAULT 0, ogretmenid INT DEFAULT 0, telefonid BIGINT DEFAULT 0,
  ogrencikodu VARCHAR(50), ogrencikullaniciadi VARCHAR(100), eposta VARCHAR(255), ogrenciparola VARCHAR(100),
  il VARCHAR(100), ilce VARCHAR(100), kurumadi VARCHAR(255), ogretmenadisoyadi VARCHAR(255), sinifi VARCHAR(50),
  ogrenciadisoyadi VARCHAR(255), cinsiyet VARCHAR(20), ogrenciseviye VARCHAR(100), cevapsuresi INT DEFAULT 30,
  veliadisoyadi VARCHAR(255), velitelefonno VARCHAR(50), testseviye VARCHAR(100), sonyapilantest VARCHAR(255),
  yapilantestadedi INT DEFAULT 0, onay VARCHAR(10), lisansdurumu VARCHAR(100) DEFAULT 'yok', lisanslanmatarihi DATETIME,
  reklam VARCHAR(10) DEFAULT 'var', toplamaltin INT DEFAULT 0, hatakontrolonay VARCHAR(10) DEFAULT 'yok',
  hatakontroldurum VARCHAR(10) DEFAULT 'aktif',
  dogrucevap INT DEFAULT 0, yanliscevap INT DEFAULT 0, boscevap INT DEFAULT 0, toplamcevapsuresi VARCHAR(50) DEFAULT '0',
  ortalamacevapsuresi VARCHAR(50) DEFAULT '0', sonuygulamagiristarihi DATETIME, olusturmatarihi DATETIME,
  smsdogrulamatarihi VARCHAR(50), OSVersion VARCHAR(50), APPVersion VARCHAR(50), mobilkalanbosalan VARCHAR(50),
  Platform VARCHAR(50), CihazTipi VARCHAR(50), Marka VARCHAR(100), Model VARCHAR(100), hata TEXT,
  lisansiptaldurumu VARCHAR(10), token VARCHAR(255));

CREATE TABLE mobil_jaldeno_test_rapor (
  id INT AUTO_INCREMENT PRIMARY KEY, kurumid INT, ogretmenid INT, ogrenciid INT, testno VARCHAR(50), testtarihi DATETIME,
  testadi VARCHAR(255), testseviye VARCHAR(100), testtekitoplamsoru INT, cevaplanansorusayisi INT, dogrucevap INT,
  yanliscevap INT, boscevap INT, cevaplarintoplamsuresi VARCHAR(50), ortalamacevapsuresi VARCHAR(50),
  kazanilanaltin INT, ekstraodul INT, testtipi VARCHAR(50), aktarim VARCHAR(10));

CREATE TABLE mobil_jaldeno_dogrulama (
  id INT AUTO_INCREMENT PRIMARY KEY, zaman DATETIME, telefon VARCHAR(50), eposta VARCHAR(255), kod VARCHAR(20),
  aciklama VARCHAR(100), dogrulamayapildimi VARCHAR(10), koddogrulayan VARCHAR(50), dogrulamazamani DATETIME);

CREATE TABLE TableTest (TESTNO VARCHAR(20) PRIMARY KEY, TESTADI VARCHAR(255), HAZIRLAYAN VARCHAR(100), SEVIYE VARCHAR(100), DERS VARCHAR(100), Onay VARCHAR(10));
CREATE TABLE TableSoru (
  SORUNO VARCHAR(20) PRIMARY KEY, SEVIYE VARCHAR(100), DERS VARCHAR(100), UNITE VARCHAR(100), DOGRUSIK VARCHAR(5),
  ASecenek VARCHAR(50), BSecenek VARCHAR(50), CSecenek VARCHAR(50), SecenekKoordinat VARCHAR(10), Onay VARCHAR(10),
  GorselHatasi VARCHAR(10), SesHatasi VARCHAR(10));
CREATE TABLE TableTestSoru (TESTNO VARCHAR(20), SORUNO VARCHAR(20), TESTSIRANO INT, Onay VARCHAR(10));

INSERT INTO AnonsYonetimOrtakAyar VALUES ('JaldenoAndroidSunucuAktif', '1');
INSERT INTO smsoperatorleri VALUES ('kobikom', 'kobikom_kullanici', 'kobikom_parola', 'sms'), ('evyapan', 'evyapan_kullanici', 'evyapan_parola', 'sms');
INSERT INTO mobilJaldenoIslem VALUES ('Android', 'var', 'var', 'yok', '2021', 'var', 'var', 'var', 'var', 'yok', 'var', 'var', 'var', 'var', 15, 'var', 0, '', 'kobikom');

INSERT INTO ilce VALUES ('3401', 'Kadıköy', '34', 'İstanbul'), ('3402', 'Üsküdar', '34', 'İstanbul'),
  ('0601', 'Çankaya', '06', 'Ankara'), ('0602', 'Keçiören', '06', 'Ankara'), ('3501', 'Konak', '35', 'İzmir');
INSERT INTO musteriler (musteriadi, ilceid) VALUES ('Papatya Anaokulu', '3401'), ('Gökkuşağı Anaokulu', '3401'),
  ('Martı Anaokulu', '3402'), ('Lale Anaokulu', '0601'), ('Kardelen Anaokulu', '0602'), ('Deniz Anaokulu', '3501');

INSERT INTO TableTest VALUES ('401', 'Renkleri Tanıyalım', 'JaldeNo', 'OKUL ÖNCESİ 4 YAŞ', 'RENKLER', 'var'),
  ('402', 'Hayvanları Tanıyalım', 'JaldeNo', 'OKUL ÖNCESİ 4 YAŞ', 'HAYVANLAR', 'var'),
  ('501', 'Sayıları Tanıyalım', 'JaldeNo', 'OKUL ÖNCESİ 5 YAŞ', 'SAYILAR', 'var'),
  ('502', 'Şekilleri Tanıyalım', 'JaldeNo', 'OKUL ÖNCESİ 5 YAŞ', 'ŞEKİLLER', 'var');
INSERT INTO TableSoru VALUES
  ('4011', 'OKUL ÖNCESİ 4 YAŞ', 'RENKLER', 'Ana Renkler', 'A', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('4012', 'OKUL ÖNCESİ 4 YAŞ', 'RENKLER', 'Ana Renkler', 'B', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('4013', 'OKUL ÖNCESİ 4 YAŞ', 'RENKLER', 'Ara Renkler', 'C', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('4021', 'OKUL ÖNCESİ 4 YAŞ', 'HAYVANLAR', 'Evcil Hayvanlar', 'A', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('4022', 'OKUL ÖNCESİ 4 YAŞ', 'HAYVANLAR', 'Evcil Hayvanlar', 'C', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('4023', 'OKUL ÖNCESİ 4 YAŞ', 'HAYVANLAR', 'Vahşi Hayvanlar', 'B', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5011', 'OKUL ÖNCESİ 5 YAŞ', 'SAYILAR', 'Sayma', 'A', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5012', 'OKUL ÖNCESİ 5 YAŞ', 'SAYILAR', 'Sayma', 'B', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5013', 'OKUL ÖNCESİ 5 YAŞ', 'SAYILAR', 'Toplama', 'C', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5021', 'OKUL ÖNCESİ 5 YAŞ', 'ŞEKİLLER', 'Temel Şekiller', 'B', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5022', 'OKUL ÖNCESİ 5 YAŞ', 'ŞEKİLLER', 'Temel Şekiller', 'A', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL),
  ('5023', 'OKUL ÖNCESİ 5 YAŞ', 'ŞEKİLLER', 'Örüntüler', 'C', '50,300,100,400', '400,300,100,400', '750,300,100,400', 'var', 'var', NULL, NULL);
INSERT INTO TableTestSoru VALUES ('401', '4011', 1, 'var'), ('401', '4012', 2, 'var'), ('401', '4013', 3, 'var'),
  ('402', '4021', 1, 'var'), ('402', '4022', 2, 'var'), ('402', '4023', 3, 'var'),
  ('501', '5011', 1, 'var'), ('501', '5012', 2, 'var'), ('501', '5013', 3, 'var'),
  ('502', '5021', 1, 'var'), ('502', '5022', 2, 'var'), ('502', '5023', 3, 'var');

-- Registered, unlicensed students to log in with (user name / password): ali / ali123; ayse / ayse123 may report
-- question errors; mert / mert123 has used up the free tests; ece / ece123, can / can123 and selin / selin123 as well.
INSERT INTO mobil_jaldeno_ogrenci (ogrencikullaniciadi, eposta, ogrenciparola, il, ilce, kurumadi, ogrenciadisoyadi, cinsiyet,
  ogrenciseviye, cevapsuresi, veliadisoyadi, velitelefonno, testseviye, yapilantestadedi, onay, lisansdurumu, toplamaltin,
  hatakontrolonay, hatakontroldurum, olusturmatarihi) VALUES
  ('ali', 'ali.veli@posta.example', 'ali123', 'İstanbul', 'Kadıköy', 'Papatya Anaokulu', 'Ali Yılmaz', 'ERKEK',
   'OKUL ÖNCESİ 5 YAŞ', 30, 'Veli Yılmaz', '5551112233', 'OKUL ÖNCESİ 5 YAŞ', 0, 'var', 'yok', 15, 'yok', 'aktif', NOW()),
  ('ayse', 'ayse.veli@posta.example', 'ayse123', 'Ankara', 'Çankaya', 'Lale Anaokulu', 'Ayşe Demir', 'KIZ',
   'OKUL ÖNCESİ 4 YAŞ', 30, 'Fatma Demir', '5552223344', 'OKUL ÖNCESİ 4 YAŞ', 0, 'var', 'yok', 15, 'var', 'aktif', NOW()),
  ('mert', 'mert.veli@posta.example', 'mert123', 'İzmir', 'Konak', 'Deniz Anaokulu', 'Mert Kaya', 'ERKEK',
   'OKUL ÖNCESİ 5 YAŞ', 30, 'Can Kaya', '5553334455', 'OKUL ÖNCESİ 5 YAŞ', 16, 'var', 'yok', 40, 'yok', 'aktif', NOW()),
  ('ece', 'ece.veli@posta.example', 'ece123', 'İstanbul', 'Üsküdar', 'Martı Anaokulu', 'Ece Şahin', 'KIZ',
   'OKUL ÖNCESİ 4 YAŞ', 30, 'Zehra Şahin', '5554445566', 'OKUL ÖNCESİ 4 YAŞ', 0, 'var', 'yok', 15, 'yok', 'aktif', NOW()),
  ('can', 'can.veli@posta.example', 'can123', 'Ankara', 'Keçiören', 'Kardelen Anaokulu', 'Can Öztürk', 'ERKEK',
   'OKUL ÖNCESİ 5 YAŞ', 30, 'Murat Öztürk', '5556667788', 'OKUL ÖNCESİ 5 YAŞ', 0, 'var', 'yok', 15, 'yok', 'aktif', NOW()),
  ('selin', 'selin.veli@posta.example', 'selin123', 'İstanbul', 'Kadıköy', 'Gökkuşağı Anaokulu', 'Selin Aydın', 'KIZ',
   'OKUL ÖNCESİ 4 YAŞ', 30, 'Elif Aydın', '5557778899', 'OKUL ÖNCESİ 4 YAŞ', 0, 'var', 'yok', 15, 'yok', 'aktif', NOW());
