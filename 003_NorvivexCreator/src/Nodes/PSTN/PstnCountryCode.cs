/*
 * Maps country names to fixed integer codes for PSTN use, and each member carries a
 * DescriptionAttribute with its display text. Every value is set explicitly and the numbers leave
 * gaps, so the enum works as a table keyed by number, not a running sequence. Display text comes
 * from the Description, which has to be read through reflection. ToString and Enum.Parse work on
 * member names instead: AntiguaAndBarbuda.ToString() gives "AntiguaAndBarbuda", while its
 * Description is "Antigua And Barbuda".
 */
using System.ComponentModel;

namespace Norvivex.Creator.Nodes.PSTN
{
    /// <summary>
    /// Country codes for PSTN enablement.
    /// </summary>
    public enum PstnCountryCode
    {
        /// <summary>
        /// Japan holds 0, the default of any enum, so a field or array slot of this type that is
        /// never assigned reads as Japan rather than as an empty or unknown value.
        /// </summary>
        [Description("Japan")]
        Japan = 0,
        [Description("Albania")]
        Albania = 1,
        [Description("Algeria")]
        Algeria = 2,
        /// <summary>
        /// No member has 3 or 4. Casting either number to this type gives a value that
        /// Enum.IsDefined rejects, that ToString prints as the bare number, and that has no
        /// Description to read.
        /// </summary>
        [Description("Anguilla")]
        Anguilla = 5,
        [Description("Antigua And Barbuda")]
        AntiguaAndBarbuda = 6,
        [Description("Argentina")]
        Argentina = 7,
        [Description("Ascension")]
        Ascension = 8,
        [Description("Australia")]
        Australia = 9,
        [Description("Austria")]
        Austria = 10,
        [Description("Bahrain")]
        Bahrain = 12,
        [Description("Bangladesh")]
        Bangladesh = 13,
        [Description("Barbados")]
        Barbados = 14,
        [Description("Belgium")]
        Belgium = 15,
        [Description("Bermudas")]
        Bermudas = 18,
        /// <summary>
        /// Here the member name and the Description text differ, and so do several members below.
        /// Code matching on names must use Brazile as written, while the display text from the
        /// Description is "Brazil".
        /// </summary>
        [Description("Brazil")]
        Brazile = 22,
        [Description("British Virgin Islands")]
        BritishVirginIslands = 25,
        [Description("Brunei Darussalam")]
        BruneiDarussalam = 26,
        [Description("Bulgaria")]
        Bulgaria = 27,
        [Description("Burundi")]
        Burundi = 29,
        [Description("Belarus")]
        Belarus = 30,
        [Description("Cameroon")]
        Cameroon = 31,
        [Description("Canada")]
        Canada = 32,
        [Description("Cayman Islands")]
        CaymanIslands = 34,
        [Description("Central African Republic")]
        CentralAfricanRepublic = 35,
        [Description("Chad")]
        Chad = 36,
        [Description("Chile")]
        Chile = 37,
        [Description("China")]
        China = 38,
        [Description("Colombia")]
        Colombia = 39,
        [Description("Comoros")]
        Comoros = 40,
        [Description("Cook Islands")]
        CookIslands = 42,
        [Description("Costa Rica")]
        CostaRica = 43,
        [Description("Cyprus")]
        Cyprus = 45,
        [Description("Czech Republic")]
        CzechRepublic = 46,
        [Description("Cambodia")]
        Cambodia = 47,
        [Description("Denmark")]
        Denmark = 49,
        [Description("Djibouti")]
        Djibouti = 50,
        [Description("Dominican Republic")]
        DominicanRepublic = 51,
        [Description("Dominica")]
        Dominica = 52,
        [Description("Ecuador")]
        Ecuador = 53,
        [Description("Egypt")]
        Egypt = 54,
        [Description("El Salvador")]
        ElSalvador = 55,
        [Description("Ethiopia")]
        Ethiopia = 57,
        [Description("Falkland Islands")]
        FalklanIslands = 58,
        [Description("Fiji")]
        Fiji = 59,
        [Description("Finland")]
        Finland = 60,
        [Description("France")]
        France = 61,
        [Description("French Polynesia")]
        FrenchPolynesia = 62,
        [Description("Gabon")]
        Gabon = 64,
        [Description("Gambia")]
        Gambia = 65,
        [Description("Germany")]
        Germany = 66,
        /// <summary>
        /// Members are written in numeric order, not alphabetical order. Angola is 67 and sits
        /// between Germany (66) and Ghana (68), so a list sorted by value does not read
        /// alphabetically.
        /// </summary>
        [Description("Angola")]
        Angola = 67,
        [Description("Ghana")]
        Ghana = 68,
        [Description("Gibraltar")]
        Gibraltar = 69,
        [Description("Greece")]
        Greece = 70,
        [Description("Guam")]
        Guam = 72,
        [Description("Guernsey")]
        Guernsey = 74,
        [Description("Guinea")]
        Guinea = 75,
        [Description("Guayana")]
        Guayana = 77,
        [Description("Honduras")]
        Honduras = 79,
        [Description("Hong Kong")]
        HongKong = 80,
        [Description("Hungary")]
        Hungary = 81,
        [Description("Iceland")]
        Iceland = 82,
        [Description("India")]
        India = 83,
        [Description("Indonesia")]
        Indonesia = 84,
        [Description("Iran")]
        Iran = 85,
        [Description("Ireland")]
        Ireland = 87,
        [Description("Israel")]
        Israel = 88,
        [Description("Italy")]
        Italy = 89,
        [Description("Cote Divoire")]
        CoteDivoire = 90,
        [Description("Jamaica")]
        Jamaica = 91,
        [Description("Jersey")]
        Jersey = 93,
        [Description("Jordan")]
        Jordan = 94,
        [Description("Kiribati")]
        Kiribati = 96,
        [Description("South Korea")]
        SouthKorea = 97,
        [Description("Kuwait")]
        Kuwait = 98,
        [Description("Lebanon")]
        Lebanon = 100,
        [Description("Liberia")]
        Liberia = 102,
        [Description("Liechenstein")]
        Liechenstein = 104,
        [Description("Luxembourg")]
        Luxembourg = 105,
        [Description("Macao")]
        Macao = 106,
        [Description("Madagascar")]
        Madagascar = 107,
        [Description("Malaysia")]
        Malaysia = 108,
        [Description("Malawi")]
        Malawi = 109,
        [Description("Maldives")]
        Maldives = 110,
        [Description("Mali")]
        Mali = 111,
        [Description("Malta")]
        Malta = 112,
        [Description("Mauritania")]
        Mauritania = 113,
        [Description("Mauritius")]
        Mauritius = 114,
        [Description("Mexico")]
        Mexico = 115,
        [Description("Montserrat")]
        Montserrat = 118,
        [Description("Morocco")]
        Morocco = 119,
        [Description("Mozambique")]
        Mozambique = 120,
        [Description("Netherlands")]
        Netherlands = 123,
        [Description("New Caledonia")]
        NewCaledonia = 125,
        [Description("New Zealand")]
        NewZealand = 126,
        [Description("Niger")]
        Niger = 128,
        [Description("Nigeria")]
        Nigeria = 129,
        [Description("Norway")]
        Norway = 130,
        [Description("Oman")]
        Oman = 131,
        [Description("Pakistan")]
        Pakistan = 132,
        [Description("Panama")]
        Panama = 133,
        [Description("Papua New Guinea")]
        PapuaNewGuinea = 134,
        [Description("Paraguay")]
        Paraguay = 135,
        [Description("Peru")]
        Peru = 136,
        [Description("Philippines")]
        Philippines = 137,
        [Description("Poland")]
        Poland = 138,
        [Description("Portugal")]
        Portugal = 139,
        [Description("Puerto Rico")]
        PuertoRico = 140,
        [Description("Qatar")]
        Qatar = 141,
        [Description("Romania")]
        Romania = 142,
        [Description("Rwanda")]
        Rwanda = 143,
        [Description("Saint Kitts and Nevis")]
        SaintKittsAndNevis = 144,
        /// <summary>
        /// SaintHelenaAndAscnesion (146) is a separate member from Ascension (8), even though both
        /// Descriptions name Ascension. The two values never compare equal, and a lookup by either
        /// number finds only its own member.
        /// </summary>
        [Description("Saint Helena and Ascension")]
        SaintHelenaAndAscnesion = 146,
        [Description("Saint Lucia")]
        SaintLUcia = 147,
        [Description("San Marino")]
        SanMarino = 148,
        [Description("Saint Thomas")]
        SaintThomas = 149,
        [Description("Sao Tome and Principe")]
        SaoTomeAndPrincipe = 150,
        [Description("Saint Vincent and the Grenadines")]
        SaintVincentAndTheGrenadines = 151,
        [Description("Saudi Arabia")]
        SaudiArabia = 152,
        [Description("Senegal")]
        Senegal = 153,
        [Description("Seychelles")]
        Seychelles = 154,
        [Description("Sierra Leone")]
        SierraLeone = 155,
        [Description("Singapore")]
        Singapore = 156,
        [Description("Solomon Islands")]
        SolomonIslands = 157,
        [Description("South Africa")]
        SouthAfrica = 159,
        [Description("Spain")]
        Spain = 160,
        [Description("Sri Lanka")]
        SriLanka = 161,
        [Description("Suriname")]
        Suriname = 163,
        [Description("Swaziland")]
        Swaziland = 164,
        [Description("Sweden")]
        Sweden = 165,
        [Description("Switzerland")]
        Switzerland = 166,
        [Description("Syria")]
        Syria = 167,
        [Description("Thailand")]
        Thailand = 169,
        [Description("Trinidad and Tobago")]
        TrinidadAndTobago = 172,
        [Description("Tunisia")]
        Tunisia = 173,
        [Description("Turkey")]
        Turkey = 174,
        [Description("Turks and Caicos Islands")]
        TurksAndCaicosIslands = 175,
        [Description("Tuvalu")]
        Tuvalu = 176,
        [Description("Uganda")]
        Uganda = 177,
        [Description("Ukraine")]
        Ukraine = 178,
        [Description("United Arab Emirates")]
        UnitedArabEmirates = 179,
        [Description("United Kingdom")]
        UnitedKingdom = 180,
        [Description("United States")]
        UnitedStates = 181,
        [Description("Burkina Faso")]
        BurkinaFaso = 182,
        [Description("Russia")]
        Russia = 184,
        [Description("Vanuatu")]
        Vanuatu = 185,
        [Description("Venezuela")]
        Venezuela = 187,
        [Description("Vietnam")]
        Vietnam = 188,
        [Description("Yemen")]
        Yemen = 191,
        [Description("Serbia")]
        Serbia = 193,
        [Description("Zambia")]
        Zambia = 195,
        [Description("Slovakia")]
        Slovakia = 197,
        [Description("Slovenia")]
        Slovenia = 198,
        [Description("Lithuania")]
        Lithuania = 199,
        [Description("Latvia")]
        Latvia = 248,
        [Description("Estonia")]
        Estonia = 249,
        [Description("Us Virgin Islands")]
        UsVirginIslands = 250,
        /// <summary>
        /// Universal's Description is not a country name, and its number, 253, sits among the
        /// highest values. A country list built from every member of this enum therefore includes
        /// it.
        /// </summary>
        [Description("Universal")]
        Universal = 253,
        /// <summary>
        /// Taiwan, at 254, is the largest value. Every value here would fit in a byte, but the
        /// underlying type is the default int.
        /// </summary>
        [Description("Taiwan")]
        Taiwan = 254,
        /// <summary>
        /// Croatia (240) and Kazakhstan (241) are written after Taiwan (254), yet both are below
        /// Latvia (248). Enum.GetValues sorts by value, so these two come out before Latvia, not in
        /// the order written.
        /// </summary>
        [Description("Croatia")]
        Croatia = 240,
        [Description("Kazakhstan")]
        Kazakhstan = 241,
    }
}
