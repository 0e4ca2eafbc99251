/*
 * Declares the document type codes and the contracts the communication layer depends on. Each
 * message implements IOptiSyncEnity, which supplies its ids, its error-log identifier, its
 * interface and its method. IErrorLogger receives failures, and IRequestLogger receives the raw
 * request and response traffic.
 */
using OptiSync.Dto;
using OptiSync.Dto.Settings;
using System;

namespace OptiSync
{
    /// <summary>
    /// These numbers are what DocelowyTyp serializes to; every member is mapped in
    /// DocumentTypeExtension.
    /// </summary>
    public enum DocumentType
    {
        FakturaZakupu = 1521,
        FakturaSprzedazy = 2033,
        Paragon = 2034,
        SpinaczParagonow = 2035,
        PrzyjecieKaucji = 2002,
        WydanieKaucji = 2000,
        FakturaEksportowa = 2037,
        FakturaWewnetrzna = 2036,
        RaportSprzedazy = 2039,
        FakturaVATRR = 1520,
        TaxFree = 1968,
        FakturaZaliczkowaZakupu = 1312,
        FakturaZaliczkowaSprzedaży = 1824,

        // faktury korygujące
        KorektaPojedyncza_FakturaKrajowa = 2041,
        KorektaPojedyncza_FakturaEksportowa = 2045,
        KorektaPojedyncza_FakturaImportowa = 3352,
        KorektaPojedyncza_FakturaZakupu = 1529,
        KorektaPojedyncza_FakturaZakupuZaliczkowa = 1320,
        KorektaPojedyncza_FakturaEksportowaZaliczkowa = 1836,
        KorektaPojedyncza_PrzyjecieZewnetrzne = 2043,
        KorektaPojedyncza_FakturaParagonowa = 2047,

        //dokumenty magazynowe
        PrzyjecieZewnetrzne = 1489,
        WydanieZewnetrzne = 2001,
        RozchodWewnetrzny = 1616,
        PrzychodWewnetrzny = 1617,
        PrzesuniecieMiedzymagazynowe = 1603,
        WydanieZewnetrzneEksportowe = 2005,
        PrzyjecieZewnetrzneImportowe = 1490,
        PrzyjecieMiedzymagazynowe = 1604,
        //korekty magazynowe
        KorektaPojedyncza_FakturaZakupuZaliczkowej = 1498,
        KorektaPojedyncza_PrzyjecieImportowe = 1497,
        KorektaPojedyncza_RaportSprzedazy = 1625,
        KorektaPojedyncza_RozchodWenwetrzny = 1624,
        KorektaPojedyncza_WydanieZewnetrzne = 2009,
        KorektaPojedyncza_WydanieEksportowe = 2013,
    }

    /// <summary>
    /// The ids are writable so that ModifyRequest can clear ZrodlowyId when DocelowyId is set.
    /// </summary>
    public interface IOptiSyncEnity
    {
        int? ZrodlowyId { get; set; }
        int? DocelowyId { get; set; }

        string GetIdentificator();

        Enums.MPInterface GetMPInterface();

        Method GetMethodType();
    }

    public interface IErrorLogger
    {
        void LogError(string method, string message, Exception exception);
    }

    public interface ITimeLogger
    {
        /// <summary>
        /// AddPart returns an ITimeLogger, so calls can be chained.
        /// </summary>
        ITimeLogger AddPart(string timeName);

        void Stop();

        string ToJson();
    }

    public interface IRequestLogger
    {
        /// <summary>
        /// The returned id is passed back to LogResponse; OptiSyncCommunication uses -1 to mean
        /// that nothing was logged.
        /// </summary>
        int LogRequest(string guid, Method method, Enums.MPInterface mpInterface, int pbrId, string requestJson);

        void LogResponse(int requestId, System.Net.HttpStatusCode status, string requestResponse);
    }


}
