/*
 * Typed JPK entry: its kind comes from JpkCodeType and its value is capped at 512 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace OptiSync.Dto
{
    public class JpkCode
    {
        public JpkCodeType Rodzaj { get; set; }
        [StringLength(512)]
        public string Wartosc { get; set; }
    }
}
