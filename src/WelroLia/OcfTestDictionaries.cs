/*
 * Holds fixed, localized display names for a set of diagnostic tests, one public static dictionary
 * per test, each keyed by a full culture name such as "en-US" or "zh-TW". All ten dictionaries
 * carry the same 35 culture keys, so a name found for a culture in one is found for that culture
 * in every other. The fields are filled by collection initializers when the class is first
 * touched, in the order they are written. Nothing here picks a culture, falls back or normalizes
 * keys; callers look up the exact name themselves.
 */
using System;
using System.Collections.Generic;

namespace WelroLia
{
    public static class OcfTestDictionaries
    {
        /// <summary>
        /// Maps each of the 35 culture names to the battery test's display name. Keys use the
        /// default case-sensitive ordinal comparer, so "en-US" matches but "en-us", "en" or "en-GB"
        /// do not; the indexer throws KeyNotFoundException on a miss, while TryGetValue returns
        /// false. The field is public and not readonly, so any code can replace the dictionary or
        /// edit entries, and those edits are seen by every later reader. The he-IL and lv-LV values
        /// hold the English name followed by a translation in parentheses.
        /// </summary>
        public static Dictionary<string, string> batteryToolName = new Dictionary<string, string>()
        {
            {"ar-SA","فحص البطارية" },
            {"bg-BG","Проверка на батерията" },
            {"cs-CZ","Kontrola baterie" },
            {"da-DK","Batterikontrol" },
            {"de-DE","Akku-Test" },
            {"el-GR","Έλεγχος μπαταρίας" },
            {"en-US","Battery Check" },
            {"es-ES","Verificación de la batería" },
            {"et-EE","Akukontroll" },
            {"fi-FI","Akun tarkistus" },
            {"fr-FR","Contrôle de la batterie" },
            {"he-IL","Battery Check (בדיקת הסוללה)" },
            {"hr-HR","Provjera baterije" },
            {"hu-HU","Akkumulátor-ellenőrzés" },
            {"it-IT","Controllo batteria" },
            {"ja-JP","バッテリ チェック" },
            {"ko-KR","배터리 확인" },
            {"lt-LT","Akumuliatoriaus patikrinimas" },
            {"lv-LV","Battery Check (Akumulatora pārbaude)" },
            {"nl-NL","Accucontrole" },
            {"nb-NO","Batterisjekk" },
            {"pl-PL","Sprawdzanie baterii" },
            {"pt-BR","Verificação da bateria" },
            {"pt-PT","Verificação de Bateria" },
            {"ro-RO","Verificare acumulator" },
            {"ru-RU","Проверка батареи" },
            {"sk-SK","Kontrola batérie" },
            {"sl-SI","Preverjanje akumulatorja" },
            {"sr-BA","Provera baterije" },
            {"sv-SE","Batterikontroll" },
            {"th-TH","การตรวจสอบแบตเตอรี่" },
            {"tr-TR","Pil Denetimi" },
            {"uk-UA","Перевірка батареї" },
            {"zh-CN","电池检查" },
            {"zh-TW","電池檢查" }
        };

        /// <summary>
        /// Maps each culture name to the short drive self-test's display name. The collection
        /// initializer calls Add for every pair, so a repeated key would throw ArgumentException
        /// while the class is initializing; that surfaces as a TypeInitializationException on first
        /// access to any field of the class, not only this one. Several values, such as he-IL,
        /// ko-KR, lv-LV and sr-BA, keep "Self-Test" in Latin letters inside the translated text.
        /// </summary>
        public static Dictionary<string, string> shortDstToolName = new Dictionary<string, string>()
        {
            {"ar-SA","الاختبار الذاتي القصير لمحرك الأقراص" },
            {"bg-BG","Кратък автотест на дисковото устройство" },
            {"cs-CZ","Krátká samočinná kontrola jednotky" },
            {"da-DK","Kort selvtest af drev" },
            {"de-DE","Kurzer Self-Test für Laufwerke" },
            {"el-GR","Σύντομος αυτόματος έλεγχος μονάδας δίσκου" },
            {"en-US","Short Drive Self-Test" },
            {"es-ES","Autocomprobación corta de la unidad" },
            {"et-EE","Draivi lühike enesetest" },
            {"fi-FI","Lyhyt DST-tarkistus" },
            {"fr-FR","Auto-contrôle court du lecteur" },
            {"he-IL","בדיקת Self-Test קצרה של הכונן הקשי" },
            {"hr-HR","Kratka automatska provjera" },
            {"hu-HU","A meghajtó rövid öntesztje" },
            {"it-IT","Controllo Self-Test rapido" },
            {"ja-JP","ショート ドライブ セルフテスト" },
            {"ko-KR","단기 드라이브 Self-Test" },
            {"lt-LT","Trumpa automatinė disko patikra" },
            {"lv-LV","Cietā diska īsā Self-Test pārbaude" },
            {"nl-NL","Korte schijfzelftest" },
            {"nb-NO","Kort selvtest av stasjon" },
            {"pl-PL","Krótki autotest napędu" },
            {"pt-BR","Autoverificação breve" },
            {"pt-PT","Teste Automático Rápido de Disco Rígido" },
            {"ro-RO","Test automat scurt pentru unitate" },
            {"ru-RU","Быстрая самопроверка диска" },
            {"sk-SK","Krátky autodiagnostický test disku" },
            {"sl-SI","Kratki samopreizkus pogona" },
            {"sr-BA","Kratka Self-Test provera disk jedinice" },
            {"sv-SE","Kort enhetssjälvkontroll" },
            {"th-TH","การทดสอบไดรฟ์แบบสั้นด้วยตัวเอง" },
            {"tr-TR","Sürücünün Kısa Kendi Kendine Testi" },
            {"uk-UA","Швидка самоперевірка диска" },
            {"zh-CN","驱动器短自检" },
            {"zh-TW","短磁碟機自我測試" }
        };

        /// <summary>
        /// Maps each culture name to the fast video-memory check's display name. A caller that
        /// builds its key from CultureInfo.Name gets the "language-REGION" form these keys use,
        /// whereas a neutral culture such as "fr" yields a name with no region and finds no entry.
        /// The sr-BA value is written in Latin script, so a Cyrillic Serbian culture name gets no
        /// match here.
        /// </summary>
        public static Dictionary<string, string> videoMemoryFastCheckDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","فحص ذاكرة الفيديو السريع" },
            {"bg-BG","Скоростна проверка на видеопаметта" },
            {"cs-CZ","Rychlá kontrola videopaměti" },
            {"da-DK","Meget hurtig videohukommelsestest" },
            {"de-DE","Express-Grafikpeicherprüfung" },
            {"el-GR","Γρήγορος έλεγχος μνήμης βίντεο" },
            {"en-US","Video Memory Fast Check" },
            {"es-ES","Verificación rápida de la memoria de video" },
            {"et-EE","Videomälu välkkontroll" },
            {"fi-FI","Videomuistin nopea tarkistus" },
            {"fr-FR","Vérification rapide de la mémoire vidéo" },
            {"he-IL","בדיקת זיכרון וידאו מהירה" },
            {"hr-HR","Brza provjera videomemorije" },
            {"hu-HU","Videomemória villámellenőrzése" },
            {"it-IT","Controllo rapido della memoria video" },
            {"ja-JP","ビデオ メモリ高速チェック" },
            {"ko-KR","비디오 메모리 빠른 검사" },
            {"lt-LT","Spartus vaizdo atminties patikrinimas" },
            {"lv-LV","Video atmiņas paātrinātā pārbaude" },
            {"nl-NL","Snelle test van het videogeheugen" },
            {"nb-NO","Rask videominnetest" },
            {"pl-PL","Przyspieszona kontrola pamięci wideo" },
            {"pt-BR","Verificação rápida da memória de vídeo" },
            {"pt-PT","Verificação Muito Rápida de Memória de Vídeo" },
            {"ro-RO","Verificare rapidă memorie video" },
            {"ru-RU","Мгновенная проверка видеопамяти" },
            {"sk-SK","Rýchly test videopamäte" },
            {"sl-SI","Hitro preverjanje videopomnilnika" },
            {"sr-BA","Brza provera video memorije" },
            {"sv-SE","Minnesblixtkontroll för video" },
            {"th-TH","การตรวจสอบหน่วยความจำของวิดีโอแบบเร็ว" },
            {"tr-TR","Hızlı Video Belleği Denetimi" },
            {"uk-UA","Прискорена перевірка відеопам’яті" },
            {"zh-CN","视频内存快速检查" },
            {"zh-TW","視訊記憶體快速檢查" }
        }; 
        
        /// <summary>
        /// Maps each culture name to the extended video-memory check's display name. Portuguese has
        /// two separate entries, pt-BR and pt-PT, with different wording, so the region part of the
        /// key picks which text is shown. Norwegian appears only under nb-NO; a lookup with "no-NO"
        /// or "nn-NO" finds nothing.
        /// </summary>
        public static Dictionary<string, string> videoExtendedMemoryCheckDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","الفحص الموسع لذاكرة الفيديو" },
            {"bg-BG","Проверка на разширената памет за видео" },
            {"cs-CZ","Kontrola rozšířené videopaměti" },
            {"da-DK","Udvidet videohukommelsestest" },
            {"de-DE","Erweiterter Grafikspeichertest" },
            {"el-GR","Έλεγχος μνήμης επέκτασης βίντεο" },
            {"en-US","Video Extended Memory Check" },
            {"es-ES","Verificación extendida de la memoria de video" },
            {"et-EE","Videomälu pikk test" },
            {"fi-FI","Laajennetun videomuistin tarkistus" },
            {"fr-FR","Contrôle de la mémoire vidéo étendue" },
            {"he-IL","בדיקת זיכרון וידאו מורחבת" },
            {"hr-HR","Proširena provjera videomemorije" },
            {"hu-HU","Bővített videomemória ellenőrzése" },
            {"it-IT","Controllo esteso memoria video" },
            {"ja-JP","ビデオ拡張メモリ チェック" },
            {"ko-KR","비디오 확장 메모리 검사" },
            {"lt-LT","Vaizdo išplėstinės atminties patikra" },
            {"lv-LV","Paplašinātās videoatmiņas pārbaude" },
            {"nl-NL","Uitgebreide videogeheugencontrole" },
            {"nb-NO","Grafikkminnesjekk" },
            {"pl-PL","Test rozszerzonej pamięci wideo" },
            {"pt-BR","Verificação da memória de vídeo estendida" },
            {"pt-PT","Teste de Memória Expandida de Vídeo" },
            {"ro-RO","Verificare memorie video extinsă" },
            {"ru-RU","Расширенная проверка видеопамяти" },
            {"sk-SK","Kontrola rozšírenej videopamäte" },
            {"sl-SI","Obsežno preverjanje videopomnilnika" },
            {"sr-BA","Provera proširene video memorije" },
            {"sv-SE","Utökat videominnestest" },
            {"th-TH","ตรวจสอบหน่วยความจำวิดีโอแบบขยาย" },
            {"tr-TR","Genişletilmiş Video Belleği Denetimi" },
            {"uk-UA","Розширена перевірка відеопам’яті" },
            {"zh-CN","扩展显存检查" },
            {"zh-TW","視訊延伸記憶體檢查" }
        }; 
        
        /// <summary>
        /// Maps each culture name to the CPU stress test's display name. Dictionary enumeration
        /// order is not promised to match the order written here, so code that lists cultures by
        /// iterating this field should not rely on the alphabetical layout. The dictionary is not
        /// safe for writes from more than one thread at once; concurrent reads with no writer are
        /// fine.
        /// </summary>
        public static Dictionary<string, string> cpuStressComponentTestDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","اختبار إجهاد المعالج" },
            {"bg-BG","Стрес тест на процесора" },
            {"cs-CZ","Zátěžový test procesoru" },
            {"da-DK","Test af CPU-stress" },
            {"de-DE","CPU-Stresstest" },
            {"el-GR","Έλεγχος καταπόνησης επεξεργαστή" },
            {"en-US","CPU Stress Test" },
            {"es-ES","Prueba de esfuerzo de la CPU" },
            {"et-EE","Protsessori koormustest" },
            {"fi-FI","Keskusyksikön stressitesti" },
            {"fr-FR","Test de résistance de la CPU" },
            {"he-IL","בדיקת מאמץ CPU" },
            {"hr-HR","Testiranje opterećenosti procesora" },
            {"hu-HU","CPU-stresszteszt" },
            {"it-IT","Stress test della CPU" },
            {"ja-JP","CPUストレス テスト" },
            {"ko-KR","CPU 스트레스 테스트" },
            {"lt-LT","CPU apkrovimo patikra" },
            {"lv-LV","CPU stresa tests" },
            {"nl-NL","CPU-stresstest" },
            {"nb-NO","Stresstest for prosessor" },
            {"pl-PL","Test obciążeniowy procesora CPU" },
            {"pt-BR","Teste de estresse da CPU" },
            {"pt-PT","Teste de Esforço do CPU" },
            {"ro-RO","Test de stres CPU" },
            {"ru-RU","Стресс-тест ЦПУ" },
            {"sk-SK","Záťažový test procesora" },
            {"sl-SI","Obremenitveni preizkus CPE-ja" },
            {"sr-BA","Testiranje opterećenja procesora" },
            {"sv-SE","CPU-belastningstest" },
            {"th-TH","การทดสอบประสิทธิภาพหน่วยประมวลผล" },
            {"tr-TR","CPU Stres Testi" },
            {"uk-UA","Стрес-тест ЦП" },
            {"zh-CN","CPU 压力测试" },
            {"zh-TW","CPU 壓力測試" }
        };

        /// <summary>
        /// Maps each culture name to the fast CPU stress test's display name. The values share
        /// wording with the CPU stress test entries in most cultures but are stored separately, so
        /// changing a term in one dictionary leaves the other as it is. Keys are the same 35
        /// culture names as every other dictionary here.
        /// </summary>
        public static Dictionary<string, string> cpuStressComponentTestFastDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","اختبار سريع لإجهاد وحدة المعالجة المركزية" },
            {"bg-BG","Бърз стрес тест на процесора" },
            {"cs-CZ","Rychlý zátěžový test procesoru" },
            {"da-DK","Hurtig test af CPU-belastning" },
            {"de-DE","Schneller CPU-Stresstest" },
            {"el-GR","Γρήγορη δοκιμή καταπόνησης επεξεργαστή" },
            {"en-US","Fast CPU Stress Test" },
            {"es-ES","Prueba de esfuerzo rápida de la CPU" },
            {"et-EE","Protsessori kiire koormustest" },
            {"fi-FI","Nopea suorittimen kuormitustesti" },
            {"fr-FR","Test rapide de résistance de la CPU" },
            {"he-IL","בדיקת מאמץ מהירה של CPU" },
            {"hr-HR","Brzo testiranje opterećenosti procesora" },
            {"hu-HU","Gyors CPU-stresszteszt" },
            {"it-IT","Stress test veloce della CPU" },
            {"ja-JP","高速CPUストレス テスト" },
            {"ko-KR","빠른 CPU 스트레스 테스트" },
            {"lt-LT","Sparti CPU apkrovimo patikra" },
            {"lv-LV","CPU stresa testam" },
            {"nl-NL","Snelle CPU-stresstest" },
            {"nb-NO","Rask stresstest for prosessor" },
            {"pl-PL","Szybki test obciążeniowy procesora CPU" },
            {"pt-BR","Teste rápido de estresse da CPU" },
            {"pt-PT","Teste de Esforço Rápido do CPU" },
            {"ro-RO","Test rapid solicitare CPU" },
            {"ru-RU","Быстрый стресс-тест ЦП" },
            {"sk-SK","Rýchly záťažový test procesora" },
            {"sl-SI","Hitri obremenitveni preizkus CPE-ja" },
            {"sr-BA","Brzo testiranje opterećenja procesora" },
            {"sv-SE","Snabbt CPU-belastningstest" },
            {"th-TH","การทดสอบประสิทธิภาพหน่วยประมวลผลอย่างรวดเร็ว" },
            {"tr-TR","Hızlı CPU Stres Testi" },
            {"uk-UA","Швидкий стрес-тест ЦП" },
            {"zh-CN","快速 CPU 压力测试" },
            {"zh-TW","快速 CPU 壓力測試" }
        };

        /// <summary>
        /// Maps each culture name to the disk read verification test's display name. The cs-CZ
        /// value contains a non-breaking space (U+00A0) between "z" and "disku", so comparing it
        /// with text that uses an ordinary space at that point gives no match, and line wrapping
        /// will not split the text there.
        /// </summary>
        public static Dictionary<string, string> diskReadVerifyDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","التحقق من قراءة القرص" },
            {"bg-BG","Проверка на четенето на диска" },
            {"cs-CZ","Test kontroly čtení z\u00A0disku" },
            {"da-DK","Disklæsningskontrol" },
            {"de-DE","Test zur Überprüfung von Datenträger-Lesevorgängen" },
            {"el-GR","Επαλήθευση ανάγνωσης δίσκου" },
            {"en-US","Disk Read Verify" },
            {"es-ES","Verificación de lectura del disco" },
            {"et-EE","Ketta lugemiskontroll" },
            {"fi-FI","Levyn lukutesti" },
            {"fr-FR","Contrôle de lecture du disque" },
            {"he-IL","אימות קריאת דיסק" },
            {"hr-HR","Provjera čitanja diska" },
            {"hu-HU","Lemezolvasás ellenőrzése" },
            {"it-IT","Test di verifica lettura disco" },
            {"ja-JP","ディスク読み取り確認" },
            {"ko-KR","디스크 읽기 확인" },
            {"lt-LT","Disko skaitymo patikra" },
            {"lv-LV","Diska lasāmības tests" },
            {"nl-NL","Verificatie schijf lezen" },
            {"nb-NO","Disklesingstest" },
            {"pl-PL","Weryfikacja odczytu dysku" },
            {"pt-BR","Verificação de leitura de disco" },
            {"pt-PT","Verificação de Leitura de Disco Rígido" },
            {"ro-RO","Verificare citire disc" },
            {"ru-RU","Проверка диска на ошибки" },
            {"sk-SK","Overenie čítania z disku" },
            {"sl-SI","Preverjanje branja diska" },
            {"sr-BA","Provera čitanja sa diska" },
            {"sv-SE","Diskläsningstest" },
            {"th-TH","การตรวจสอบการอ่านดิสก์" },
            {"tr-TR","Disk Okuma Doğrulaması" },
            {"uk-UA","Перевірка диска на помилки" },
            {"zh-CN","磁盘读取验证" },
            {"zh-TW","磁碟讀取驗證" }
        };

        /// <summary>
        /// Maps each culture name to the IRQ test's display name. Nearly every value keeps the
        /// Latin abbreviation "IRQ" inside the translated text, so searching these values for "IRQ"
        /// finds all entries but th-TH only with the Thai prefix attached; ru-RU and uk-UA put it
        /// inside longer phrases.
        /// </summary>
        public static Dictionary<string, string> irqTestDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","اختبار IRQ" },
            {"bg-BG","Тест на IRQ" },
            {"cs-CZ","Test IRQ" },
            {"da-DK","IRQ-test" },
            {"de-DE","IRQ-Test" },
            {"el-GR","Έλεγχος IRQ" },
            {"en-US","IRQ Test" },
            {"es-ES","Prueba de IRQ" },
            {"et-EE","IRQ test" },
            {"fi-FI","IRQ-testi" },
            {"fr-FR","Test IRQ" },
            {"he-IL","בדיקת IRQ" },
            {"hr-HR","Provjera IRQ-a" },
            {"hu-HU","IRQ-teszt" },
            {"it-IT","Test IRQ" },
            {"ja-JP","IRQテスト" },
            {"ko-KR","IRQ 테스트" },
            {"lt-LT","IRQ patikra" },
            {"lv-LV","IRQ tests" },
            {"nl-NL","IRQ-test" },
            {"nb-NO","IRQ-test" },
            {"pl-PL","Test IRQ" },
            {"pt-BR","Teste de IRQ" },
            {"pt-PT","Teste IRQ" },
            {"ro-RO","Test IRQ" },
            {"ru-RU","Тестирование прерываний (IRQ)" },
            {"sk-SK","Test IRQ" },
            {"sl-SI","Preizkus IRQ" },
            {"sr-BA","IRQ test" },
            {"sv-SE","IRQ-test" },
            {"th-TH","การทดสอบ IRQ" },
            {"tr-TR","IRQ Testi" },
            {"uk-UA","Тестування запитів на переривання IRQ" },
            {"zh-CN","IRQ 测试" },
            {"zh-TW","IRQ 測試" }
        };
        /// <summary>
        /// Maps each culture name to the ROM test's display name. Unlike most other entries here,
        /// the ru-RU, uk-UA, et-EE and th-TH values use a local term rather than the Latin "ROM",
        /// so searching the values for "ROM" misses those cultures.
        /// </summary>
        public static Dictionary<string, string> romTestDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","اختبار ROM" },
            {"bg-BG","Тест на ROM" },
            {"cs-CZ","Test paměti ROM" },
            {"da-DK","ROM-test" },
            {"de-DE","ROM-Test" },
            {"el-GR","Έλεγχος μνήμης ROM" },
            {"en-US","ROM Test" },
            {"es-ES","Prueba de ROM" },
            {"et-EE","Püsimälu test" },
            {"fi-FI","ROM-testi" },
            {"fr-FR","Test ROM" },
            {"he-IL","בדיקת ROM" },
            {"hr-HR","Testiranje ROM-a" },
            {"hu-HU","ROM-teszt" },
            {"it-IT","Test ROM" },
            {"ja-JP","ROMテスト" },
            {"ko-KR","ROM 테스트" },
            {"lt-LT","ROM patikra" },
            {"lv-LV","ROM atmiņas tests" },
            {"nl-NL","ROM-test" },
            {"nb-NO","ROM-test" },
            {"pl-PL","Test ROM" },
            {"pt-BR","Teste de ROM" },
            {"pt-PT","Teste de ROM" },
            {"ro-RO","Test ROM" },
            {"ru-RU","Тест ПЗУ" },
            {"sk-SK","Test pamäte ROM" },
            {"sl-SI","Preizkus pomnilnika ROM" },
            {"sr-BA","Test ROM-a" },
            {"sv-SE","ROM-test" },
            {"th-TH","ทดสอบหน่วยความจำถาวร" },
            {"tr-TR","ROM Testi" },
            {"uk-UA","Тест ПЗП" },
            {"zh-CN","ROM 测试" },
            {"zh-TW","ROM 測試" }
        };

        /// <summary>
        /// Maps each culture name to the AC adapter test's display name. Like every field above, it
        /// is created once per application domain when the class is first initialized and is shared
        /// by all readers from then on; replacing it at run time affects every later lookup. The
        /// fr-FR and it-IT values contain an apostrophe, which matters if the text is ever embedded
        /// in markup or quoted strings.
        /// </summary>
        public static Dictionary<string, string> acAdapterTestDictionary = new Dictionary<string, string>()
        {
            {"ar-SA","اختبار محول التيار المتناوب" },
            {"bg-BG","Тест на променливотоков адаптер" },
            {"cs-CZ","Test adaptéru střídavého proudu" },
            {"da-DK","Vekselstrømsadaptertest" },
            {"de-DE","Netzteiltest" },
            {"el-GR","Δοκιμή τροφοδοτικού AC" },
            {"en-US","AC Adapter Test" },
            {"es-ES","Prueba del adaptador de CA" },
            {"et-EE","Vahelduvvooluadapteri test" },
            {"fi-FI","Verkkovirtalaitetesti" },
            {"fr-FR","Test de l'adaptateur secteur" },
            {"he-IL","בדיקת מתאם AC" },
            {"hr-HR","Provjera prilagodnika izmjeničnog napona" },
            {"hu-HU","Váltóáramú tápegység tesztje" },
            {"it-IT","Test dell'adattatore CA" },
            {"ja-JP","ACアダプター テスト" },
            {"ko-KR","AC 어댑터 테스트" },
            {"lt-LT","Kintamosios srovės adapterio tikrinimas" },
            {"lv-LV","Maiņstrāvas adaptera tests" },
            {"nl-NL","Netvoedingsadaptertest" },
            {"nb-NO","Test av AC-adapter" },
            {"pl-PL","Test zasilacza" },
            {"pt-BR","Teste do adaptador de CA" },
            {"pt-PT","Teste de Transformador" },
            {"ro-RO","Test adaptor de c.a." },
            {"ru-RU","Проверка работы адаптера переменного тока" },
            {"sk-SK","Test sieťového napájacieho adaptéra" },
            {"sl-SI","Preizkus napajalnika" },
            {"sr-BA","Testiranje adaptera naizmenične struje" },
            {"sv-SE","Nätadaptertest" },
            {"th-TH","การทดสอบอะแดปเตอร์ AC" },
            {"tr-TR","AC Bağdaştırıcı Sınaması" },
            {"uk-UA","Перевірка адаптера змінного струму" },
            {"zh-CN","交流电源适配器测试" },
            {"zh-TW","AC 變壓器測試" }
        };
    }
}
