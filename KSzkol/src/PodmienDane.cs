/*
 * Keeps one process-wide set of course and trainee data in static fields, each behind a plain
 * get/set property. No instance is ever needed, so every caller shares the same values: whatever
 * one part of the program assigns is what every later reader sees until it is overwritten. Nothing
 * here checks or converts the data.
 */
using System;

namespace KSzkol
{
    class PodmienDane
    {
        /// <summary>
        /// Until a value is assigned, the string fields are null and the DateTime fields hold
        /// DateTime.MinValue, so code reading these must set every value it depends on first.
        /// </summary>
        private static string resultFile;
        private static string szkolenieNr;
        private static string nazwaSzkolenia;
        private static string firma;
        private static DateTime dataS;
        private static DateTime dataE;
        private static DateTime dataWys;
        private static DateTime dataKon;
        private static string kursantNr;
        private static string imie;
        private static string nazwisko;
        private static string firmaKlienta;
        /// <summary>
        /// Like the other dates, this keeps any time-of-day part it is given;
        /// Helper.ToShortDateString can reduce a value to midnight of the same day before it is
        /// stored.
        /// </summary>
        private static DateTime dataUr;
        private static string miejsceUr;
        private static string wojewodztwoUr;

        /// <summary>
        /// Each property passes straight through to its field, so null strings and any date are
        /// accepted unchanged, and the last write wins for all readers.
        /// </summary>
        public static string ResultFile
        {
            get { return resultFile; }
            set { resultFile = value; }
        }
        public static string SzkolenieNr
        {
            get { return szkolenieNr; }
            set { szkolenieNr = value; }
        }
        public static string NazwaSzkolenia
        {
            get { return nazwaSzkolenia; }
            set { nazwaSzkolenia = value; }
        }
        public static string Firma
        {
            get { return firma; }
            set { firma = value; }
        }
        public static DateTime DataS
        {
            get { return dataS; }
            set { dataS = value; }
        }
        public static DateTime DataE
        {
            get { return dataE; }
            set { dataE = value; }
        }
        public static DateTime DataWys
        {
            get { return dataWys; }
            set { dataWys = value; }
        }
        public static DateTime DataKon
        {
            get { return dataKon; }
            set { dataKon = value; }
        }
        public static string KursantNr
        {
            get { return kursantNr; }
            set { kursantNr = value; }
        }
        public static string Imie
        {
            get { return imie; }
            set { imie = value; }
        }
        public static string Nazwisko
        {
            get { return nazwisko; }
            set { nazwisko = value; }
        }
        public static string FirmaKlienta
        {
            get { return firmaKlienta; }
            set { firmaKlienta = value; }
        }
        public static DateTime DataUr
        {
            get { return dataUr; }
            set { dataUr = value; }
        }
        public static string MiejsceUr
        {
            get { return miejsceUr; }
            set { miejsceUr = value; }
        }
        public static string WojewodztwoUr
        {
            get { return wojewodztwoUr; }
            set { wojewodztwoUr = value; }
        }
    }
}
