/*
 * Enumerations shared by the messages and the communication layer. The default JsonHandler
 * settings write enums as their numbers, so these numeric values are what gets sent.
 */
using OptiSync.Dto;

namespace OptiSync
{
    /// <summary>
    /// MethodName maps each member to and from the method name carried in the request.
    /// </summary>
    public enum Method
    {
        AddContrahent = 0,
        AddDocument = 1,
        AddRaport = 2,
        EditContrahent = 3
    }

    public enum CorrectionType
    {
        ZmianaIlosciSpadek = 1,
        ZmianaCeny = 2,
        ZmianaStawkiVat = 3,
        ZmianaIlosciWzrost = 4
    }

    public enum JpkCodeType
    {
        GTU = 1,
        Procedura = 2
    }
}

namespace OptiSync.Enums
{
    public enum ContrahentType
    {
        None = 0,
        Dostawca = 8,
        Odbiorca = 16,
        /// <summary>
        /// 24 is the sum of Dostawca (8) and Odbiorca (16).
        /// </summary>
        DostawcaOdbiorca = 24
    }

    public enum MPInterface
    {
        Contrahent = 1,
        SellDocument = 2,
        SellDocumentCorrection = 3,
        MagazineDocument = 6,
        MagazineDocumentCorrection = 7,
        RegularRaport = 8,
        CashRaport = 9
    }

    public enum ContrahentCountryType
    {
        Krajowy = 1,
        Unijny = 2,
        NieUnijny = 3
    }
}
