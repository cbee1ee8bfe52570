using System;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class BinaryStoreTests
    {
        [Fact]
        public void AddRefusesMissingContentOrStoreId()
        {
            BinaryStorePersistance store = new BinaryStorePersistance();
            Assert.Throws<ArgumentNullException>(() => store.Add(null, ".txt", "id"));
            Assert.Throws<ArgumentNullException>(() => store.Add(new byte[0], ".txt", "id"));
            Assert.Throws<ArgumentNullException>(() => store.Add(new byte[] { 1 }, ".txt", ""));
            string extension;
            Assert.Throws<ArgumentNullException>(() => store.Get(null, out extension));
        }
    }
}
