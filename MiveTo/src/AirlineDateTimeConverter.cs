using System;
using System.Globalization;

namespace MiveTo
{
    public static class AirlineDateTimeConverter
    {
        /// <summary>
        /// Day and month as airlines write them, e.g. 14 December as "14DEC".
        /// </summary>
        public static string ToAirlineDate(DateTime date)
        {
            return date.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        /// <summary>
        /// The airline code that starts a flight number: two characters ("KL1234", "U21234"), or
        /// three letters ("KLM1234").
        /// </summary>
        public static string Carrier(string flight)
        {
            int length = flight.Length > 2 && char.IsLetter(flight[2]) ? 3 : 2;
            return flight.Substring(0, Math.Min(length, flight.Length));
        }
    }
}
