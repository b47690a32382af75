using System;
using System.Globalization;
using MonitorAgent.Framework.Utils;

namespace CountriesExample
{
    /// <summary>
    /// Usage: CountriesExample.exe CODE... Lists the countries this system knows, parses each two- or
    /// three-letter CODE (also as a two-letter code only), converts it to a three-letter code, and
    /// prints the default country of the current culture (from LANG).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            Country[] all = Country.AllCountries;
            Console.WriteLine(all.Length + " countries:");
            foreach (Country c in all)
                Console.WriteLine("  " + c.Code2Letters + " " + c.Code + " " + c);
            foreach (string code in args)
                Console.WriteLine(code + ": " + Describe(Country.Parse(code)) + "; as a two-letter code: " + Describe(Country.Parse(code, true)) + "; converted: " + Country.Convert2LetterCodeTo3LetterCode(code));
            Console.WriteLine("Default country of culture '" + CultureInfo.CurrentCulture.Name + "': " + Describe(Country.DefaultCountry));
            return 0;
        }

        static string Describe(Country country)
        {
            return country == null ? "unknown" : country + " (" + country.Code2Letters + ", " + country.Code + ")";
        }
    }
}
