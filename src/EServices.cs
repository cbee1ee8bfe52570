/*
 * Holds one e-service's settings and stores, lists or deletes records through an
 * EServicesPersistance created with each instance. Save treats a zero EServiceId as new: it
 * inserts, takes the returned id, derives ServiceKey from it and writes the record a second time;
 * otherwise it updates in place. Updates, successful inserts, listings and deletes of a nonzero id
 * are logged through a ChangeLog under the user name captured at construction. GetAllServices and
 * Delete act on stored records rather than on this object's fields, except for the name in
 * Delete's log message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PRIROVEL.ValriLix.Domain;

namespace PRIROVEL.ValriLix.Domain
{
    public class EServices
    {
        #region "Private variables /Fields"
        
        #region "Tambah utk 2.0"
        private string m_serviceName;
        
        /// <summary>
        /// Gets or sets the ServiceName
        /// </summary>
        public string ServiceName 
        { 
            get { return this.m_serviceName; }
            set { this.m_serviceName = value; }
        }

        #endregion
        private string m_serviceImagePath;
        /// <summary>
        /// Gets or sets the ServiceImagePath
        /// </summary>
        public string ServiceImagePath
        {
            get { return this.m_serviceImagePath; }
            set { this.m_serviceImagePath = value; }
        }

        private DateTime m_createdDate;

        /// <summary>
        /// Gets or sets the CreatedDate
        /// </summary>
        public DateTime CreatedDate
        {
            get { return this.m_createdDate; }
            set { this.m_createdDate = value; }
        }
        private string m_description;

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }
        private string m_createdBy;

        /// <summary>
        /// Gets or sets the CreatedBy
        /// </summary>
        public string CreatedBy
        {
            get { return this.m_createdBy; }
            set { this.m_createdBy = value; }
        }
        /// <summary>
        /// Zero marks an object not yet stored; Save uses it to choose insert or update, and after
        /// an insert it holds the id AddNew returned.
        /// </summary>
        private int m_eserviceId;

        /// <summary>
        /// Gets or sets the EServiceId
        /// </summary>
        public int EServiceId
        {
            get { return this.m_eserviceId; }
            set { this.m_eserviceId = value; }
        }

        private bool m_isLocked;

        /// <summary>
        /// Gets or sets the IsLocked
        /// </summary>
        public bool IsLocked
        {
            get { return this.m_isLocked; }
            set { this.m_isLocked = value; }
        }
        
        private string m_servicesUrl;
       
        /// <summary>
        /// Gets or sets the ServiceUrl
        /// </summary>
        public string ServicesUrl
        {
            get { return this.m_servicesUrl; }
            set { this.m_servicesUrl = value; }
        }

        private string m_userName;
        
        /// <summary>
        /// Gets or sets the UserName
        /// </summary>
        public string UserName
        {
            get { return this.m_userName; }
            set { this.m_userName = value; }
        }

        private string m_password;

        /// <summary>
        /// Gets or sets the Password
        /// </summary>
        public string Password
        {
            get { return this.m_password; }
            set { this.m_password = value; }
        }

        /// <summary>
        /// Assigned by Save right after an insert, from the new id, so a value set before a first
        /// Save is overwritten.
        /// </summary>
        private string m_serviceKey;

        /// <summary>
        /// Gets or sets the ServiceKey
        /// </summary>
        public string ServiceKey
        {
            get { return this.m_serviceKey; }
            set { this.m_serviceKey = value; }
        }

        private bool m_requiredApproval;

        /// <summary>
        /// Gets or sets the RequiredApproval
        /// </summary>
        public bool RequiredApproval
        {
            get { return this.m_requiredApproval; }
            set { this.m_requiredApproval = value; }
        }

        private bool m_isDefaultService;

        /// <summary>
        /// Gets or sets IsDefaultService
        /// </summary>
        public bool IsDefaultService
        {
            get { return this.m_isDefaultService; }
            set { this.m_isDefaultService = value; }
        }
        #endregion

        /// <summary>
        /// Each instance creates its own ChangeLog, named EServiceChangeLog, and its own
        /// persistence object in these field initialisers.
        /// </summary>
        private ChangeLog traceSource = new ChangeLog("EServiceChangeLog");
        private EServicesPersistance persis = new EServicesPersistance();
        /// <summary>
        /// Read once at construction, so log entries carry the principal of that moment even if the
        /// thread's principal changes before Save or Delete.
        /// </summary>
        private string user = Thread.CurrentPrincipal.Identity.Name;
        private string m_iconStoreId;

        public string IconStoreId
        {
            get { return this.m_iconStoreId; }
            set { this.m_iconStoreId = value; }
        }

        #region "Public methods"
        ///<summary>
        ///Insert new record or update existing record
        /// </summary>
        public bool Save()
        {
            // A nonzero id is taken as an existing record: the update is logged before it runs and
            // Update's result is returned as is.
            if (this.EServiceId != 0)
            {
                traceSource.ChangeLogEvent(ChangeLogType.Information, ChangeLogEvents.EService_Update, "Mengemaskini EService : " + this.ServiceName, user);
                return persis.Update(this);
            }
            else
            {
                // AddNew returns the new record's id, and 0 is treated as failure; in that case
                // nothing is logged and Save returns false.
                int result = persis.AddNew(this);
                if (result!=0)
                {
                    EServiceId = result;
                    // ESERV plus the id left-padded with zeros to four digits: id 7 gives
                    // ESERV0007, and id 12345 gives ESERV12345 because PadLeft never truncates.
                    ServiceKey = string.Format("ESERV{0}", result.ToString().PadLeft(4, '0'));
                    // This second write stores the key, which cannot be built until the id exists;
                    // its return value is not checked, so Save reports true once AddNew has
                    // succeeded.
                    persis.Update(this);
                    traceSource.ChangeLogEvent(ChangeLogType.Information, ChangeLogEvents.EService_AddNew, "Menambah EService : " + this.ServiceName, user);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Logs the request with the current local time, then returns the persistence layer's list;
        /// no fields of this object act as filters.
        /// </summary>
        public IList<EServices> GetAllServices()
        {
            traceSource.ChangeLogEvent(ChangeLogType.Information, ChangeLogEvents.Eservice_GetAll, "Mendapatkan Semua EService pada : " + System.DateTime.Now.ToString(), user);
            return persis.GetAllServices();
        }

        /// <summary>
        /// Delete existing record
        /// </summary>
        public void Delete(int eservicesId)
        {
            // An id of 0 is ignored: nothing is logged and no delete is issued.
            if (eservicesId != 0)
            {
                // The message uses this object's ServiceName, which need not belong to the record
                // identified by eservicesId.
                traceSource.ChangeLogEvent(ChangeLogType.Information, ChangeLogEvents.Eservice_Delete, "Menghapuskan EService : " + this.ServiceName + " pada: " + System.DateTime.Now.ToString(), user);
                persis.Delete(eservicesId);
            }
        }
        #endregion
    }
}
