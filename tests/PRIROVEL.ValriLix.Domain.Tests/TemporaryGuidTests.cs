/*
 * Exercises the temporary GUID store against the database. A GUID created for a user resolves in
 * both directions until it is deleted. Deletes report whether a row was removed, and the
 * repository's row count follows each change.
 */
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class TemporaryGuidTests
    {
        private readonly TemporaryGuid m_guids = new TemporaryGuid();
        private readonly TemporaryGuidRepository m_repository = new TemporaryGuidRepository();

        [Fact]
        public void GuidResolvesToItsUserUntilDeleted()
        {
            // The count is taken first because the table is shared with the other tests, so only
            // the difference of one is asserted.
            int before = m_repository.GetCountGuidUserId();

            string guid = m_guids.CreateNewGUID("j13-user");

            Assert.Equal("j13-user", m_guids.GetGuidUserId(guid));
            Assert.Equal(guid, m_guids.GetTemporaryGuid("j13-user"));
            Assert.Equal(before + 1, m_repository.GetCountGuidUserId());

            Assert.True(m_guids.DeleteGuid("j13-user"));
            // After deletion, both lookups give an empty string rather than null, and a second
            // delete returns false.
            Assert.Equal("", m_guids.GetGuidUserId(guid));
            Assert.Equal("", m_guids.GetTemporaryGuid("j13-user"));
            Assert.False(m_guids.DeleteGuid("j13-user"));
        }

        [Fact]
        public void DeleteAllGuidEmptiesTheTable()
        {
            m_guids.CreateNewGUID("j13-a");
            m_guids.CreateNewGUID("j13-b");

            Assert.True(m_guids.DeleteAllGuid());

            Assert.Equal(0, m_repository.GetCountGuidUserId());
            // On an already empty table, DeleteAllGuid returns false.
            Assert.False(m_guids.DeleteAllGuid());
        }
    }
}
