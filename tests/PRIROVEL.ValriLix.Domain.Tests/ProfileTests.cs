/*
 * Tests Profile registration, update, lookups, searches, delete and temporary save against the
 * database, mostly through Profile and ProfileRepository. Each test works on its own GenericUserId
 * values and filters its assertions on them. Several tests check the event ids that
 * TestData.Events returns for the user after an operation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class ProfileTests
    {
        private readonly ProfileRepository m_repository = new ProfileRepository();

        [Fact]
        public void RegisterStoresProfileWithGeneratedUserIdAndServices()
        {
            Profile profile = TestData.NewProfile("j1-user", "Siti Register", "800101-14-5555");
            // The generated number is one more than the highest ProfileId. DefaultIfEmpty makes an
            // empty table give 0, so the first number is 1.
            int expectedNumber = m_repository.GetAllUserProfile().Select(p => p.ProfileId).DefaultIfEmpty().Max() + 1;

            profile.Save();

            Assert.True(profile.ProfileId > 0);
            Assert.Equal(profile.ProfileId, new ProfilePersistance().GetMaxId());
            // The expected id is USR, the current date as yyyyMMdd, and the number padded to five
            // digits, so number 42 ends in 00042. A run that crosses midnight between Save and
            // this check would compute a different date.
            Assert.Equal(string.Format("USR{0:yyyyMMdd}{1:D5}", DateTime.Now, expectedNumber), profile.UserID);
            Profile stored = new Profile().GetUserProfile("j1-user");
            Assert.Equal(profile.ProfileId, stored.ProfileId);
            // Dashes are taken out of NoKP on save, so 800101-14-5555 is stored as 800101145555.
            Assert.Equal("800101145555", stored.NoKP);
            Assert.Equal(profile.UserID, stored.UserID);
            // Registration also stores one service, eCukai, for the profile.
            Assert.Equal("eCukai", Assert.Single(stored.ServiceCollection).Title);
            Assert.Contains(1000, TestData.Events("j1-user"));
        }

        [Fact]
        public void RegisterKeepsGivenUserIdAndDashFreeNoKP()
        {
            Profile profile = TestData.NewProfile("j1-given", "Given Id", " 800202105555");
            profile.UserID = "MYOWNID";

            profile.Save();

            Profile stored = m_repository.GetUserProfile(profile.ProfileId);
            Assert.Equal("MYOWNID", stored.UserID);
            // A NoKP with no dashes is stored exactly as given, leading space included.
            Assert.Equal(" 800202105555", stored.NoKP);
        }

        [Fact]
        public void UpdateChangesTheRowAndKeepsOneRowPerService()
        {
            Profile profile = TestData.NewProfile("j2-user", "Before Update", "810101-10-1111");
            profile.Save();

            profile.Name = "After Update";
            profile.NoKP = "810101-10-2222";
            // The second Save on a saved profile updates it. Update is then called directly and
            // must still report true.
            profile.Save();
            IProfilePersistance persistance = new ProfilePersistance();
            Assert.True(persistance.Update(profile));

            Profile stored = new Profile().GetUserProfile("j2-user");
            Assert.Equal("After Update", stored.Name);
            Assert.Equal("810101102222", stored.NoKP);
            // Saving twice must not add a second service row or a second profile row.
            Assert.Single(stored.ServiceCollection);
            Assert.Single(m_repository.GetAllUserProfile(), p => p.GenericUserId == "j2-user");
            Assert.Contains(1001, TestData.Events("j2-user"));
        }

        [Fact]
        public void LookupsFindTheStoredProfileAndUnknownIdsFindNothing()
        {
            Profile profile = TestData.NewProfile("j3-user", "Lookup Person", "820303-03-3333");
            profile.Save();
            IProfileRepository repository = m_repository;

            Profile byGenericId = new Profile().GetUserProfile("j3-user");
            Profile byProfileId = new Profile().GetUserProfile(profile.ProfileId);
            // ProfileRepository's one-string overload finds the profile by dash-free NoKP, while
            // Profile's finds it by GenericUserId.
            Profile byIc = m_repository.GetUserProfile("820303033333");

            foreach (Profile found in new[] { byGenericId, byProfileId, byIc, repository.GetUserProfile(profile.ProfileId) })
            {
                Assert.Equal("Lookup Person", found.Name);
                Assert.Equal("j3-user@mail.example", found.Email);
                Assert.Single(found.ServiceCollection);
            }
            Assert.True(new Profile().IsExist("j3-user"));

            // Unknown ids give null from every lookup and false from IsExist.
            Assert.Null(new Profile().GetUserProfile("no-such-user"));
            Assert.Null(new Profile().GetUserProfile(987654));
            Assert.Null(m_repository.GetUserProfile("000000000000"));
            Assert.False(new Profile().IsExist("no-such-user"));
        }

        [Fact]
        public void SearchesAndTheirFilters()
        {
            Profile aduan = TestData.NewProfile("j4-aduan", "Aminah Search", "700101-01-5001");
            aduan.IseAduan = true;
            aduan.Save();
            TestData.NewProfile("j4-other", "Aminah Other", "700202-02-5002").Save();
            int all = m_repository.GetAllUserProfile().Count;

            // The boolean overload returns only profiles whose IseAduan equals the argument.
            Assert.Contains(m_repository.GetAllUserProfile(true), p => p.GenericUserId == "j4-aduan");
            Assert.DoesNotContain(m_repository.GetAllUserProfile(true), p => p.GenericUserId == "j4-other");
            Assert.Contains(m_repository.GetAllUserProfile(false), p => p.GenericUserId == "j4-other");
            Assert.DoesNotContain(m_repository.GetAllUserProfile(false), p => p.GenericUserId == "j4-aduan");

            // Empty filters return all.
            Assert.Equal(all, m_repository.GetAllUserProfileByIC("", null).Count);
            Assert.Equal(all, m_repository.GetAllUserProfile(null, "", "").Count);

            // Filters are ANDed, and LIKE patterns are used as given.
            Assert.Equal(2, m_repository.GetAllUserProfileByIC(null, "Aminah%").Count);
            Assert.Equal("j4-other", Assert.Single(m_repository.GetAllUserProfileByIC("7002%", "Aminah%")).GenericUserId);
            Assert.Empty(m_repository.GetAllUserProfileByIC("7002%", "Aminah Search"));
            Assert.Empty(m_repository.GetAllUserProfileByIC("7002", null));
            // The three-string overload takes the name, NoKP and email patterns in that order.
            Assert.Equal("j4-aduan", Assert.Single(m_repository.GetAllUserProfile("Aminah%", "7001%", "j4-aduan@mail.example")).GenericUserId);
            Assert.Empty(m_repository.GetAllUserProfile("Aminah%", "7001%", "j4-other@mail.example"));
        }

        [Fact]
        public void DeleteRemovesProfileAndItsServices()
        {
            Profile profile = TestData.NewProfile("j5-user", "To Delete", "830303-03-3333");
            profile.Save();
            Profile kept = TestData.NewProfile("j5-kept", "Kept", "830303-03-4444");
            kept.Save();
            profile = new Profile().GetUserProfile("j5-user");

            profile.Delete();

            Assert.Null(new Profile().GetUserProfile("j5-user"));
            Assert.Empty(new ProfileServicesPersistance().GetAllProfileServices("j5-user"));
            // The deletion event is logged under the deleted profile's UserID, which the object
            // still holds after Delete.
            Assert.Contains(1010, TestData.Events(profile.UserID));

            // The number that the delete frees is not given to a new profile while another holds it.
            Profile next = TestData.NewProfile("j5-next", "Next", "830303-03-5555");
            next.Save();
            // kept was registered after j5-user, so it holds the higher number, and the next
            // registration is compared with it.
            Assert.NotEqual(kept.UserID, next.UserID);

            // A profile received through its data contract, without a service collection.
            DataContractSerializer serializer = new DataContractSerializer(typeof(Profile));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, kept);
            // Rewinding lets ReadObject read what WriteObject wrote. ReadObject runs no
            // constructors or field initializers, so only members in the data contract are set on
            // the object Delete runs on.
            stream.Position = 0;
            ((Profile)serializer.ReadObject(stream)).Delete();
            Assert.Null(new Profile().GetUserProfile("j5-kept"));
        }

        [Fact]
        public void SaveTemporaryKeepsTrimmedDashFreeNoKP()
        {
            // The spaces around the value check that SaveTemporary trims as well as removing
            // dashes.
            Profile profile = TestData.NewProfile("j6-user", "Temporary", " 840404-04-4444 ");

            profile.SaveTemporary();

            Assert.Equal("840404044444", profile.NoKP);
            // SaveTemporary writes to TempUserProfile and changes NoKP on the object itself, but
            // leaves ProfileId at 0.
            Assert.Equal(1, TestData.Scalar("SELECT COUNT(*) FROM [dbo].[TempUserProfile] WHERE [GenericUserId] = @G AND [NoKP] = @N",
                "@G", "j6-user", "@N", "840404044444"));
            Assert.Equal(0, profile.ProfileId);
        }
    }
}
