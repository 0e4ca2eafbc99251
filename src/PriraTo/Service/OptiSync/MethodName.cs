/*
 * Translates between Method values and the names sent in BaseRequest.Metoda. The two switches are
 * inverses, so each of the four Method members round-trips through its string.
 */
using System;

namespace OptiSync
{
    public static class MethodName
    {
        public const string AddContrahent = "DodajKontrahenta";
        public const string EditContrahent = "EdytujKontrahenta";
        public const string AddDocument = "DodajDokument";
        public const string AddRaport = "DodajRaport";

        /// <summary>
        /// Matching is exact and case-sensitive; any other text, including null, falls to the
        /// throw.
        /// </summary>
        public static Method GetMethod(string name)
        {
            switch (name)
            {
                case AddContrahent:
                    return Method.AddContrahent;

                case AddDocument:
                    return Method.AddDocument;

                case AddRaport:
                    return Method.AddRaport;

                case EditContrahent:
                    return Method.EditContrahent;

                default:
                    throw new Exception("Brak metody o tej nazwie");
            }
        }

        /// <summary>
        /// The default case is reached only by a Method value cast from an integer outside 0–3.
        /// </summary>
        public static string GetMethodName(Method method)
        {
            switch (method)
            {
                case Method.AddContrahent:
                    return AddContrahent;

                case Method.AddDocument:
                    return AddDocument;

                case Method.AddRaport:
                    return AddRaport;

                case Method.EditContrahent:
                    return EditContrahent;

                default:
                    throw new Exception("Podana metoda nie istnieje w słowniku");
            }
        }
    }
}
