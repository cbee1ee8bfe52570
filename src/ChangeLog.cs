/*
 * Holds one change-log entry and records it in the database. ChangeLogEvent fills in the type,
 * event id, message, user and current local time, then saves through ChangeLogPersistance and
 * keeps the id the database hands back. ChangeLogEvent does not set the name, so it must come from
 * the constructor or the property before the call to be stored. The XML attributes make every
 * property an XML attribute except MessageObject, which is written as an element.
 */
using System;
using System.Xml.Serialization;

namespace PRIROVEL.ValriLix.Domain
{
	public class ChangeLog
	{
		/// <summary>
		/// Each instance owns its own persistence object, which holds no connection until a method
		/// on it is called.
		/// </summary>
		private ChangeLogPersistance persis = new ChangeLogPersistance();
		private ChangeLogType m_changeLogType;
        private string m_message;
        private int m_changelogId;
        private object m_messageObject; 
        private string m_changeLogName; 
        private string m_userId;
        private DateTime m_createdDate; 
        private int m_eventId;

		public ChangeLog()
		{
            
		}

        public ChangeLog(string changeLogName)
        {
            ChangeLogName = changeLogName;
        }

        [XmlAttribute]
        public int EventId
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }

		[XmlAttribute]
		public DateTime CreatedDate
		{
			get { return m_createdDate; }
			set { m_createdDate = value; }
		}

		[XmlAttribute]
		public string UserId
		{
			get { return m_userId; }
			set { m_userId = value; }
		}

		[XmlAttribute]
		public string ChangeLogName
		{
			get { return m_changeLogName; }
			set { m_changeLogName = value; }
		}

		[XmlElement]
		public object MessageObject
		{
			get { return m_messageObject; }
			set { m_messageObject = value; }
		}
        
		[XmlAttribute]
		public int ChangeLogId
		{
			get { return m_changelogId; }
			set { m_changelogId = value; }
		}
    
		[XmlAttribute]
		public string Message
		{
			get { return m_message; }
			set { m_message = value; }
		}
    
		[XmlAttribute]
		public ChangeLogType ChangeLogType
		{
			get { return m_changeLogType; }
			set { m_changeLogType = value; }
		}

        /// <summary>
        /// Each call inserts a new row, so calling it twice on one instance writes two rows and
        /// leaves ChangeLogId holding the id of the second.
        /// </summary>
        public void ChangeLogEvent(ChangeLogType changeLogType,int eventId, string message, string userId)
        {
            this.ChangeLogType = changeLogType;
            EventId = eventId;            
            Message = message;
            // DateTime.Now is local server time, not UTC.
            CreatedDate = DateTime.Now;
            UserId = userId;

            Save();
        }

        private void Save()
        {
            // If AddNew throws, the exception reaches the caller and ChangeLogId keeps its
            // previous value.
            ChangeLogId = persis.AddNew(this);
        }
 	}
}
