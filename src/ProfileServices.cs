/*
 * Represents one service entry of a profile and persists it through its own
 * ProfileServicesPersistance instance, writing a change-log event before each database action.
 * Save chooses between insert and update from ProfileServicesId, and Delete removes the row with
 * that id. AdministratorVerified looks up a user's first service and mails the administrator a
 * verification link. ProfilePersistance calls Save or Delete on every service in a profile's
 * collection. The properties are plain wrappers marked for XML attribute serialization and hidden
 * from the debugger.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Net.Mail;
using System.Configuration;
using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain
{
    public class ProfileServices
    {
        /// <summary>
        /// Each instance creates its own log source and persistence object, so every service object
        /// built by the reader methods carries both.
        /// </summary>
        ChangeLog traceSource = new ChangeLog("ProfileServiceChangeLog");
        ProfileServicesPersistance persis = new ProfileServicesPersistance();

        #region Primitive field
        /// <summary>
        /// Backing fields are hidden from debugger views, so only the properties show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isApproved;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime m_createdDate;
        /// <summary>
        /// m_userId backs GenericUserId; there is no separate UserId property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_userId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_profileId;
        /// <summary>
        /// Stays 0 until the row is inserted or loaded; Save treats 0 as not yet inserted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_profileServicesId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isLocked;
        #endregion
        #region Ctor

        public ProfileServices()
        {

        }
        #endregion

        #region Properties

        [XmlAttribute]
        [DebuggerHidden]
        public bool IsLocked
        {
            get { return m_isLocked; }
            set { m_isLocked = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        public String Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
         
        /// <summary>
        /// Held as a string and used as the id in every log call. Neither the AddNew nor the Update
        /// persistence call sends it to the database.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public string ProfileId
        {
            get { return m_profileId; }
            set { m_profileId = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsApproved
        {
            get { return m_isApproved; }
            set { m_isApproved = value; }
        }
        /// <summary>
        /// The persistence readers never set this, so loaded objects keep DateTime.MinValue here.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public DateTime CreatedDate
        {
            get { return m_createdDate; }
            set { m_createdDate = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        public string GenericUserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        public int ProfileServicesId
        {
            get { return m_profileServicesId; }
            set { m_profileServicesId = value; }
        }

        #endregion

        /// <summary>
        /// ProfileServicesId decides insert versus update: 0 means insert. AddNew's new id is
        /// stored back, so saving the same object again updates its row.
        /// </summary>
        public void Save()
        {
            // The event ids tell the actions apart: 5000 update, 5001 insert, 5002 existence
            // check, 5003 delete.
            if (this.ProfileServicesId != 0)
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information, 5000, "Mengemaskini ePerkhidmatan bagi : " + ProfileId, ProfileId);
                this.persis.Update(this);
            }
            else
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information, 5001, "Menambah ePerkhidmatan bagi : " + ProfileId, ProfileId);
                this.ProfileServicesId = this.persis.AddNew(this);
            }
        }

        /// <summary>
        /// Logs event 5002, then returns true if any ProfileServices row has a Key column equal to
        /// this ProfileId.
        /// </summary>
        private bool IsExist()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, 5002, "Memastikan kewujudan ePerkhidmatan bagi : " + ProfileId, ProfileId);
            return persis.IsExist(this.ProfileId);
        }

        /// <summary>
        /// Logs, then deletes the row with this ProfileServicesId. The true or false returned by
        /// the persistence layer is dropped, so a missing row is not reported.
        /// </summary>
        public void Delete()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, 5003, "Menghapuskan ePerkhidmatan bagi : " + ProfileId, ProfileId);
            persis.Delete(this.ProfileServicesId);
        }
       
        /// <summary>
        /// Emails the administrator about the first service of the given user. GetProfileServices
        /// returns null when the user has none, and then there is nothing to verify and no mail.
        /// </summary>
        public void AdministratorVerified(string genericUserId)
        {
            // Reads the first matching row through a fresh persistence query, not from this
            // object's own fields.
            ProfileServices pservices = persis.GetProfileServices(genericUserId);
            if (pservices == null)
                return;

            System.Text.StringBuilder body = new System.Text.StringBuilder();
            body.AppendLine("Web Administrator");
            body.AppendLine("There are application service : <b>" + pservices.Title + "</b> that need to verify");
            body.AppendLine("Please verify the application by click the url bellow");
            // The link is the verifyUrl setting followed directly by the user's id, so the setting
            // must end exactly where the id belongs, such as a query string ending in "=".
            body.AppendLine(ConfigurationManager.AppSettings["verifyUrl"] + pservices.GenericUserId);
            body.AppendLine("<br/><br/>");
            body.AppendLine("Please verify application carefully");
            body.AppendLine("This email have been send on : " + System.DateTime.Now.ToString());
            try
            {
                // The parameterless SmtpClient takes its host and port from the application's mail
                // settings. The sender and the recipient are both the AdminEmail setting.
                using (SmtpClient smtp = new SmtpClient())
                using (MailMessage mail = new MailMessage(ConfigurationManager.AppSettings["AdminEmail"], ConfigurationManager.AppSettings["AdminEmail"], "Verify eServices Application", body.ToString()))
                {
                    // The body carries <b> and <br/> tags, so it is sent as HTML.
                    mail.IsBodyHtml = true;
                    smtp.Send(mail);
                }
            }
            catch (Exception exp)
            {
                // Failures are logged as Information with id 2003 and then swallowed, so the
                // caller never learns the email was not sent. The log entry goes to the user whose
                // service was to be verified.
                traceSource.ChangeLogEvent(ChangeLogType.Information, 2003, "Error on sending Verify EService email : " + exp.Message + " pada: " + System.DateTime.Now.ToString(), genericUserId);
            }
        }
    }
}
