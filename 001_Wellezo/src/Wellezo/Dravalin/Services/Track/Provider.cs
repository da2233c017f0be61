/*
 * Names eleven providers with explicit values 0 to 10, so reordering members never changes a
 * number.
 */
namespace Wellezo.Dravalin.Services.Track
{
    public enum Provider
    {
        Android = 0,
        Att = 1,
        FbCredits = 2,
        GameCard = 3,
        GlobalCollect = 4,
        Itunes = 5,
        Offerpal = 6,
        Paymentech = 7,
        PaypalEco = 8,
        Sprint = 9,
        Tmobile = 10,
    }
}
