/*
 * Round-trips bytes through a BinaryStorePersistance used as IBinaryStore. The tests check that
 * Get returns the content and extension given to Add, that an unknown id gives null, and that
 * missing input or a repeated id is refused.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class BinaryStoreTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each Fact gets its own store object.
        /// </summary>
        private readonly IBinaryStore m_store = new BinaryStorePersistance();

        [Fact]
        public void StoredContentComesBackWithItsExtension()
        {
            // The (byte) cast wraps, so the 20000 bytes run 0 to 255 over and over.
            byte[] content = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();

            m_store.Add(content, ".pdf", "doc-1");

            string extension;
            Assert.Equal(content, m_store.Get("doc-1", out extension));
            Assert.Equal(".pdf", extension);
            // An unknown id also sets the out extension to an empty string, not null.
            Assert.Null(m_store.Get("doc-unknown", out extension));
            Assert.Equal("", extension);
        }

        [Fact]
        public void AddRefusesMissingContentOrStoreId()
        {
            Assert.Throws<ArgumentNullException>(() => m_store.Add(null, ".txt", "id"));
            // An empty array is refused with the same exception as null.
            Assert.Throws<ArgumentNullException>(() => m_store.Add(new byte[0], ".txt", "id"));
            Assert.Throws<ArgumentNullException>(() => m_store.Add(new byte[] { 1 }, ".txt", ""));
            string extension;
            Assert.Throws<ArgumentNullException>(() => m_store.Get(null, out extension));
        }

        [Fact]
        public void StoringAnIdTwiceFailsAsSqlException()
        {
            m_store.Add(new byte[] { 1, 2 }, ".png", "doc-twice");

            // The second Add reuses the id, so the database rejects it and raises SqlException
            // rather than an argument exception.
            Assert.Throws<SqlException>(() => m_store.Add(new byte[] { 3 }, ".png", "doc-twice"));
        }
    }
}
