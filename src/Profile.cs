using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Xml.Serialization;

using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Serialized three ways. XML takes the members marked XmlAttribute and the service collection.
    /// DataContract takes only the members marked DataMember, so flags, ProfileId, UserName and
    /// GuidUser are left out of that form.
    /// </summary>
    [Serializable()]
    [DataObject(true)]
    [DataContract(Namespace = "http://www.vendor.example/")]
    [XmlType("Profile", Namespace = "http://www.vendor.example/")]
    public class Profile
    {
        #region Private Member

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid m_guidUser;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_userId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_genericUserId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_mobileNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_phoneNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_faxNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_postcode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_State;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_city;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_address;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_prName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_userName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_noKP;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_email;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseAduan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseCukai;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseKompaun;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isePembekal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_cukaiNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_pembekalNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_profileId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_country;
        /// <summary>
        /// Starts as an empty collection, so a new profile can have services added without a null
        /// check. The setter accepts any value, including null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Collection<ProfileServices> m_serviceCollection 
                                       = new Collection<ProfileServices>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isLockedByAdmin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TemporaryPassword m_temporaryPassword;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isTaxVerified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isBangunanVerified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isKejuruteraanVerified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isLandskapVerified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isRancangVerified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseKejuruteraan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseBangunan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseLandskap;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_iseRancang;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_verificationCode;
        
        /// <summary>
        /// Each Profile instance creates its own change log, persistence and repository objects.
        /// Serialized copies carry none of this state; OnDeserializing creates it for them.
        /// </summary>
        private ChangeLog traceSource 
            = new ChangeLog("ProfileChangeLog");
        private ProfilePersistance persis 
            = new ProfilePersistance();
        private ProfileRepository repos
            = new ProfileRepository();

        #endregion

        #region Public Property
        #region verificationCode
        /// <summary>
        /// Get or set verificationCode.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public string VerificationCode
        {
            get { return m_verificationCode; }
            set { m_verificationCode = value; }
        }

        #endregion

        #region IseRancang

        /// <summary>
        /// Get or set IseRancang.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseRancang
        {
            get { return m_iseRancang; }
            set { m_iseRancang = value; }
        }

        #endregion

        #region IseLandskap

        /// <summary>
        /// Get or set IseLandskap.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseLandskap
        {
            get { return m_iseLandskap; }
            set { m_iseLandskap = value; }
        }

        #endregion

        #region IseBangunan

        /// <summary>
        /// Get or set IseBangunan.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseBangunan
        {
            get { return m_iseBangunan; }
            set { m_iseBangunan = value; }
        }

        #endregion

        #region IseKejuruteraan

        /// <summary>
        /// Get or set IseKejuruteraan.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseKejuruteraan
        {
            get { return m_iseKejuruteraan; }
            set { m_iseKejuruteraan = value; }
        }

        #endregion

        #region IsRancangVerified

        /// <summary>
        /// Get or set IsRancangVerified.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsRancangVerified
        {
            get { return m_isRancangVerified; }
            set { m_isRancangVerified = value; }
        }

        #endregion

        #region IsLandskapVerified

        /// <summary>
        /// Get or set IsLandskapVerified.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsLandskapVerified
        {
            get { return m_isLandskapVerified; }
            set { m_isLandskapVerified = value; }
        }

        #endregion

        #region IsKejuruteraanVerified

        /// <summary>
        /// Get or set IsKejuruteraanVerified.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsKejuruteraanVerified
        {
            get { return m_isKejuruteraanVerified; }
            set { m_isKejuruteraanVerified = value; }
        }

        #endregion

        #region IsBangunanVerified

        /// <summary>
        /// Get or set IsBangunanVerified.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsBangunanVerified
        {
            get { return m_isBangunanVerified; }
            set { m_isBangunanVerified = value; }
        }

        #endregion

        #region IsTaxVerified

        /// <summary>
        /// Get or set IsTaxVerified.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsTaxVerified
        {
            get { return m_isTaxVerified; }
            set { m_isTaxVerified = value; }
        }

        #endregion

        #region ServiceCollection
        /// <summary>
        /// Gets or sets the service collection.
        /// </summary>
        /// <value>The service collection.</value>
        [XmlArrayItem("ProfileServices", IsNullable = false)]
        [DebuggerHidden]
        public Collection<ProfileServices> ServiceCollection
        {
            get { return m_serviceCollection; }
            set { m_serviceCollection = value; }
        }

        #endregion

        #region TemporaryPassword

        /// <summary>
        /// Gets or sets the temporary password.
        /// </summary>
        /// <value>The temporary password.</value>
        [DebuggerHidden]
        public TemporaryPassword TemporaryPassword
        {
            get { return m_temporaryPassword; }
            set { m_temporaryPassword = value; }
        }

        #endregion

        #region IsLockedByAdmin

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked by admin.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked by admin; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsLockedByAdmin
        {
            get { return m_isLockedByAdmin; }
            set { m_isLockedByAdmin = value; }
        } 

        #endregion

        #region Country
        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Country
        {
            get { return m_country; }
            set { m_country = value; }
        }
        #endregion

        #region ProfileId
        /// <summary>
        /// Gets and sets the profile id.
        /// </summary>
        /// <value>The profile id.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public int ProfileId
        {
            get { return m_profileId; }
            set { m_profileId = value; }
        } 
        #endregion

        #region CukaiNo
        /// <summary>
        /// Gets and sets the cukai no.
        /// </summary>
        /// <value>The cukai no.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public string CukaiNo
        {
            get { return m_cukaiNo; }
            set { m_cukaiNo = value; }
        }
        #endregion

        #region PembekalNo
        /// <summary>
        /// Gets and sets the pembekal no.
        /// </summary>
        /// <value>The pembekal no.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public string PembekalNo
        {
            get { return m_pembekalNo; }
            set { m_pembekalNo = value; }
        }
        #endregion

        #region IsePembekal
        /// <summary>
        /// Gets and sets the name of the is e pembekal.
        /// </summary>
        /// <value>The name of the is e pembekal.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IsePembekal
        {
            get { return m_isePembekal; }
            set { m_isePembekal = value; }
        }
        #endregion

        #region IseKompaun
        /// <summary>
        /// Gets and sets the name of the is e kompaun.
        /// </summary>
        /// <value>The name of the is e kompaun.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseKompaun
        {
            get { return m_iseKompaun; }
            set { m_iseKompaun = value; }
        }
        #endregion

        #region IseCukai
        /// <summary>
        /// Gets and sets the name of the is e cukai.
        /// </summary>
        /// <value>The name of the is e cukai.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseCukai
        {
            get { return m_iseCukai; }
            set { m_iseCukai = value; }
        }
        #endregion

        #region IseAduan
        /// <summary>
        /// Gets and sets the name of the is e aduan.
        /// </summary>
        /// <value>The name of the is e aduan.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public bool IseAduan
        {
            get { return m_iseAduan; }
            set { m_iseAduan = value; }
        }
        #endregion

        #region Email
        /// <summary>
        /// Gets and sets the email.
        /// </summary>
        /// <value>The email.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }
        #endregion

        #region NoKP

        /// <summary>
        /// Gets or sets the No KP.
        /// </summary>
        /// <value>The No KP.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoKP
        {
            get { return m_noKP; }
            set { m_noKP = value; }
        }

        #endregion

        #region Title
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
        #endregion

        #region MobileNo
        /// <summary>
        /// Gets and sets the mobile no.
        /// </summary>
        /// <value>The mobile no.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string MobileNo
        {
            get { return m_mobileNo; }
            set { m_mobileNo = value; }
        }
        #endregion

        #region PhoneNo
        /// <summary>
        /// Gets and sets the phone no.
        /// </summary>
        /// <value>The phone no.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string PhoneNo
        {
            get { return m_phoneNo; }
            set { m_phoneNo = value; }
        }
        #endregion

        #region FaxNo
        /// <summary>
        /// Gets and sets the fax no.
        /// </summary>
        /// <value>The fax no.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string FaxNo
        {
            get { return m_faxNo; }
            set { m_faxNo = value; }
        }
        #endregion

        #region Postcode
        /// <summary>
        /// Gets and sets the postcode.
        /// </summary>
        /// <value>The postcode.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Postcode
        {
            get { return m_postcode; }
            set { m_postcode = value; }
        }

        #endregion

        #region State
        /// <summary>
        /// Gets and sets the state.
        /// </summary>
        /// <value>The state.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }
        #endregion

        #region City
        /// <summary>
        /// Gets and sets the city.
        /// </summary>
        /// <value>The city.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string City
        {
            get { return m_city; }
            set { m_city = value; }
        }
        #endregion

        #region Address
        /// <summary>
        /// Gets and sets the address.
        /// </summary>
        /// <value>The address.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Address
        {
            get { return m_address; }
            set { m_address = value; }
        }
        #endregion

        #region Name
        /// <summary>
        /// Gets and sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Name
        {
            get { return m_prName; }
            set { m_prName = value; }
        }
        #endregion

        #region UserName
        /// <summary>
        /// Gets and sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }
        #endregion

        #region UserID

        /// <summary>
        /// Gets and sets the user UD.
        /// </summary>
        /// <value>The user ID.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string UserID
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        #endregion

        #region GuidUser
        /// <summary>
        /// Gets and sets the GUID user.
        /// </summary>
        /// <value>The GUID user.</value>
        [XmlAttribute]
        [DebuggerHidden]
        public Guid GuidUser
        {
            get { return m_guidUser; }
            set { m_guidUser = value; }
        }
        #endregion

        #region GenericUserId
        /// <summary>
        /// Gets and sets the generic user id.
        /// </summary>
        /// <value>The generic user id.</value>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string GenericUserId
        {
            get { return m_genericUserId; }
            set { m_genericUserId = value; }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Generic Constructor
        /// </summary>
        public Profile()
        {
            // A new profile always starts unlocked.
            IsLockedByAdmin = false;
        }

        /// <summary>
        /// String Constructor
        /// </summary>
        /// <param name="userName"></param>
        public Profile(string userName)
        {
            UserName = userName;
            IsLockedByAdmin = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Deletes this instance.
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information  ,
                                       1010         ,
                                       string.Concat("Menghapuskan profil : ",this.Name),
                                       this.UserID ) ;
            // The log entry is written before the delete, so it is recorded whether or not the
            // delete succeeds.
            return persis.Delete(this);
        }

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Profile GetUserProfile(string userId)
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                       1009 ,
                                       string.Concat("Memaparkan profil : ", this.Name),
                                       userId) ;
            // The lookup goes by generic user ID. The log entry uses the Name of this instance,
            // not of the profile returned.
            return repos.GetUserProfileByGenUID(userId);
        }

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        /// <param name="profileId">The profile id.</param>
        /// <returns></returns>
        public Profile GetUserProfile(int profileId)
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                       1008 ,
                                       string.Concat("Memaparkan profil : ", this.Name),
                                       this.GenericUserId) ;
            // A new Profile is returned from the repository. This instance is not filled in.
            return repos.GetUserProfile(profileId);
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // ProfileId 0 marks a profile that has never been stored. Anything else is treated as
            // an existing row and updated. A caller that sets ProfileId before the first save
            // skips the insert path and the UserID generation.
            if (this.ProfileId == 0)
            {
                // The change log entry is written before the insert, so it is recorded even when
                // AddNew then fails.
                traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                           1000 ,
                                           string.Concat("Profile baru ditambah : ", this.Name),
                                           this.GenericUserId) ;
                //if userId not provided
                if (string.IsNullOrEmpty(this.UserID))
                {
                    // A new user ID is "USR", then today's date as eight digits (year, month,
                    // day), then the value from GetMaxProfileID left-padded with zeros to five
                    // digits. For example, a maximum of 42 gives "USR" + date + "00042". A value
                    // with more than five digits is kept whole, so the ID grows longer. The date
                    // comes from the local server clock.
                    this.UserID = string.Format("USR{0:yyyyMMdd}{1}",
                                                    System.DateTime.Now,
                                                    repos.GetMaxProfileID().ToString().PadLeft(5, '0'));
                }

                // The ID returned by AddNew is written back so that a second Save on this instance
                // updates the same row instead of inserting again.
                this.ProfileId = persis.AddNew(this);

            }
            else
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                           1001 ,
                                           string.Concat("Profile baru dikemaskini : ", this.Name),
                                           this.GenericUserId) ;
                persis.Update(this);
            }
        }

        /// <summary>
        /// Saves the temporary.
        /// </summary>
        public void SaveTemporary()
        {
            // This stores the profile through AddTemporary. It does not go through Save, so no
            // UserID is generated and ProfileId is left unchanged.
            persis.AddTemporary(this);
        }

        /// <summary>
        /// Determines whether [is exist] [the specified user id].
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>
        /// <c>true</c> if [is exist] [the specified user id]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsExist(string userId)
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                       1005 ,
                                       string.Concat("Pastikan kewujudan : ", userId),
                                       this.GenericUserId) ;
            // An existing profile is one that GetUserProfileByGenUID returns as non-null for this
            // ID.
            if (repos.GetUserProfileByGenUID(userId) != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Locks the service.
        /// </summary>
        /// <param name="roleName">Name of the role.</param>
        /// <param name="serviceName">Name of the service.</param>
        public void LockService(string roleName, string serviceName)
        {
            // HttpContext.Current must be set, so this method only works inside a web request.
            // When the current user is not in roleName, nothing is logged, flagged or saved.
            if (HttpContext.Current.User.IsInRole(roleName))
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                           1006 ,
                                           string.Concat("Administrator mengunci perkhidmatan : ", 
                                     serviceName, " ID : ", this.UserID),
                                   this.GenericUserId) ;
                // Only the IsLockedByAdmin flag is set. serviceName appears in the log message and
                // is not stored anywhere on the profile.
                this.IsLockedByAdmin = true;
                // The flag is written straight away through Save, which inserts instead of
                // updating if ProfileId is still 0.
                this.Save();
            }
        }

        /// <summary>
        /// Requestings the temp password.
        /// </summary>
        public void RequestingTempPassword()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                       1007 ,
                                       string.Concat("Memohon katalaluan : ", this.UserName),
                                       this.GenericUserId) ;
            // A new temporary password object is built from GenericUserId and Email before the
            // Membership lookup. It is used only when a Membership user is found.
            TemporaryPassword tempPassword = new TemporaryPassword(this.GenericUserId, this.Email);
            
            // The Membership user is looked up by GenericUserId in the "SqlProviderOneShoot"
            // provider. The false argument means the lookup does not mark the user as online. When
            // no user is found, nothing is changed or saved, and the log entry above has still
            // been written.
            MembershipUser u=Membership.Providers["SqlProviderOneShoot"].GetUser(
                this.GenericUserId, false);

            if (u != null)
            {
                // A locked-out Membership user cannot have the password reset, so the account is
                // unlocked first. After this call a locked account is no longer locked, even if a
                // later step fails.
                if (u.IsLockedOut)
                    u.UnlockUser();
            // ChangePassword needs the current password, which is not known here. ResetPassword
            // produces one, and that value is used as the old password at once. The net effect is
            // that the password becomes tempPassword.Password.
            u.ChangePassword(u.ResetPassword(),tempPassword.Password);

            // The temporary password is attached before Save, so the profile saved next refers to
            // it.
            this.TemporaryPassword = tempPassword;

            // The temporary password record is stored before the profile. If the profile save
            // fails, the temporary password record and the changed Membership password remain.
            tempPassword.Save();
            // On a profile with ProfileId 0, this Save inserts a new profile and may generate a
            // UserID. Otherwise it updates the existing one.
            this.Save();
            }
        }

        /// <summary>
        /// Requestings the temp password.
        /// </summary>
        /// <param name="icNo">The ic no.</param>
        public void RequestingTempPassword(string icNo)
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                      1008 ,
                                      string.Concat("Memohon katalaluan using IC : ", icNo),
                                      this.GenericUserId) ;
            TemporaryPassword tempPassword = new TemporaryPassword(this.GenericUserId, this.Email);

            // This lookup uses icNo as the Membership user name, while the temporary password is
            // still built from this profile's GenericUserId and Email. The profile fields must be
            // loaded before calling.
            MembershipUser u = Membership.Providers["SqlProviderOneShoot"].
                                GetUser(icNo, false);
            
            if (u != null)
            {
                // Unlocking has to come before ResetPassword, for the same reason as in the
                // overload above.
                if (u.IsLockedOut)
                    u.UnlockUser();
                u.ChangePassword(u.ResetPassword(), tempPassword.Password);

                this.TemporaryPassword = tempPassword;

                tempPassword.Save();
                this.Save();
            }
        }

        /// <summary>
        /// Determines whether this instance is temporary.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is temporary; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTemporary()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information ,
                                      1009 ,
                                      string.Concat("Kepastian pengguna sementara : ", this.Name),
                                      this.GenericUserId) ;
            TemporaryPasswordPersistance tempPersis = new TemporaryPasswordPersistance();
            // The stored temporary password replaces whatever TemporaryPassword this instance held
            // before. The result is read from the loaded object, so a missing record cannot be
            // reported as false here.
            this.TemporaryPassword = tempPersis.GetIsTemporary(this.GenericUserId);
            return this.TemporaryPassword.IsTemporary;
        }
        #endregion

        #region Deserialization
        /// <summary>
        /// Data-contract deserialization runs no constructor or field initializer, so the change
        /// log, persistence and repository objects are created here before the members are read.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            traceSource = new ChangeLog("ProfileChangeLog");
            persis = new ProfilePersistance();
            repos = new ProfileRepository();
        }
        #endregion
    }
}
