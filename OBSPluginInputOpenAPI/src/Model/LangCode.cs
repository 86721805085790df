namespace OBSPluginInputOpenAPI.Model
{
    /// <summary>言語コード</summary>
    public enum LangCode
    {
        /// <summary>日本語</summary>
        Japanease = 1,
        /// <summary>英語</summary>
        English,
        /// <summary>ドイツ語</summary>
        German,
        /// <summary>フランス語</summary>
        French,
        /// <summary>イタリア語</summary>
        Italian,
        /// <summary>デンマーク語</summary>
        Danish,
        /// <summary>オランダ語</summary>
        Dutch,
        /// <summary>ポルトガル語</summary>
        Portuguese,
        /// <summary>スウェーデン語</summary>
        Swedish,
        /// <summary>スペイン語</summary>
        Spanish,
        /// <summary>ノルウェイ語</summary>
        Norwegian,
        /// <summary>フィンランド語</summary>
        Finnish,
        /// <summary>チェコ語</summary>
        Czech,
        /// <summary>ハンガリー語</summary>
        Hangarian,
        /// <summary>ギリシャ語</summary>
        Greek,
        /// <summary>トルコ語</summary>
        Turkish,
        /// <summary>中国1</summary>
        Chinese1,
        /// <summary>中国2</summary>
        Chinese2,
        /// <summary>ハングル語</summary>
        Hangul,
        /// <summary>ロシア語</summary>
        Russian,
        /// <summary>クロアチア語</summary>
        Croatian,
        /// <summary>ウクライナ語</summary>
        Ukrainian,
        /// <summary>ルーマニア語</summary>
        Romanian,
        /// <summary>スロベニア語</summary>
        Slovenija,
        /// <summary>アラビア語</summary>
        Arabic,
        /// <summary>タイ語</summary>
        Thai,
        /// <summary>マレーシア語</summary>
        Malaysia,
        /// <summary>ポーランド語</summary>
        Polish,
        /// <summary>afar</summary>
        Afar,
        /// <summary>abkhazian</summary>
        Abkhazian,
        /// <summary>afrikaans</summary>
        Afrikaans,
        /// <summary>amharic</summary>
        Amharic,
        /// <summary>assamese</summary>
        Assamese,
        /// <summary>aymara</summary>
        Aymara,
        /// <summary>azerbaijani</summary>
        Azerbaijani,
        /// <summary>bashkir</summary>
        Bashkir,
        /// <summary>byelorussian</summary>
        Byelorussian,
        /// <summary>bulgarian</summary>
        Bulgarian,
        /// <summary>bihari</summary>
        Bihari,
        /// <summary>bislama</summary>
        Bislama,
        /// <summary>bengali, bangla</summary>
        BengaliBangla,
        /// <summary>tibetan</summary>
        Tibetan,
        /// <summary>breton</summary>
        Breton,
        /// <summary>catalan</summary>
        Catalan,
        /// <summary>corsican</summary>
        Corsican,
        /// <summary>welsh</summary>
        Welsh,
        /// <summary>bhutani</summary>
        Bhutani,
        /// <summary>esperanto</summary>
        Esperanto,
        /// <summary>estonian</summary>
        Estonian,
        /// <summary>basque</summary>
        Basque,
        /// <summary>persian</summary>
        Persian,
        /// <summary>fiji</summary>
        Fiji,
        /// <summary>faroese</summary>
        Faroese,
        /// <summary>frisian</summary>
        Frisian,
        /// <summary>irish</summary>
        Irish,
        /// <summary>scots gaelic</summary>
        ScotsGaelic,
        /// <summary>galician</summary>
        Galician,
        /// <summary>guarani</summary>
        Guarani,
        /// <summary>gujarati</summary>
        Gujarati,
        /// <summary>hausa</summary>
        Hausa,
        /// <summary>hebrew (formerly iw</summary>
        HebrewFormerlyIw,
        /// <summary>hindi</summary>
        Hindi,
        /// <summary>armenian</summary>
        Armenian,
        /// <summary>interlingua</summary>
        Interlingua,
        /// <summary>indonesian (formerly in)</summary>
        IndonesianFormerlyIn,
        /// <summary>interlingue</summary>
        Interlingue,
        /// <summary>inupiak</summary>
        Inupiak,
        /// <summary>icelandic</summary>
        Icelandic,
        /// <summary>inuktitut</summary>
        Inuktitut,
        /// <summary>javanese</summary>
        Javanese,
        /// <summary>georgian</summary>
        Georgian,
        /// <summary>kazakh</summary>
        Kazakh,
        /// <summary>greenlandic</summary>
        Greenlandic,
        /// <summary>cambodian</summary>
        Cambodian,
        /// <summary>kannada</summary>
        Kannada,
        /// <summary>kashmiri</summary>
        Kashmiri,
        /// <summary>kurdish</summary>
        Kurdish,
        /// <summary>kirghiz</summary>
        Kirghiz,
        /// <summary>latin</summary>
        Latin,
        /// <summary>lingala</summary>
        Lingala,
        /// <summary>laothian</summary>
        Laothian,
        /// <summary>lithuanian</summary>
        Lithuanian,
        /// <summary>latvian, lettish</summary>
        LatvianLettish,
        /// <summary>malagasy</summary>
        Malagasy,
        /// <summary>maori</summary>
        Maori,
        /// <summary>macedonian</summary>
        Macedonian,
        /// <summary>malayalam</summary>
        Malayalam,
        /// <summary>mongolian</summary>
        Mongolian,
        /// <summary>moldavian</summary>
        Moldavian,
        /// <summary>marathi</summary>
        Marathi,
        /// <summary>maltese</summary>
        Maltese,
        /// <summary>burmese</summary>
        Burmese,
        /// <summary>nauru</summary>
        Nauru,
        /// <summary>nepali</summary>
        Nepali,
        /// <summary>occitan</summary>
        Occitan,
        /// <summary>(afan) oromo</summary>
        AfanOromo,
        /// <summary>oriya</summary>
        Oriya,
        /// <summary>punjabi</summary>
        Punjabi,
        /// <summary>pashto, pushto</summary>
        PashtoPushto,
        /// <summary>quechua</summary>
        Quechua,
        /// <summary>rhaeto-romance</summary>
        RhaetoRomance,
        /// <summary>kirundi</summary>
        Kirundi,
        /// <summary>kinyarwanda</summary>
        Kinyarwanda,
        /// <summary>sanskrit</summary>
        Sanskrit,
        /// <summary>sindhi</summary>
        Sindhi,
        /// <summary>sangho</summary>
        Sangho,
        /// <summary>serbo-croatian</summary>
        SerboCroatian,
        /// <summary>sinhalese</summary>
        Sinhalese,
        /// <summary>slovakia</summary>
        Slovakia,
        /// <summary>samoan</summary>
        Samoan,
        /// <summary>shona</summary>
        Shona,
        /// <summary>somali</summary>
        Somali,
        /// <summary>albanian</summary>
        Albanian,
        /// <summary>serbian</summary>
        Serbian,
        /// <summary>siswati</summary>
        Siswati,
        /// <summary>sesotho</summary>
        Sesotho,
        /// <summary>sundanese</summary>
        Sundanese,
        /// <summary>swahili</summary>
        Swahili,
        /// <summary>tamil</summary>
        Tamil,
        /// <summary>telugu</summary>
        Telugu,
        /// <summary>tajik</summary>
        Tajik,
        /// <summary>tigrinya</summary>
        Tigrinya,
        /// <summary>turkmen</summary>
        Turkmen,
        /// <summary>tagalog</summary>
        Tagalog,
        /// <summary>setswana</summary>
        Setswana,
        /// <summary>tonga</summary>
        Tonga,
        /// <summary>tsonga</summary>
        Tsonga,
        /// <summary>tatar</summary>
        Tatar,
        /// <summary>twi</summary>
        Twi,
        /// <summary>uighur</summary>
        Uighur,
        /// <summary>urdu</summary>
        Urdu,
        /// <summary>uzbek</summary>
        Uzbek,
        /// <summary>vietnamese</summary>
        Vietnamese,
        /// <summary>volapuk</summary>
        Volapuk,
        /// <summary>wolof</summary>
        Wolof,
        /// <summary>xhosa</summary>
        Xhosa,
        /// <summary>yiddish (formerly ji)</summary>
        YiddishFormerlyJi,
        /// <summary>yoruba</summary>
        Yoruba,
        /// <summary>zhuang</summary>
        Zhuang,
        /// <summary>zulu</summary>
        Zulu,
    }
}
