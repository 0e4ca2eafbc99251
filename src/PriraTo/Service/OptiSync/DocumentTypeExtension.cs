/*
 * Maps a document type to the remote interface it is sent through, and
 * AddDocumentMessage.GetMPInterface returns the result. Checked case by case, every named
 * DocumentType member appears in exactly one case.
 */
using OptiSync.Enums;
using System;

namespace OptiSync
{
    public static class DocumentTypeExtension
    {
        public static MPInterface GetMPInterface(this DocumentType documentType)
        {
            switch (documentType)
            {
                // FakturaSprzedazy is the only type routed to RegularRaport rather than to
                // SellDocument.
                case DocumentType.FakturaSprzedazy:
                    return MPInterface.RegularRaport;
                // These twelve types all share SellDocument.
                case DocumentType.FakturaZakupu:
                case DocumentType.FakturaVATRR:
                case DocumentType.FakturaZaliczkowaZakupu:
                case DocumentType.FakturaZaliczkowaSprzedaży:
                case DocumentType.TaxFree:
                case DocumentType.WydanieKaucji:
                case DocumentType.PrzyjecieKaucji:
                case DocumentType.Paragon:
                case DocumentType.SpinaczParagonow:
                case DocumentType.FakturaWewnetrzna:
                case DocumentType.FakturaEksportowa:
                case DocumentType.RaportSprzedazy:
                    return MPInterface.SellDocument;
                // These eight correction types resolve to SellDocumentCorrection.
                case DocumentType.KorektaPojedyncza_FakturaZakupu:
                case DocumentType.KorektaPojedyncza_FakturaKrajowa:
                case DocumentType.KorektaPojedyncza_FakturaEksportowa:
                case DocumentType.KorektaPojedyncza_PrzyjecieZewnetrzne:
                case DocumentType.KorektaPojedyncza_FakturaParagonowa:
                case DocumentType.KorektaPojedyncza_FakturaImportowa:
                case DocumentType.KorektaPojedyncza_FakturaZakupuZaliczkowa:
                case DocumentType.KorektaPojedyncza_FakturaEksportowaZaliczkowa:
                    return MPInterface.SellDocumentCorrection;
                // These eight types resolve to MagazineDocument.
                case DocumentType.PrzyjecieZewnetrzne:
                case DocumentType.PrzyjecieZewnetrzneImportowe:
                case DocumentType.PrzesuniecieMiedzymagazynowe:
                case DocumentType.PrzyjecieMiedzymagazynowe:
                case DocumentType.RozchodWewnetrzny:
                case DocumentType.PrzychodWewnetrzny:
                case DocumentType.WydanieZewnetrzne:
                case DocumentType.WydanieZewnetrzneEksportowe:
                    return MPInterface.MagazineDocument;
                // These six resolve to MagazineDocumentCorrection.
                // KorektaPojedyncza_FakturaZakupuZaliczkowej lands here, while
                // KorektaPojedyncza_FakturaZakupuZaliczkowa goes to SellDocumentCorrection.
                case DocumentType.KorektaPojedyncza_PrzyjecieImportowe:
                case DocumentType.KorektaPojedyncza_FakturaZakupuZaliczkowej:
                case DocumentType.KorektaPojedyncza_RaportSprzedazy:
                case DocumentType.KorektaPojedyncza_RozchodWenwetrzny:
                case DocumentType.KorektaPojedyncza_WydanieZewnetrzne:
                case DocumentType.KorektaPojedyncza_WydanieEksportowe:
                    return MPInterface.MagazineDocumentCorrection;

                // Because every named member is listed above, only an integer cast to DocumentType
                // that matches no member reaches this throw.
                default:
                    throw new Exception("Podany typ dokumentów nie jest obsługiwany przez OptiSync i PrineZo");
            }
        }
    }
}
