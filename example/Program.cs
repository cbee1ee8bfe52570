/*
 * Runs each domain class once, with later steps reading what earlier ones stored. The profile is
 * saved and then fetched through a fresh Profile, so the printed values are what GetUserProfile
 * returns, not the object built here. One user id, taken from the clock, ties the steps together:
 * it names the profile and its service row, the GUID, the document key and the change-log query.
 */
using System;
using System.Text;
using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain.Example
{
    /// <summary>
    /// Plays the site's part against the stand-ins: registers a citizen with one e-service,
    /// keeps the catalogue, makes a GUID link, stores a document and prints the change log.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The time of day to the millisecond keeps ids of separate runs apart, e.g.
            // 14:03:07.250 gives citizen-140307250. The date is not part of it, so runs at the
            // same time on different days make the same id.
            string userId = "citizen-" + DateTime.Now.ToString("HHmmssfff");

            Profile profile = new Profile
            {
                GenericUserId = userId,
                UserName = userId,
                Name = "Nur Aisyah",
                NoKP = "900101-14-5678",
                Email = userId + "@mail.example",
                City = "Kuala Lumpur",
            };
            profile.ServiceCollection.Add(new ProfileServices { ProfileId = userId, GenericUserId = userId, Title = "eCukai" });
            profile.Save();

            Profile stored = new Profile().GetUserProfile(userId);
            Console.WriteLine("Profile {0}: {1}, UserID {2}, NoKP {3}, {4}", stored.ProfileId, stored.Name, stored.UserID, stored.NoKP, stored.Email);
            foreach (ProfileServices service in stored.ServiceCollection)
                Console.WriteLine("  subscribed to {0} (approved: {1})", service.Title, service.IsApproved);

            EServices eservice = new EServices { ServiceName = "eKompaun", Description = "Pay compounds online", CreatedBy = "admin" };
            eservice.Save();
            Console.WriteLine("Catalogue:");
            foreach (EServices entry in eservice.GetAllServices())
                Console.WriteLine("  {0} {1}: {2}", entry.ServiceKey, entry.ServiceName, entry.Description);

            TemporaryGuid guids = new TemporaryGuid();
            string guid = guids.CreateNewGUID(userId);
            Console.WriteLine("GUID {0} resolves to {1}", guid, guids.GetGuidUserId(guid));

            IBinaryStore store = new BinaryStorePersistance();
            store.Add(Encoding.UTF8.GetBytes("Surat pengesahan alamat"), ".txt", "doc-" + userId);
            string extension;
            byte[] content = store.Get("doc-" + userId, out extension);
            Console.WriteLine("Binary doc-{0}: {1} bytes, extension {2}", userId, content.Length, extension);

            Console.WriteLine("Change log of {0}:", userId);
            // Read last, so that any entries the earlier steps logged under this user id are
            // listed.
            foreach (ChangeLog log in new ChangeLogPersistance().GetAllChangeLog(userId))
                Console.WriteLine("  {0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}", log.CreatedDate, log.EventId, log.ChangeLogType, log.Message);
        }
    }
}
