using System.Globalization;
using System.Linq;
using System.Threading;
using MonitorAgent.Framework.Utils;
using Xunit;

public class CountryTests
{
    [Fact]
    public void ListsCountriesOnceEach()
    {
        Country[] all = Country.AllCountries;
        Assert.Contains(all, c => c.Code == "DEU" && c.Code2Letters == "DE");
        Assert.Equal(all.Length, all.Select(c => c.Code).Distinct().Count());
    }

    [Fact]
    public void ParsesTwoAndThreeLetterCodes()
    {
        Assert.Equal("FRA", Country.Parse("fr").Code);
        Assert.Equal("FR", Country.Parse("FRA").Code2Letters);
        Assert.Null(Country.Parse("FRA", true));
        Assert.Null(Country.Parse("zz"));
    }

    [Fact]
    public void ConvertsTwoLetterCodes()
    {
        Assert.Equal("ITA", Country.Convert2LetterCodeTo3LetterCode("IT"));
        Assert.Equal("ITA", Country.Convert2LetterCodeTo3LetterCode("ITA"));
        Assert.Equal("QQ", Country.Convert2LetterCodeTo3LetterCode("QQ"));
    }

    [Fact]
    public void DefaultCountryFollowsCulture()
    {
        CultureInfo old = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            Assert.Equal("ESP", Country.DefaultCountry.Code);
        }
        finally { Thread.CurrentThread.CurrentCulture = old; }
    }
}
