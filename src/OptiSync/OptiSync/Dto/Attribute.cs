/*
 * Code/value pair that the message types send in their Atrybuty collections.
 */
using System;

namespace OptiSync.Dto
{
    public class Attribute
    {
        public string AtrybutKod { get; set; }
        public string AtrybutWartosc { get; set; }

    }
}
