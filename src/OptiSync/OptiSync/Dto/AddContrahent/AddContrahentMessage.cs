/*
 * Describes a contractor record to create or update, with bank accounts held as Account items and
 * fields checked by required-value and length annotations. Through IOptiSyncEnity it tells the
 * communication layer which method and interface to use, and which code identifies it in error
 * logs.
 */
using OptiSync.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OptiSync.Dto.AddContrahent
{
    public class Account
    {
        [Required]
        public string Numer { get; set; }
        [Required, StringLength(3)]
        public string Waluta { get; set; }

    }

    public class AddContrahentMessage : IOptiSyncEnity
    {
        /// <summary>
        /// The type is nullable so that [Required] can reject a missing value instead of accepting
        /// 0. AddEntity reads it as the request's PbrId.
        /// </summary>
        [Required]
        public int? ZrodlowyId { get; set; }
        public int? DocelowyId { get; set; }
        [Required, StringLength(20)]
        public string Kod { get; set; }
        [Required]
        public ContrahentType Typ { get; set; }
        [Required, StringLength(350)]
        public string Nazwa1 { get; set; }
        [StringLength(2)]
        public string Kraj { get; set; }
        [Required, StringLength(30)]
        public string Miasto { get; set; }
        [Required, StringLength(30)]
        public string Ulica { get; set; }
        public string Adres { get; set; }
        [StringLength(10)]
        public string KodPocztowy { get; set; }
        [Required, StringLength(20)]
        public string Nip { get; set; }
        [StringLength(2)]
        public string NipKraj { get; set; }
        [StringLength(20)]
        public string Regon { get; set; }
        [StringLength(30)]
        public string Telefon { get; set; }
        [StringLength(255)]
        public string Email { get; set; }
        public bool? PlatnikVAT { get; set; }
        public ContrahentCountryType ExpoKraj { get; set; }

        public List<Attribute> Atrybuty { get; set; }
        public List<Account> Rachunki { get; set; }

        /// <summary>
        /// A null DocelowyId marks a new record (AddContrahent), and any value selects
        /// EditContrahent. In the edit case, ModifyRequest clears ZrodlowyId before the entity is
        /// sent.
        /// </summary>
        public Method GetMethodType()
        {
            if (DocelowyId == null)
                return Method.AddContrahent;
            else
                return Method.EditContrahent;
        }

        public Enums.MPInterface GetMPInterface()
        {
            return MPInterface.Contrahent;
        }

        /// <summary>
        /// Kod is the value written into the error log when sending this record fails.
        /// </summary>
        public string GetIdentificator()
        {
            return Kod;
        }
    }
}
