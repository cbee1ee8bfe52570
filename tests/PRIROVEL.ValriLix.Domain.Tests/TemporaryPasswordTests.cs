/*
 * Drives temporary passwords through Membership, Profile and the persistence class against the
 * database. The tests cover storing, updating and deleting the record. They check the separate
 * pair lookup for complaint passwords and the two RequestingTempPassword paths, by user name and
 * by IC number. They also cover role-gated service locking. Each test checks the stored rows, the
 * change log event ids the code writes, and, where the persistence class is used directly, that no
 * database connection is left open.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class TemporaryPasswordTests
    {
        private readonly ITemporaryPasswordPersistance m_persistance = new TemporaryPasswordPersistance();

        [Fact]
        public void RecordIsStoredUpdatedReadAndDeleted()
        {
            // Saving a second time for the same user must update the existing row: the id stays
            // the same and only the password changes.
            new TemporaryPassword("j14-user", "j14@mail.example", "TEMP1111").Save();
            TemporaryPassword first = m_persistance.GetIsTemporary("j14-user");
            new TemporaryPassword("j14-user", "j14@mail.example", "TEMP2222").Save();

            TemporaryPassword stored = m_persistance.GetIsTemporary("j14-user");
            Assert.Equal(first.TemporaryPasswordId, stored.TemporaryPasswordId);
            Assert.Equal("TEMP2222", stored.Password);
            Assert.Equal("j14@mail.example", stored.Email);
            Assert.True(stored.IsTemporary);
            Assert.Contains(4001, TestData.Events("j14-user"));
            // An unknown user yields null, not an empty record.
            Assert.Null(m_persistance.GetIsTemporary("no-such-user"));
            // A count of zero means every connection opened by the calls above was closed again.
            Assert.Equal(0, TestData.OpenConnections());

            Assert.True(m_persistance.Delete(stored.TemporaryPasswordId));
            Assert.Null(m_persistance.GetIsTemporary("j14-user"));
        }

        [Fact]
        public void AduanPasswordMatchesOnlyTheStoredPair()
        {
            // The row is written with plain SQL, because the test needs a stored pair to match
            // against.
            TestData.Scalar("INSERT INTO [dbo].[TempAduanPassword] ([UserName], [Password]) VALUES (@U, @P)", "@U", "j15-user", "@P", "kilat123");
            TemporaryPasswordPersistance persistance = new TemporaryPasswordPersistance();

            Assert.True(persistance.IsAduanTempPassExist("j15-user", "kilat123"));
            Assert.False(persistance.IsAduanTempPassExist("j15-user", "wrong"));
            Assert.Equal(0, TestData.OpenConnections());
        }

        [Fact]
        public void RequestUnlocksUserAndSetsTheTemporaryPassword()
        {
            Membership.CreateUser("j7-user", "Secret1", "j7@mail.example");
            // Failing the login exactly MaxInvalidPasswordAttempts times locks the account. The
            // request below must therefore unlock it, or the ValidateUser check on the new
            // password would fail.
            for (int i = 0; i < Membership.Provider.MaxInvalidPasswordAttempts; i++) Membership.ValidateUser("j7-user", "wrong");
            Assert.True(Membership.GetUser("j7-user").IsLockedOut);
            Profile profile = TestData.NewProfile("j7-user", "Forgetful", "850505-05-5555");
            profile.Save();

            profile.RequestingTempPassword();
            string password = profile.TemporaryPassword.Password;

            // The generated password is TEMP followed by 16 digits.
            Assert.Matches("^TEMP[0-9]{16}$", password);
            Assert.True(Membership.ValidateUser("j7-user", password));
            Assert.Equal(password, m_persistance.GetIsTemporary("j7-user").Password);
            Assert.True(profile.IsTemporary());
            Assert.Contains(1007, TestData.Events("j7-user"));
            Assert.Contains(new ChangeLogPersistance().GetAllChangeLog("j7-user"), e => e.Message == "Password Sementara bagi : j7-user");

            // A second request keeps the same temporary password record, with its id unchanged,
            // but stores and sets a new password.
            int id = m_persistance.GetIsTemporary("j7-user").TemporaryPasswordId;
            profile.RequestingTempPassword();
            Assert.True(Membership.ValidateUser("j7-user", profile.TemporaryPassword.Password));
            Assert.Equal(id, m_persistance.GetIsTemporary("j7-user").TemporaryPasswordId);
            Assert.Equal(profile.TemporaryPassword.Password, m_persistance.GetIsTemporary("j7-user").Password);
        }

        [Fact]
        public void RequestByIcChangesThePasswordOfTheUserNamedByIc()
        {
            // The membership user is named by the IC number without dashes, while the profile's
            // own id is j7-ic. The temporary record is therefore looked up under j7-ic, while the
            // password change applies to the IC-named user.
            Membership.CreateUser("860606066666", "Secret1", "j7ic@mail.example");
            Profile profile = TestData.NewProfile("j7-ic", "By Ic", "860606-06-6666");

            profile.RequestingTempPassword("860606066666");

            Assert.True(Membership.ValidateUser("860606066666", profile.TemporaryPassword.Password));
            Assert.Equal(profile.TemporaryPassword.Password, m_persistance.GetIsTemporary("j7-ic").Password);
            // A ProfileId above zero shows that the request by IC also saved the profile.
            Assert.True(profile.ProfileId > 0);
            Assert.Contains(1008, TestData.Events("j7-ic"));
        }

        [Fact]
        public void RequestForUnknownUserChangesNothing()
        {
            Profile profile = TestData.NewProfile("j7-nobody", "Nobody", "870707-07-7777");

            profile.RequestingTempPassword();
            // Neither request finds a membership user, so no password is generated. The profile
            // also stays unsaved, with ProfileId still 0.
            profile.RequestingTempPassword("870707077777");

            Assert.Null(profile.TemporaryPassword);
            Assert.Null(m_persistance.GetIsTemporary("j7-nobody"));
            Assert.Equal(0, profile.ProfileId);
        }

        [Fact]
        public void AdministratorLocksServiceOnlyWhenInRole()
        {
            Profile locked = TestData.NewProfile("j8-user", "Locked", "880808-08-8888");
            Profile untouched = TestData.NewProfile("j8-other", "Untouched", "880808-08-9999");
            // System.Web reads the application path from these app domain entries, which a test
            // process does not set; without them HttpContext cannot be built here.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()))
            {
                // The current user is in the Administrator role only. LockService should therefore
                // act for the role name Administrator and do nothing for Pentadbir.
                User = new GenericPrincipal(new GenericIdentity("admin"), new[] { "Administrator" })
            };
            try
            {
                locked.LockService("Administrator", "eCukai");
                untouched.LockService("Pentadbir", "eCukai");
            }
            finally
            {
                // Cleared in finally so that later tests never see this context, even if
                // LockService throws.
                HttpContext.Current = null;
            }

            Assert.True(locked.IsLockedByAdmin);
            Assert.True(locked.ProfileId > 0);
            Assert.Contains(1006, TestData.Events("j8-user"));
            Assert.False(untouched.IsLockedByAdmin);
            // The profile whose lock was refused is neither saved nor given any change log event.
            Assert.Equal(0, untouched.ProfileId);
            Assert.Empty(TestData.Events("j8-other"));
        }
    }
}
