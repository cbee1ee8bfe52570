/*
 * Carries one complaint's number, date, status and title as strings, each written as an XML
 * attribute. The debugger attributes hide the backing fields and let stepping skip the accessors.
 * The date is kept as plain text, so no format is checked or parsed.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace PRIROVEL.ValriLix.Domain
{
    public class Complaint
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_no_aduan;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_tarikh_aduan;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_status_aduan;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_title;

        /// <summary>
        /// Each complaint builds its own ChangeLog named "ComplaintChangeLog"; building it only
        /// sets the name and does not reach the database.
        /// </summary>
        private ChangeLog traceSource = new ChangeLog("ComplaintChangeLog");

        public Complaint()
        {
 
        }

        [XmlAttribute]
        [DebuggerHidden]
        public String No_Aduan
        {
            get { return m_no_aduan; }
            set { m_no_aduan = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        public String Tarikh_Aduan
        {
            get { return m_tarikh_aduan; }
            set { m_tarikh_aduan = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        public String Status_Aduan
        {
            get { return m_status_aduan; }
            set { m_status_aduan = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        public String Title
        {
            get { return m_title; }
            set { m_title = value; }
        }                
    }
}
