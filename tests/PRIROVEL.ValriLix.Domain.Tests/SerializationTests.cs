/*
 * Checks that Tax, Kompaun and ChangeLog survive an XmlSerializer round trip: set dates come back
 * equal, an unset nullable date stays null, and an enum value is kept.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// Serializes to an in-memory string and reads it back with the same serializer, so a value
        /// that fails to serialize or deserialize fails the test.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, value);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void RecordsWithNullableDatesAndLogTypesRoundTripThroughXml()
        {
            Tax tax = RoundTrip(new Tax { DueDate = new DateTime(2026, 6, 30) });
            Assert.Equal(new DateTime(2026, 6, 30), tax.DueDate);
            // LastPayDate was never set, so it must come back as null rather than a default date.
            Assert.Null(tax.LastPayDate);
            Assert.Equal(new DateTime(2026, 7, 1), RoundTrip(new Kompaun { ExpireDate = new DateTime(2026, 7, 1) }).ExpireDate);
            Assert.Equal(ChangeLogType.Critical, RoundTrip(new ChangeLog { ChangeLogType = ChangeLogType.Critical }).ChangeLogType);
        }
    }
}
