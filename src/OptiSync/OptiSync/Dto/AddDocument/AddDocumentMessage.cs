/*
 * Describes a document to add remotely. AddDocumentMessage holds the header, counterparty codes,
 * VAT and JPK data, and its lines as DocumentPosition items. The method is always AddDocument,
 * while the interface is derived from DocelowyTyp through DocumentTypeExtension, so the document
 * type chooses where the request is routed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OptiSync.Dto.AddDocument
{
    /// <summary>
    /// One document line, serialized inside the parent's Elementy. ZrodlowyId and ZrodlowyTyp are
    /// plain ints, so an unset value is sent as 0 rather than null.
    /// </summary>
    public class DocumentPosition
    {
        [Required]
        public int ZrodlowyId { get; set; }
        [Required]
        public int ZrodlowyTyp { get; set; }
        public int ZrodlowyKorId { get; set; }
        /// <summary>
        /// Nullable, so lines that are not corrections can leave it unset; set values come from
        /// CorrectionType (1–4).
        /// </summary>
        public CorrectionType? TypKorekty { get; set; }
        public string StawkaVATPrzed { get; set; }
        public string StawkaVATPo { get; set; }
        public decimal IloscPrzed { get; set; }
        public decimal IloscPo { get; set; }
        public decimal CenaPrzed { get; set; }
        public decimal CenaPo { get; set; }
        public decimal WartoscPrzed { get; set; }
        public decimal WartoscPo { get; set; }
        public int Rodzaj { get; set; }
        [StringLength(40)]
        public string TowarKod { get; set; }
        [StringLength(8)]
        public string Jm { get; set; }
        [StringLength(255)]
        public string TowarNazwa { get; set; }
        [StringLength(4)]
        public string Waluta { get; set; }
        public decimal Kurs { get; set; }
        public decimal Ilosc { get; set; }
        public decimal Cena { get; set; }
        [StringLength(4000)]
        public string Opis { get; set; }
        [StringLength(2)]
        public string StawkaVAT { get; set; }
        public decimal Koszt { get; set; }
        public decimal Wartosc { get; set; }
        public int? RodzajVat { get; set; }
        public int? DeklRok { get; set; }
        public int? DeklMiesiac { get; set; }
        public int? Rozliczac { get; set; }
    }

    public class AddDocumentMessage : IOptiSyncEnity
    {
        /// <summary>
        /// Nullable with [Required] so that validation can reject a missing id. When DocelowyId is
        /// set, ModifyRequest sends this as null.
        /// </summary>
        [Required]
        public int? ZrodlowyId { get; set; }
        public int? DocelowyId { get; set; }

        public int ZrodlowyTyp { get; set; }
        public int ZrodlowyKorId { get; set; }
        public int ZrodlowyKorTyp { get; set; }
        /// <summary>
        /// Drives GetMPInterface; a value that matches no named DocumentType member makes that call
        /// throw.
        /// </summary>
        [Required]
        public DocumentType DocelowyTyp { get; set; }
        public int TrybZamkniecia { get; set; }
        public string MagazynZrodlowy { get; set; }
        public string MagazynDocelowy { get; set; }
        public string FormaPlatnosciSymbol { get; set; }
        public int TerminPlatnosciDni { get; set; }
        [StringLength(6)]
        public string Seria { get; set; }
        [StringLength(6)]
        public string Rejestr { get; set; }
        public string Numer { get; set; }
        [StringLength(41)]
        public string DokumentObcy { get; set; }
        public string PrzyczynaKorekty { get; set; }
        public string NB { get; set; }
        [StringLength(4)]
        public string Waluta { get; set; }
        public decimal Kurs { get; set; }
        /// <summary>
        /// DateTime fields are not nullable, so unset dates serialize as DateTime.MinValue; only
        /// the two dates ending in Oryginalu can be sent as null.
        /// </summary>
        public DateTime DataDokumentu { get; set; }
        public DateTime DataOperacjiMagazynowej { get; set; }
        public DateTime DataOperacji { get; set; }
        public DateTime? DataWystawieniaOryginalu { get; set; }
        public DateTime? DataOperacjiOryginalu { get; set; }
        public string DokumentKorygowany { get; set; }
        public string Opis { get; set; }
        [StringLength(20)]
        public string KontrahentKod { get; set; }
        [StringLength(20)]
        public string KontrahentDocelowyKod { get; set; }
        [StringLength(20)]
        public string KontrahentPlatnikKod { get; set; }
        public int DeklaracjaVat7 { get; set; }
        public int RokVat { get; set; }
        public int MiesiacVat { get; set; }
        public int Avista { get; set; }
        [StringLength(50)]
        public string NumerRejestruBankowego { get; set; }
        public string DokTypJpk { get; set; }
        /// <summary>
        /// KodyJpk, Elementy and Atrybuty are IEnumerable, so they serialize as JSON arrays
        /// whatever collection is assigned.
        /// </summary>
        public IEnumerable<JpkCode> KodyJpk { get; set; }
        public IEnumerable<DocumentPosition> Elementy { get; set; }
        public IEnumerable<Attribute> Atrybuty { get; set; }
        /// <summary>
        /// There is no edit variant here: a set DocelowyId still yields AddDocument, although
        /// ModifyRequest still clears ZrodlowyId.
        /// </summary>
        public Method GetMethodType()
        {
            return Method.AddDocument;
        }

        /// <summary>
        /// For example, DocelowyTyp = Paragon gives MPInterface.SellDocument, while
        /// FakturaSprzedazy gives RegularRaport.
        /// </summary>
        public Enums.MPInterface GetMPInterface()
        {
            return DocelowyTyp.GetMPInterface();
        }

        /// <summary>
        /// DokumentObcy has no [Required], so the identifier written to error logs can be null.
        /// </summary>
        public string GetIdentificator()
        {
            return DokumentObcy;
        }


    }
}
