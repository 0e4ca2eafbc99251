/*
 * Describes a cash report, with its entries as RaportRecord items in Zapisy. It always targets the
 * AddRaport method and the CashRaport interface, and its NumerDokumentu identifies it in error
 * logs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OptiSync.Dto.AddRaport
{
    /// <summary>
    /// One report entry. DocelowyId and PodmiotId can be null, while ZrodlowyId and Kwota default
    /// to 0 when unset.
    /// </summary>
    public class RaportRecord
    {
        public int? DocelowyId { get; set; }
        public int ZrodlowyId { get; set; }
        public string SymbolRejestru { get; set; }
        public DateTime? DataZapisu { get; set; }
        public decimal Kwota { get; set; }
        public int PodmiotTyp { get; set; }
        public int? PodmiotId { get; set; }
        public string PodmiotKod { get; set; }
        public DateTime? DataDokumentu { get; set; }
        public bool NieRozliczaj { get; set; }
        public string SymbolOperacji { get; set; }
        public string NumerDokumentu { get; set; }
        public string Tresc { get; set; }
        public string Opis { get; set; }
    }

    public class AddRaportMessage : IOptiSyncEnity
    {
        [Required]
        public int? ZrodlowyId { get; set; }
        public int? DocelowyId { get; set; }
        public String SymbolRejestru { get; set; }
        public String NumerDokumentu { get; set; }
        /// <summary>
        /// DataOtwarcia always serializes a value (DateTime.MinValue when unset), whereas
        /// DataZamkniecia can be null.
        /// </summary>
        public DateTime DataOtwarcia { get; set; }
        public DateTime? DataZamkniecia { get; set; }
        public IEnumerable<RaportRecord> Zapisy { get; set; }

        public Method GetMethodType()
        {
            return Method.AddRaport;
        }

        public Enums.MPInterface GetMPInterface()
        {
            return Enums.MPInterface.CashRaport;
        }

        public string GetIdentificator()
        {
            return NumerDokumentu;
        }
    }

}
