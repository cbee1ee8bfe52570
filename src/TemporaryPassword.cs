/*
 * Domain object for a user's temporary password that also saves itself through a
 * TemporaryPasswordPersistance created per instance. The two-argument constructor generates a
 * random password, the three-argument one stores a supplied password, and both stamp the current
 * time and set IsTemporary after logging through a ChangeLog. Save then chooses between update and
 * insert, and GetOldPassword reads the user's current membership password. The XML attributes let
 * XmlSerializer write each property as an attribute.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PRIROVEL.ValriLix.Domain
{
    [Serializable]
    [DataObject(true), DataContract(Namespace = "http://www.vendor.example/"), XmlType(Namespace = "http://www.vendor.example/")]
    public class TemporaryPassword
    {
        #region Variables

        private string m_password;
        private bool m_isTemporary;
        private string m_userId;
        private int m_temporaryPasswordId;
        private DateTime m_createdDate;
        private string m_email;
        #endregion

        #region Attributes

        /// <summary>
        /// Initialized per instance, including through the parameterless constructor used when
        /// TemporaryPasswordPersistance maps a row, so each loaded object also builds its own
        /// ChangeLog and persistance object.
        /// </summary>
        ChangeLog traceSource = new ChangeLog("TemporaryPasswordChangeLog");
        TemporaryPasswordPersistance persis = new TemporaryPasswordPersistance();
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every field at its default: null password, IsTemporary false, id 0 and
        /// CreatedDate DateTime.MinValue.
        /// </summary>
        public TemporaryPassword()
        { }

        public TemporaryPassword(string userid, string email)
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, 4000, "Password Sementara bagi : " + userid, userid);

            GenericUserId = userid;
            Email = email;
            CreatedDate = DateTime.Now;
            // RandomNumberGenerator supplies cryptographic random bytes and is disposed once the
            // password is built.
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[8];
                random.GetBytes(bytes);
                // The 64-bit value is reduced modulo 10^16 to at most 16 digits; e.g. a random
                // value of 42 pads to "0000000000000042" and gives the password
                // "TEMP0000000000000042", always 20 characters long.
                ulong number = BitConverter.ToUInt64(bytes, 0) % 10000000000000000UL;
                this.Password = string.Format("TEMP{0}", number.ToString().PadLeft(16, '0'));
            }
            this.IsTemporary = true;
        }

        public TemporaryPassword(string userid, string email, string tempPassword)
        { 
            traceSource.ChangeLogEvent(ChangeLogType.Information, 4001, "Password Sementara bagi : " + userid, userid);

            GenericUserId = userid;
            Email = email;
            CreatedDate = DateTime.Now;
            // The supplied password is stored as given, with no format check.
            Password = tempPassword;
            this.IsTemporary = true;
        }

        #endregion

        #region Properties
        [XmlAttribute]
        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        [XmlAttribute]
        public DateTime CreatedDate
        {
            get { return m_createdDate; }
            set { m_createdDate = value; }
        }

        [XmlAttribute]
        public int TemporaryPasswordId
        {
            get { return m_temporaryPasswordId; }
            set { m_temporaryPasswordId = value; }
        }

        [XmlAttribute]
        public string GenericUserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        [XmlAttribute]
        public bool IsTemporary
        {
            get { return m_isTemporary; }
            set { m_isTemporary = value; }
        }

        [XmlAttribute]
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        #endregion

        /// <summary>
        /// add / update
        /// </summary>
        public void Save()
        {
            // Short-circuits: a nonzero id goes straight to the update path without calling
            // IsExist, so no count query or log entry is made.
            if(this.TemporaryPasswordId != 0  || this.IsExist())
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information, 4002, "Mengemaskini Password Sementara bagi : " + GenericUserId, GenericUserId);

                // The id is reloaded from the stored row for this user before updating, so the
                // update targets that row even if this instance carried a different id.
                this.TemporaryPasswordId = persis.GetIsTemporary(this.GenericUserId).TemporaryPasswordId;
                persis.Update(this);
            }
            else
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information, 4003, "Menambah Password Sementara bagi : " + GenericUserId, GenericUserId);

                persis.AddNew(this);
            }
        }

        /// <summary>
        /// Returns the password the membership system holds for GenericUserId, or an empty string
        /// if there is no such user; the temporary password row is not read.
        /// </summary>
        internal string GetOldPassword()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, 4004, "Mendapatkan Password lama bagi : " + GenericUserId, GenericUserId);

            return persis.GetOldPassword(this.GenericUserId);
        }

        /// <summary>
        /// True when at least one TemporaryPassword row exists for GenericUserId; the log entry is
        /// written before the query runs.
        /// </summary>
        private bool IsExist()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, 4000, "Memastikan Password Sementara telah wujud bagi : " + GenericUserId, GenericUserId);

            return persis.IsExist(this.GenericUserId);
        }


    }//eof:TempPassClass
}
